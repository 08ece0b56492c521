// Replacement for Eclipse Jetty: org.eclipse.jetty.server.handler.AbstractHandler, the base of a request handler.

namespace org.eclipse.jetty.server.handler
{
	public abstract class AbstractHandler : java.lang.Object, org.eclipse.jetty.server.Handler
	{
		protected AbstractHandler()
		{
		}

		public abstract void handle(string target, org.eclipse.jetty.server.Request baseRequest, javax.servlet.http.HttpServletRequest request, javax.servlet.http.HttpServletResponse response);
	}
}
