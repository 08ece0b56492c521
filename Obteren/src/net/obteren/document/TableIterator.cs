/*
 * Walks document elements in order as a ListIterator over a whole list, a slice of one, an element
 * body that ends with a closing marker, or a whole table flattened into rows, cells, cell contents
 * and end markers. next() is a state machine: it drains the current list iterator, then emits one
 * end marker guarded by sentEnd, then, for tables, moves to the next cell, the row end or the next
 * row. hasNext() and peek() test the same conditions in the same order without moving. bodyMode
 * records what the last next() returned, so callers can tell starts, content and ends apart.
 * savePosition, snapshot and setIndex let callers rewind or fork a walk within the current body.
 */
namespace net.obteren.document
{
	using System;
	using IKVM.Attributes;
	using ikvm.@internal;
	[Implements(new string[] {"java.util.ListIterator"})]
	[Signature("Ljava/lang/Object;Ljava/util/ListIterator<Lnet/obteren/document/element/Element;>;"
		)]
	public partial class TableIterator : global::java.lang.Object, global::java.util.ListIterator, global::java.util.Iterator
	{
		// Section index stored by setSectInd; it starts as MODE_MAIN_BODY (-1) and the walk itself
		// never reads it.
		public virtual int getSectInd()
		{
			return sectInd;
		}

		// Row being walked in table mode; -1 before the first row, then advanced by next() up to
		// getNumRows() - 1.
		private int rowInd;

		// Cell within the current row; -1 right after a row is returned, so the next call moves to
		// cell 0.
		private int cellInd;

		// Iterator over the current body; null for a table iterator until its first cell is
		// entered, then replaced for each cell.
		[Signature("Ljava/util/ListIterator<Lnet/obteren/document/element/Element;>;")]
		private global::java.util.ListIterator li;

		// List that li walks; for tables, the body of the current cell.
		private net.obteren.document.ListBody body;

		// The table being walked; null when the iterator walks a plain body.
		private net.obteren.document.element.table.ElementTable table;

		// Index saved by savePosition, or -2 when there was no list iterator to save.
		private int saveNextIndex;

		// Number of next() calls still allowed; int.MaxValue means unlimited, and hasNext() turns
		// false once it reaches zero.
		private int numElements;

		// Opaque value held for callers through setObject and getObject.
		private object handle;

		private int sectInd;

		// Element whose body is walked; when set, its createElementEnd() supplies the closing
		// marker.
		private net.obteren.document.IElementBody elemBody;

		private net.obteren.document.TableIterator.BODY_MODE bodyMode;

		// Set once the end marker for the current body has been returned, so it is emitted only
		// once per body; cleared on entering a new cell, in setIndex and in hackResetIterator.
		private bool sentEnd;

		// Values for elemMode, which records the last structural step the walk took.
		private const int IN_BODY = 0;

		private const int CELL_END = 1;

		private const int ROW_END = 2;

		private const int FIELD_END = 4;

		// Holds IN_BODY, CELL_END, ROW_END or FIELD_END; CELL_END is what lets next() emit the row
		// end after a row's last cell.
		private int elemMode;

		// Section mode set by callers from the MODE_ constants below; it is only stored and
		// returned here.
		private int sectMode;

		// Values for sectInd and sectMode; MODE_MAIN_BODY is the starting value of both.
		public const int MODE_MAIN_BODY = -1;

		public const int MODE_HEADER_START = 0;

		public const int MODE_HEADER_BODY = 1;

		public const int MODE_HEADER_END = 2;

		public const int MODE_FOOTNOTES_START = 3;

		public const int MODE_FOOTNOTES_FOOTNOTE_START = 4;

		public const int MODE_FOOTNOTES_FOOTNOTE_BODY = 5;

		public const int MODE_FOOTNOTES_FOOTNOTE_END = 6;

		public const int MODE_FOOTNOTES_END = 7;

