// Replacement for Apache Commons Imaging: org.apache.commons.imaging.ImageReadException, thrown when an image cannot be read.

using System.Runtime.Serialization;

namespace org.apache.commons.imaging
{
	[global::System.Serializable]
	public class ImageReadException : ImagingException
	{
		public ImageReadException(string message)
			: base(message)
		{
		}

		public ImageReadException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		protected ImageReadException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
