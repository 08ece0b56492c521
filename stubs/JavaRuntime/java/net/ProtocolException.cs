// Replacement for the Java runtime (JDK): java.net.ProtocolException, thrown for an error in the protocol of a connection.

using System.Runtime.Serialization;

namespace java.net
{
	[global::System.Serializable]
	public class ProtocolException : java.io.IOException
	{
		public ProtocolException()
		{
		}

		public ProtocolException(string message)
			: base(message)
		{
		}

		public ProtocolException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		public ProtocolException(global::System.Exception cause)
			: base(cause)
		{
		}

		protected ProtocolException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
