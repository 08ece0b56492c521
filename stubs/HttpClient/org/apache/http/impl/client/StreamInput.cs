// Replacement for Apache HttpClient 4 (not an HttpClient type): a .NET stream read as a java.io.InputStream, for the
// bodies of responses.

namespace org.apache.http.impl.client
{
	internal sealed class StreamInput : java.io.InputStream
	{
		private readonly global::System.IO.Stream stream;

		private readonly global::System.IDisposable owner;

		internal StreamInput(global::System.IO.Stream stream, global::System.IDisposable owner)
		{
			this.stream = stream;
			this.owner = owner;
		}

		public override int read()
		{
			byte[] one = new byte[1];
			return read(one, 0, 1) <= 0 ? -1 : one[0];
		}

		public override int read(byte[] b, int off, int len)
		{
			if (b == null)
			{
				throw new java.lang.NullPointerException();
			}
			if (off < 0 || len < 0 || len > b.Length - off)
			{
				throw new java.lang.IndexOutOfBoundsException();
			}
			if (len == 0)
			{
				return 0;
			}
			try
			{
				int n = stream.Read(b, off, len);
				return n <= 0 ? -1 : n;
			}
			catch (global::System.IO.IOException e)
			{
				throw new java.io.IOException(e.Message, e);
			}
			catch (global::System.Net.WebException e)
			{
				throw new java.io.IOException(e.Message, e);
			}
			catch (global::System.ObjectDisposedException e)
			{
				throw new java.io.IOException("Attempted read from closed stream.", e);
			}
		}

		public override void close()
		{
			stream.Dispose();
			if (owner != null)
			{
				owner.Dispose();
			}
		}
	}
}
