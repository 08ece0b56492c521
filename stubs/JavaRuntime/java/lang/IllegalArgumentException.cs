// Replacement for the Java runtime (IKVM + JDK): java.lang.IllegalArgumentException, thrown for an argument a method does not accept.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class IllegalArgumentException : RuntimeException
	{
		public IllegalArgumentException()
		{
		}

		public IllegalArgumentException(string message)
			: base(message)
		{
		}

		public IllegalArgumentException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		public IllegalArgumentException(global::System.Exception cause)
			: base(cause)
		{
		}

		protected IllegalArgumentException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