		// Returns what next() would return without moving. It reads the next list element by index
		// instead of advancing li, builds a fresh end marker, or reads the next cell or row. It
		// returns null where next() would throw.
		[LineNumberTable(new byte[] {161, 170, 117, 188, 112, 104, 110, 104, 206, 104, 162
			, 126, 150, 105, 174, 117, 150})]
		[Throws(new string[] {"java.util.NoSuchElementException"})]
		public virtual net.obteren.document.element.Element peek()
		{
			if (li != null && li.hasNext())
			{
				return (net.obteren.document.element.Element)body.get(li.nextIndex());
			}
			if (!sentEnd && li != null)
			{
				if (elemBody != null)
				{
					return elemBody.createElementEnd();
				}
				else
				{
					if (table != null)
					{
						return new net.obteren.document.element.table.ElementCellEnd(getCell());
					}
				}
			}
			// Once the current body's end marker is past and there is no table, nothing is left to
			// return.
			if (table == null)
			{
				return null;
			}
			// A later cell in the current row comes before the row end.
			if (rowInd >= 0 && cellInd < getRow().getNumCells() - 1)
			{
				return getRow().getCell(cellInd + 1);
			}
			// CELL_END means the last cell closed, so the row end is next; after it elemMode
			// becomes ROW_END and this case no longer applies.
			if (elemMode == CELL_END)
			{
				return new net.obteren.document.element.table.ElementRowEnd(getRow());
			}
			if (rowInd < table.getNumRows() - 1)
			{
				return table.getRow(rowInd + 1);
			}
			return null;
		}

		public virtual net.obteren.document.ListBody getBody()
		{
			return body;
		}

		// Walks a whole list from its first element; with no table and no element body, hasNext()
		// is false once the list is used up and no end marker is produced.
		[LineNumberTable(new byte[] {100, 232, 159, 186, 231, 86, 231, 114, 103, 114, 108
			, 103, 103, 103, 103, 107, 107})]
		public TableIterator(net.obteren.document.ListBody baseBody)
		{
			sectInd = MODE_MAIN_BODY;
			sectMode = MODE_MAIN_BODY;
			table = null;
			rowInd = cellInd = 0;
			li = baseBody.listIterator();
			body = baseBody;
			elemMode = IN_BODY;
			handle = null;
			elemBody = null;
			numElements = int.MaxValue;
			bodyMode = net.obteren.document.TableIterator.BODY_MODE.START;
		}

		// Walks up to numElements elements of baseBody starting at indexStart; bodyMode begins as
		// CONTENT because the walk starts mid-body. Example: indexStart 4 and numElements 2 return
		// the elements at 4 and 5, then hasNext() is false.
		[LineNumberTable(new byte[] {121, 232, 159, 165, 231, 86, 231, 160, 71, 103, 114, 
			109, 103, 103, 103, 103, 103, 107})]
		public TableIterator(net.obteren.document.ListBody baseBody, int indexStart, int
			 numElements)
		{
			sectInd = MODE_MAIN_BODY;
			sectMode = MODE_MAIN_BODY;
			table = null;
			rowInd = cellInd = 0;
			li = baseBody.listIterator(indexStart);
			body = baseBody;
			elemMode = IN_BODY;
			handle = null;
			elemBody = null;
			this.numElements = numElements;
			bodyMode = net.obteren.document.TableIterator.BODY_MODE.CONTENT;
		}

		public virtual void setSectInd(int sectInd)
		{
			this.sectInd = sectInd;
		}

		public virtual void setSectMode(int sectMode)
		{
			this.sectMode = sectMode;
		}

		// Walks a table: li and body stay null and both indexes start at -1, so the first next()
		// returns row 0 and the second enters cell 0.
		[LineNumberTable(new byte[] {160, 94, 232, 159, 128, 231, 86, 231, 160, 108, 103
			, 114, 103, 103, 103, 103, 103, 107, 107})]
		public TableIterator(net.obteren.document.element.table.ElementTable tbl)
		{
			sectInd = MODE_MAIN_BODY;
			sectMode = MODE_MAIN_BODY;
			table = tbl;
			rowInd = cellInd = -1;
			li = null;
			body = null;
			elemMode = IN_BODY;
			handle = null;
			elemBody = null;
			numElements = int.MaxValue;
			bodyMode = net.obteren.document.TableIterator.BODY_MODE.TABLE_START;
		}

