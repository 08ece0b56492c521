// Replacement for the Java runtime (IKVM + JDK): java.lang.reflect.InvocationTargetException, wraps what a reflected call threw.

using System.Runtime.Serialization;

namespace java.lang.reflect
{
	[global::System.Serializable]
	public class InvocationTargetException : ReflectiveOperationException
	{
		public InvocationTargetException(global::System.Exception target)
			: base(null, target)
		{
		}

		protected InvocationTargetException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
