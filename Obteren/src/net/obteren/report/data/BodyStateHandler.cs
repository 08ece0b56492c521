/*
 * Tracks where the destination body currently is inside tables (innermost table, row, cell,
 * column) by querying the Context's destination DocBody. It also realigns that body with a source
 * DocIterator. adjustDestBodyIterator unwinds the destination's open levels, then compares the
 * ancestor chains of the source position and of the last destination element. Matching destination
 * elements are re-entered and source elements are duplicated where the chains differ. The other
 * adjust methods move the source iterator forward to a stopping point and, for foreach groups, set
 * the destination row afterwards. Assertion checks depend on assertionsDisabled, which the static
 * constructor sets.
 */
namespace net.obteren.report.data
{
	/*
	 * Contains the state of the body as Handler and FEH iterate.
	 */
	internal class BodyState
	{
		public net.obteren.document.element.Element currentElement;

		public int rowOnInd;

		public int cellOnInd;
	}
}
namespace net.obteren.report.data
{
	/*
	 * This contains the various states of the DocBody as the BodyHandler and the Field Expansion Handler iterate
	 * across the source body.
	 * As an example, it contains the top element of the DocBody or the tables within it and the row index and cell index
	 * of those tables.
	 * This information changes quite a lot during the processing of the source body vs the destination body.
	 * It may be the case the "isInTable" is false, then becomes true, and then becomes false again etc.
	 */
	public class BodyStateHandler
	{
		/// <summary>
		/// Predicate that is true when the tested ForEachGroup does not Equal the captured group.
		/// and, negate and or fall back to the Predicate defaults.
		/// </summary>
		private sealed class NotSameGroupFilter : global::java.util.function.Predicate
		{
			private readonly net.obteren.report.data.expansion.ForEachGroup group;

			internal NotSameGroupFilter(net.obteren.report.data.expansion.ForEachGroup group)
			{
				this.group = group;
			}

			public bool test(object other)
			{
				return net.obteren.report.data.BodyStateHandler.isNotSameGroup(group, (net.obteren.report.data.expansion.ForEachGroup)other);
			}

			public global::java.util.function.Predicate @and(global::java.util.function.Predicate other)
			{
				return global::java.util.function.Predicate.__DefaultMethods.and(this, other);
			}

			public global::java.util.function.Predicate negate()
			{
				return global::java.util.function.Predicate.__DefaultMethods.negate(this);
			}

			public global::java.util.function.Predicate or(global::java.util.function.Predicate other)
			{
				return global::java.util.function.Predicate.__DefaultMethods.or(this, other);
			}
		}

		/// <summary>
		/// Key function that returns a group's initial expansion end column, so groups can be
		/// ordered by it.
		/// </summary>
		private sealed class InitialExpansionEndColKey : global::java.util.function.ToIntFunction
		{
			internal InitialExpansionEndColKey()
			{
			}

			public int applyAsInt(object group)
			{
				return net.obteren.report.data.expansion.ForEachGroup.getInitialExpansionBoundsEndCol((net.obteren.report.data.expansion.ForEachGroup)group);
			}
		}

		private net.obteren.report.data.Context ctx;

		/// <summary>
		/// When true, the assertion checks in adjustDestBodyIterator are skipped. It is set once,
		/// from the class's assertion status.
		/// </summary>
		internal static bool assertionsDisabled;

		public virtual int currentDestCellIndex()
		{
			// Converts the current table depth to an index and reads the cell index stored for
			// that innermost table level.
			return ctx.getDestBody().getCellInd(ctx.getDestBody().tableDepthToIndex(ctx.getDestBody().getTableDepth()));
		}

		public virtual net.obteren.document.element.table.ElementRow currentDestRow()
		{
			return currentDestTable().getRow(currentDestRowIndex());
		}

		public virtual net.obteren.document.element.table.ElementCell currentDestCell()
		{
			int cellIndex = currentDestCellIndex();
			net.obteren.document.element.table.ElementRow row = currentDestTable().getRow(currentDestRowIndex());
			// Returns null instead of indexing when no cell is selected (negative index) or the
			// row has no cells.
			if (cellIndex < 0 || row.getNumCells() <= 0)
			{
				return null;
			}
			return row.getCell(cellIndex);
		}

		public virtual net.obteren.document.element.table.ElementTable currentDestTable()
		{
			return ctx.getDestBody().getInnermostTable();
		}

