/*
 * Stores the font-family declaration's value exactly as passed in, with no parsing, splitting or
 * validation; getValue returns the same reference.
 */
#pragma warning disable 1591

namespace net.obteren.format.htm.parse
{
	using NumberUtils = net.obteren.util.number.NumberUtils;
	using BigDecimal = java.math.BigDecimal;
	using java.lang;
	using IKVM.Attributes;

	internal class CssFontFamilyAttribute : CssAttribute
	{
		[ModifiersAttribute(Modifiers.Private | Modifiers.Final)]
		private string value;


		/// <summary>
		/// A null value is stored as null.
		/// </summary>
		public CssFontFamilyAttribute(string val) : base(CssAttributeNames.FONT_FAMILY)
		{
			this.value = val;
		}


		public virtual string getValue()
		{
			return this.value;
		}
	}
}
