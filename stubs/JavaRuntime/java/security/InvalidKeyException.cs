// Replacement for the Java runtime (JDK): java.security.InvalidKeyException, thrown for a key that does not fit the algorithm.

using System.Runtime.Serialization;

namespace java.security
{
	[global::System.Serializable]
	public class InvalidKeyException : GeneralSecurityException
	{
		public InvalidKeyException(string message)
			: base(message)
		{
		}

		protected InvalidKeyException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
