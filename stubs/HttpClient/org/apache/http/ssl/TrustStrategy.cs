// Replacement for Apache HttpClient 4: org.apache.http.ssl.TrustStrategy, which decides whether a server's certificate
// chain is trusted.

namespace org.apache.http.ssl
{
	public interface TrustStrategy
	{
		bool isTrusted(java.security.cert.X509Certificate[] chain, string authType);
	}
}
