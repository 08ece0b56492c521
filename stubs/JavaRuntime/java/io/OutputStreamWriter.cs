// Replacement for the Java runtime (JDK): java.io.OutputStreamWriter, characters encoded to an output stream through System.Text.Encoder.

using System.Text;

namespace java.io
{
	public class OutputStreamWriter : Writer
	{
		private readonly OutputStream @out;

		private readonly Encoder encoder;

		private bool closed;

		public OutputStreamWriter(OutputStream @out)
			: this(@out, java.nio.charset.StandardCharsets.UTF_8)
		{
		}

		public OutputStreamWriter(OutputStream @out, string charsetName)
			: this(@out, java.nio.charset.Charset.encodingFor(charsetName))
		{
		}

		public OutputStreamWriter(OutputStream @out, java.nio.charset.Charset cs)
			: this(@out, cs.Encoding)
		{
		}

		private OutputStreamWriter(OutputStream @out, Encoding encoding)
		{
			this.@out = @out;
			this.encoder = encoding.GetEncoder();
		}

		private void ensureOpen()
		{
			if (closed)
			{
				throw new IOException("Stream closed");
			}
		}

		public override void write(char[] cbuf, int off, int len)
		{
			if (off < 0 || len < 0 || len > cbuf.Length - off)
			{
				throw new java.lang.IndexOutOfBoundsException();
			}
			lock (@lock)
			{
				ensureOpen();
				if (len == 0)
				{
					return;
				}
				byte[] bytes = new byte[encoder.GetByteCount(cbuf, off, len, false)];
				int n = encoder.GetBytes(cbuf, off, len, bytes, 0, false);
				if (n > 0)
				{
					// Java's writer keeps encoded bytes in its own buffer until that fills or is
					// flushed; here each write passes its bytes straight to the stream.
					@out.write(bytes, 0, n);
				}
			}
		}

		// The encoder keeps back only a high surrogate waiting for its low half; the rest is already in the stream.
		public override void flush()
		{
			lock (@lock)
			{
				ensureOpen();
				@out.flush();
			}
		}

		public override void close()
		{
			lock (@lock)
			{
				if (closed)
				{
					return;
				}
				byte[] bytes = new byte[encoder.GetByteCount(new char[0], 0, 0, true)];
				int n = encoder.GetBytes(new char[0], 0, 0, bytes, 0, true);
				if (n > 0)
				{
					@out.write(bytes, 0, n);
				}
				@out.flush();
				closed = true;
				@out.close();
			}
		}
	}
}
