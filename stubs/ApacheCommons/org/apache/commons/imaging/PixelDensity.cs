// Replacement for Apache Commons Imaging: org.apache.commons.imaging.PixelDensity, the members the engine calls (a
// horizontal and vertical resolution).

namespace org.apache.commons.imaging
{
	/// <summary>
	/// Keeps pixels per inch and converts them to pixels per metre: 72 gives about 2834.6.
	/// </summary>
	public class PixelDensity : java.lang.Object
	{
		private const double INCHES_PER_METRE = 100 / 2.54;

		private readonly double horizontalPixelsPerInch;

		private readonly double verticalPixelsPerInch;

		private PixelDensity(double horizontalPixelsPerInch, double verticalPixelsPerInch)
		{
			this.horizontalPixelsPerInch = horizontalPixelsPerInch;
			this.verticalPixelsPerInch = verticalPixelsPerInch;
		}

		public static PixelDensity createFromPixelsPerInch(double x, double y)
		{
			return new PixelDensity(x, y);
		}

		public virtual double horizontalDensityMetres()
		{
			return horizontalPixelsPerInch * INCHES_PER_METRE;
		}

		public virtual double verticalDensityMetres()
		{
			return verticalPixelsPerInch * INCHES_PER_METRE;
		}
	}
}
