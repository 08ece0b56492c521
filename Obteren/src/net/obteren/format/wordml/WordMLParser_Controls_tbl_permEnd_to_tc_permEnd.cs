/*
 * Handlers, each a WordMLControl subclass, react to the elements of a table, its cells and their
 * properties, and write into the paragraph status that the parser shares among them. Table-level
 * handlers set padding and background on the table properties currently targeted. tcControl
 * creates a cell, attaches it to the current row, sends body content into it and restores the
 * status at the cell's end. Property handlers depend on call order: tcPrControl picks the cell
 * properties and pushes them onto the border stack, so tcW, tcFitText, margin and tcBorders
 * children must run between its start and end. tControl appends character data to the current body
 * and starts a new character run when the font region changes.
 */
using java.lang;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.content_control;
using net.obteren.document.element.table;
using net.obteren.document.element.word;
using net.obteren.env;
using net.obteren.util;
namespace net.obteren.format.wordml
{
	public partial class WordMLParser
	{
		/// <summary>
		/// Places a permission-end marker, built by buildPermEnd with argument 2, into the body of
		/// the last cell of the current table.
		/// </summary>
		internal class tbl_permEndControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// The marker argument is ignored; construction goes through the private constructor,
			/// which passes null to the base.
			/// </summary>
			internal tbl_permEndControl(WordMLParser.SyntheticAccess marker) : this()
			{
			}

			private tbl_permEndControl() : base(null)
			{
			}

			internal override void startElement(WordMLParser parser, string nsUri, OfficeMLParserBase.OfficeMLAttributes attribs)
			{
				ElementPermEnd elementPermEnd = WordMLParser.buildPermEnd(attribs, 2);
				// Both counts guard the getLastRow and getLastCell calls: a table with one row but
				// zero cells fails the second test and falls through below.
				if (WordMLParser.ParaStatus.getTableOn(WordMLParser.getParaStatus(parser)).getNumRows() > 0 && WordMLParser.ParaStatus.getTableOn(WordMLParser.getParaStatus(parser)).getLastRow().getNumCells() > 0)
				{
					WordMLParser.ParaStatus.getTableOn(WordMLParser.getParaStatus(parser)).getLastRow().getLastCell().addBody(elementPermEnd);
					return;
				}
				// If the table has no rows yet, or its last row has no cells, the marker goes to
				// the list returned by getListAddToPara instead.
				TRAP.trap();
				WordMLParser.ParaStatus.getListAddToPara(WordMLParser.getParaStatus(parser)).add(elementPermEnd);
			}
		}

		/// <summary>
		/// Unlike the end marker, the permission-start marker always goes to the getListAddToPara
		/// list, whatever rows or cells the table has.
		/// </summary>
		internal class tbl_permStartControl : WordMLParser.WordMLControl
		{
			internal tbl_permStartControl(WordMLParser.SyntheticAccess marker) : this()
			{
			}

			private tbl_permStartControl() : base(null)
			{
			}

			internal override void startElement(WordMLParser parser, string nsUri, OfficeMLParserBase.OfficeMLAttributes attribs)
			{
				TRAP.trap();
				ElementPermStart elementPermStart = WordMLParser.buildPermStart(attribs, 2);
				WordMLParser.ParaStatus.getListAddToPara(WordMLParser.getParaStatus(parser)).add(elementPermStart);
			}
		}

		internal class tbl_rightControl : WordMLParser.WordMLControl
		{
			internal tbl_rightControl(WordMLParser.SyntheticAccess marker) : this()
			{
			}

			private tbl_rightControl() : base(null)
			{
			}

			/// <summary>
			/// Writes the third of the four padding slots; tbl_top uses the second, tc_left the
			/// first and tc_bottom the fourth.
			/// </summary>
			internal override void startElement(WordMLParser parser, string nsUri, OfficeMLParserBase.OfficeMLAttributes attribs)
			{
				// A missing w:w gives 0; otherwise the value is parsed as a float and truncated,
				// so "120.7" becomes 120.
				string width = attribs.getValue("w:w");
				if (width == null)
				{
					WordMLParser.ParaStatus.getTablePropsOn(WordMLParser.getParaStatus(parser)).setPadding(null, null, Integer.valueOf(0), null);
				}
				else
				{
					WordMLParser.ParaStatus.getTablePropsOn(WordMLParser.getParaStatus(parser)).setPadding(null, null, Integer.valueOf(Float.valueOf(width).intValue()), null);
				}
			}
		}

