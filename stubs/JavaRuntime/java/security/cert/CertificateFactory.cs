// Replacement for the Java runtime (JDK): java.security.cert.CertificateFactory, reading X.509 certificates (DER or PEM) into .NET X509Certificate2.

using System.Security.Cryptography.X509Certificates;

namespace java.security.cert
{
	public class CertificateFactory : java.lang.Object
	{
		private CertificateFactory()
		{
		}

		public static CertificateFactory getInstance(string type)
		{
			if (!"X.509".Equals(type, global::System.StringComparison.OrdinalIgnoreCase) && !"X509".Equals(type, global::System.StringComparison.OrdinalIgnoreCase))
			{
				throw new CertificateException(type + " not found");
			}
			return new CertificateFactory();
		}

		public Certificate generateCertificate(java.io.InputStream inStream)
		{
			// The whole stream is read, whereas Java, given a stream with mark and reset, stops
			// after one certificate so that a later call reads the next.
			byte[] bytes = java.io.Streams.readAll(inStream);
			if (bytes.Length == 0)
			{
				throw new CertificateException("Could not parse certificate: java.io.IOException: Empty input");
			}
			string text = global::System.Text.Encoding.ASCII.GetString(bytes);
			int begin = text.IndexOf("-----BEGIN CERTIFICATE-----");
			if (begin >= 0)
			{
				int start = begin + "-----BEGIN CERTIFICATE-----".Length;
				int end = text.IndexOf("-----END CERTIFICATE-----", start);
				if (end < 0)
				{
					throw new CertificateException("Could not parse certificate: no end line");
				}
				try
				{
					bytes = global::System.Convert.FromBase64String(text.Substring(start, end - start));
				}
				catch (global::System.FormatException e)
				{
					throw new CertificateException("Could not parse certificate: " + e.Message, e);
				}
			}
			try
			{
				return new X509Certificate.Impl(new X509Certificate2(bytes));
			}
			catch (global::System.Security.Cryptography.CryptographicException e)
			{
				throw new CertificateException("Could not parse certificate: " + e.Message, e);
			}
		}
	}
}
