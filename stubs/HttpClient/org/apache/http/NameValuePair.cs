// Replacement for Apache HttpClient 4: org.apache.http.NameValuePair, a name with its value (a form field, a header
// parameter).

namespace org.apache.http
{
	public interface NameValuePair
	{
		string getName();

		string getValue();
	}
}
