// Replacement for the Java runtime (IKVM + JDK): java.lang.SecurityException, thrown on a security violation.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class SecurityException : RuntimeException
	{
		public SecurityException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected SecurityException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
