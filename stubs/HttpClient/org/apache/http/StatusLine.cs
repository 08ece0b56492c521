// Replacement for Apache HttpClient 4: org.apache.http.StatusLine, the first line of a response.

namespace org.apache.http
{
	public interface StatusLine
	{
		int getStatusCode();

		string getReasonPhrase();
	}
}
