/*
 * Records a text-decoration declaration under its fixed name and, as a TextStyleAttribute, returns
 * the stored value from getStyle.
 */
#pragma warning disable 1591

namespace net.obteren.format.htm.parse
{
	using NumberUtils = net.obteren.util.number.NumberUtils;
	using BigDecimal = java.math.BigDecimal;
	using java.lang;
	using StringBuffer = java.lang.StringBuffer;
	using IKVM.Attributes;

	/// <summary>
	/// Keeps the raw text-decoration value unchanged, including case and whitespace.
	/// </summary>
	internal class CssTextDecorationAttribute : CssAttribute, TextStyleAttribute
	{
		[ModifiersAttribute(Modifiers.Private | Modifiers.Final)]
		private string textStyle;


		public CssTextDecorationAttribute(string value) : base(CssAttributeNames.TEXT_DECORATION)
		{
			this.textStyle = value;
		}


		/// <summary>
		/// No check is made on which decorations are valid, so any string, or null, comes back
		/// exactly as it was given.
		/// </summary>
		public virtual string getStyle()
		{
			return this.textStyle;
		}
	}
}
