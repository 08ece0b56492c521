// Replacement for the Java runtime (JDK): java.security.cert.X509Certificate.

using System.Security.Cryptography.X509Certificates;

namespace java.security.cert
{
	public abstract class X509Certificate : Certificate
	{
		internal X509Certificate(X509Certificate2 certificate)
			: base(certificate)
		{
		}

		// The one kind CertificateFactory makes.
		internal sealed class Impl : X509Certificate
		{
			internal Impl(X509Certificate2 certificate)
				: base(certificate)
			{
			}
		}
	}
}
