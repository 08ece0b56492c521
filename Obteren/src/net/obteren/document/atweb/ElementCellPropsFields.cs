/*
 * Cell properties: alignment on both axes, padding edges, border, background, text direction, wrap
 * and fit flags, number format and cell style numbers, and a parent Element.
 */
using System.Runtime.CompilerServices;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace net.obteren.document.atweb
{
	public class ElementCellPropsFields : ElementPropsFields
	{
		public HorzAlignProperty alignment;
		public VertAlignProperty vertAlignment;
		public EdgeProperty padding;
		public BorderProperty border;
		public Background background;
		public TextDirection textDirection;
		public Boolean wrapText;
		public Integer numFormat;
		public Integer cellStyle;
		public Boolean fitText;
		public Element parent;
	}
}
