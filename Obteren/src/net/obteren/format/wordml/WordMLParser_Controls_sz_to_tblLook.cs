/*
 * Element handlers that the WordML parser calls at the start and end of run-size, tab, tag and
 * table-property elements; each reads attribute values and writes them into the parser's current
 * paragraph status or into parser fields. Container handlers switch the parser's dispatch map with
 * setProcessControl so their child elements reach matching handlers, gather the children's results
 * in shared parser fields (tabsOn, the brdr fields), and apply them when the container ends. The
 * table handler pushes a paragraph-status level and a border target at start and removes both at
 * end. At that end, a table that directly follows a compatible table is folded into it.
 */
namespace net.obteren.format.wordml
{
	public partial class WordMLParser
	{
		internal partial class szControl : WordMLParser.WordMLControl
		{
			internal override void startElement(net.obteren.format.wordml.WordMLParser a, string b, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes c)
			{
				// The value is stored as read, with no unit conversion, only rounded to an
				// integer: adding 0.5 and then truncating turns "21.6" into 22 and "21.4" into 21.
				float halfPoints = java.lang.Float.parseFloat(c.getValue("w:val"));
				a.getCurParaStatus().charOn.setFontSize(java.lang.Integer.valueOf((int)(halfPoints + 0.5)));
			}
		}

		internal class szcsControl : WordMLParser.WordMLControl
		{
			internal szcsControl()
			{
			}

			/// <summary>
			/// Same rounding as szControl, but the result goes to the complex-script font size
			/// instead.
			/// </summary>
			internal override void startElement(net.obteren.format.wordml.WordMLParser a, string b, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes c)
			{
				float halfPoints = java.lang.Float.parseFloat(c.getValue("w:val"));
				a.getCurParaStatus().charOn.setFontSizeCs(java.lang.Integer.valueOf((int)(halfPoints + 0.5)));
			}
		}

		internal class tabsControl : WordMLParser.WordMLControl
		{
			internal tabsControl()
			{
			}

			internal override void startElement(net.obteren.format.wordml.WordMLParser a, string b, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes c)
			{
				// Child tab elements are now dispatched through tabsMap, and tabs_tabControl
				// appends to tabsOn, so the list must exist before the first child arrives.
				a.setProcessControl(WordMLParser.tabsMap);
				// The same list is reused for every tabs element, so it is cleared here rather
				// than reallocated.
				if (a.tabsOn == null)
				{
					a.tabsOn = new java.util.ArrayList();
				}
				else
				{
					a.tabsOn.clear();
				}
			}

			internal override void endElement(net.obteren.format.wordml.WordMLParser a, string b)
			{
				base.endElement(a, b);
				// The collected list is attached to the paragraph properties and then cleared so
				// the next tabs element starts empty.
				a.getCurParaStatus().paraOn.getProps().setTabList(a.tabsOn);
				a.tabsOn.clear();
			}
		}

		internal class tabs_tabControl : WordMLParser.WordMLControl
		{
			internal tabs_tabControl()
			{
			}

			/// <summary>
			/// This depends on tabsControl.startElement having created tabsOn, which happens when
			/// this runs inside a tabs element.
			/// </summary>
			internal override void startElement(net.obteren.format.wordml.WordMLParser a, string b, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes c)
			{
				string text = c.getValue("w:val");
				// A missing w:val or w:leader falls back to a fixed default code, and each code is
				// narrowed to a char for TabAttributes.
				int tabStop = ((text == null) ? 108 : net.obteren.document.TabAttributes.parseDocxTabStop(text));
				text = c.getValue("w:leader");
				int leader = ((text == null) ? 32 : net.obteren.document.TabAttributes.parseDocxLeader(text));
				// Unlike the other two attributes, w:pos has no default and is parsed directly as
				// an integer.
				int position = java.lang.Integer.parseInt(c.getValue("w:pos"));
				a.tabsOn.add(new net.obteren.document.TabAttributes(position, (char)tabStop, (char)leader));
			}
		}

		internal class tagControl : WordMLParser.WordMLControl
		{
			internal tagControl()
			{
			}

