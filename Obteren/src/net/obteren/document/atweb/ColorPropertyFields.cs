/*
 * Colour data made of an RgbProperty, a theme colour name with integer tint and shade, and an
 * index.
 */
using java.lang;

namespace net.obteren.document.atweb
{
	public class ColorPropertyFields : Object
	{
		public RgbProperty rgbProp;
		public string themeColor;
		public Integer themeTint;
		public Integer themeShade;
		public Integer index;
	}
}
