// Replacement for the Java runtime (JDK): java.util.zip.ZipException, thrown for a zip archive that cannot be read or written.

using System.Runtime.Serialization;

namespace java.util.zip
{
	[global::System.Serializable]
	public class ZipException : java.io.IOException
	{
		public ZipException()
		{
		}

		public ZipException(string message)
			: base(message)
		{
		}

		public ZipException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		public ZipException(global::System.Exception cause)
			: base(cause)
		{
		}

		protected ZipException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