			internal override void startElement(net.obteren.format.wordml.WordMLParser a, string b, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes c)
			{
				// The attribute value is trimmed and used only as a key into tagValues; the tag
				// text itself comes from that map.
				string text = c.getValue("w:val");
				if (text == null)
				{
					return;
				}

				text = text.Trim();
				string tagText = (string)a.tagValues.get(text);
				// Parsing goes ahead only when the looked-up text starts with "<wr:" or "</wr:",
				// ends with ">", and the parser is not ignoring tags; in every other case the
				// element is skipped.
				if (tagText == null || (!tagText.StartsWith("<wr:", System.StringComparison.Ordinal) && !tagText.StartsWith("</wr:", System.StringComparison.Ordinal)) || !tagText.EndsWith(">", System.StringComparison.Ordinal) || a.isIgnoreTags())
				{
					return;
				}

				try
				{
					a.sdtTagOn = net.obteren.tags.BaseTag.factory(tagText, 0, false);
				}
				catch (net.obteren.tags.TagException ex)
				{
					// Parse errors are rethrown with the parser's element stack path and element
					// count so the failure can be located in the source document.
					throw new TemplateParseException(ex, TemplateParseException.TYPE_PARSE_ERROR, a.getStackPath(), a.getNumElements());
				}
			}
		}

		internal class tblBordersControl : WordMLParser.WordMLControl
		{
			internal tblBordersControl()
			{
			}

			internal override void startElement(net.obteren.format.wordml.WordMLParser a, string b, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes c)
			{
				// All seven border slots are reset so borders from an earlier borders element
				// cannot carry over; children routed through pBdrMap fill only the sides they
				// name.
				a.brdrTop = a.brdrLeft = a.brdrBottom = a.brdrRight = a.brdrHorizontal = a.brdrVertical = a.brdrBetween = null;
				a.setProcessControl(WordMLParser.pBdrMap);
			}

			internal override void endElement(net.obteren.format.wordml.WordMLParser a, string b)
			{
				// The front of borderStack is the current table's props, which
				// tblControl.startElement pushes, so borders go to the innermost open table.
				net.obteren.document.IBorderProps borderProps = (net.obteren.document.IBorderProps)a.getCurParaStatus().borderStack.getFirst();
				borderProps.setBorder(a.brdrLeft, a.brdrTop, a.brdrRight, a.brdrBottom, a.brdrHorizontal, a.brdrVertical, a.brdrBetween);
			}
		}

		internal class tblCellMarControl : WordMLParser.WordMLControl
		{
			internal tblCellMarControl()
			{
			}

			internal override void startElement(net.obteren.format.wordml.WordMLParser a, string b, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes c)
			{
				a.setProcessControl(WordMLParser.tblCellMarMap);
			}
		}

		internal class tblCellSpacingControl : WordMLParser.WordMLControl
		{
			internal tblCellSpacingControl()
			{
			}

			internal override void startElement(net.obteren.format.wordml.WordMLParser a, string b, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes c)
			{
				// Only twentieths-of-a-point ("dxa") widths are applied; any other type, or a
				// missing one, leaves the spacing unchanged.
				string text = c.getValue("w:type");
				if (!"dxa".Equals(text))
				{
					return;
				}

				string width = c.getValue("w:w");
				// The width is parsed as a float and truncated toward zero, so "15.7" becomes 15.
				a.getCurParaStatus().tablePropsOn.setCellSpacing(java.lang.Integer.valueOf(java.lang.Float.valueOf(width).intValue()));
			}
		}

		internal class tblControl : WordMLParser.WordMLControl
		{
			internal tblControl()
			{
			}

			/// <summary>
			/// Returning 0 past the end lets the merge loop advance without its own bounds check,
			/// and the loop condition stops before that 0 is ever compared.
			/// </summary>
			private int getNextColWidth(net.obteren.document.element.table.ElementTable a, int b)
			{
				if (b < a.getProps().getGridCols().size())
				{
					return ((java.lang.Integer)a.getProps().getGridCols().get(b)).intValue();
				}

				return 0;
			}

