using System.Runtime.CompilerServices;
using IKVM.Attributes;
using javax.xml.bind.annotation;
using net.obteren.document.xml;

namespace net.obteren.format.drawingml.color
{
	/// <summary>
	/// A gradFill element: its stops (gsLst), and either a linear direction (lin) or a path shape
	/// (path) with the rectangle its focus fills (fillToRect).
	/// </summary>
	[XmlRootElement(name = "gradFill")]
	public class GradientFill : BaseFill
	{
		[XmlElement(name = "gsLst")]
		private GradientFill.GradientStopList stopList;

		[XmlElement(name = "lin")]
		public GradientFill.LinearGradient linearGradient;

		[XmlElement(name = "path")]
		public GradientFill.PathGradient pathGradient;

		public GradientFill()
		{
		}

		/// <summary>
		/// The stops in document order; empty when the fill has no gsLst.
		/// </summary>
		[Signature("()Ljava/util/List<Lnet/obteren/format/drawingml/color/GradientFill$GradientStop;>;")]
		public virtual java.util.List getStops()
		{
			return stopList == null ? new java.util.ArrayList() : stopList.stops;
		}

		/// <summary>
		/// The gsLst element.
		/// </summary>
		public class GradientStopList : BaseXmlProperty
		{
			[XmlElement(name = "gs")]
			[Signature("Ljava/util/List<Lnet/obteren/format/drawingml/color/GradientFill$GradientStop;>;")]
			internal java.util.List stops = new java.util.ArrayList();

			public GradientStopList()
			{
			}
		}

		/// <summary>
		/// A gs element: a colour (BaseFill's colour children) at a position along the gradient, in
		/// 1/1000 percent (0 to 100000).
		/// </summary>
		public class GradientStop : BaseFill
		{
			[XmlAttribute(name = "pos")]
			private int position;

			public virtual int getPosition()
			{
				return position;
			}

			public GradientStop()
			{
			}
		}

		/// <summary>
		/// A lin element: the direction of a linear gradient, in 1/60000 degree clockwise from the x
		/// axis.
		/// </summary>
		public class LinearGradient : BaseXmlProperty
		{
			[XmlAttribute(name = "ang")]
			private int angle;

			[XmlAttribute(name = "scaled")]
			private string scaled;

			/// <summary>
			/// The unit vector of the angle in page coordinates (y downwards): 0 gives (1, 0), 90
			/// degrees (5400000) gives (0, 1).
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual java.awt.geom.Point2D.Double getAngleVector()
			{
				double radians = java.lang.Math.toRadians(angle / 60000.0);
				return new java.awt.geom.Point2D.Double(java.lang.Math.cos(radians), java.lang.Math.sin(radians));
			}

			public LinearGradient()
			{
			}
		}

		/// <summary>
		/// A path element: the shape of a path gradient (circle, rect or shape) and the rectangle
		/// its focus fills.
		/// </summary>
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
