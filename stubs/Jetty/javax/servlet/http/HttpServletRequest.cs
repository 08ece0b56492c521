// Replacement for the servlet API: javax.servlet.http.HttpServletRequest, a received request.

namespace javax.servlet.http
{
	public interface HttpServletRequest
	{
	}
}