		internal virtual void setBodyMode(net.obteren.document.TableIterator.BODY_MODE 
			mode)
		{
			bodyMode = mode;
		}

		public virtual net.obteren.document.IElementBody getElemBody()
		{
			return elemBody;
		}

		public virtual int getSectMode()
		{
			return sectMode;
		}

		public virtual net.obteren.document.element.table.ElementTable getTable()
		{
			return table;
		}

		// Checks the conditions next() uses, in the same order, after the numElements limit. For a
		// plain list with no table or element body it reports false once the list is used up.
		[LineNumberTable(new byte[] {161, 131, 105, 98, 117, 130, 112, 104, 98, 104, 194, 
			104, 162, 126, 130, 105, 162, 117, 130})]
		public virtual bool hasNext()
		{
			if (numElements <= 0)
			{
				return false;
			}
			if (li != null && li.hasNext())
			{
				return true;
			}
			// One end marker is still owed for an element body or a table cell.
			if (!sentEnd && li != null)
			{
				if (elemBody != null)
				{
					return true;
				}
				else
				{
					if (table != null)
					{
						return true;
					}
				}
			}
			if (table == null)
			{
				return false;
			}
			if (rowInd >= 0 && cellInd < getRow().getNumCells() - 1)
			{
				return true;
			}
			if (elemMode == CELL_END)
			{
				return true;
			}
			// Example: a 3-row table with rowInd 1 still has row 2 to return; at rowInd 2 it is
			// finished.
			if (rowInd < table.getNumRows() - 1)
			{
				return true;
			}
			return false;
		}

		// Walks the body returned by elem.getElementBody(); once that body is used up, next()
		// returns elem.createElementEnd() once and then throws.
		[LineNumberTable(new byte[] {160, 75, 232, 159, 147, 231, 86, 231, 160, 89, 103, 
			113, 145, 103, 114, 103, 103, 107, 107})]
		public TableIterator(net.obteren.document.IElementBody elem)
		{
			sectInd = MODE_MAIN_BODY;
			sectMode = MODE_MAIN_BODY;
			elemBody = elem;
			body = elemBody.getElementBody();
			li = body.listIterator();
			table = null;
			rowInd = cellInd = 0;
			elemMode = IN_BODY;
			handle = null;
			numElements = int.MaxValue;
			bodyMode = net.obteren.document.TableIterator.BODY_MODE.START;
		}

		// Advances one step and updates elemMode and bodyMode for the caller. The order is list
		// content first, then one end marker, then table navigation, so a cell's contents and its
		// ElementCellEnd come before the next cell or the row end.
		[LineNumberTable(new byte[] {161, 208, 174, 117, 107, 209, 112, 135, 104, 103, 107
			, 206, 103, 107, 206, 104, 176, 126, 103, 110, 103, 108, 113, 103, 107, 162, 105
			, 103, 107, 206, 117, 142, 103, 103, 115, 107, 162})]
		public virtual net.obteren.document.element.Element next()
		{
			// Decremented on every call, even one that then throws; with int.MaxValue this just
			// counts down from a very large number.
			numElements--;
			if (li != null && li.hasNext())
			{
				bodyMode = net.obteren.document.TableIterator.BODY_MODE.CONTENT;
				return (net.obteren.document.element.Element)li.next();
			}
			// sentEnd makes the end marker appear once; the following call falls through to table
			// navigation or the exception.
			if (!sentEnd && li != null)
			{
				sentEnd = true;
				if (elemBody != null)
				{
					elemMode = FIELD_END;
					bodyMode = net.obteren.document.TableIterator.BODY_MODE.END;
					return elemBody.createElementEnd();
				}
				else
				{
					// This marks the end of the current table cell; elemMode CELL_END tells a
					// later call to emit the row end once the row has no more cells.
					elemMode = CELL_END;
					bodyMode = net.obteren.document.TableIterator.BODY_MODE.END;
					return new net.obteren.document.element.table.ElementCellEnd(getCell());
				}
			}
			// Reached for an element body after its end marker, or for any walk with no table once
			// its body is finished.
			if (table == null)
			{
				string exceptionMsg = "past end of body in non-table body";
				throw new global::java.util.NoSuchElementException(exceptionMsg);
			}
			// Entering a cell switches body and li to that cell's contents and clears sentEnd, so
			// that cell gets its own end marker.
			if (rowInd >= 0 && cellInd < getRow().getNumCells() - 1)
			{
				elemMode = IN_BODY;
				cellInd++;
				net.obteren.document.element.table.ElementCell cell = getCell();
				body = cell.getBody();
				li = body.listIterator();
				sentEnd = false;
				bodyMode = net.obteren.document.TableIterator.BODY_MODE.START;
				return cell;
			}
			if (elemMode == CELL_END)
			{
				elemMode = ROW_END;
				bodyMode = net.obteren.document.TableIterator.BODY_MODE.ROW_END;
				return new net.obteren.document.element.table.ElementRowEnd(getRow());
			}
			// A new row sets cellInd to -1 so the following call enters cell 0. A row with no
			// cells sets elemMode to CELL_END at once, so the next call returns its row end
			// directly: an empty row yields just the row and its ElementRowEnd.
			if (rowInd < table.getNumRows() - 1)
			{
				rowInd++;
				cellInd = IN_BODY - 1;
				net.obteren.document.element.table.ElementRow row = getRow();
				elemMode = (row.getNumCells() > IN_BODY) ? (IN_BODY) : CELL_END;
				bodyMode = net.obteren.document.TableIterator.BODY_MODE.ROW_START;
				return row;
			}
			string exceptionMsgX = "past end of table";
			throw new global::java.util.NoSuchElementException(exceptionMsgX);
		}

