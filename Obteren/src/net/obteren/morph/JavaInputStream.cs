/*
 * Adapts a .NET stream to java.io.InputStream. Reads, skips and availability forward to the .NET
 * stream, translating its conventions to Java's.
 */
namespace net.obteren.morph
{
	/// <summary>
	/// A java.io.InputStream reading a .NET stream (how the API hands templates and data to the
	/// engine).
	/// </summary>
	public class JavaInputStream : java.io.InputStream
	{
		private readonly System.IO.Stream stream;

		public JavaInputStream(System.IO.Stream stream)
		{
			this.stream = stream;
		}

		public override int read()
		{
			return stream.ReadByte();
		}

		public override int read(byte[] b, int off, int len)
		{
			if (len == 0)
				return 0;
			int n = stream.Read(b, off, len);
			// .NET signals end of stream by reading 0 bytes, and Java expects -1.
			return n == 0 ? -1 : n;
		}

		public override long skip(long n)
		{
			if (n <= 0)
				return 0;
			if (stream.CanSeek)
			{
				// Seekable streams skip by moving Position, capped at the bytes left; others fall
				// back to the base skip.
				long skipped = System.Math.Min(n, stream.Length - stream.Position);
				stream.Position += skipped;
				return skipped;
			}
			return base.skip(n);
		}

		public override int available()
		{
			if (!stream.CanSeek)
				return 0;
			return (int)System.Math.Min(int.MaxValue, stream.Length - stream.Position);
		}

		public override void close()
		{
			stream.Close();
		}
	}
}
