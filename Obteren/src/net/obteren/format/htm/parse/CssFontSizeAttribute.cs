/*
 * Parses a font-size value into a double through HtmlSize.getSizeInHalfPts, after trimming and
 * lowercasing it.
 */
#pragma warning disable 1591

namespace net.obteren.format.htm.parse
{
	using NumberUtils = net.obteren.util.number.NumberUtils;
	using BigDecimal = java.math.BigDecimal;
	using java.lang;
	using IKVM.Attributes;

	internal class CssFontSizeAttribute : CssAttribute
	{
		private double sizeHalfPts;


		public CssFontSizeAttribute(string val) : base(CssAttributeNames.FONT_SIZE)
		{
			if (val == null)
				val = "3";
			else
				val = val.Trim().ToLower();
			// A null value and any value HtmlSize rejects both fall back to the standard size "3".
			// If even that fails, a RuntimeException is thrown.
			try
			{
				this.sizeHalfPts = HtmlSize.getSizeInHalfPts(val);
			}
			catch (TemplateParseException)
			{
				try
				{
					this.sizeHalfPts = HtmlSize.getStandardHtmlFontSizeHalfPts("3");
				}
				catch (TemplateParseException)
				{
					string desc = "Internal error setting default font size in HtmlParser.";
					throw new RuntimeException(desc);
				}
			}
		}


		public virtual double getSizeInHalfPts()
		{
			return this.sizeHalfPts;
		}
	}
}
