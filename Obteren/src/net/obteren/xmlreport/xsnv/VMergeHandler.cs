/*
 * Tracks vertically merged table cells while source cells are copied into destination tables. A
 * stack of maps, each keyed by source cell reference id and holding the destination cell that
 * starts a merge, models nested scopes: push copies the enclosing scope's entries, pushEmptyMap
 * starts clean, and the pop methods close a scope. handle links each destination cell to its merge
 * start, found through the current map, the saved vMergeLastMap, or a scan of rows above, and
 * updates merge counts and last-merged flags. vMergeLast lets push and popPreserveLastCell drop or
 * carry the most recent start across scope boundaries.
 */
using java.lang;
using java.util;
using net.obteren.document;
using net.obteren.document.element.table;

namespace net.obteren.xmlreport.xsnv
{
	public class VMergeHandler : Object
	{
		//Deque<Map<Integer, ElementCell>>
		private readonly Deque vMergeStack;
		
		/// <summary>
		/// Reference id of the source cell that handle last registered as a merge start; 0 until
		/// the first registration.
		/// </summary>
		private int vMergeLast;
		
		//Map<Integer, ElementCell>
		private Map vMergeLastMap;
		
		/// <summary>
		/// Set once in the static constructor; when true, the isFirstVertMerged checks in push and
		/// pushToCurrentMap are skipped.
		/// </summary>
		internal static bool assertionsDisabled;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,169,232,69
		})]
		public VMergeHandler()
		{
			// peek yields null on an empty deque, which handle relies on to fall back to
			// vMergeLastMap.
			vMergeStack = new ArrayDeque();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			25,114
		})]
		public virtual void pushEmptyMap()
		{
			// Unlike push, the new scope inherits no merge starts from the enclosing one.
			vMergeStack.push(new HashMap());
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			34,113,112,122,103,103,147
		})]
		public virtual void pushToCurrentMap(ElementCell srcCell, ElementCell dstCell)
		{
			// Adds to the open scope without creating one, so a map must already be on the stack;
			// a destination cell that is itself a merge child is not registered.
			Map map = (Map)vMergeStack.peek();
			if (srcCell.isVertMerged() && !dstCell.isChildVertMerged())
			{
				if (!VMergeHandler.assertionsDisabled && !srcCell.isFirstVertMerged())
				{
					throw new AssertionError();
				}
				dstCell.setNumVertMerged(1);
				dstCell.setLastVertMerged(true);
				map.put(Integer.valueOf(srcCell.getReferenceId()), dstCell);
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,130,98,102,113,227,69,107,
			146,167,107,122,103,103,147,110
		})]
		public virtual void push(ElementCell srcCell, ElementCell dstCell, bool pushFlag)
		{
			// With pushFlag and a merged source, the vMergeLast entry is removed from the
			// enclosing map itself, not only from the copy, before the copy is made.
			HashMap hashMap = new HashMap();
			Map map = (Map)vMergeStack.peek();
			if (map != null)
			{
				if (pushFlag && srcCell.isVertMerged())
				{
					map.remove(Integer.valueOf(vMergeLast));
				}
				hashMap.putAll(map);
			}
			if (pushFlag && srcCell.isVertMerged())
			{
				if (!VMergeHandler.assertionsDisabled && !srcCell.isFirstVertMerged())
				{
					throw new AssertionError();
				}
				dstCell.setNumVertMerged(1);
				dstCell.setLastVertMerged(true);
				hashMap.put(Integer.valueOf(srcCell.getReferenceId()), dstCell);
			}
			vMergeStack.push(hashMap);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			57,118
		})]
		public virtual void setColumnExpandVmergeLast()
		{
			// Saves the open scope by reference, so later puts into that map stay visible through
			// vMergeLastMap after it is popped.
			vMergeLastMap = (Map)vMergeStack.peek();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			48,113,151,99,159,3
		})]
		public virtual void popPreserveLastCell()
		{
			// Carries the popped scope's entry for vMergeLast into the enclosing scope so that
			// merge can continue after the scope closes; a map must remain beneath.
			Map map = (Map)vMergeStack.pop();
			ElementCell elementCell = (ElementCell)map.get(Integer.valueOf(vMergeLast));
			if (elementCell != null)
			{
				((Map)vMergeStack.peek()).put(Integer.valueOf(vMergeLast), elementCell);
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			44,108
		})]
		public virtual void pop()
		{
			vMergeStack.pop();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,114,99,127,7,99,129,99,
			129,123,231,71,115,145,119,104,
			99,104,129,188,107,191,2,99,109,99,
			248,69,105,110,103,103,103,167,
			104,113,108,107,107,170
		})]
		public virtual void handle(ElementCell srcCell, ElementCell cell, ElementTable destTable, int destRow, int destCellIndex, bool isRowOrder)
		{
			// With no open scope, the map saved by setColumnExpandVmergeLast stands in.
			Map map = ((vMergeStack.peek() == null) ? vMergeLastMap : ((Map)vMergeStack.peek()));
			if (map == null)
			{
				return;
			}
			if (srcCell == null)
			{
				return;
			}
			// A first-merged cell whose source id is not yet mapped becomes a new merge start with
			// count 1.
			if (cell.isFirstVertMerged() && !map.containsKey(Integer.valueOf(srcCell.getReferenceId())))
			{
				cell.setNumVertMerged(1);
				map.put(Integer.valueOf(srcCell.getReferenceId()), cell);
				vMergeLast = srcCell.getReferenceId();
			}
			else
			{
				// foundOwn is 1 when the source id itself is mapped; otherwise the merge parent's
				// id is looked up instead.
				ElementCell elementCell = (ElementCell)map.get(Integer.valueOf(srcCell.getReferenceId()));
				int foundOwn = ((elementCell != null) ? 1 : 0);
				if (foundOwn == 0)
				{
					if (srcCell.getVertMergeParent() == null)
					{
						return;
					}
					elementCell = (ElementCell)map.get(Integer.valueOf(srcCell.getVertMergeParent().getReferenceId()));
				}
				if (elementCell == null && vMergeLastMap != null)
				{
					elementCell = (ElementCell)vMergeLastMap.get(Integer.valueOf(srcCell.getVertMergeParent().getReferenceId()));
				}
				if (elementCell == null)
				{
					// A start found by scanning is cached under the parent's id, so later cells of
					// the same merge hit the map directly.
					elementCell = findVertMergeParent(srcCell, destTable, destRow, destCellIndex);
					if (elementCell != null)
					{
						map.put(Integer.valueOf(srcCell.getVertMergeParent().getReferenceId()), elementCell);
					}
				}
				// Example: a start with count 1 linked by two continuation cells ends with count 3
				// and is no longer last, while each continuation gets count 0 and is marked last.
				if (elementCell != null && (isRowOrder || foundOwn == 0))
				{
					elementCell.setNumVertMerged(elementCell.getNumVertMerged() + 1);
					elementCell.setLastVertMerged(false);
					cell.setVertMergeParent(elementCell);
					cell.setLastVertMerged(true);
					cell.setNumVertMerged(0);
				}
				// Whenever a start is known, the cell above in the same column is marked not last,
				// so only the lowest merged cell stays last.
				if (destRow > 0 && elementCell != null)
				{
					int column = destTable.getRow(destRow).getColumn(destCellIndex);
					ElementRow row = destTable.getRow(destRow - 1);
					int index = row.getIndex(column);
					if (index >= 0 && index < row.getNumCells())
					{
						ElementCell aboveCell = row.getCell(index);
						if (aboveCell != null)
						{
							aboveCell.setLastVertMerged(false);
						}
					}
				}
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			121,103,99,130,103,143,107,105,
			106,115,133,107,118,109,130,108,
			130,111,227,49,233,82
		})]
		private ElementCell findVertMergeParent(ElementCell cell, ElementTable destTable, int destRow, int destCellIndex)
		{
			// Walks upward from the row above in the same column, resolving merge children to
			// their parents, and returns the first first-merged cell whose source cell equals the
			// parent's source cell; with no source cell on the parent, nothing matches.
			ElementCell vertMergeParent = cell.getVertMergeParent();
			if (vertMergeParent == null)
			{
				return null;
			}
			PointInt sourceCell = vertMergeParent.getSourceCell();
			int column = destTable.getRow(destRow).getColumn(destCellIndex);
			for (int rowIndex = destRow - 1; rowIndex >= 0; rowIndex--)
			{
				ElementRow row = destTable.getRow(rowIndex);
				int index = row.getIndex(column);
				if (index < 0)
				{
					continue;
				}
				if (index >= row.getNumCells())
				{
					continue;
				}
				ElementCell rowCell = row.getCell(index);
				ElementCell elementCell = ((!rowCell.isChildVertMerged()) ? rowCell : rowCell.getVertMergeParent());
				if (elementCell == null)
				{
					continue;
				}
				if (!elementCell.isFirstVertMerged())
				{
					continue;
				}
				if (sourceCell != null)
				{
					if (elementCell.getSourceCell() == null)
					{
						continue;
					}
					if (sourceCell.equals(elementCell.getSourceCell()))
					{
						return elementCell;
					}
				}
			}
			return null;
		}
		
		[global::IKVM.Attributes.LineNumberTable(27)]
		static VMergeHandler()
		{
			VMergeHandler.assertionsDisabled = !ikvm.@internal.ClassLiteral<VMergeHandler>.Value.desiredAssertionStatus();
		}
	}
}
