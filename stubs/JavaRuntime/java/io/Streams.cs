// Replacement for the Java runtime (JDK): helpers of the java.io replacement (not a JDK type), bridging java.io streams and System.IO.Stream.

namespace java.io
{
	internal static class Streams
	{
		// A .NET failure while reading or writing, as the IOException Java callers catch.
		internal static IOException ioException(global::System.Exception e)
		{
			if (e is global::System.IO.FileNotFoundException || e is global::System.IO.DirectoryNotFoundException)
			{
				// Only the message carries over here; the .NET exception is not kept as the cause.
				return new FileNotFoundException(e.Message);
			}
			return new IOException(e.Message, e);
		}

		// All the bytes left in a stream, read to its end; the stream is not closed.
		internal static byte[] readAll(InputStream input)
		{
			ByteArrayOutputStream buffer = new ByteArrayOutputStream();
			byte[] chunk = new byte[8192];
			int n;
			while ((n = input.read(chunk, 0, chunk.Length)) != -1)
			{
				buffer.write(chunk, 0, n);
			}
			return buffer.toByteArray();
		}

		// A java.io.InputStream read as a .NET stream (for System.Xml).
		internal sealed class InputStreamAdapter : global::System.IO.Stream
		{
			private readonly InputStream input;

			private readonly bool closeInput;

			internal InputStreamAdapter(InputStream input, bool closeInput)
			{
				this.input = input;
				this.closeInput = closeInput;
			}

			protected override void Dispose(bool disposing)
			{
				if (disposing && closeInput)
				{
					input.close();
				}
				base.Dispose(disposing);
			}

			public override bool CanRead
			{
				get { return true; }
			}

			public override bool CanSeek
			{
				get { return false; }
			}

			public override bool CanWrite
			{
				get { return false; }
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

			public override int Read(byte[] buffer, int offset, int count)
			{
				if (count == 0)
				{
					return 0;
				}
				int n = input.read(buffer, offset, count);
				// Java's end mark of -1 becomes 0, the end mark of Stream.Read.
				return n < 0 ? 0 : n;
			}

			public override int ReadByte()
			{
				// Both APIs give -1 at the end, so the value passes through unchanged.
				return input.read();
			}

			public override void Flush()
			{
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
				throw new global::System.NotSupportedException();
			}
		}

		// A .NET stream read as a java.io.InputStream (for URL connections).
		internal sealed class StreamInputStream : InputStream
		{
			private readonly global::System.IO.Stream stream;

			private readonly global::System.IDisposable owner;

			internal StreamInputStream(global::System.IO.Stream stream, global::System.IDisposable owner)
			{
				this.stream = stream;
				this.owner = owner;
			}

			public override int read()
			{
				try
				{
					return stream.ReadByte();
				}
				catch (global::System.Exception e) when (!(e is java.lang.Throwable))
				{
					throw ioException(e);
				}
			}

			public override int read(byte[] b, int off, int len)
			{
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
					// With len above 0, Stream.Read gives 0 only at the end, which Java reports as
					// -1.
					return n == 0 ? -1 : n;
				}
				catch (global::System.Exception e) when (!(e is java.lang.Throwable))
				{
					throw ioException(e);
				}
			}

			public override void close()
			{
				stream.Dispose();
				owner?.Dispose();
			}
		}

		// A .NET stream written as a java.io.OutputStream (for the console and URL connections).
		internal sealed class StreamOutputStream : OutputStream
		{
			private readonly global::System.IO.Stream stream;

			internal StreamOutputStream(global::System.IO.Stream stream)
			{
				this.stream = stream;
			}

			public override void write(int b)
			{
				try
				{
					stream.WriteByte((byte)b);
				}
				catch (global::System.Exception e) when (!(e is java.lang.Throwable))
				{
					throw ioException(e);
				}
			}

			public override void write(byte[] b, int off, int len)
			{
				if (off < 0 || len < 0 || len > b.Length - off)
				{
					throw new java.lang.IndexOutOfBoundsException();
				}
				try
				{
					stream.Write(b, off, len);
				}
				catch (global::System.Exception e) when (!(e is java.lang.Throwable))
				{
					throw ioException(e);
				}
			}

			public override void flush()
			{
				try
				{
					stream.Flush();
				}
				catch (global::System.Exception e) when (!(e is java.lang.Throwable))
				{
					throw ioException(e);
				}
			}

			public override void close()
			{
				stream.Dispose();
			}
		}
	}
}
