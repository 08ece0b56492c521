// Replacement for the Java runtime (IKVM + JDK): java.lang.RuntimeException, the root of the unchecked exceptions.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class RuntimeException : Exception
	{
		public RuntimeException()
		{
		}

		public RuntimeException(string message)
			: base(message)
		{
		}

		public RuntimeException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		public RuntimeException(global::System.Exception cause)
			: base(cause)
		{
		}

		protected RuntimeException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
