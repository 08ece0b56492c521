/*
 * Adapts a Java byte stream to the .NET Stream contract for reading only. Read forwards to the
 * Java read and adds each delivered count to position, which Position reports. Seeking, writing,
 * Length and setting Position throw NotSupportedException.
 */
using System;
using System.IO;

namespace net.obteren.morph
{
	/// <summary>
	/// A read-only, forward-only .NET stream over a java.io.InputStream (how the engine hands its
	/// streams to System.Xml and other .NET readers).
	/// </summary>
	public class DotNetInputStream : Stream
	{
		private readonly java.io.InputStream stream;
		private long position;

		public DotNetInputStream(java.io.InputStream stream)
		{
			this.stream = stream;
		}

		public override bool CanRead { get { return true; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return false; } }
		public override long Length { get { throw new NotSupportedException(); } }

		public override long Position
		{
			get { return position; }
			set { throw new NotSupportedException(); }
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			if (count == 0)
				return 0;
			int n = stream.read(buffer, offset, count);
			// Java marks end of stream with -1, which .NET callers expect as 0, so any
			// non-positive result returns 0 and leaves position alone.
			if (n <= 0)
				return 0;
			position += n;
			return n;
		}

		public override void Flush()
		{
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			throw new NotSupportedException();
		}

		protected override void Dispose(bool disposing)
		{
			// Only explicit disposal closes the Java stream.
			if (disposing)
				stream.close();
			base.Dispose(disposing);
		}
	}
}
