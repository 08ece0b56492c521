// Replacement for the Java runtime (JDK): java.security.cert.CertificateException, thrown for a certificate that cannot be read.

using System.Runtime.Serialization;

namespace java.security.cert
{
	[global::System.Serializable]
	public class CertificateException : java.security.GeneralSecurityException
	{
		public CertificateException(string message)
			: base(message)
		{
		}

		public CertificateException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected CertificateException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
