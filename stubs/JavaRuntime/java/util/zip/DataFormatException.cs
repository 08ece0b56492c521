// Replacement for the Java runtime (JDK): java.util.zip.DataFormatException, thrown for compressed data that is not valid.

using System.Runtime.Serialization;

namespace java.util.zip
{
	[global::System.Serializable]
	public class DataFormatException : java.lang.Exception
	{
		public DataFormatException(string message)
			: base(message)
		{
		}

		protected DataFormatException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
