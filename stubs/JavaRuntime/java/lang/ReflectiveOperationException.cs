// Replacement for the Java runtime (IKVM + JDK): java.lang.ReflectiveOperationException, the root of the reflection exceptions.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class ReflectiveOperationException : Exception
	{
		public ReflectiveOperationException(string message)
			: base(message)
		{
		}

		public ReflectiveOperationException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected ReflectiveOperationException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
