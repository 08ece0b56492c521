// Replacement for the Java runtime (IKVM + JDK): java.lang.StackOverflowError, thrown when the stack overflows.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class StackOverflowError : VirtualMachineError
	{
		public StackOverflowError(string message)
			: base(message)
		{
		}

		protected StackOverflowError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
