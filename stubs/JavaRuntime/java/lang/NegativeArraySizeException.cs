// Replacement for the Java runtime (IKVM + JDK): java.lang.NegativeArraySizeException, thrown for an array of negative size.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class NegativeArraySizeException : RuntimeException
	{
		public NegativeArraySizeException(string message)
			: base(message)
		{
		}

		protected NegativeArraySizeException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
