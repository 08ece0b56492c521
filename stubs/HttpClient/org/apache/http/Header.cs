// Replacement for Apache HttpClient 4: org.apache.http.Header, a header of a message.

namespace org.apache.http
{
	public interface Header
	{
		string getName();

		string getValue();

		HeaderElement[] getElements();
	}
}
