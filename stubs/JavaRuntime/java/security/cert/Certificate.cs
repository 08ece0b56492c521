// Replacement for the Java runtime (JDK): java.security.cert.Certificate, over System.Security.Cryptography.X509Certificates.X509Certificate2.

using System.Security.Cryptography.X509Certificates;

namespace java.security.cert
{
	public abstract class Certificate : java.lang.Object, java.io.Serializable.__Interface
	{
		internal readonly X509Certificate2 certificate;

		internal Certificate(X509Certificate2 certificate)
		{
			this.certificate = certificate;
		}

		public virtual java.security.PublicKey getPublicKey()
		{
			return new java.security.DotNetPublicKey(certificate.PublicKey.Key);
		}
	}
}
