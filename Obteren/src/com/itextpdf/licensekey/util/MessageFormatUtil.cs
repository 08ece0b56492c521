namespace com.itextpdf.licensekey.util
{
	/// <summary>
	/// Fills the {0}, {1}... placeholders of a message.
	/// </summary>
	public class MessageFormatUtil : java.lang.Object
	{
		public static string format(string pattern, params object[] arguments)
		{
			return java.text.MessageFormat.format(pattern, arguments);
		}
	}
}
