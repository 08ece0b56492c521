// Replacement for the Java runtime (IKVM + JDK): java.lang.ClassCastException, thrown on a cast to a type the object is not.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class ClassCastException : RuntimeException
	{
		public ClassCastException()
		{
		}

		public ClassCastException(string message)
			: base(message)
		{
		}

		protected ClassCastException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
