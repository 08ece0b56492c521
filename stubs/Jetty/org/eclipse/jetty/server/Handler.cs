// Replacement for Eclipse Jetty: org.eclipse.jetty.server.Handler, what a server hands its requests to.

namespace org.eclipse.jetty.server
{
	public interface Handler
	{
		void handle(string target, Request baseRequest, javax.servlet.http.HttpServletRequest request, javax.servlet.http.HttpServletResponse response);
	}
}
