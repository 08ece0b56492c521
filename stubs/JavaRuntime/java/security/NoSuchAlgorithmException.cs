// Replacement for the Java runtime (JDK): java.security.NoSuchAlgorithmException, thrown for an algorithm name that is not known.

using System.Runtime.Serialization;

namespace java.security
{
	[global::System.Serializable]
	public class NoSuchAlgorithmException : GeneralSecurityException
	{
		public NoSuchAlgorithmException(string message)
			: base(message)
		{
		}

		protected NoSuchAlgorithmException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
