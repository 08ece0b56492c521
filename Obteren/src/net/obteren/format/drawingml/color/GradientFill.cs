using javax.xml.bind.annotation;
using net.obteren.document.xml;

namespace net.obteren.format.drawingml.color
{
	/// <summary>
	/// A gradient fill (a:gradFill): its stops (a:gsLst/a:gs) and either a linear direction (a:lin) or
	/// a path (a:path) with the rectangle the path fills to.
	/// </summary>
	[XmlRootElement(name = "gradFill")]
	public class GradientFill : BaseFill
	{
		[XmlElement(name = "gsLst")]
		private GradientStopList gsLst;

		/// <summary>The direction of a linear gradient, or null.</summary>
		[XmlElement(name = "lin")]
		public LinearGradient linearGradient;

		/// <summary>The path of a path (radial) gradient, or null.</summary>
		[XmlElement(name = "path")]
		public PathGradient pathGradient;

		/// <returns> the stops (GradientStop), in document order; empty if there are none. </returns>
		public virtual java.util.List getStops()
		{
			return gsLst == null ? new java.util.ArrayList() : gsLst.stops;
		}

		public GradientFill()
		{
		}

		/// <summary>The list of stops (a:gsLst).</summary>
		public class GradientStopList : BaseXmlProperty
		{
			[XmlElement(name = "gs")]
			[IKVM.Attributes.Signature("Ljava/util/List<Lnet/obteren/format/drawingml/color/GradientFill$GradientStop;>;")]
			internal java.util.List stops = new java.util.ArrayList();

			public GradientStopList()
			{
			}
		}

		/// <summary>One stop (a:gs): its position (thousandths of a percent, 0 to 100000) and its colour.</summary>
		public class GradientStop : BaseFill
		{
			[XmlAttribute(name = "pos")]
			private java.lang.Integer pos;

			/// <returns> the position of the stop in thousandths of a percent (0 at the start). </returns>
			public virtual int getPosition()
			{
				return pos == null ? 0 : pos.intValue();
			}

			public GradientStop()
			{
			}
		}

		/// <summary>A linear gradient (a:lin): its angle in 60000ths of a degree, clockwise from the x axis.</summary>
		public class LinearGradient : BaseXmlProperty
		{
			[XmlAttribute(name = "ang")]
			private java.lang.Integer ang;

			[XmlAttribute(name = "scaled")]
			private java.lang.Boolean scaled;

			/// <returns> the unit vector of the gradient's direction (y grows downwards). </returns>
			public virtual java.awt.geom.Point2D.Double getAngleVector()
			{
				double radians = (ang == null ? 0 : ang.intValue()) / 60000.0 * global::System.Math.PI / 180.0;
				return new java.awt.geom.Point2D.Double(global::System.Math.Cos(radians), global::System.Math.Sin(radians));
			}

			public LinearGradient()
			{
			}
		}

		/// <summary>A path gradient (a:path): its shape (circle, rect or shape) and the rectangle it fills to.</summary>
		public class PathGradient : BaseXmlProperty
		{
			[XmlAttribute(name = "path")]
			private string path;

			[XmlElement(name = "fillToRect")]
			public net.obteren.format.drawingml.shape.RelativeRect fillToRect;

			public PathGradient()
			{
			}
		}
	}
}
