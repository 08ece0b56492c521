/*
 * Parses a width value into either a twips count or a whole percentage, and widthType says which
 * one holds. widthType equals WIDTH_TWIPS or WIDTH_PERCENT. It is null when no form matched or a
 * conversion failed, and then both numbers stay -1.
 */
#pragma warning disable 1591

namespace net.obteren.format.htm.parse
{
	using net.obteren.env;
	using NumberUtils = net.obteren.util.number.NumberUtils;
	using BigDecimal = java.math.BigDecimal;
	using java.lang;
	using StringBuffer = java.lang.StringBuffer;
	using IKVM.Attributes;

	internal class CssWidthAttribute : CssAttribute
	{
		private int widthTwips;

		private int widthPercent;

		private string widthType;

		public const string WIDTH_TWIPS = "width_twips";

		public const string WIDTH_PERCENT = "width_percent";


		public CssWidthAttribute(string val) : base(CssAttributeNames.WIDTH)
		{
			this.widthTwips = -1;
			this.widthPercent = -1;
			this.widthType = null;
			if (HtmlSize.isPxSize(val))
			{
				try
				{
					// A twip is a twentieth of a point, so each half point is 10 twips. d2i
					// truncates toward zero.
					this.widthTwips = IKVM.Runtime.ByteCodeHelper.d2i(10.0 * HtmlSize.getPxSizeHalfPts(val));
					this.widthType = "width_twips";
				}
				catch (TemplateParseException)
				{
					TRAP.trap();
				}
			}
			else if (HtmlSize.isPercent(val))
			{
				try
				{
					this.widthPercent = IKVM.Runtime.ByteCodeHelper.d2i(HtmlSize.getPercentVal(val));
					this.widthType = "width_percent";
				}
				catch (TemplateParseException)
				{
					TRAP.trap();
				}
			}
			else if (NumberUtils.isProbablyANumber(val))
			{
				// A bare number is taken as points: "12" gives 20 × 12 = 240 twips.
				this.widthTwips = IKVM.Runtime.ByteCodeHelper.d2i(20.0 * new Double(val).doubleValue());
				this.widthType = "width_twips";
			}
		}


		public virtual int getWidthTwips()
		{
			return this.widthTwips;
		}


		public virtual int getWidthPercent()
		{
			return this.widthPercent;
		}


		public virtual string getWidthType()
		{
			return this.widthType;
		}
	}
}
