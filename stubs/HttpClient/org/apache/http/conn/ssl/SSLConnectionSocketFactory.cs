// Replacement for Apache HttpClient 4: org.apache.http.conn.ssl.SSLConnectionSocketFactory, the TLS settings of a
// client (its SSL context).

namespace org.apache.http.conn.ssl
{
	public class SSLConnectionSocketFactory : java.lang.Object
	{
		private readonly javax.net.ssl.SSLContext sslContext;

		public SSLConnectionSocketFactory(javax.net.ssl.SSLContext sslContext)
		{
			this.sslContext = sslContext;
		}
	}
}
