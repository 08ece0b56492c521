// Replacement for the Java runtime (JDK): java.net.URLDecoder, decoding the HTML form encoding.

using System.Text;

namespace java.net
{
	public class URLDecoder : java.lang.Object
	{
		private URLDecoder()
		{
		}

		// '+' becomes a space and runs of %XX the characters their bytes encode; a bad escape throws IllegalArgumentException.
		public static string decode(string s, string enc)
		{
			if (enc == null || enc.Length == 0)
			{
				throw new java.io.UnsupportedEncodingException("URLDecoder: empty string enc parameter");
			}
			Encoding encoding = java.nio.charset.Charset.encodingFor(enc);
			var sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '+')
				{
					sb.Append(' ');
				}
				else if (c == '%')
				{
					var bytes = new global::System.Collections.Generic.List<byte>();
					while (i < s.Length && s[i] == '%')
					{
						if (i + 2 >= s.Length)
						{
							throw new java.lang.IllegalArgumentException("URLDecoder: Incomplete trailing escape (%) pattern");
						}
						int v;
						// Unlike Java, whose Integer.parseInt reads a leading "+" as a sign, an
						// escape such as "%+1" is rejected here.
						if (!int.TryParse(s.Substring(i + 1, 2), global::System.Globalization.NumberStyles.AllowHexSpecifier, global::System.Globalization.CultureInfo.InvariantCulture, out v))
						{
							throw new java.lang.IllegalArgumentException("URLDecoder: Illegal hex characters in escape (%) pattern - For input string: \"" + s.Substring(i + 1, 2) + "\"");
						}
						bytes.Add((byte)v);
						i += 3;
					}
					i--;
					sb.Append(encoding.GetString(bytes.ToArray()));
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}
	}
}