		public virtual int currentDestRowIndex()
		{
			return ctx.getDestBody().getRowInd(ctx.getDestBody().tableDepthToIndex(ctx.getDestBody().getTableDepth()));
		}

		/// <summary>
		/// Collects the ancestors of elem, excluding elem itself. Because push adds at the front,
		/// peek and pop return the outermost ancestor first: for a char inside a paragraph inside a
		/// document, the deque is [document, paragraph]. A null or parentless element gives an
		/// empty deque.
		/// </summary>
		private global::java.util.Deque makeChainOfParents(net.obteren.document.element.Element elem)
		{
			global::java.util.ArrayDeque parents = new global::java.util.ArrayDeque();
			if (elem == null)
			{
				return parents;
			}
			elem = elem.getParent();
			while (true)
			{
				if (elem == null)
				{
					break;
				}
				parents.push(elem);
				elem = elem.getParent();
			}
			return parents;
		}

		public virtual bool isDestInTable()
		{
			return ctx.getDestBody().isInsideTable();
		}

		public virtual int currentDestColumnIndex()
		{
			// Returns -1 for the same cases where currentDestCell returns null.
			if (currentDestCellIndex() < 0 || currentDestRow().getNumCells() <= 0)
			{
				return -1;
			}
			return currentDestCell().getColumnIndex();
		}

		private bool isElementOfType(int type, net.obteren.document.element.Element elem)
		{
			return elem != null && elem.getType() == type;
		}

		public virtual net.obteren.document.element.ElementChar findCharToLeft(net.obteren.document.element.Element elem)
		{
			// For a paragraph end, the paragraph's last child is returned when it is a char;
			// otherwise the leftward search starts from that child. A content control end starts
			// from the control's last child instead.
			if (elem.getType() == net.obteren.document.element.Element.TYPE_PARA_END)
			{
				net.obteren.document.element.ElementPara para = ((net.obteren.document.element.ElementParaEnd)elem).getPara();
				elem = para.getElementBody().getLast();
				if (elem is net.obteren.document.element.ElementChar)
				{
					return (net.obteren.document.element.ElementChar)elem;
				}
			}
			else if (elem.getType() == net.obteren.document.element.Element.TYPE_CONTENT_CONTROL_END)
			{
				elem = ((net.obteren.document.element.content_control.ElementContentControlEnd)elem).getControl().getElementBody().getLast();
			}
			elem = findElementToLeft(net.obteren.document.element.Element.TYPE_CHAR, elem);
			return (elem != null) ? ((net.obteren.document.element.ElementChar)elem) : null;
		}

		/// <summary>
		/// Follows getPrev siblings only, starting before elem, so elem itself is never tested.
		/// Returns null if no sibling has the type.
		/// </summary>
		private net.obteren.document.element.Element findElementToLeft(int type, net.obteren.document.element.Element elem)
		{
			elem = elem.getPrev();
			while (true)
			{
				if (elem == null || isElementOfType(type, elem))
				{
					break;
				}
				elem = elem.getPrev();
			}
			return elem;
		}

		private static bool isNotSameGroup(net.obteren.report.data.expansion.ForEachGroup group, net.obteren.report.data.expansion.ForEachGroup other)
		{
			return !group.Equals(other);
		}

		public BodyStateHandler(net.obteren.report.data.Context ctx)
		{
			this.ctx = ctx;
		}

		public virtual net.obteren.document.element.Element currentDestElementIn()
		{
			net.obteren.document.DocBody destBody = ctx.getDestBody();
			return destBody.getLast(destBody.getDepth() - 2);
		}

		public virtual void popDestOffToTable()
		{
			// Pops levels until the body's current level is a table, leaving the destination
			// positioned at that table.
			net.obteren.document.DocBody destBody = ctx.getDestBody();
			while (true)
			{
				if (destBody.isTable())
				{
					break;
				}
				destBody.pop();
			}
		}

