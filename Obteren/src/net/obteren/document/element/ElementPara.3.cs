using System;

namespace net.obteren.document.element
{
	[Serializable]
	public class ElementPara : ElementLine, net.obteren.document.IElementBody, net.obteren.document.element.IElementPageBreak
	{
		/// <summary> <b>Internal Use Only</b>.  Use ElementSection.createPara().
		/// Create a new para for this section.
		/// </summary>
		public ElementPara() : base()
		{
			// startAt is set before ctor. Each constructor makes its own IntProperty, so
			// paragraphs never share a startAt.
			startAt = new net.obteren.util.IntProperty(1);
			ctor();
		}

		/// <summary> <b>Internal Use Only</b>.
		/// Get a pointer to the para's props, both raw and calculated.
		/// </summary>
		/// <returns> props, raw and calculated. 
		/// </returns>
		public virtual ElementParaProps getProps()
		{
			return props;
		}

		/// <summary> <b>Internal Use Only</b>.
		/// Get the elements of the body of a document.
		/// </summary>
		/// <returns> elements in the body.
		/// </returns>
		public virtual net.obteren.document.element.ListBody getElementBody()
		{
			return body;
		}

		/// <summary> Is this a "empty"? paragraph - one consisting of a single space.
		/// </summary>
		/// <returns>true if this is a single space.
		/// </returns>
		public virtual bool isEmpty()
		{
			// Null or empty body counts as empty. A body with several elements is never empty. A
			// single element counts as empty only when it is an ElementChar.
			if ((body == null) || (body.size() == 0))
				return true;
			if (body.size() > 1)
				return false;
            return body.getFirst() is ElementChar;
		}


		/// <summary> Copy constructor.  It will create an exact duplicate of the passed element.
		/// </summary>
		/// <param name="src">what to copy
		/// </param>
		/// <param name="copyProps">0=no, 1=yes, 2=yes but don't copy style (used when styles are changed first time), 3=yes, plus create 'root' props (used when duplicating style)
		/// </param>
		/// <param name="copyBody">0=no, 1=yes (including blocks - only top level), 2=yes but do not copy blocks (used for headers/footers)
		/// </param>
		public ElementPara(ElementPara src, int copyProps, int copyBody) : base(src)
		{
			// startAt is not taken from src and restarts at 1. nextPage and previousPage are left
			// null.
			startAt = new net.obteren.util.IntProperty(1);
			bullet = src.bullet;
			bulletX = src.bulletX; // only valid for paragraphs manufactured as part of a list.
			// A new rectangle, so later layout changes to one paragraph do not move the other.
			rect = new net.obteren.util.RectangleInt(src.rect);
			collapsed = src.collapsed;
			numLines = src.numLines;
			pageNum = src.pageNum;
			styleApplied = src.styleApplied;
			if (src.pPr != null)
				pPr = new net.obteren.env.xml.TinyElementProperty(src.pPr);
			if (src.endParaRPr != null)
				endParaRPr = new net.obteren.env.xml.TinyElementProperty(src.endParaRPr);

			// Props must exist before the body is copied, because the copied children get this
			// paragraph as parent.
			switch (copyProps)
			{
				case 0:
					props = new ElementParaProps(this);
					break;

				case 1:
				case 2:
				case 3:
					props = new ElementParaProps(this, src.props);
					break;
			}

			// copyBody selects what Element.copyBody copies: 0 copies nothing, 1 copies the
			// top-level body including blocks, 2 copies it without blocks.
			body = Element.copyBody(this, src.body, copyBody);
		}

		/// <summary> Duplicate a paragraph.  It will create an exact duplicate of this with the exception of startAt, nextPage and previousPage which will be null.
		/// </summary>
		/// <returns>duplicated paragraph.
		/// </returns>
		/// <param name="copyProps">0=no, 1=yes, 2=yes but don't copy style (used when styles are changed first time), 3=yes, plus create 'root' props (used when duplicating style)
		/// </param>
		/// <param name="copyBody">0=no, 1=yes (including blocks - only top level), 2=yes but do not copy blocks (used for headers/footers)
		/// </param>
		public virtual ElementPara duplicate(int copyProps, int copyBody)
		{
			return new ElementPara(this, copyProps, copyBody);
		}

		/// <summary> <b>Internal Use Only</b>.
		/// Get the rectangle that is this paragraph.
		/// </summary>
		/// <returns> this rectangle.
		/// </returns>
		public virtual net.obteren.util.RectangleInt getRect()
		{
			return rect;
		}

		/// <summary> <b>Internal Use Only</b>.
		/// Get the actual text in this paragraph, if any.  This will include ElementTextFields.
		/// </summary>
		/// <returns> actual Unicode text of this para.
		/// </returns>
		public virtual string getAllText()
		{
			// Text elements are appended as they are. Only tag text goes through XmlParser.encode.
			java.lang.StringBuilder text = new java.lang.StringBuilder();

			net.obteren.document.element.DocIterator nx = new net.obteren.document.element.DocIterator(body);

			while (nx.hasNext())
			{
				net.obteren.document.element.Element elem = nx.next();
				if (elem is net.obteren.document.element.ElementText)
					text.append(((net.obteren.document.element.ElementText) elem).getText());
				else if (elem is net.obteren.tags.BaseTag)
					text.append(net.obteren.util.XmlParser.encode(((net.obteren.tags.BaseTag) elem).safeToText(), true));
			}

			return text.toString();
		}

