// Replacement for the JDK's javax.net.ssl.SSLContext as Apache HttpClient's SSLContextBuilder hands it on: the trust
// strategy that server certificates are checked against (null: the platform's own checks).

namespace javax.net.ssl
{
	public class SSLContext : java.lang.Object
	{
		private readonly org.apache.http.ssl.TrustStrategy trustStrategy;

		internal SSLContext(org.apache.http.ssl.TrustStrategy trustStrategy)
		{
			this.trustStrategy = trustStrategy;
		}
	}
}
