// Replacement for the Java runtime (JDK): java.security.InvalidKeyException, thrown for a key that does not fit the algorithm.

using System.Runtime.Serialization;

namespace java.security
{
	[global::System.Serializable]
	public class InvalidKeyException : GeneralSecurityException
	{
		public InvalidKeyException()
		{
		}

		public InvalidKeyException(string message)
			: base(message)
		{
		}

		public InvalidKeyException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		public InvalidKeyException(global::System.Exception cause)
			: base(cause)
		{
		}

		protected InvalidKeyException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
