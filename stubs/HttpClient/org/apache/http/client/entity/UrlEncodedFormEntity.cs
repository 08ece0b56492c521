// Replacement for Apache HttpClient 4: org.apache.http.client.entity.UrlEncodedFormEntity, form fields as an
// application/x-www-form-urlencoded body (ISO-8859-1, as HttpClient's default).

namespace org.apache.http.client.entity
{
	public class UrlEncodedFormEntity : java.lang.Object, org.apache.http.HttpEntity
	{
		private readonly byte[] content;

		// The list holds NameValuePair fields; each name and value is form-encoded and joined as name=value&...
		public UrlEncodedFormEntity(java.util.List parameters)
		{
			global::System.Text.Encoding latin1 = global::System.Text.Encoding.GetEncoding("ISO-8859-1");
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
			java.util.Iterator it = parameters.iterator();
			while (it.hasNext())
			{
				org.apache.http.NameValuePair pair = (org.apache.http.NameValuePair)it.next();
				if (sb.Length > 0)
				{
					sb.Append('&');
				}
				sb.Append(encode(pair.getName(), latin1));
				if (pair.getValue() != null)
				{
					sb.Append('=').Append(encode(pair.getValue(), latin1));
				}
			}
			content = latin1.GetBytes(sb.ToString());
		}

		// Letters, digits and -._* stay, a space becomes '+', every other byte %XX.
		private static string encode(string text, global::System.Text.Encoding encoding)
		{
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
			foreach (byte b in encoding.GetBytes(text))
			{
				char c = (char)b;
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '.' || c == '_' || c == '*')
				{
					sb.Append(c);
				}
				else if (c == ' ')
				{
					sb.Append('+');
				}
				else
				{
					sb.Append('%').Append(((int)b).ToString("X2"));
				}
			}
			return sb.ToString();
		}

		public virtual java.io.InputStream getContent()
		{
			return new java.io.ByteArrayInputStream(content);
		}

		public virtual org.apache.http.Header getContentType()
		{
			return new org.apache.http.message.BasicHeader("Content-Type", "application/x-www-form-urlencoded; charset=ISO-8859-1");
		}
	}
}
