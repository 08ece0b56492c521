// Replacement for Apache Commons IO: org.apache.commons.io.IOUtils, the members the engine calls, over the java.io
// streams of the Java runtime replacement (text through its charset names).

namespace org.apache.commons.io
{
	public class IOUtils : java.lang.Object
	{
		private const int BUFFER_SIZE = 4096;

		// Reads the stream to its end; the stream stays open.
		public static byte[] toByteArray(java.io.InputStream input)
		{
			java.io.ByteArrayOutputStream output = new java.io.ByteArrayOutputStream();
			copy(input, output);
			return output.toByteArray();
		}

		// The stream's bytes to its end as text in the platform's default charset.
		public static string toString(java.io.InputStream input)
		{
			return java.lang.String.newhelper(toByteArray(input));
		}

		// The stream's bytes to its end as text in the named charset (the default one when null).
		public static string toString(java.io.InputStream input, string encoding)
		{
			byte[] bytes = toByteArray(input);
			return encoding == null ? java.lang.String.newhelper(bytes) : java.lang.String.newhelper(bytes, encoding);
		}

		// The text's bytes in the named charset (the default one when null) as a stream.
		public static java.io.InputStream toInputStream(string input, string encoding)
		{
			byte[] bytes = encoding == null ? java.lang.String.instancehelper_getBytes(input) : java.lang.String.instancehelper_getBytes(input, encoding);
			return new java.io.ByteArrayInputStream(bytes);
		}

		// Copies the stream to its end; returns the bytes copied, or -1 past 2 GB. Neither stream is closed.
		public static int copy(java.io.InputStream input, java.io.OutputStream output)
		{
			long count = copyLarge(input, output);
			return count > int.MaxValue ? -1 : (int)count;
		}

		private static long copyLarge(java.io.InputStream input, java.io.OutputStream output)
		{
			byte[] buffer = new byte[BUFFER_SIZE];
			long count = 0;
			int n;
			while ((n = input.read(buffer)) != -1)
			{
				output.write(buffer, 0, n);
				count += n;
			}
			return count;
		}

		// Writes the text in the platform's default charset; a null text writes nothing.
		public static void write(string data, java.io.OutputStream output)
		{
			if (data != null)
			{
				output.write(java.lang.String.instancehelper_getBytes(data));
			}
		}
	}
}
