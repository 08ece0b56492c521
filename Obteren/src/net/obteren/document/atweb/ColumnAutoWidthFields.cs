/*
 * Holds column width, percent, minimum and maximum widths, a width type character, and a TreeMap,
 * which keeps its keys in sorted order.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace net.obteren.document.atweb
{
	public class ColumnAutoWidthFields : Object
	{
		public Integer columnWidth;
		public Integer percentWidth;
		public Integer minWidth;
		public Integer maxWidth;
		public Character widthType;
		public java.util.TreeMap horizMerge;
	}
}