		/// <summary> <b>Internal Use Only</b>.
		/// Common ctor code to set all the class variables
		/// </summary>
		private void  ctor()
		{
			// rect is created before reset(), because resetLayout() zeroes it in place.
			body = new net.obteren.document.element.ListBody(this);
			props = new ElementParaProps(this);
			rect = new net.obteren.util.RectangleInt();
			// reset() replaces the props made just above with fresh defaults.
			reset();
		}

		/// <summary> <b>Internal Use Only</b>.
		/// Set from another paragraph.
		/// </summary>
		/// <param name="src">what to copy.
		/// </param>
		public virtual void  assign(ElementPara src)
		{
			// Base fields are copied first, then props and raw XML props with mode 0x2f. body and
			// startAt are not touched here.
			base.assign(src);
            assign(src, 0x2f);
			bullet = src.bullet;
			bulletX = src.bulletX;
			numLines = src.numLines;
			pageNum = src.pageNum;
			styleApplied = src.styleApplied;
			collapsed = src.collapsed;
			// Each paragraph gets its own copy of the rectangle.
			rect = new net.obteren.util.RectangleInt(src.rect);
		}

		/// <summary> <b>Internal Use Only</b>.
		/// Get a TagSectionStart in the param of this paragraph, if any (any type).
		/// </summary>
		/// <param name="tagType">T_CHART, T_IMAGE etc.
		/// </param>
		/// <returns> start tag, or null.
		/// </returns>
		public virtual net.obteren.tags.BaseTag getTagOfType(int tagType)
		{
            java.util.Iterator it = getElementBody().iterator();
			while (it.hasNext())
			{
				net.obteren.document.element.Element elem = (net.obteren.document.element.Element) it.next();
				if (!(elem is net.obteren.tags.BaseTag))
				    continue;
				if (((net.obteren.tags.BaseTag) elem).getXmlType() == tagType)
					return (net.obteren.tags.BaseTag) elem;
			}

			return null;
		}

		/// <summary> <b>Internal Use Only</b>.
		/// Get whether there is an element of the give type in this paragraph.
		/// </summary>
		/// <param name="elemType">element to find.
		/// </param>
		/// <returns> first element of the appropriate type or null
		/// </returns>
		public virtual net.obteren.document.element.Element getElementOfType(int elemType)
		{
            java.util.Iterator it = getElementBody().iterator();
			while (it.hasNext())
			{
                net.obteren.document.element.Element elem = (net.obteren.document.element.Element)it.next();
                if (elem.getType() == elemType)
					return elem;
			}
			return null;
		}


		/// <summary> <b>Internal Use Only</b>.
		/// Reset the dynamics
		/// </summary>
		public virtual void  reset()
		{
			// Layout values are cleared first, then the dynamic fields go back to defaults. The
			// bullet becomes "*" and the line and page counts become 1.
			resetLayout();
			props = new ElementParaProps(this);
			bullet = "*";
			bulletX = 0;
			numLines = 1;
			pageNum = 1;
			styleApplied = false;
			collapsed = false;
		}

		/// <summary> <b>Internal Use Only</b>.
		/// Reset the values used when layout out document.
		/// </summary>
		public override void  resetLayout()
		{
			base.resetLayout();
			// The existing rectangle is zeroed in place rather than replaced.
			rect.zero();
			numLines = 1;
		}

		/// <summary> <b>Internal Use Only</b>.
		/// Copy elements from another para.
		/// </summary>
		/// <param name="src">para to copy from.
		/// </param>
		/// <param name="mode">copy modes - sum of OVERWRITE_*. 
		/// </param>
		public virtual void assign(ElementPara src, int mode)
		{
			props.assign(src.props);
			if (src.pPr != null)
			{
				// Both raw property holders are created together, even when only one of them is
				// copied.
				lazyCreatePropProp();
				pPr.assign(src.pPr, mode);
			}
			if (src.endParaRPr != null)
			{
				lazyCreatePropProp();
				endParaRPr.assign(src.endParaRPr, mode);
			}
        }

		/// <summary> <b>Internal Use Only</b>.
		/// Lazy initialize pPr and endParaRPr.
		/// </summary>
		private void  lazyCreatePropProp()
		{
			if (pPr == null)
				pPr = new net.obteren.env.xml.TinyElementProperty("a:pPr");
			if (endParaRPr == null)
				endParaRPr = new net.obteren.env.xml.TinyElementProperty("a:endParaRPr");
		}

		/// <summary> Returns wether this paragraph contains only meta tags (section tag etc).</summary>
		/// <returns>true if the paragraph contains only meta tags.
		/// </returns>
		public virtual bool isMetaOnly()
		{
		    // An empty body is treated as text, not meta. ElementChar entries are skipped. Any
		    // element other than a break, mark, mark end or import start/end makes this false. The
		    // result is true only if at least one of those meta elements was seen.
		    if ((body == null) || (body.size() == 0))
		        return false; // empty lines are text only as far as we are concerned	
			int blRet = 0;
            java.util.Iterator it = body.iterator();
		    while (it.hasNext())
			{
				net.obteren.document.element.Element elem = (net.obteren.document.element.Element) it.next();
				if (elem is net.obteren.document.element.ElementBreak || elem is net.obteren.document.element.ElementMark || elem is net.obteren.document.element.ElementMarkEnd || elem is net.obteren.document.element.field.ElementImportStart || elem is net.obteren.document.element.field.ElementImportEnd)
					blRet = 1;
                else if (elem is net.obteren.document.element.ElementChar)
		            continue;
                else
				    return false;
			}
			return (blRet == 1);
		}

		/// <summary> <b>Internal Use Only</b>.
		/// Get this section's 'next' paragraph
		/// </summary>
		/// <returns> next para, or null if none
		/// </returns>
		public virtual net.obteren.document.element.ElementPara getNextPage()
		{
			return nextPage;
		}

