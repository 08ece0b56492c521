// Replacement for Apache HttpClient 4: org.apache.http.ssl.SSLContextBuilder, the members the engine calls.

namespace org.apache.http.ssl
{
	public class SSLContextBuilder : java.lang.Object
	{
		private TrustStrategy trustStrategy;

		public SSLContextBuilder()
		{
		}

		// The key store is not read: certificates are checked by the platform, then by the strategy.
		public virtual SSLContextBuilder loadTrustMaterial(java.security.KeyStore truststore, TrustStrategy trustStrategy)
		{
			this.trustStrategy = trustStrategy;
			return this;
		}

		public virtual javax.net.ssl.SSLContext build()
		{
			return new javax.net.ssl.SSLContext(trustStrategy);
		}
	}
}
