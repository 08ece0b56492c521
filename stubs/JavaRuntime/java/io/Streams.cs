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
				return new FileNotFoundException(e.Message);
			}
			return new IOException(e.Message, e);
		}

		// A java.io.InputStream read as a .NET stream (for System.Xml and System.IO.Compression).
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
				return n < 0 ? 0 : n;
			}

			public override int ReadByte()
			{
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

		// A java.io.OutputStream written as a .NET stream (for System.Xml and System.IO.Compression); closing it leaves the Java stream open.
		internal sealed class OutputStreamAdapter : global::System.IO.Stream
		{
			private readonly OutputStream output;

			internal OutputStreamAdapter(OutputStream output)
			{
				this.output = output;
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

			public override int Read(byte[] buffer, int offset, int count)
			{
				throw new global::System.NotSupportedException();
			}

			public override void Flush()
			{
				output.flush();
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
				output.write(buffer, offset, count);
			}

			public override void WriteByte(byte value)
			{
				output.write(value);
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
			// A java.io.Reader read as a .NET TextReader (for System.Xml).
		internal sealed class ReaderAdapter : global::System.IO.TextReader
		{
			private readonly Reader reader;

			private int peeked = -2;

			internal ReaderAdapter(Reader reader)
			{
				this.reader = reader;
			}

			public override int Peek()
			{
				if (peeked == -2)
				{
					peeked = reader.read();
				}
				return peeked;
			}

			public override int Read()
			{
				if (peeked != -2)
				{
					int c = peeked;
					peeked = -2;
					return c;
				}
				return reader.read();
			}

			public override int Read(char[] buffer, int index, int count)
			{
				if (count == 0)
				{
					return 0;
				}
				if (peeked != -2)
				{
					if (peeked == -1)
					{
						return 0;
					}
					buffer[index] = (char)peeked;
					peeked = -2;
					return 1;
				}
				int n = reader.read(buffer, index, count);
				return n < 0 ? 0 : n;
			}
		}
	}
}