		internal class tbl_shdControl : WordMLParser.WordMLControl
		{
			internal tbl_shdControl(WordMLParser.SyntheticAccess marker) : this()
			{
			}

			private tbl_shdControl() : base(null)
			{
			}

			/// <summary>
			/// The element's attributes are not read; the background of the current table
			/// properties is set to null.
			/// </summary>
			internal override void startElement(WordMLParser parser, string nsUri, OfficeMLParserBase.OfficeMLAttributes attribs)
			{
				WordMLParser.ParaStatus.getTablePropsOn(WordMLParser.getParaStatus(parser)).setBackground(null);
			}
		}

		internal class tbl_topControl : WordMLParser.WordMLControl
		{
			internal tbl_topControl(WordMLParser.SyntheticAccess marker) : this()
			{
			}

			private tbl_topControl() : base(null)
			{
			}

			/// <summary>
			/// Same parsing as tbl_right, written to the second padding slot: no w:w gives 0,
			/// "45.9" gives 45.
			/// </summary>
			internal override void startElement(WordMLParser parser, string nsUri, OfficeMLParserBase.OfficeMLAttributes attribs)
			{
				string width = attribs.getValue("w:w");
				if (width == null)
				{
					WordMLParser.ParaStatus.getTablePropsOn(WordMLParser.getParaStatus(parser)).setPadding(null, Integer.valueOf(0), null, null);
				}
				else
				{
					WordMLParser.ParaStatus.getTablePropsOn(WordMLParser.getParaStatus(parser)).setPadding(null, Integer.valueOf(Float.valueOf(width).intValue()), null, null);
				}
			}
		}

		internal class tbstyle_tcprControl : WordMLParser.WordMLControl
		{
			internal tbstyle_tcprControl(WordMLParser.SyntheticAccess marker) : this()
			{
			}

			private tbstyle_tcprControl() : base(null)
			{
			}

			internal override void startElement(WordMLParser parser, string nsUri, OfficeMLParserBase.OfficeMLAttributes attribs)
			{
				// getCurrentStyle is cast to TableStyle without a check, so this element is
				// expected only while a table style is being parsed.
				WordMLParser.setChildControls(parser, WordMLParser.getTcprTbStyleMap());
				// A style's cell properties become the current target, but unlike tcPrControl
				// nothing is pushed onto the getBorderStack stack.
				WordMLParser.ParaStatus.setCellPropsOn(WordMLParser.getParaStatus(parser), ((TableStyle)(object)WordMLParser.getCurrentStyle(parser)).getCellProps());
			}
		}

		internal class tcBordersControl : WordMLParser.WordMLControl
		{
			internal tcBordersControl(WordMLParser.SyntheticAccess marker) : this()
			{
			}

			private tcBordersControl() : base(null)
			{
			}

			/// <summary>
			/// Resets all seven collected borders: the chain starts from null and feeds each
			/// setter's result into the next. The child controls from getPBdrMap then fill the
			/// slots before endElement reads them.
			/// </summary>
			internal override void startElement(WordMLParser parser, string nsUri, OfficeMLParserBase.OfficeMLAttributes attribs)
			{
				WordMLParser.setBrdrLeft(parser, WordMLParser.setBrdrTop(parser, WordMLParser.setBrdrRight(parser, WordMLParser.setBrdrBottom(parser, WordMLParser.setBrdrHorizontal(parser, WordMLParser.setBrdrVertical(parser, WordMLParser.setBrdrBetween(parser, null)))))));
				WordMLParser.setChildControls(parser, WordMLParser.getPBdrMap());
			}

