namespace com.itextpdf.licensekey.util
{
	/// <summary>
	/// Text as UTF-8 bytes.
	/// </summary>
	public class UTF8 : java.lang.Object
	{
		public static byte[] getBytes(string text)
		{
			return System.Text.Encoding.UTF8.GetBytes(text ?? "");
		}
	}
}
