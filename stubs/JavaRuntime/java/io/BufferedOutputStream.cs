// Replacement for the Java runtime (JDK): java.io.BufferedOutputStream, an output stream written through a buffer.

namespace java.io
{
	public class BufferedOutputStream : FilterOutputStream
	{
		protected byte[] buf;

		protected int count;

		/// <summary>
		/// Java also has a constructor taking the buffer size; this stub only has a fixed 8192-byte
		/// buffer.
		/// </summary>
		public BufferedOutputStream(OutputStream @out)
			: base(@out)
		{
			buf = new byte[8192];
		}

		private void flushBuffer()
		{
			if (count > 0)
			{
				@out.write(buf, 0, count);
				count = 0;
			}
		}

		public override void write(int b)
		{
			lock (this)
			{
				if (count >= buf.Length)
				{
					flushBuffer();
				}
				buf[count++] = (byte)b;
			}
		}

		public override void write(byte[] b, int off, int len)
		{
			lock (this)
			{
				if (len >= buf.Length)
				{
					flushBuffer();
					@out.write(b, off, len);
					return;
				}
				if (len > buf.Length - count)
				{
					flushBuffer();
				}
				global::System.Array.Copy(b, off, buf, count, len);
				count += len;
			}
		}

		public override void flush()
		{
			lock (this)
			{
				flushBuffer();
				@out.flush();
			}
		}
	}
}
