// Replacement for the Java runtime (IKVM + JDK): java.lang.IncompatibleClassChangeError, thrown when a class changed incompatibly.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class IncompatibleClassChangeError : LinkageError
	{
		public IncompatibleClassChangeError()
		{
		}

		public IncompatibleClassChangeError(string message)
			: base(message)
		{
		}

		protected IncompatibleClassChangeError(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
