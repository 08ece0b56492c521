/*
 * Treats a table as empty when it has no rows, one row with no cells, or one row whose single cell
 * reports isEmpty(true).
 */
using java.lang;

namespace net.obteren.xmlreport.xsnv
{
	public class XsnvHelper : Object
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,179,103,100,109,100,182
		})]
		public static bool isEmpty(net.obteren.document.element.table.ElementTable table)
		{
			int numRows = table.getNumRows();
			if (numRows == 1)
			{
				// numRows is reused for the cell count, so one row with three cells, or any table
				// with two or more rows, returns false.
				numRows = table.getRow(0).getNumCells();
				if (numRows == 1)
				{
					return table.getRow(0).getCell(0).isEmpty(true);
				}
			}
			return (numRows == 0);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(19)]
		public XsnvHelper()
		{
		}
	}
}