			internal override void startElement(net.obteren.format.wordml.WordMLParser a, string b, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes c)
			{
				a.setProcessControl(WordMLParser.tblMap);
				// The table's row index, last paragraph and table object are set on the newly
				// pushed level; endElement pops that level, so paraStatusOn(1) there refers to the
				// enclosing level.
				a.pushParaStatus(a.getCurParaStatus());
				a.getCurParaStatus().rowIndex = 0;
				a.getCurParaStatus().lastPara = null;
				a.getCurParaStatus().tableOn = new net.obteren.document.element.table.ElementTable();
				a.getCurParaStatus().tableOn.setLevel(a.getTableLevel());
				a.beginTable();
				a.getCurParaStatus().tableOn.setParent(a.doc);
				// The table props go on the front of borderStack so tblBordersControl writes to
				// this table, and endElement removes them first.
				a.getCurParaStatus().borderStack.addFirst(a.getCurParaStatus().tableOn.getProps());
			}

			internal override void endElement(net.obteren.format.wordml.WordMLParser a, string b)
			{
				a.getCurParaStatus().borderStack.removeFirst();
				net.obteren.document.element.table.ElementTable elementTable = a.getCurParaStatus().tableOn;
				// A table with no rows is dropped: its level is popped and the table is ended
				// without being added to the body.
				if (elementTable.getNumRows() == 0)
				{
					a.popParaStatus();
					a.endTable();
					return;
				}

				int addTable = 1;
				if (!elementTable.isAbsPositioned() && a.paraStatusOn(1).bodyOn.size() > 0)
				{
					net.obteren.document.element.Element element = a.paraStatusOn(1).bodyOn.getLast();
					if (element is net.obteren.document.element.table.ElementTable)
					{
						net.obteren.document.element.table.ElementTable prevTable = (net.obteren.document.element.table.ElementTable)element;
						// Merging requires both tables to be non-absolutely positioned, both grids
						// to be non-empty, equal non-null widths, and the same style or no style
						// on both; the grid checks also keep the reads of index 0 below in range.
						if (!prevTable.isAbsPositioned() && elementTable.getProps().getGridCols().size() > 0 && prevTable.getProps().getGridCols().size() > 0 && elementTable.getProps().width != null && elementTable.getProps().width.equals(prevTable.getProps().width) && ((elementTable.getProps().getStyleOrDefault() == null && prevTable.getProps().getStyleOrDefault() == null) || (elementTable.getProps().getStyleOrDefault() != null && elementTable.getProps().getStyleOrDefault().Equals(prevTable.getProps().getStyleOrDefault()))))
						{
							int[] prevSplits = new int[prevTable.getProps().getGridCols().size()];
							int[] newSplits = new int[elementTable.getProps().getGridCols().size()];
							java.util.ArrayList arrayList = new java.util.ArrayList();
							int i = 0;
							int prevCol = 0;
							int newColWidth = ((java.lang.Integer)elementTable.getProps().getGridCols().get(0)).intValue();
							int prevColWidth = ((java.lang.Integer)prevTable.getProps().getGridCols().get(0)).intValue();
							// This walks both grids at once, splitting whichever current column is
							// wider so that each column edge of either grid becomes an edge of the
							// merged grid. For example, a previous grid [100, 200] and a new grid
							// [300] give a merged grid [100, 200], with the new table's single
							// column counted as split once (newSplits = [1]).
							while (i < elementTable.getProps().getGridCols().size() && prevCol < prevTable.getProps().getGridCols().size())
							{
								// Both columns end at the same edge, so one merged column is
								// emitted and both grids advance.
								if (newColWidth == prevColWidth)
								{
									arrayList.add(java.lang.Integer.valueOf(newColWidth));
									i++;
									newColWidth = getNextColWidth(elementTable, i);
									prevCol++;
									prevColWidth = getNextColWidth(prevTable, prevCol);
								}
								else if (prevColWidth < newColWidth)
								{
									net.obteren.env.TRAP.trap();
									arrayList.add(java.lang.Integer.valueOf(prevColWidth));
									newSplits[i]++;
									newColWidth -= prevColWidth;
									prevCol++;
									prevColWidth = getNextColWidth(prevTable, prevCol);
								}
								else
								{
									arrayList.add(java.lang.Integer.valueOf(newColWidth));
									prevSplits[prevCol]++;
									prevColWidth -= newColWidth;
									i++;
									newColWidth = getNextColWidth(elementTable, i);
								}
							}

							// New columns left after the previous grid is used up are appended,
							// and each is counted as a further split of the previous table's last
							// column.
							while (i < elementTable.getProps().getGridCols().size())
							{
								net.obteren.env.TRAP.trap();
								newColWidth = ((java.lang.Integer)elementTable.getProps().getGridCols().get(i)).intValue();
								prevSplits[prevSplits.Length - 1]++;
								arrayList.add(java.lang.Integer.valueOf(newColWidth));
								i++;
							}

							// Previous columns left over are likewise appended and counted as
							// splits of the new table's last column.
							while (prevCol < prevTable.getProps().getGridCols().size())
							{
								net.obteren.env.TRAP.trap();
								prevColWidth = ((java.lang.Integer)prevTable.getProps().getGridCols().get(prevCol)).intValue();
								newSplits[newSplits.Length - 1]++;
								arrayList.add(java.lang.Integer.valueOf(prevColWidth));
								prevCol++;
							}

							// Existing rows are re-spanned over the merged grid before the new
							// rows are re-spanned and appended, so all rows share one grid.
							for (int j = 0; j < prevTable.getNumRows(); j++)
							{
								net.obteren.document.element.table.ElementRow row = prevTable.getRow(j);
								row.adjustHorizMerge(prevSplits);
							}

							for (int j = 0; j < elementTable.getNumRows(); j++)
							{
								net.obteren.document.element.table.ElementRow row2 = elementTable.getRow(j);
								row2.adjustHorizMerge(newSplits);
								prevTable.addRow(row2);
							}

							prevTable.getProps().setGridCols(arrayList);
							// tableOn now points at the merged table, so normalize acts on it, and
							// addTable stays 0 so the table is not added to the body a second
							// time.
							elementTable = a.getCurParaStatus().tableOn = prevTable;
							addTable = 0;
						}
					}
				}

				elementTable.normalize();
				a.getCurParaStatus().lastCell = null;
				a.popParaStatus();
				if (addTable != 0)
				{
					// After the pop, bodyOn belongs to the enclosing level, the same body that was
					// checked for a preceding table.
					a.getCurParaStatus().bodyOn.add(elementTable);
				}

				a.endTable();
			}
		}