		public virtual void adjustDestBodyIterator(net.obteren.document.DocIterator startIterator, bool currentlyInPara)
		{
			net.obteren.document.DocBody destBody = ctx.getDestBody();
			net.obteren.document.element.Element srcElem = startIterator.peek();
			// For a pseudo end element, the ancestor chain is taken from the last element of the
			// iterator's current element body instead.
			if (srcElem is net.obteren.document.element.ElementPsuedoEnd)
			{
				srcElem = startIterator.getElemBody().getElementBody().getLast();
			}
			net.obteren.document.element.Element destElem = destBody.getLast();
			global::java.util.Deque srcParents = makeChainOfParents(srcElem);
			global::java.util.Deque destParents = makeChainOfParents(destElem);

			net.obteren.report.data.expansion.ForEachGroup columnGroup = null;
			// Column expansion data is looked up only inside a table with a foreach expansion
			// handler. A column index of -1 is clamped to 0.
			if (isDestInTable() && ctx.getCurrentTableForEachExpansionHandler() != null)
			{
				int rowIndex = currentDestRowIndex();
				int columnIndex = global::java.lang.Math.max(currentDestColumnIndex(), 0);
				columnGroup = ctx.currentColumnExpansion(rowIndex, columnIndex, null);
			}
			bool inColumnExpansion = isDestInTable() && columnGroup != null;
			bool columnExpansionEmpty = inColumnExpansion && columnGroup.isCompletelyEmpty();

			int savedCellInd = -1;
			int savedRowInd = -1;
			// Unwinds to depth 1 or to the outermost import tag. In a column expansion, the row
			// and cell index of the last table level popped (the outermost one) are kept so that
			// table can be re-entered at the same position below.
			while (true)
			{
				if (destBody.getDepth() <= 1 || destBody.isOutermostImportTag())
				{
					break;
				}
				if (inColumnExpansion && destBody.getTable() != null)
				{
					savedCellInd = destBody.getCellInd();
					savedRowInd = destBody.getRowInd();
				}
				destBody.pop();
			}
			bool atOutermostImport = destBody.isOutermostImportTag();
			int depthOffset = 0;

			// When the source chain starts at a Document and the destination chain does not, the
			// source root is dropped. Destination ancestors are then discarded until their type
			// matches the next source ancestor. depthOffset counts the import tag level left open
			// on the destination for the final depth check.
			if (!destParents.isEmpty() && !srcParents.isEmpty() && !(destParents.peek() is net.obteren.document.Document) && srcParents.peek() is net.obteren.document.Document)
			{
				srcParents.pop();
				while (true)
				{
					if (destParents.isEmpty() || srcParents.isEmpty() || ((net.obteren.document.element.Element)destParents.peek()).getType() == ((net.obteren.document.element.Element)srcParents.peek()).getType())
					{
						break;
					}
					destParents.pop();
				}
				depthOffset = atOutermostImport ? 1 : 0;
			}

			// Pairs ancestors outermost first. When one chain runs out, its last popped element
			// stays in place for the remaining pairs.
			while (true)
			{
				if (srcParents.size() <= 0 && destParents.size() <= 0)
				{
					break;
				}
				if (srcParents.size() > 0)
				{
					srcElem = (net.obteren.document.element.Element)srcParents.pop();
				}
				if (destParents.size() > 0)
				{
					destElem = (net.obteren.document.element.Element)destParents.pop();
				}

				// With no destination element, the source ancestor is duplicated and added unless
				// it is type 0. A type 6 element also gets the nearest char to the left of the
				// iterator's position.
				if (destElem == null)
				{
					if (!isElementOfType(0, srcElem))
					{
						destElem = net.obteren.document.element.Element.dup(srcElem);
						destBody.add(destElem);
					}
					if (isElementOfType(6, destElem))
					{
						net.obteren.document.element.ElementChar leftChar = findCharToLeft(startIterator.peek());
						if (!assertionsDisabled && leftChar == null)
						{
							throw new global::java.lang.AssertionError();
						}
						destBody.add(leftChar);
					}
				}
				else if (srcElem.getType() == destElem.getType())
				{
					// Matching types: a type 15 element becomes the current table again, with the
					// saved row and cell restored in a column expansion. Any other type except 0
					// is pushed as an open level.
					if (isElementOfType(15, destElem))
					{
						destBody.setTable((net.obteren.document.element.table.ElementTable)destElem);
						if (inColumnExpansion)
						{
							destBody.setRowEnd(savedRowInd, savedCellInd);
						}
					}
					else if (!isElementOfType(0, destElem))
					{
						destBody.push(destElem);
					}
				}
				else
				{
					net.obteren.document.element.Element prevElem = destElem.getPrev();
					// Source type 15 against an empty type 6 destination that follows a type 15
					// element: siblings are walked back while they are type 15 until the source
					// element is reached. If every one qualified, the empty element is removed,
					// the element before it is pushed, and the loop goes on to the next pair.
					if (isElementOfType(15, srcElem) && isElementOfType(6, destElem) && ((net.obteren.document.element.ElementPara)destElem).isEmpty() && isElementOfType(15, prevElem) && !((net.obteren.document.element.table.ElementTable)srcElem).needsFix)
					{
						bool onlyTablesBefore = true;
						while (true)
						{
							if (!onlyTablesBefore || prevElem.Equals(srcElem))
							{
								break;
							}
							prevElem = prevElem.getPrev();
							onlyTablesBefore = isElementOfType(15, prevElem);
						}
						if (onlyTablesBefore)
						{
							destElem = destElem.getPrev();
							destBody.removeLast();
							destBody.push(destElem);
							continue;
						}
					}
					if (srcElem is net.obteren.document.element.table.ElementTable)
					{
						((net.obteren.document.element.table.ElementTable)srcElem).needsFix = false;
					}
					// When the column expansion is completely empty, rows are not duplicated.
					if (srcElem is net.obteren.document.element.table.ElementRow && columnExpansionEmpty)
					{
						continue;
					}
					destElem = net.obteren.document.element.Element.dup(srcElem);
					if (destElem is net.obteren.document.element.table.ElementTable)
					{
						((net.obteren.document.element.table.ElementTable)destElem).setCreatedFromAdjustment(true);
					}
					// Outside a paragraph, the iterator only advances to the next cell end. Inside
					// one, the context handles the duplicate together with the iterator.
					if (!currentlyInPara)
					{
						while (true)
						{
							if (startIterator.peek() is net.obteren.document.element.table.ElementCellEnd)
							{
								break;
							}
							startIterator.next();
						}
					}
					else
					{
						ctx.handle(destElem, startIterator);
					}
					// Stops once the source chain is used up, even if destination ancestors
					// remain.
					if (srcParents.size() == 0)
					{
						break;
					}
				}
			}

			// An iterator outside a paragraph sits one level deeper than the destination, which
			// this offset allows for in the check below.
			int paraOffset = currentlyInPara ? 0 : 1;
			if (!assertionsDisabled && startIterator.getDepth() - paraOffset != destBody.getDepth() - depthOffset)
			{
				throw new global::java.lang.AssertionError();
			}
		}