		public virtual net.obteren.document.TableIterator.BODY_MODE getBodyMode()
		{
			return bodyMode;
		}

		// Records li's next index so restorePosition can return to it; -2 marks that there was no
		// list iterator, and restorePosition then does nothing.
		[LineNumberTable(new byte[] {162, 33, 125})]
		public virtual void savePosition()
		{
			saveNextIndex = (li == null) ? -2 : li.nextIndex();
		}

		// Rebuilds li over whatever body is current at the saved index. The previous/next or
		// next/previous pair leaves the cursor in place but gives the iterator a last-returned
		// element, which ListIterator needs before remove or set. Example: a saved index of 3
		// steps back to 2 and forward to 3, so element 2 is the last returned.
		[LineNumberTable(new byte[] {162, 41, 106, 183, 109, 108, 110, 109, 108, 172})]
		public virtual void restorePosition()
		{
			if (saveNextIndex != -2)
			{
				li = body.listIterator(saveNextIndex);
				if (li.hasPrevious())
				{
					li.previous();
					li.next();
				}
				else
				{
					if (li.hasNext())
					{
						li.next();
						li.previous();
					}
				}
			}
		}

		// Keeps the saved index in step after elements are inserted or removed in the body being
		// walked; other bodies are told apart by reference and ignored. Example: saved 5 with two
		// elements inserted at offset 3 becomes 7; a saved index below offset is left alone.
		[LineNumberTable(new byte[] {162, 62, 105, 97, 105, 110})]
		public virtual void adjustSavePosition(net.obteren.document.ListBody body, int 
			offset, int adjust)
		{
			if (body != this.body)
			{
				return;
			}
			if (saveNextIndex >= offset)
			{
				saveNextIndex += adjust;
			}
		}

		// Jumps within the current body and clears sentEnd, so the body's end marker is returned
		// again when it runs out. body must not be null, which for a table iterator means a cell
		// has been entered.
		[LineNumberTable(new byte[] {162, 75, 114, 103})]
		public virtual void setIndex(int index)
		{
			li = body.listIterator(index);
			sentEnd = false;
		}

		// Copies all walk state, then gives the copy its own list iterator at the same index, so
		// advancing either one does not move the other; body, table, element body and handle stay
		// shared. The new iterator has no last-returned element yet, so set or remove on it need a
		// next or previous call first.
		[LineNumberTable(new byte[] {162, 21, 135, 104, 124})]
		public virtual net.obteren.document.TableIterator snapshot()
		{
			net.obteren.document.TableIterator newTi = new net.obteren.document.TableIterator
				(this);
			if (li != null)
			{
				newTi.li = body.listIterator(li.nextIndex());
			}
			return newTi;
		}

