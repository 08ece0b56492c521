// Replacement for Eclipse Jetty: org.eclipse.jetty.server.Request, a request as the server received it.

namespace org.eclipse.jetty.server
{
	public class Request : java.lang.Object, javax.servlet.http.HttpServletRequest
	{
		private readonly string method;

		private readonly string uri;

		private readonly global::System.Collections.Generic.Dictionary<string, string> headers;

		private readonly byte[] body;

		private bool handled;

		internal Request(string method, string uri, global::System.Collections.Generic.Dictionary<string, string> headers, byte[] body)
		{
			this.method = method;
			this.uri = uri;
			this.headers = headers;
			this.body = body;
		}

		public virtual string getRequestURI()
		{
			int query = uri.IndexOf('?');
			return query < 0 ? uri : uri.Substring(0, query);
		}

		public virtual javax.servlet.ServletInputStream getInputStream()
		{
			return new BodyInput(body);
		}

		// A handled request is answered as its handler wrote it; any other with 404.
		public virtual void setHandled(bool handled)
		{
			this.handled = handled;
		}

		public virtual bool isHandled()
		{
			return handled;
		}

		private sealed class BodyInput : javax.servlet.ServletInputStream
		{
			private readonly java.io.ByteArrayInputStream input;

			internal BodyInput(byte[] body)
			{
				input = new java.io.ByteArrayInputStream(body);
			}

			public override int read()
			{
				return input.read();
			}

			public override int read(byte[] b, int off, int len)
			{
				return input.read(b, off, len);
			}

			public override int available()
			{
				return input.available();
			}
		}
	}
}
