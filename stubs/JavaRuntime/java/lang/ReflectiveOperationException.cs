// Replacement for the Java runtime (IKVM + JDK): java.lang.ReflectiveOperationException, the root of the reflection exceptions.

using System.Runtime.Serialization;

namespace java.lang
{
	[System.Serializable]
	public class ReflectiveOperationException : Exception
	{
		public ReflectiveOperationException()
		{
		}

		public ReflectiveOperationException(string message)
			: base(message)
		{
		}

		public ReflectiveOperationException(string message, System.Exception cause)
			: base(message, cause)
		{
		}

		public ReflectiveOperationException(System.Exception cause)
			: base(cause)
		{
		}

		protected ReflectiveOperationException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
