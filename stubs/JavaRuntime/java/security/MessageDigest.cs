// Replacement for the Java runtime (JDK): java.security.MessageDigest, handing on to System.Security.Cryptography.HashAlgorithm.

using System.Security.Cryptography;

namespace java.security
{
	public class MessageDigest : java.lang.Object
	{
		private readonly string algorithm;

		private readonly HashAlgorithm hash;

		private readonly global::System.IO.MemoryStream pending = new global::System.IO.MemoryStream();

		private MessageDigest(string algorithm, HashAlgorithm hash)
		{
			this.algorithm = algorithm;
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
				default:
					throw new NoSuchAlgorithmException(algorithm + " MessageDigest not available");
			}
			return new MessageDigest(algorithm, hash);
		}

		public string getAlgorithm()
		{
			return algorithm;
		}

		public void update(byte[] input)
		{
			pending.Write(input, 0, input.Length);
		}

		public void update(byte[] input, int offset, int len)
		{
			pending.Write(input, offset, len);
		}

		// The hash of everything given since the last digest; the digest starts over after it.
		public byte[] digest()
		{
			byte[] result = hash.ComputeHash(pending.GetBuffer(), 0, (int)pending.Length);
			pending.SetLength(0);
			return result;
		}

		public byte[] digest(byte[] input)
		{
			update(input);
			return digest();
		}

		public void reset()
		{
			pending.SetLength(0);
		}
	}
}
