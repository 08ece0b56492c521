// Replacement for the Java runtime (IKVM + JDK): java.lang.ArithmeticException, thrown on an arithmetic fault such as a division by zero.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class ArithmeticException : RuntimeException
	{
		public ArithmeticException(string message)
			: base(message)
		{
		}

		protected ArithmeticException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
