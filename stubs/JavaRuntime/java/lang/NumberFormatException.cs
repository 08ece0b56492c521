// Replacement for the Java runtime (IKVM + JDK): java.lang.NumberFormatException, thrown for text that is not a number.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class NumberFormatException : IllegalArgumentException
	{
		public NumberFormatException(string message)
			: base(message)
		{
		}

		protected NumberFormatException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