		// False while inside a table, a field or a textbox body; true for a plain list or any
		// other element body.
		[LineNumberTable(new byte[] {160, 131, 127, 3, 98})]
		public virtual bool isSafeForSectionBreak()
		{
			if (table != null || elemBody is net.obteren.document.element.field.ElementField
				 || elemBody is net.obteren.document.element.word.ElementTextbox)
			{
				return false;
			}
			return true;
		}

		// True when the walked element body is a block with absolute vertical positioning, or when
		// the table is absolutely positioned.
		[LineNumberTable(new byte[] {160, 141, 109, 108, 109, 130, 117, 98})]
		public virtual bool isAbsolutelyPositioned()
		{
			if (elemBody is net.obteren.document.element.ElementBlock && ((net.obteren.document.element.ElementBlock
				)elemBody).getPositionVerticalRelative().isAbsolute())
			{
				return true;
			}
			if (table != null && table.isAbsPositioned())
			{
				return true;
			}
			return false;
		}

		// Returns the vertical-relative code of a textbox body, or of an absolutely positioned
		// table, else 0. The sbyte cast keeps only the low 8 bits as a signed value, so results
		// lie in -128..127.
		[LineNumberTable(new byte[] {160, 158, 109, 121, 117, 116})]
		public virtual int getPositionVerticalRelative()
		{
			if (elemBody is net.obteren.document.element.word.ElementTextbox)
			{
				return ((sbyte)((net.obteren.document.element.word.ElementTextbox)elemBody).getPositionVerticalRelative
					().getValue());
			}
			if (table != null && table.isAbsPositioned())
			{
				return ((sbyte)table.getPositionVerticalRelative().getValue());
			}
			return 0;
		}

		// Delegates to li, like the other ListIterator methods below; each of them needs li to be
		// non-null, which for a table iterator holds only after the first cell has been entered.
		[LineNumberTable(766)]
		public virtual int previousIndex()
		{
			return li.previousIndex();
		}

		public virtual bool isTable()
		{
			return (table != null);
		}

		// True after a body, table or row start; CONTENT and the end modes give false.
		[LineNumberTable(363)]
		public virtual bool isBodyModeStart()
		{
			return (bodyMode == net.obteren.document.TableIterator.BODY_MODE.START || bodyMode
				 == net.obteren.document.TableIterator.BODY_MODE.TABLE_START || bodyMode == net.obteren.document.TableIterator.BODY_MODE
				.ROW_START);
		}

		// True when walking a table or an element body, false for a bare list.
		public virtual bool isContainer()
		{
			if (table == null && elemBody == null)
			{
				return false;
			}
			return true;
		}

		// A table answers from its own flag; an element body counts only when it is a textbox
		// whose wrap type is not inline.
		[LineNumberTable(new byte[] {160, 182, 104, 110, 109, 98, 126, 108})]
		public virtual bool isAbsPositionedContainer()
		{
			if (table != null)
			{
				return table.isAbsPositioned();
			}
			if (!(elemBody is net.obteren.document.element.word.ElementTextbox))
			{
				return false;
			}
			int abs = ((sbyte)((net.obteren.document.element.word.ElementTextbox)elemBody).getWrap
				().getType() != net.obteren.document.element.drawing.WrapProperty.TYPE_INLINE) ? 1 : 0;
			net.obteren.env.TRAP.trap(abs == 0);
			return abs != 0;
		}

		// Requires a table and a rowInd of at least 0, so it cannot be used before the first
		// next() on a table iterator.
		[LineNumberTable(397)]
		public virtual net.obteren.document.element.table.ElementRow getRow()
		{
			return table.getRow(rowInd);
		}

		public virtual int getRowInd()
		{
			return rowInd;
		}

		// Also requires a cellInd of at least 0, that is, after the current row's first cell has
		// been entered.
		[LineNumberTable(415)]
		public virtual net.obteren.document.element.table.ElementCell getCell()
		{
			return getRow().getCell(cellInd);
		}

