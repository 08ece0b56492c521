// Replacement for Apache HttpClient 4: org.apache.http.client.HttpRequestRetryHandler, which decides whether a failed
// request is sent again.

namespace org.apache.http.client
{
	public interface HttpRequestRetryHandler
	{
		bool retryRequest(java.io.IOException exception, int executionCount, org.apache.http.protocol.HttpContext context);
	}
}
