// Replacement for Apache HttpClient 4: org.apache.http.impl.client.HttpClients, the members the engine calls.

namespace org.apache.http.impl.client
{
	public class HttpClients : java.lang.Object
	{
		private HttpClients()
		{
		}

		public static HttpClientBuilder custom()
		{
			return new HttpClientBuilder();
		}

		public static CloseableHttpClient createDefault()
		{
			return new CloseableHttpClient();
		}
	}
}
