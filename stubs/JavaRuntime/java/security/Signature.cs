// Replacement for the Java runtime (JDK): java.security.Signature, verifying signatures with the .NET RSA and DSA of a public key.

using System.Security.Cryptography;

namespace java.security
{
	public class Signature : java.lang.Object
	{
		private readonly string algorithm;

		private readonly HashAlgorithmName hashName;

		private readonly global::System.IO.MemoryStream data = new global::System.IO.MemoryStream();

		private AsymmetricAlgorithm key;

		private Signature(string algorithm, HashAlgorithmName hashName)
		{
			this.algorithm = algorithm;
			this.hashName = hashName;
		}

		// Names of the form <digest>with<encryption>, e.g. SHA1withRSA (any case).
		public static Signature getInstance(string algorithm)
		{
			string name = algorithm == null ? "" : algorithm.ToUpperInvariant();
			int with = name.IndexOf("WITH");
			string digest = with < 0 ? "" : name.Substring(0, with);
			string encryption = with < 0 ? "" : name.Substring(with + 4);
			HashAlgorithmName hashName;
			switch (digest)
			{
				case "MD5":
					hashName = HashAlgorithmName.MD5;
					break;
				case "SHA1":
					hashName = HashAlgorithmName.SHA1;
					break;
				case "SHA256":
					hashName = HashAlgorithmName.SHA256;
					break;
				case "SHA384":
					hashName = HashAlgorithmName.SHA384;
					break;
				case "SHA512":
					hashName = HashAlgorithmName.SHA512;
					break;
				default:
					throw new NoSuchAlgorithmException(algorithm + " Signature not available");
			}
			// Only SHA1 pairs with DSA here, while Java also offers SHA224withDSA and
			// SHA256withDSA.
			if (encryption != "RSA" && !(encryption == "DSA" && digest == "SHA1"))
			{
				throw new NoSuchAlgorithmException(algorithm + " Signature not available");
			}
			return new Signature(algorithm, hashName);
		}

		public void initVerify(PublicKey publicKey)
		{
			if (!(publicKey is DotNetPublicKey k) || !(k.key is RSA || k.key is DSA))
			{
				throw new InvalidKeyException("No installed provider supports this key: " + (publicKey == null ? "(null)" : publicKey.GetType().FullName));
			}
			key = k.key;
			data.SetLength(0);
		}

		public void update(byte[] b)
		{
			if (key == null)
			{
				throw new SignatureException("object not initialized for signature or verification");
			}
			data.Write(b, 0, b.Length);
		}

		// Checks the signature over the data given since initVerify; the data starts over after it.
		public bool verify(byte[] signature)
		{
			if (key == null)
			{
				throw new SignatureException("object not initialized for verification");
			}
			byte[] signed = data.ToArray();
			data.SetLength(0);
			try
			{
				if (key is RSA rsa)
				{
					if (signature.Length != (rsa.KeySize + 7) / 8)
					{
						throw new SignatureException("Signature length not correct: got " + signature.Length + " but was expecting " + (rsa.KeySize + 7) / 8);
					}
					return rsa.VerifyData(signed, signature, hashName, RSASignaturePadding.Pkcs1);
				}
				// The DSA signature is read as r and s side by side, whereas Java's SHA1withDSA
				// takes them as a DER sequence, so Java-made signatures are not accepted here.
				return ((DSA)key).VerifySignature(SHA1.Create().ComputeHash(signed), signature);
			}
			catch (CryptographicException e)
			{
				throw new SignatureException(e.Message, e);
			}
		}
	}
}
