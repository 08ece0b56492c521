/*
 * Checks where an if-block sits relative to the foreach groups of the current table expansion.
 * When an if tag is met, createLogicPlacmentsForTag classifies its cell position against each
 * group's initial expansion bounds and stores one LogicPlacement per group in a map keyed by the
 * tag. When the matching end-if tag is met, checkInvalidIfBlockPlacmentRelativeToExpansions
 * replays each stored placement through a type-specific check that throws TagException if the
 * end-if position would cut through the group, and then drops the tag's entry. The first call must
 * happen for the start tag before the second, or the check does nothing.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;
using net.obteren.document.element.table;
using net.obteren.report.data.expansion;
using net.obteren.tags;

namespace net.obteren.report.data.logic
{
	public class LogicHandlerTemp : java.lang.Object
	{
		/// <summary>
		/// Supplies the current table foreach expansion handler; when there is none, no placements
		/// are recorded.
		/// </summary>
		private Context ctx;

		[Signature("Ljava/util/Map<Lnet/obteren/tags/IfTag;Ljava/util/List<Lnet/obteren/report/data/logic/LogicPlacement;>;>;")]
		private Map ifTagPlacementMap;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 178, 104, 103, 107
		})]
		public LogicHandlerTemp(Context ctx)
		{
			this.ctx = ctx;
			ifTagPlacementMap = new HashMap();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			22, 103, 170, 112, 130, 162, 112, 166,
			127, 9, 181, 127, 1, 198, 99, 147, 108, 168,
			104, 130
		})]
		[Throws(new string[]
		{
			"net.obteren.tags.TagException"
		})]
		private bool createLogicPlacement(IfTag t, ForEachGroup lowestGroup, int rowInd, int colInd)
		{
			// Initial expansion bounds, not the current ones, are used both here and in the end-if
			// check, so both compare against the same rectangle.
			ForEachGroupBounds lowestGroupBounds = lowestGroup.getInitialExpansionBounds();
			LogicTagExpansionPosition loc = new LogicTagExpansionPosition(lowestGroupBounds, rowInd, colInd);
			// A tag after the column range on the end row gets no placement, and scanning of
			// further groups continues.
			if (loc.onEndRow && loc.afterColRange)
			{
				return false;
			}
			LogicPlacementType type = null;
			// The conditions below run in order and a later match overwrites an earlier one, so
			// aqvw survives only when neither column-range case applies.
			if (lowestGroupBounds.isWithinBounds(ForEachGroupType.aqvd, rowInd, colInd))
			{
				type = LogicPlacementType.aqvw;
			}
			if ((loc.onStartRow || loc.inRowRange || loc.onEndRow || loc.beforeStartRow) && loc.beforeColRange)
			{
				// Before the column range, the start row gives aqvt and any other row in range, or
				// above it, gives aqvu.
				type = ((!loc.onStartRow) ? LogicPlacementType.aqvu : LogicPlacementType.aqvt);
			}
			if ((loc.onStartRow || loc.inRowRange || loc.onEndRow) && loc.afterColRange)
			{
				type = LogicPlacementType.aqvv;
			}
			if (type == null)
			{
				// Reached for positions matching none of the cases, such as a row below the group
				// with the column in range.
				throw new TagException(18, "Placment type could not be determined", (BaseTag)t);
			}
			LogicPlacement p = new LogicPlacement(t, lowestGroup, type, rowInd, colInd);
			addPlacmentToMap(t, p);
			// True tells the caller to stop scanning further groups.
			if (type == LogicPlacementType.aqvw)
			{
				return true;
			}
			return false;
		}

		[LineNumberTable(new byte[]
		{
			160, 127, 141, 115, 161, 110, 146, 120
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void addPlacmentToMap(IfTag t, LogicPlacement p)
		{
			// A nested placement with no earlier placement for the tag is stored as a single entry;
			// otherwise it is added beside the earlier placements.
			if (p.logicPlacementType == LogicPlacementType.aqvw && !ifTagPlacementMap.containsKey(t))
			{
				ifTagPlacementMap.put(t, Collections.singletonList(p));
				return;
			}
			if (!ifTagPlacementMap.containsKey(t))
			{
				ifTagPlacementMap.put(t, new ArrayList());
			}
			((List)ifTagPlacementMap.get(t)).add(p);
		}

		[LineNumberTable(new byte[]
		{
			93, 103, 103, 138, 159, 11, 107, 130,
			104, 130, 106, 130, 172
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.obteren.tags.TagException"
		})]
		private void checkIfPlacmentIsInvalid(LogicPlacement p, EndIfTag endTag, int rowInd, int colInd)
		{
			// Bounds come from the group the placement was made against, while the position is
			// that of the end-if tag.
			ForEachGroup lowestGroupInIf = p.parentGroup;
			ForEachGroupBounds lowestGroupBounds = lowestGroupInIf.getInitialExpansionBounds();
			LogicTagExpansionPosition loc = new LogicTagExpansionPosition(lowestGroupBounds, rowInd, colInd);
			// Type ordinals are mapped to case numbers by PlacementTypeSwitch; a type without a
			// mapping reads 0 and is not checked.
			switch (PlacementTypeSwitch.placementTypeCases[p.logicPlacementType.ordinal()])
			{
			case 1:
				checkNestedPlacementInvalid(lowestGroupBounds, rowInd, colInd, endTag);
				break;
			case 2:
				checkBeforePlacementInvalid(loc, endTag);
				break;
			case 3:
				checkBeforeColumnsPlacementInvalid(p, loc, endTag, rowInd);
				break;
			case 4:
				checkAfterPlacementInvalid(p, loc, endTag, rowInd);
				break;
			}
		}

		[LineNumberTable(new byte[]
		{
			122, 111, 148
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.obteren.tags.TagException"
		})]
		private void checkNestedPlacementInvalid(ForEachGroupBounds lowestGroupBounds, int rowInd, int colInd, EndIfTag endTag)
		{
			// For an aqvw placement, the end-if must fall inside the same bounds the if tag was
			// inside.
			if (!lowestGroupBounds.isWithinBounds(ForEachGroupType.aqvd, rowInd, colInd))
			{
				throw new TagException(18, "Invalid placement of end-if tag with column foreach group. If-group must be nested", (BaseTag)endTag);
			}
		}

		[LineNumberTable(new byte[]
		{
			160, 70, 112, 97, 112, 97, 104, 129
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.obteren.tags.TagException"
		})]
		private void checkBeforePlacementInvalid(LogicTagExpansionPosition loc, EndIfTag endTag)
		{
			// For an aqvt placement, the end-if is accepted before the columns on the start row,
			// after them on the end row, or anywhere below the end row.
			if (loc.onStartRow && loc.beforeColRange)
			{
				return;
			}
			if (loc.onEndRow && loc.afterColRange)
			{
				return;
			}
			if (!loc.afterEndRow)
			{
				throw new TagException(18, "Invalid placement of end-if tag with column foreach group. Column foreach group must be fully nested in if-block", (BaseTag)endTag);
			}
		}

		[LineNumberTable(new byte[]
		{
			160, 90, 114, 97, 122, 147
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.obteren.tags.TagException"
		})]
		private void checkBeforeColumnsPlacementInvalid(LogicPlacement p, LogicTagExpansionPosition loc, EndIfTag endTag, int rowInd)
		{
			// An end-if on the if tag's own row before the columns passes; a later row, or a
			// column in or after the range, throws. An earlier row before the columns passes
			// without error.
			if (rowInd == p.rowIndex && loc.beforeColRange)
			{
				return;
			}
			if (rowInd > p.rowIndex || loc.inColRange || loc.afterColRange)
			{
				throw new TagException(18, "Invalid placement of end-if tag with column foreach group. End-if must be placed before the column block.", (BaseTag)endTag);
			}
		}

		[LineNumberTable(new byte[]
		{
			160, 106, 106, 107, 129, 108, 129, 116,
			147, 100, 147
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.obteren.tags.TagException"
		})]
		private void checkAfterPlacementInvalid(LogicPlacement p, LogicTagExpansionPosition loc, EndIfTag endTag, int rowInd)
		{
			// Counts rows from the if tag to the end-if; the checks below accept 0 after the
			// columns or 1 before them. For example, if at row 4: end-if at row 5 before the
			// columns passes, at row 5 inside them throws, at row 6 throws.
			int rowDiff = rowInd - p.rowIndex;
			if (rowDiff == 0 && loc.afterColRange)
			{
				return;
			}
			if (rowDiff == 1 && loc.beforeColRange)
			{
				return;
			}
			if (rowDiff == 1 && (loc.inColRange || loc.afterColRange))
			{
				throw new TagException(18, "Invalid placement of end-if tag with column foreach group.If-block intersects the column block", (BaseTag)endTag);
			}
			// A row difference of 0 not after the columns, or a negative one, falls through
			// without error.
			if (rowDiff > 1)
			{
				throw new TagException(18, "Invalid placement of end-if tag with column foreach group.If-block intersects the column block", (BaseTag)endTag);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 188, 172, 99, 129, 119, 146, 103,
			127, 0, 109, 100, 97, 98
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.obteren.tags.TagException"
		})]
		public virtual void createLogicPlacmentsForTag(IfTag tag)
		{
			// Outside a table foreach expansion there are no groups to place against.
			TableForEachExpansionHandler handler = ctx.getCurrentTableForEachExpansionHandler();
			if (handler == null)
			{
				return;
			}
			// The tag's position is taken from its enclosing parent, cast to ElementCell for the
			// row index and column index.
			int rowInd = ((ElementCell)tag.getParentOfType(2)).getRow().getRowIndex();
			int colInd = ((ElementCell)tag.getParentOfType(2)).getColumnIndex();
			List columnForeachGroups = handler.getColumnForeachGroups();
			Iterator iter = columnForeachGroups.iterator();
			while (true)
			{
				if (iter.hasNext())
				{
					ForEachGroup group = (ForEachGroup)iter.next();
					// The loop moves on to the next group while placements are not aqvw, and stops
					// after the first aqvw one or when the groups run out.
					if (!createLogicPlacement(tag, group, rowInd, colInd))
					{
						continue;
					}
				}
				break;
			}
		}

		[LineNumberTable(new byte[]
		{
			69, 113, 129, 119, 146, 114, 124, 107,
			162, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.obteren.tags.TagException"
		})]
		public virtual void checkInvalidIfBlockPlacmentRelativeToExpansions(IfTag startTag, EndIfTag endTag)
		{
			// Tags with no recorded placements, or a null start tag, need no check.
			if (startTag == null || !ifTagPlacementMap.containsKey(startTag))
			{
				return;
			}
			int rowInd = ((ElementCell)endTag.getParentOfType(2)).getRow().getRowIndex();
			int colInd = ((ElementCell)endTag.getParentOfType(2)).getColumnIndex();
			List placements = (List)ifTagPlacementMap.get(startTag);
			Iterator iter = placements.iterator();
			while (iter.hasNext())
			{
				LogicPlacement lp = (LogicPlacement)iter.next();
				// The first invalid placement throws, which also leaves the tag's entry in the
				// map, because removal happens only after all checks pass.
				checkIfPlacmentIsInvalid(lp, endTag, rowInd, colInd);
			}
			// Removing the entry means a later end-if for the same tag finds nothing and is not
			// checked again.
			ifTagPlacementMap.remove(startTag);
		}

		internal class PlacementTypeSwitch : java.lang.Object
		{
			/// <summary>
			/// Indexed by LogicPlacementType ordinal; the value is the case number used in
			/// checkIfPlacmentIsInvalid's switch.
			/// </summary>
			internal static int[] placementTypeCases;

			static PlacementTypeSwitch()
			{
				// Slots not set below stay 0; a missing enum constant makes its assignment fail,
				// and the error is swallowed.
				placementTypeCases = new int[LogicPlacementType.values().Length];
				try
				{
					placementTypeCases[LogicPlacementType.aqvw.ordinal()] = 1;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					placementTypeCases[LogicPlacementType.aqvt.ordinal()] = 2;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					placementTypeCases[LogicPlacementType.aqvu.ordinal()] = 3;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					placementTypeCases[LogicPlacementType.aqvv.ordinal()] = 4;
				}
				catch (NoSuchFieldError)
				{
				}
			}
		}
	}
}
