// Replacement for Apache HttpClient 4: org.apache.http.client.methods.HttpGet, a GET request.

namespace org.apache.http.client.methods
{
	public class HttpGet : HttpRequestBase
	{
		public HttpGet(java.net.URI uri)
			: base(uri)
		{
		}

		// The text must be a valid URI, else IllegalArgumentException.
		public HttpGet(string uri)
			: base(HttpPost.toUri(uri))
		{
		}

		public override string getMethod()
		{
			return "GET";
		}
	}
}
