// Replacement for Apache Commons Imaging: org.apache.commons.imaging.ImagingException, the base of its read and write
// failures.

using System.Runtime.Serialization;

namespace org.apache.commons.imaging
{
	[global::System.Serializable]
	public class ImagingException : java.lang.Exception
	{
		public ImagingException(string message)
			: base(message)
		{
		}

		public ImagingException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected ImagingException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
