// Replacement for the Java runtime (JDK): java.util.zip.ZipException, thrown for a zip archive that cannot be read or written.

using System.Runtime.Serialization;

namespace java.util.zip
{
	[global::System.Serializable]
	public class ZipException : java.io.IOException
	{
		public ZipException(string message)
			: base(message)
		{
		}

		protected ZipException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
