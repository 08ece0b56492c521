// Replacement for Eclipse Jetty: org.eclipse.jetty.server.Response, the response a handler writes, sent when the
// handler returns.

namespace org.eclipse.jetty.server
{
	public class Response : java.lang.Object, javax.servlet.http.HttpServletResponse
	{
		private int status = 200;

		private string contentType;

		private readonly BodyOutput body = new BodyOutput();

		internal Response()
		{
		}

		public virtual void setStatus(int sc)
		{
			status = sc;
		}

		public virtual void setContentType(string type)
		{
			contentType = type;
		}

		public virtual javax.servlet.ServletOutputStream getOutputStream()
		{
			return body;
		}

		internal int getStatus()
		{
			return status;
		}

		internal string getContentType()
		{
			return contentType;
		}

		internal byte[] getBody()
		{
			return body.bytes.toByteArray();
		}

		private sealed class BodyOutput : javax.servlet.ServletOutputStream
		{
			internal readonly java.io.ByteArrayOutputStream bytes = new java.io.ByteArrayOutputStream();

			public override void write(int b)
			{
				bytes.write(b);
			}

			public override void write(byte[] b, int off, int len)
			{
				bytes.write(b, off, len);
			}
		}
	}
}
