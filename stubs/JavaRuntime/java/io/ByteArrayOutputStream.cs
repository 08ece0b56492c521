// Replacement for the Java runtime (JDK): java.io.ByteArrayOutputStream, an output stream into a growing byte array.

namespace java.io
{
	public class ByteArrayOutputStream : OutputStream
	{
		protected byte[] buf;

		protected int count;

		/// <summary>
		/// Java also starts at 32 bytes, but it has a constructor taking the size and a size
		/// method, which this stub lacks.
		/// </summary>
		public ByteArrayOutputStream()
		{
			buf = new byte[32];
		}

		private void ensureCapacity(int minCapacity)
		{
			if (minCapacity > buf.Length)
			{
				int newCapacity = global::System.Math.Max(buf.Length << 1, minCapacity);
				byte[] copy = new byte[newCapacity];
				global::System.Array.Copy(buf, copy, count);
				buf = copy;
			}
		}

		public override void write(int b)
		{
			lock (this)
			{
				ensureCapacity(count + 1);
				buf[count] = (byte)b;
				count++;
			}
		}

		public override void write(byte[] b, int off, int len)
		{
			if (b == null)
			{
				throw new java.lang.NullPointerException();
			}
			if (off < 0 || len < 0 || len > b.Length - off)
			{
				throw new java.lang.IndexOutOfBoundsException();
			}
			lock (this)
			{
				ensureCapacity(count + len);
				global::System.Array.Copy(b, off, buf, count, len);
				count += len;
			}
		}

		public virtual void writeTo(OutputStream @out)
		{
			lock (this)
			{
				@out.write(buf, 0, count);
			}
		}

		public virtual void reset()
		{
			lock (this)
			{
				count = 0;
			}
		}

		public virtual byte[] toByteArray()
		{
			lock (this)
			{
				byte[] copy = new byte[count];
				global::System.Array.Copy(buf, copy, count);
				return copy;
			}
		}

		// The bytes decoded with the platform's default charset (UTF-8 here, as String(byte[]) decodes).
		public override string toString()
		{
			lock (this)
			{
				return global::System.Text.Encoding.UTF8.GetString(buf, 0, count);
			}
		}

		public override void close()
		{
		}
	}
}
