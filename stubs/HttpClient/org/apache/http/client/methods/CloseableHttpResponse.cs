// Replacement for Apache HttpClient 4: org.apache.http.client.methods.CloseableHttpResponse, a response whose
// connection is released by close().

namespace org.apache.http.client.methods
{
	public interface CloseableHttpResponse : org.apache.http.HttpResponse, java.io.Closeable
	{
	}
}
