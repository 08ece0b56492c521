/*
 * Adapts a Java output stream to the .NET Stream contract for writing only. Write forwards the
 * bytes and adds count to position, which both Length and Position report, so Length is the number
 * of bytes written so far. Reading, seeking and setting the length or Position throw
 * NotSupportedException.
 */
using System;
using System.IO;

namespace net.obteren.morph
{
	/// <summary>
	/// A write-only .NET stream over a java.io.OutputStream (how the engine hands its output
	/// streams to System.Xml and other .NET writers).
	/// </summary>
	public class DotNetOutputStream : Stream
	{
		private readonly java.io.OutputStream stream;
		private long position;

		public DotNetOutputStream(java.io.OutputStream stream)
		{
			this.stream = stream;
		}

		public override bool CanRead { get { return false; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return true; } }
		public override long Length { get { return position; } }

		public override long Position
		{
			get { return position; }
			set { throw new NotSupportedException(); }
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			stream.write(buffer, offset, count);
			// Java write returns nothing, so the full requested count is added.
			position += count;
		}

		public override void Flush()
		{
			stream.flush();
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			throw new NotSupportedException();
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Pending output is flushed before the Java stream is closed.
				stream.flush();
				stream.close();
			}
			base.Dispose(disposing);
		}
	}
}