		/// <summary> <b>Internal Use Only</b>.
		/// Get this section's previous paragraph.
		/// </summary>
		/// <returns> previous para, or null if none
		/// </returns>
		public virtual net.obteren.document.element.ElementPara getPreviousPage()
		{
			return previousPage;
		}

		net.obteren.document.element.Element net.obteren.document.element.IElementPageBreak.getPreviousPage()
		{
			return getPreviousPage();
		}

		net.obteren.document.element.Element net.obteren.document.element.IElementPageBreak.getNextPage()
		{
			return getNextPage();
		}


		/// <summary> <b>Internal Use Only</b>.
		/// Get the starting number to use when numbering the paragraphs.
		/// </summary>
		/// <returns>starting number
		/// </returns>
		public virtual net.obteren.util.IntProperty getStartAt()
		{
			return startAt;
		}

		/// <summary> <b>Internal Use Only</b>.
		/// Set the replacement number used when a list is imported. 
		/// </summary>
		/// <param name="i">  number value to set startAt
		/// </param>
		public virtual void  setStartAt(int i)
		{
			startAt.setValue(i);
		}


		/// <summary> <b>Internal Use Only</b>.
		/// Copy (deep) constructor.
		/// </summary>
		/// <param name="src">to copy
		/// </param>
		public ElementPara(ElementPara src) : base(src)
		{
			startAt = new net.obteren.util.IntProperty(1);
			bullet = "*";
			numLines = 1;
			pageNum = 1;
			// The body only takes its initial size from src. assign below does not fill it, so it
			// starts empty.
			body = new net.obteren.document.element.ListBody(src.body.size(), this);
			rect = new net.obteren.util.RectangleInt();
			props = new ElementParaProps(this, src.props);
			assign(src);
		}

		/// <summary> <b>Internal Use Only</b>.
		/// <p>
		/// Create a para and set props.
		/// </summary>
		/// <param name="paraProps">props to assign
		/// </param>
		public ElementPara(ElementParaProps paraProps) : base()
		{
			startAt = new net.obteren.util.IntProperty(1);
			ctor();
			// The default props made by ctor are replaced with a copy of paraProps owned by this
			// paragraph.
			this.props = new ElementParaProps(this, paraProps);
			pageNum = 1;
		}

		/// <summary> <b>Internal Use Only</b>.
		/// Get whether the paragraph contains a certain param.
		/// </summary>
		/// <param name="tag">to find
		/// </param>
		/// <returns> true if the param is in this para.
		/// </returns>
		public virtual bool containsTag(net.obteren.tags.BaseTag tag)
		{
            java.util.Iterator it = getElementBody().iterator();
			while (it.hasNext())
			{
				net.obteren.document.element.Element elem = (net.obteren.document.element.Element) it.next();
				// Matches by reference, not by equals.
				if ((elem is net.obteren.tags.BaseTag) && (elem == tag))
					return true;
			}
			return false;
		}

		/// <summary> <b>Internal Use Only</b>.
		/// Get whether there is a specific tag type (T_CHART, T_IMAGE etc) in this paragraph, if any (any type).
		/// </summary>
		/// <param name="tagType">T_CHART, T_IMAGE etc.
		/// </param>
		/// <returns> true if there.
		/// </returns>
		public virtual bool containsTagOfType(int tagType)
		{
			// Only the first matching tag is looked for.
			return getTagOfType(tagType) != null;
		}

		/// <summary> <b>Internal Use Only</b>.
		/// Get whether there is an element of the give type in this paragraph.
		/// </summary>
		/// <param name="elemType">element to find.
		/// </param>
		/// <returns> first element of the appropriate type or null
		/// </returns>
		public virtual bool containsElementOfType(int elemType)
		{
			return getElementOfType(elemType) != null;
		}
		public virtual void  setPreviousPage(net.obteren.document.element.Element previous)
		{
			// A non-null argument that is not an ElementPara throws InvalidCastException. Null
			// clears the link.
			this.previousPage = (net.obteren.document.element.ElementPara) previous;
		}
		public virtual void  setNextPage(net.obteren.document.element.Element next)
		{
			// Same cast rule as setPreviousPage.
			nextPage = (net.obteren.document.element.ElementPara) next;
		}

		/// <summary> <b>Internal Use Only</b>.
		/// Custom hashCode to work correctly.  Java's define in Object was not good enough.
		/// </summary>
		/// <returns>a number that is unuiqe enough... for our purposes
		/// </returns>
		public override int hashCode()
		{
			// Equal paragraphs have equal base and equal props, so mixing only those two keeps
			// hashes consistent with equals.
			return base.hashCode() ^ props.hashCode();
		}

		/// <summary> <b>Internal Use Only</b>.
		/// Recalculate this paragraph's size - x, y, width and height.
		/// </summary>
		/// <param name="calculateX">true to calc x and width, false to just calc y and height (x/width already calc'ed and don't want to change as it was based on specific width)
		/// </param>
		public virtual void  recalcRect(bool calculateX)
		{
			// With calculateX false, x and width stay as they were and only y and height are taken
			// from the body.
			net.obteren.util.RectangleInt r = body.calcRectangle(this, 0, false);
			if (calculateX)
				rect = r;
            else
            {
			    rect.y = r.y;
			    rect.height = r.height;
            }
		}

