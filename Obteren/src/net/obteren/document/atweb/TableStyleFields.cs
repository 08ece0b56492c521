/*
 * Extends ParaStyleFields, so it carries every field of that class. It adds table, row and cell
 * property objects from the table package, a TableStyles link, an ignoreTableStyles flag, and
 * number format, font and alignment references from the excel package. All of the added fields
 * start null.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;
using net.obteren.document.element;
using net.obteren.document.element.excel;
using net.obteren.document.element.table;

namespace net.obteren.document.atweb
{
	public class TableStyleFields : ParaStyleFields
	{
		public net.obteren.document.element.table.ElementTableProps tableProps;

		public net.obteren.document.element.table.ElementRowProps rowProps;

		public net.obteren.document.element.table.ElementCellProps cellProps;

		public TableStyles tblStyles;

		public Boolean ignoreTableStyles;

		public net.obteren.document.element.excel.XlsNumberFormat numberFormat;

		public net.obteren.document.element.excel.XlsFont font;

		public net.obteren.document.element.excel.CellAlignmentProperty alignment;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TableStyleFields()
		{
		}
	}
}
