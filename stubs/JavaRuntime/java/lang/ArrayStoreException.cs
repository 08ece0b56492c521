// Replacement for the Java runtime (IKVM + JDK): java.lang.ArrayStoreException, thrown when an array is given an element of the wrong type.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class ArrayStoreException : RuntimeException
	{
		public ArrayStoreException()
		{
		}

		public ArrayStoreException(string message)
			: base(message)
		{
		}

		protected ArrayStoreException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
