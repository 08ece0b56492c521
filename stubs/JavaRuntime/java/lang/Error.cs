// Replacement for the Java runtime (IKVM + JDK): java.lang.Error, the root of the errors.

using System.Runtime.Serialization;

namespace java.lang
{
	[global::System.Serializable]
	public class Error : Throwable
	{
		public Error()
		{
		}

		public Error(string message)
			: base(message)
		{
		}

		public Error(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected Error(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
