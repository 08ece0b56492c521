// Replacement for the Java runtime (JDK): java.net.URI, parsed and quoted by the RFC 2396 rules Java follows.

using System.Text;

namespace java.net
{
	public sealed class URI : java.lang.Object, java.io.Serializable.__Interface
	{
		private const string Unreserved = "-_.!~*'()";

		private const string Reserved = ";/?:@&=+$,[]";

		/// <summary>
		/// The parsed parts stay private here: unlike Java's URI, this stub has no getScheme,
		/// getHost, getPath or other component getters.
		/// </summary>
		private string scheme;

		private string schemeSpecificPart;

		private string authority;

		private string userInfo;

		private string host;

		private int port = -1;

		private string path;

		private string query;

		private string fragment;

		private readonly string str;

		public URI(string str)
		{
			if (str == null)
			{
				throw new java.lang.NullPointerException();
			}
			this.str = str;
			parse();
		}

		// Builds a URI from its parts, quoting each character not legal in its place, then parses the result.
		public URI(string scheme, string userInfo, string host, int port, string path, string query, string fragment)
		{
			var sb = new StringBuilder();
			if (scheme != null)
			{
				sb.Append(scheme).Append(':');
			}
			if (userInfo != null || host != null || port != -1)
			{
				sb.Append("//");
				if (userInfo != null)
				{
					sb.Append(quote(userInfo, Unreserved + ";:&=+$,")).Append('@');
				}
				if (host != null)
				{
					bool ipv6 = host.IndexOf(':') >= 0 && !host.StartsWith("[");
					sb.Append(ipv6 ? "[" + host + "]" : host);
				}
				if (port != -1)
				{
					sb.Append(':').Append(port);
				}
			}
			// Java throws URISyntaxException ("Relative path in absolute URI") when a scheme is
			// given with a non-empty path that does not start with '/'. This stub appends the path
			// anyway, and parse then reads the result as an opaque URI.
			if (path != null)
			{
				sb.Append(quote(path, Unreserved + ":@&=+$,;/"));
			}
			if (query != null)
			{
				sb.Append('?').Append(quote(query, Unreserved + Reserved));
			}
			if (fragment != null)
			{
				sb.Append('#').Append(quote(fragment, Unreserved + Reserved));
			}
			this.str = sb.ToString();
			parse();
		}

		private static bool isAlphaNum(char c)
		{
			return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9');
		}

		// Non-ASCII characters that are neither spaces nor controls are legal as they are ("other" in Java's grammar).
		private static bool isOther(char c)
		{
			return c >= 0x80 && !char.IsWhiteSpace(c) && !char.IsControl(c);
		}

