using java.io;

namespace net.obteren.util
{
	/// <summary>
	/// Helpers for reading streams.
	/// </summary>
	public sealed class StreamUtils : java.lang.Object
	{
		private StreamUtils()
		{
		}

		/// <summary>
		/// Reads up to max bytes from the stream: fewer when the stream ends first. The caller marks and
		/// resets the stream when it reads those bytes again.
		/// </summary>
		public static byte[] readSomeBytes(InputStream stream, int max)
		{
			byte[] buf = new byte[max];
			int len = 0;
			while (len < max)
			{
				int bytesRead = stream.read(buf, len, max - len);
				if (bytesRead <= 0)
				{
					break;
				}
				len += bytesRead;
			}
			byte[] result = new byte[len];
			java.lang.System.arraycopy(buf, 0, result, 0, len);
			return result;
		}
	}
}
