// Replacement for Apache HttpClient 4 (not an HttpClient type): a CloseableHttpResponse over System.Net's
// HttpWebResponse.

namespace org.apache.http.impl.client
{
	internal sealed class WebResponse : java.lang.Object, org.apache.http.client.methods.CloseableHttpResponse, org.apache.http.StatusLine
	{
		private readonly global::System.Net.HttpWebResponse response;

		private readonly ResponseEntity entity;

		internal WebResponse(global::System.Net.HttpWebResponse response)
		{
			this.response = response;
			this.entity = new ResponseEntity(new java.io.Streams.StreamInputStream(response.GetResponseStream(), response), response.ContentType);
		}

		public org.apache.http.StatusLine getStatusLine()
		{
			return this;
		}

		public int getStatusCode()
		{
			return (int)response.StatusCode;
		}

		public string getReasonPhrase()
		{
			return response.StatusDescription;
		}

		public org.apache.http.HttpEntity getEntity()
		{
			return entity;
		}

		// The header's values as one header (an empty array when the response has none of that name).
		public org.apache.http.Header[] getHeaders(string name)
		{
			string value = response.Headers[name];
			return value == null ? new org.apache.http.Header[0] : new org.apache.http.Header[] { new org.apache.http.message.BasicHeader(name, value) };
		}

		public void close()
		{
			response.Close();
		}

		// The status line, e.g. "HTTP/1.1 404 Not Found".
		public override string toString()
		{
			return "HTTP/" + response.ProtocolVersion + " " + getStatusCode() + " " + getReasonPhrase();
		}
	}
}
