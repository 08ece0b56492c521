// Replacement for the servlet API: javax.servlet.http.HttpServletResponse, the response being written.

namespace javax.servlet.http
{
	public interface HttpServletResponse
	{
		void setStatus(int sc);

		void setContentType(string type);

		javax.servlet.ServletOutputStream getOutputStream();
	}
}
