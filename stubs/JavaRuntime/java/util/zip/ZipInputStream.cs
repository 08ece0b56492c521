// Replacement for the Java runtime (JDK): java.util.zip.ZipInputStream, reading the entries of a zip archive in order; deflated data goes through System.IO.Compression.DeflateStream.

using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace java.util.zip
{
	/// <summary>
	/// Descriptor entries get their compressed size from the central directory here, where Java's
	/// ZipInputStream reads on until the inflater ends, so a deflated descriptor entry that no
	/// central directory lists fails at its end.
	/// </summary>
	public class ZipInputStream : java.io.InputStream
	{
		private readonly java.io.InputStream @in;

		// The whole archive, read at the first entry: where deflated data ends is known from the central directory.
		private byte[] data;

		private Dictionary<long, long> centralSizes;

		private long position;

		private ZipEntry entry;

		private Stream entryData;

		private uint entryCrc;

		private long entryRead;

		private bool entryEOF;

		private bool closed;

		public ZipInputStream(java.io.InputStream @in)
		{
			if (@in == null)
			{
				throw new java.lang.NullPointerException("in is null");
			}
			this.@in = @in;
		}

		private void ensureOpen()
		{
			if (closed)
			{
				throw new java.io.IOException("Stream closed");
			}
		}

		private void load()
		{
			data = java.io.Streams.readAll(@in);
			centralSizes = new Dictionary<long, long>();
			readCentralDirectory();
		}

		private int u16(long p)
		{
			return data[p] | (data[p + 1] << 8);
		}

		private long u32(long p)
		{
			return (uint)(data[p] | (data[p + 1] << 8) | (data[p + 2] << 16) | (data[p + 3] << 24));
		}

		// The compressed sizes by local header offset, from the central directory (when the archive has one).
		private void readCentralDirectory()
		{
			for (long p = data.Length - 22; p >= 0 && p >= data.Length - 22 - 0xFFFF; p--)
			{
				if (u32(p) != 0x06054b50L)
				{
					continue;
				}
				long count = u16(p + 10);
				long cd = u32(p + 16);
				for (long i = 0; i < count && cd + 46 <= data.Length && u32(cd) == 0x02014b50L; i++)
				{
					centralSizes[u32(cd + 42)] = u32(cd + 20);
					cd += 46 + u16(cd + 28) + u16(cd + 30) + u16(cd + 32);
				}
				return;
			}
		}

		public virtual ZipEntry getNextEntry()
		{
			ensureOpen();
			if (entry != null)
			{
				closeEntry();
			}
			if (data == null)
			{
				load();
			}
			if (position + 30 > data.Length || u32(position) != 0x04034b50L)
			{
				return null;
			}
			long p = position;
			int flag = u16(p + 6);
			int method = u16(p + 8);
			long dosTime = u32(p + 10);
			long crc = u32(p + 14);
			long csize = u32(p + 18);
			long size = u32(p + 22);
			int nameLength = u16(p + 26);
			int extraLength = u16(p + 28);
			if ((flag & 1) != 0)
			{
				throw new ZipException("encrypted ZIP entry not supported");
			}
			if (p + 30 + nameLength > data.Length)
			{
				throw new java.io.EOFException("Unexpected end of ZLIB input stream");
			}
			string name = Encoding.UTF8.GetString(data, (int)p + 30, nameLength);
			long start = p + 30 + nameLength + extraLength;
			var e = new ZipEntry(name);
			e.flag = flag;
			e.method = method;
			e.time = ZipEntry.dosToJavaTime(dosTime);
			if ((flag & 8) != 0)
			{
				if (!centralSizes.TryGetValue(p, out csize))
				{
					// With a size from the central directory, a STORED entry with a descriptor is
					// accepted here; Java's ZipInputStream rejects every such entry with this
					// message.
					if (method != ZipEntry.DEFLATED)
					{
						throw new ZipException("only DEFLATED entries can have EXT descriptor");
					}
					csize = -1;
				}
				e.csize = csize;
			}
			else
			{
				e.crc = crc;
				e.size = size;
				e.csize = csize;
			}
			if (method != ZipEntry.STORED && method != ZipEntry.DEFLATED)
			{
				throw new ZipException("invalid compression method");
			}
			if (csize >= 0 && start + csize > data.Length)
			{
				throw new java.io.EOFException("Unexpected end of ZLIB input stream");
			}
			long available = csize >= 0 ? csize : data.Length - start;
			Stream raw = new MemoryStream(data, (int)start, (int)available, false);
			entryData = method == ZipEntry.DEFLATED ? new DeflateStream(raw, CompressionMode.Decompress) : raw;
			entry = e;
			entryCrc = 0;
			entryRead = 0;
			entryEOF = false;
			position = start + available;
			if ((flag & 8) != 0 && csize >= 0)
			{
				position = skipDescriptor(position);
			}
			return e;
		}

		// Moves past the data descriptor after an entry's data (with or without its signature).
		private long skipDescriptor(long p)
		{
			if (p + 4 <= data.Length && u32(p) == 0x08074b50L)
			{
				p += 4;
			}
			return p + 12;
		}

		public virtual void closeEntry()
		{
			ensureOpen();
			if (entry == null)
			{
				return;
			}
			byte[] skip = new byte[8192];
			while (read(skip, 0, skip.Length) != -1)
			{
			}
			entryData.Dispose();
			entryData = null;
			entry = null;
		}

		public override int read()
		{
			byte[] b = new byte[1];
			return read(b, 0, 1) == -1 ? -1 : b[0] & 0xff;
		}

		// Reads the current entry's data; -1 at the end of the entry.
		public override int read(byte[] b, int off, int len)
		{
			ensureOpen();
			if (off < 0 || len < 0 || off > b.Length - len)
			{
				throw new java.lang.IndexOutOfBoundsException();
			}
			if (len == 0)
			{
				return 0;
			}
			if (entry == null || entryEOF)
			{
				return -1;
			}
			int n;
			try
			{
				n = entryData.Read(b, off, len);
			}
			catch (InvalidDataException e)
			{
				throw new ZipException(e.Message);
			}
			if (n <= 0)
			{
				endOfEntry();
				return -1;
			}
			entryCrc = CRC32.update(entryCrc, b, off, n);
			entryRead += n;
			return n;
		}

		private void endOfEntry()
		{
			entryEOF = true;
			if ((entry.flag & 8) != 0)
			{
				if (entry.csize < 0)
				{
					throw new ZipException("cannot find the end of a deflated entry without a central directory");
				}
				// The 12-byte descriptor, with 32-bit sizes, is the only form read; Java's also
				// reads the Zip64 form with 8-byte sizes.
				long descriptor = position - 12;
				entry.crc = u32(descriptor);
				entry.size = u32(descriptor + 8);
			}
			if (entry.size != entryRead)
			{
				throw new ZipException("invalid entry size (expected " + entry.size + " but got " + entryRead + " bytes)");
			}
			if (entry.crc != entryCrc)
			{
				throw new ZipException("invalid entry CRC (expected 0x" + entry.crc.ToString("x") + " but got 0x" + entryCrc.ToString("x") + ")");
			}
		}

		public override int available()
		{
			ensureOpen();
			return entry != null && !entryEOF ? 1 : 0;
		}

		public override void close()
		{
			if (!closed)
			{
				closed = true;
				entryData?.Dispose();
				@in.close();
			}
		}
	}
}
