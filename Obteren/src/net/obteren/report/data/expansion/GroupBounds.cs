/*
 * Holds an inclusive rectangle of table cells, from startRow/startCol to endRow/endCol, and
 * answers placement questions for repeating groups. It tells whether a cell falls inside a group,
 * whether one group's bounds fit inside another's, and whether two group kinds may nest. Most
 * tests first treat an end coordinate equal to OUTSIDE_OF_TABLE (-1) as an open-ended area. They
 * then pick a rule from the ForEachGroupType: COLUMN tolerates horizontally merged cells,
 * ROW_BLOCK uses a plain rectangle, and the other kinds use a row test shaped by RowExpansionMode.
 * The fields are public and mutable, so each result follows their values at call time.
 */
using System;
namespace net.obteren.report.data.expansion
{
	public class GroupBounds : global::java.lang.Object
	{
		public int startRow;
		public int startCol;
		public int endRow;
		public int endCol;
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 169, 104, 103, 103, 103, 104 })]
		public GroupBounds(int startRow, int startCol, int endRow, int endCol)
		{
			this.startRow = startRow;
			this.startCol = startCol;
			this.endRow = endRow;
			this.endCol = endCol;
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 36, 127, 7, 98 })]
		private bool checkColumnExpandBounds(int row, int col, global::net.obteren.document.element.table.ElementCell cell)
		{
			if (row >= startRow && row <= endRow && checkStartColBounds(col, cell) && checkEndColBounds(col, cell))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Inclusive rectangle test used for ROW_BLOCK.
		/// </summary>
		private bool checkBlockBounds(int row, int col)
		{
			if (row < startRow || col < startCol)
			{
				return false;
			}
			if (row > endRow || col > endCol)
			{
				return false;
			}
			return true;
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 160, 79, 114, 162, 211, 120, 162, 105, 136 })]
		private bool checkRowBounds(int row, int col, net.obteren.report.data.expansion.ForEachGroup group, net.obteren.report.data.expansion.RowExpansionMode mode)
		{
			if (row < startRow || row > endRow)
			{
				return false;
			}
			// FIRST_COLUMN puts the group's anchor cell at column 0, and ANY_COLUMN puts it at
			// startCol.
			int firstCol = mode != global::net.obteren.report.data.expansion.RowExpansionMode.anyColumn ? 0 : startCol;
			// The anchor cell of the first row is accepted only once the group has started; with
			// no group it is rejected.
			if (row == startRow && col == firstCol)
			{
				if (group == null || !group.isStarted())
				{
					return false;
				}
			}
			// Only ANY_COLUMN rejects cells left of startCol, and endCol is checked in neither
			// mode. Example with rows 2-4, startCol 3 and a started group: ANY_COLUMN accepts
			// (3,7) and rejects (3,1), while FIRST_COLUMN accepts both.
			return mode != global::net.obteren.report.data.expansion.RowExpansionMode.anyColumn || !(col < firstCol);
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 4, 122, 130, 103, 104, 141, 104, 139 })]
		public virtual bool isWithinBounds(global::net.obteren.report.data.expansion.ForEachGroup group, int rowInd, int colInd, global::net.obteren.document.element.table.ElementCell destCell, global::net.obteren.report.data.expansion.RowExpansionMode mode)
		{
			// An open-ended area accepts every cell before the group type is read.
			if (endRow == OUTSIDE_OF_TABLE || endCol == OUTSIDE_OF_TABLE)
			{
				return true;
			}
			global::net.obteren.report.data.expansion.ForEachGroupType type = group.getType();
			if (type == global::net.obteren.report.data.expansion.ForEachGroupType.column)
			{
				return checkColumnExpandBounds(rowInd, colInd, destCell);
			}
			if (type == global::net.obteren.report.data.expansion.ForEachGroupType.rowBlock)
			{
				return checkBlockBounds(rowInd, colInd);
			}
			// LEGACY, ROW and any other kind fall through to the row test.
			return checkRowBounds(rowInd, colInd, group, mode);
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 49, 99, 109, 127, 2, 98 })]
		private bool checkStartColBounds(int col, net.obteren.document.element.table.ElementCell cell)
		{
			if (cell == null)
			{
				return col >= startCol;
			}
			// A merged cell also passes when its column plus its merge count reaches startCol; for
			// example, startCol 3, col 1 and merge count 2 give 3, which passes.
			if (col >= startCol || cell.isHorzMerged() && col + cell.getNumHorzMerge() >= startCol)
			{
				return true;
			}
			return false;
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 65, 99, 173, 127, 0, 98 })]
		private bool checkEndColBounds(int col, net.obteren.document.element.table.ElementCell cell)
		{
			if (cell == null)
			{
				return col <= endCol;
			}
			// A merged cell also passes when its own column index is within endCol; for example,
			// endCol 4, col 5 and cell index 4 pass.
			if (col <= endCol || cell.isHorzMerged() && cell.getColumnIndex() <= endCol)
			{
				return true;
			}
			return false;
		}
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 160, 132, 124, 162 })]
		private static bool checkBlockBounds(net.obteren.report.data.expansion.GroupBounds parent, net.obteren.report.data.expansion.GroupBounds child)
		{
			// A child ending on the parent's last row must not run past endCol, but on earlier end
			// rows the child's endCol is not compared. For a parent at rows 1-5, cols 1-4, a child
			// at rows 2-3, cols 2-9 passes, while a child at rows 2-5, cols 2-6 fails.
			if (child.endRow == parent.endRow && child.endCol > parent.endCol)
			{
				return false;
			}
			return !(child.startRow < parent.startRow || child.startCol < parent.startCol || child.endRow > parent.endRow);
		}
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 160, 147, 110, 130, 110, 130, 124, 130 })]
		private static bool checkRowBounds(net.obteren.report.data.expansion.GroupBounds parent, net.obteren.report.data.expansion.GroupBounds child)
		{
			// Same as the block test, except that the child's start column is never compared, so a
			// child may start left of the parent.
			if (child.startRow < parent.startRow)
			{
				return false;
			}
			if (child.endRow > parent.endRow)
			{
				return false;
			}
			if (child.endRow == parent.endRow && child.endCol > parent.endCol)
			{
				return false;
			}
			return true;
		}
		[global::IKVM.Attributes.LineNumberTable((ushort)280)]
		public virtual bool isAdjacentTo(net.obteren.report.data.expansion.GroupBounds adjBound)
		{
			// True only when both row spans match and neither the start column nor the end column
			// matches; for example, (2,1)-(4,3) against (2,4)-(4,6) is true, but against
			// (2,1)-(4,6) it is false.
			return !(startRow != adjBound.startRow || endRow != adjBound.endRow || startCol == adjBound.startCol || endCol == adjBound.endCol);
		}
		public virtual bool isSameCell()
		{
			return startRow == endRow && startCol == endCol;
		}
		[global::IKVM.Attributes.LineNumberTable((ushort)41)]
		public static bool bothGroupsOutsideOfTable(net.obteren.report.data.expansion.GroupBounds parentBounds, net.obteren.report.data.expansion.GroupBounds childBounds)
		{
			// Compares endCol alone against -1, the value of OUTSIDE_OF_TABLE; endRow is not
			// consulted.
			return parentBounds.endCol == -1 && childBounds.endCol == -1;
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable((ushort)75)]
		public virtual bool isWithinBounds(net.obteren.report.data.expansion.ForEachGroup group, int rowInd, int colInd, net.obteren.report.data.expansion.RowExpansionMode mode)
		{
			// Passes a null cell, so COLUMN checks fall back to plain column comparisons.
			return isWithinBounds(group, rowInd, colInd, null, mode);
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 83, 122, 130, 112, 138 })]
		public static bool isWithinBounds(net.obteren.report.data.expansion.ForEachGroupType childExpansionType, net.obteren.report.data.expansion.GroupBounds parentBounds, net.obteren.report.data.expansion.GroupBounds childBounds)
		{
			// An open-ended parent contains any child; otherwise the child's kind selects the
			// block rule or the row containment rule.
			if (parentBounds.endRow == OUTSIDE_OF_TABLE || parentBounds.endCol == OUTSIDE_OF_TABLE)
			{
				return true;
			}
			if (childExpansionType == global::net.obteren.report.data.expansion.ForEachGroupType.column || childExpansionType == global::net.obteren.report.data.expansion.ForEachGroupType.rowBlock)
			{
				return checkBlockBounds(parentBounds, childBounds);
			}
			return checkRowBounds(parentBounds, childBounds);
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 102, 105, 162, 144, 112, 162, 162 })]
		public static bool isValidExpansionNesting(net.obteren.report.data.expansion.ForEachGroupType parentExpansionType, net.obteren.report.data.expansion.ForEachGroupType childExpansionType, net.obteren.report.data.expansion.GroupBounds parentBounds, net.obteren.report.data.expansion.GroupBounds childBounds)
		{
			// Bounds that sit side by side on the same rows are accepted whatever the two kinds
			// are.
			if (parentBounds.isAdjacentTo(childBounds))
			{
				return true;
			}
			if (parentExpansionType == global::net.obteren.report.data.expansion.ForEachGroupType.column || parentExpansionType == global::net.obteren.report.data.expansion.ForEachGroupType.rowBlock)
			{
				// Under a COLUMN or ROW_BLOCK parent, the only other accepted child is a LEGACY
				// group covering one cell.
				if (childExpansionType == global::net.obteren.report.data.expansion.ForEachGroupType.legacy && childBounds.isSameCell())
				{
					return true;
				}
				return false;
			}
			// ROW and LEGACY parents accept any child kind; containment is not checked here.
			return true;
		}
		public virtual bool isSameRow()
		{
			return startRow == endRow;
		}
		[global::IKVM.Attributes.LineNumberTable((ushort)289)]
		public static bool isSameStartCell(net.obteren.report.data.expansion.GroupBounds boundsA, net.obteren.report.data.expansion.GroupBounds boundsB)
		{
			return boundsA.startRow == boundsB.startRow && boundsA.startCol == boundsB.startCol;
		}
		[global::IKVM.Attributes.LineNumberTable((ushort)296)]
		public static bool isSameEndCell(net.obteren.report.data.expansion.GroupBounds boundsA, net.obteren.report.data.expansion.GroupBounds boundsB)
		{
			// Either end column at -1 gives false, even when both are -1.
			return !(boundsA.endCol == OUTSIDE_OF_TABLE || boundsB.endCol == OUTSIDE_OF_TABLE || boundsA.endRow != boundsB.endRow || boundsA.endCol != boundsB.endCol);
		}
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 160, 192, 154, 124, 98, 130 })]
		public virtual bool contains(net.obteren.report.data.expansion.GroupBounds logicBounds)
		{
			// Open-ended bounds compare only the start corner: logicBounds must begin at or below
			// startRow and at or right of startCol.
			if (endRow == OUTSIDE_OF_TABLE || endCol == OUTSIDE_OF_TABLE)
			{
				if (startRow <= logicBounds.startRow && startCol <= logicBounds.startCol)
				{
					return true;
				}
				return false;
			}
			// Otherwise containment is full and inclusive; for example, (1,1)-(5,5) contains
			// (2,2)-(5,5) but not (2,2)-(6,5).
			return !(startRow > logicBounds.startRow || startCol > logicBounds.startCol || endRow < logicBounds.endRow || endCol < logicBounds.endCol);
		}
		/// <summary>
		/// Marks an end coordinate with no closing cell in the table; the containment tests treat
		/// it as unbounded, and isSameEndCell treats it as never matching.
		/// </summary>
		public static int OUTSIDE_OF_TABLE = -1;
	}
}
