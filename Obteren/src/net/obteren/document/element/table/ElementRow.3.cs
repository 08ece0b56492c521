namespace net.obteren.document.element.table
{
	using ByteCodeHelper = IKVM.Runtime.ByteCodeHelper;
	using System;
	using System.Text;

	using ElementParaProps = net.obteren.document.element.ElementParaProps;
	using ElementPara = net.obteren.document.element.ElementPara;
	using IElementBody = net.obteren.document.element.IElementBody;
	using ElementMarkEnd = net.obteren.document.element.ElementMarkEnd;
	using ElementMark = net.obteren.document.element.ElementMark;
	using ElementBreak = net.obteren.document.element.ElementBreak;
	using IElementPageBreak = net.obteren.document.element.IElementPageBreak;
	using Element = net.obteren.document.element.Element;
	using ElementSection = net.obteren.document.element.ElementSection;

	/// <summary>
	/// Element representing a row in a table.
	/// <para>The ElementTable is an odd element in that it encapsulates both the row layout
	/// (in ElementRow) and the cells of a table (ElementCell).</para>
	/// <para>The ElementRow has a pointer (index/iterator, depending on the implementation) back to the Table.
	/// This allows the row to return its physical size both in dms and pixels.</para>
	/// <para>The ElementCell has a pointer back to its parent (a ElementRow). This allows it to calculate the
	/// height of the row</para>
	/// <para>Most of the available Element properties appear in the ElementRowProps and are controlled with
	/// the superScript "row" in the Obteren markup tags.</para>
	/// </summary>
	/// <seealso cref= ElementCell </seealso>
	/// <seealso cref= net.obteren.document.property.PropertySource </seealso>
	/// <seealso cref= net.obteren.document.element.table.ElementRowProps </seealso>
	/// <seealso cref= net.obteren.document.property.Insets </seealso>
	/// <seealso cref= net.obteren.document.element.table.ElementCellProps </seealso>
	[Serializable]
	public partial class ElementRow : Element, IElementPageBreak
	{
		virtual public global::java.util.ListIterator listIterator()
		{
			return cellTable.listIterator();
		}

		/// <summary>
		/// Return the ElementCell index when given a ElementCell.
		/// </summary>
		/// <param name="cell">
		///            the ElementCell </param>
		/// <returns> the ElementCell index, or <code>-1</code> if the ElementCell is not in the ElementRow. </returns>
		public virtual int cellToInd(ElementCell cell)
		{
			for (int i = 0; i < getNumCells(); i++)
			{
				// Cells are matched by reference id, not by object identity.
				if (getCell(i).getReferenceId() == cell.getReferenceId())
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Get the ElementRow's ElementRowProps.
		/// </summary>
		/// <returns> ElementRowProps </returns>
		public virtual ElementRowProps getProps()
		{
			return props;
		}

		/// <summary>
		/// Get the number of ElementCells in the ElementRow.
		/// </summary>
		/// <returns> the ElementCells in the ElementRow. </returns>
		public virtual int getNumCells()
		{
			return cellTable.size();
		}

		/// <summary>
		/// Get the index of this ElementRow when it was first loaded (never changes due to fix-ups or resizes).
		/// </summary>
		/// <returns> the starting 0 index of the row.
		/// @since 1.11 </returns>
		public virtual int getRowIndex()
		{
			return rowIndex;
		}

		/// <summary>
		/// Get an element from the body of the ElementRow.
		/// </summary>
		/// <param name="index">
		///            the of the element in the ElementRow </param>
		/// <returns> the ElementCell. </returns>
		public virtual ElementCell getCell(int index)
		{
			return (ElementCell)cellTable.get(index);
		}

		/// <summary>
		/// Get the real (after merge "horizontally") number of ElementCells in the row (number -
		/// SUM(child-vert-merge cell.colsMerged)).
		/// </summary>
		/// <returns> the number of ElementCells in the ElementRow. </returns>
		public virtual int getTrueNumCells()
		{
			int cell = 0;
			for (int col = 0; col < cellTable.size(); col++)
			{
				// This is the sum of spans, so merged cells count once per column they cover.
				cell += getCell(col).getNumHorzMerge();
			}
			return cell;
		}

		/// <summary>
		/// Calculates how wide this row would be if all its contents were retained.
		/// </summary>
		/// <returns> The width of a row in twips.
		/// @since 3.0.0 </returns>
		public virtual int calcRowWidth()
		{
			// The row width is the sum of the before space, the after space and every cell's
			// width.
			int twipsMax = props.getTwipsBefore() + props.getTwipsAfter();
			for (int i = 0; i < cellTable.size(); i++)
			{
				twipsMax += getCell(i).getProps().getWidthTwips();
			}
			return twipsMax;
		}

		/// <summary>
		/// Get the maximum width (in twips) of all the cell's bordered bottoms (and tops out on last row).
		/// </summary>
		/// <returns> maximum width of border sides. </returns>
		public virtual int getMaxBottomBorderWidth()
		{
			// The value -1 marks "not computed yet". Border widths are cached after the first
			// call, so any border or neighbour change needs this cached value cleared.
			if (maxBottomBorderWidth != -1)
			{
				return maxBottomBorderWidth;
			}
			ElementTable parent = (ElementTable) getParentOfType(15);
			ElementRow nextRow = null;
			if (parent != null)
			{
				// There is no following row for the last row, so every cell's own bottom border
				// counts.
				nextRow = rowIndex < parent.getNumRows() - 1 ? getTable().getRow(rowIndex + 1) : null;
			}

			int maxWidth = 0;
			int col = 0;
			global::java.util.Iterator iter = cellTable.iterator();
			while (iter.hasNext())
			{
				ElementCell thisCell = (ElementCell) iter.next();
				int thisWidth = thisCell.getProps().getCalculatedBorder().getBottom().getTrueWidthTwips();
				if (nextRow == null)
				{
					maxWidth = global::System.Math.Max(maxWidth, thisWidth);
				}
				else
				{
					// Finds the cell below that starts at or covers the same grid column. col
					// advances by each cell's horizontal span so merged cells stay aligned with
					// the next row.
					int toInd = nextRow.getIndex(col);
					if (toInd < 0 || nextRow.getNumCells() <= toInd)
					{
						maxWidth = global::System.Math.Max(maxWidth, thisWidth);
					}
					else
					{
						ElementCell nextCell = nextRow.getCell(toInd);
						// Between two stacked cells only one border is drawn. Whichever border
						// isDisplayedBorder picks supplies the width, so the row reserves room for
						// the border actually drawn.
						if (thisCell.isDisplayedBorder("bottom", nextCell, "top"))
						{
							maxWidth = global::System.Math.Max(maxWidth, thisWidth);
						}
						else
						{
							maxWidth = global::System.Math.Max(maxWidth, nextCell.getProps().getCalculatedBorder().getTop().getTrueWidthTwips());
						}
					}
					// col only advances when there is a next row, because it is only used to index
					// into that row.
					col += thisCell.getNumHorzMerge();
				}
			}
			return maxBottomBorderWidth = maxWidth;
		}

		/// <summary>
		/// Get the bounding rectangle for this element.
		/// </summary>
		/// <returns> the element's bounding rectangle. </returns>
		public virtual RectangleInt getRect()
		{
			return rect;
		}

		/// <summary>
		/// Reset the layout of this element so we can perform another layout.
		/// </summary>
		public override void resetLayout()
		{
			base.resetLayout();
			rect.zero();
		}

		/// <summary>
		/// Get an iterator to get the cells in this row.
		/// </summary>
		/// <seealso cref= ElementCell </seealso>
		public virtual global::java.util.Iterator getCellTable()
		{
			return (global::java.util.Iterator) cellTable.iterator();
		}

		/// <summary>
		/// Get the parent ElementTable. This is the ElementTable that holds
		/// the row. Since a table can span multiple pages, this is not the
		/// first ElementTable, but instead the ElementTable this ElementRow is
		/// in.
		/// </summary>
		/// <returns> The ElementTable this table is in. </returns>
		public virtual ElementTable getTable()
		{
			return (ElementTable) getParent();
		}

		/// <summary>
		/// Returns the calculated rowIndex of this element on the page. This should never be necessary as it should be
		/// set properly by the creator of the layout. But if the table is moved, the rowIndex was not getting set
		/// properly.
		/// </summary>
		/// <returns>  the index of the row within the parent ElementTable.
		/// @since 1.6 </returns>
		public virtual int getCalculatedRowIndex()
		{
			ElementTable tbl = getTable();
			for (int i = 0;i < tbl.getNumRows();i++)
			{
				ElementRow row = tbl.getRow(i);
				if (row.getReferenceId() == getReferenceId())
				{
					return i;
				}
			}
			throw new global::java.lang.IllegalArgumentException("Could not find row in table");
		}

		/// <summary>
		/// Create a new Element.
		/// </summary>
		private void ctor()
		{
			props = new ElementRowProps(this);
			rowIndex = -1;
			duplicatedHeader = false;
			breakWithin = false;
			pageBreak = 0;
			rect = new RectangleInt();
			hidden = false;
			this.maxTopBorderWidth = this.maxBottomBorderWidth = -1;
		}

		/// <summary>
		/// ONLY call from duplicate calls! This gives a new row with reset layout. </summary>
		/// <param name="src"> Src row (to duplicate). </param>
		protected internal ElementRow(ElementRow src) : base((Element) src)
		{
			props = src.props;
			rowIndex = src.rowIndex;
			duplicatedHeader = src.duplicatedHeader;
			breakWithin = src.breakWithin;
			pageBreak = src.pageBreak;
			// The cell list is shared, not copied. duplicate replaces it right after this
			// constructor, so the two rows do not keep the same list.
			cellTable = src.cellTable; // no duplicate since cell table should be empty. (was empty when duplicate called).
			rect = new RectangleInt(src.rect);
			hidden = src.hidden;
			maxTopBorderWidth = src.maxTopBorderWidth;
			maxBottomBorderWidth = src.maxBottomBorderWidth;
		}

		/// <summary>
		/// Determine from the column number which index in the ElementRow should correspond to the column. Since cells can
		/// straddle multiple columns, sometimes the two are not the same. If the null value is given, it returns the correct
		/// index for "after" cells. </summary>
		/// <param name="column"> column needed Index to return </param>
		/// <returns> Corresponding index into this row. </returns>
		/// <seealso cref= ElementRowProps#getCellsBefore </seealso>
		/// <seealso cref= ElementRow#getNumCells </seealso>
		/// <seealso cref= ElementRowProps#getCellsAfter </seealso>
		public virtual int getIndex(int column)
		{
			// pass the "before" cells
			int i = 0;

			// Walks past whole cells until the remaining column offset is used up. If the column
			// lands inside a merged cell, the offset goes negative and the step back below returns
			// that cell. Example: with cellsBefore 0 and spans 2,1, column 1 leaves -1 after the
			// first cell, so index 0 is returned.
			for (column -= getProps().getCellsBefore(); column > 0; column -= ((ElementCell) getCell(i++)).getNumHorzMerge())
			{
				if (i >= getNumCells())
				{
					// A column past the last cell returns getNumCells(), which is not a valid cell
					// index. Callers check for this together with a negative result.
					return getNumCells();
				}
			}
			// A zero remainder means the column starts exactly at cell i, and a negative remainder
			// means it falls inside cell i-1. A column inside the "before" area also gives -1
			// here.
			return column >= 0 ? i : i - 1; //-V6017
		}

		/// <summary>
		/// DO NOT USE unless you know what you are doing.  It could mess up your table completely.
		/// <para>Used by ElementTable.fixupTable to merge a single-cell row into the following row if that following row's cell
		/// is the same width.
		/// Deletes the specified elements from the row. Adjusts
		/// the columnIndex if this is the first row of the table.
		/// </para></summary>
		/// <param name="ind">   location to start deleting elements. </param>
		/// <param name="len"> number of elements to delete. </param>
		/// <exception cref="IndexOutOfBoundsException"> if either <code>len + ind > getNumCells()</code>,
		///                                   <code>len < 0</code>, or <code>ind > getNumCells()</code>. </exception>
		public virtual void deleteCells(int ind, int len)
		{
			while (len-- > 0)
			{
				cellTable.remove(ind);
			}
		}

		/// <summary>
		/// Create a new Element from an existing one. This does a shallow copy of the contents so changing the contents of
		/// one of these will affect the other.
		/// </summary>
		/// <param name="src"> Src row (to duplicate). </param>
		/// <param name="copyProps"> do we copy props? -1 = "clear", 0 = no (0 length props), 
		/// 1 = yes (full source props), 2= link to orig props (only use if you know!), 
		/// 3 = yes all internal (fancy full source props)) </param>
		/// <param name="copyCells"> do we copy cells (same codes as copyProps). </param>
		/// <seealso cref= #duplicate </seealso>
		public ElementRow(ElementRow src, int copyProps, int copyCells) : base((Element) src)
		{
			rowIndex = src.rowIndex;
			duplicatedHeader = src.duplicatedHeader;
			breakWithin = src.breakWithin;
			pageBreak = src.pageBreak;
			rect = new RectangleInt(src.rect);
			hidden = src.hidden;
			// Props modes other than 0, 1 and 3 leave props unset by this constructor.
			switch (copyProps)
			{
				case 0:
					net.obteren.env.TRAP.trap();
					props = new ElementRowProps(this);
					this.maxTopBorderWidth = this.maxBottomBorderWidth = -1;
					break;
				case 1:
				case 3:
					props = new ElementRowProps(this, src.props);
					this.maxTopBorderWidth = src.maxTopBorderWidth;
					this.maxBottomBorderWidth = src.maxBottomBorderWidth;
					break;
			}

			// Cell modes other than 0, 1 and 3 leave cellTable unset.
			switch (copyCells)
			{
				case 0:
					cellTable = src.getNumCells() > 0 ? new CellList(src.getNumCells(), this) : new CellList(this);
					break;
				case 1:
				case 3:
					cellTable = src.getNumCells() > 0 ? new CellList(src.getNumCells(), this) : new CellList(this);
					for (global::java.util.Iterator iter = src.cellTable.iterator(); iter.hasNext();)
					{
						ElementCell c = (ElementCell) iter.next();
						// Each source cell is copied, so the two rows do not share cell objects.
						cellTable.add(new ElementCell(c,true,true));
					}
					break;
			}
		}

		/// <summary>
		/// Add the specified ElementCell to the ElementRow.
		/// </summary>
		/// <param name="cell">
		///            the ElementCell to add </param>
		public virtual void addCell(ElementCell cell)
		{
			cell.setParent(this);
			cellTable.add(cell);
		}

		/// <summary>
		/// Calculate everything we can without referring back to child elements/parent elements. This allows
		/// 1st pass positioning (say paragraphs) without first handling adjacent ones (say page numbering).
		/// This also allows proper machine adjusting of widths (for auto-size and such) before calculating rects.
		/// </summary>
		/// <param name="parent"> containing table </param>
		public virtual void calcRect(ElementTable parent)
		{
			// clear the row rect.
			for (int i = 0; i < cellTable.size(); i++)
			{
				// Nested tables are laid out first, because the row bounds below read their row
				// rects.
				for (global::java.util.ListIterator li = getCell(i).getBody().listIterator(); li.hasNext();)
				{
					Element el = (Element) li.next();
					if (el.getType() == 15)
					{
						for (int row = 0; row < ((ElementTable) el).getNumRows(); row++)
						{
							((ElementTable) el).getRow(row).calcRect((ElementTable) el);
						}
					}
				}
			}

			// determine actual bounds of row by going through cells and their contents
			int maxY = 0;
			// The MaxValue - 1 start together with maxY 0 means that, when no content is found,
			// maxY < minY. That condition is the empty-row test below.
			int minY = int.MaxValue - 1;

			for (global::java.util.Iterator iter = cellTable.iterator(); iter.hasNext();)
			{
				ElementCell cell = (ElementCell) iter.next();
				// A vertically merged cell is measured only on its last row. Its content is taken
				// from the merge parent, so the earlier rows of the merge do not claim the full
				// height.
				if (cell.isFirstVertMerged() || (cell.isChildVertMerged() && !cell.isLastVertMerged()))
				{
					continue;
				}
				bool childMerge = cell.isChildVertMerged();
				if (childMerge)
				{
					cell = cell.getVertMergeParent();
				}

				// now go through elements in body to find maximum size
				bool followThroughBreaks = true;
				// Stops scanning a cell's body after a real break or a row that breaks after it.
				// Content past that point belongs to a later page or column.
				for (global::java.util.ListIterator bodyIter = cell.getBody().listIterator(); bodyIter.hasNext() && followThroughBreaks;)
				{
					Element el = (Element) bodyIter.next();
					switch (el.getType())
					{
						case 1: // break
							// Break type 5 is passed through without ending the scan. Any other
							// break type stops it.
							if (((ElementBreak) el).getBreak() != 5)
							{
								followThroughBreaks = false;
							}
							break;
						case 6: // paragraph
						{
							ElementPara para = (ElementPara) el;
							RectangleInt paraRect = para.getRect();
							int pr = paraRect.y + paraRect.height;
							// add in bottom spacing BEFORE we move to the next table
							pr += para.getProps().getCalculatedSpacing().getCalculatedAfter(0,null);
							maxY = global::System.Math.Max(maxY, pr);
							// For a continued vertical merge, the content's top lies in an earlier
							// row, so only the bottom is used and minY is left alone.
							if (childMerge)
							{
								break;
							}
							minY = global::System.Math.Min(minY, paraRect.y);
							break;
						}
						case 15: // table
						{
							ElementTable tbl = (ElementTable) el;
							for (int row = 0; row < tbl.getNumRows(); row++)
							{
								ElementRow rowElement;
								RectangleInt rowRect;
								rowElement = tbl.getRow(row);
								rowRect = rowElement.getRect();
								maxY = global::System.Math.Max(maxY, rowRect.y + rowRect.height);
								if (!childMerge)
								{
									minY = global::System.Math.Min(minY, rowRect.y);
								}
								if (rowElement.getBreakAfter() != 0)
								{
									followThroughBreaks = false;
								}
							}
							break;
						}
					}
				}
			}

			// Padding starts from the table's value and takes the largest of any cell's padding,
			// so the tallest inset sets the row's padding.
			int maxPadTop = parent.getProps().getCalculatedPadding().getTop();
			int maxPadBottom = parent.getProps().getCalculatedPadding().getBottom();
			for (int i = 0; i < getNumCells(); i++)
			{
				ElementCellProps cp = getCell(i).getProps();
				maxPadTop = global::System.Math.Max(maxPadTop, cp.getCalculatedPadding().getTop());
				maxPadBottom = global::System.Math.Max(maxPadBottom, cp.getCalculatedPadding().getBottom());
			}

			// normally maxY is +, minY is -. If both same sign, add,  if different subtract. Add in cell padding.
			if (maxY < minY) //-V3022
			{ //-V3022
				// row was empty (minY should really be ignored as it is about pt->table position not an actual row height).
				if (maxY > rect.y)
				{
					rect.setBottom(maxY);
				}
				if (props.getCalculatedHeight() == 0)
				{
					return;
				}
				if (props.getCalculatedHeight() > 0)
				{
					if (maxY < props.getCalculatedHeight())
					{
						// Grows the height by the shortfall. Example: with a height setting of 300
						// and maxY 200, the height grows by 100.
						getRect().height += props.getCalculatedHeight() - maxY;
					}
					return;
				}
				getRect().height = -props.getCalculatedHeight();
				getRect().height += maxPadTop + maxPadBottom;
				return;
			}
			rect.y = minY;
			rect.height = maxY - minY;
			// An explicit height is applied only to rows that are not split across pages. For a
			// split row, each part keeps its own content height.
			if (this.getPreviousPage() == null && this.getNextPage() == null && props.getHeight() != null)
			{
				// A positive height means "at least" that value, and a negative height means
				// exactly its absolute value.
				if (props.getHeight().intValue() > 0)
				{
					rect.height = global::System.Math.Max(rect.height, props.getHeight().intValue());
				}
				else
				{
					rect.height = -props.getHeight().intValue();
				}
			}

			// Only the ones on the outer table matter - we draw the inside borders as part of the same cell instead of 
			// part of the two different cells.
			int topBorder = getMaxTopBorderWidth();
			// The row rect is widened by the outer top and bottom borders. Only the widest one in
			// each direction counts, so shared inside borders are counted once.
			rect.y -= topBorder;
			rect.height += topBorder + getMaxBottomBorderWidth();

			// add in padding to the cell bounds
			rect.height += maxPadTop + maxPadBottom;
		}

		/// <summary>
		/// Get the type of this Element.
		/// </summary>
		/// <returns> the type of this Element. </returns>
		/// <seealso cref= ElementFactory </seealso>
		public override int getType()
		{
			return 16;
		}

		/// <summary>
		/// Determine if we should break after this row. A "Row Break" - <SBR BREAK="COLUMN"></SBR>. </summary>
		/// <returns> <code>true</code> if we are to break after this row, <code>false</code> otherwise. </returns>
		public virtual int getBreakAfter()
		{
			return pageBreak;
		}

		/// <summary>
		/// Get the ElementRow that this row "is continued from" in the presence of auto-splits. This is not the same as
		/// getPreviousSibling() as that call returns the previous element on the "DOM Tree".
		/// </summary>
		/// <returns> Previous ElementRow, (this is frequently null). </returns>
		public virtual ElementRow getPreviousPage()
		{
			return previousPage;
		}

		/// <summary>
		/// Get the ElementRow that this row "is continuation of" in the presence of auto-splits.
		/// </summary>
		/// <returns> Next ElementRow, (this is frequently null). </returns>
		public virtual ElementRow getNextPage()
		{
			return nextPage;
		}

		/// <summary>
		/// Return the maximum width of the cells top border (for all cells).
		/// </summary>
		/// <returns> maximum width of border sides (in TWIPS). </returns>
		public virtual int getMaxTopBorderWidth()
		{
			// Uses the same -1 cache sentinel as the bottom border. The copy paths either carry
			// the cached value over with the props or reset it to -1 with fresh props.
			if (maxTopBorderWidth != -1)
			{
				return maxTopBorderWidth;
			}
			ElementTable parent = (ElementTable) getParentOfType(15);
			ElementRow aboveRow = null;
			if (parent != null)
			{
				// This uses rowIndex, the load-time index, to find the row above within this
				// page's table. It assumes the two indexes still line up.
				if (rowIndex != 0)
				{
					aboveRow = getTable().getRow(rowIndex - 1);
				}
			}

			int maxWidth = 0;
			int col = 0;
			global::java.util.Iterator iter = cellTable.iterator();
			while (iter.hasNext())
			{
				ElementCell thisCell = (ElementCell) iter.next();
				int thisWidth = thisCell.getProps().getCalculatedBorder().getTop().getTrueWidthTwips();
				if (aboveRow == null)
				{
					maxWidth = global::System.Math.Max(maxWidth, thisWidth);
				}
				else
				{
					int aboveInd = aboveRow.getIndex(col);
					if (aboveInd < 0 || aboveRow.getNumCells() <= aboveInd)
					{
						maxWidth = global::System.Math.Max(maxWidth, thisWidth);
					}
					else
					{
						ElementCell aboveCell = aboveRow.getCell(aboveInd);
						// When the cell above draws its bottom border, that border's width counts
						// instead of this cell's top.
						if (aboveCell.isDisplayedBorder("bottom", thisCell, "top"))
						{
							maxWidth = global::System.Math.Max(maxWidth, aboveCell.getProps().getCalculatedBorder().getBottom().getTrueWidthTwips());
						}
						else
						{
							maxWidth = global::System.Math.Max(maxWidth, thisWidth);
						}
					}
					col += thisCell.getNumHorzMerge();
				}
			}

			return maxTopBorderWidth = maxWidth;
		}

		/// <summary>
		/// Get the last ElementCell in the ElementRow.
		/// </summary>
		/// <returns> the last ElementCell in the ElementRow, <code>null</code> if there are none. </returns>
		/// <seealso cref= ElementCell </seealso>
		public virtual ElementCell getLastCell()
		{
			// An empty row makes get(-1) throw rather than return null.
			return (ElementCell) cellTable.get(cellTable.size() - 1);
		}

		/// <summary>
		/// Renders this object and all its children to a string.
		/// </summary>
		/// <seealso cref= #toString() </seealso>
		/// <param name="indent">
		/// the depth of this object with respect to the DOM tree. </param>
		/// <returns> a string containing the contents of this object on a single line. </returns>
		public virtual string toString(int indent)
		{
			global::java.lang.StringBuffer buff = new global::java.lang.StringBuffer("           ");
			for (int i = 0; i < indent; i++)
			{
				buff.append("               ");
			}
			buff.append("row:").append(global::java.lang.System.identityHashCode(this)).append("{").append(props.toString()).append(breakWithin ? "ColBrk" : "").append(pageBreak == 0 ? "" : ",Brk:" + pageBreak).append(",Rect:").append((object) rect);
			buff.append(",Cells:").append(cellTable.size());
			return buff.toString();
		}

		/// <summary>
		/// Return simple HTML representing this table (COASTS only).
		/// </summary>
		/// <returns> the HTML representing this cell or <code>""</code> if the cell has no HTML representation. 
		/// @since 1.8 </returns>
		public virtual string simpleHTML()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("<tr>");
			for (global::java.util.Iterator iter = cellTable.iterator();iter.hasNext();)
			{
				ElementCell cell = (ElementCell) iter.next();
				sb.Append(cell.simpleHTML());
			}
			sb.Append("</tr>");
			return sb.ToString();
		}

		/// <summary>
		/// Determine if this attribute (or the first paragraph attribute on the first cell in the row). </summary>
		/// <returns> </returns>
		public virtual bool isFullKeepWithNext()
		{
			if (getProps().getCalculatedKeepWithNext())
			{
				return true;
			}
			ElementParaProps para = getFirstParaProps();
			return para != null && para.getCalculatedKeepWithNext();
		}

		/// <summary>
		/// Determine if this attribute (or the first paragraph attribute on the first cell in the row). </summary>
		/// <returns> </returns>
		public virtual bool isFullKeepTogether()
		{
			if (getProps().getCalculatedKeepTogether())
			{
				return true;
			}
			ElementParaProps para = getFirstParaProps();
			return para != null && para.getCalculatedKeepTogether();
		}

		/// <summary>
		/// Find the first para in this row. Look in cell[0], but look in tables in there as well.
		/// </summary>
		public virtual ElementParaProps getFirstParaProps()
		{
			// Only the first cell is searched. Marks are skipped, and the search goes through
			// nested tables and body containers. Any other first element gives null.
			if (getNumCells() == 0 || getCell(0).getBody().size() == 0)
			{
				return null;
			}

			for (global::java.util.Iterator iter = getCell(0).getBody().iterator();iter.hasNext();)
			{
				Element el = (Element) iter.next();
				if (el is ElementMark)
				{
					continue;
				}
				if (el is ElementMarkEnd)
				{
					continue;
				}
				if (el is ElementPara)
				{
					return ((ElementPara) el).getProps();
				}
				if (el is ElementTable)
				{
					ElementTable tbl = (ElementTable) el;
					if (tbl.getNumRows() == 0)
					{
						return null;
					}
					return tbl.getRow(0).getFirstParaProps();
				}
				if (el is IElementBody)
				{
					for (global::java.util.Iterator iter2 = ((IElementBody) el).getElementBody().iterator();iter2.hasNext();)
					{
						Element el2 = (Element) iter2.next();
						if (el2 is ElementMark)
						{
							continue;
						}
						if (el2 is ElementMarkEnd)
						{
							continue;
						}
						if (el2 is ElementPara)
						{
							return ((ElementPara) el2).getProps();
						}
						net.obteren.env.TRAP.trap();
						return null;
					}
				}
				net.obteren.env.TRAP.trap();
				return null;
			}
			net.obteren.env.TRAP.trap();
			return null;
		}

		/// <summary>
		/// Duplicate an element. This makes a copy of the element and then duplicates its child
		/// elements into the new element. It does a copy based on the struct element
		/// passed in.
		/// </summary>
		/// <param name="copyProps"> what mechanism to use to copy the properties object,
		///                  use one of:
		///          <ul>
		///          <li>-1 = "clear" create a new Props (so the row acts as default)</li>
		///          <li> 0 = create new Props with everything null (so no inheritance to prev. row)</li>
		///          <li> 1 = create new Props with what props makes again (all inheritance)</li>
		///          <li> 2 = completely share the same Props among the rows (NEVER USE UNLESS YOU KNOW WHAT YOU ARE DOING!)</li>
		///          <li> 3 = create new Props with what parent row of what its making is pointing to (full inheritance)</li>
		///          </ul>
		///          the purpose of all the options is that for sharing (copying to the same source document) then the
		///          same parent is used and we need the full inheritance, but for copying to a different document we want
		///          to clear the inheritance so we only get what is explicity set in the row itself. </param>
		/// <param name="copyBody"> what mechanism to use to copy the body of the element: if body==
		///              <code>Element.COPY_NONE</code> then do not copy body;
		///              if <code>Element.COPY_EMPTY</code> keep empty body elements (so if the copyProps
		///              is
		///              <code>Element.COPY_FULL or COPY_INHERIT</code> then orig parents are not messed up;
		///              if <code>Element.COPY_FULL</code> then copy child elements;
		///              if <code>Element.COPY_INHERIT</code> to inherit child elements
		///              (NEVER USE unless you know what your doing!)
		///              @since 1.12
		///              @since 1.11 </param>
		/// <returns> Element  a dup of "this" with its own distinct <code>ElementProps</code> and ArrayList. </returns>
		/// <seealso cref= #COPY_EMPTY </seealso>
		/// <seealso cref= #COPY_FULL </seealso>
		/// <seealso cref= #COPY_INHERIT </seealso>
		/// <seealso cref= #COPY_ADJUSTED </seealso>
		/// <seealso cref= #COPY_NONE </seealso>
		public virtual ElementRow duplicate(int copyProps, int copyBody)
		{
			// The copy constructor shares props and the cell list. The switches below replace
			// them, so only a copy mode of 2 keeps props shared with this row.
			ElementRow rowNew = new ElementRow(this);
			switch (copyProps)
			{
				case 0:
				{
					rowNew.props = new ElementRowProps(rowNew);
					rowNew.maxTopBorderWidth = rowNew.maxBottomBorderWidth = -1;
					break;
				}
				case 1:
				case 3:
				{
					rowNew.props = new ElementRowProps(rowNew, props);
					rowNew.maxTopBorderWidth = maxTopBorderWidth;
					rowNew.maxBottomBorderWidth = maxBottomBorderWidth;
					break;
				}
			}

			switch (copyBody)
			{
				case 0:
				{
					rowNew.cellTable = getNumCells() > 0 ? new CellList(this.getNumCells(), rowNew) : new CellList(rowNew);
					break;
				}
				case 1:
				case 3:
				{
					rowNew.cellTable = getNumCells() > 0 ? new CellList(this.getNumCells(), rowNew) : new CellList(rowNew);
					for (global::java.util.Iterator iter = cellTable.iterator();iter.hasNext();)
					{
						ElementCell cell = (ElementCell) iter.next();
						// Each cell is duplicated with body mode 3, whatever copyBody is, so a
						// copied row always gets full copies of its cells' bodies.
						cell = cell.duplicate(copyProps, 3);
						rowNew.cellTable.add(cell);
					}
					break;
				}
				// Unknown body modes, including 2 and -1, are rejected. Unknown props modes fall
				// through and keep the shared props.
				default:
				{
					throw new global::java.lang.IllegalArgumentException("illegal copy mode " + copyBody);
				}
			}
			return rowNew;
		}

		/// <summary>
		/// Create a new Row.
		/// </summary>
		public ElementRow()
		{
			ctor();
			cellTable = new CellList(this);
		}

		/// <summary>
		/// Create a new ElementRow.
		/// </summary>
		/// <param name="numColumns"> </param>
		public ElementRow(int numColumns)
		{
			ctor();
			cellTable = (numColumns <= 0 ? new CellList(this) : new CellList(numColumns, this));
		}

		/// <summary>
		/// Fix the props item to point to the right props. To keep an orig one and make YOUR own.
		/// @since 3.0.8
		/// </summary>
		public virtual void duplicateProps()
		{
			props = new ElementRowProps(this, props);
		}

		/// <summary>
		/// Set the Element that this row "is continued from" in the presence of auto-splits. This is not the same as
		/// getPreviousSibling() as that call returns the previous element on the "DOM Tree".
		/// </summary>
		/// <param name="previous"> Previous element. </param>
		public virtual void setPreviousPage(Element previous)
		{
			previousPage = (ElementRow) previous;
		}

		/// <summary>
		/// Set the Element that this row "is continuation of" in the presence of auto-splits.
		/// </summary>
		/// <param name="next"> Next element. </param>
		public virtual void setNextPage(Element next)
		{
			nextPage = (ElementRow) next;
		}

		/// <summary>
		/// Copy the source ElementRow onto this element, overriding the fields to only contain the values in the passed
		/// one.
		/// </summary>
		/// <param name="src"> Src row. dn </param>
		/// <param name="copyCells"> Should the row contents be copied? </param>
		/// <param name="copyProps"> Should the row properties be copied. </param>
		public virtual void assign(ElementRow src, bool copyCells, bool copyProps)
		{
			// When copyProps is false, a new props object is still made that inherits from the
			// source. Either way, this row ends up with the source's property values.
			if (copyProps)
			{
				props.assign(src.props);
			}
			else
			{
				props = new ElementRowProps(this, src.props);
			}
			rowIndex = src.rowIndex;
			duplicatedHeader = src.duplicatedHeader;
			breakWithin = src.breakWithin;
			pageBreak = src.pageBreak;
			hidden = src.hidden;
			rect = new RectangleInt(src.rect);
			// When copyCells is false, the existing cells are kept as they are.
			if (copyCells)
			{
				cellTable = src.getNumCells() > 0 ? new CellList(src.getNumCells(), this) : new CellList(this);
				for (global::java.util.Iterator iter = src.cellTable.iterator(); iter.hasNext();)
				{
					ElementCell c = (ElementCell) iter.next();
					cellTable.add(new ElementCell(c,true,true));
				}
			}
		}

		/// <summary>
		/// Return the full row index given the row index in this column only.
		/// @since 3.0.0. </summary>
		/// <returns> the full row index. </returns>
		public virtual int getFullRowIndex()
		{
			ElementTable table = getTable();
			if (table.getPreviousPage() == null)
			{
				return rowIndex;
			}
			int header = table.getNumHeaderRows();
			// Header rows repeat on every page, so their index is the same on each page. Body rows
			// are offset by where this page's body starts. Example: 2 header rows, body starting
			// at 10, and rowIndex 3 give 11.
			if (rowIndex < header)
			{
				return rowIndex;
			}
			return table.getFirstNonHeaderRowIndex() + rowIndex - header;
		}

		/// <summary>
		/// Set the index of this ElementRow when it was first loaded (never changes due to fix-ups or resizes).
		/// @since 1.11 </summary>
		/// <param name="rowIndex"> New rowIndex value. </param>
		public virtual void setRowIndex(int rowIndex)
		{
			this.rowIndex = rowIndex;
		}

		/// <summary>
		/// Return if this row was duplicated from the header on a new page. </summary>
		/// <returns> <code>true</code> if the row was duplicated from the header. </returns>
		public virtual bool isDuplicatedHeader()
		{
			return duplicatedHeader;
		}

		/// <summary>
		/// Set if this element was duplicated from the header on a new page. </summary>
		/// <param name="duplicatedHeader"> <code>true</code> if the row was duplicated from the header. </param>
		public virtual void setDuplicatedHeader(bool duplicatedHeader)
		{
			this.duplicatedHeader = duplicatedHeader;
		}

		/// <summary>
		/// Gets the "hidden" status of the object. </summary>
		/// <returns> <code>true</code> if the element is NOT visible at all.
		/// @since 1.7 </returns>
		public virtual bool isHidden()
		{
			return hidden;
		}

		/// <summary>
		/// Set this element "hidden".
		/// </summary>
		/// <param name="hidden"> <code>true</code> if this element should not be displayed at all.
		/// @since 1.7 </param>
		public virtual void setHidden(bool hidden)
		{
			this.hidden = hidden;
		}

		/// <summary>
		/// Adds the specified ElementCell in the ElementRow at the specified index.
		/// </summary>
		/// <seealso cref= #deleteCells </seealso>
		/// <seealso cref= #removePropBody </seealso>
		/// <seealso cref= #removeAllBody </seealso>
		/// <param name="ind">
		///            the index at which the new element should be added </param>
		/// <param name="cell">
		///            the elements to add </param>
		/// <exception cref="IndexOutOfBoundsException">
		///             if the index is less than 0 or greater than
		///             <code>getNumCells()</code> </exception>
		public virtual void addCell(int ind, ElementCell cell)
		{
			cell.setParent(this);
			cellTable.add(ind, cell);
		}

		/// <summary>
		/// Strip the soft elements from all the cells in this row.
		/// @since 1.6 </summary>
		public override void stripSoftElements()
		{
			for (global::java.util.Iterator iter = cellTable.iterator();iter.hasNext();)
			{
				ElementCell cell = (ElementCell) iter.next();
				cell.stripSoftElements();
			}
		}

		/// <summary>
		/// Delete colNum column. If the column is marked as HorizMerged (double size) then all it gets is shrunk by one,
		/// otherwise the cell gets deleted.
		/// @since 1.12 </summary>
		/// <param name="colNum"> column to remove. </param>
		public virtual void removeCellWithShift(int colNum)
		{
			int c = getIndex(colNum);
			if (c < 0 || getNumCells() <= c)
			{
				return;
			}
			ElementCell cell = getCell(c);
			// A single-column cell is removed. A wider cell loses one column of its span instead,
			// so the cells after it keep their positions.
			if (cell.getNumHorzMerge() == 1)
			{
				deleteCells(c, 1);
			}
			else
			{
				net.obteren.env.TRAP.trap();
				net.obteren.env.TRAP.trap(cell.isVertMerged());
				cell.setNumHorzMerge(cell.getNumHorzMerge() - 1);
			}
		}

		/// <summary>
		/// Snips out the given column and row and returns it. Note that the return can be null if a continuation row
		/// starts
		/// before this row. This is used by page break hunting code to split a "continued" vert merged cell.
		/// <para>NOTE: this may be a bit confusing, especially as the panels tend to be multi-pages width-wise to boot.<br>
		/// It is searching in a local area on the original from-the-file table for the position specified (region determined
		/// by the
		/// columnsPerPage) at the widths calculated in columnWidths. It takes off numColumns columns (ie columnsPerPage) and
		/// returns them. The minimum area that can be taken off is one complete (perhaps vert merged) cell. Everything after
		/// is shifted over (added to the after values). The calculated width is taken off the element row width. </para>
		/// <para>The returned element row uses a COPY of the from-the-file based top/bottom rect. This way top adjustments
		/// can be done
		/// with adjust top and bottom.</para>
		/// </summary>
		/// <param name="startColumn"> the column number (can be past end of table) to start a new row from. </param>
		/// <param name="numColumns"> the number of columns in the row. </param>
		/// <param name="columnWidths"> List of widths of columns in the table (one per column) in twips. </param>
		/// <param name="prevRow"> the previous row in this page table (must be a row). </param>
		/// <returns> the new row - it will have the exact width of columnWidths - the number of columns
		/// asked for.
		/// @since 3.0.0 </returns>
		public virtual ElementRow take(int startColumn, int numColumns, global::java.util.List columnWidths, ElementRow prevRow)
		{
			// Mode 3 copies the props with full inheritance, and cells are copied with mode 0, so
			// the new row starts with an empty cell list. Cells are then moved into it from this
			// row.
			ElementRow newRow = new ElementRow(this, 3, 0);
			// The row width before splitting. It is used at the end to scale both rects in
			// proportion to their new twip widths.
			float multForWidth = newRow.props.getWidthTwips();
			int twipsExcess = 0;
			// twipsExcess is the total width of the columns to the right of the taken range. It is
			// later removed from the new row's trailing space.
			for (int col = startColumn + numColumns; col < columnWidths.size(); col++)
			{
				twipsExcess += ((ColumnAutoWidth) columnWidths.get(col)).getColumnWidth();
			}

			// before has been turned into after and the before we need to shift by
			// the width of the before columns in the original row.
			net.obteren.env.TRAP.trap(getProps().getCellsBefore() != 0);

			// the distance to the cell that we are on for the starting point.
			int cell;
			int offset = startColumn;
			int width;
			// Finds the cell that holds startColumn. offset ends as the column's position inside
			// that cell. Example: spans 3,2 with startColumn 4 give cell 1 and offset 1.
			for (cell = 0;cell < getNumCells();cell++)
			{
				width = getCell(cell).getNumHorzMerge();
				if (width > offset)
				{
					break;
				}
				offset -= width;
			}

			if (cell < getNumCells())
			{
				// startColumn falls inside a merged cell. The cell is split so this row keeps the
				// leading offset columns and a copy takes the remaining columns.
				if (offset > 0)
				{
					//for the wierd case where an cell covers 2 ranges, cut off the leading one.
					ElementCell fromCell = getCell(cell);
					ElementCell newCell = new ElementCell(fromCell, false, true);
					newCell.setNumHorzMerge(fromCell.getNumHorzMerge() - offset);
					fromCell.setNumHorzMerge(offset);

					//since we are going to chop this cell in half set the vert merge parent
					if (newCell.isChildVertMerged())
					{
						ElementCell vertParent;
						// A split child of a vertical merge is re-pointed to the first cell of the
						// previous row in this page table, or that cell's own merge parent.
						if (prevRow != null && prevRow.getNumCells() > 0)
						{
							vertParent = prevRow.getCell(0);
							if (vertParent.isChildVertMerged())
							{
								vertParent = vertParent.getVertMergeParent();
							}
						}
						else
						{
							net.obteren.env.TRAP.trap();
							vertParent = new ElementCell(newCell.getVertMergeParent(), false, true);
						}
						newCell.setVertMergeParent(vertParent);
					}

					int width3 = 0;
					int group;
					// Each half's width is summed from the column widths. Columns past the end of
					// the list add nothing.
					for (group = cell;group < cell + fromCell.getNumHorzMerge();group++)
					{
						if (columnWidths.size() > group)
						{
							width3 += ((ColumnAutoWidth) columnWidths.get(group)).getColumnWidth();
						}
					}
					fromCell.getProps().setWidthAndTwips(width3);
					width3 = 0;
					for (group = cell + fromCell.getNumHorzMerge(); group < cell + fromCell.getNumHorzMerge() + newCell.getNumHorzMerge(); group++)
					{
						if (columnWidths.size() > group)
						{
							width3 += ((ColumnAutoWidth) columnWidths.get(group)).getColumnWidth();
						}
					}
					newCell.getProps().setWidthAndTwips(width3);

					// Inserting the split part and moving past the leading half makes the loop
					// below start taking at the split part.
					cellTable.add(cell + 1, newCell);
					cell++;
				}

				//case where startColumn lands on a cell. Or a cell in the middle of a range when NOT the leading cell.
				while (numColumns > 0 && cell < getNumCells())
				{
					ElementCell fromCell = getCell(cell);
					cellTable.remove(cell);
					newRow.addCell(fromCell);
					numColumns -= fromCell.getNumHorzMerge();
				}

				//denote end of table and turning before into an after if a new table will be appearing after
				net.obteren.env.TRAP.trap(props.getTwipsBefore() != 0);
				newRow.props.setTwipsBefore(0);

				// numColumns has already been reduced here. When the taken range reaches the end
				// of the grid, the trailing space moves to the new row, less the width of the
				// columns after the range, and never below 0.
				if (startColumn + numColumns >= getTrueNumCells())
				{
					props.setTwipsAfter(0);
					newRow.props.setTwipsAfter(global::System.Math.Max(0, newRow.props.getTwipsAfter() - twipsExcess));
				}
				else
				{
					newRow.props.setTwipsAfter(0);
				}
			}
			else
			{
				//startColumn past end - new row all empty space.
				newRow.props.setCellsAfter(numColumns);
				width = 0;
				for (int col = startColumn;col < startColumn + numColumns && col < columnWidths.size();col++)
				{
					width += ((ColumnAutoWidth) columnWidths.get(col)).getColumnWidth();
				}
				newRow.props.setTwipsAfter(width);

				//adjust old row row width as we are taking wholesale just the after.
				props.setTwipsAfter(global::System.Math.Max(0, props.getTwipsAfter() - newRow.props.getTwipsAfter()));
				props.setCellsAfter(global::System.Math.Max(0, props.getCellsAfter() - newRow.props.getCellsAfter()));
			}

			// set the new element row widths.
			props.setWidthAndTwips(calcRowWidth());
			newRow.props.setWidthAndTwips(newRow.calcRowWidth());

			// handle the "from rect" (copies so adjust top and adjust bottom do not mess up the template.docx). 
			float pct = props.getWidthTwips() / multForWidth;
			// f2i rounds toward zero using Java's float-to-int rules, with no exception on
			// overflow.
			rect.width = ByteCodeHelper.f2i(pct * rect.width);

			pct = newRow.props.getWidthTwips() / multForWidth;
			newRow.rect.width = ByteCodeHelper.f2i(pct * newRow.rect.width); // try to reset rect for partial cell
			return newRow;
		}

		/// <summary>
		/// Remove all the ElementCells in the ElementRow.
		/// </summary>
		public virtual void removeCells()
		{
			cellTable.clear();
		}

		/// <summary>
		/// Return the column given the cell index in this row.
		/// @since 1.6 </summary>
		/// <param name="cellIndex"> Index of the cell of interest. </param>
		/// <returns> the column index. </returns>
		public virtual int getColumn(int cellIndex)
		{
			int result = getProps().getCellsBefore();
			for (int i = 0;i < cellIndex;i++)
			{
				result += getCell(i).getNumHorzMerge();
			}
			return result;
		}

		/// <summary>
		/// Get the ElementCell index of an ElementCell. NOTE: in some cases the ElementCell cannot be found because the
		/// merges in the column do not line up. In that case either figure out some index that gets you there, or the
		/// caller will have to fake it. Since we don't know which cell we want, but just which index will get us
		/// close
		/// right now all callers fake it.
		/// </summary>
		/// <param name="cell"> Cell to find index of. </param>
		/// <returns> Index of cell. Not range checked.
		/// @throws java.lang.IndexOutOfBoundsException if cell is not found in row. </returns>
		public virtual int getIndex(ElementCell cell)
		{
			for (int i = 0; i < cellTable.size(); i++)
			{
				if (getCell(i).getReferenceId() == cell.getReferenceId())
				{
					return i;
				}
			}
			// Unlike cellToInd, a missing cell throws here instead of returning -1.
			throw new global::java.lang.IndexOutOfBoundsException("cell is not in this row");
		}

		/// <summary>
		/// Get the ElementCell at a given column position. The list must be in MS-WORD format (take up ALL space -except
		/// for empty cells at beginning and end with both row size and cell size taking into account verticals - and NOT
		/// AUTO WIDTHS!! Will return an element or null in the case that the column points to a skip cell that is past the
		/// end of the cells in the method, and stops at the first cell that will do so.
		/// @since 1.11 </summary>
		/// <param name="trueColOn"> Column number in complete grid (including cells implied before and after and past end). </param>
		/// <returns> Actual cell that position is within (or null). </returns>
		public virtual ElementCell getTrueCell(int trueColOn)
		{
			// A column past the end gives the index getNumCells(), so the get throws.
			return getCell(getIndex(trueColOn));
		}

		/// <summary>
		/// Return the column that a specific cell refers to. This uses twips as the column unit (not column number). </summary>
		/// <param name="cell"> </param>
		/// <returns> The column number. </returns>
		public virtual int _cellToCol(ElementCell cell)
		{
			int width = 0;
			for (int i = 0; i < getNumCells(); i++)
			{
				ElementCell cellThis = getCell(i);
				if (cellThis.getReferenceId() == cell.getReferenceId())
				{
					return width;
				}
				width += cellThis.getProps().getWidthTwips();
			}
			// The result is a twip offset from the first cell, not a column number, and leaves out
			// twipsBefore.
			return -1;
		}

		/// <summary>
		/// Check if two ElementRows are equal. Checks the hashCode of the properties.
		/// why hashCode instead of equals? performance, speed. then equals if the are the same
		/// hashCode. (a call to equals can cause more hashCode calls).
		/// </summary>
		/// <param name="obj">
		///            the ElementRow to check equality on </param>
		/// <returns> <code>true</code> if the ElementRows are the same, <code>false</code> otherwise. </returns>
		public override bool equals(object obj)
		{
			if (!(obj is ElementRow))
			{
				return false;
			}
			ElementRow eR = (ElementRow) obj;
			if (!eR.props.equals(props))
			{
				return false;
			}
			if (eR.breakWithin != breakWithin)
			{
				return false;
			}
			if (eR.pageBreak != pageBreak)
			{
				return false;
			}
			if (eR.hidden != hidden)
			{
				return false;
			}
			if (!eR.rect.equals(rect))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Check if the cells of two ElementRows are the same cell objects.
		/// </summary>
		/// <param name="row">
		///            the ElementRow to check </param>
		/// <returns> <code>true</code> if the ElementRows are the same, <code>false</code> otherwise.
		/// @since 1.7 </returns>
		public virtual bool cellsAreEqual(ElementRow row)
		{
			if (row.getNumCells() != getNumCells())
			{
				return false;
			}

			for (int i = 0; i < cellTable.size(); i++)
			{
				// Cells are compared by reference, not by value.
				if (getCell(i) != row.getCell(i))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Return the hashcode for the element.
		/// </summary>
		/// <returns> the hashcode for the element. </returns>
		public override int hashCode()
		{
			// Uses the same fields as equals through props and rect, so equal rows give equal
			// hashes.
			return props.hashCode() ^ rect.hashCode();
		}

		/// <summary>
		/// Snap a row breaking this row exactly between the last cell and the one before. This creates a "narrow" one
		/// column row.
		/// </summary>
		/// <returns> the new tail (the last cell snapped in its own row).
		/// @since 3.0.0 </returns>
		public virtual ElementRow snapshot()
		{
			ElementRow tail = new ElementRow(this, 3, 1);
			if (tail.cellTable.size() > 0)
			{
				// The tail keeps copies of every cell except the last, which is replaced by the
				// last cell's snapshot.
				tail.cellTable.remove(tail.cellTable.size() - 1);
				tail.addCell(getLastCell().snapshot());
			}
			return tail;
		}

		/// <summary>
		/// Determine if we should break after each cell. </summary>
		/// <returns> <code>true</code> if we are to break after each cell, <code>false</code> if we should
		/// continue. </returns>
		public virtual bool isBreakWithin()
		{
			return breakWithin;
		}

		/// <summary>
		/// Set if we should break after each cell. </summary>
		/// <param name="breakWithin"> if <code>true</code>, break after each cell. </param>
		public virtual void setBreakWithin(bool breakWithin)
		{
			this.breakWithin = breakWithin;
		}

		/// <summary>
		/// Set if we should break after this table. </summary>
		/// <param name="brk"> if not 0 then we should break after this table. </param>
		public virtual void setBreakAfter(int brk)
		{
			pageBreak = brk;
		}

		/// <summary>
		/// Set this (and its props) to match the difference is a file one was copied to a doc one. Need to call after file
		/// only changes are complete so the info reflects the change. For certain properties we redo type because of the
		/// implicit to explicit change which will do IE vs FF differently than we need. </summary>
		/// <param name="desiredProperties"> Original from-the-file properties. </param>
		public override void setDiffAsExplicit(Element desiredProperties)
		{
			getProps().setDiffAsExplicit(((ElementRow) desiredProperties).getProps());
		}

		/// <summary>
		/// Returns a human readable representation for this object such as
		/// <code>'ElementRow {contents = Row-0 0-0 para-0, width = 0}'</code> </summary>
		/// <returns> a <CODE>String</CODE> containing the textual representation of this
		/// <CODE>Element</CODE> object </returns>
		public override string toString()
		{
			return toString(0);
		}

		/// <summary>
		/// Reverse the order of the cells in this row, swapping the before and after settings.
		/// </summary>
		public virtual void reverseCells()
		{
			// Cells are added to the new list in reverse order, and column indexes are reassigned
			// starting after the old trailing cells. The before and after pairs are then swapped
			// so the grid stays aligned.
			CellList oldCells = cellTable;
			cellTable = getNumCells() > 0 ? new CellList(getNumCells(), this) : new CellList(this);
			for (int i = oldCells.size() - 1; i >= 0; i--)
			{
				cellTable.add((ElementCell) oldCells.get(i));
			}

			int col = getProps().getCellsAfter();
			for (global::java.util.Iterator iter = cellTable.iterator(); iter.hasNext();)
			{
				ElementCell cell = (ElementCell) iter.next();
				cell.setColumnIndex(col);
				col += cell.getNumHorzMerge();
			}

			int cellsBefore = getProps().getCellsBefore();
			int twipsBefore = getProps().getTwipsBefore();
			getProps().setCellsBefore(getProps().getCellsAfter());
			getProps().setTwipsBefore(getProps().getTwipsAfter());
			getProps().setCellsAfter(cellsBefore);
			getProps().setTwipsAfter(twipsBefore);
		}

		/// <summary>
		/// Adjust the horizontal merge of each cell in this row.
		/// </summary>
		/// <param name="adjust"> the adjustment per column. </param>
		public virtual void adjustHorizMerge(int[] adjust)
		{
			int col = 0;
			for (int i = 0; i < getNumCells(); i++)
			{
				ElementCell cell = getCell(i);
				// The span is read before the adjustment, so col follows each cell's original grid
				// position.
				int span = cell.getNumHorzMerge();
				cell.adjustHorizMerge(adjust, col);
				col += span;
			}
		}

		/// <summary>
		/// Return if all the cells in this row are empty.
		/// </summary>
		/// <param name="blankIsEmpty"> passed to each cell's empty check. </param>
		/// <returns> <code>true</code> if every cell is empty. </returns>
		public virtual bool isEmpty(bool blankIsEmpty)
		{
			for (global::java.util.Iterator iter = cellTable.iterator(); iter.hasNext();)
			{
				ElementCell cell = (ElementCell) iter.next();
				if (!cell.isEmpty(blankIsEmpty))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Return whether this row has any cells.
		/// </summary>
		/// <returns> <code>true</code> if the row has at least one cell. </returns>
		public virtual bool hasCells()
		{
			return getNumCells() > 0;
		}

		/// <summary>
		/// Return the whether the row as any formatting or if a perfectly empty row. </summary>
		/// <returns> true if any information. </returns>
		public virtual bool hasFormatting()
		{
			return getProps().isSet();
		}

		/// <summary>
		/// Return if this row has any break element in it and nothing else (and that to be a column break).
		/// </summary>
		/// <returns> <code>true</code> if there is a break (no element if no cell */
		/// @since 1.8 </returns>
		public virtual bool isOnlyCellBreak()
		{
			// The row must hold exactly one cell whose body is a single break element.
			return getNumCells() == 1 && getCell(0).getBody().size() == 1 && getCell(0).getBody().get(0) is ElementBreak;
		}

		/// <summary>
		/// Return the type of this element when being queried by XPath.
		/// </summary>
		/// <returns> the XPath type of this element. </returns>
		/// <since> 1.8
		/// @since 2.0.0 </since>
		public override string queryableName()
		{
			return "rows";
		}

		/// <summary>
		/// Flag this element as marked for removal.
		/// @since 3.0.0
		/// </summary>
		public virtual void markForRemoval()
		{
			adin = true;
		}

		/// <summary>
		/// Return if this element has been marked for removal. This element will disappear on the next prune/fixup of its
		/// parent
		/// table/section.
		/// @since 3.0.0
		/// </summary>
		public virtual bool isRemovePending()
		{
			return adin;
		}

		/// <summary>
		/// Scale this (and it's children).
		/// <para>This is primarily used for the zoom-to-fit-width for RTF files (which compute all element widths bigger
		/// than the physical space so just one page horizontally comes out). Because of the splitting requirement, the
		/// width of an element of an unknown width 1 out of 100 must be 90 or smaller or it will be put on the next page.
		/// For pure auto-sizing, we know when to stop calculating widths, so 100 is OK.
		/// </para>
		/// </summary>
		/// <param name="section"> The section to get the size of the page. </param>
		/// <param name="pct"> How much to scale. </param>
		/// <seealso cref= ElementSection#resizeElement() </seealso>
		public override void scale(ElementSection section, double pct)
		{
			base.scale(section, pct);
			// Only widths of type 'd' are scaled. Other width types are left unchanged.
			if (props.getCalculatedWidth().getType().charValue() == 'd')
			{
				props.setWidthAndTwips(Element.scaleWidth(props.getCalculatedWidth().getWidth().intValue(), pct));
			}
			Element.scaleRect(section, rect, pct);
			// The height is always replaced by the scaled calculated height, which becomes an
			// explicit setting.
			props.setHeight(global::java.lang.Integer.valueOf(Element.scaleWidth(props.getCalculatedHeight(), pct)));
		}

		/// <summary>
		/// Create a new Element for a "DOM going into Java".
		/// </summary>
		/// <param name="fields"> the fields from the DOM Element. </param>
		public ElementRow(net.obteren.document.atweb.ElementRowFields fields) : base((net.obteren.document.atweb.ElementFields) fields)
		{
			if (fields.rowIndex != null)
			{
				rowIndex = fields.rowIndex.intValue();
			}
			if (fields.duplicatedHeader != null)
			{
				duplicatedHeader = fields.duplicatedHeader.booleanValue();
			}
			if (fields.breakWithin != null)
			{
				breakWithin = fields.breakWithin.booleanValue();
			}
			if (fields.pageBreak != null)
			{
				pageBreak = fields.pageBreak.intValue();
			}
			if (fields.rect != null)
			{
				rect = fields.rect;
			}
			if (fields.hidden != null)
			{
				hidden = fields.hidden.booleanValue();
			}
			if (fields.previousPage != null)
			{
				previousPage = fields.previousPage;
			}
			if (fields.nextPage != null)
			{
				nextPage = fields.nextPage;
			}
			if (fields.isRemovePending != null)
			{
				adin = fields.isRemovePending.booleanValue();
			}
			// Props are always created bound to this row. When no props are given, defaults are
			// used.
			props = fields.props != null ? new ElementRowProps(this, fields.props) : new ElementRowProps(this);
			// The cell list always starts empty here. Cells are added afterwards.
			cellTable = new CellList(this);
		}

		Element IElementPageBreak.getPreviousPage()
		{
			return getPreviousPage();
		}

		Element IElementPageBreak.getNextPage()
		{
			return getNextPage();
		}

		/// <summary>
		/// The list of cells in the ElementRow. Sets the parent of each added cell to the owning row.
		/// </summary>
		[Serializable]
		public partial class CellList : global::java.util.ArrayList
		{
			/// <summary>
			/// Insert the specified element at the specified location, sets parent of element to the owning row.
			/// </summary>
			public virtual void add(int index, ElementCell element)
			{
				base.add(index, element);
				// The parent is set after insertion, so every cell in the list points back to the
				// owning row.
				element.setParent(parent);
			}

			/// <summary>
			/// Add the specified element at the end of the List, sets parent of element to the owning row.
			/// </summary>
			public virtual bool add(ElementCell elementCell)
			{
				bool b = base.add(elementCell);
				elementCell.setParent(parent);
				return b;
			}

			/// <summary>
			/// Create an empty list owned by the given row.
			/// </summary>
			internal CellList(ElementRow row)
			{
				parent = row;
			}

			/// <summary>
			/// Create an empty list with the given capacity owned by the given row.
			/// </summary>
			internal CellList(int initialCapacity, ElementRow row) : base(initialCapacity)
			{
				parent = row;
			}

			/// <summary>
			/// Remove from the specified position of the List to the specified end position.
			/// </summary>
			protected override void removeRange(int fromIndex, int toIndex)
			{
				base.removeRange(fromIndex, toIndex);
			}

			/// <summary>
			/// Add all the elements from the specified Collection at the end of the List,
			/// sets parent of element to the owning row.
			/// </summary>
			/// <param name="c"> the specified Collection </param>
			public override bool addAll(global::java.util.Collection c)
			{
				bool b = base.addAll(c);
				// Parents are set by iterating the collection again after the insert.
				for (global::java.util.Iterator i = c.iterator(); i.hasNext();)
				{
					ElementCell elementCell = (ElementCell) i.next();
					elementCell.setParent(parent);
				}
				return b;
			}

			/// <summary>
			/// Add all the elements from the specified Collection into the List starting at the specified position,
			/// sets parent of element to the owning row.
			/// </summary>
			/// <param name="index"> the index at which to start insertion </param>
			/// <param name="c"> the specified Collection </param>
			public override bool addAll(int index, global::java.util.Collection c)
			{
				bool b = base.addAll(index, c);
				for (global::java.util.Iterator i = c.iterator(); i.hasNext();)
				{
					ElementCell elementCell = (ElementCell) i.next();
					elementCell.setParent(parent);
				}
				return b;
			}

			public override void add(int i, object obj)
			{
				// The untyped overloads route through the typed ones, so parent linking also
				// happens there. Non-cell objects fail the cast.
				add(i, (ElementCell) obj);
			}

			public override bool add(object obj)
			{
				return add((ElementCell) obj);
			}
		}
	}

}