		/// <summary> <b>Internal Use Only</b>.
		/// Whether this matches the passed element exactly.
		/// </summary>
		/// <param name="obj">object to compare to
		/// </param>
		/// <returns> true if this is an exact duplicate, false if not
		/// </returns>
		public override bool  equals(object obj)
		{
			// Compares base, props, numLines, rect and body. bullet, bulletX, pageNum, collapsed,
			// startAt and the page links play no part.
			if (!(obj is ElementPara))
				return false;
			ElementPara ptr = (ElementPara) obj;


			if (!base.equals(obj))
				return false;

			if (!props.equals(ptr.props))
				return false;

			if (ptr.numLines != numLines)
				return false;

			if (!rect.equals(ptr.rect))
				return false;

			if (!body.equals(((ElementPara) obj).body))
				return false;

			return true;
		}

		/// <summary> <b>Internal Use Only</b>.
		/// Get type. 
		/// </summary>
		/// <returns> element type
		/// </returns>
		public override int getType()
		{
			return 6;
		}

		/// <summary> <b>Internal Use Only</b>.
		/// Get the width available for actual lines of text.
		/// </summary>
		/// <param name="sect">section paragraph is in
		/// </param>
		/// <param name="isColumnable">true if should calculate width of a column if in columns, false if it should use the full width of the document regardless
		/// </param>
		/// <param name="colOn">which column on (zero based) if in columns
		/// </param>
		/// <param name="table">table if in a table, else null
		/// </param>
		/// <param name="row">row if in a table, else null
		/// </param>
		/// <param name="cell">cell if in a table (will be within the given row), else null
		/// </param>
		/// <param name="firstLine">true if accounting for a first lineIndent
		/// </param>
		/// <returns> width in twips
		/// </returns>
		public virtual int getLineWidth(net.obteren.document.element.ElementSection sect, bool isColumnable, int colOn, net.obteren.document.element.table.ElementTable table, net.obteren.document.element.table.ElementRow row, net.obteren.document.element.table.ElementCell cell, bool firstLine)
		{
			int widtha;
            if (cell == null) {
                if ((!isColumnable) || (!sect.getColumns().isColumns()))
                    widtha = sect.getTextWidth();
                else
                {
                    // Clamps colOn to the last column so an index past the end still resolves.
                    // With 3 columns and colOn 5, column 2 is used.
                    colOn = java.lang.Math.min(colOn, sect.getColumns().getNumColumns() - 1);
                    widtha = sect.getColumns().getColumn(colOn).getWidth();
                }
            } else if (cell.getProps().getCalculatedTextDirection().isVertical())
			{
				// top, bottom- width is height of overall row
				net.obteren.env.TRAP.trap((cell.isFirstVertMerged() && (cell.getRect() != null)));
				net.obteren.env.TRAP.trap(!(cell.isFirstVertMerged() && (cell.getRect() != null)));
			    // The cell's own rect is used only when the cell is first in a vertical merge and
			    // has a rect. Otherwise the table works out the vertically merged area. For
			    // vertical text the available line width is that area's height.
			    net.obteren.util.RectangleInt resulta = ((!cell.isFirstVertMerged()) || (null == cell.getRect())) ? table.getCellRect(table.rowToInd(row), row.cellToInd(cell), net.obteren.document.element.table.ElementTable.RECT_AREA.VERT_MERGED) : cell.getRect();
                widtha = resulta.height;
            }
			else
			{
				// left and right - width is width of overall cell - border widths - paddings
				widtha = cell.getProps().getWidthTwips() - cell.getProps().getCalculatedPadding().getLeft() - cell.getProps().getCalculatedPadding().getRight();

                // border widths
                if (!cell.getProps().getCalculatedBorder().getLeft().isNil()) 
                    widtha -= cell.getProps().getCalculatedBorder().getLeft().getTrueWidthTwips();
                if (!cell.getProps().getCalculatedBorder().getRight().isNil()) 
                    widtha -= cell.getProps().getCalculatedBorder().getRight().getTrueWidthTwips();
            }

            // The line indent is taken off whatever base width was picked above. For example, a
            // text width of 9000 with a line indent of 720 gives 8280. firstLine decides whether
            // the first-line indent is included.
            return widtha - props.getCalculatedIndent().getLineIndentWidth(firstLine);
        }
		/// <summary> <b>Internal Use Only</b>.
		/// Get the height to use for a empty (no bullet) line.
		/// </summary>
		/// <returns>height
		/// </returns>
		public virtual int getEmptyHeight()
		{
            // Same source of run props as getInitialRunProps, but with no scan past the first
            // element.
            net.obteren.document.element.ElementChar crp = body.size() > 0 && (body.getFirst() is ElementChar) ? (ElementChar)body.getFirst() : props.getBulletRunProps();
			if (crp == null)
				return 0;
			// Height comes from the font size of the leading ElementChar, or from the bullet run
			// props, times 10. For example, a font size of 12 gives 120. No run props gives 0.
			return crp.getCalculatedFontSize() * 10;
		}

		/// <summary> <b>Internal Use Only</b>.
		/// Set the raw props defined by word.
		/// </summary>
		/// <param name="pPr">word props
		/// </param>
		public virtual void  setPPr(net.obteren.env.xml.TinyElement pPr)
		{
			lazyCreatePropProp();
			this.pPr.setValue(pPr);
		}

		/// <summary> <b>Internal Use Only</b>.
		/// Return the first run's direct formatting proprerties for this paragraph.
		/// <p>
		/// Note - this may be null so make sure you check for null before using it.
		/// </summary>
		/// <returns> the first run's direct formatting properties
		/// </returns>
		public virtual net.obteren.env.xml.TinyElementProperty getPPr()
		{
			// The raw holders are created on demand, so after this call the result is not null.
			lazyCreatePropProp();
			return pPr;
		}


