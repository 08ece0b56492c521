// Replacement for Apache HttpClient 4: org.apache.http.HttpEntity, the body of a message.

namespace org.apache.http
{
	public interface HttpEntity
	{
		java.io.InputStream getContent();

		Header getContentType();
	}
}
