// Replacement for the Java runtime (JDK): java.io.InputStreamReader, bytes of an input stream decoded through System.Text.Decoder.

using System.Text;

namespace java.io
{
	public class InputStreamReader : Reader
	{
		private readonly InputStream @in;

		private readonly Decoder decoder;

		private readonly byte[] bytes = new byte[8192];

		private readonly char[] chars;

		private int charPos;

		private int charCount;

		private bool eof;

		public InputStreamReader(InputStream @in, string charsetName)
			: this(@in, java.nio.charset.Charset.encodingFor(charsetName))
		{
		}

		public InputStreamReader(InputStream @in, java.nio.charset.Charset cs)
			: this(@in, cs.Encoding)
		{
		}

		private InputStreamReader(InputStream @in, Encoding encoding)
		{
			this.@in = @in;
			this.decoder = encoding.GetDecoder();
			this.chars = new char[encoding.GetMaxCharCount(bytes.Length) + 2];
		}

		// Decodes the next block of bytes; false at the end of the input.
		private bool fill()
		{
			while (charPos >= charCount)
			{
				if (eof)
				{
					return false;
				}
				int n = @in.read(bytes, 0, bytes.Length);
				charPos = 0;
				if (n <= 0)
				{
					eof = true;
					charCount = decoder.GetChars(bytes, 0, 0, chars, 0, true);
				}
				else
				{
					charCount = decoder.GetChars(bytes, 0, n, chars, 0, false);
				}
			}
			return true;
		}

		public override int read()
		{
			lock (@lock)
			{
				return fill() ? chars[charPos++] : -1;
			}
		}

		public override int read(char[] cbuf, int off, int len)
		{
			if (off < 0 || len < 0 || len > cbuf.Length - off)
			{
				throw new java.lang.IndexOutOfBoundsException();
			}
			if (len == 0)
			{
				return 0;
			}
			lock (@lock)
			{
				if (!fill())
				{
					return -1;
				}
				int n = global::System.Math.Min(len, charCount - charPos);
				global::System.Array.Copy(chars, charPos, cbuf, off, n);
				charPos += n;
				return n;
			}
		}

		/// <summary>
		/// Java marks the reader closed so later reads throw IOException; this stub only closes the
		/// input, so a later read still returns any characters already decoded.
		/// </summary>
		public override void close()
		{
			@in.close();
		}
	}
}
