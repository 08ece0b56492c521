/*
 * Maps a CSS property name to a typed attribute object that keeps the parsed value, with each
 * subclass passing its fixed property name to the shared constructor. CreateAttribute lowercases
 * the name first, so "Font-Size" and "font-size" match alike, and returns null for any name
 * outside the six known ones.
 */
#pragma warning disable 1591

namespace net.obteren.format.htm.parse
{
	using NumberUtils = net.obteren.util.number.NumberUtils;
	using StringUtils = net.obteren.util.StringUtils;
	using BigDecimal = java.math.BigDecimal;
	using java.lang;
	using StringBuffer = java.lang.StringBuffer;
	using java.util;
	using Color = java.awt.Color;
	using IKVM.Attributes;

	internal abstract class CssAttribute : Object
	{
		[ModifiersAttribute(Modifiers.Private | Modifiers.Final)]
		private string name;


		/// <summary>
		/// The name is compared against each known name in turn. The matching subclass parses
		/// attrValue in its own constructor.
		/// </summary>
		public static CssAttribute CreateAttribute(string attrName, string attrValue)
		{
			attrName = attrName.ToLower();
			if (attrName.Equals(CssAttributeNames.BACKGROUND_COLOR))
				return new CssBackgroundColorAttribute(attrValue);
			if (attrName.Equals(CssAttributeNames.COLOR))
				return new CssColorAttribute(attrValue);
			if (attrName.Equals(CssAttributeNames.FONT_FAMILY))
				return new CssFontFamilyAttribute(attrValue);
			if (attrName.Equals(CssAttributeNames.FONT_SIZE))
				return new CssFontSizeAttribute(attrValue);
			if (attrName.Equals(CssAttributeNames.WIDTH))
				return new CssWidthAttribute(attrValue);
			return attrName.Equals(CssAttributeNames.TEXT_DECORATION) ? new CssTextDecorationAttribute(attrValue) : null;
		}


		protected internal CssAttribute(string name)
		{
			this.name = name;
		}


		public virtual string getName()
		{
			return this.name;
		}
	}
}
