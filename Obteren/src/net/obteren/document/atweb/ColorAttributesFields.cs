/*
 * Holds colour data in several forms side by side: red, green and blue integers, float tint and
 * shade, a palette index, use and auto flags, and theme strings.
 */
using java.lang;

namespace net.obteren.document.atweb
{
	public class ColorAttributesFields : Object
	{
		public Integer red;
		public Integer green;
		public Integer blue;
		public Float tint;
		public Float shade;
		public Integer index;
		public Boolean isUseColor;
		public Boolean isAuto;
		public string themeColor;
		public string themeTint;
		public string themeShade;
		public string themeFill;
		public string themeFillTint;
		public string themeFillShade;
	}
}
