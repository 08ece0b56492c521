using System;
using java.nio;
using java.io;

using net.obteren;

using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.excel;
using net.obteren.document.element.table;
using net.obteren.document.element.field;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.util;
using net.obteren.util.xml;
using net.obteren.format.docx;
using net.obteren.format.pdf;




using java.util;
using java.lang;

namespace net.obteren.format.xlsx {
    public partial class XlsxParser {

		/// <summary>
		/// This is called when the Document's processing is complete. 
		/// </summary>
		public override void  endDocument() {
			// Only the first table after a worksheet is padded, because sheetOn is cleared once
			// that table is handled. Tables with no preceding worksheet are ignored.
			ElementWorksheet sheetOn = null;
			
			// This counts worksheets only, so firstSheet and activeTab are compared against sheet
			// positions and not against body positions.
			int sheetNum = 0;
			java.util.Iterator it = doc.getBody().iterator();
			while (it.hasNext()) {
				Element elementOn = (Element) it.next();
				if (elementOn is ElementWorksheet) {
					sheetOn = (ElementWorksheet) elementOn;
					if (sheetNum == firstSheet)
						getWorkbook().setFirstSheetName(sheetOn.getName());
					if (sheetNum == activeTab)
						getWorkbook().setActiveTabName(sheetOn.getName());
					sheetNum++;
				}
				else if (elementOn is ElementTable && sheetOn != null) {
					ElementTable table = (ElementTable) elementOn;
					// Excel implicitly has a column for every column in every row. In reality it does not add them 
					// (saving space for rows with no data).
					if (table.getNumRows() == 0 || sheetOn.getMaxDefinedColumn() >= table.getRow(0).getNumCells())
						sheetOn = null;
					else {
						// This adds default widths for columns that row 0 uses but no column
						// definition covers. For example, if the max defined column is 2 and row 0
						// has 5 cells, columns 3 and 4 get Column.DEF_WIDTH.
						for (int col = sheetOn.getMaxDefinedColumn() + 1; col < table.getRow(0).getNumCells(); col++)
							sheetOn.setColWidth(col, 0, Column.DEF_WIDTH);
						sheetOn = null;
					}
				}
				else
					// should not happen
                    TRAP.trap();
			}
			
			// The last nodeStack entry is removed only when the current content type is a key of
			// contentTypeMap. The content type is then cleared in every case.
			if (contentTypeMap.containsKey(getContentType())) 
				nodeStack.remove(nodeStack.size() - 1);
			setContentType("");
		}
		
		/// <summary>
		/// Called when an element has been characterized.
		/// </summary>
		/// <param name="namespaceURI">This is the namespace URI, or null.</param>
        /// <param name="lName">This is the element's name (for XML Namespaced documents it may be null).</param>
        /// <param name="qName">This is the element's name for regular XML documents. In an XML Namespaced
        /// document it is the name with the namespace prefix.</param>
        /// <param name="attrs">The element's attributes.</param>
		public override void  startElement(System.String namespaceURI, System.String lName, System.String qName, TinyReadAttributes attrs) {
			try {
				System.String eName = getElementName(namespaceURI, lName);
				// All three stacks are pushed before the skip check, so endElement can pop them
				// for every element, including skipped ones.
				elementStructure.add(qName);
				numElements++;

				nodeStack.add(new OfficeMLParserBase.StackVars(eName));
				
				// This is cleared so that characters() drops text unless a controller claims this
				// element below.
				ctrlOn = null;

                if (eName.Equals("x:table"))
                    saveTableInfo(attrs);
				
				XmlElement xmlElement = new XmlElement(eName);
				addAttributes(attrs, xmlElement);
				prElementStructure.add(xmlElement);
				if (elemOn != null)
					elemOn.addChild(xmlElement);
				elemOn = xmlElement;
				
				// modeAlternateContent is 1 inside mc:Choice and 2 inside mc:Fallback. endElement
				// resets it to 0.
				if (eName.Equals("mc:Choice"))
					modeAlternateContent = 1;
				else if (eName.Equals("mc:Fallback"))
					modeAlternateContent = 2;
				
				if (shouldCheckUnsupportedFeature(qName)) 
					checkUnsupportedFeature(qName, attrs.toMap(), createParentNodeList());
				
				// skipLevel is -1 when nothing is being skipped. Otherwise, any element at that
				// depth or deeper gets no controller.
				if (skipLevel != - 1 && nodeStack.size() >= skipLevel) 
					// not at level to start parsing again
					return ;
				
				// we level to begin parsing again - have controller (if any) handle it
				for (java.util.ListIterator it = nodeStack.listIterator(nodeStack.size() - 1); it.hasPrevious(); ) {
					OfficeMLParserBase.StackVars st = (OfficeMLParserBase.StackVars) it.previous();	
					if (st.map != null) {
						ctrlOn = (XlsxParser.XlsxControl) st.map.get(eName);
						if (ctrlOn == null) {
							// could be missing because it's a new element - if its a word2007+ or a new office "o" or "v" then 
							// just run forward until we're done
							int ind = eName.IndexOf(':');
							// Only an unknown element with an x, o or v prefix starts a skip of
							// itself and its descendants. Unknown elements with other prefixes, or
							// with no prefix, are not skipped, and their children are still looked
							// up.
							if (ind > 0) {
								System.String ns = eName.Substring(0, (ind) - (0));
								if (ns.Equals("x") || ns.Equals("o") || ns.Equals("v"))
									skipLevel = nodeStack.size();
							}
							break;
						}

						nameOn = eName;
						ctrlOn.startElement(this, eName, new OfficeMLParserBase.OfficeMLAttributes(attrs));
						return ;
					}
				}
			}
			catch (TemplateParseException ex) {
				throw new TinyException(ex);
			}
		}
		
