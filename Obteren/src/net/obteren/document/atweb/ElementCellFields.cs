/*
 * Table cell data: ListBody content, cell properties, crop and layout rectangles, Short merge
 * counts, column index, first and last flags, plus type, formula, range, value, hyperlink and
 * source cell.
 */
using System.Runtime.CompilerServices;
using net.obteren.document.element.table;
using net.obteren.util;
using net.obteren.util.xml;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace net.obteren.document.atweb
{
	public class ElementCellFields : ElementFields
	{
		public ListBody body;
		public ElementCellProps props;
		public RectangleInt crop;
		public Integer yMaxLineOn;
		public Short numVertMerge;
		public Boolean lastVertMerged;
		public RectangleInt rect;
		public Short numHorzMerge;
		public Integer columnIndex;
		public Boolean firstCell;
		public Boolean lastCell;
		public Byte cellType;
		public string formula;
		public net.obteren.util.ExcelReference.Range range;
		/// <summary>
		/// Typed as object, so any kind of value can be stored here; check its runtime type before
		/// casting.
		/// </summary>
		public object value;
		public Hyperlink hyperlink;
		public PointInt sourceCell;
		public XmlElement txBody;
		public XmlElement tcPr;
	}
}