		/// <summary> <b>Internal Use Only</b>.
		/// Set the raw props defined by word.
		/// </summary>
		/// <param name="pPr">word props
		/// </param>
		public virtual void  setEndParaRPr(net.obteren.env.xml.TinyElement pPr)
		{
			lazyCreatePropProp();
			this.endParaRPr.setValue(pPr);
		}

		/// <summary> <b>Internal Use Only</b>.
		/// Return the last run's direct formatting proprerties for this paragraph.
		/// <p>
		/// Note - this may be null so make sure you check for null before using it.
		/// </summary>
		/// <returns> the last run's (end of the paragraph) direct formatting properties
		/// </returns>
		public virtual net.obteren.env.xml.TinyElementProperty getEndParaRPr()
		{
			// As with getPPr, the holder is created if absent.
			lazyCreatePropProp();
			return endParaRPr;
		}

		/// <summary> <b>Internal Use Only</b>.
		/// Get the start of the line in twips relative to the section.
		/// </summary>
		/// <param name="bulletTwips">width of the bullet if any
		/// </param>
		/// <returns> x position that line should start on
		/// </returns>
		public virtual int getLineStart(int bulletTwips)
		{
            // The line starts at the tab found for the first-line indent plus the bullet width.
            // For example, an indent of 720 with a 360 bullet looks up the tab for 1080.
            return getProps().getCalculatedTabList(null).getNextTabOrDefault(getProps().getCalculatedIndent().calculateFirst()+bulletTwips).getPosition();
        }

        public virtual bool isCollapsed()
        {
            return collapsed;
        }

        public virtual void  setCollapsed(bool collapsed)
        {
            int collapsedtempProp2 = collapsed ? 1 : 0;
            this.collapsed = collapsedtempProp2 != 0;
        }

        public virtual int getNumLines()
        {
            return numLines;
        }

        public virtual void setNumLines(int numLines)
        {
            this.numLines = numLines;
        }

        public virtual int getPageNum()
        {
            return pageNum;
        }

        /// <summary> <b>Internal Use Only</b>.
        /// Strip out unneeded (e.g. ElementMarkEnd) soft elements (those that were created just for font engine among other things).
        /// </summary>
        public override void stripSoftElements()
        {
            body.stripSoftElements();
        }

        /// <summary> <b>Internal Use Only</b>.
        /// Set the result of evaluating this field. We cannot set up a static string because the page of the document at the time the field is instantiated
        /// is not known (and may change) so this is deferred until asked for.
        /// <p>
        /// Please use setResult(ElementTextField elem) instead.
        /// </summary>
        /// <param name="fd">fd with initial data (not modified)</param>
        /// <param name="elem">the actual element object (only used for call back routines)</param>
        public virtual void setResult(net.obteren.document.element.field.ElementField.FieldData fd, net.obteren.document.element.ElementChar elem)
        {
            // Only the section page number is kept from fd. elem is not used.
            pageNum = fd.getSectionPageOn();
        }

        public virtual bool isStyleApplied()
        {
            return styleApplied;
        }

        public virtual void  setStyleApplied(bool styleApplied)
        {
            int styleAppliedtempProp3 = styleApplied ? 1 : 0;
            this.styleApplied = styleAppliedtempProp3 != 0;
        }

        public virtual string getBullet()
        {
            return bullet;
        }

        public virtual void  setBullet(string bullet)
        {
            this.bullet = bullet;
        }

        public virtual int getBulletX()
        {
            return bulletX;
        }

        public virtual void  setBulletX(int xPos)
        {
            bulletX = xPos;
        }

        /// <summary> <b>Internal Use Only</b>.
        /// Is the paragraph one that can be displayed as single line?  The paragraph must be text-only (attributes allowed) since text is the only
        /// thing that can be efficiently displayed on one line.
        /// </summary>
        /// <returns> if the paragraph is text only
        /// </returns>
        public virtual bool canBeSingleLine()
        {
            java.util.Iterator it = body.iterator();
            while (it.hasNext())
            {
                net.obteren.document.element.Element elem = (net.obteren.document.element.Element)it.next();
                // An empty body returns true. This accepts type 4, which isSingleLine below does
                // not. Otherwise the two lists are the same.
                switch (elem.getType())
                {
                    case 3:
                    case 4:
                    case 8:
                    case 9:
                    case 12:
                    case 13:
                    case 55:
                        break;

                    default:
                        net.obteren.env.TRAP.trap();
                        return false;
                }
            }

            return true;
        }

        /// <summary> <b>Internal Use Only</b>.
        /// Is the paragraph one that can be displayed as single line?  The paragraph must be text-only (attributes allowed) since text is the only
        /// thing that can be efficiently displayed on one line.
        /// </summary>
        /// <returns> if the paragraph is text only
        /// </returns>
        public virtual bool isSingleLine()
        {
            java.util.Iterator it = body.iterator();
            while (it.hasNext())
            {
                net.obteren.document.element.Element elem = (net.obteren.document.element.Element)it.next();
                // Same as canBeSingleLine except that type 4 is rejected.
                switch (elem.getType())
                {
                    case 3:
                    case 8:
                    case 9:
                    case 12:
                    case 13:
                    case 55:
                        break;

                    default:
                        net.obteren.env.TRAP.trap();
                        return false;
                }
            }

            return true;
        }


		/// <summary> <b>Internal Use Only</b>.
		/// Get the ElementCharRunProps which are initial props in this para.  This will always be the first element in the list unless
		/// the list is empty.
		/// </summary>
		/// <returns> initial ElementCharRunProps or null
		/// </returns>
		public virtual net.obteren.document.element.ElementChar getInitialRunProps()
		{
            // Fast path when the body starts with an ElementChar. Otherwise the first ElementChar
            // anywhere in the body is used. Failing that, the bullet run props are returned, and
            // these may be null.
            if (body.size() > 0 && (body.getFirst() is ElementChar))
                return (net.obteren.document.element.ElementChar)body.getFirst();

            net.obteren.env.TRAP.trap();

            java.util.Iterator it = body.iterator();
            while (it.hasNext())
            {
                var o = (Element) it.next();
                if (o is ElementChar)
                    return (ElementChar)o;
            }
			return props.getBulletRunProps();
		}

