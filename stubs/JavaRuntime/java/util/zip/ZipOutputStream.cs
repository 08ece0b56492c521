// Replacement for the Java runtime (JDK): java.util.zip.ZipOutputStream, writing a zip archive as Java does (deflated entries with data descriptors, stored entries with their sizes and CRC given first).

using System.Collections.Generic;
using System.Text;

namespace java.util.zip
{
	/// <summary>
	/// Unlike Java's ZipOutputStream, this has no setMethod, setLevel or setComment, so an entry
	/// without a method is deflated and the archive comment is always empty.
	/// </summary>
	public class ZipOutputStream : DeflaterOutputStream
	{
		private const int STORED = ZipEntry.STORED;

		private const int DEFLATED = ZipEntry.DEFLATED;

		private sealed class Written
		{
			internal ZipEntry entry;

			internal long offset;
		}

		private readonly List<Written> entries = new List<Written>();

		private readonly HashSet<string> names = new HashSet<string>();

		private Written current;

		private uint crc;

		private long uncompressed;

		private long storedWritten;

		private long written;

		private int method = DEFLATED;

		private bool finished;

		private bool closed;

		public ZipOutputStream(java.io.OutputStream @out)
			: base(@out)
		{
		}

		private void ensureOpen()
		{
			if (closed)
			{
				throw new java.io.IOException("Stream closed");
			}
		}

		private static bool needsUtf8Flag(string name)
		{
			foreach (char c in name)
			{
				if (c >= 0x80)
				{
					return true;
				}
			}
			return false;
		}

		public virtual void putNextEntry(ZipEntry e)
		{
			ensureOpen();
			if (current != null)
			{
				closeEntry();
			}
			if (e.time == -1)
			{
				e.time = java.lang.System.currentTimeMillis();
			}
			if (e.method == -1)
			{
				e.method = method;
			}
			e.flag = 0;
			switch (e.method)
			{
				// Java sets the descriptor flag only when size, compressed size or CRC is unknown;
				// here every deflated entry gets it, with zeros in its local header.
				case DEFLATED:
					// Sizes and CRC follow the data in a data descriptor.
					e.flag = 8;
					break;
				case STORED:
					if (e.size == -1)
					{
						e.size = e.csize;
					}
					else if (e.csize == -1)
					{
						e.csize = e.size;
					}
					else if (e.size != e.csize)
					{
						throw new ZipException("STORED entry where compressed != uncompressed size");
					}
					if (e.size == -1 || e.crc == -1)
					{
						throw new ZipException("STORED entry missing size, compressed size, or crc-32");
					}
					break;
				default:
					throw new ZipException("unsupported compression method");
			}
			if (!names.Add(e.name))
			{
				throw new ZipException("duplicate entry: " + e.name);
			}
			// Java sets this flag on every entry when names are written in UTF-8; here only names
			// with a character at 0x80 or above get it.
			if (needsUtf8Flag(e.name))
			{
				e.flag |= 0x800;
			}
			current = new Written { entry = e, offset = written };
			writeLocalHeader(e);
			crc = 0;
			uncompressed = 0;
			storedWritten = 0;
			if (e.method == DEFLATED)
			{
				startDeflate();
			}
		}

		public virtual void closeEntry()
		{
			ensureOpen();
			if (current == null)
			{
				return;
			}
			ZipEntry e = current.entry;
			if (e.method == DEFLATED)
			{
				long compressed = finishDeflate();
				e.size = uncompressed;
				e.csize = compressed;
				e.crc = crc;
				written += compressed;
				writeInt(0x08074b50L);
				writeInt(e.crc);
				writeInt(e.csize);
				writeInt(e.size);
			}
			else
			{
				if (e.size != storedWritten)
				{
					throw new ZipException("invalid entry size (expected " + e.size + " but got " + storedWritten + " bytes)");
				}
				if (e.crc != crc)
				{
					throw new ZipException("invalid entry crc-32 (expected 0x" + e.crc.ToString("x") + " but got 0x" + crc.ToString("x") + ")");
				}
			}
			entries.Add(current);
			current = null;
		}

