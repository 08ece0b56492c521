// Replacement for Apache Commons Imaging: org.apache.commons.imaging.ImageWriteException, thrown when an image cannot be written.

using System.Runtime.Serialization;

namespace org.apache.commons.imaging
{
	[global::System.Serializable]
	public class ImageWriteException : ImagingException
	{
		public ImageWriteException(string message)
			: base(message)
		{
		}

		public ImageWriteException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected ImageWriteException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
