/*
 * Gives a chart a colour style when it does not supply its own. It keeps eight colour-style XML
 * texts, keyed 1 to 8 and built once in the static constructor, and maps any style id onto one of
 * them. It declares the missing namespaces in the chosen text and parses it into a ColorStyle.
 * Entries 1 to 4 use the "cycle" method with several colours or variations, and entries 5 to 8 use
 * "withinLinear" with a single scheme colour.
 */
using System;
using net.obteren.document.xml;
using net.obteren.chart.chartml;
namespace net.obteren.chart.chartml
{
	public class FallbackColorStyles
	{
		/// <summary>
		/// This id selects entry 2, which cycles through the six accent scheme colours.
		/// </summary>
		public const int DEFAULT_FALLBACK_COLORSTYLE_ID = 2;

		/// <summary>
		/// Filled once by the static constructor and only read afterwards. The keys are boxed ints
		/// 1 to 8.
		/// </summary>
		private static java.util.HashMap embeddedStyles;

		public static ColorStyle getColorStyle(int fallBackStyleId)
		{
			// The remainder wraps ids in steps of eight: id 10 gives 9 % 8 = 1, so key 2 is used,
			// and id 8 gives 7, so key 8 is used. In C# the remainder keeps the sign of the
			// dividend, so id 0 gives -1 (key 0) and id -1 gives -2 (key -1).
			int styleIndex = (fallBackStyleId - 1) % 8;
			string text = (string)embeddedStyles.get(Convert.ToInt32(styleIndex + 1));
			// Keys of zero or below are not in the table, so non-positive ids return null here
			// instead of a style.
			if (text == null)
			{
				return null;
			}
			// The stored texts use the prefixes of a chart colours part without declaring them.
			text = text.Replace("<cs:colorStyle ", "<cs:colorStyle xmlns:cs=\"http://schemas.microsoft.com/office/drawing/2012/chartStyle\" xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" ");
			// The text is parsed anew on each call, so every caller gets its own ColorStyle
			// instance.
			return (ColorStyle)BaseXmlProperty.createFromXml(text, typeof(ColorStyle));
		}

		public FallbackColorStyles()
		{
		}

		static FallbackColorStyles()
		{
			embeddedStyles = new java.util.HashMap();
			embeddedStyles.put(1, "<cs:colorStyle id=\"1\" meth=\"cycle\"><a:schemeClr val=\"dk1\"/><cs:variation><a:tint val=\"88500\"/></cs:variation><cs:variation><a:tint val=\"55000\"/></cs:variation><cs:variation><a:tint val=\"78000\"/></cs:variation><cs:variation><a:tint val=\"92500\"/></cs:variation><cs:variation><a:tint val=\"70000\"/></cs:variation><cs:variation><a:tint val=\"30000\"/></cs:variation></cs:colorStyle>");
			embeddedStyles.put(2, "<cs:colorStyle id=\"2\" meth=\"cycle\"><a:schemeClr val=\"accent1\"/><a:schemeClr val=\"accent2\"/><a:schemeClr val=\"accent3\"/><a:schemeClr val=\"accent4\"/><a:schemeClr val=\"accent5\"/><a:schemeClr val=\"accent6\"/></cs:colorStyle>");
			embeddedStyles.put(3, "<cs:colorStyle id=\"3\" meth=\"cycle\"><a:schemeClr val=\"accent1\"/><a:schemeClr val=\"accent2\"/><a:schemeClr val=\"accent3\"/><a:schemeClr val=\"accent4\"/><a:schemeClr val=\"accent5\"/><a:schemeClr val=\"accent6\"/><cs:variation><a:shade val=\"50000\"/></cs:variation><cs:variation><a:shade val=\"50000\"/></cs:variation><cs:variation><a:shade val=\"50000\"/></cs:variation><cs:variation><a:shade val=\"50000\"/></cs:variation><cs:variation><a:shade val=\"50000\"/></cs:variation><cs:variation><a:shade val=\"50000\"/></cs:variation></cs:colorStyle>");
			embeddedStyles.put(4, "<cs:colorStyle id=\"1\" meth=\"cycle\"><a:schemeClr val=\"dk1\"/><cs:variation><a:tint val=\"5000\"/></cs:variation><cs:variation><a:tint val=\"55000\"/></cs:variation><cs:variation><a:tint val=\"78000\"/></cs:variation><cs:variation><a:tint val=\"15000\"/></cs:variation><cs:variation><a:tint val=\"70000\"/></cs:variation><cs:variation><a:tint val=\"30000\"/></cs:variation></cs:colorStyle>");
			embeddedStyles.put(5, "<cs:colorStyle id=\"5\" meth=\"withinLinear\"><a:schemeClr val=\"accent3\"/></cs:colorStyle>");
			embeddedStyles.put(6, "<cs:colorStyle id=\"6\" meth=\"withinLinear\"><a:schemeClr val=\"accent4\"/></cs:colorStyle>");
			embeddedStyles.put(7, "<cs:colorStyle id=\"7\" meth=\"withinLinear\"><a:schemeClr val=\"accent5\"/></cs:colorStyle>");
			embeddedStyles.put(8, "<cs:colorStyle id=\"8\" meth=\"withinLinear\"><a:schemeClr val=\"accent6\"/></cs:colorStyle>");
		}
	}
}