		internal class tblGridControl : WordMLParser.WordMLControl
		{
			internal tblGridControl()
			{
			}

			internal override void startElement(net.obteren.format.wordml.WordMLParser a, string b, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes c)
			{
				a.setProcessControl(WordMLParser.tblGridMap);
			}
		}

		internal class tblHeaderControl : WordMLParser.WordMLControl
		{
			internal tblHeaderControl()
			{
			}

			internal override void startElement(net.obteren.format.wordml.WordMLParser a, string b, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes c)
			{
				string text = c.getValue("w:val");
				if (a.getCurParaStatus().rowPropsOn != null)
				{
					// The header flag is set only while row properties are open; elsewhere the
					// element is ignored.
					a.getCurParaStatus().rowPropsOn.setHeader(WordMLParser.isOnValue(text));
				}
			}
		}

		internal class tblIndControl : WordMLParser.WordMLControl
		{
			internal tblIndControl()
			{
			}

			internal override void startElement(net.obteren.format.wordml.WordMLParser a, string b, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes c)
			{
				string text = c.getValue("w:type");
				// As with cell spacing, only dxa widths count; in addition, a missing w:w is
				// skipped here rather than parsed.
				if (!"dxa".Equals(text))
				{
					return;
				}

				string width = c.getValue("w:w");
				if (width != null)
				{
					a.getCurParaStatus().tablePropsOn.setLeftMargin(java.lang.Integer.valueOf(java.lang.Float.valueOf(width).intValue()));
				}
			}
		}

		internal class tblLayoutControl : WordMLParser.WordMLControl
		{
			internal tblLayoutControl()
			{
			}

			internal override void startElement(net.obteren.format.wordml.WordMLParser a, string b, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes c)
			{
				string text = c.getValue("w:type");
				// A missing type means auto-fit; only "Fixed" or "fixed" turn it off, so any other
				// value, including "FIXED", keeps auto-fit on.
				if (text == null)
				{
					a.getCurParaStatus().tablePropsOn.setAutoFit(true);
				}
				else
				{
					a.getCurParaStatus().tablePropsOn.setAutoFit(!"Fixed".Equals(text) && !"fixed".Equals(text));
				}
			}
		}

		internal partial class tblLookControl : WordMLParser.WordMLControl
		{
			internal tblLookControl()
			{
			}
		}
	}
}
