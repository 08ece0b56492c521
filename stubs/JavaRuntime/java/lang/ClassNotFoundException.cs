// Replacement for the Java runtime (IKVM + JDK): java.lang.ClassNotFoundException, thrown when a class is not found by name.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class ClassNotFoundException : ReflectiveOperationException
	{
		public ClassNotFoundException(string message)
			: base(message)
		{
		}

		protected ClassNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
