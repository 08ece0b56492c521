// Replacement for the Java runtime (IKVM + JDK): java.lang.IllegalStateException, thrown when a call comes at the wrong time.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class IllegalStateException : RuntimeException
	{
		public IllegalStateException()
		{
		}

		public IllegalStateException(string message)
			: base(message)
		{
		}

		public IllegalStateException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected IllegalStateException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
