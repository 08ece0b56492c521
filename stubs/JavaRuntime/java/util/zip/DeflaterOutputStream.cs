// Replacement for the Java runtime (JDK): java.util.zip.DeflaterOutputStream, the base of ZipOutputStream, compressing through System.IO.Compression.DeflateStream (raw deflate).

using System.IO.Compression;

namespace java.util.zip
{
	public class DeflaterOutputStream : java.io.FilterOutputStream
	{
		// Counts the compressed bytes that reach the underlying stream.
		internal sealed class CountingStream : global::System.IO.Stream
		{
			private readonly java.io.OutputStream target;

			internal long written;

			internal CountingStream(java.io.OutputStream target)
			{
				this.target = target;
			}

			public override bool CanRead
			{
				get { return false; }
			}

			public override bool CanSeek
			{
				get { return false; }
			}

			public override bool CanWrite
			{
				get { return true; }
			}

			public override long Length
			{
				get { throw new global::System.NotSupportedException(); }
			}

			public override long Position
			{
				get { throw new global::System.NotSupportedException(); }
				set { throw new global::System.NotSupportedException(); }
			}

			public override void Flush()
			{
			}

			public override int Read(byte[] buffer, int offset, int count)
			{
				throw new global::System.NotSupportedException();
			}

			public override long Seek(long offset, global::System.IO.SeekOrigin origin)
			{
				throw new global::System.NotSupportedException();
			}

			public override void SetLength(long value)
			{
				throw new global::System.NotSupportedException();
			}

			public override void Write(byte[] buffer, int offset, int count)
			{
				target.write(buffer, offset, count);
				written += count;
			}
		}

		private CountingStream counter;

		private DeflateStream deflater;

		protected DeflaterOutputStream(java.io.OutputStream @out)
			: base(@out)
		{
		}

		// Starts a new raw deflate stream; the bytes written after it are compressed until finishDeflate.
		internal void startDeflate()
		{
			counter = new CountingStream(@out);
			deflater = new DeflateStream(counter, CompressionMode.Compress, true);
		}

		// Ends the deflate stream and gives the number of compressed bytes written.
		internal long finishDeflate()
		{
			deflater.Dispose();
			deflater = null;
			if (counter.written == 0)
			{
				// DeflateStream writes nothing for no input; a deflate stream needs at least its final empty block.
				counter.Write(new byte[] { 3, 0 }, 0, 2);
			}
			return counter.written;
		}

		internal void deflate(byte[] b, int off, int len)
		{
			if (deflater == null)
			{
				throw new java.io.IOException("write beyond end of stream");
			}
			try
			{
				deflater.Write(b, off, len);
			}
			catch (global::System.Exception e) when (!(e is java.lang.Throwable))
			{
				throw new java.io.IOException(e.Message, e);
			}
		}

		public override void write(int b)
		{
			write(new[] { (byte)b }, 0, 1);
		}

		public override void write(byte[] b, int off, int len)
		{
			if (off < 0 || len < 0 || len > b.Length - off)
			{
				throw new java.lang.IndexOutOfBoundsException();
			}
			deflate(b, off, len);
		}

		public override void flush()
		{
			@out.flush();
		}
	}
}