        /// <summary> <b>Internal Use Only</b>.
        /// See if this paragraph has the same borders as the passed one.
        /// </summary>
        /// <param name="paraBrdr">other paragraph - could be adjacent or the same paragraph
        /// </param>
        /// <returns> true if both have same borders.
        /// </returns>
        public virtual bool matchingBorders(ElementPara paraBrdr)
        {
            // All four calculated borders must be equal, not just the shared edge.
            return (getProps().getCalculatedBorder().getBottom().equals(paraBrdr.getProps().getCalculatedBorder().getBottom()) &&
                    getProps().getCalculatedBorder().getLeft().equals(paraBrdr.getProps().getCalculatedBorder().getLeft()) &&
                    getProps().getCalculatedBorder().getRight().equals(paraBrdr.getProps().getCalculatedBorder().getRight()) &&
                    getProps().getCalculatedBorder().getTop().equals(paraBrdr.getProps().getCalculatedBorder().getTop())); 
        }

        /// <summary> <b>Internal Use Only</b>.
        /// See if this paragraph has the same background color and pattern as the passed one.
        /// </summary>
        /// <param name="paraBrdr">other paragraph - could be adjacent or the same paragraph
        /// </param>
        /// <returns> true if both have same border.
        /// </returns>
        public virtual bool matchingBackground(ElementPara paraBrdr)
        {
            Background bg1 = this.getProps().getCalculatedBackground();
            Background bg2 = paraBrdr.getProps().getCalculatedBackground();
            // If this paragraph's background colour or pattern is null, the result is false even
            // when the other paragraph's is null too.
            return ((bg1.getColorBackground() != null) && bg1.getColorBackground().equals(bg2.getColorBackground()) && 
                    (bg1.getColorPattern() != null) && bg1.getColorPattern().equals(bg2.getColorPattern())); 
        }

		/// <summary> Returns a string representation of the object. In general, the
		/// toString method returns a string that "textually represents" this object.
		/// The result should be a concise but informative representation that is easy for a
		/// person to read.
		/// It is recommended that all subclasses override this method.
		/// <p>
		/// The toString method for class Object returns a string consisting of the name of the class of which the object is an instance, the at-sign character `@', and
		/// the unsigned hexadecimal representation of the hash code of the object. In other words, this method returns a string equal to the value of:
		/// <blockquote>
		/// <pre>
		/// getClass().getName() + '@' + Integer.toHexString(hashCode())
		/// </pre>
		/// </blockquote>
		/// 
		/// </summary>
		/// <returns> a string representation of the object.
		/// </returns>
		public override string toString()
		{
			// A line count of 0 leaves out the ",nLines:" part.
			java.lang.StringBuffer rets = new java.lang.StringBuffer("para:"+getReferenceId() + props.toString() + ((numLines == 0)?"":",nLines:" + numLines));
			if (rect != null)
				rets.append(",rect[").append(rect.toString()).append(']');
			return rets.toString();
		}

		/// <summary> <b>Internal Use Only</b>.
		/// Return a simple HTML string - for debugging.
		/// </summary>
		/// <returns> simple HTML.</returns>
		public virtual string simpleHTML()
		{
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			sb.append("<p>");

			net.obteren.document.element.DocIterator nx = new net.obteren.document.element.DocIterator(body);

			while (nx.hasNext())
			{
				net.obteren.document.element.Element elem = nx.next();
				// As in getAllText, except that line ends become <br/>.
				if (elem is net.obteren.document.element.ElementText)
					sb.append(((net.obteren.document.element.ElementText) elem).getText());
				else if (elem is net.obteren.document.element.ElementEoln)
					sb.append("<br/>");
				else if (elem is net.obteren.tags.BaseTag)
					sb.append(net.obteren.util.XmlParser.encode(((net.obteren.tags.BaseTag) elem).safeToText(), true));
			}

			sb.append("</p>");

			return sb.toString();
		}

		/// <summary> <b>Internal Use Only</b>.
		/// Is the first element in the para a text element?    There must be a minimum of 2 elements (one could be a ElementEnd tag).
		/// </summary>
		/// <returns> true if only containing break or meta elements
		/// </returns>
		public virtual bool startsWithText()
		{
			// Fewer than two elements never counts as starting with text. The scan stops at the
			// first text (true) or the first block (false). Anything else is passed over.
			if ((body == null) || (body.size() < 2))
				return false;

            java.util.Iterator it = body.iterator();
			while (it.hasNext())
			{
				net.obteren.document.element.Element obj = (net.obteren.document.element.Element) it.next();
				if (obj is net.obteren.document.element.ElementText)
					return true;
				if (obj is net.obteren.document.element.ElementBlock)
					return false;
			}
			return false;
		}

		/// <summary> <b>Internal Use Only</b>.
		/// See if this has the breaks we MIGHT want.
		/// </summary>
		/// <returns> true if it has the breaks.
		/// </returns>
		public virtual bool isMarkOnly()
		{
			// Needs exactly two elements: an ElementChar first, then a mark or mark end.
			if (body.size() != 2)
				return false;
			return ((body.get(0) is net.obteren.document.element.ElementChar) && ((body.get(1) is net.obteren.document.element.ElementMark) || (body.get(1) is net.obteren.document.element.ElementMarkEnd)));
		}


