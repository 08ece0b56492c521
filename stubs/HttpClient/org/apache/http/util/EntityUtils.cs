// Replacement for Apache HttpClient 4: org.apache.http.util.EntityUtils, the member the engine calls.

namespace org.apache.http.util
{
	public sealed class EntityUtils : java.lang.Object
	{
		private EntityUtils()
		{
		}

		// The body as text in the charset its Content-Type names; without one JSON is read as UTF-8 and anything else
		// as ISO-8859-1. The content stream is closed.
		public static string toString(org.apache.http.HttpEntity entity)
		{
			if (entity == null)
			{
				throw new java.lang.IllegalArgumentException("Entity may not be null");
			}
			string charset = null;
			string mimeType = null;
			org.apache.http.Header contentType = entity.getContentType();
			if (contentType != null)
			{
				org.apache.http.HeaderElement[] elements = contentType.getElements();
				if (elements.Length > 0)
				{
					mimeType = ((org.apache.http.message.BasicHeaderElement)elements[0]).getName();
					org.apache.http.NameValuePair parameter = elements[0].getParameterByName("charset");
					charset = parameter == null ? null : parameter.getValue();
				}
			}
			if (string.IsNullOrEmpty(charset))
			{
				charset = "application/json".Equals(mimeType, global::System.StringComparison.OrdinalIgnoreCase) ? "UTF-8" : "ISO-8859-1";
			}
			return java.lang.String.newhelper(toByteArray(entity), charset);
		}

		internal static byte[] toByteArray(org.apache.http.HttpEntity entity)
		{
			java.io.InputStream input = entity.getContent();
			if (input == null)
			{
				return new byte[0];
			}
			try
			{
				return java.io.Streams.readAll(input);
			}
			finally
			{
				input.close();
			}
		}
	}
}
