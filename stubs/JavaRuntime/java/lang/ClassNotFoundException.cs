// Replacement for the Java runtime (IKVM + JDK): java.lang.ClassNotFoundException, thrown when a class is not found by name.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class ClassNotFoundException : ReflectiveOperationException
	{
		public ClassNotFoundException()
		{
		}

		public ClassNotFoundException(string message)
			: base(message)
		{
		}

		public ClassNotFoundException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected ClassNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
