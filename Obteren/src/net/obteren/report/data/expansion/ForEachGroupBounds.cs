/*
 * Describes the rectangle of table rows and columns that a foreach group covers, and answers two
 * kinds of question: whether a single cell position lies inside the group, and whether one group's
 * bounds fit inside or beside another's. Each instance check first treats the OUTSIDE_OF_TABLE
 * sentinel as unlimited, then picks a rule by group type: aqvd uses the column check that allows
 * horizontally merged cells, aqvc uses a plain rectangle, and any other type uses a row-only
 * check. The static methods apply the same split to parent and child bounds. All row and column
 * limits are inclusive.
 */
using IKVM.Attributes;
using java.lang;
using System;
using System.Runtime.CompilerServices;
using net.obteren.document.element.table;
using net.obteren.tags;

namespace net.obteren.report.data.expansion
{
	public class ForEachGroupBounds : java.lang.Object
	{
		/// <summary>
		/// Sentinel for endRow or endCol; when either equals it, every position and every child
		/// bounds count as inside.
		/// </summary>
		public static int OUTSIDE_OF_TABLE = -1;

		public int startRow;

		public int startCol;

		public int endRow;

		public int endCol;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 166, 104, 103, 103, 103, 104
		})]
		public ForEachGroupBounds(int startRow, int startCol, int endRow, int endCol)
		{
			this.startRow = startRow;
			this.startCol = startCol;
			this.endRow = endRow;
			this.endCol = endCol;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			54, 127, 7, 98
		})]
		private bool checkColumnExpandBounds(int rowInd, int colInd, ElementCell destCell)
		{
			// Rows must lie in startRow..endRow inclusive, and both column edges are checked with
			// the merged-cell allowances below.
			if (rowInd >= startRow && rowInd <= endRow && checkStartColBounds(colInd, destCell) && checkEndColBounds(colInd, destCell))
			{
				return true;
			}
			return false;
		}

		private bool checkBlockBounds(int rowInd, int colInd)
		{
			// Plain inclusive rectangle test; merged cells get no special treatment here.
			if (rowInd < startRow || colInd < startCol)
			{
				return false;
			}
			if (rowInd > endRow || colInd > endCol)
			{
				return false;
			}
			return true;
		}

		[LineNumberTable(new byte[]
		{
			160, 87, 114, 194, 119, 130
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool checkRowBounds(int rowInd, int colInd, ForEachGroup group)
		{
			// Columns play no part here except in the single case below.
			if (rowInd < startRow || rowInd > endRow)
			{
				return false;
			}
			// The cell at column 0 of the start row counts as inside only once the group is
			// non-null and reports it has started. For example, with startRow 2, (2,0) is outside
			// for an unstarted group while (2,1) is inside.
			if (rowInd == startRow && colInd == 0)
			{
				if (group == null || !group.isStarted())
				{
					return false;
				}
			}
			return true;
		}

		[LineNumberTable(218)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool checkRowBounds(int rowInd, int colInd)
		{
			// Passing a null group means the start-row, column-0 cell is always outside for this
			// overload.
			return checkRowBounds(rowInd, colInd, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 182, 122, 130, 103, 104, 141, 104,
			139
		})]
		public virtual bool isWithinBounds(ForEachGroup group, int rowInd, int colInd, ElementCell destCell)
		{
			// The sentinel test comes before group.getType(), so group must be non-null only when
			// the bounds are real.
			if (endRow == OUTSIDE_OF_TABLE || endCol == OUTSIDE_OF_TABLE)
			{
				return true;
			}
			ForEachGroupType type = group.getType();
			if ((object)type == (object)ForEachGroupType.aqvd)
			{
				return checkColumnExpandBounds(rowInd, colInd, destCell);
			}
			if ((object)type == (object)ForEachGroupType.aqvc)
			{
				return checkBlockBounds(rowInd, colInd);
			}
			return checkRowBounds(rowInd, colInd, group);
		}

		[LineNumberTable(new byte[]
		{
			12, 122, 130, 104, 141, 104, 139
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isWithinBounds(ForEachGroupType expansionType, int rowInd, int colInd, ElementCell destCell)
		{
			// Same dispatch as the group overload, but the row check gets no group, so the
			// start-row, column-0 cell is rejected.
			if (endRow == OUTSIDE_OF_TABLE || endCol == OUTSIDE_OF_TABLE)
			{
				return true;
			}
			if ((object)expansionType == (object)ForEachGroupType.aqvd)
			{
				return checkColumnExpandBounds(rowInd, colInd, destCell);
			}
			if ((object)expansionType == (object)ForEachGroupType.aqvc)
			{
				return checkBlockBounds(rowInd, colInd);
			}
			return checkRowBounds(rowInd, colInd);
		}

		[LineNumberTable(new byte[]
		{
			67, 99, 109, 127, 2, 98
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool checkStartColBounds(int colInd, ElementCell destCell)
		{
			if (destCell == null)
			{
				// Without a cell there is no merge information, so the column is compared
				// directly.
				return colInd >= startCol;
			}
			// A merged cell that starts left of startCol still counts if its span reaches it. For
			// example, with startCol 3, a cell at column 1 merged over 2 gives 1+2=3, which is not
			// below 3, so it is inside.
			if (colInd < startCol && (!destCell.isHorzMerged() || colInd + destCell.getNumHorzMerge() < startCol))
			{
				return false;
			}
			return true;
		}

		[LineNumberTable(new byte[]
		{
			83, 99, 173, 127, 0, 98
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool checkEndColBounds(int colInd, ElementCell destCell)
		{
			if (destCell == null)
			{
				return colInd <= endCol;
			}
			// A column past endCol is still accepted when the cell is horizontally merged and its
			// own column index is at or before endCol. For example, with endCol 5, colInd 6 on a
			// merged cell indexed 4 passes.
			if (colInd > endCol && (!destCell.isHorzMerged() || destCell.getColumnIndex() > endCol))
			{
				return false;
			}
			return true;
		}

		[LineNumberTable(new byte[]
		{
			160, 115, 124, 162
		})]
		private static bool checkBlockBounds(ForEachGroupBounds parentBounds, ForEachGroupBounds childBounds)
		{
			// The child's end column is compared only when both groups end on the same row. For
			// example, with parent endRow 5 and endCol 4, a child ending at (5,6) fails but one
			// ending at (3,6) passes.
			if (childBounds.endRow == parentBounds.endRow && childBounds.endCol > parentBounds.endCol)
			{
				return false;
			}
			// The child may not start above or left of the parent, nor end below it; column
			// containment on earlier rows is not checked.
			if (childBounds.startRow < parentBounds.startRow || childBounds.startCol < parentBounds.startCol || childBounds.endRow > parentBounds.endRow)
			{
				return false;
			}
			return true;
		}

		[LineNumberTable(new byte[]
		{
			160, 130, 110, 130, 110, 130, 124, 130
		})]
		private static bool checkRowBounds(ForEachGroupBounds parentBounds, ForEachGroupBounds childBounds)
		{
			// Same as the block rule but without the start column test, because row groups are
			// bounded by rows.
			if (childBounds.startRow < parentBounds.startRow)
			{
				return false;
			}
			if (childBounds.endRow > parentBounds.endRow)
			{
				return false;
			}
			if (childBounds.endRow == parentBounds.endRow && childBounds.endCol > parentBounds.endCol)
			{
				return false;
			}
			return true;
		}

		[LineNumberTable(263)]
		public virtual bool isAdjacentTo(ForEachGroupBounds adjBound)
		{
			// Same row span with both start and end columns different. For example, (2,0)-(4,1)
			// and (2,3)-(4,5) are adjacent, while two bounds sharing a start column are not.
			if (startRow == adjBound.startRow && endRow == adjBound.endRow && startCol != adjBound.startCol && endCol != adjBound.endCol)
			{
				return true;
			}
			return false;
		}

		[LineNumberTable(82)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isWithinBounds(ForEachGroup group, int rowInd, int colInd)
		{
			return isWithinBounds(group, rowInd, colInd, null);
		}

		[LineNumberTable(93)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isWithinBounds(ForEachGroupType expansionType, int rowInd, int colInd)
		{
			return isWithinBounds(expansionType, rowInd, colInd, null);
		}

		[LineNumberTable(new byte[]
		{
			101, 122, 130, 112, 138
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isWithinBounds(ForEachGroupType childExpansionType, ForEachGroupBounds parentBounds, ForEachGroupBounds childBounds)
		{
			// Only the parent's bounds are tested against the sentinel; a child with sentinel
			// bounds goes on to the normal checks.
			if (parentBounds.endRow == OUTSIDE_OF_TABLE || parentBounds.endCol == OUTSIDE_OF_TABLE)
			{
				return true;
			}
			// aqvd and aqvc children both use the block rule, and every other child type uses the
			// row rule.
			if ((object)childExpansionType == (object)ForEachGroupType.aqvd || (object)childExpansionType == (object)ForEachGroupType.aqvc)
			{
				return checkBlockBounds(parentBounds, childBounds);
			}
			return checkRowBounds(parentBounds, childBounds);
		}

		[LineNumberTable(new byte[]
		{
			119, 105, 162, 112, 130
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isValidNesting(ForEachGroupType parentExpansionType, ForEachGroupBounds parentBounds, ForEachGroupBounds childBounds)
		{
			// Adjacent bounds are always accepted, whatever the parent type; childBounds is used
			// only for this test.
			if (parentBounds.isAdjacentTo(childBounds))
			{
				return true;
			}
			// Otherwise an aqvd or aqvc parent rejects the nesting, and any other parent type
			// accepts it.
			if ((object)parentExpansionType == (object)ForEachGroupType.aqvd || (object)parentExpansionType == (object)ForEachGroupType.aqvc)
			{
				return false;
			}
			return true;
		}
	}
}
