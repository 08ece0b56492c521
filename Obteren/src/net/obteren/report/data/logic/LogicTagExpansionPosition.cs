/*
 * Compares one cell position against a group's bounds and stores the results as flags. Row range
 * is strict, so start and end rows are excluded, while column range is inclusive. Example: bounds
 * rows 2–5, cols 1–3, cell (2, 4) gives onStartRow true, inRowRange false, afterColRange true.
 */
using net.obteren.report.data.expansion;
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace net.obteren.report.data.logic
{
	public class LogicTagExpansionPosition : Object
	{
		public bool onStartRow;

		public bool beforeStartRow;

		public bool onEndRow;

		public bool afterEndRow;

		public bool inRowRange;

		public bool inColRange;

		public bool beforeColRange;

		public bool afterColRange;

		[LineNumberTable(new byte[]
		{
			159, 171, 104, 111, 111, 111,
			124, 124, 111, 111, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LogicTagExpansionPosition(GroupBounds groupBounds, int currentRow, int currentCol)
		{
			onStartRow = (groupBounds.startRow == currentRow);
			onEndRow = (groupBounds.endRow == currentRow);
			afterEndRow = (groupBounds.endRow < currentRow);
			inRowRange = (groupBounds.startRow < currentRow && groupBounds.endRow > currentRow);
			inColRange = (groupBounds.startCol <= currentCol && groupBounds.endCol >= currentCol);
			beforeColRange = (groupBounds.startCol > currentCol);
			afterColRange = (groupBounds.endCol < currentCol);
			beforeStartRow = (groupBounds.startRow > currentRow);
		}
	}
}
