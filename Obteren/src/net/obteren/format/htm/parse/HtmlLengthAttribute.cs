/*
 * Parses a length attribute value once, in the constructor, into either a twips size or a
 * percentage, and records which kind it found. The getters only read those stored results. The
 * formats are tried in order (pixel size, then percent, then bare number), so the first that
 * matches decides the result.
 */
using System;
using System.Runtime.Serialization;
using IKVM.Runtime;
using net.obteren.env;
using net.obteren.util.number;

namespace net.obteren.format.htm.parse
{
	[Serializable]
	[IKVM.Attributes.SourceFile("HtmlTokenizer.java")]
	internal abstract class HtmlLengthAttribute : HtmlTagAttribute
	{
		private int widthTwips;
		
		private int widthPx;
		
		private int widthPercent;
		
		private string widthType;
		
		public const string WIDTH_TWIPS = "width_twips";
		
		public const string WIDTH_PERCENT = "width_percent";
		
		public HtmlLengthAttribute(string attributeName, string attributeValue, ParseModelHtmlTag parent) : base(attributeName, attributeValue, parent)
		{
			// Every field starts at -1 or null, and callers see these values when the attribute
			// value matches no format or its parsing fails.
			widthTwips = -1;
			widthPx = -1;
			widthPercent = -1;
			widthType = null;
			if (HtmlSize.isPxSize(attributeValue))
			{
				try
				{
					// A half-point is 10 twips, so 15 half-points gives 150 twips; the product is
					// truncated toward zero.
					this.widthTwips = ByteCodeHelper.d2i(10d * HtmlSize.getPxSizeHalfPts(attributeValue));
					this.widthType = WIDTH_TWIPS;
				}
				catch (TemplateParseException)
				{
					// When parsing fails, widthType stays null and the width fields stay at -1.
					TRAP.trap();
				}
			}
			else if (HtmlSize.isPercent(attributeValue))
			{
				try
				{
					this.widthPercent = ByteCodeHelper.d2i(HtmlSize.getPercentVal(attributeValue));
					this.widthType = WIDTH_PERCENT;
				}
				catch (TemplateParseException)
				{
					TRAP.trap();
				}
			}
			else if (NumberUtils.isProbablyANumber(attributeValue))
			{
				// A bare number counts as points for the twips value and as pixels for widthPx.
				// For example, "12" gives 240 twips and 12 px.
				this.widthTwips = ByteCodeHelper.d2i(20d * new java.lang.Double(attributeValue).doubleValue());
				this.widthPx = ByteCodeHelper.d2i(new java.lang.Double(attributeValue).doubleValue());
				this.widthType = "width_twips";
			}
		}
		
		public virtual int getWidthTwips()
		{
			return this.widthTwips;
		}
		
		public virtual int getWidthPx()
		{
			return this.widthPx;
		}
		
		public virtual int getWidthPercent()
		{
			return this.widthPercent;
		}
		
		public virtual string getWidthType()
		{
			return this.widthType;
		}
		
		protected HtmlLengthAttribute(SerializationInfo _param1, StreamingContext _param2) : base(_param1, _param2)
		{
		}
	}
}
