// Replacement for Apache HttpClient 4: org.apache.http.client.methods.HttpUriRequest, a request with its method and URI.

namespace org.apache.http.client.methods
{
	public interface HttpUriRequest : org.apache.http.HttpRequest
	{
	}
}
