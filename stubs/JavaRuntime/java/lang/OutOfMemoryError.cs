// Replacement for the Java runtime (IKVM + JDK): java.lang.OutOfMemoryError, thrown when memory runs out.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class OutOfMemoryError : VirtualMachineError
	{
		public OutOfMemoryError(string message)
			: base(message)
		{
		}

		protected OutOfMemoryError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
