// Replacement for Apache HttpClient 4: org.apache.http.HeaderElement, one element of a header value ("attachment;
// filename=a.docx"), the member the engine calls.

namespace org.apache.http
{
	public interface HeaderElement
	{
		NameValuePair getParameterByName(string name);
	}
}