		/// <summary> <b>Internal Use Only</b>.
		/// See if this paragraph contains any blocks.
		/// </summary>
		/// <returns> true if this paragraph contains blocks.
		/// </returns>
		public virtual bool hasBlocks()
		{
            if ((body == null) || (body.size() == 0))
                return false;

            net.obteren.document.element.DocIterator nx = new net.obteren.document.element.DocIterator(body);
            while (nx.hasNext())
            {
                net.obteren.document.element.Element elem = (net.obteren.document.element.Element)nx.next();
                if (elem is net.obteren.document.element.ElementBlock)
                    return true;
            }
            return false;
        }

		/// <summary> <b>Internal Use Only</b>.
		/// See if this paragraph contains any text flow blocks.
		/// </summary>
		/// <returns> true if this paragraph contains blocks.
		/// </returns>
		public virtual bool hasTextFlowBlocks()
		{
            if ((body == null) || (body.size() == 0))
                return false;

            net.obteren.document.element.DocIterator nx = new net.obteren.document.element.DocIterator(body);
            while (nx.hasNext())
            {
                net.obteren.document.element.Element elem = (net.obteren.document.element.Element)nx.next();
                if (!(elem is net.obteren.document.element.ElementBlock))
                    continue;
                var eb = (net.obteren.document.element.ElementBlock) elem;
                net.obteren.document.element.drawing.WrapProperty w = eb.getWrap();
                // Blocks with no wrap, or a wrap with no type, never count. Only wrap types other
                // than 110 and 104 make this true.
                if ((w != null) && w.hasType() && w.getType() != 110 && w.getType() != 104)
                    return true;
            }
            return false;
        }

		/// <summary> <b>Internal Use Only</b>.
		/// Get the highest block (if there is one) in this para that is top or bottom (we don't process any other blocks at this
		/// point).   In addition, if we are in a header or footer, this ignores non-floating blocks.
		/// </summary>
		/// <returns> highest top or bottom block in this para, if any
		/// </returns>
		public virtual net.obteren.document.element.ElementBlock getTopBottomBlock()
		{
			if ((body == null) || (body.size() == 0))
				return null;
            // Whether the paragraph lies in a header or footer is taken from having a parent of
            // type 58.
            bool header = (getParentOfType(58) != null);
            var ret = (net.obteren.document.element.ElementBlock) null;

			net.obteren.document.element.DocIterator nx = new net.obteren.document.element.DocIterator(body);
			while (nx.hasNext())
			{
				net.obteren.document.element.Element elem = (net.obteren.document.element.Element) nx.next();
				if (elem is net.obteren.document.element.ElementBlock)
				{
					// Inside a header or footer, blocks with status 1 are passed over.
					if (header && (elem.getStatus() == 1))
						continue;
				    net.obteren.document.element.ElementBlock eb = (net.obteren.document.element.ElementBlock) elem;
				    net.obteren.document.element.drawing.WrapProperty w = eb.getWrap();
                    if ((w != null) && (w.hasType() && w.getType() == 98 || w.getType() == 116))
				    {
                        // Keeps the block whose bottom (yPos + extent height) is lowest on the
                        // page. On a tie the earlier block stays.
                        if (ret == null)
                            ret = eb;
				        else if (eb.getYPos()+eb.getExtent().getHeight() > ret.getYPos()+ret.getExtent().getHeight())
                            ret = eb;
				    }
				}
			}
            return ret;
		}


        /// <summary> <b>Internal Use Only</b>.
        /// See if this paragraph, if not on header or footer, is blank.
        /// </summary>
        /// <returns> true if it is blank HTML (i.e. "&nbsp;")
        /// </returns>
        public virtual bool isEmptyHTML()
        {
			if ((body == null) || (body.size() == 0))
				return true;

            if (body.size() > 1) 
            {
                bool scl = false;
			    // Index 0 is not checked here. Every later element must be an ElementText that
			    // holds nothing but spaces. Only ' ' is stripped, so tabs or other whitespace
			    // count as content.
			    for (int i = 1; i < body.size(); ++i) 
                {
				    if ((body.get(i) is net.obteren.document.element.ElementText) && ((net.obteren.document.element.ElementText) body.get(i)).getText().Replace(" ", "").Equals("")) {
					    scl = true;
					    continue;
				    }
                    scl = false;
                    break;
			    }
                return scl;            
			}

            // A single element counts as blank only when it is an ElementChar.
            return (body.getFirst() is net.obteren.document.element.ElementChar);
		}

        /// <summary> Returns wether this is ONLY a BREAK</summary>
        /// <returns>true if the paragraph is a break only</returns>
        public virtual bool isBreakOnly()
        {
			// True only when the body is meta-only and a break follows this paragraph.
			return (isMetaOnly() && isBreakFollowing());
		}


		/// <summary> <b>Internal Use Only</b>.
		/// Set appliedProps based on the difference between desiredProperties and this (which is props).
		/// </summary>
		/// <param name="desiredProperties">props we want this element to have.
		/// </param>
		public override void setDiffAsExplicit(net.obteren.document.element.Element desiredProperties)
		{
			getProps().setDiffAsExplicit(((ElementPara) desiredProperties).getProps());
		}

		/// <summary> <b>Internal Use Only</b>.
		/// Set appliedProps based on the difference between desiredProperties and this (which is props).
		/// </summary>
		/// <param name="desiredProperties">props we want this element to have.
		/// </param>
		public override void setDiffAsExplicitNoCalculated(net.obteren.document.element.Element desiredProperties)
		{
			getProps().setDiffAsExplicitNoCalculated(((ElementPara) desiredProperties).getProps());
		}