		public override void write(byte[] b, int off, int len)
		{
			ensureOpen();
			if (off < 0 || len < 0 || len > b.Length - off)
			{
				throw new java.lang.IndexOutOfBoundsException();
			}
			if (len == 0)
			{
				return;
			}
			if (current == null)
			{
				throw new ZipException("no current ZIP entry");
			}
			if (current.entry.method == DEFLATED)
			{
				deflate(b, off, len);
			}
			else
			{
				storedWritten += len;
				if (storedWritten > current.entry.size)
				{
					throw new ZipException("attempt to write past end of STORED entry");
				}
				@out.write(b, off, len);
				written += len;
			}
			crc = CRC32.update(crc, b, off, len);
			uncompressed += len;
		}

		// Closes the open entry and writes the central directory; the underlying stream stays open.
		public virtual void finish()
		{
			ensureOpen();
			if (finished)
			{
				return;
			}
			if (current != null)
			{
				closeEntry();
			}
			long directoryOffset = written;
			foreach (Written w in entries)
			{
				writeCentralHeader(w);
			}
			long directorySize = written - directoryOffset;
			writeInt(0x06054b50L);
			writeShort(0);
			writeShort(0);
			// Counts and offsets are written in 16 and 32 bits only; Java's adds Zip64 records
			// past those.
			writeShort(entries.Count);
			writeShort(entries.Count);
			writeInt(directorySize);
			writeInt(directoryOffset);
			writeShort(0);
			finished = true;
		}

		public override void close()
		{
			if (!closed)
			{
				finish();
				@out.close();
				closed = true;
			}
		}

		private void writeLocalHeader(ZipEntry e)
		{
			byte[] nameBytes = Encoding.UTF8.GetBytes(e.name);
			writeInt(0x04034b50L);
			if ((e.flag & 8) != 0)
			{
				writeShort(20);
				writeShort(e.flag);
				writeShort(e.method);
				writeInt(ZipEntry.javaToDosTime(e.time));
				writeInt(0);
				writeInt(0);
				writeInt(0);
			}
			else
			{
				writeShort(10);
				writeShort(e.flag);
				writeShort(e.method);
				writeInt(ZipEntry.javaToDosTime(e.time));
				writeInt(e.crc);
				writeInt(e.csize);
				writeInt(e.size);
			}
			writeShort(nameBytes.Length);
			writeShort(0);
			writeBytes(nameBytes);
		}

		private void writeCentralHeader(Written w)
		{
			ZipEntry e = w.entry;
			byte[] nameBytes = Encoding.UTF8.GetBytes(e.name);
			int version = (e.flag & 8) != 0 ? 20 : 10;
			writeInt(0x02014b50L);
			writeShort(version);
			writeShort(version);
			writeShort(e.flag);
			writeShort(e.method);
			writeInt(ZipEntry.javaToDosTime(e.time));
			writeInt(e.crc);
			writeInt(e.csize);
			writeInt(e.size);
			writeShort(nameBytes.Length);
			writeShort(0);
			writeShort(0);
			writeShort(0);
			writeShort(0);
			writeInt(0);
			writeInt(w.offset);
			writeBytes(nameBytes);
		}

		private void writeShort(int v)
		{
			@out.write(v & 0xff);
			@out.write((v >> 8) & 0xff);
			written += 2;
		}

		private void writeInt(long v)
		{
			@out.write((int)(v & 0xff));
			@out.write((int)((v >> 8) & 0xff));
			@out.write((int)((v >> 16) & 0xff));
			@out.write((int)((v >> 24) & 0xff));
			written += 4;
		}

		private void writeBytes(byte[] b)
		{
			@out.write(b, 0, b.Length);
			written += b.Length;
		}
	}
}
