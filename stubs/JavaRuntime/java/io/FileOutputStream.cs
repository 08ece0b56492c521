// Replacement for the Java runtime (JDK): java.io.FileOutputStream, writing a file through System.IO.FileStream.

using System.IO;

namespace java.io
{
	public class FileOutputStream : OutputStream
	{
		private readonly FileStream stream;

		public FileOutputStream(string name)
			: this(name, false)
		{
		}

		/// <summary>
		/// Java makes this append constructor public; here only the two truncating constructors
		/// reach it, so callers cannot open a file for appending.
		/// </summary>
		private FileOutputStream(string name, bool append)
		{
			if (name == null)
			{
				throw new java.lang.NullPointerException();
			}
			try
			{
				stream = new FileStream(name, append ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
			}
			catch (global::System.Exception e) when (e is global::System.IO.IOException || e is global::System.UnauthorizedAccessException || e is global::System.ArgumentException || e is global::System.NotSupportedException)
			{
				throw new FileNotFoundException(name + " (" + e.Message + ")");
			}
		}

		public FileOutputStream(File file)
			: this(file.getPath(), false)
		{
		}

		public override void write(int b)
		{
			try
			{
				stream.WriteByte((byte)b);
			}
			catch (global::System.Exception e) when (!(e is java.lang.Throwable))
			{
				throw Streams.ioException(e);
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
			try
			{
				stream.Write(b, off, len);
			}
			catch (global::System.Exception e) when (!(e is java.lang.Throwable))
			{
				throw Streams.ioException(e);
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
				throw Streams.ioException(e);
			}
		}

		public override void close()
		{
			stream.Dispose();
		}
	}
}
