// Replacement for the Java runtime (JDK): java.security.SignatureException, thrown when a signature cannot be checked.

using System.Runtime.Serialization;

namespace java.security
{
	[global::System.Serializable]
	public class SignatureException : GeneralSecurityException
	{
		public SignatureException(string message)
			: base(message)
		{
		}

		public SignatureException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected SignatureException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
