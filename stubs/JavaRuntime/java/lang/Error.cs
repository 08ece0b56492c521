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

		public Error(global::System.Exception cause)
			: base(cause)
		{
		}

		protected Error(string message, global::System.Exception cause, bool enableSuppression, bool writableStackTrace)
			: base(message, cause, enableSuppression, writableStackTrace)
		{
		}

		protected Error(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
