// Replacement for iText 5 over iTextSharp.LGPLv2.Core: the Java streams the project hands over, as the .NET streams
// iTextSharp reads and writes.

namespace com.itextpdf.text.pdf
{
	internal static class JavaStreams
	{
		/// <summary>All the bytes left in <paramref name="input"/>.</summary>
		internal static byte[] readAll(java.io.InputStream input)
		{
			var buffer = new global::System.IO.MemoryStream();
			byte[] chunk = new byte[8192];
			int n;
			while ((n = input.read(chunk, 0, chunk.Length)) > 0)
				buffer.Write(chunk, 0, n);
			return buffer.ToArray();
		}

		internal static global::System.IO.Stream of(java.io.OutputStream output)
		{
			return new OutputStreamAdapter(output);
		}

		/// <summary>Writes through to a Java output stream; closing the adapter closes it.</summary>
		private sealed class OutputStreamAdapter : global::System.IO.Stream
		{
			private readonly java.io.OutputStream output;
			private long position;

			internal OutputStreamAdapter(java.io.OutputStream output)
			{
				this.output = output;
			}

			public override bool CanRead => false;
			public override bool CanSeek => false;
			public override bool CanWrite => true;
			public override long Length => position;

			public override long Position
			{
				get => position;
				set => throw new global::System.NotSupportedException();
			}

			public override void Write(byte[] buffer, int offset, int count)
			{
				output.write(buffer, offset, count);
				position += count;
			}

			public override void WriteByte(byte value)
			{
				output.write(value);
				position++;
			}

			public override void Flush()
			{
				output.flush();
			}

			protected override void Dispose(bool disposing)
			{
				if (disposing)
					output.close();
				base.Dispose(disposing);
			}

			public override int Read(byte[] buffer, int offset, int count) => throw new global::System.NotSupportedException();
			public override long Seek(long offset, global::System.IO.SeekOrigin origin) => throw new global::System.NotSupportedException();
			public override void SetLength(long value) => throw new global::System.NotSupportedException();
		}
	}
}