		public virtual int getCellInd()
		{
			return cellInd;
		}

		public virtual object getObject()
		{
			return handle;
		}

		public virtual void setObject(object data)
		{
			handle = data;
		}

		// True after an end marker or a row end has been returned; bodyMode END is set for both
		// element-body ends and cell ends.
		[LineNumberTable(371)]
		public virtual bool isBodyModeEnd()
		{
			return (bodyMode == net.obteren.document.TableIterator.BODY_MODE.END || bodyMode
				 == net.obteren.document.TableIterator.BODY_MODE.TABLE_END || bodyMode == net.obteren.document.TableIterator
				.BODY_MODE.ROW_END);
		}

		// Width available to the content of the current cell, element block or, failing both, the
		// section text. For a cell it subtracts cell spacing, left and right padding, and half the
		// widest vertical border at the columns of cellInd and cellInd + 1. Example: width 2000,
		// spacing 20, padding 100 and 100, borders 30 and 11 give 2000 - 20 - 200 - 15 - 5 = 1760,
		// since the halves use integer division.
		[LineNumberTable(new byte[] {161, 109, 107, 108, 120, 120, 127, 2, 127, 4, 130, 109
			, 147})]
		public virtual int getWidth(net.obteren.document.element.ElementSection section
			)
		{
			if (isTable())
			{
				net.obteren.document.element.table.ElementCellProps cellProps = getCell().getProps
					();
				int width = cellProps.getWidthTwips() - getTable().getProps().getCalculatedCellSpacing
					() - cellProps.getCalculatedPadding().getLeft() - cellProps.getCalculatedPadding
					().getRight();
				width -= getTable().getMaxVerticalBorderWidth(getRow().getColumn(getCellInd()))
					 / 2;
				width -= getTable().getMaxVerticalBorderWidth(getRow().getColumn(getCellInd() + 
					1)) / 2;
				return width;
			}
			if (elemBody is net.obteren.document.element.ElementBlock)
			{
				return ((net.obteren.document.element.ElementBlock)elemBody).getWidth();
			}
			return section.getTextWidth();
		}

		// Restarts the current body from its first element and clears sentEnd, so the body and its
		// end marker are walked again; with no body, only sentEnd is cleared.
		[LineNumberTable(new byte[] {162, 83, 104, 113, 103})]
		public virtual void hackResetIterator()
		{
			if (body != null)
			{
				li = body.listIterator();
			}
			sentEnd = false;
		}

		// Exposes the live iterator, so moving it also moves this walk.
		[Signature("()Ljava/util/ListIterator<Lnet/obteren/document/element/Element;>;")]
		public virtual global::java.util.ListIterator getListIterator()
		{
			return li;
		}

		// Narrows a limited walk so it stops right after element. It finds the first element in
		// the body with the same reference id and sets numElements to the count from li's position
		// through that element. Example: li.nextIndex() 2 and a match at index 4 give 5 - 2 = 3
		// more calls; a match behind the cursor gives zero or less and ends the walk at once. It
		// returns false and leaves the limit alone for a null element, an unlimited walk, a
		// missing body or list iterator, or no match.
		[LineNumberTable(new byte[] {161, 91, 127, 1, 98, 121, 108, 110, 115, 109, 130, 98
			})]
		public virtual bool includeInNumElements(net.obteren.document.element.Element element
			)
		{
			if (element == null || numElements == int.MaxValue || body == null || li ==
				 null)
			{
				return false;
			}
			global::java.util.ListIterator liF = body.listIterator();
			while (liF.hasNext())
			{
				net.obteren.document.element.Element eleF = (net.obteren.document.element.Element
					)liF.next();
				if (eleF.getReferenceId() == element.getReferenceId())
				{
					int distance = liF.nextIndex() - li.nextIndex();
					numElements = global::java.lang.Math.max(distance, distance);
					return true;
				}
			}
			return false;
		}

		[LineNumberTable(724)]
		public virtual bool hasPrevious()
		{
			return li.hasPrevious();
		}

		[LineNumberTable(740)]
		public virtual net.obteren.document.element.Element previous()
		{
			return (net.obteren.document.element.Element)li.previous();
		}

