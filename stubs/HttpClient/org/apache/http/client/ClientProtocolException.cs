// Replacement for Apache HttpClient 4: org.apache.http.client.ClientProtocolException, a violation of the HTTP
// protocol.

using System.Runtime.Serialization;

namespace org.apache.http.client
{
	[global::System.Serializable]
	public class ClientProtocolException : java.io.IOException
	{
		public ClientProtocolException(string message)
			: base(message)
		{
		}

		public ClientProtocolException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected ClientProtocolException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
