using System;
using net.obteren.document.element.table;
using net.obteren.util;
using net.obteren.document.element;
using java.util;
using net.obteren.xmlreport;

namespace net.obteren.document
{
	/// <summary> A TableBody is a body that represents a table - to add to a Section</summary>
	public partial class TableBody:java.lang.Object
	{
		/// <summary> The current body - the lowest level body that is in use. If there is no
		/// table, it is used.<br/>
		/// If there is a table, the current row and column are determined 
		/// (looking for the last one if they indicated are out of range) and the 
		/// body is set to that cell.
		/// </summary>
		private net.obteren.document.ListBody body;

		// The table this body adds to; null for a plain body.
		private ElementTable table;

		/// <summary> Rather than an anonymous ListBody, use available objects.  It is very possible
		/// a lot of table data will never be output so do not create an object if not needed.</summary>
		private IElementBody elemBody;

		/// <summary> The current row (if a table).  This is only valid if the object is a table.</summary>
		private int rowInd;

		/// <summary> The current column (if a table).  This is only valid if the object
		/// is a table.  A row can have missing columns so this value can be different than
		/// the currentCol in a ElementRow class.  This is only
		/// valid if the object is a table.</summary>
		private int cellInd;

		/// <summary> Cache of bodies so we don't have to recreate them when we "release" them.</summary>
		private java.util.Stack cacheBodies = new java.util.Stack();


		/// <summary> Clone constructor used only for adding table bits.</summary>
		/// <param name="baseBody">top level body for this table
		/// </param>
		public TableBody(ListBody baseBody)
		{
			// No table is set, so getRow() and similar table calls are not usable on this
			// instance.
			body = baseBody;
		}

		/// <summary> Creates a table body (starting in an undefinded position, row, cell).  However,
		/// the supplied table does include table rows that have not been started yet.
		/// <p>The bit object calls this table XX.</p></summary>
		/// <param name="tbl">table these bits are for
		/// </param>
		public TableBody(ElementTable tbl)
		{
			// Both indexes at -1 mean no row or cell has been started; getRow() later snaps rowInd
			// to the last row.
			table = tbl;
			rowInd = cellInd = - 1;
		}

		/// <summary> Creates an empty table body used by snapshot() and dup().</summary>
		private TableBody()
		{
		}

		/// <summary> Makes the object an end body - the last place in the table.</summary>
		public virtual void  setEnd()
		{
			// Uses the last row and its last cell. A table with no rows leaves both indexes at -1.
			rowInd = table.getNumRows() - 1;
			cellInd = (rowInd < 0) ? - 1 : getRow().getNumCells() - 1;

			if (cellInd >= 0)
			{
				// The cell's own body becomes the target, so later adds go into the last cell.
				body = getCell().getBody();
			}
			else
			{
				// A row with no cells leaves the position between cells, with no body to add to.
				body = null;
			}
		}


		/// <summary> Set the row and column index to the supplied value, setting the
		/// body as appropriate.  If the value of cellInd is -1, it is set
		/// to the last cell in the row.</summary>
		public virtual void  setRowCell(int rowInd, int cellInd)
		{
			this.rowInd = rowInd;

			// An empty row has no cell to point at, so the body is cleared.
			if (getRow().getNumCells() == 0)
			{
				this.cellInd = - 1;
				body = null;
			}
			else
			{
				// -1 selects the last cell. Other values are stored unchecked; getCell() calls
				// adjust() if the value is out of range.
				this.cellInd = (cellInd == - 1)?getRow().getNumCells() - 1:cellInd;
				body = getCell().getBody();
			}
		}

		/// <summary> This is the same as method setRowCell() except we actually find the cell at that
		/// <b>ending</b> column (true column).</summary>
		public virtual void  setTrueRowCell(int rowInd, int colInd)
		{
			this.rowInd = rowInd;
            // rowInd is set first because getRow() reads it.
            if (getRow().getNumCells() == 0)
			{
				cellInd = - 1;
				body = null;
			}
			else
			{
                if (colInd != -1)
                {
                    // get the cells (if any) before this cell
                    int cellsBefore = getRow().getProps().getCellsBefore();
                    ElementCell cell = getRow().getTrueCell(colInd + cellsBefore);
                    int c = 0;
                    ElementCell itCell;
                    java.util.Iterator itCells = getRow().getCellTableIterator();
                    // Converts the true cell into its index among the row's stored cells. If it is
                    // not found, cellInd keeps its old value.
                    while (itCells.hasNext())
                    {
                        itCell = (ElementCell)itCells.next();
                        if (itCell == cell)
                        {
                            cellInd = c;
                            break;
                        }
                        c++;
                    }
                }
                else
                    cellInd = getRow().getNumCells() - 1;
				body = getCell().getBody();
			}
		}

