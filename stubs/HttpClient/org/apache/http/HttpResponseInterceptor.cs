// Replacement for Apache HttpClient 4: org.apache.http.HttpResponseInterceptor, a hook that sees each response.

namespace org.apache.http
{
	public interface HttpResponseInterceptor
	{
		void process(HttpResponse response, org.apache.http.protocol.HttpContext context);
	}
}
