// Replacement for Apache HttpClient 4: org.apache.http.protocol.HttpContext, the state of a request's execution.

namespace org.apache.http.protocol
{
	public interface HttpContext
	{
	}
}