		/// <summary>
		/// Called when the element ends.
		/// </summary>
		/// <param name="namespaceURI">This is the namespace URI, or null.</param>
        /// <param name="lName">This is the element's name (for XML Namespaced documents it may be null).</param>
        /// <param name="qName">This is the element's name for regular XML documents. In an XML Namespaced
        /// document it is the name with the namespace prefix.</param>
		public override void  endElement(System.String namespaceURI, System.String lName, System.String qName) {
			elementStructure.remove(elementStructure.size() - 1);
			prElementStructure.remove(prElementStructure.size() - 1);
			
			if (onTheme || onStyles) {
				if (prElementStructure.size() > 0)
					elemOn = (XmlElement) prElementStructure.getLast();
				if (onStyles) {
					// Indexed colours are resolved only once the whole styleSheet has been read.
					// In SpreadsheetML the colors element follows fonts, fills and borders, so the
					// palette is not complete any earlier.
					if (lName.Equals("styleSheet")) {
                        ElementWorkbook wb = getWorkbook();
						for (int num = 0; num < wb.getNumFills(); num++) {
                            Background backOn = wb.getFill(num);
							ColorProperty color1 = getIndexedColor(wb, backOn.getColorBackground());
							ColorProperty color2 = getIndexedColor(wb, backOn.getColorPattern());
							// A fill is replaced only if at least one of its colours resolves.
							// Otherwise it stays as it was read.
							if (color1 != null || color2 != null)
                                wb.setFill(num, backOn.dupWithOverrides(color2, color1, null, null, null, null));
						}
						
						for (int num = 0; num < wb.getNumBorders(); num++) {
							XlsBorder borderOn = wb.getBorder(num);
							ColorProperty color = getIndexedColor(wb, borderOn.getLeft().getColor());
							Border left = color == null ? null : borderOn.getLeft().dupWithOverrides(null, null, color);
							color = getIndexedColor(wb, borderOn.getTop().getColor());
							Border top = color == null?null:borderOn.getTop().dupWithOverrides(null, null, color);
							color = getIndexedColor(wb, borderOn.getRight().getColor());
							Border right = color == null?null:borderOn.getRight().dupWithOverrides(null, null, color);
							color = getIndexedColor(wb, borderOn.getBottom().getColor());
							Border bottom = color == null?null:borderOn.getBottom().dupWithOverrides(null, null, color);
							color = getIndexedColor(wb, borderOn.getDiagonal().getColor());
							Border diagonal = color == null?null:borderOn.getDiagonal().dupWithOverrides(null, null, color);
							// A border is rebuilt if any one of its sides resolves. Sides whose
							// colour did not resolve are passed as null.
							if (left != null || top != null || right != null || bottom != null || diagonal != null)
                                wb.setBorder(num, borderOn.dupWithOverrides(left, top, right, bottom, diagonal));
						}
						
						for (int num = 0; num < wb.getNumFonts(); num++) {
							XlsFont fontOn = wb.getFont(num);
							ColorProperty color = getIndexedColor(wb, fontOn.color);
							if (color != null)
								wb.setFont(num, fontOn.dupWithOverrides(null, null, color, null, null, null, null, null));
						}
					}
				}
			}
			
			try {
				System.String eName = getElementName(namespaceURI, lName);
				
				if (eName.Equals("x:worksheet")) 
					// finish last worksheet & cleanup..
					completeWorksheetOn();
				
				// No handler runs while skipping. This includes the end of the element that
				// started the skip.
				if (skipLevel == - 1) {
					for (java.util.ListIterator it = nodeStack.listIterator(nodeStack.size() - 1); it.hasPrevious(); ) {
						OfficeMLParserBase.StackVars st = (OfficeMLParserBase.StackVars) it.previous();
						if (st.map != null) {
                            XlsxParser.XlsxControl control = (XlsxParser.XlsxControl)st.map.get(eName);
							if (control == null)
								break;
							
							control.endElement(this, eName);
							break;
						}
					}
				}
				// Popping happens after dispatch, so the search above starts at this element's
				// parent.
				nodeStack.remove(nodeStack.size() - 1);
				ctrlOn = null;
                if (eName.Equals("mc:Choice") || eName.Equals("mc:Fallback") || eName.Equals("mc:AlternateContent"))
                    modeAlternateContent = 0;
                // For example, a skip started at depth 5 ends when popping brings the depth down
                // to 4. While skipLevel is -1 this test is never true.
                if (nodeStack.size() < skipLevel) {
					// done - get back to it!
					skipLevel = - 1;
				}
			}
			catch (TemplateParseException ex) {
				throw new TinyException(ex);
			}
		}
		
