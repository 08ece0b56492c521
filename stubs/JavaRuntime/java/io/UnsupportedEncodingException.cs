// Replacement for the Java runtime (JDK): java.io.UnsupportedEncodingException, thrown for a character encoding that is not known.

using System.Runtime.Serialization;

namespace java.io
{
	[global::System.Serializable]
	public class UnsupportedEncodingException : IOException
	{
		public UnsupportedEncodingException(string message)
			: base(message)
		{
		}

		protected UnsupportedEncodingException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
