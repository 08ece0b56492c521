/*
 * Turns a color declaration's value into a java.awt.Color once, in the constructor, trying a hex
 * form first, then a named color, then an absolute rgb form; getColor then returns the stored
 * result and never parses again.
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

	/// <summary>
	/// Same parsing as the background colour attribute; an unrecognised value leaves the colour
	/// null.
	/// </summary>
	internal class CssColorAttribute : CssAttribute
	{
		private Color color;


		public CssColorAttribute(string val) : base(CssAttributeNames.COLOR)
		{
			// A TemplateParseException from any parser goes to TRAP.trap and is not rethrown, so a
			// malformed value leaves color null instead of failing the declaration block.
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


		/// <summary>
		/// Null means no form matched or parsing threw.
		/// </summary>
		public virtual Color getColor()
		{
			return this.color;
		}
	}
}