			internal override void endElement(WordMLParser parser, string nsUri)
			{
				// The target is the entry tcPrControl pushed to the front of the getBorderStack stack.
				IBorderProps caPP = (IBorderProps)WordMLParser.ParaStatus.getBorderStack(WordMLParser.getParaStatus(parser)).getFirst();
				caPP.setBorder(WordMLParser.getBrdrLeft(parser), WordMLParser.getBrdrTop(parser), WordMLParser.getBrdrRight(parser), WordMLParser.getBrdrBottom(parser), WordMLParser.getBrdrHorizontal(parser), WordMLParser.getBrdrVertical(parser), WordMLParser.getBrdrBetween(parser));
				if (caPP is TableStyle)
				{
					TableStyle tableStyle = (TableStyle)caPP;
					// For a table style the same seven borders are also copied into its table
					// properties, and any border still null there is turned into an explicit none.
					tableStyle.getTableProps().setBorder(WordMLParser.getBrdrLeft(parser), WordMLParser.getBrdrTop(parser), WordMLParser.getBrdrRight(parser), WordMLParser.getBrdrBottom(parser), WordMLParser.getBrdrHorizontal(parser), WordMLParser.getBrdrVertical(parser), WordMLParser.getBrdrBetween(parser));
					tableStyle.getTableProps().setBorder(tableStyle.getTableProps().getBorder().setNullBordersToNone());
				}
			}
		}

		internal class tcControl : WordMLParser.WordMLControl
		{
			internal tcControl(WordMLParser.SyntheticAccess marker) : this()
			{
			}

			private tcControl() : base(null)
			{
			}

			/// <summary>
			/// The new cell joins the row from getRowOn and becomes the current cell before its
			/// content is parsed, so nested handlers such as tcPr find it through getCellOn.
			/// </summary>
			internal override void startElement(WordMLParser parser, string nsUri, OfficeMLParserBase.OfficeMLAttributes attribs)
			{
				WordMLParser.setChildControls(parser, WordMLParser.getTcMap());
				ElementCell elementCell = new ElementCell();
				WordMLParser.ParaStatus.getRowOn(WordMLParser.getParaStatus(parser)).addCell(elementCell);
				WordMLParser.ParaStatus.setCellOn(WordMLParser.getParaStatus(parser), elementCell);
				// Unless getMode is 3, body content is redirected into the new cell. With 3, only the
				// content control state is set to 3.
				if (WordMLParser.ParaStatus.getMode(WordMLParser.getParaStatus(parser)) != 3)
				{
					WordMLParser.pushParaStatus(parser, WordMLParser.getParaStatus(parser));
					WordMLParser.ParaStatus.setBodyOn(WordMLParser.getParaStatus(parser), elementCell.getBody());
				}
				else
				{
					WordMLParser.SdtStatus.setMode(WordMLParser.getSdtStatusOn(parser), 3);
				}
				// Set in both branches and after the test, so the test above sees the mode that
				// was in force before this cell began.
				WordMLParser.ParaStatus.setMode(WordMLParser.getParaStatus(parser), 2);
			}

