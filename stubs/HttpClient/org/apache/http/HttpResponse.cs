// Replacement for Apache HttpClient 4: org.apache.http.HttpResponse, a response message.

namespace org.apache.http
{
	public interface HttpResponse
	{
		StatusLine getStatusLine();

		HttpEntity getEntity();

		Header[] getHeaders(string name);
	}
}
