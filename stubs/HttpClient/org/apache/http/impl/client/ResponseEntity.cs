// Replacement for Apache HttpClient 4 (not an HttpClient type): the body of a received response, read from the
// connection as it is consumed.

namespace org.apache.http.impl.client
{
	internal sealed class ResponseEntity : java.lang.Object, org.apache.http.HttpEntity
	{
		private readonly java.io.InputStream content;

		private readonly string contentType;

		internal ResponseEntity(java.io.InputStream content, string contentType)
		{
			this.content = content;
			this.contentType = contentType;
		}

		public java.io.InputStream getContent()
		{
			return content;
		}

		public org.apache.http.Header getContentType()
		{
			return string.IsNullOrEmpty(contentType) ? null : new org.apache.http.message.BasicHeader("Content-Type", contentType);
		}
	}
}
