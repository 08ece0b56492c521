// Replacement for the Java runtime (IKVM + JDK): java.lang.VirtualMachineError, the root of the runtime failures.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class VirtualMachineError : Error
	{
		public VirtualMachineError(string message)
			: base(message)
		{
		}

		protected VirtualMachineError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
