// Replacement for the Java runtime (JDK): java.security.KeyException, the root of the key exceptions.

using System.Runtime.Serialization;

namespace java.security
{
	[global::System.Serializable]
	public class KeyException : GeneralSecurityException
	{
		public KeyException()
		{
		}

		public KeyException(string message)
			: base(message)
		{
		}

		public KeyException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		public KeyException(global::System.Exception cause)
			: base(cause)
		{
		}

		protected KeyException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
