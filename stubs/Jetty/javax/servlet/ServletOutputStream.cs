// Replacement for the servlet API: javax.servlet.ServletOutputStream, the body of a response.

namespace javax.servlet
{
	public abstract class ServletOutputStream : java.io.OutputStream
	{
		protected ServletOutputStream()
		{
		}
	}
}
