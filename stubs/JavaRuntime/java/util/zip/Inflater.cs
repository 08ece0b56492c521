// Replacement for the Java runtime (JDK): java.util.zip.Inflater, decompressing zlib data through System.IO.Compression.DeflateStream.

using System.IO;
using System.IO.Compression;

namespace java.util.zip
{
	public class Inflater : java.lang.Object
	{
		private readonly MemoryStream input = new MemoryStream();

		private DeflateStream inflater;

		private bool isFinished;

		private bool ended;

		public Inflater()
		{
		}

		private void ensureOpen()
		{
			if (ended)
			{
				throw new java.lang.NullPointerException("Inflater has been closed");
			}
		}

		// The input is kept whole: DeflateStream reads it from the start at the first inflate.
		public virtual void setInput(byte[] b, int off, int len)
		{
			if (b == null)
			{
				throw new java.lang.NullPointerException();
			}
			if (off < 0 || len < 0 || off > b.Length - len)
			{
				throw new java.lang.ArrayIndexOutOfBoundsException();
			}
			ensureOpen();
			long read = input.Position;
			input.Seek(0, SeekOrigin.End);
			input.Write(b, off, len);
			input.Position = read;
		}

		public virtual int inflate(byte[] b)
		{
			return inflate(b, 0, b.Length);
		}

		// Fills b from the decompressed data as far as the input goes; 0 when it needs more input or has finished.
		public virtual int inflate(byte[] b, int off, int len)
		{
			if (b == null)
			{
				throw new java.lang.NullPointerException();
			}
			if (off < 0 || len < 0 || off > b.Length - len)
			{
				throw new java.lang.ArrayIndexOutOfBoundsException();
			}
			ensureOpen();
			if (isFinished || len == 0)
			{
				return 0;
			}
			if (inflater == null)
			{
				if (input.Length - input.Position < 2)
				{
					return 0;
				}
				int cmf = input.ReadByte();
				int flg = input.ReadByte();
				if ((cmf & 0x0f) != 8 || ((cmf << 8) | flg) % 31 != 0)
				{
					throw new DataFormatException("incorrect header check");
				}
				if ((flg & 0x20) != 0)
				{
					throw new DataFormatException("need dictionary");
				}
				inflater = new DeflateStream(input, CompressionMode.Decompress, true);
			}
			int total = 0;
			try
			{
				while (total < len)
				{
					int n = inflater.Read(b, off + total, len - total);
					if (n <= 0)
					{
						isFinished = true;
						break;
					}
					total += n;
				}
			}
			catch (InvalidDataException e)
			{
				throw new DataFormatException(e.Message);
			}
			return total;
		}

		public virtual bool finished()
		{
			return isFinished;
		}

		public virtual void end()
		{
			ended = true;
			inflater?.Dispose();
			inflater = null;
		}
	}
}
