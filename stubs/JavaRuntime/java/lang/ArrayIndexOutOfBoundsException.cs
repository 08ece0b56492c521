// Replacement for the Java runtime (IKVM + JDK): java.lang.ArrayIndexOutOfBoundsException, thrown for an array index outside the array.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class ArrayIndexOutOfBoundsException : IndexOutOfBoundsException
	{
		public ArrayIndexOutOfBoundsException()
		{
		}

		public ArrayIndexOutOfBoundsException(int index)
			: base("Array index out of range: " + index)
		{
		}

		public ArrayIndexOutOfBoundsException(string message)
			: base(message)
		{
		}

		protected ArrayIndexOutOfBoundsException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
