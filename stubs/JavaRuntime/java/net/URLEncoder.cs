// Replacement for the Java runtime (JDK): java.net.URLEncoder, the HTML form encoding (application/x-www-form-urlencoded).

using System.Text;

namespace java.net
{
	public class URLEncoder : java.lang.Object
	{
		private URLEncoder()
		{
		}

		// Letters, digits and ".-*_" stay, a space becomes '+', every other character its bytes as %XX.
		public static string encode(string s, string enc)
		{
			return encode(s, java.nio.charset.Charset.encodingFor(enc));
		}

		public static string encode(string s)
		{
			return encode(s, Encoding.UTF8);
		}

		private static string encode(string s, Encoding encoding)
		{
			var sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '.' || c == '-' || c == '*' || c == '_')
				{
					sb.Append(c);
				}
				else if (c == ' ')
				{
					sb.Append('+');
				}
				else
				{
					int start = i;
					while (i + 1 < s.Length && !isPlain(s[i + 1]))
					{
						i++;
					}
					foreach (byte b in encoding.GetBytes(s.Substring(start, i - start + 1)))
					{
						sb.Append('%').Append(((int)b).ToString("X2"));
					}
				}
			}
			return sb.ToString();
		}

		private static bool isPlain(char c)
		{
			return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '.' || c == '-' || c == '*' || c == '_' || c == ' ';
		}
	}
}
