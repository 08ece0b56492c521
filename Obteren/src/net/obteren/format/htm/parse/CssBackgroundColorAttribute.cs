/*
 * Parses a background-color value into a java.awt.Color. It tries an HTML hex value first, then an
 * HTML named color, then a CSS absolute RGB value, and uses the first form that matches.
 */
#pragma warning disable 1591

namespace net.obteren.format.htm.parse
{
	using net.obteren.env;
	using NumberUtils = net.obteren.util.number.NumberUtils;
	using StringUtils = net.obteren.util.StringUtils;
	using BigDecimal = java.math.BigDecimal;
	using java.lang;
	using StringBuffer = java.lang.StringBuffer;
	using Color = java.awt.Color;
	using IKVM.Attributes;

	internal class CssBackgroundColorAttribute : CssAttribute, ColorAttribute
	{
		private Color color;


		public CssBackgroundColorAttribute(string val) : base(CssAttributeNames.BACKGROUND_COLOR)
		{
			// If no form matches, or a conversion throws TemplateParseException (which goes to
			// TRAP.trap), color stays null. In that case getColor returns null.
			try
			{
				if (StringUtils.isHtmlHexColorVal(val))
				{
					this.color = StringUtils.getColorFromHtmlHexColorString(val);
				}
				else if (HtmlColors.isHtmlNamedColor(val))
				{
					this.color = HtmlColors.getHtmlNamedColor(val);
				}
				else if (StringUtils.isCssAbsRGBColorVal(val))
				{
					this.color = StringUtils.getColorFromCssAbsRGBColorVal(val);
				}
			}
			catch (TemplateParseException)
			{
				TRAP.trap();
			}
		}


		public virtual Color getColor()
		{
			return this.color;
		}
	}
}
