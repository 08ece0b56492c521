// Replacement for the Java runtime (JDK): java.io.UnsupportedEncodingException, thrown for a character encoding that is not known.

using System.Runtime.Serialization;

namespace java.io
{
	[global::System.Serializable]
	public class UnsupportedEncodingException : IOException
	{
		public UnsupportedEncodingException()
		{
		}

		public UnsupportedEncodingException(string message)
			: base(message)
		{
		}

		public UnsupportedEncodingException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		public UnsupportedEncodingException(global::System.Exception cause)
			: base(cause)
		{
		}

		protected UnsupportedEncodingException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
