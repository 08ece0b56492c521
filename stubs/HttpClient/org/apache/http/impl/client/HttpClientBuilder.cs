// Replacement for Apache HttpClient 4: org.apache.http.impl.client.HttpClientBuilder, the members the engine calls.

namespace org.apache.http.impl.client
{
	public class HttpClientBuilder : java.lang.Object
	{
		private org.apache.http.conn.ssl.SSLConnectionSocketFactory sslSocketFactory;

		internal HttpClientBuilder()
		{
		}

		public virtual HttpClientBuilder setSSLSocketFactory(org.apache.http.conn.ssl.SSLConnectionSocketFactory sslSocketFactory)
		{
			this.sslSocketFactory = sslSocketFactory;
			return this;
		}
	}
}
