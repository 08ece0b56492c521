// Replacement for the Java runtime (JDK): java.nio.charset.StandardCharsets.

namespace java.nio.charset
{
	/// <summary>
	/// Java's UTF_16, UTF_16BE and UTF_16LE constants are absent.
	/// </summary>
	public sealed class StandardCharsets : java.lang.Object
	{
		public static readonly Charset US_ASCII = Charset.of("US-ASCII", global::System.Text.Encoding.ASCII);

		public static readonly Charset ISO_8859_1 = Charset.of("ISO-8859-1", global::System.Text.Encoding.GetEncoding(28591));

		public static readonly Charset UTF_8 = Charset.of("UTF-8", new global::System.Text.UTF8Encoding(false));

		private StandardCharsets()
		{
		}
	}
}
