// Replacement for Apache Commons Lang 3: org.apache.commons.lang3.StringEscapeUtils, the members the engine calls;
// the HTML 4.0 entities are decoded by System.Net.WebUtility.

namespace org.apache.commons.lang3
{
	public class StringEscapeUtils : java.lang.Object
	{
		// The five XML entities: & < > " and ' become &amp; &lt; &gt; &quot; &apos;; other characters stay as they are.
		public static string escapeXml(string input)
		{
			if (input == null)
			{
				return null;
			}
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder(input.Length);
			foreach (char c in input)
			{
				switch (c)
				{
					case '&':
						sb.Append("&amp;");
						break;
					case '<':
						sb.Append("&lt;");
						break;
					case '>':
						sb.Append("&gt;");
						break;
					case '"':
						sb.Append("&quot;");
						break;
					case '\'':
						sb.Append("&apos;");
						break;
					default:
						sb.Append(c);
						break;
				}
			}
			return sb.ToString();
		}

		// Decodes the named entities of HTML 4.0 and numeric entities (&#65; &#x41;), each ended by ';'. &apos; is not an
		// HTML 4.0 entity and stays; an unknown or unterminated entity stays as written.
		public static string unescapeHtml4(string input)
		{
			if (input == null)
			{
				return null;
			}
			int amp = input.IndexOf('&');
			if (amp < 0)
			{
				return input;
			}
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder(input.Length);
			int pos = 0;
			while (amp >= 0)
			{
				sb.Append(input, pos, amp - pos);
				int semi = input.IndexOf(';', amp + 1);
				string entity = semi < 0 ? null : input.Substring(amp, semi - amp + 1);
				string decoded = entity == null || entity == "&apos;" || entity.Length < 3 ? null : global::System.Net.WebUtility.HtmlDecode(entity);
				if (decoded == null || decoded == entity || !isEntityName(entity))
				{
					sb.Append('&');
					pos = amp + 1;
				}
				else
				{
					sb.Append(decoded);
					pos = semi + 1;
				}
				amp = input.IndexOf('&', pos);
			}
			sb.Append(input, pos, input.Length - pos);
			return sb.ToString();
		}

		// "&name;", "&#digits;" or "&#xhex;" with nothing else between '&' and ';'.
		private static bool isEntityName(string entity)
		{
			string body = entity.Substring(1, entity.Length - 2);
			if (body.StartsWith("#x", global::System.StringComparison.OrdinalIgnoreCase))
			{
				return body.Length > 2 && isAll(body.Substring(2), "0123456789abcdefABCDEF");
			}
			if (body.StartsWith("#", global::System.StringComparison.Ordinal))
			{
				return body.Length > 1 && isAll(body.Substring(1), "0123456789");
			}
			foreach (char c in body)
			{
				if (!((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9')))
				{
					return false;
				}
			}
			return true;
		}

		private static bool isAll(string s, string allowed)
		{
			foreach (char c in s)
			{
				if (allowed.IndexOf(c) < 0)
				{
					return false;
				}
			}
			return true;
		}
	}
}
