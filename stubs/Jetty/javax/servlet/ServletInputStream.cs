// Replacement for the servlet API: javax.servlet.ServletInputStream, the body of a request.

namespace javax.servlet
{
	public abstract class ServletInputStream : java.io.InputStream
	{
		protected ServletInputStream()
		{
		}
	}
}
