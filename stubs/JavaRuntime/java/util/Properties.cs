// Replacement for the Java runtime (JDK): java.util.Properties, string settings read from the .properties format.

using System.Text;

namespace java.util
{
	[global::System.Serializable]
	public class Properties : Hashtable
	{
		public Properties()
		{
		}

		public virtual string getProperty(string key)
		{
			// Only this table is searched; Java's getProperty also falls back to a defaults table,
			// which this stub lacks.
			return get(key) as string;
		}

		public virtual object setProperty(string key, string value)
		{
			return put(key, value);
		}

		// Bytes read as ISO 8859-1, as Java reads .properties files from a stream.
		public virtual void load(java.io.InputStream inStream)
		{
			load(new java.io.InputStreamReader(inStream, java.nio.charset.StandardCharsets.ISO_8859_1));
		}

		private void load(java.io.Reader reader)
		{
			var text = new StringBuilder();
			char[] buffer = new char[4096];
			int n;
			while ((n = reader.read(buffer, 0, buffer.Length)) != -1)
			{
				text.Append(buffer, 0, n);
			}
			lock (this)
			{
				parse(text.ToString());
			}
		}

		private static bool isWhitespace(char c)
		{
			return c == ' ' || c == '\t' || c == '\f';
		}

		// Logical lines (natural lines joined where one ends in an odd number of backslashes), then key and value of each.
		private void parse(string s)
		{
			int i = 0;
			while (i < s.Length)
			{
				var line = new StringBuilder();
				bool first = true;
				while (true)
				{
					int start = i;
					while (i < s.Length && s[i] != '\n' && s[i] != '\r')
					{
						i++;
					}
					string natural = s.Substring(start, i - start);
					if (i < s.Length && s[i] == '\r' && i + 1 < s.Length && s[i + 1] == '\n')
					{
						i++;
					}
					if (i < s.Length)
					{
						i++;
					}
					int lead = 0;
					while (lead < natural.Length && isWhitespace(natural[lead]))
					{
						lead++;
					}
					natural = natural.Substring(lead);
					if (first && (natural.Length == 0 || natural[0] == '#' || natural[0] == '!'))
					{
						line = null;
						break;
					}
					first = false;
					int slashes = 0;
					while (slashes < natural.Length && natural[natural.Length - 1 - slashes] == '\\')
					{
						slashes++;
					}
					if (slashes % 2 == 1 && i < s.Length)
					{
						line.Append(natural, 0, natural.Length - 1);
						continue;
					}
					line.Append(slashes % 2 == 1 ? natural.Substring(0, natural.Length - 1) : natural);
					break;
				}
				if (line != null)
				{
					addLine(line.ToString());
				}
			}
		}

		private void addLine(string line)
		{
			int keyEnd = 0;
			bool escaped = false;
			while (keyEnd < line.Length)
			{
				char c = line[keyEnd];
				if (!escaped && (c == '=' || c == ':' || isWhitespace(c)))
				{
					break;
				}
				escaped = c == '\\' && !escaped;
				keyEnd++;
			}
			int valueStart = keyEnd;
			while (valueStart < line.Length && isWhitespace(line[valueStart]))
			{
				valueStart++;
			}
			if (valueStart < line.Length && (line[valueStart] == '=' || line[valueStart] == ':'))
			{
				valueStart++;
				while (valueStart < line.Length && isWhitespace(line[valueStart]))
				{
					valueStart++;
				}
			}
			put(unescape(line.Substring(0, keyEnd)), unescape(line.Substring(valueStart)));
		}

		private static string unescape(string s)
		{
			if (s.IndexOf('\\') < 0)
			{
				return s;
			}
			var sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c != '\\' || i + 1 >= s.Length)
				{
					sb.Append(c);
					continue;
				}
				c = s[++i];
				switch (c)
				{
					case 't':
						sb.Append('\t');
						break;
					case 'n':
						sb.Append('\n');
						break;
					case 'r':
						sb.Append('\r');
						break;
					case 'f':
						sb.Append('\f');
						break;
					case 'u':
						if (i + 4 >= s.Length || !int.TryParse(s.Substring(i + 1, 4), global::System.Globalization.NumberStyles.AllowHexSpecifier, global::System.Globalization.CultureInfo.InvariantCulture, out int code))
						{
							throw new java.lang.IllegalArgumentException("Malformed \\uxxxx encoding.");
						}
						sb.Append((char)code);
						i += 4;
						break;
					default:
						sb.Append(c);
						break;
				}
			}
			return sb.ToString();
		}
	}
}
