// Replacement for Apache Commons Imaging: org.apache.commons.imaging.formats.png.PngImagingParameters, the member the
// engine calls (the resolution written with the image).

namespace org.apache.commons.imaging.formats.png
{
	public class PngImagingParameters : java.lang.Object
	{
		private PixelDensity pixelDensity;

		public PngImagingParameters()
		{
		}

		public virtual PixelDensity getPixelDensity()
		{
			return pixelDensity;
		}

		public virtual void setPixelDensity(PixelDensity pixelDensity)
		{
			this.pixelDensity = pixelDensity;
		}
	}
}