		/// <summary>
		/// Called when the reader reads chars that don's start an element.
		/// </summary>
		/// <param name="buf">The cbars read.</param>
		/// <param name="offset">The offset into the buffer that the first char is.</param>
		/// <param name="len">The number of chars read.</param>
		public override void  characters(char[] buf, int offset, int len) {
			if (ctrlOn != null) {
				// Text reaches only the controller of the most recently started element. Each
				// chunk is passed on separately, because one text run can arrive in several calls.
				System.String text = new System.String(buf, offset, len);
				ctrlOn.addText(this, nameOn, text);
			}
		}
		
		/// <summary>
		/// Called when starting to parse a namespace.
		/// </summary>
		/// <param name="prefix">The namepace's prefix.</param>
		/// <param name="uri">The namepace's URI.</param>
		public override void  startPrefixMapping(System.String prefix, System.String uri) {
			// don't care
		}
		
		/// <summary>
		/// Called when done parsing a namespace.
		/// </summary>
		/// <param name="prefix">The namepace's prefix.</param>
		public override void  endPrefixMapping(System.String prefix) {
			// don't care
		}
		
		/// <summary>
		/// Called at the end of parsing to save theme image.
		/// </summary>
		/// <param name="theme">The theme.</param>
		public virtual void  saveThemeImages(Theme theme) {
			if (theme == null)
				return ;
			if (theme.getRelsFile() == null)
				return ;

			java.util.Iterator it = theme.getRelsFile().iterator();
			while (it.hasNext()) {
				Relationship relOn = (Relationship) it.next();
				// Only image relationships are saved. Any other type traps.
				if (relOn.getType().Equals("http://schemas.openxmlformats.org/officeDocument/2006/relationships/image"))
                    saveImageFromPath(relOn.getTarget());
				else
                    TRAP.trap();
			}
		}
		
		/// <summary>
		/// Given the complete text for a data region, we need to figure out which will work better. ASCII text written with
        /// an Asian font will look better, but then most Asian text will look like high ASCII (ie, Chinese dots and dashes).
        /// So we will look at the font attributes and try it with the font both ways and use whichever looks better.
		/// </summary>
		/// <param name="text">The text in question.</param>
		/// <param name="charOn">The character style properties (as we may need to actually change the region).</param>
		public virtual int calculateFontRegion(System.String text, ElementChar charOn) {
			FontProperty fontProps = charOn.getFullyPopulatedFont();

			int region;
			// When the text is LTR, the East Asian font is Times New Roman and the ASCII and hAnsi
			// fonts match, region 0 is used without looking at the text.
			if (charOn.ltr.booleanValue() && fontProps.getEastAsia() != null && (fontProps.getEastAsia().Equals("Times New Roman")) && fontProps.getAscii() != null && fontProps.gethAnsi() != null && (fontProps.getAscii().Equals(fontProps.gethAnsi())))
				region = 0;
			else
                region = CharsetTranslate.getRegion(text, charOn.ltr.booleanValue(), fontProps.getHint(), "EN-US", "CP1252");

			if (charOn.getFontNameByRegion(region) != null && charOn.getFontNameByRegion(region).Length > 0)
				return region;

			// Note - we do not check TWO_BYTE_CHARSET_REGION because if Word says it's a non-2 byte font (possible if
			// multi-font) it wouldn't check for the proper region font.
			if (fontProps.getAscii() != null && fontProps.getAscii().Length > 0)
				return 0;
			// If the chosen region has no font name, the ASCII region 0 is preferred, then hAnsi
			// region 1. If neither has a font, the region computed above is kept.
			if (fontProps.gethAnsi() != null && fontProps.gethAnsi().Length > 0)
				return 1;
			return region;
		}
	}
}
