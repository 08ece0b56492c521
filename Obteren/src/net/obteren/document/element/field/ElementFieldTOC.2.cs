/*
 * Rebuilds a table-of-contents field from a list of heading entries, then corrects its page
 * numbers once the layout is known. buildBody first takes the tab settings of any existing
 * TOC-styled paragraphs in the field body, per level. It then clears the body and writes one
 * paragraph per ParaPair that belongs to this field and falls in the heading range. Each entry
 * holds an optional list bullet, an optional hyperlink, the entry text, a right tab with dot
 * leader, and a PAGEREF field. updatePageNum later walks this field and every following field
 * reached through getNextPage. It sets each PAGEREF's number from the matching source paragraph
 * and re-measures the text to shift positions and tab widths. getLevel decides from the method bit
 * flags which level a style maps to.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren.app;
using java.lang;
using net.obteren.env;
using net.obteren.util;

namespace net.obteren.document.element.@field
{
    /// <summary>
	/// Represents table to contents.
	/// </summary>
    [Serializable]
    public partial class ElementFieldTOC : ElementField 
	{
        public partial class ParaPair : java.lang.Object
        {
            /// <summary>
            /// Holds one candidate entry: its heading level, the source paragraph, its bookmark
            /// (may be null), the entry text and the TOC field it was collected for; buildBody
            /// skips pairs whose toc is a different field.
            /// </summary>
            public ParaPair(int level, ElementPara para, ElementMark mark, string text, ElementFieldTOC toc)
            {
                this.level = level;
                this.para = para;
                this.mark = mark;
                this.text = text;
                this.toc = toc;
            }
            public virtual int getLevel()
            {
                return this.level;
            }
            public virtual ElementPara getPara()
            {
                return this.para;
            }
            public virtual ElementMark getMark()
            {
                return this.mark;
            }
            public virtual string getText()
            {
                return this.text;
            }
            public virtual ElementFieldTOC getToc()
            {
                return this.toc;
            }
            /// <summary>
            /// Reads the level field directly, giving the same value as getLevel but through a
            /// static, non-virtual call.
            /// </summary>
            internal static int accessLevel(ElementFieldTOC.ParaPair pair)
            {
                return pair.level;
            }
        }

		/// <summary>
		/// Creates a new instance of Table of Contents field..
		/// </summary>
		/// <param name="src">The soruce field to copy. </param>
		/// <param name="copyMode">Mode for copying sub-objects</param>
        public ElementFieldTOC(ElementFieldTOC src, int copyMode) : base(src, copyMode) 
		{
            // Defaults are set first and then replaced with the source's values, so the copy ends
            // with the source's settings.
            method = 0;
            headingStartLevel = 1;
            headingEndLevel = 3;
            hyperlink = false;
            mapStyles = null;
            sepText = null;
            showPageNum = true;
			method = src.method;
			headingStartLevel = src.headingStartLevel;
			headingEndLevel = src.headingEndLevel;
			hyperlink = src.hyperlink;
            // mapStyles gets its own HashMap, so adding or removing mappings on the copy leaves
            // the source's map unchanged.
            mapStyles = new java.util.HashMap(src.mapStyles);
			sepText = src.sepText;
			showPageNum = src.showPageNum;
		}

        /// <summary>
        /// Expects exactly three characters in the form start-dash-end, e.g. "1-3" gives dash 1,
        /// start level 1 and end level 3; a two-digit level fails the length assert.
        /// </summary>
        private void parseLevels(string levels)
        {
            net.obteren.util.AssertException._assert(levels.Length == 3);
            int dash = levels.IndexOf('-');
            this.headingStartLevel = java.lang.Integer.parseInt(levels.Substring(0, dash));
            this.headingEndLevel = java.lang.Integer.parseInt(levels.Substring(dash + 1));
        }

        /// <summary>
        /// Keeps one array of counters per list in mapNumbers, keyed by the true list id and
        /// indexed by list level, and advances the counter for this paragraph's level when
        /// increment is set; paragraphs that are not in a list leave the map untouched.
        /// </summary>
        private static void updateParaNumbering(DocHeader hdr, ElementPara para, java.util.Map mapNumbers, bool increment)
        {
            if (!para.getProps().isList())
            {
                return;
            }
            ParaListIndex listIndex = hdr.getListIndex(para.getProps().getCalculatedListIndex().getIndex());
            ParaList list = hdr.getTrueList(listIndex.getId());
            java.lang.Integer key = java.lang.Integer.valueOf(list.getId());
            int[] numbers = (int[])mapNumbers.get(key);
            // Takes this branch when the list has not been seen yet or its array is not deep
            // enough for the paragraph's level, e.g. an array of length 1 and a paragraph at level
            // 1.
            if (numbers == null || numbers.Length <= para.getProps().getCalculatedListLevel())
            {
                int[] newNumbers = new int[para.getProps().getCalculatedListLevel() + 1];
                int level = 0;
                // Each new level starts at its start override, else at the start value of the
                // merged sublist when one exists for that level, else at 1.
                while (level < newNumbers.Length)
                {
                    if (listIndex.hasStartOverride(level))
                    {
                        newNumbers[level] = listIndex.getStartOverride(level);
                    }
                    else
                    {
                        if (level < listIndex.getMergedNumSublist(list))
                        {
                            newNumbers[level] = listIndex.getMergedSublist(level, list).getStartAt().getValue();
                        }
                        else
                        {
                            newNumbers[level] = 1;
                        }
                    }
                    level++;
                }
                // Existing counters for shallower levels are copied over the fresh start values,
                // so only the newly added deeper slots begin at their start values.
                if (numbers != null)
                {
                    Array.Copy(numbers, 0, newNumbers, 0, numbers.Length);
                }
                numbers = newNumbers;
                mapNumbers.put(key, numbers);
                // Lowered by one so the increment at the end lands exactly on the start value,
                // e.g. start 1 becomes 0 and then 1.
                if (increment)
                {
                    numbers[para.getProps().getCalculatedListLevel()]--;
                }
            }
            else
            {
                // The paragraph is shallower than the deepest level counted, so deeper counters
                // are dropped and restart the next time that depth appears; e.g. [3,2,5] at level
                // 1 becomes [3,2] and then [3,3].
                if (numbers.Length > para.getProps().getCalculatedListLevel() + 1)
                {
                    int[] shortNumbers = new int[para.getProps().getCalculatedListLevel() + 1];
                    Array.Copy(numbers, 0, shortNumbers, 0, shortNumbers.Length);
                    numbers = shortNumbers;
                    mapNumbers.put(key, numbers);
                }
                else
                {
                    // At the same depth, a start override resets the counter at every paragraph,
                    // again pre-decremented so the increment yields the override value.
                    if (listIndex.hasStartOverride(para.getProps().getCalculatedListLevel()))
                    {
                        numbers[para.getProps().getCalculatedListLevel()] = listIndex.getStartOverride(para.getProps().getCalculatedListLevel());
                        if (increment)
                        {
                            numbers[para.getProps().getCalculatedListLevel()]--;
                        }
                        mapNumbers.put(key, numbers);
                    }
                }
            }
            if (increment)
            {
                numbers[para.getProps().getCalculatedListLevel()]++;
            }
        }

        /// <summary>
        /// Finds the paragraph's element of type 23 as an ElementMark and takes its name. Among the
        /// marks listed in markMap under the entry text, each one with that name gets the bullet
        /// put in front of its text. It does nothing if the paragraph has no such element or the
        /// text has no list.
        /// </summary>
        private static void updateMarkWithBullet(ElementFieldTOC.ParaPair pair, string bullet, java.util.Map markMap)
        {
            string text = pair.getText();
            if (pair.getPara().getElementOfType(23) == null)
            {
                return;
            }
            string name = ((ElementMark)pair.getPara().getElementOfType(23)).getName();
            java.util.List marks = (java.util.List)markMap.get(text);
            if (marks != null)
            {
                java.util.Iterator it = marks.iterator();
                while (it.hasNext())
                {
                    ElementMark mark = (ElementMark)it.next();
                    if (mark.getName().Equals(name))
                    {
                        mark.setText(bullet + text);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first ElementText directly inside the page-ref field's body, or null;
        /// updatePageNum uses it to measure the printed page number.
        /// </summary>
        private ElementText getTextElem(ElementFieldPageRef pageRef)
        {
            java.util.Iterator it = pageRef.body.iterator();
            while (it.hasNext())
            {
                Element elem = (Element)it.next();
                if (elem is ElementText)
                {
                    return (ElementText)elem;
                }
            }
            return null;
        }

        /// <summary>
        /// The assert passes only when copyBody is zero, because (copyBody != 0) ^ true is true
        /// only in that case; that zero is then handed to the copy constructor as its mode.
        /// </summary>
        public virtual ElementFieldTOC duplicate(int copyProps, int copyBody)
        {
            AssertException._assert((copyBody != 0) ^ true);
            return new ElementFieldTOC(this, copyBody);
        }

        /// <summary>
        /// Creates a new instance of Table of Contents field.
        /// </summary>
        /// <param name="src">The source field to copy. </param>
        public ElementFieldTOC(ElementFieldTOC src) : base(false, null, src.instrText, null) 
		{
            // Passes only src.instrText to the base constructor and copies the TOC settings; the
            // body of src is not brought over.
            method = 0;
            headingStartLevel = 1;
            headingEndLevel = 3;
            hyperlink = false;
            mapStyles = null;
            sepText = null;
            showPageNum = true;
			method = src.method;
			headingStartLevel = src.headingStartLevel;
			headingEndLevel = src.headingEndLevel;
			hyperlink = src.hyperlink;
            mapStyles = new java.util.HashMap(src.mapStyles);
			sepText = src.sepText;
			showPageNum = src.showPageNum;
		}

        public virtual int getMethod()
        {
            return method;
        }

		/// <summary>
		/// Determines if this field has data that depends on the report data.
		/// <p/>
		/// The default method returns false.
		/// </summary>
		public override bool isDynamic()
		{
			// Overrides the default and reports true in every case.
			return true;
		}
        
		/// <summary>
		/// Regenerates the field body from listParas. paraOn is the paragraph holding the field,
		/// and its line width sets the right-tab position. markMap is updated so bookmarks named by
		/// list entries carry the bullet text. When sectOn is null, the header's section is used.
		/// </summary>
		public virtual void buildBody(DocHeader hdr, ElementSection sectOn, ElementPara paraOn, java.util.List listParas, java.util.Map markMap)
		{
			if (sectOn == null)
			{
				sectOn = hdr.getSection();
			}
			// inPara is only ever assigned 0 in this method, so every entry takes the branch that
			// creates its own paragraph and closes it with a paragraph end.
			int inPara = 0;
			java.util.ArrayList tocProps = new java.util.ArrayList();
            java.util.Iterator itBody = this.body.iterator();
			// First pass over the old body finds paragraphs whose style begins with TOC in any
			// case, followed by an integer. Style "TOC 2" gives level 2. The first paragraph found
			// for a level is kept, and styles with a non-numeric suffix are skipped.
			while (itBody.hasNext())
			{
                Element elem = (Element)itBody.next();
				if (!(elem is ElementPara))
				{
					continue;
				}
                ElementParaProps props = ((ElementPara)elem).getProps();
				if (props.getStyle() == null)
				{
					continue;
				}
				if (!props.getStyle().ToUpper().StartsWith("TOC"))
				{
					continue;
				}
                int tocLevel;
                try
				{
					tocLevel = java.lang.Integer.parseInt(props.getStyle().Substring(3).Trim());
				}
				catch (NumberFormatException)
				{
					continue;
				}
                // Pads with nulls so index tocLevel exists; e.g. level 2 on an empty list adds
                // three nulls for indexes 0, 1 and 2.
                while (tocProps.size() <= tocLevel)
                    tocProps.add(null);
                if (tocProps.get(tocLevel) == null)
                    tocProps.set(tocLevel, props);
			}
			// The old body must be cleared only after its props were taken; new entries are added
			// through docBody, which wraps this same body list.
			this.body.clear();
            DocBody.__clinit();
            DocBody docBody = new DocBody(this.body, hdr);
            java.util.HashMap mapNumbers = new java.util.HashMap();
			TabAttributes tab = null;
			// Tab position is the line width less 10 plus the right indent, e.g. width 9000 and
			// indent 0 give a right-aligned tab at 8990 with a '.' leader.
			int width = paraOn.getLineWidth(sectOn, true, 0, null, null, null, true) - 10;
			width += paraOn.getProps().getCalculatedIndent().getRight().intValue();
			tab = new TabAttributes(width, 'r', '.');
			java.util.Iterator itParas = listParas.iterator();
			while (true)
			{
                if (!itParas.hasNext())
			        break;
                object obj = itParas.next();
                ElementFieldTOC.ParaPair pair = (ElementFieldTOC.ParaPair) obj;
				if (pair.getToc() != this)
				{
					continue;
				}
				// The level range is inclusive at both ends, e.g. start 1 and end 3 keep levels 1,
				// 2 and 3.
				if (pair.getLevel() >= this.headingStartLevel)
				{
					if (this.headingEndLevel < pair.getLevel())
					{
						continue;
					}
					// The bookmark name is shared by the hyperlink target and the PAGEREF
					// instruction; a pair without a mark gets a newly generated name.
					string markName = null == pair.getMark() ? ElementMark.newName() : pair.getMark().getName();
					string bullet = null;
					// Counters advance only for pairs that passed the filters above, so a bullet
					// number counts included entries only, not headings outside the level range.
					updateParaNumbering(hdr, pair.getPara(), mapNumbers, true);
					if (pair.getPara().getProps().isList())
					{
						ParaList list = hdr.getTrueListByIndex(pair.getPara().getProps().getCalculatedListIndex().getIndex());
                        int[] numbers = (int[])mapNumbers.get(java.lang.Integer.valueOf(list.getId()));
						ParaSubList subList = hdr.getSubListByIndex(pair.getPara().getProps().getCalculatedListIndex().getIndex(),
                                pair.getPara().getProps().getCalculatedListLevel());
						bullet = subList.getBullet(numbers, true, false);
					}
					ParaStyle style;
					if (inPara != 0)
					{
						style = hdr.getStyleTOC(pair.getLevel());
						if (style != null)
						{
							if ((paraOn.getProps().getStyle() == null) || (!style.getId().Equals(paraOn.getProps().getStyle())))
							{
								paraOn.getProps().assign(style.getParaProps());
								paraOn.getProps().setStyle(style.getId());
							}
						}
					}
					else
					{
						// Builds the entry paragraph from the TOC style for this level. Without
						// one it falls back to default style 1's paragraph props without setting a
						// style id. If that style is also missing, it uses a bare paragraph.
						style = hdr.getStyleTOC(pair.getLevel());
						if (style == null)
						{
							style = hdr.getDefStyle(1);
							if (style != null) 
                            {
                                ElementPara.__clinit();
                                paraOn = new ElementPara(style.getParaProps());
                            }
							else
								paraOn = new ElementPara();
						}
						else 
                        {
                            ElementPara.__clinit();
                            paraOn = new ElementPara(style.getParaProps());
                            paraOn.getProps().setStyle(style.getId());
                        }
						paraOn.getProps().assign(paraOn.getProps());
						// The tab stops of the old TOC paragraph at this level are reapplied, so
						// rebuilt entries keep the tab layout the field had before.
						if ((tocProps.size() > pair.getLevel()) && (tocProps.get(pair.getLevel()) != null))
							paraOn.getProps().assignTabs((ElementParaProps)tocProps.get(pair.getLevel()));
                        docBody.add((Element)paraOn);
						ElementChar charElem;
						if ((style != null) && (style.getRunProps() != null))
                        {
                            ElementChar.__clinit();
                            charElem = new ElementChar(style.getRunProps());
                        }
						else
                        {
                            ElementChar.__clinit();
                            charElem = new ElementChar(hdr.getStyle(paraOn.getProps().getStyle()).getRunProps());
                        }
                        charElem.assign(charElem);
                        docBody.add((Element)charElem);
					}
					// The bullet plus a trailing space becomes the first text of the entry, and
					// the same string is pushed into the matching bookmarks.
					if ((bullet != null) && (bullet.Length > 0))
					{
						string bulletText = bullet + " ";
                        docBody.add((Element)new ElementText(bulletText));
						updateMarkWithBullet(pair, bulletText, markMap);
					}
					// The link opened here encloses the text and page number and is closed after
					// the PAGEREF field.
					if (this.hyperlink)
					{
						ElementLink link = new ElementLink(markName, 1);
                        docBody.add((Element)link);
					}
					// Props kept from the old body for this level, or null when that level had no
					// TOC paragraph.
					ElementParaProps levelProps = ((ElementFieldTOC.ParaPair.accessLevel(pair) >= tocProps.size()) ? null : ((ElementParaProps)tocProps.get(ElementFieldTOC.ParaPair.accessLevel(pair))));
					string styleName = paraOn.getProps().getStyle();
					ElementChar runChar;
					if (styleName != null)
                    {
                        ElementChar.__clinit();
                        runChar = new ElementChar(hdr.getStyle(paraOn.getProps().getStyle()).getRunProps());
                    }
					else
                    {
                        ElementChar.__clinit();
                        runChar = new ElementChar(paraOn.getInitialRunProps());
                    }
					// Props differing between the level paragraph's parent props and runChar are
					// applied to runChar as explicit; without level props only a warning is
					// logged.
					if ((levelProps != null) && (levelProps.getBulletRunProps() != null))
                    {
                        ElementChar.__clinit();
                        runChar.setDiffAsExplicit((Element)(new ElementChar(levelProps.getPropParent())));
                    }
					else
					{
						log.warn(java.lang.String.format("Missing para props for table of contents level %d.", new object[] { java.lang.Integer.valueOf(ElementFieldTOC.ParaPair.accessLevel(pair)) }));
					}
					// A trailing char element, such as the one added just after the paragraph, is
					// replaced so runChar alone governs the entry text.
					if (docBody.getLast() is ElementChar)
						docBody.removeLast();
                    docBody.add((Element)runChar);
					// Without a separator, the text is followed by a tab to the right-aligned
					// stop, and that stop is added to the paragraph when it has no tabs of its
					// own. With a separator, the text and separator are written together and no
					// tab is added.
					if (this.sepText == null)
					{
                        docBody.add((Element)new ElementText(pair.getText()));
						if ((this.showPageNum) && (tab != null))
						{
							if ((paraOn.getProps().getCalculatedTabList(null) == null) || (paraOn.getProps().getCalculatedTabList(null).getNumTabs() == 0))
							{
								paraOn.getProps().setTabList(new TabAttributes(tab.getPosition(), tab.getTabStop(), tab.getLeader()));
							}
                            docBody.add((Element)new ElementTab(tab));
						}
					}
					else
                        docBody.add((Element)new ElementText(pair.getText() + this.sepText));
					if (this.showPageNum)
					{
						// The PAGEREF instruction names the bookmark and adds \h when hyperlinked;
						// its initial content is the source paragraph's current page number, and
						// only the first element returned by the factory is used.
						ElementFieldPageRef pageRef = (ElementFieldPageRef)safeFactory(hdr, null, true, "PAGEREF " + markName + (this.hyperlink ? " \\h" : ""), (Element)new ElementText(java.lang.Integer.toString(pair.getPara().getPageNum())))[0];
						// Linking the source paragraph lets updatePageNum find the matching pair
						// by reference id.
						pageRef.setPara(pair.getPara());
                        docBody.add((Element)pageRef);
                        docBody.add((Element)new ElementFieldEnd((ElementField)pageRef));
					}
					if (this.hyperlink)
                        docBody.add((Element)new ElementLinkEnd());
					if (inPara == 0)
                        docBody.add((Element)new ElementParaEnd(paraOn));
					inPara = 0;
				}
			}
		}

		/// <summary>
		/// Walks the body of this field and of each chained next-page TOC field, tracking the
		/// current alignment, last char element, last tab and a pending shift. For each PAGEREF it
		/// sets the page number from the matching pair. It then re-measures the number's text and
		/// moves it or the tab so the number stays aligned.
		/// </summary>
		public virtual void updatePageNum (DocHeader hdr, java.util.List listParas)
        {
            // 114 equals the 'r' tab stop created in buildBody; align holds either a paragraph
            // alignment value or the tab stop of the latest tab.
            int align = 108;
            ElementChar charElem = null;
            ElementTab tabElem = null;
            int shift = 0;
            for (Element current = this; (current is ElementFieldTOC); current = ((ElementFieldTOC)current).getNextPage())
            {
                ElementFieldTOC toc = (ElementFieldTOC)current;
                DocIterator.__clinit();
                DocIterator iter = new DocIterator(toc.body);
                while (iter.hasNext())
                {
                    Element elem = iter.next();
                    if (elem is ElementPara)
                    {
                        // A new paragraph resets the alignment, the char element and any pending
                        // shift.
                        align = ((ElementPara)elem).getProps().getCalculatedAlignment().getValue();
                        charElem = null;
                        shift = 0;
                    }
                    else
                    {
                        if (elem is ElementTab)
                        {
                            tabElem = (ElementTab)elem;
                            align = tabElem.getAttributes().getTabStop();
                            // A shift left by an earlier page number narrows this tab by the same
                            // amount.
                            if (shift != 0)
                            {
                                TRAP.trap();
                                tabElem.setWidth(tabElem.getWidth() - shift);
                                shift = 0;
                            }
                        }
                        else
                        {
                            // Any other element clears a pending shift, so it reaches a tab only
                            // if the tab comes next.
                            shift = 0;
                            if (elem is ElementChar)
                            {
                                charElem = (ElementChar)elem;
                            }
                            else
                            {
                                if (elem is ElementPosition)
                                {
                                    // A position element breaks the link to the last tab, so later
                                    // widths are not taken from it.
                                    tabElem = null;
                                }
                                else
                                {
                                    if (!(elem is ElementFieldPageRef))
                                        continue;
                                    ElementFieldPageRef pageRef = (ElementFieldPageRef)elem;
                                    java.util.Iterator itParas = listParas.iterator();
                                    while (itParas.hasNext())
                                    {
                                        ElementFieldTOC.ParaPair pair = (ElementFieldTOC.ParaPair)itParas.next();
                                        // Pairs are matched to page-ref fields through the
                                        // reference id of the source paragraph.
                                        if (pair.getPara().getReferenceId() != pageRef.getPara().getReferenceId())
                                            continue;
                                        int oldWidth = 0;
                                        // The old width is read before setPageNum so the change in
                                        // width can be measured.
                                        if (charElem != null)
                                        {
                                            ElementText textElem = toc.getTextElem(pageRef);
                                            if (textElem != null)
                                                oldWidth = textElem.getWidth();
                                        }
                                        int pageNum = pair.getPara().getPageNum();
                                        java.util.Iterator itParaBody = pair.getPara().getElementBody().iterator();
                                        while (itParaBody.hasNext())
                                        {
                                            Element bodyElem = (Element)itParaBody.next();
                                            // Each element of type 1 in the source paragraph's
                                            // body adds one to its page number.
                                            if (bodyElem.getType() == 1)
                                                pageNum++;
                                        }
                                        pageRef.setPageNum(pageNum);
                                        if (charElem != null)
                                        {
                                            ElementText textElem = toc.getTextElem(pageRef);
                                            if (textElem != null)
                                            {
                                                FontAttributes font = hdr.getFont(charElem.getFullyPopulatedFont().getAscii());
                                                int newWidth = 0;
                                                try
                                                {
                                                    // The width uses the calculated font size divided by
                                                    // two and the result times 20; if measuring throws,
                                                    // newWidth stays 0.
                                                    newWidth = (int)(formatter.getWidth(font.getName(), charElem.getCalculatedFontSize() / 2.0F, font.getFamily(), 0, textElem.getText(), true) * 20.0F);
                                                }
                                                catch (System.Exception)
                                                {
                                                    TRAP.trap();
                                                }
                                                // Right-aligned (114): old 200 and new 400 move the
                                                // text 200 left and narrow the tab by 200. Other
                                                // values not matched keep the text and carry 200 as
                                                // a shift to a following tab.
                                                if (newWidth != oldWidth)
                                                {
                                                    textElem.setWidth(newWidth);
                                                    int move;
                                                    if (align == 99)
                                                    {
                                                        TRAP.trap();
                                                        move = shift = (newWidth - oldWidth) / 2;
                                                    }
                                                    else
                                                        if ((align == 100) || (align == 106))
                                                        {
                                                            TRAP.trap();
                                                            move = shift = 0;
                                                        }
                                                        else
                                                            if (align == 114)
                                                            {
                                                                move = newWidth - oldWidth;
                                                                shift = 0;
                                                            }
                                                            else
                                                            {
                                                                move = 0;
                                                                shift = newWidth - oldWidth;
                                                            }
                                                    textElem.setXPos(textElem.getXPos() - move);
                                                    if (tabElem != null)
                                                        tabElem.setWidth(tabElem.getWidth() - move);
                                                }
                                            }
                                        }
                                        // Only the first pair with a matching reference id is
                                        // applied to a page-ref field.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// With bit 0x4, the style is looked up in mapStyles by lowercased name and then by
        /// lowercased id. With bit 0x1, the heading level is taken from the style or its first
        /// basedOn ancestor with a level, and kept only when inside the start-to-end range. Bit 0x2
        /// fails an assert, and anything else gives -1.
        /// </summary>
        public virtual int getLevel(net.obteren.document.DocHeader hdr, string styleName)
        {
            if ((this.method & 0x4) != 0)
            {
                ParaStyle style = hdr.getFullStyle(styleName, 1);
                java.lang.Integer mapped = (java.lang.Integer)this.mapStyles.get(style.getName().ToLower());
                if (mapped == null)
                    mapped = (java.lang.Integer)this.mapStyles.get(style.getId().ToLower());
                if (mapped != null)
                    return mapped.intValue();
            }
            if ((this.method & 0x1) != 0)
            {
                ParaStyle style = hdr.getFullStyle(styleName, 1);
                int level = style.getHeadingLevel();
                // Walks the basedOn chain until a style has a heading level other than -1 or has
                // no parent style.
                while ((level == -1) && (style.getBasedOn() != null) && (style.getBasedOn().Length > 0))
                {
                    style = hdr.getFullStyle(style.getBasedOn(), 1);
                    level = style.getHeadingLevel();
                }
                if ((level >= this.headingStartLevel) && (level <= this.headingEndLevel))
                    return level;
            }
            if ((this.method & 0x2) != 0)
                AssertException._assert(false);
            return -1;
        }

        public override string queryableName()
        {
            return "fieldtoc";
        }

        public override string toString()
        {
            return "field-toc{" + base.toString() + "}";
        }

        [Modifiers(Modifiers.Synthetic | Modifiers.Bridge | Modifiers.Public)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [LineNumberTable(32)]
        public virtual Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            return this.duplicate(i1, i2);
        }

        static ElementFieldTOC()
        {
            // The logger and a single TextFormatter are shared by all instances; updatePageNum
            // measures page number widths with this formatter.
            log = Logger.getLogger(ikvm.@internal.ClassLiteral<ElementFieldTOC>.Value);
            formatter = new net.obteren.xmlreport.TextFormatter(0, null);
        }

        [HideFromJava]
        protected ElementFieldTOC(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext b) : base(a, b)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void ensureStaticInit()
        {
        }
    }
}
