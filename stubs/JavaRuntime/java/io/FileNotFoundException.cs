// Replacement for the Java runtime (JDK): java.io.FileNotFoundException, thrown when a file cannot be opened.

using System.Runtime.Serialization;

namespace java.io
{
	[global::System.Serializable]
	public class FileNotFoundException : IOException
	{
		public FileNotFoundException(string message)
			: base(message)
		{
		}

		protected FileNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
