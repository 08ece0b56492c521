// Replacement for Eclipse Jetty: org.eclipse.jetty.server.ServerConnector, a server's listening socket (on 127.0.0.1).

namespace org.eclipse.jetty.server
{
	public class ServerConnector : java.lang.Object, Connector
	{
		private readonly int port;

		private global::System.Net.Sockets.TcpListener listener;

		internal ServerConnector(int port)
		{
			this.port = port;
		}

		// The port bound (the one the system chose for port 0); -1 while not open.
		public virtual int getLocalPort()
		{
			return listener == null ? -1 : ((global::System.Net.IPEndPoint)listener.LocalEndpoint).Port;
		}

		internal global::System.Net.Sockets.TcpListener open()
		{
			listener = new global::System.Net.Sockets.TcpListener(global::System.Net.IPAddress.Loopback, port);
			listener.Start();
			return listener;
		}

		internal void close()
		{
			if (listener != null)
			{
				listener.Stop();
				listener = null;
			}
		}
	}
}
