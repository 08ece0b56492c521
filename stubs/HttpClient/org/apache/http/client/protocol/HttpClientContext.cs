// Replacement for Apache HttpClient 4: org.apache.http.client.protocol.HttpClientContext, the execution state a caller
// hands to CloseableHttpClient.execute.

namespace org.apache.http.client.protocol
{
	public class HttpClientContext : java.lang.Object, org.apache.http.protocol.HttpContext
	{
	}
}
