/*
 * Supplies chart color styles when no other is given, keyed by a style id. A static table, filled
 * once by the static constructor, maps ids 1 to 8 to XML text. getColorStyle wraps any id into
 * that range and parses the matching XML into a ColorStyle through BaseXmlProperty.createFromXml.
 * Ids 1 and 2 hold cycle styles with several variations, and ids 3 through 8 each hold a
 * withinLinear style built on one accent scheme color.
 */
using System;
using net.obteren.document.xml;
using net.obteren.env;
using net.obteren.xmlreport;
using net.obteren.logging;
using net.obteren.utils;
using net.obteren.utils.zip;
using net.obteren.xmlreport.dataset;
using java.@lang;
using java.io;
using java.util;
using net.obteren;
using net.obteren.env.xml;
using org.xml.sax;
using ikvm.@internal;
using net.obteren.format.chartml;
using Integer = java.lang.Integer;

namespace net.obteren.format.chartml
{
	public class FallbackColorStyles : java.lang.Object
	{
		/// <summary>
		/// With this id, getColorStyle returns table entry 2, the cycle style over the six accent
		/// colors.
		/// </summary>
		public new const int DEFAULT_FALLBACK_COLORSTYLE_ID = 2;
		
		/// <summary>
		/// Maps Integer keys 1 to 8 to XML strings; it is filled in the static constructor before
		/// getColorStyle can read it.
		/// </summary>
		private static HashMap embeddedStyles;
		
		public static ColorStyle getColorStyle(int fallBackStyleId)
		{
			// Wraps the id into 0..7 before adding 1 to get a key: id 10 gives 9 % 8 = 1 and key
			// 2, and id 9 gives 0 and key 1. C# % keeps the sign, so id 0 gives index -1 and key
			// 0, which has no entry, and the method returns null.
			int index = (fallBackStyleId - 1) % 8;
			string xml = (string) FallbackColorStyles.embeddedStyles.get(Integer.valueOf(index + 1));
			if (xml == null)
			{
				return null;
			}
			// The stored XML is parsed again on each call; no parsed ColorStyle is kept in the
			// table.
			return (ColorStyle) BaseXmlProperty.createFromXml(xml, ClassLiteral<ColorStyle>.Value);
		}
		
		public FallbackColorStyles()
		{
		}
		
		static FallbackColorStyles()
		{
			FallbackColorStyles.embeddedStyles = new HashMap();
			string monochromeStyle = "<cs:colorStyle id=\"1\" meth=\"cycle\"><a:schemeClr val=\"dk1\"/><cs:variation><a:tint val=\"88500\"/></cs:variation><cs:variation><a:tint val=\"55000\"/></cs:variation><cs:variation><a:tint val=\"75000\"/></cs:variation><cs:variation><a:tint val=\"92500\"/></cs:variation><cs:variation><a:tint val=\"30000\"/></cs:variation><cs:variation><a:tint val=\"60000\"/></cs:variation><cs:variation><a:tint val=\"80000\"/></cs:variation></cs:colorStyle>";
			FallbackColorStyles.embeddedStyles.put(Integer.valueOf(1), monochromeStyle);
			string colorfulStyle = "<cs:colorStyle id=\"-2\" meth=\"cycle\"><a:schemeClr val=\"accent1\"/><a:schemeClr val=\"accent2\"/><a:schemeClr val=\"accent3\"/><a:schemeClr val=\"accent4\"/><a:schemeClr val=\"accent5\"/><a:schemeClr val=\"accent6\"/><cs:variation><a:shade val=\"59000\"/></cs:variation><cs:variation/><cs:variation><a:lumMod val=\"80000\"/><a:lumOff val=\"20000\"/></cs:variation><cs:variation><a:lumMod val=\"80000\"/></cs:variation><cs:variation><a:lumMod val=\"60000\"/><a:lumOff val=\"40000\"/></cs:variation><cs:variation><a:lumMod val=\"50000\"/></cs:variation><cs:variation><a:lumMod val=\"70000\"/><a:lumOff val=\"30000\"/></cs:variation><cs:variation><a:lumMod val=\"70000\"/></cs:variation><cs:variation><a:lumMod val=\"50000\"/><a:lumOff val=\"50000\"/></cs:variation></cs:colorStyle>";
			FallbackColorStyles.embeddedStyles.put(Integer.valueOf(2), colorfulStyle);
			FallbackColorStyles.embeddedStyles.put(Integer.valueOf(3), "<cs:colorStyle id=\"3\" meth=\"withinLinear\"><a:schemeClr val=\"accent1\"/></cs:colorStyle>");
			FallbackColorStyles.embeddedStyles.put(Integer.valueOf(4), "<cs:colorStyle id=\"4\" meth=\"withinLinear\"><a:schemeClr val=\"accent2\"/></cs:colorStyle>");
			FallbackColorStyles.embeddedStyles.put(Integer.valueOf(5), "<cs:colorStyle id=\"5\" meth=\"withinLinear\"><a:schemeClr val=\"accent3\"/></cs:colorStyle>");
			FallbackColorStyles.embeddedStyles.put(Integer.valueOf(6), "<cs:colorStyle id=\"6\" meth=\"withinLinear\"><a:schemeClr val=\"accent4\"/></cs:colorStyle>");
			FallbackColorStyles.embeddedStyles.put(Integer.valueOf(7), "<cs:colorStyle id=\"7\" meth=\"withinLinear\"><a:schemeClr val=\"accent5\"/></cs:colorStyle>");
			FallbackColorStyles.embeddedStyles.put(Integer.valueOf(8), "<cs:colorStyle id=\"8\" meth=\"withinLinear\"><a:schemeClr val=\"accent6\"/></cs:colorStyle>");
		}
	}
}
