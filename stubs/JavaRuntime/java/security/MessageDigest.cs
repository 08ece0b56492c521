// Replacement for the Java runtime (JDK): java.security.MessageDigest, handing on to System.Security.Cryptography.HashAlgorithm.

using System.Security.Cryptography;

namespace java.security
{
	public class MessageDigest : java.lang.Object
	{
		private readonly HashAlgorithm hash;

		private MessageDigest(HashAlgorithm hash)
		{
			this.hash = hash;
		}

		public static MessageDigest getInstance(string algorithm)
		{
			HashAlgorithm hash;
			switch (algorithm == null ? null : algorithm.ToUpperInvariant())
			{
				case "MD5":
					hash = MD5.Create();
					break;
				case "SHA":
				case "SHA1":
				case "SHA-1":
					hash = SHA1.Create();
					break;
				case "SHA-256":
					hash = SHA256.Create();
					break;
				case "SHA-384":
					hash = SHA384.Create();
					break;
				case "SHA-512":
					hash = SHA512.Create();
					break;
				// Java also knows SHA-224, SHA-512/224, SHA-512/256 and MD2, which fail here.
				default:
					throw new NoSuchAlgorithmException(algorithm + " MessageDigest not available");
			}
			return new MessageDigest(hash);
		}

		public byte[] digest(byte[] input)
		{
			return hash.ComputeHash(input);
		}
	}
}
