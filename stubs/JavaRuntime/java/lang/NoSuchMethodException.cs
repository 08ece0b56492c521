// Replacement for the Java runtime (IKVM + JDK): java.lang.NoSuchMethodException, thrown for a method that does not exist.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class NoSuchMethodException : ReflectiveOperationException
	{
		public NoSuchMethodException(string message)
			: base(message)
		{
		}

		protected NoSuchMethodException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
