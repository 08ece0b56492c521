// Replacement for the Java runtime (JDK): java.net.SocketTimeoutException, thrown when a connection or read times out.

using System.Runtime.Serialization;

namespace java.net
{
	[global::System.Serializable]
	public class SocketTimeoutException : java.io.IOException
	{
		public SocketTimeoutException()
		{
		}

		public SocketTimeoutException(string message)
			: base(message)
		{
		}

		public SocketTimeoutException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		public SocketTimeoutException(global::System.Exception cause)
			: base(cause)
		{
		}

		protected SocketTimeoutException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
