// Replacement for the Java runtime (JDK): java.net.UnknownServiceException, thrown for a service that the protocol does not have.

using System.Runtime.Serialization;

namespace java.net
{
	[global::System.Serializable]
	public class UnknownServiceException : java.io.IOException
	{
		public UnknownServiceException()
		{
		}

		public UnknownServiceException(string message)
			: base(message)
		{
		}

		public UnknownServiceException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		public UnknownServiceException(global::System.Exception cause)
			: base(cause)
		{
		}

		protected UnknownServiceException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