		/// <summary> Adds the supplied entry to the end of the current body.  The caller should make sure
		/// the entry is of a type that should be this body (no Section or sub-TableElement stuff).
		/// <p>
		/// Cells are added to the current row and rows are added to the table.</p>
		/// </summary>
		/// <param name="data">the data to add
		/// </param>
		internal virtual void  add(Element data)
		{
			int type = data.getType();
			switch (type)
			{
				// Type 2 is handled as a cell: appended to the current row and made current.
				case 2:
					ElementRow row = getRow();
					row.addCell((ElementCell)data);
					cellInd = row.getNumCells() - 1;
					// Set only after cellInd points at the new cell, so getCell() returns it.
					body = getCell().getBody();

					break;

				// Type 16 is handled as a row: appended to the table. Body is null until a cell is
				// added, which puts the position between rows.
				case 16:
					table.addRow((ElementRow) data);
					rowInd = table.getNumRows() - 1;
					cellInd = 0;
					body = null;
					break;

				default:
					// Any other element goes into the current body; between rows this body is
					// null.
					body.add(data);
					break;
				
			}
		}

		/// <summary> Creates a table body that is not a table - it is based on the
		/// supplied body.</summary>
		public TableBody(IElementBody elemBody)
		{
			this.elemBody = elemBody;
			// Not a table: table stays unset, so isTable() is false and adds go straight to this
			// body.
			this.body = elemBody.getElementBody();
		}


		/// <summary> Returns the body that an element would go into if it were in this IElementBody - that is
		/// a header element would be returned for the header, etc.  The caller can modify the returned 
		/// document as it wishes.</summary>
		public virtual IElementBody getElementBody()
		{
			return elemBody;
		}

		/// <summary> Adds the supplied entry to the start of the current body.  The caller should make sure
		/// the entry is of a type that should be this body (no Section or sub-Table stuff).</summary>
		/// <param name="data">the data to add
		/// </param>
		internal virtual void  add(int position, Element data)
		{
			int type = data.getType();
			// Rows, cells and type 15 cannot go into a body by position, so they are rejected
			// before inserting.
			if (type == Element.TYPE_CELL || type == Element.TYPE_TABLE || type == Element.TYPE_ROW)
				throw new java.lang.IllegalArgumentException("Cannot insert Element of type " + data.getClass() + " to the front of the body");
			
			body.add(position, data);
		}

		/// <summary> Returns the current body - the lowest level body that is in use. If there is no
		/// table, it is used.<br/>
		/// If there is a table, the current row and column are determined 
		/// (looking for the last one if they indicated are out of range) and the 
		/// body is set to that cell.
		/// If this is the start to a table, this will return null.
		/// </summary>
		/// <returns> the current ListBody.
		/// </returns>
		public virtual ListBody getBody()
		{
			return body;
		}

		/// <summary> Returns the table the bits will be applied to.</summary>
		/// <returns> the table
		/// </returns>
		public virtual ElementTable getTable()
		{
			return table;
		}

		/// <summary> Returns the last element in this body.</summary>
		/// <returns> The last element in this body or null is there is none.
		/// </returns>
		public virtual Element getLast()
		{
			// Content in the current body comes first; after that the last structural element,
			// from table to row to cell.
			if (body != null && body.size() > 0)
			{
				return body.getLast();
			}
			
			if (table == null)
			{
				return null;
			}
			
			if (table.getNumRows() == 0)
			{
				return table;
			}
			
			ElementRow row = getRow();
			if (row.getNumCells() == 0)
			{
				return row;
			}
			
			return getCell();
		}


		/// <summary> Returns true if this is a table container or is an element container.</summary>
		/// <returns> true is this is a table container or is an element container.
		/// </returns>
		public virtual bool isContainer()
		{
			return (table != null || elemBody != null);
		}

		/// <summary> Returns the last element in this table and <b>removes</b> it. Note this
		/// can be either a element or a table element (if element it can not be a table
		/// or section or similar container).</summary>
		/// <returns> the removed element - the table if no rows, the row if rows but no cells, else the cell.
		/// </returns>
		public virtual Element removeLast()
		{
			// if something in the body then return it
			if (body != null && body.size() > 0)
			{
				// Takes body content before any table structure.
				return body.removeLast();
			}
			
			if (table == null)
			{
				return null;
			}

			// if nothing in table, return the entire table
			if (table.getNumRows() == 0)
			{
				// With no rows, the table itself is removed and this object stops being a table.
				Element e = table;
				table = null;
				body = null;
				return e;
			}
			
			// nothing in this row cell then remove the entire row
			ElementRow row = getRow();
			if (row.getNumCells() == 0)
			{
				// The empty row is dropped and the position moves to the last cell of the previous
				// row. If there is no previous row, rowInd becomes -1.
				table.deleteRows(rowInd, 1);
				--rowInd;
                cellInd = (rowInd >= 0) ? table.getRow(rowInd).getNumCells() - 1 : - 1;
				return row;
			}
			
			// empty cell - remove last cell in the row
			ElementCell cell = getCell();
			// Body moves to the new last cell, or is cleared if no cell remains.
			row.deleteCells(cellInd, 1);
			--cellInd;
			body = (cellInd >= 0) ? row.getCell(cellInd).getBody() : null;
			
			return cell;
		}


		/// <summary> This returns true if this body is a table.
		/// It returns false if this is not a table or if we have not yet hit a table.</summary>
		/// <returns> true if this is a true table, false if not.
		/// </returns>
		public virtual bool isTable()
		{
			return (table != null);
		}

