// Replacement for Eclipse Jetty: org.eclipse.jetty.server.HttpConnection, a client's connection to the server.

namespace org.eclipse.jetty.server
{
	public class HttpConnection : java.lang.Object
	{
		[global::System.ThreadStatic]
		private static HttpConnection current;

		private readonly HttpChannel channel;

		internal HttpConnection(HttpChannel channel)
		{
			this.channel = channel;
		}

		// The connection whose request this thread is handling; null outside a handler.
		public static HttpConnection getCurrentConnection()
		{
			return current;
		}

		internal static void setCurrentConnection(HttpConnection connection)
		{
			current = connection;
		}

		public virtual HttpChannel getHttpChannel()
		{
			return channel;
		}
	}
}
