/*
 * Table-of-contents field. The constructor turns instruction switches into a bitmask of entry
 * sources, a heading-level range and flags for hyperlinks, separator text and page numbers, and
 * getLevel uses these settings to rank a paragraph's style. buildBody first reads styles and tabs
 * from the field's current paragraphs, then clears its body and rebuilds one paragraph per
 * ParaPair entry that belongs to this field. Each rebuilt entry can carry a list bullet, a link,
 * the entry text and a PAGEREF field. updatePageNum runs after buildBody and layout: it finds
 * those PAGEREF fields across continuation pages, sets their page numbers and re-measures the
 * text.
 */
namespace net.obteren.document.element.field
{

	[System.Serializable]
	public partial class ElementFieldTOC:
		ElementField
	{
		/// <summary>
		/// Inclusive upper bound of the heading range, 3 unless \o gives one; buildBody and
		/// getLevel both drop levels outside headingStartLevel..headingEndLevel.
		/// </summary>
		internal int headingEndLevel;
		internal int headingStartLevel;
		internal bool hyperlink;
		/// <summary>
		/// Lowercased style name or id mapped to an Integer level, filled from the \t argument and
		/// read by getLevel when method bit 4 is set.
		/// </summary>
		internal global::java.util.Map mapStyles;
		/// <summary>
		/// Bitmask of entry sources: 1 for headings and outline levels, 2 for \f, 4 for the \t
		/// style list, 8 for \c sequences; several switches can combine, e.g. \o with \t gives 5.
		/// </summary>
		internal int method;
		/// <summary>
		/// When non-null, buildBody appends this text directly after each entry's text and adds no
		/// tab.
		/// </summary>
		internal string sepText;
		/// <summary>
		/// Cleared by \n; when false, buildBody adds neither the right tab nor the PAGEREF field.
		/// </summary>
		internal bool showPageNum;

		private static net.obteren.env.Logger log;
		// Measures entry text when page numbers are re-laid after layout.
		private static net.obteren.xmlreport.TextFormatter formatter;

		/// <summary>
		/// Creates the field from its instruction switches: \o "1-3" (heading levels) and \u
		/// (outline levels) set method bit 1, \f (TC entries) bit 2, \t "Style,level,..." bit 4,
		/// \c "sequence" bit 8; \h makes entries hyperlinks, \p "text" sets the text between entry
		/// and page number, \n leaves page numbers out.
		/// </summary>
		public ElementFieldTOC(bool isSimple, string instrText, ListBody body):
			base(isSimple, null, instrText, body)
		{
			this.method = 0;
			this.headingStartLevel = 1;
			this.headingEndLevel = 3;
			this.hyperlink = false;
			this.mapStyles = new java.util.HashMap();
			this.sepText = null;
			this.showPageNum = true;
			// The loop starts at index 1, so the first token is never treated as a switch.
			string[] opts = parseOptions(instrText);
			for (int i = 1; i < opts.Length; i++)
			{
				// Switches are compared in lower case, so \O and \o behave the same.
				string opt = java.lang.String.instancehelper_toLowerCase(opts[i]);
				// A following token counts as this switch's argument only if it exists and does
				// not start with a backslash; for "\o 1-3 \h" the \o case takes "1-3" and the loop
				// then resumes at \h.
				bool hasArg = i + 1 < opts.Length && !java.lang.String.instancehelper_startsWith(opts[i + 1], "\\");
				switch (opt)
				{
					case "\\o":
						method |= 1;
						if (hasArg)
						{
							string levels = opts[++i];
							// Only a three-character range such as 1-3 is parsed; any other length
							// keeps the defaults of 1 and 3.
							if (java.lang.String.instancehelper_length(levels) == 3)
							{
								parseLevels(levels);
							}
						}
						break;
					case "\\u":
						method |= 1;
						break;
					case "\\f":
						method |= 2;
						if (hasArg)
						{
							// The argument is skipped so it is not read as a switch, but its value
							// is not kept.
							i++;
						}
						break;
					case "\\t":
						method |= 4;
						if (hasArg)
						{
							parseStyles(opts[++i]);
						}
						break;
					case "\\c":
						method |= 8;
						if (hasArg)
						{
							// The argument is skipped here as well and its value is not stored.
							i++;
						}
						break;
					case "\\h":
						hyperlink = true;
						break;
					case "\\p":
						if (hasArg)
						{
							sepText = opts[++i];
						}
						break;
					case "\\n":
						showPageNum = false;
						if (hasArg)
						{
							// The argument is skipped here as well and its value is not stored.
							i++;
						}
						break;
				}
			}
		}

		/// <summary>
		/// Reads the \t list of style names and levels, separated by commas or semicolons, into
		/// mapStyles keyed by the lowercased style name. A pair whose level is not a number is
		/// skipped.
		/// </summary>
		private void parseStyles(string s)
		{
			string[] parts = java.lang.String.instancehelper_split(s, "[,;]");
			// Tokens are read two at a time, so a trailing name without a level is ignored;
			// "Title,1,Subtitle;2,Extra" gives title=1 and subtitle=2.
			for (int i = 0; i + 1 < parts.Length; i += 2)
			{
				try
				{
					int level = java.lang.Integer.parseInt(java.lang.String.instancehelper_trim(parts[i + 1]));
					mapStyles.put(java.lang.String.instancehelper_toLowerCase(java.lang.String.instancehelper_trim(parts[i])), java.lang.Integer.valueOf(level));
				}
				catch (java.lang.NumberFormatException)
				{
				}
			}
		}


		/// <summary>
		/// Copies every parsed setting from src and passes copyMode to the base copy. The style map
		/// is placed in a new HashMap, so later changes to it do not reach src.
		/// </summary>
		public ElementFieldTOC(ElementFieldTOC src, int copyMode):
			base(src, copyMode)
		{
			this.method = 0;
			this.headingStartLevel = 1;
			this.headingEndLevel = 3;
			this.hyperlink = false;
			this.mapStyles = null;
			this.sepText = null;
			this.showPageNum = true;
			this.method = src.method;
			this.headingStartLevel = src.headingStartLevel;
			this.headingEndLevel = src.headingEndLevel;
			this.hyperlink = src.hyperlink;
			this.mapStyles = new java.util.HashMap(src.mapStyles);
			this.sepText = src.sepText;
			this.showPageNum = src.showPageNum;
		}

		/// <summary>
		/// Splits the three-character range around its middle separator: "1-3" sets
		/// headingStartLevel 1 and headingEndLevel 3. The constructor calls it only after checking
		/// the length.
		/// </summary>
		private void  parseLevels(string s)
		{
			net.obteren.util.AssertException._assert(java.lang.String.instancehelper_length(s) == 3);
			int i = java.lang.String.instancehelper_indexOf(s, 45);
			this.headingStartLevel = java.lang.Integer.parseInt(java.lang.String.instancehelper_substring(s, 0, i));
			this.headingEndLevel = java.lang.Integer.parseInt(java.lang.String.instancehelper_substring(s, i + 1));
		}

		public virtual bool isSequenceTOC()
		{
			// True when the \c switch was present.
			return (method & 8) != 0;
		}

		/// <summary>
		/// For a sequence TOC, records the style of an existing entry paragraph under the URL of
		/// the link inside that paragraph. buildBody later looks up this map by the mark's original
		/// name, so a rebuilt entry keeps its old style. Paragraphs without a style or a link are
		/// skipped.
		/// </summary>
		private void handleSequenceTocStyle(Element element, ElementParaProps props, DocHeader docHdr, java.util.Map /* <java.lang.String, ParaStyle> */ mapStyles)
		{
			if (props.getStyle() == null)
			{
				return;
			}
			ElementLink link = (ElementLink)((ElementPara)element).getElementOfType(12);
			if (link == null)
			{
				return;
			}
			ParaStyle style = docHdr.getStyle(props.getStyle());
			mapStyles.put(link.getUrl(), style);
		}

		/// <summary>
		/// Collects the paragraph properties of existing paragraphs whose style is "TOC" followed
		/// by a number. The list index equals that number, and the first paragraph seen for a level
		/// is kept, so buildBody can reuse its tabs.
		/// </summary>
		private void handleLevelTocStyle(ElementParaProps props, java.util.List /* <ElementParaProps> */ parasTocStyles)
		{
			if (props.getStyle() == null || !java.lang.String.instancehelper_startsWith(java.lang.String.instancehelper_toUpperCase(props.getStyle()), "TOC"))
			{
				return;
			}
			int tocLevel;
			try
			{
				// The number follows the three-letter prefix: "TOC 2" gives " 2", trimmed to 2. A
				// style such as "TOCHeading" fails to parse and is ignored.
				tocLevel = java.lang.Integer.parseInt(java.lang.String.instancehelper_trim(java.lang.String.instancehelper_substring(props.getStyle(), 3)));
			}
			catch (java.lang.NumberFormatException)
			{
				return;
			}
			// Pads with nulls until the list has an index tocLevel; for level 2 an empty list
			// becomes [null, null, null] and slot 2 then receives props.
			while (true)
			{
				if (parasTocStyles.size() > tocLevel)
				{
					break;
				}
				parasTocStyles.add(null);
			}
			if (parasTocStyles.get(tocLevel) == null)
			{
				parasTocStyles.set(tocLevel, props);
			}
		}

		/// <summary>
		/// Reports whether no other pair in listParas refers to an equal TOC. A pair with no TOC
		/// returns false. buildBody keeps a placeholder paragraph only when this is true.
		/// </summary>
		private bool isOnlyItemInToc(ElementFieldTOC.ParaPair thePara, java.util.List /* <ElementFieldTOC.ParaPair> */ listParas)
		{
			if (thePara.getToc() == null)
			{
				return false;
			}
			ElementFieldTOC theToc = thePara.getToc();
			global::java.util.Iterator iter = listParas.iterator();
			while (iter.hasNext())
			{
				ElementFieldTOC.ParaPair para = (ElementFieldTOC.ParaPair)iter.next();
				if (para == thePara)
				{
					continue;
				}
				if (para.getToc() != null && para.getToc().equals(theToc))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Keeps a running counter array per true list id in listStartAt, one slot per list level,
		/// so entries taken from numbered paragraphs get the numbers those paragraphs had.
		/// </summary>
		private static void updateParaNumbering(DocHeader docHdr, ElementPara para, java.util.Map /* <java.lang.Integer, int[]> */ listStartAt, bool doIncrement)
		{
			if (!para.getProps().isList())
			{
				return;
			}
			ParaListIndex listIdx = docHdr.getListIndex(para.getProps().getCalculatedListIndex().getIndex());
			ParaList list = docHdr.getTrueList(listIdx.getId());
			java.lang.Integer listId = java.lang.Integer.valueOf(list.getId());
			int[] numbering = (int[])listStartAt.get(listId);
			int[] newNumbering;
			// The array is missing or too short for this level. Slots up to the level get each
			// level's start value, then the old counters are copied over the lower slots. The
			// decrement offsets the increment at the end: start 1 becomes 0, then 1.
			if (numbering == null || numbering.Length <= para.getProps().getCalculatedListLevel())
			{
				newNumbering = new int[para.getProps().getCalculatedListLevel() + 1];
				for (int i = 0; i < newNumbering.Length; i++)
				{
					newNumbering[i] = listIdx.getStartAtForLevel(list, i);
				}
				if (numbering != null)
				{
					global::System.Array.Copy(numbering, 0, newNumbering, 0, numbering.Length);
				}
				numbering = newNumbering;
				listStartAt.put(listId, numbering);
				if (doIncrement)
				{
					numbering[para.getProps().getCalculatedListLevel()]--;
				}
			}
			else if (numbering.Length > para.getProps().getCalculatedListLevel() + 1)
			{
				newNumbering = new int[para.getProps().getCalculatedListLevel() + 1];
				global::System.Array.Copy(numbering, 0, newNumbering, 0, newNumbering.Length);
				numbering = newNumbering;
				listStartAt.put(listId, numbering);
			}
			else if (listIdx.hasStartOverride(para.getProps().getCalculatedListLevel()))
			{
				numbering[para.getProps().getCalculatedListLevel()] = listIdx.getStartOverride(para.getProps().getCalculatedListLevel());
				if (doIncrement)
				{
					numbering[para.getProps().getCalculatedListLevel()]--;
				}
				listStartAt.put(listId, numbering);
			}
			if (doIncrement)
			{
				numbering[para.getProps().getCalculatedListLevel()]++;
			}
		}

		/// <summary>
		/// Finds the entry paragraph's mark and, among the marks stored in markMap under the entry
		/// text, prefixes the bullet to the text of each mark with the same name. Nothing changes
		/// when the paragraph has no mark or no marks are stored for that text.
		/// </summary>
		private static void updateMarkWithBullet(ElementFieldTOC.ParaPair thePara, string bullet, java.util.Map /* <java.lang.String,java.util.List<ElementMark>> */ markMap)
		{
			string text = thePara.getText();
			if (thePara.getPara().getElementOfType(23) == null)
			{
				return;
			}
			string markName = ((ElementMark)thePara.getPara().getElementOfType(23)).getName();
			global::java.util.List curMarks = (global::java.util.List)markMap.get(text);
			if (curMarks != null)
			{
				global::java.util.Iterator iter = curMarks.iterator();
				while (iter.hasNext())
				{
					ElementMark curMark = (ElementMark)iter.next();
					if (java.lang.String.instancehelper_equals(curMark.getName(), markName))
					{
						curMark.setText(new java.lang.StringBuilder().append(bullet).append(text).toString());
					}
				}
			}
		}

		/// <summary>
		/// Copies the entry text split around a tab when addContentWithTabToTocBody finds one.
		/// Otherwise it adds the whole entry text as a single text element.
		/// </summary>
		private void insertMarkTextWithTab(ElementFieldTOC.ParaPair curParaPair, DocBody newBody)
		{
			net.obteren.util.TwoTuple /* <java.lang.Integer, java.lang.Integer> */ tabPair = getLoopIndicesToFindTab(curParaPair);
			int tabIndexLoc = ((java.lang.Integer)tabPair.item1).intValue();
			int markIndexLoc = ((java.lang.Integer)tabPair.item2).intValue();
			if (tabIndexLoc != -1)
			{
				ElementTab curElemTab = addContentWithTabToTocBody(tabIndexLoc, markIndexLoc, curParaPair, newBody);
				if (curElemTab != null)
				{
					return;
				}
			}
			newBody.add(new ElementText(curParaPair.getText()));
		}

		/// <summary>
		/// Walks the paragraph body, pushing marks on a stack. An empty mark pair moves the start
		/// past itself; the closing of an outer mark with content ends the search. For [Mark,
		/// MarkEnd, Mark, Text, Tab, Text, MarkEnd] the result is (2, 6). With no closing found,
		/// the end stays at the last index, and with no mark the start stays -1.
		/// </summary>
		private net.obteren.util.TwoTuple getLoopIndicesToFindTab(ElementFieldTOC.ParaPair curParaPair)
		{
			int curMarkStartLoc = -1;
			int tabElemLoc = curParaPair.getPara().getElementBody().size() - 1;
			global::java.util.Stack markStack = new global::java.util.Stack();
			for (int elemBodyLoc = 0; elemBodyLoc < curParaPair.getPara().getElementBody().size(); elemBodyLoc++)
			{
				Element curElement = (Element)curParaPair.getPara().getElementBody().get(elemBodyLoc);
				if (curElement is ElementMark)
				{
					curMarkStartLoc = elemBodyLoc;
					markStack.push(curElement);
					continue;
				}
				if (curElement is ElementMarkEnd)
				{
					if (!markStack.isEmpty())
					{
						markStack.pop();
						if (elemBodyLoc == curMarkStartLoc + 1)
						{
							curMarkStartLoc = elemBodyLoc;
						}
						else if (markStack.isEmpty())
						{
							tabElemLoc = elemBodyLoc;
							break;
						}
					}
				}
			}
			return new net.obteren.util.TwoTuple(java.lang.Integer.valueOf(curMarkStartLoc), java.lang.Integer.valueOf(tabElemLoc));
		}

		/// <summary>
		/// Scans the elements strictly between the two bounds. Text and field text before the first
		/// tab go to first, those after it go to second, and later tabs and other element types are
		/// skipped. The text, a copy of the tab and the text are added only if a tab was found;
		/// otherwise nothing is added and null is returned.
		/// </summary>
		private ElementTab addContentWithTabToTocBody(int tabIndexLoc, int markIndexLoc, ElementFieldTOC.ParaPair curParaPair, DocBody newBody)
		{
			ElementTab curTabElem = null;
			global::java.lang.StringBuilder first = new java.lang.StringBuilder();
			global::java.lang.StringBuilder second = new java.lang.StringBuilder();
			for (int tocElemLoc = tabIndexLoc + 1; tocElemLoc < markIndexLoc; tocElemLoc++)
			{
				Element curElement = (Element)curParaPair.getPara().getElementBody().get(tocElemLoc);
				if (curTabElem == null)
				{
					if (curElement is ElementTab)
					{
						curTabElem = new ElementTab((ElementTab)curElement);
					}
					else if (curElement is ElementText)
					{
						first.append(((ElementText)curElement).getText());
					}
					else if (curElement is ElementField)
					{
						first.append(((ElementField)curElement).getAllText());
					}
				}
				else if (curElement is ElementText)
				{
					second.append(((ElementText)curElement).getText());
				}
				else if (curElement is ElementField)
				{
					second.append(((ElementField)curElement).getAllText());
				}
			}
			if (curTabElem == null)
			{
				return null;
			}
			newBody.add(new ElementText(first.toString()));
			newBody.add(curTabElem);
			newBody.add(new ElementText(second.toString()));
			return curTabElem;
		}

		/// <summary>
		/// Returns the first text element in the page reference's body, or null if it has none.
		/// </summary>
		private ElementText getTextElem(ElementFieldPageRef pageRef)
		{
			global::java.util.Iterator /* <Element> */ iterElem = pageRef.body.iterator();
			while (iterElem.hasNext())
			{
				Element thisElem = (Element)iterElem.next();
				if (thisElem is ElementText)
				{
					return (ElementText)thisElem;
				}
			}
			return null;
		}

		/// <summary>
		/// Counts page breaks in the element and, recursively, in every nested body. updatePageNum
		/// adds this count to the paragraph's own page number.
		/// </summary>
		private int countPageBreaks(Element element)
		{
			int breaks = 0;
			if (element is ElementBreak && ((ElementBreak)element).isPageBreak())
			{
				breaks++;
			}
			if (element is IElementBody)
			{
				global::java.util.Iterator iter = ((IElementBody)element).getElementBody().iterator();
				while (iter.hasNext())
				{
					Element body = (Element)iter.next();
					breaks += countPageBreaks(body);
				}
			}
			return breaks;
		}

		/// <summary>
		/// Only copyBody of 0 is accepted, and it is passed on as the copy mode; copyProps is not
		/// used.
		/// </summary>
		public virtual ElementFieldTOC duplicate(int copyProps, int copyBody)
		{
			net.obteren.util.AssertException._assert(copyBody == 0);
			return new ElementFieldTOC(this, copyBody);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
		public override global::net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		/// <summary>
		/// Builds a field from src's instruction text with no body and copies the parsed settings
		/// instead of parsing them again.
		/// </summary>
		public ElementFieldTOC(ElementFieldTOC src):
			base(false, null, src.instrText, null)
		{
			this.method = 0;
			this.headingStartLevel = 1;
			this.headingEndLevel = 3;
			this.hyperlink = false;
			this.mapStyles = null;
			this.sepText = null;
			this.showPageNum = true;
			this.method = src.method;
			this.headingStartLevel = src.headingStartLevel;
			this.headingEndLevel = src.headingEndLevel;
			this.hyperlink = src.hyperlink;
			this.mapStyles = new java.util.HashMap(src.mapStyles);
			this.sepText = src.sepText;
			this.showPageNum = src.showPageNum;
		}

		public virtual int getMethod()
		{
			return method;
		}

		public override bool isDynamic()
		{
			return true;
		}

		public virtual void  buildBody(DocHeader hdr, ElementSection sectOn, ElementPara paraOn, java.util.List listParas, java.util.Map markMap)
		{
			// With no section given, the header's section is used when computing the line width.
			if (sectOn == null)
			{
				sectOn = hdr.getSection();
			}
			bool first = false;
			global::java.util.List parasTocStyles = new java.util.ArrayList();
			global::java.util.Map mapStyles = new java.util.HashMap();
			// Reads styles and tabs from the current paragraphs before body.clear removes them.
			global::java.util.Iterator iter = body.iterator();
			while (iter.hasNext())
			{
				Element element = (Element)iter.next();
				if (!(element is ElementPara))
				{
					continue;
				}
				ElementParaProps props = ((ElementPara)element).getProps();
				if (isSequenceTOC())
				{
					handleSequenceTocStyle(element, props, hdr, mapStyles);
				}
				else
				{
					handleLevelTocStyle(props, parasTocStyles);
				}
			}
			body.clear();
			DocBody iterList = new DocBody(body, hdr);
			global::java.util.Map listStartAt = new java.util.HashMap();
			// The page-number tab goes 10 units short of the line width, plus the right indent. A
			// line width of 9000 and a right indent of 200 give a right-aligned, dot-leader tab at
			// 9190.
			int width = paraOn.getLineWidth(sectOn, true, 0, null, null, null, true) - 10;
			width += paraOn.getProps().getCalculatedIndent().getRight().intValue();
			TabAttributes tab = new TabAttributes(width, 'r', '.');
			global::java.util.Iterator iterPara = listParas.iterator();
			while (iterPara.hasNext())
			{
				ElementFieldTOC.ParaPair pair = (ElementFieldTOC.ParaPair)iterPara.next();
				// listParas holds entries for every TOC in the document; only this field's entries
				// are built here.
				if (pair.getToc() != this)
				{
					continue;
				}
				// Placeholder paragraphs are copied as they are, and only when this TOC has no
				// other entries.
				if (pair.isDefaultText())
				{
					if (isOnlyItemInToc(pair, listParas))
					{
						iterList.add(pair.getPara());
					}
					continue;
				}
				// Entries outside the heading range are dropped; with the defaults, a level-4
				// entry is skipped.
				if (pair.getLevel() < headingStartLevel)
				{
					continue;
				}
				if (headingEndLevel < pair.getLevel())
				{
					continue;
				}
				// The PAGEREF field and the link refer to the mark's name, or to a new name when
				// the entry has no mark. The original name selects the style of a sequence TOC.
				string name = pair.getMark() == null ? ElementMark.newName() : pair.getMark().getName();
				string origNm = pair.getMark() == null ? null : pair.getMark().getOriginalName();
				string bullet = null;
				// The counter is advanced before the bullet text is computed, so the bullet shows
				// this entry's own number.
				updateParaNumbering(hdr, pair.getPara(), listStartAt, true);
				if (pair.getPara().getProps().isList())
				{
					ParaList list = hdr.getTrueListByIndex(pair.getPara().getProps().getCalculatedListIndex().getIndex());
					int[] numbering = (int[])listStartAt.get(java.lang.Integer.valueOf(list.getId()));
					ParaSubList sublist = hdr.getSubListByIndex(pair.getPara().getProps().getCalculatedListIndex().getIndex(), pair.getPara().getProps().getCalculatedListLevel());
					bullet = sublist.getBullet(numbering, true, false);
				}
				ParaStyle styleToc;
				if (first)
				{
					styleToc = hdr.getStyleTOC(pair.getLevel());
					if (styleToc != null)
					{
						if (paraOn.getProps().getStyle() == null || !java.lang.String.instancehelper_equals(styleToc.getId(), paraOn.getProps().getStyle()))
						{
							paraOn.getProps().assign(styleToc.getParaProps());
							paraOn.getProps().setStyle(styleToc.getId());
						}
					}
				}
				else
				{
					// Chooses the style from the map of old entries in a sequence TOC, or from the
					// header's TOC style for the level. If neither exists, default style 1 is
					// used, and if that is missing the paragraph is left unstyled.
					if (isSequenceTOC())
					{
						styleToc = origNm == null ? null : (ParaStyle)mapStyles.get(origNm);
					}
					else
					{
						styleToc = hdr.getStyleTOC(pair.getLevel());
					}
					if (styleToc == null)
					{
						styleToc = hdr.getDefStyle(1);
						if (styleToc != null)
						{
							paraOn = new ElementPara(styleToc.getParaProps());
						}
						else
						{
							paraOn = new ElementPara();
						}
					}
					else
					{
						paraOn = new ElementPara(styleToc.getParaProps());
						paraOn.getProps().setStyle(styleToc.getId());
					}
					paraOn.getProps().assign(paraOn.getProps());
					// Tabs from the old TOC paragraph at the same level are carried over, so a
					// rebuilt entry keeps the earlier tab layout.
					if (parasTocStyles.size() > pair.getLevel() && parasTocStyles.get(pair.getLevel()) != null)
					{
						paraOn.getProps().assignTabs((ElementParaProps)parasTocStyles.get(pair.getLevel()));
					}
					iterList.add(paraOn);
					ElementChar charStyle;
					// Run properties come from the chosen TOC style, or else from the new
					// paragraph's own style as the header resolves it.
					if (styleToc != null && styleToc.getRunProps() != null)
					{
						charStyle = new ElementChar(styleToc.getRunProps());
					}
					else
					{
						charStyle = new ElementChar(hdr.getStyle(paraOn.getProps().getStyle()).getRunProps());
					}
					charStyle.assign(charStyle);
					iterList.add(charStyle);
				}
				// The bullet plus a space goes before the entry text, and the matching marks are
				// given the same prefix.
				if (bullet != null && java.lang.String.instancehelper_length(bullet) > 0)
				{
					string text = new java.lang.StringBuilder().append(bullet).append(" ").toString();
					iterList.add(new ElementText(text));
					updateMarkWithBullet(pair, text, markMap);
				}
				// The link opened here encloses the entry text and page number and is closed by
				// the ElementLinkEnd below.
				if (hyperlink)
				{
					ElementLink link = new ElementLink(name, 1);
					iterList.add(link);
				}
				if (sepText != null)
				{
					iterList.add(new ElementText(new java.lang.StringBuilder().append(pair.getText()).append(sepText).toString()));
				}
				else
				{
					// When the source paragraph body holds an element of type 8, the entry text is
					// rebuilt from that body around its tab instead of the plain text.
					bool bMarkText = pair.getPara().getElementBody().containsElementType(8);
					if (bMarkText)
					{
						insertMarkTextWithTab(pair, iterList);
					}
					else
					{
						iterList.add(new ElementText(pair.getText()));
					}
					if (showPageNum && tab != null)
					{
						// Tabs stored with the entry replace the paragraph's tab list. Otherwise
						// the computed right tab is set only if the paragraph has no tabs, and the
						// tab element carries its attributes.
						if (pair.getTabs() != null)
						{
							paraOn.getProps().setTabList(pair.getTabs());
							iterList.add(new ElementTab());
						}
						else
						{
							if (paraOn.getProps().getCalculatedTabList(null) == null || paraOn.getProps().getCalculatedTabList(null).getNumTabs() == 0)
							{
								paraOn.getProps().setTabList(new TabAttributes(tab.getPosition(), tab.getTabStop(), tab.getLeader()));
							}
							iterList.add(new ElementTab(tab));
						}
					}
				}
				if (showPageNum)
				{
					// The instruction is "PAGEREF name", plus " \h" when the TOC is hyperlinked,
					// and the paragraph's current page number serves as the initial text. setPara
					// lets updatePageNum match the field back to its paragraph by reference id.
					ElementFieldPageRef cur = (ElementFieldPageRef)ElementField.safeFactory(hdr, null, true, new java.lang.StringBuilder().append("PAGEREF ").append(name).append(!hyperlink ? "" : " \\h").toString(), new ElementText(java.lang.Integer.toString(pair.getPara().getPageNum())))[0];
					cur.setPara(pair.getPara());
					iterList.add(cur);
					iterList.add(new ElementFieldEnd(cur));
				}
				if (hyperlink)
				{
					iterList.add(new ElementLinkEnd());
				}
				if (!first)
				{
					// Closes the paragraph added above for this entry.
					iterList.add(new ElementParaEnd(paraOn));
				}
				first = false;
			}
		}

		/// <summary>
		/// Walks this field and each continuation page from getNextPage, tracking the current
		/// alignment, character run and tab. Each PAGEREF field is set to its paragraph's page
		/// number plus the page breaks inside that paragraph. If the new number's width differs
		/// from the old one, the text and the preceding tab are moved to keep the alignment.
		/// </summary>
		public virtual void  updatePageNum(DocHeader hdr, java.util.List listParas)
		{
			int align = 'l';
			ElementChar charElem = null;
			ElementTab tab = null;
			int leftAdjust = 0;
			for (Element curPage = this; curPage is ElementFieldTOC;
             curPage = ((ElementFieldTOC)curPage).getNextPage())
			{
				ElementFieldTOC curToc = (ElementFieldTOC)curPage;
				DocIterator iter = new DocIterator(curToc.body);
				while (iter.hasNext())
				{
					Element element = iter.next();
					if (element is ElementPara)
					{
						// A new paragraph resets the alignment to the paragraph's own and clears
						// the run and the pending adjustment.
						align = ((ElementPara)element).getProps().getCalculatedAlignment().getValue();
						charElem = null;
						leftAdjust = 0;
					}
					else if (element is ElementTab)
					{
						tab = (ElementTab)element;
						align = tab.getAttributes().getTabStop();
						// A width change left over from left-aligned text just before this tab
						// shortens the tab by that amount.
						if (leftAdjust != 0)
						{
							net.obteren.env.TRAP.trap();
							tab.setWidth(tab.getWidth() - leftAdjust);
							leftAdjust = 0;
						}
					}
					else
					{
						// leftAdjust is cleared by every element other than a tab, so only a tab
						// that directly follows can use it.
						leftAdjust = 0;
						if (element is ElementChar)
						{
							charElem = (ElementChar)element;
						}
						else if (element is ElementPosition)
						{
							// A positioned element ends the current tab, so later shifts no longer
							// resize it.
							tab = null;
						}
						else if (element is ElementFieldPageRef)
						{
							ElementFieldPageRef pageRef = (ElementFieldPageRef)element;
							global::java.util.Iterator iterPara = listParas.iterator();
							while (iterPara.hasNext())
							{
								ElementFieldTOC.ParaPair pair = (ElementFieldTOC.ParaPair)iterPara.next();
								if (pair.getPara().getReferenceId() != pageRef.getPara().getReferenceId())
								{
									continue;
								}
								int curTextWidth = 0;
								ElementText textOrg;
								if (charElem != null)
								{
									// The old width is read before setPageNum so the change in
									// width can be measured.
									textOrg = curToc.getTextElem(pageRef);
									if (textOrg != null)
									{
										curTextWidth = textOrg.getWidth();
									}
								}
								int pageNum = pair.getPara().getPageNum() + countPageBreaks(pair.getPara());
								pageRef.setPageNum(pageNum);
								if (charElem != null)
								{
									ElementText textNew = curToc.getTextElem(pageRef);
									if (textNew != null)
									{
										FontAttributes font = hdr.getFont(charElem.getFullyPopulatedFont().getAscii());
										int newTextWidth = 0;
										try
										{
											// Measures at half the calculated font size and scales
											// the result by 20. A failed measurement leaves the
											// width at 0.
											newTextWidth = (int)(formatter.getWidth(font.getName(), charElem.getCalculatedFontSize() / 2f, font.getFamily(), 0, textNew.getText(), true) * 20f);
										}
										catch (java.lang.Exception)
										{
											net.obteren.env.TRAP.trap();
										}
										if (newTextWidth != curTextWidth)
										{
											textNew.setWidth(newTextWidth);
											int shift;
											switch (align)
											{
												case 'c':
												{
													net.obteren.env.TRAP.trap();
													shift = leftAdjust = (newTextWidth - curTextWidth) / 2;
													break;
												}

												case 'd':
												case 'j':
												{
													net.obteren.env.TRAP.trap();
													shift = leftAdjust = 0;
													break;
												}

												// For a right tab the whole difference moves the
												// text left and shortens the tab: old width 120 and
												// new 240 give a shift of 120.
												case 'r':
												{
													shift = newTextWidth - curTextWidth;
													leftAdjust = 0;
													break;
												}

												// For left alignment nothing moves now; the
												// difference is kept in leftAdjust for the next tab.
												default:
												{
													shift = 0;
													leftAdjust = newTextWidth - curTextWidth;
													break;
												}
											}
											textNew.setXPos(textNew.getXPos() - shift);
											if (tab != null)
											{
												tab.setWidth(tab.getWidth() - shift);
											}
										}
									}
								}
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Rules are tried in order and the first match wins. The \t map is checked by style name
		/// and then by id. Next comes the heading level, if inside the range, then the outline
		/// level plus one (outline level 1 gives 2), then the heading levels of the basedOn chain.
		/// Returns -1 when nothing matches.
		/// </summary>
		public virtual int getLevel(DocHeader hdr, string styleName)
		{
			if ((method & 4) != 0)
			{
				ParaStyle curStyle = hdr.getFullStyle(styleName, 1);
				java.lang.Integer level = (java.lang.Integer)mapStyles.get(java.lang.String.instancehelper_toLowerCase(curStyle.getName()));
				if (level == null)
				{
					level = (java.lang.Integer)mapStyles.get(java.lang.String.instancehelper_toLowerCase(curStyle.getId()));
				}
				if (level != null)
				{
					return level.intValue();
				}
			}
			if ((method & 1) != 0)
			{
				ParaStyle curStyle = hdr.getFullStyle(styleName, 1);
				int headingLevel = curStyle.getHeadingLevel();
				if (headingLevel < headingStartLevel || headingLevel > headingEndLevel)
				{
					headingLevel = -1;
				}
				if (headingLevel == -1 && curStyle.getParaProps() != null && curStyle.getParaProps().getOutlineLevel() != null)
				{
					headingLevel = curStyle.getParaProps().getOutlineLevel().intValue() + 1;
				}
				// The chain walk stops at the first ancestor with any heading level, even one
				// outside the range; the range check below then returns -1 for it.
				while (headingLevel == -1 && curStyle.getBasedOn() != null && java.lang.String.instancehelper_length(curStyle.getBasedOn()) > 0)
				{
					curStyle = hdr.getFullStyle(curStyle.getBasedOn(), 1);
					headingLevel = curStyle.getHeadingLevel();
				}
				if (headingStartLevel <= headingLevel && headingLevel <= headingEndLevel)
				{
					return headingLevel;
				}
			}
			if ((method & 2) != 0)
			{
				net.obteren.util.AssertException._assert(false);
			}
			return -1;
		}

		public override string queryableName()
		{
			return "fieldtoc";
		}

		public override string toString()
		{
			return new java.lang.StringBuilder().append("field-toc{").append(base.toString()).append("}").toString();
		}

		static ElementFieldTOC()
		{
			log = net.obteren.env.Logger.getLogger(ikvm.@internal.ClassLiteral<ElementFieldTOC>.Value);
			// A single formatter is shared by all instances for measuring page-number text.
			formatter = new net.obteren.xmlreport.TextFormatter(0, null);
		}

		protected ElementFieldTOC(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context):base(info, context)
		{
		}


		public partial class ParaPair:java.lang.Object
		{
			private int level;
			private ElementPara para;
			private ElementMark mark;
			private string text;
			private ElementFieldTOC toc;
			private TabsProperty tabs;
			private bool defaultText;

			public ParaPair(int level, ElementPara para, ElementMark mark, string text, ElementFieldTOC toc, TabsProperty tabs, bool defaultText)
			{
				this.level = level;
				this.para = para;
				this.mark = mark;
				this.text = text;
				this.toc = toc;
				this.tabs = tabs;
				this.defaultText = defaultText;
			}

			public virtual int getLevel()
			{
				return level;
			}

			public virtual ElementPara getPara()
			{
				return para;
			}

			public virtual ElementMark getMark()
			{
				return mark;
			}

			public virtual string getText()
			{
				return text;
			}

			public virtual ElementFieldTOC getToc()
			{
				return toc;
			}

			public virtual TabsProperty getTabs()
			{
				return tabs;
			}

			public virtual bool isDefaultText()
			{
				return defaultText;
			}
		}
	}
}
