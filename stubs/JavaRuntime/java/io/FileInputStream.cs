// Replacement for the Java runtime (JDK): java.io.FileInputStream, reading a file through System.IO.FileStream.

using System.IO;

namespace java.io
{
	public class FileInputStream : InputStream
	{
		private readonly FileStream stream;

		public FileInputStream(string name)
		{
			if (name == null)
			{
				throw new java.lang.NullPointerException();
			}
			stream = open(name);
		}

		public FileInputStream(File file)
			: this(file.getPath())
		{
		}

		private static FileStream open(string name)
		{
			try
			{
				return new FileStream(name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			}
			catch (global::System.Exception e) when (e is global::System.IO.IOException || e is global::System.UnauthorizedAccessException || e is global::System.ArgumentException || e is global::System.NotSupportedException)
			{
				throw new FileNotFoundException(name + " (" + e.Message + ")");
			}
		}

		public override int read()
		{
			try
			{
				return stream.ReadByte();
			}
			catch (global::System.Exception e) when (!(e is java.lang.Throwable))
			{
				throw Streams.ioException(e);
			}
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
				return n == 0 ? -1 : n;
			}
			catch (global::System.Exception e) when (!(e is java.lang.Throwable))
			{
				throw Streams.ioException(e);
			}
		}

		public override long skip(long n)
		{
			try
			{
				// Clamped to the bytes left; Java's FileInputStream may skip past the end and, for
				// a negative n, backward.
				long skipped = global::System.Math.Max(0, global::System.Math.Min(n, stream.Length - stream.Position));
				stream.Seek(skipped, SeekOrigin.Current);
				return skipped;
			}
			catch (global::System.Exception e) when (!(e is java.lang.Throwable))
			{
				throw Streams.ioException(e);
			}
		}

		public override int available()
		{
			try
			{
				return (int)global::System.Math.Min(int.MaxValue, stream.Length - stream.Position);
			}
			catch (global::System.Exception e) when (!(e is java.lang.Throwable))
			{
				throw Streams.ioException(e);
			}
		}

		public override void close()
		{
			stream.Dispose();
		}
	}
}
