using System;

using Io = java.io;
using Util = java.util;
using ZipEntry = java.util.zip.ZipEntry;

namespace net.obteren.env
{
	/// <summary>
	/// Wraps a ZipOutputStream so callers can write entries through the OutputStream interface;
	/// plain writes go into whichever entry is open.
	/// </summary>
	public class ZipWriter : java.io.OutputStream
	{

		/// <summary> Normalize filename.</summary>
		/// <param name="name">name.</param>
		/// <returns>normalized name.</returns>
		private string normalize(string name)
		{
			// Zip entry names use forward slashes, so Windows separators are converted before an
			// entry is created.
			return name.Replace('\\', '/');
		}

		/// <summary> Create entry in zip file.
		/// 
		/// </summary>
		/// <param name="filename">Name of entry to write.
		/// 
		/// </param>
		/// <throws>java.io.IOException </throws>
		virtual public void createEntry(string filename)
		{
			filename = normalize(filename);
			zipFile.putNextEntry(new ZipEntry(filename));
		}

		/// <summary> Write the string to the file.
		/// 
		/// </summary>
		/// <param name="data">Data to write.
		/// 
		/// </param>
		/// <throws>java.io.IOException </throws>
		public override void  write(byte[] data)
		{
			zipFile.write(data);
		}

		/// <summary> Close the file.
		/// 
		/// </summary>
		/// <throws>java.io.IOException </throws>
		virtual public void  closeEntry()
		{
			zipFile.closeEntry();
		}

		/// <summary> Write the ByteArrayOutputStream to the file.
		/// 
		/// </summary>
		/// <param name="stream">Data to write.
		/// 
		/// </param>
		/// <throws>java.io.IOException </throws>
		virtual public void write(Io.ByteArrayOutputStream stream)
		{
			// Copies the buffer's whole contents into the current entry without detaching them.
			stream.writeTo(zipFile);
		}

		/// <summary> Constructor.
		/// 
		/// </summary>
		/// <param name="file">Output file.
		/// 
		/// </param>
		public ZipWriter(Io.OutputStream file):base()
		{
			zipFile = new Util.zip.ZipOutputStream(file);
		}



		public override void write(byte[] b, int off, int len)
		{
			zipFile.write(b, off, len);
		}

		/// <summary> Flush the stream.
		/// 
		/// </summary>
		/// <throws>java.io.IOException </throws>
		public override void  flush()
		{
			zipFile.flush();
		}

		/// <summary> Close the stream.
		/// 
		/// </summary>
		/// <throws>java.io.IOException </throws>
		public override void  close()
		{
			// finish() writes the central directory; without it the archive has no index and
			// cannot be read.
			zipFile.finish();
			zipFile.close();
		}

		/// <summary> Write the int to the file.
		/// 
		/// </summary>
		/// <param name="data">Data to write.
		/// 
		/// </param>
		/// <throws>java.io.IOException </throws>
		public override void  write(int data)
		{
			zipFile.write(data);
		}

		/// <summary> Write a file and the data to the zip file as compressed data.
		/// &nbsp;
		/// The same as 'createEntry();write();closeEntry();'.
		/// 
		/// </summary>
		/// <param name="filename">Name of file.
		/// </param>
		/// <param name="data">Data to write to file.
		/// 
		/// </param>
		/// <throws>java.io.IOException </throws>
		virtual public void  writeFileCompressed(string filename, byte[] data)
		{
			// createEntry normalizes again; doing it twice gives the same result.
			filename = normalize(filename);
			createEntry(filename);
			write(data);
			closeEntry();
		}

		/// <summary> Write a file and the Output Stream to the zip file as compressed data.
		/// &nbsp;
		/// The same as 'createEntry();write();closeEntry();'.
		/// 
		/// </summary>
		/// <param name="filename">Name of file.
		/// </param>
		/// <param name="stream">Output Stream to write to file.
		/// 
		/// </param>
		/// <throws>java.io.IOException </throws>
		virtual public void  writeFileCompressed(string filename, Io.ByteArrayOutputStream stream)
		{
			filename = normalize(filename);
			createEntry(filename);
			write(stream);
			closeEntry();
		}

		/// <summary> Write a file and the data to the zip file as uncompressed data.
		/// &nbsp;
		/// </summary>
		/// <param name="filename">Name of file.
		/// </param>
		/// <param name="data">Data to write to file.
		/// 
		/// </param>
		/// <throws>java.io.IOException </throws>
		public virtual void writeFileUncompressed(string filename, byte[] data)
		{
			filename = normalize(filename);
			Util.zip.ZipEntry entry = new ZipEntry(filename);
			// Method 0 is STORED; java.util.zip requires size, compressed size and CRC set before
			// putNextEntry for stored entries, or it throws ZipException.
			entry.setMethod(0);
			entry.setCompressedSize(data.Length);
			entry.setSize(data.Length);

			// The CRC must cover exactly the bytes written below, so it is computed over the same
			// array before the entry is opened.
			Util.zip.CRC32 crc = new Util.zip.CRC32();
			crc.reset();
			crc.update(data);
			entry.setCrc(crc.getValue());

			zipFile.putNextEntry(entry);
			zipFile.write(data);
			zipFile.closeEntry();
		}

		/// <summary> Finish writing to the zip file.
		/// 
		/// </summary>
		/// <throws>java.io.IOException </throws>
		public virtual void  finish()
		{
			zipFile.finish();
		}
		private java.util.zip.ZipOutputStream zipFile;
	}
}
