// Replacement for the Java runtime (JDK): java.nio.charset.UnsupportedCharsetException, thrown for a charset name that is not known.

using System.Runtime.Serialization;

namespace java.nio.charset
{
	[global::System.Serializable]
	public class UnsupportedCharsetException : java.lang.IllegalArgumentException
	{
		public UnsupportedCharsetException()
		{
		}

		public UnsupportedCharsetException(string message)
			: base(message)
		{
		}

		public UnsupportedCharsetException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		public UnsupportedCharsetException(global::System.Exception cause)
			: base(cause)
		{
		}

		protected UnsupportedCharsetException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