		/// <summary> This returns true if this body is in between rows of a table.
		/// It returns false if this is in a table row or is not a table or if we have not
		/// yet hit a table.</summary>
		/// <returns> true if between rows of a table, false if not.
		/// </returns>
		public virtual bool isBetweenRows()
		{
			return (table != null && body == null);
		}

		/// <summary> Returns the current row (row that the rowInd points to).</summary>
		/// <returns> the current row
		/// </returns>
		public virtual ElementRow getRow()
		{
			// An unset row index is snapped to the last row once rows exist.
			if (table != null && table.getNumRows() > 0 && rowInd < 0)
			{
				rowInd = table.getNumRows() - 1;
			}
			if (table != null && rowInd >= table.getNumRows())
			{
				// adjust() clamps an index past the end to the last row.
				adjust();
			}
			
			return table.getRow(rowInd);
		}

		/// <summary> the index to the current row</summary>
		public virtual int getRowInd()
		{
			return rowInd;
		}

		/// <returns> the number of rows in this table that are currently accessable (not pending
		/// on a table or region).
		/// </returns>
		public virtual int getNumRowsNotPending()
		{
			return table.getNumRows() - table.getNumRowsPending();
		}

		/// <summary> Returns the current cell.</summary>
		/// <returns> the currentCol in the current row value (if there is one).
		/// </returns>
		public virtual ElementCell getCell()
		{
			ElementRow row = getRow();
			// An out-of-range index is clamped by adjust(); a negative value is first moved to
			// the last cell.
			if ((cellInd < 0) || (cellInd >= row.getNumCells()))
			{
				if (cellInd < 0)
				{
					cellInd = row.getNumCells() - 1;
				}
				adjust();
				row = getRow();
			}
			
			return row.getCell(cellInd);
		}

		/// <summary> the index to the current cell (or -1 if not defined yet).</summary>
		public virtual int getCellInd()
		{
			return cellInd;
		}

		/// <summary> Create a new TableBody that is a clone of this one that we can adjust
		/// without changing the original.  However, the orginal still shared the
		/// original table.</summary>
		/// <returns> a new TableBody based on this one that can be adjusted.
		/// </returns>
		public virtual TableBody snapshot()
		{
			TableBody newBody = new TableBody();

			if (table == null)
			{
				newBody.table = null;
			}
			else
			{
				// The table snapshot is taken at the current row so the copy can be changed
				// without affecting the original.
				newBody.table = table.snapshot(rowInd);
			}

			newBody.rowInd = rowInd;
			newBody.cellInd = cellInd;
			
			if (body == null)
			{
				newBody.body = null;
			}
			else if (cacheBodies.size() > 0)
			{
				// Reuses a body released by close() before allocating a new one. The new body
				// starts empty rather than holding this body's content.
				newBody.body = (ListBody) cacheBodies.pop();
			}
			else
			{
				newBody.body = new ListBody();
			}
			
			newBody.elemBody = elemBody;
			
			return newBody;
		}

		/// <summary> Release any resources we have used.</summary>
		public virtual void close()
		{
			// cache the object so we can use it again
			if (body != null)
			{
				// Emptied and detached before caching so a later snapshot() gets a clean body.
				body.clear();
				body.setParent(null);
				cacheBodies.push(body);
			}
		}


		/// <summary> A duplicate function that returns a new body that is the same as its parent.  That is,
		/// changes to the new body will also change the old.</summary>
		/// <returns> the new body
		/// </returns>
		public virtual TableBody dup()
		{
			TableBody newBody = new TableBody();

			// Shares table and body by reference, so changes made through either object show in
			// both. elemBody and the cache are not copied.
			newBody.table = table;
			newBody.rowInd = rowInd;
			newBody.cellInd = cellInd;
			newBody.body = body;
			
			return newBody;
		}

		/// <summary> Make sure the table body is putting data into a valid model - valid if there is a table,
		/// and the model is into a table element (a row and cell have been added)
		/// .</summary>
		public virtual void adjust()
		{
			if (table == null)
			{
				return ;
			}
			
			// preset to nonvalid
			if (table.getNumRows() == 0)
			{
				// No rows means no valid position: both indexes go to -1 and there is no body.
				body = null;
				rowInd = cellInd = - 1;
				return ;
			}
			
			// Temporarly bring the cell and row index to the lowest row and cell if out of range
			if (rowInd > (table.getNumRows() - 1))
			{
				// A row index past the end goes to the last row and that row's last cell.
				rowInd = table.getNumRows() - 1;
				cellInd = getRow().getNumCells() - 1;
			}
			
			// Clamps only the top end; a negative cellInd stays negative and leaves the body null.
			cellInd = System.Math.Min(cellInd, getRow().getNumCells() - 1);
			
			if (cellInd >= 0)
			{
				body = getCell().getBody();
			}
			else
			{
				body = null;
			}
		}

		/// <summary> Fix an invalid cell index internally only.</summary>
		public virtual void fixCellInd(int cellIndex)
		{
			// Only the index changes; body is not updated to match.
			cellInd = cellIndex;
		}
	}
}