        /// <summary> <b>Internal Use Only</b>.
        /// Get a paragraph end for this paragraph.   A paragraph end serves as a holder for the paragraph properties between the time a paragraph is added and
        /// destroyed.
        /// </summary>
        /// <returns>a para end
        /// </returns>
        public virtual net.obteren.document.element.Element createElementEnd()
        {
            return new net.obteren.document.element.ElementParaEnd(this);
        }

        /// <summary> <b>Internal Use Only</b>.
        /// Is this a dynamic element?  Dynamic elements are evaluated at runtime (imports, text fields etc).
        /// </summary>
        /// <returns>whether this is a dynamic element
        /// </returns>
        public virtual bool isDynamic()
        {
            return false;
        }

        /// <summary> <b>Internal Use Only</b>.
        /// Set our point size based on the current value.
        /// </summary>
        /// <param name="section">parent section
        /// </param>
        /// <param name="pct">amount to scale by (in 0-1 form)
        /// </param>
        public override void scale(net.obteren.document.element.ElementSection section, double pct)
        {
            // Base, rectangle, bullet position and props are each scaled by the same pct in 0-1
            // form.
            base.scale(section, (double)pct);
            scaleRect(section, rect, (double)pct);
            bulletX = scaleX(section, bulletX, (double)pct);
            props.scale((double)(pct));
        }

        public virtual bool isFooterStyle()
        {
            if (getProps().getStyle() != null) 
            {
                // Matches "footer" anywhere in the style name, in any letter case.
                var qq = getProps().getStyle().ToLower();
                if (qq.Contains("footer"))
			        return true;
            }
            return false;
        }

        public virtual bool isStyleSetFromImport()
        {
            return styleSetFromImport;
        }

        /// <summary> <b>Internal Use Only</b>.
        /// Set that our current style is based on an import filter.
        /// </summary>
        /// <param name="styleSetForImport">whether our current style is based on an import filter
        /// </param>
        public virtual void  setStyleSetFromImport(bool styleSetForImport)
        {
            int styleSetFromImporttempProp4 = styleSetForImport ? 1 : 0;
            this.styleSetFromImport = styleSetFromImporttempProp4 != 0;
        }

        /// <summary> <b>Internal Use Only</b>.
        /// Remove the given text from this element and merge.
        /// </summary>
        /// <param name="textToRemove">text to remove
        /// </param>
        public virtual void removeText(string textToRemove)
        {
            // Null or empty text does nothing. Only the first ElementText whose whole text matches
            // is removed. The removal goes through the iterator so the loop stays valid, and the
            // loop then stops.
            if ((textToRemove == null) || string.IsNullOrEmpty(textToRemove))
                return;
            java.util.Iterator it = body.iterator();
            while (it.hasNext())
            {
                net.obteren.document.element.Element elem = (net.obteren.document.element.Element)it.next();
                if (elem is net.obteren.document.element.ElementText)
                {
                    var text = (net.obteren.document.element.ElementText)elem;
                    string curText = text.getText();
                    if (curText.Equals(textToRemove))
                    {
                        it.remove();
                        break;
                    }
                }
            }
        }

        /// <summary> <b>Internal Use Only</b>.
        /// Queried via JavaScript object $paras.toString().
        /// </summary>
        /// <returns>normally "paras", but subclasses could override to return something else
        /// </returns>
        public override string queryableName()
        {
            return "paras";
        }

        /// <summary> <b>Internal Use Only</b>.
        /// Clear all caches for fonts on this element.
        /// </summary>
        public override void clearCache()
        {
            props.clearCache();
        }

        /// <summary> <b>Internal Use Only</b>.
        /// The log for this class.
        /// </summary>
        protected static net.obteren.env.Logger log;

        private net.obteren.util.IntProperty startAt;

        /// <summary>
        /// The paragraph element's properties - alignment etc, starting with defaults.
        /// </summary>
        private ElementParaProps props;

        /// <summary>
        /// The text for this element as stored using the Unicode character set if this is a string
        /// or a list of child elements if this element is composite. If it is composite, this will be either a ListBody.
        /// </summary>
        private net.obteren.document.element.ListBody body;

        /// <summary>
        /// Is this element collapsed (meta data). If false, it is displayed normally, if true, it is displayed as zero height
        /// and width not displayed.
        /// </summary>
        private bool collapsed;

        /// <summary>
        /// The bounds of this paragraph on the resulting document.
        /// </summary>
        private net.obteren.util.RectangleInt rect;

        /// <summary>
        /// If we manufactured this para as the result of an OL list, this is the bullet.  If we manufactured this para as
        /// the result of an UL list, this is the width. Or when isStyleApplied is true, this is the numbering value
        /// (e.g. 3rd).
        /// </summary>
        private string bullet;
        /// <summary>
        /// The xPos to display the bullet at (from xPos rect)
        /// </summary>
        private int bulletX;
        /// <summary>
        /// The number of display lines this para takes up INCLUDING wrapping
        /// </summary>
        private int numLines;

        /// <summary>
        /// The page this section is on.
        /// </summary>
        private int pageNum;

        private bool styleApplied;

        private bool styleSetFromImport;

        private net.obteren.env.xml.TinyElementProperty pPr;

        private net.obteren.env.xml.TinyElementProperty endParaRPr;

        private ElementPara nextPage;

        private ElementPara previousPage;

        /// <summary> <b>Internal Use Only</b>.
        /// Get the log for this class.
        /// </summary>
        static ElementPara()
        {
            log = net.obteren.env.Logger.getLogger(typeof(net.obteren.document.element.ElementPara));
        }
    }
}
