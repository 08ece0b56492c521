// Replacement for Apache HttpClient 4: org.apache.http.HttpRequest, a request message.

namespace org.apache.http
{
	public interface HttpRequest
	{
	}
}