			internal override void endElement(WordMLParser parser, string nsUri)
			{
				// Taken before any restore, so listBody is the cell's own body when startElement
				// pushed the status.
				ListBody listBody = WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser));
				// A getNumVertMerged of -1 drops the cell's content; at most two body elements are
				// expected here.
				if (WordMLParser.ParaStatus.getCellOn(WordMLParser.getParaStatus(parser)).getNumVertMerged() == -1)
				{
					AssertException._assert(WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser)).size() <= 2);
					listBody.clear();
				}
				// When the body ends in table, paragraph, character element, the last two are
				// removed so the nested table is the last thing in the cell. With fewer than three
				// elements nothing is removed.
				if (listBody.size() >= 3 && listBody.getLast() is ElementChar && listBody.get(listBody.size() - 2) is ElementPara && listBody.get(listBody.size() - 3) is ElementTable)
				{
					listBody.removeLast();
					listBody.removeLast();
				}
				// Mirrors the push in startElement, which is skipped in the branch that sets the
				// content control mode to 3.
				if (WordMLParser.SdtStatus.getMode(WordMLParser.getSdtStatusOn(parser)) != 3)
				{
					WordMLParser.restoreParaStatus(parser);
				}
				// Runs after the restore, so the current cell is cleared in the status that is
				// active again.
				WordMLParser.ParaStatus.setCellOn(WordMLParser.getParaStatus(parser), null);
			}
		}

		internal class tcFitTextControl : WordMLParser.WordMLControl
		{
			internal tcFitTextControl(WordMLParser.SyntheticAccess marker) : this()
			{
			}

			private tcFitTextControl() : base(null)
			{
			}

			internal override void startElement(WordMLParser parser, string nsUri, OfficeMLParserBase.OfficeMLAttributes attribs)
			{
				// w:val goes through isOnValue, and the result is stored as a boxed Boolean on the
				// cell properties that tcPr selected.
				WordMLParser.ParaStatus.getCellPropsOn(WordMLParser.getParaStatus(parser)).setFitText(Boolean.valueOf(WordMLParser.isOnValue(attribs.getValue("w:val"))));
			}
		}

		internal class tcMarControl : WordMLParser.WordMLControl
		{
			internal tcMarControl(WordMLParser.SyntheticAccess marker) : this()
			{
			}

			private tcMarControl() : base(null)
			{
			}

			internal override void startElement(WordMLParser parser, string nsUri, OfficeMLParserBase.OfficeMLAttributes attribs)
			{
				// Only switches the child handlers; the side elements (such as tc_left and
				// tc_bottom below) write the cell padding.
				WordMLParser.setChildControls(parser, WordMLParser.getTcMarMap());
			}
		}

		internal class tControl : WordMLParser.WordMLControl
		{
			internal tControl(WordMLParser.SyntheticAccess marker) : this()
			{
			}

			private tControl() : base(null)
			{
			}

			/// <summary>
			/// Text inside a link tag is dropped here.
			/// </summary>
			internal override void addText(WordMLParser parser, string nsUri, string text)
			{
				if (parser.onLinkTag)
				{
					return;
				}
				WordMLParser.addRunProps(parser);
				Element element = WordMLParser.getTextJoinElement(parser);
				ElementChar cp = WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(parser));
				// The font region is computed for this text against the current character
				// properties; a change of region from the last run forces a new character element.
				int charSet = WordMLParser.calculateFontRegion(text, cp);
				if (element != null && element.getType() == Element.TYPE_TEXT)
				{
					// Same region as the open text element: the text is appended to it, and no new
					// elements are added.
					if (charSet == cp.getCharset())
					{
						((ElementText)(object)element).append(text);
					}
					else
					{
						// Different region: a copy of the character properties with the new
						// charset is added to the body, becomes both current and last, and the
						// text starts a new text element after it.
						cp = cp.duplicate(1, 1);
						cp.setCharset(charSet);
						WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser)).add(cp);
						WordMLParser.ParaStatus.setCharLast(WordMLParser.getParaStatus(parser), WordMLParser.ParaStatus.setCharOn(WordMLParser.getParaStatus(parser), cp));
						WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser)).add(new ElementText(text));
					}
				}
				else
				{
					if (WordMLParser.takeMajorThemeFont(parser))
					{
						// Only the first major theme font is used; if it is null, no new character
						// element is added and the text follows the existing one.
						string value = parser.getTheme().getFontMajor()[0];
						if (value != null)
						{
							ElementChar ep = cp.duplicate(1, 1);
							ep.setFont(new FontProperty(value));
							cp = ep;
							WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser)).add(ep);
							WordMLParser.ParaStatus.setCharLast(WordMLParser.getParaStatus(parser), WordMLParser.ParaStatus.setCharOn(WordMLParser.getParaStatus(parser), ep));
						}
					}
					else if (element is ElementContentControl)
					{
						cp = cp.duplicate(1, 1);
						WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser)).add(cp);
						WordMLParser.ParaStatus.setCharLast(WordMLParser.getParaStatus(parser), WordMLParser.ParaStatus.setCharOn(WordMLParser.getParaStatus(parser), cp));
					}
					WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser)).add(new ElementText(text));
					// Set after the text is added, on cp, which may be the copy just placed in the
					// body.
					cp.setCharset(charSet);
				}
			}
		}

		internal class tcPrControl : WordMLParser.WordMLControl
		{
			internal tcPrControl(WordMLParser.SyntheticAccess marker) : this()
			{
			}

			private tcPrControl() : base(null)
			{
			}

			internal override void startElement(WordMLParser parser, string nsUri, OfficeMLParserBase.OfficeMLAttributes attribs)
			{
				WordMLParser.setChildControls(parser, WordMLParser.getTcPrMap());
				// While a table style is being parsed, its cell properties are the target;
				// otherwise the current cell's own properties are.
				if (WordMLParser.getCurrentStyle(parser) != null)
				{
					WordMLParser.ParaStatus.setCellPropsOn(WordMLParser.getParaStatus(parser), ((TableStyle)(object)WordMLParser.getCurrentStyle(parser)).getCellProps());
				}
				else
				{
					WordMLParser.ParaStatus.setCellPropsOn(WordMLParser.getParaStatus(parser), WordMLParser.ParaStatus.getCellOn(WordMLParser.getParaStatus(parser)).getProps());
				}
				// Pushed to the front so tcBordersControl.endElement finds this entry with
				// getFirst; endElement pops it again, so start and end must stay paired.
				WordMLParser.ParaStatus.getBorderStack(WordMLParser.getParaStatus(parser)).addFirst(WordMLParser.ParaStatus.getCellPropsOn(WordMLParser.getParaStatus(parser)));
			}

			internal override void endElement(WordMLParser parser, string nsUri)
			{
				// Clearing the target means cell property handlers outside a tcPr have no
				// properties to write to.
				WordMLParser.ParaStatus.setCellPropsOn(WordMLParser.getParaStatus(parser), null);
				WordMLParser.ParaStatus.getBorderStack(WordMLParser.getParaStatus(parser)).removeFirst();
			}
		}

		internal class tcWControl : WordMLParser.WordMLControl
		{
			internal tcWControl(WordMLParser.SyntheticAccess marker) : this()
			{
			}

			private tcWControl() : base(null)
			{
			}

			internal override void startElement(WordMLParser parser, string nsUri, OfficeMLParserBase.OfficeMLAttributes attribs)
			{
				// w:type is stored as given, including null when absent.
				string type = attribs.getValue("w:type");
				string width = attribs.getValue("w:w");
				// Unlike the padding handlers, the width is parsed as a double and rounded:
				// "1440.6" becomes 1441, while a missing w:w becomes 0.
				double value = (width == null) ? 0f : Double.parseDouble(width);
				int integer = (int)Math.round(value);
				WordMLParser.ParaStatus.getCellPropsOn(WordMLParser.getParaStatus(parser)).width = new TableWidthProperty(type, Integer.valueOf(integer));
			}
		}

		internal class tc_bottomControl : WordMLParser.WordMLControl
		{
			internal tc_bottomControl(WordMLParser.SyntheticAccess marker) : this()
			{
			}

			private tc_bottomControl() : base(null)
			{
			}

			internal override void startElement(WordMLParser parser, string nsUri, OfficeMLParserBase.OfficeMLAttributes attribs)
			{
				string value = attribs.getValue("w:w");
				// A missing w:w gives 0; "90.9" is truncated to 90 and stored in the fourth
				// padding slot.
				Integer integer = Integer.valueOf((value == null) ? 0 : Float.valueOf(value).intValue());
				WordMLParser.ParaStatus.getCellPropsOn(WordMLParser.getParaStatus(parser)).setPadding(null, null, null, integer);
			}
		}

		internal class tc_leftControl : WordMLParser.WordMLControl
		{
			internal tc_leftControl(WordMLParser.SyntheticAccess marker) : this()
			{
			}

			private tc_leftControl() : base(null)
			{
			}

			internal override void startElement(WordMLParser parser, string nsUri, OfficeMLParserBase.OfficeMLAttributes attribs)
			{
				string value = attribs.getValue("w:w");
				Integer integer = Integer.valueOf((value == null) ? 0 : Float.valueOf(value).intValue());
				// Same parsing as tc_bottom, stored in the first padding slot.
				WordMLParser.ParaStatus.getCellPropsOn(WordMLParser.getParaStatus(parser)).setPadding(integer, null, null, null);
			}
		}

		internal partial class tc_permEndControl : WordMLParser.WordMLControl
		{
			internal tc_permEndControl(WordMLParser.SyntheticAccess marker) : this()
			{
			}

			private tc_permEndControl() : base(null)
			{
			}
		}
	}
}
