// Replacement for the Java runtime (IKVM + JDK): java.lang.IllegalAccessException, thrown when reflection may not reach a member.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class IllegalAccessException : ReflectiveOperationException
	{
		protected IllegalAccessException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
