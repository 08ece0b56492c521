/*
 * Groups background fill data: pattern and background colours, a string value, shading, pattern
 * and picture numbers, and gradient type, angle and edges.
 */
using java.lang;

namespace net.obteren.document.atweb
{
	public class BackgroundFields : Object
	{
		public ColorProperty colorPattern;
		public ColorProperty colorBackground;
		public string val;
		public Integer shadingPercent;
		public Integer backPattern;
		public Integer picInd;
		/// <summary>
		/// This is a raw java.util.List, so the compiler does not check what type each stop is.
		/// </summary>
		public java.util.List gradientStops;
		public string gradientType;
		public Double gradientDegree;
		public Double gradientLeft;
		public Double gradientTop;
		public Double gradientRight;
		public Double gradientBottom;
	}
}
