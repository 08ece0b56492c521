// Replacement for the Java runtime (IKVM + JDK): java.lang.StringIndexOutOfBoundsException, thrown for a string index outside the string.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class StringIndexOutOfBoundsException : IndexOutOfBoundsException
	{
		public StringIndexOutOfBoundsException(int index)
			: base("String index out of range: " + index)
		{
		}

		public StringIndexOutOfBoundsException(string message)
			: base(message)
		{
		}

		protected StringIndexOutOfBoundsException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
