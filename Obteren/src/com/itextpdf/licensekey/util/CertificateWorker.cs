/*
 * Loads an X.509 certificate, keeps only its public key plus a caller-supplied description, and
 * checks SHA1-with-RSA signatures over text with that key. Callers obtain a worker through either
 * createCertificateWorker factory, where the path overload resolves a resource stream and
 * delegates to the stream overload, and then call verify as often as needed. The input stream is
 * closed once reading ends, whether or not parsing succeeded. Failures that map to Java exceptions
 * are rethrown as LicenseKeyException with the description in the message.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using java.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.security;
using java.security.cert;

namespace com.itextpdf.licensekey.util
{
	[SourceFile("CertificateWorker.java")]
	public class CertificateWorker : global::java.lang.Object
	{
		/// <summary>
		/// Set once in the constructor, so one worker always verifies against a single certificate.
		/// </summary>
		private PublicKey publicKey;

		private string description;

		/// <exception cref="LicenseKeyException">Thrown</exception>
		[LineNumberTable(new byte[]
		{
			159,
			173,
			162,
			107,
			99,
			112,
			141,
			255,
			4,
			71,
			186,
			2,
			98,
			31,
			0,
			186,
			5,
			98,
			246,
			56,
			98,
			232,
			69,
			186,
			2,
			98,
			242,
			58,
			98,
			191,
			28,
			186,
			2,
			98,
			174,
			99,
			144
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CertificateWorker createCertificateWorker(InputStream certInputStream, string description)
		{
			PublicKey publicKey;
			try
			{
				CertificateFactory instance = CertificateFactory.getInstance("X.509");
				// Checked inside the try so this exception leaves through the LicenseKeyException
				// catch unchanged instead of being wrapped.
				if (certInputStream == null)
				{
					throw new LicenseKeyException("Certificate not found.");
				}

				X509Certificate x509Certificate = (X509Certificate)instance.generateCertificate(certInputStream);
				publicKey = x509Certificate.getPublicKey();
			}
			catch (LicenseKeyException)
			{
				throw;
			}
			catch (global::System.Exception ex2)
			{
				// A null mapping means the failure is not a Java exception, and it is rethrown as
				// is; otherwise, a malformed certificate, for example, becomes "Invalid public
				// key. <description> <cause message>".
				global::java.lang.Exception exception = ByteCodeHelper.MapException<global::java.lang.Exception>(ex2, ByteCodeHelper.MapFlags.None);
				if (exception == null)
				{
					throw;
				}
				throw new LicenseKeyException("Invalid public key. " + description + " " + exception.getMessage());
			}
			finally
			{
				// If close throws, the new LicenseKeyException replaces any exception already
				// leaving the try block.
				if (certInputStream != null)
				{
					try
					{
						certInputStream.close();
					}
					catch (IOException ex)
					{
						throw new LicenseKeyException(ex.getMessage());
					}
				}
			}
			if (publicKey == null)
			{
				throw new LicenseKeyException("Certificate not found.");
			}

			return new CertificateWorker(publicKey, description);
		}

		[LineNumberTable(new byte[]
		{
			159,
			163,
			104,
			103,
			103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private CertificateWorker(PublicKey publicK, string desc)
		{
			publicKey = publicK;
			description = desc;
		}

		/// <exception cref="LicenseKeyException">Thrown</exception>
		[LineNumberTable(27)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CertificateWorker createCertificateWorker(string certPath, string description)
		{
			// If ResourceUtil yields a null stream for the path, the stream overload reports
			// "Certificate not found."
			return createCertificateWorker(ResourceUtil.getResourceStream(certPath), description);
		}

		/// <exception cref="GeneralSecurityException">Thrown</exception>
		[LineNumberTable(new byte[]
		{
			8,
			107,
			108,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool verify(string decodedString, string encodedSignature)
		{
			// A fresh Signature per call means calls share no state; the text is hashed as UTF-8,
			// a mismatch returns false, and a malformed signature surfaces as
			// GeneralSecurityException.
			Signature instance = Signature.getInstance("SHA1WithRSA");
			instance.initVerify(publicKey);
			instance.update(UTF8.getBytes(decodedString));
			return instance.verify(Base64.decode(encodedSignature));
		}
	}

}