		private static string quote(string s, string allowed)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (isAlphaNum(c) || (c < 0x80 && allowed.IndexOf(c) >= 0) || isOther(c))
				{
					sb.Append(c);
				}
				else
				{
					appendEscaped(sb, s, ref i);
				}
			}
			return sb.ToString();
		}

		private static void appendEscaped(StringBuilder sb, string s, ref int i)
		{
			int len = char.IsHighSurrogate(s[i]) && i + 1 < s.Length ? 2 : 1;
			foreach (byte b in Encoding.UTF8.GetBytes(s.Substring(i, len)))
			{
				sb.Append('%').Append(((int)b).ToString("X2"));
			}
			i += len - 1;
		}

		private URISyntaxException fail(string reason, int index)
		{
			return new URISyntaxException(str, reason, index);
		}

		// Checks the characters of [start, end): legal characters, the allowed punctuation and %XX escapes.
		private void check(int start, int end, string allowed, string component)
		{
			for (int i = start; i < end; i++)
			{
				char c = str[i];
				if (c == '%')
				{
					if (i + 2 < end && isHex(str[i + 1]) && isHex(str[i + 2]))
					{
						i += 2;
						continue;
					}
					throw fail("Malformed escape pair", i);
				}
				if (!(isAlphaNum(c) || (c < 0x80 && allowed.IndexOf(c) >= 0) || isOther(c)))
				{
					throw fail("Illegal character in " + component, i);
				}
			}
		}

		private static bool isHex(char c)
		{
			return (c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F');
		}

		private void parse()
		{
			int n = str.Length;
			if (n == 0)
			{
				path = "";
				schemeSpecificPart = "";
				return;
			}
			int p = 0;
			int colon = str.IndexOf(':');
			int firstDelimiter = str.IndexOfAny(new[] { '/', '?', '#' });
			if (colon > 0 && (firstDelimiter < 0 || colon < firstDelimiter))
			{
				if (!char.IsLetter(str[0]) || str[0] >= 0x80)
				{
					throw fail("Illegal character in scheme name", 0);
				}
				for (int i = 1; i < colon; i++)
				{
					char c = str[i];
					if (!(isAlphaNum(c) || c == '+' || c == '-' || c == '.'))
					{
						throw fail("Illegal character in scheme name", i);
					}
				}
				scheme = str.Substring(0, colon);
				p = colon + 1;
				if (p == n)
				{
					throw fail("Expected scheme-specific part", p);
				}
			}
			else if (colon == 0)
			{
				throw fail("Expected scheme name", 0);
			}
			int hash = str.IndexOf('#', p);
			int end = hash < 0 ? n : hash;
			if (hash >= 0)
			{
				check(hash + 1, n, Unreserved + Reserved, "fragment");
				fragment = decode(str.Substring(hash + 1));
			}
			schemeSpecificPart = decode(str.Substring(p, end - p));
			if (scheme != null && str[p] != '/')
			{
				// Opaque, as in mailto:someone@example.com.
				check(p, end, Unreserved + Reserved, "opaque part");
				return;
			}
			if (end - p >= 2 && str[p] == '/' && str[p + 1] == '/')
			{
				int authorityStart = p + 2;
				int authorityEnd = authorityStart;
				while (authorityEnd < end && str[authorityEnd] != '/' && str[authorityEnd] != '?')
				{
					authorityEnd++;
				}
				parseAuthority(authorityStart, authorityEnd);
				p = authorityEnd;
			}
			int question = str.IndexOf('?', p, end - p);
			int pathEnd = question < 0 ? end : question;
			check(p, pathEnd, Unreserved + ":@&=+$,;/", "path");
			path = decode(str.Substring(p, pathEnd - p));
			if (question >= 0)
			{
				check(question + 1, end, Unreserved + Reserved, "query");
				query = decode(str.Substring(question + 1, end - question - 1));
			}
		}

		private void parseAuthority(int start, int end)
		{
			check(start, end, Unreserved + ";:&=+$,@[]", "authority");
			authority = decode(str.Substring(start, end - start));
			int at = str.LastIndexOf('@', end - 1, end - start);
			int hostStart = start;
			if (at >= 0)
			{
				userInfo = decode(str.Substring(start, at - start));
				hostStart = at + 1;
			}
			int hostEnd = end;
			if (hostStart < end && str[hostStart] == '[')
			{
				int close = str.IndexOf(']', hostStart, end - hostStart);
				if (close < 0)
				{
					throw fail("Malformed IPv6 address", hostStart);
				}
				hostEnd = close + 1;
			}
			else
			{
				int portColon = str.IndexOf(':', hostStart, end - hostStart);
				if (portColon >= 0)
				{
					hostEnd = portColon;
				}
			}
			if (hostEnd < end)
			{
				if (str[hostEnd] != ':')
				{
					throw fail("Illegal character in authority", hostEnd);
				}
				string digits = str.Substring(hostEnd + 1, end - hostEnd - 1);
				if (digits.Length > 0)
				{
					if (!int.TryParse(digits, global::System.Globalization.NumberStyles.None, global::System.Globalization.CultureInfo.InvariantCulture, out port))
					{
						throw fail("Illegal character in port number", hostEnd + 1);
					}
				}
			}
			if (hostEnd > hostStart)
			{
				host = str.Substring(hostStart, hostEnd - hostStart);
			}
		}

		// %XX escapes decoded as UTF-8, as the getters without "Raw" give them.
		private static string decode(string s)
		{
			if (s.IndexOf('%') < 0)
			{
				return s;
			}
			var sb = new StringBuilder();
			var bytes = new global::System.Collections.Generic.List<byte>();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '%' && i + 2 < s.Length)
				{
					bytes.Add(global::System.Convert.ToByte(s.Substring(i + 1, 2), 16));
					i += 2;
					continue;
				}
				if (bytes.Count > 0)
				{
					sb.Append(Encoding.UTF8.GetString(bytes.ToArray()));
					bytes.Clear();
				}
				sb.Append(s[i]);
			}
			if (bytes.Count > 0)
			{
				sb.Append(Encoding.UTF8.GetString(bytes.ToArray()));
			}
			return sb.ToString();
		}



		public string toASCIIString()
		{
			string s = str.Normalize(NormalizationForm.FormC);
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] >= 0x80)
				{
					appendEscaped(sb, s, ref i);
				}
				else
				{
					sb.Append(s[i]);
				}
			}
			return sb.ToString();
		}


		public override bool equals(object obj)
		{
			// Compares the whole text exactly. Java's URI.equals ignores case in the scheme, the
			// host and the hex digits of escapes, so URIs that Java counts as equal can differ
			// here. hashCode below likewise hashes the raw text.
			return obj is URI other && other.str == str;
		}

		public override int hashCode()
		{
			return java.lang.String.instancehelper_hashCode(str);
		}

		public override string toString()
		{
			return str;
		}
	}
}