		public virtual void adjustDestBodyIteratorToRowEnd(net.obteren.document.DocIterator si)
		{
			while (true)
			{
				// Stops on the row end without consuming it, or at the end of input.
				if (!si.hasNext() || si.peek() is net.obteren.document.element.table.ElementRowEnd)
				{
					break;
				}
				si.next();
			}
		}

		public virtual void adjustDestBodyIteratorToLastParaEndInCell(net.obteren.document.DocIterator si)
		{
			while (true)
			{
				if (!si.hasNext())
				{
					break;
				}
				// Stops at the end marker of a paragraph with no following sibling, which is the
				// last paragraph of its container.
				if (si.peek() is net.obteren.document.element.ElementParaEnd && ((net.obteren.document.element.ElementParaEnd)si.peek()).getPara().getNext() == null)
				{
					break;
				}
				si.next();
			}
		}

		public virtual void adjustDestBodyIteratorToEndIf(net.obteren.document.DocIterator si)
		{
			// Counts nested IfTags so that only the matching EndIfTag stops the scan. For If,
			// EndIf, EndIf the count goes 1, then 0, and the scan stops at the second EndIf.
			int nestedIfs = 0;
			while (true)
			{
				if (!si.hasNext() || (si.peek() is net.obteren.tags.EndIfTag && nestedIfs <= 0))
				{
					break;
				}
				if (si.peek() is net.obteren.tags.IfTag)
				{
					nestedIfs++;
				}
				if (si.peek() is net.obteren.tags.EndIfTag)
				{
					nestedIfs += -1;
				}
				si.next();
			}
		}

