// Replacement for Eclipse Jetty: org.eclipse.jetty.server.Connector, where a server accepts connections.

namespace org.eclipse.jetty.server
{
	public interface Connector
	{
	}
}
