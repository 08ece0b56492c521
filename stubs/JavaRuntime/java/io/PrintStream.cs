// Replacement for the Java runtime (JDK): java.io.PrintStream, text printed to an output stream (System.out and System.err among them).

namespace java.io
{
	// As in Java, a print stream does not throw its write failures (nothing here asks checkError for them).
	public class PrintStream : FilterOutputStream
	{
		private readonly bool autoFlush;

		private readonly global::System.Text.Encoding encoding;

		private PrintStream(OutputStream @out, bool autoFlush)
			: base(@out)
		{
			if (@out == null)
			{
				throw new java.lang.NullPointerException("Null output stream");
			}
			this.autoFlush = autoFlush;
			this.encoding = new global::System.Text.UTF8Encoding(false);
		}

		// The console streams of System.out and System.err, flushed at each line.
		internal static PrintStream console(global::System.IO.Stream stream)
		{
			return new PrintStream(new Streams.StreamOutputStream(stream), true);
		}

		public override void write(int b)
		{
			try
			{
				lock (this)
				{
					@out.write(b);
					if (b == '\n' && autoFlush)
					{
						@out.flush();
					}
				}
			}
			catch (IOException)
			{
			}
		}

		public override void write(byte[] buf, int off, int len)
		{
			try
			{
				lock (this)
				{
					@out.write(buf, off, len);
					if (autoFlush)
					{
						@out.flush();
					}
				}
			}
			catch (IOException)
			{
			}
		}

		public override void flush()
		{
			try
			{
				lock (this)
				{
					@out.flush();
				}
			}
			catch (IOException)
			{
			}
		}

		public override void close()
		{
			try
			{
				lock (this)
				{
					@out.close();
				}
			}
			catch (IOException)
			{
			}
		}

		private void printText(string s, bool newLine)
		{
			if (newLine)
			{
				s += global::System.Environment.NewLine;
			}
			byte[] bytes = encoding.GetBytes(s);
			try
			{
				lock (this)
				{
					@out.write(bytes, 0, bytes.Length);
					if (autoFlush && (newLine || s.IndexOf('\n') >= 0))
					{
						@out.flush();
					}
				}
			}
			catch (IOException)
			{
			}
		}

		public virtual void print(string s)
		{
			printText(s ?? "null", false);
		}

		// Java's Formatter syntax (%s, %d ...), as String.format.
		public virtual PrintStream printf(string format, params object[] args)
		{
			printText(java.lang.String.format(format, args), false);
			return this;
		}

		public virtual void println()
		{
			printText("", true);
		}

		public virtual void println(string x)
		{
			printText(x ?? "null", true);
		}

		public virtual void println(double x)
		{
			printText(java.lang.String.valueOf(x), true);
		}
	}
}
