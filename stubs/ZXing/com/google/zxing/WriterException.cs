// Replacement for ZXing: com.google.zxing.WriterException, contents that a writer cannot encode.

using System.Runtime.Serialization;

namespace com.google.zxing
{
	[global::System.Serializable]
	public class WriterException : java.lang.Exception
	{
		public WriterException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected WriterException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
