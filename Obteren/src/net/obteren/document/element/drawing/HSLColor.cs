#pragma warning disable 1522, 109, 1591, 1690
using System;

namespace net.obteren.document.element.drawing
{

	/**
	 * Overrides the color for an element by specifying a hue, saturation and luminance.<br/>
	 * hashcode, equals and clone done.<br/>
	 */
	[Serializable]
	public class HSLColor : net.obteren.chart.DrawingColorProperty
	{
		/// <summary>
		/// Starts with the base defaults; no hue, saturation or luminance is set here.
		/// </summary>
		public HSLColor()
			: base()
		{
		}

		/// <summary>
		/// Copying is done entirely by the base class.
		/// </summary>
		public HSLColor(HSLColor src)
			: base(src)
		{
		}

	}
}
