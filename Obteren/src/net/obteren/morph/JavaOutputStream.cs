namespace net.obteren.morph
{
	/// <summary>
	/// A java.io.OutputStream writing to a .NET stream (how the API receives the engine's output).
	/// </summary>
	public class JavaOutputStream : java.io.OutputStream
	{
		private readonly System.IO.Stream stream;

		public JavaOutputStream(System.IO.Stream stream)
		{
			this.stream = stream;
		}

		public override void write(int b)
		{
			stream.WriteByte((byte)b);
		}

		public override void write(byte[] b, int off, int len)
		{
			stream.Write(b, off, len);
		}

		public override void flush()
		{
			stream.Flush();
		}

		public override void close()
		{
			stream.Close();
		}
	}
}
