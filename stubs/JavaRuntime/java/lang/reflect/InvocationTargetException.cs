// Replacement for the Java runtime (IKVM + JDK): java.lang.reflect.InvocationTargetException, wraps what a reflected call threw.

using System.Runtime.Serialization;

namespace java.lang.reflect
{
	[System.Serializable]
	public class InvocationTargetException : ReflectiveOperationException
	{
		public InvocationTargetException()
			: base((System.Exception)null)
		{
		}

		public InvocationTargetException(System.Exception target)
			: base(null, target)
		{
		}

		public InvocationTargetException(System.Exception target, string s)
			: base(s, target)
		{
		}

		protected InvocationTargetException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public System.Exception getTargetException()
		{
			return getCause();
		}
	}
}