		[LineNumberTable(753)]
		public virtual int nextIndex()
		{
			return li.nextIndex();
		}

		[LineNumberTable(new byte[] {162, 151, 109})]
		public virtual void remove()
		{
			li.remove();
		}

		[LineNumberTable(new byte[] {162, 165, 110})]
		public virtual void set(net.obteren.document.element.Element element)
		{
			li.set(element);
		}

		// Inserts at li's cursor, before the element the next call would return.
		[LineNumberTable(new byte[] {162, 183, 110})]
		public virtual void add(net.obteren.document.element.Element element)
		{
			li.add(element);
		}

		// Inserts element just before the element last returned and leaves the cursor after that
		// element again. Example: for A B C with the cursor after B, previous() moves before B,
		// add puts X there to give A X B C, and next() returns B again. The closing next() is this
		// class's own, so it also uses up one of numElements and sets bodyMode to CONTENT.
		[LineNumberTable(new byte[] {162, 201, 109, 103, 103, 103})]
		public virtual void insertBefore(net.obteren.document.element.Element element)
		{
			if (li.hasPrevious())
			{
				previous();
			}
			add(element);
			next();
		}

		// Copies all walk state except saveNextIndex and shares the same li; snapshot replaces li
		// afterwards.
		[LineNumberTable(new byte[] {79, 232, 15, 231, 86, 231, 92, 108, 108, 108, 108, 
			108, 108, 108, 108, 108, 108, 108, 108, 108})]
		private TableIterator(net.obteren.document.TableIterator other)
		{
			sectInd = MODE_MAIN_BODY;
			sectMode = MODE_MAIN_BODY;
			table = other.table;
			rowInd = other.rowInd;
			cellInd = other.cellInd;
			li = other.li;
			body = other.body;
			sentEnd = other.sentEnd;
			elemMode = other.elemMode;
			handle = other.handle;
			sectInd = other.sectInd;
			sectMode = other.sectMode;
			elemBody = other.elemBody;
			numElements = other.numElements;
			bodyMode = other.bodyMode;
		}

		[LineNumberTable(new byte[] {76, 232, 18, 231, 86, 231, 89})]
		private TableIterator()
		{
			sectInd = MODE_MAIN_BODY;
			sectMode = MODE_MAIN_BODY;
		}

		// Untyped form of add for the ListIterator interface; the cast fails if obj is not an
		// Element.
		[LineNumberTable(39)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState
			.Never)]
		public virtual void add(object obj)
		{
			add((net.obteren.document.element.Element)obj);
		}

