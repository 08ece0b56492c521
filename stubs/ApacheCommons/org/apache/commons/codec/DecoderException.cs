// Replacement for Apache Commons Codec: org.apache.commons.codec.DecoderException, thrown when encoded data cannot be
// decoded.

using System.Runtime.Serialization;

namespace org.apache.commons.codec
{
	[global::System.Serializable]
	public class DecoderException : java.lang.Exception
	{
		public DecoderException(string message)
			: base(message)
		{
		}

		protected DecoderException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
