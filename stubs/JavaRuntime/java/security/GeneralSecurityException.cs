// Replacement for the Java runtime (JDK): java.security.GeneralSecurityException, the root of the security exceptions.

using System.Runtime.Serialization;

namespace java.security
{
	[global::System.Serializable]
	public class GeneralSecurityException : java.lang.Exception
	{
		public GeneralSecurityException(string message)
			: base(message)
		{
		}

		public GeneralSecurityException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected GeneralSecurityException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