		[LineNumberTable(39)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState
			.Never)]
		public virtual void set(object obj)
		{
			set((net.obteren.document.element.Element)obj);
		}

		// Untyped forms of previous and next, used by the interface implementations below.
		[LineNumberTable(39)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState
			.Never)]
		public virtual object previous_()
		{
			return previous();
		}

		[LineNumberTable(39)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState
			.Never)]
		public virtual object next_()
		{
			return next();
		}

		// Uses the Iterator default, which calls hasNext and next until done, so numElements and
		// end markers apply.
		[HideFromJava]
		public virtual void forEachRemaining(global::java.util.function.Consumer action)
		{
			global::java.util.Iterator.__DefaultMethods.forEachRemaining(this, action);
		}

		// ListIterator.next and Iterator.next both map to the same typed next(), so every caller
		// advances one shared walk.
		object global::java.util.ListIterator.next()
		{
			return next_();
		}

		object global::java.util.ListIterator.previous()
		{
			return previous_();
		}

		object global::java.util.Iterator.next()
		{
			return next_();
		}

		// Java-style enum of the seven walk phases; the static constructor creates each constant
		// once, and the START, TABLE_START and other properties return those instances.
		[Serializable]
		[InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		[Modifiers(Modifiers.Public | Modifiers.Super | Modifiers.Final | Modifiers.Enum)]
		[Signature("Ljava/lang/Enum<Lnet/obteren/document/TableIterator$BODY_MODE;>;")]
		public sealed class BODY_MODE : global::java.lang.Enum
		{
			/// <summary>
			/// Returns a copy, so callers cannot change the shared VALUES array.
			/// </summary>
			[LineNumberTable(42)]
			public static net.obteren.document.TableIterator.BODY_MODE[] values()
			{
				return (net.obteren.document.TableIterator.BODY_MODE[])net.obteren.document.TableIterator.BODY_MODE
					.VALUES.Clone();
			}

			/// <summary>
			/// Looks up a constant by its exact name through java.lang.Enum.valueOf.
			/// </summary>
			[LineNumberTable(42)]
			public static net.obteren.document.TableIterator.BODY_MODE valueOf(string name)
			{
				return (net.obteren.document.TableIterator.BODY_MODE)global::java.lang.Enum.valueOf
					(ClassLiteral<net.obteren.document.TableIterator.BODY_MODE>.Value
					, name);
			}

			[LineNumberTable(42)]
			[Signature("()V")]
			private BODY_MODE(string name, int ordinal)
				: base(name, ordinal)
			{
				GC.KeepAlive(this);
			}

			/// <summary>
			/// Ordinals 0 to 6 here match the numbers in __Enum, and VALUES lists the constants in
			/// that same order.
			/// </summary>
			[LineNumberTable(new byte[] {159, 186, 144, 144, 144, 144, 144, 144, 240, 50})]
			static BODY_MODE()
			{
				startMode = new net.obteren.document.TableIterator.BODY_MODE("START", 0);
				tableStartMode = new net.obteren.document.TableIterator.BODY_MODE("TABLE_START", 1
					);
				rowStartMode = new net.obteren.document.TableIterator.BODY_MODE("ROW_START", 2);
				contentMode = new net.obteren.document.TableIterator.BODY_MODE("CONTENT", 3);
				endMode = new net.obteren.document.TableIterator.BODY_MODE("END", 4);
				tableEndMode = new net.obteren.document.TableIterator.BODY_MODE("TABLE_END", 5);
				rowEndMode = new net.obteren.document.TableIterator.BODY_MODE("ROW_END", 6);
				net.obteren.document.TableIterator.BODY_MODE.VALUES = new BODY_MODE[] { startMode
					, tableStartMode, rowStartMode, contentMode, endMode, tableEndMode, rowEndMode };
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static net.obteren.document.TableIterator.BODY_MODE START
			{
				[HideFromJava]
				get
				{
					return startMode;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static net.obteren.document.TableIterator.BODY_MODE TABLE_START
			{
				[HideFromJava]
				get
				{
					return tableStartMode;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static net.obteren.document.TableIterator.BODY_MODE ROW_START
			{
				[HideFromJava]
				get
				{
					return rowStartMode;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static net.obteren.document.TableIterator.BODY_MODE CONTENT
			{
				[HideFromJava]
				get
				{
					return contentMode;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static net.obteren.document.TableIterator.BODY_MODE END
			{
				[HideFromJava]
				get
				{
					return endMode;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static net.obteren.document.TableIterator.BODY_MODE TABLE_END
			{
				[HideFromJava]
				get
				{
					return tableEndMode;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static net.obteren.document.TableIterator.BODY_MODE ROW_END
			{
				[HideFromJava]
				get
				{
					return rowEndMode;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static net.obteren.document.TableIterator.BODY_MODE startMode;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static net.obteren.document.TableIterator.BODY_MODE tableStartMode;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static net.obteren.document.TableIterator.BODY_MODE rowStartMode;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static net.obteren.document.TableIterator.BODY_MODE contentMode;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static net.obteren.document.TableIterator.BODY_MODE endMode;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static net.obteren.document.TableIterator.BODY_MODE tableEndMode;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static net.obteren.document.TableIterator.BODY_MODE rowEndMode;

			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic
				)]
			private static net.obteren.document.TableIterator.BODY_MODE[] VALUES;

			/// <summary>
			/// Plain C# enum with the same names and numbers as the constants above.
			/// </summary>
			[HideFromJava]
			[Serializable]
			public enum __Enum
			{
				START = 0,
				TABLE_START = 1,
				ROW_START = 2,
				CONTENT = 3,
				END = 4,
				TABLE_END = 5,
				ROW_END = 6
			}
		}
	}
}
