// Replacement for Eclipse Jetty: org.eclipse.jetty.server.HttpChannel, the exchange of a connection.

namespace org.eclipse.jetty.server
{
	public class HttpChannel : java.lang.Object
	{
		private readonly Request request;

		internal HttpChannel(Request request)
		{
			this.request = request;
		}

		public virtual Request getRequest()
		{
			return request;
		}
	}
}