		public virtual void adjustDestBodyIteratorToForeachGroupEnd(net.obteren.document.DocIterator si, net.obteren.report.data.expansion.ForEachGroup group)
		{
			while (true)
			{
				if (!si.hasNext())
				{
					break;
				}
				net.obteren.document.element.Element elem = si.peek();
				if (elem is net.obteren.document.element.table.ElementCell)
				{
					net.obteren.document.element.table.ElementCell cell = (net.obteren.document.element.table.ElementCell)elem;
					// Stops when the iterator reaches the element that getParentOfType(2) gives
					// for the group's end-foreach tag, compared here against cells.
					if (group.getEndForEachTag().getParentOfType(2) == cell)
					{
						break;
					}
				}
				si.next();
			}
			// After the scan, the destination moves to the group's current iteration end row with
			// cell index -1.
			ctx.getDestBody().setTrueRowCell(group.getCurrentIterationBounds().endRow, -1);
		}

		public virtual void adjustDestBodyIteratorToLastCellInNextRow(net.obteren.document.DocIterator si, net.obteren.report.data.expansion.ForEachGroup group, net.obteren.document.element.table.ElementCell destCell)
		{
			net.obteren.document.element.table.ElementCell forEachCell = (net.obteren.document.element.table.ElementCell)group.getForEachTag().getParentOfType(2);
			int forEachColumn = forEachCell.getColumnIndex();
			// Among the foreach groups left-adjacent in the destination cell's row from the
			// group's current start column, other than the group itself, picks the one whose
			// initial expansion ends furthest right. It is null if there are none.
			net.obteren.report.data.expansion.ForEachGroup leftGroup = global::System.Linq.Enumerable.FirstOrDefault(global::System.Linq.Enumerable.OrderByDescending(global::System.Linq.Enumerable.Where(ctx.getCurrentTableForEachExpansionHandler().findLeftAdjacentColumnForeachGroups(destCell.getRow().getRowIndex(), group.getCurrentIterationBounds().startCol, false), other => isNotSameGroup(group, other)), other => net.obteren.report.data.expansion.ForEachGroup.getInitialExpansionBoundsEndCol(other)));
			bool inNextRow = false;
			while (true)
			{
				if (!si.hasNext())
				{
					break;
				}
				if (si.peek() is net.obteren.document.element.table.ElementCell)
				{
					net.obteren.document.element.table.ElementCell cell = (net.obteren.document.element.table.ElementCell)si.peek();
					// Includes horizontal merges: a cell at column 2 merged across 3 columns ends
					// at column 4.
					int lastColumn = cell.getColumnIndex() + cell.getNumHorzMerge() - 1;
					if (inNextRow && lastColumn >= forEachColumn)
					{
						break;
					}
					// With a left group present, the scan also stops in the next row at one of
					// three cells. If the group has no iterations, it is a cell strictly between
					// the left group's initial end column and this group's initial start column.
					// If the group has iterations, it is a cell at or past the start column. In
					// either case, it is a cell that spans across that start column.
					if (inNextRow && leftGroup != null)
					{
						if (group.getNumIterations() == 0 && cell.getColumnIndex() > leftGroup.getInitialExpansionBounds().endCol && cell.getColumnIndex() < group.getInitialExpansionBounds().startCol)
						{
							break;
						}
						if (group.getNumIterations() > 0 && cell.getColumnIndex() >= group.getInitialExpansionBounds().startCol)
						{
							break;
						}
						if (cell.getColumnIndex() < group.getInitialExpansionBounds().startCol && cell.getEndColumnIndex() >= group.getInitialExpansionBounds().startCol)
						{
							break;
						}
					}
				}
				// The first row element reached marks entry into the next row, and only then can a
				// cell stop the scan.
				if (si.peek() is net.obteren.document.element.table.ElementRow && !inNextRow)
				{
					inNextRow = true;
				}
				else if (si.peek() is net.obteren.document.element.table.ElementRow && inNextRow)
				{
					global::java.lang.System.@out.println("ERROR");
				}
				si.next();
			}
			// The destination moves down one row from its current row index, with no cell
			// selected.
			ctx.getDestBody().setTrueRowCell(ctx.getDestBody().getRowInd() + 1, -1);
		}

		public virtual bool isRowInDestTable(int rowIndex)
		{
			// True only for an index inside the bounds of the innermost destination table.
			return rowIndex >= 0 && rowIndex < this.currentDestTable().getNumRows();
		}

		static BodyStateHandler()
		{
			// Reads the class's assertion status once, when the type is initialized.
			assertionsDisabled = !global::ikvm.@internal.ClassLiteral<BodyStateHandler>.Value.desiredAssertionStatus();
		}
	}
}
