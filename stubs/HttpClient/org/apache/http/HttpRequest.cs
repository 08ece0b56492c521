// Replacement for Apache HttpClient 4: org.apache.http.HttpRequest, a request message.

namespace org.apache.http
{
	public interface HttpRequest
	{
		void addHeader(string name, string value);

		void setHeader(string name, string value);
	}
}
