// Replacement for the Java runtime (IKVM + JDK): java.lang.InstantiationException, thrown when a class cannot be instantiated.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class InstantiationException : ReflectiveOperationException
	{
		public InstantiationException(string message)
			: base(message)
		{
		}

		protected InstantiationException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
