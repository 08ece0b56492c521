// Replacement for the Java runtime (IKVM + JDK): java.lang.NoSuchFieldException, thrown for a field that does not exist.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class NoSuchFieldException : ReflectiveOperationException
	{
		public NoSuchFieldException(string message)
			: base(message)
		{
		}

		protected NoSuchFieldException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
