/*
 * Rewrites and evaluates the formulas of one worksheet's table after its rows and cells have been
 * copied or repeated from source positions, then writes the computed values into the cells as
 * display text. update drives the work in a fixed order: it classifies cells, moves each formula's
 * references by the distance between a cell and its source cell, adjusts chart series formulas and
 * data-validation references the same way, and only then evaluates formulas. Reference moving goes
 * through updateRef, which maps an original reference onto the table cells whose source cells fall
 * inside it. Evaluation runs through SimpleEvaluator, which calls back into getValue to read cells
 * and ranges. Parsed formulas are cached by their text, and per-formula counters track how many
 * copies have been processed so that a multi-part result can be shared out among them.
 */
using System;
using java.lang;
using java.util;
using net.obteren.document.element.excel;
using net.obteren.document.element.table;
using net.obteren.document.element;
using net.obteren.util.macro;
using net.obteren.document;
using net.obteren.env.xml;
using net.obteren.util.number;

namespace net.obteren.util
{
	public partial class FormulaEvaluator : java.lang.Object, MacroEvaluator.VariableEval
	{
		/// <summary>
		/// Supplies the workbook's number formats and the theme used to resolve font colors when
		/// display text is written.
		/// </summary>
		private net.obteren.document.DocHeader docHdr;
		/// <summary>
		/// Asked for foreach ranges, its name and its data-validation XML; swapped for another
		/// sheet only for the duration of a cross-sheet data-validation update.
		/// </summary>
		private net.obteren.document.element.excel.ElementWorksheet sheet;
		/// <summary>
		/// Swapped together with sheet in updateDataValidationCellRef and restored in its finally
		/// block.
		/// </summary>
		private net.obteren.document.element.table.ElementTable table;
		/// <summary>
		/// Keyed by sheet name, like allTables; both stay empty until setAllSheetData is called, so
		/// references to other sheets are then resolved against this sheet's table.
		/// </summary>
		private java.util.Map allSheets = java.util.Collections.emptyMap();
		private java.util.Map allTables = java.util.Collections.emptyMap();
		/// <summary>
		/// Maps formula text to its parsed items and distinct reference list so that repeated
		/// copies of one formula are parsed once.
		/// </summary>
		private java.util.Map mapFormulaComponents;
		/// <summary>
		/// Holds one ComponentCounter per parsed formula, counting how many row and column passes
		/// its copies have made.
		/// </summary>
		private java.util.Map componentsUsedCounter = new java.util.HashMap();
		/// <summary>
		/// Read by updateFormula, keyed by adjusted reference text, to find a pass grid built
		/// earlier.
		/// </summary>
		private java.util.Map passCountMap = new java.util.HashMap();

		public FormulaEvaluator(net.obteren.document.DocHeader docHdr, net.obteren.document.element.excel.ElementWorksheet sheet, net.obteren.document.element.table.ElementTable table)
		{
			// Access-ordered map with room for 101 entries; FormulaComponentsCache drops the least
			// recently used formula once it holds more than 100.
			this.mapFormulaComponents = new FormulaEvaluator.FormulaComponentsCache(this, 101, 0.75f, true);
			this.docHdr = docHdr;
			this.sheet = sheet;
			this.table = table;
		}

		/// <summary>
		/// Stores the maps as given; call before update so data-validation references naming
		/// another sheet are mapped through that sheet's table.
		/// </summary>
		public virtual void setAllSheetData(java.util.Map allSheets, java.util.Map allTables)
		{
			this.allSheets = allSheets;
			this.allTables = allTables;
		}

		/// <summary>
		/// The locale is used both to parse cell text as numbers and to format values; when
		/// xlsxReport is true no display text or alignment is written, but formulas, charts and
		/// validations are still updated and evaluated.
		/// </summary>
		public virtual void update(java.util.Locale locale, bool xlsxReport)
		{
			// Clears the touched state of every cell before any pass changes them.
			for (int i = 0; i < table.getNumRows(); i++)
			{
				net.obteren.document.element.table.ElementRow row = table.getRow(i);
				for (int j = 0; j < row.getNumCells(); j++)
				{
					row.getCell(j).untouch();
				}
			}
			// Second pass: classifies cells so later passes know which hold formulas or values;
			// cells covered by a vertical merge from above are skipped.
			for (int i = 0; i < table.getNumRows(); i++)
			{
				net.obteren.document.element.table.ElementRow row = table.getRow(i);
				for (int j = 0; j < row.getNumCells(); j++)
				{
					net.obteren.document.element.table.ElementCell elementCell = row.getCell(j);
					if (!elementCell.isChildVertMerged())
					{
						if (elementCell.getCellType() != 1)
						{
							if (elementCell.getCellType() != 6)
							{
								// An empty cell of type 0 becomes type 2 when it carries a formula
								// and type 5 when it doesn't.
								if (elementCell.getCellType() == 0 && elementCell.isEmpty(true))
								{
									elementCell.setCellType((elementCell.getFormula() == null) ? (byte)5 : (byte)2);
								}
								else if (elementCell.isJustText() && elementCell.getValue() == null)
								{
									// A plain-text cell with no value has the last text element of
									// its first paragraph parsed with the locale; a number found
									// there becomes the cell's value, leaving the text in place.
									java.lang.Number number = net.obteren.util.number.NumberUtils.tryParse(((net.obteren.document.element.ElementText)((net.obteren.document.element.ElementPara)elementCell.getBody().getFirst()).getElementBody().getLast()).getText(), locale);
									if (number is java.lang.Number)
									{
										elementCell.setValue(number);
									}
									else if (number == null && elementCell.getCellType() == 1)
									{
										elementCell.setCellType(0);
									}
								}
							}
						}
					}
				}
			}
			// Third pass: rewrites the formula of every type-2 cell that has a source cell, so it
			// points at where its referenced cells sit after copying.
			for (int i = 0; i < table.getNumRows(); i++)
			{
				net.obteren.document.element.table.ElementRow row = table.getRow(i);
				for (int j = 0; j < row.getNumCells(); j++)
				{
					net.obteren.document.element.table.ElementCell elementCell = row.getCell(j);
					if (elementCell.getCellType() == 2 && elementCell.getSourceCell() != null)
					{
						string formula = elementCell.getFormula();
						if (formula != null)
						{
							// The distance from the source cell: a cell at row 7 copied from
							// source row 4 in the same column gives xDiff 0 and yDiff 3.
							// updateFormula uses these for references it cannot map through source
							// cells, and for counting passes.
							int xDiff = row.getColumn(j) - elementCell.getSourceCell().getX();
							int yDiff = i - elementCell.getSourceCell().getY();
							// The source row is passed as maxRow, which updateRef uses for
							// absolute row ends and for rows inside a foreach range.
							FormulaEvaluator.FormulaItem[] formulaItems = updateFormula(i, j, formula, xDiff, yDiff, elementCell.getSourceCell().getY());
							java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
							for (int k = 0; k < formulaItems.Length; k++)
							{
								FormulaEvaluator.FormulaItem formulaItem = formulaItems[k];
								// Every item, text or reference, is appended in order, so the new
								// formula is the old one with only its references replaced.
								stringBuilder.append(formulaItem.getValue());
							}
							elementCell.setFormula(stringBuilder.toString());
							// An array-formula range is moved the same way, so the later
							// evaluation fills the cells where this copy now sits.
							if (elementCell.getRange() != null)
							{
								java.lang.StringBuilder rangeBuilder = updateRef(i, j, xDiff, yDiff, elementCell.getRange().toExcelString(), elementCell.getSourceCell().getY(), java.lang.String.instancehelper_contains(formula, ":"), false);
								elementCell.setRange(new ExcelReference.Range(rangeBuilder.toString()));
							}
						}
					}
				}
			}
			// Fourth pass: native charts inside the table are first collected into a list, then
			// each chart's series formulas are adjusted and its XML written back.
			java.util.ArrayList arrayList = new java.util.ArrayList();
			net.obteren.document.DocIterator.__clinit();
			net.obteren.document.DocIterator docIterator = new net.obteren.document.DocIterator(table, null, 0);
			while (docIterator.hasNext())
			{
				net.obteren.document.element.Element element = docIterator.next();
				if (element is net.obteren.document.element.ElementChartNative)
				{
					arrayList.add(element);
				}
			}
			java.util.Iterator iterator = arrayList.iterator();
			while (iterator.hasNext())
			{
				net.obteren.document.element.ElementChartNative elementChartNative = (net.obteren.document.element.ElementChartNative)iterator.next();
				net.obteren.document.element.ElementChartBase.ChartFormulaUpdater chartFormulaUpdater = new net.obteren.document.element.ElementChartBase.ChartFormulaUpdater(elementChartNative.getChartXml());
				java.util.Iterator formulaIterator = chartFormulaUpdater.getFormulas().iterator();
				while (formulaIterator.hasNext())
				{
					net.obteren.env.xml.TinyElement tinyElement = (net.obteren.env.xml.TinyElement)formulaIterator.next();
					string text = tinyElement.getText();
					// The '$' marks are stripped so the reference goes through updateRef as
					// relative; they are put back on the result afterwards.
					int wasAbsolute = java.lang.String.instancehelper_contains(text, "$") ? 1 : 0;
					if (wasAbsolute != 0)
					{
						text = ExcelReference.makeRelative(text);
					}
					ExcelReference.Range pointsFromReferenceAbsolute = FormulaEvaluator.getPointsFromReferenceAbsolute(text);
					ExcelReference.Cell start = pointsFromReferenceAbsolute.getStart();
					ExcelReference.Cell end = pointsFromReferenceAbsolute.getEnd();
					// Only references into this worksheet, and only those not absolute at both
					// ends, are adjusted.
					if (java.lang.String.instancehelper_equals(sheet.getName(), start.getSheetName()))
					{
						if (!start.isAllAbsolute() || !end.isAllAbsolute())
						{
							string str = start.equals(end) ? start.toExcelString() : ExcelReference.Range.convert(start, end);
							// The offset comes from the table cell now at the reference's start:
							// the distance of that cell from its source cell. When both distances
							// are zero the series formula is left as it was.
							net.obteren.document.element.table.ElementRow row = table.getRow(start.getY().getDimen());
							net.obteren.document.element.table.ElementCell elementCell = row.getCell(start.getX().getDimen());
							int colDiff = row.getColumn(start.getX().getDimen()) - elementCell.getSourceCell().getX();
							int rowDiff = start.getY().getDimen() - elementCell.getSourceCell().getY();
							if (colDiff != 0 || rowDiff != 0)
							{
								// The chart's top-left position is passed as row and cell index,
								// so updateRef searches the foreach range that contains the chart.
								string newRef = updateRef(elementChartNative.getTopLeft().getY(), elementChartNative.getTopLeft().getX(), colDiff, rowDiff, str, elementCell.getSourceCell().getY(), elementCell.hasFormula() && java.lang.String.instancehelper_contains(elementCell.getFormula(), ":"), false).toString();
								if (wasAbsolute != 0)
								{
									newRef = ExcelReference.makeAbsolute(newRef);
								}
								ExcelReference.Cell startCell;
								ExcelReference.Cell endCell;
								// A result with no ':' is a single cell and becomes both ends of
								// the written formula.
								if (java.lang.String.instancehelper_indexOf(newRef, ':') == -1)
								{
									startCell = (endCell = new ExcelReference.Cell(newRef));
								}
								else
								{
									ExcelReference.Range range = new ExcelReference.Range(newRef);
									startCell = range.getStart();
									endCell = range.getEnd();
								}
								tinyElement.setText(ExcelReference.makeFormula(startCell, endCell));
							}
						}
					}
				}
				// Written back once per chart, after all of its formulas have been changed.
				elementChartNative.updateChartXml(chartFormulaUpdater.getChartXml());
			}
			// Fifth pass: data-validation references are moved before any evaluation happens.
			updateDataValidationRefs();
			// Last pass: evaluates formulas and turns values into display text and alignment.
			for (int i = 0; i < table.getNumRows(); i++)
			{
				net.obteren.document.element.table.ElementRow row = table.getRow(i);
				for (int j = 0; j < row.getNumCells(); j++)
				{
					net.obteren.document.element.table.ElementCell elementCell = row.getCell(j);
					if (!elementCell.isChildVertMerged())
					{
						// The value may already be set, because evaluating another cell's formula
						// reads this cell through getValue and evaluates it on demand.
						if (elementCell.getCellType() == 2 && elementCell.getValue() == null)
						{
							evalCell(elementCell);
						}
						string numFormat = docHdr.getWorkbook().findNumberFormat(elementCell.getProps().getCalculatedNumFormat());
						// Display text is written when a value-holding cell has a value, or when
						// there is no number format, or when the format contains no '@'; a cell of
						// another type whose format contains '@' is left as it is.
						if (((elementCell.getCellType() == 2 || elementCell.getCellType() == 1 || elementCell.getCellType() == 6) && elementCell.getValue() != null) || numFormat == null || java.lang.String.instancehelper_indexOf(numFormat, '@') == -1)
						{
							if (!xlsxReport && elementCell.getValue() != null && java.lang.String.instancehelper_length(elementCell.getValueAsString()) > 0)
							{
								// Only a cell that is still empty and holds a single paragraph
								// receives text, so text already in a cell is left alone.
								if (elementCell.getBody().size() == 1 && elementCell.isEmpty(true) && elementCell.getBodyLast() is net.obteren.document.element.ElementPara)
								{
									string displayText = elementCell.getValueAsString();
									net.obteren.document.element.ElementPara elementPara = (net.obteren.document.element.ElementPara)elementCell.getBodyLast();
									if (numFormat != null && java.lang.String.instancehelper_length(numFormat) > 0)
									{
										object value = elementCell.getValue();
										// DataFormatter applies the format; when it also returns a
										// color, the first character element is recolored unless
										// its theme-resolved color already matches.
										DataFormatter.Display display = DataFormatter.format(numFormat, value, locale);
										displayText = display.getText();
										if (display.getColor() != null && elementCell.getBody().size() > 0)
										{
											net.obteren.document.element.Element firstChild = elementPara.getElementBody().getFirst();
											if (firstChild is net.obteren.document.element.ElementChar)
											{
												net.obteren.document.element.ElementChar elementChar = (net.obteren.document.element.ElementChar)firstChild;
												if (elementChar.getForeColor().getRgbColor(docHdr.getTheme(), null).getColor() != display.getColor().getColor())
												{
													net.obteren.document.ColorProperty.__clinit();
													elementChar.setForeColor(new net.obteren.document.ColorProperty(display.getColor()));
												}
											}
										}
									}
									// The text is split at its last tab, and the character just
									// before that tab is taken as the tab leader.
									int tabPos = java.lang.String.instancehelper_lastIndexOf(displayText, '\t');
									if (tabPos == -1)
									{
										elementPara.getElementBody().add(new net.obteren.document.element.ElementText(displayText));
									}
									else
									{
										// A tab in the first position has no leader character,
										// giving 0, and the whole text is added unsplit.
										int tabLeader = (tabPos > 0) ? java.lang.String.instancehelper_charAt(displayText, tabPos - 1) : 0;
										if (tabLeader == 0)
										{
											net.obteren.env.TRAP.trap();
											elementPara.getElementBody().add(new net.obteren.document.element.ElementText(displayText));
										}
										else
										{
											// A right-aligned tab at position 0 filled with the
											// leader character, set absolute.
											net.obteren.document.TabAttributes atts = new net.obteren.document.TabAttributes(0, 'r', (char)tabLeader);
											net.obteren.document.element.ElementTab elementTab = new net.obteren.document.element.ElementTab(atts);
											elementTab.setAbsolute(true);
											// Example: "Total.\t42" has its last tab at index 6
											// and leader '.', giving the text "Total", a right tab
											// filled with '.', then "42"; the leader character
											// itself is not kept as text.
											string beforeTab = java.lang.String.instancehelper_substring(displayText, 0, tabPos - 1);
											string afterTab = java.lang.String.instancehelper_substring(displayText, tabPos + 1);
											elementPara.getElementBody().add(new net.obteren.document.element.ElementText(beforeTab));
											elementPara.getElementBody().add(elementTab);
											elementPara.getElementBody().add(new net.obteren.document.element.ElementText(afterTab));
										}
									}
								}
								// With cell alignment '*', a number or date value aligns its first
								// paragraph right and any other value aligns it left; the property
								// is set only when it differs.
								if (elementCell.getProps().getCalculatedAlignment().getValue() == '*' && elementCell.getBody().size() > 0 && elementCell.getBody().getFirst() is net.obteren.document.element.ElementPara)
								{
									net.obteren.document.element.ElementPara firstPara = (net.obteren.document.element.ElementPara)elementCell.getBody().getFirst();
									if (elementCell.getValue() is java.lang.Number || elementCell.getValue() is java.util.Date)
									{
										if (firstPara.getProps().getCalculatedAlignment().getValue() != 'r')
										{
											firstPara.getProps().setAlignment(new net.obteren.document.HorzAlignProperty('r'));
										}
									}
									else if (firstPara.getProps().getCalculatedAlignment().getValue() != 'l')
									{
										firstPara.getProps().setAlignment(new net.obteren.document.HorzAlignProperty('l'));
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds the rewritten formula for one copied cell as a list of items whose reference
		/// items carry their adjusted text. row and cell locate the copy, xDiff and yDiff give its
		/// distance from its source, and maxRow is the source row handed on to updateRef. Each
		/// distinct reference is adjusted once and then put into every matching item.
		/// </summary>
		private FormulaEvaluator.FormulaItem[] updateFormula(int row, int cell, string formula, int xDiff, int yDiff, int maxRow)
		{
			FormulaEvaluator.FormulaComponents formulaComponents = (FormulaEvaluator.FormulaComponents)mapFormulaComponents.get(formula);
			FormulaEvaluator.FormulaItem[] formulaItems;
			FormulaEvaluator.ReferenceTokenizer refTok;
			if (formulaComponents != null)
			{
				// Both are copies: the setAdjusted marks made in this call stay out of the cached
				// items, and the copied tokenizer starts again at the first reference.
				formulaItems = FormulaEvaluator.FormulaItem.factory(formulaComponents.items);
				refTok = new FormulaEvaluator.ReferenceTokenizer(formulaComponents.refTok);
			}
			else
			{
				formulaItems = FormulaEvaluator.FormulaItem.getAllElements(formula, false);
				refTok = new FormulaEvaluator.ReferenceTokenizer(formula);
				formulaComponents = new FormulaEvaluator.FormulaComponents(formulaItems, refTok);
				mapFormulaComponents.put(formula, formulaComponents);
			}
			// A new counter starts with the current distances as its previous ones, so the first
			// copy of a formula counts as pass zero in both directions.
			if (!componentsUsedCounter.containsKey(formulaComponents))
			{
				componentsUsedCounter.put(formulaComponents, new FormulaEvaluator.ComponentCounter(this, xDiff, yDiff));
			}
			FormulaEvaluator.ComponentCounter componentCounter = (FormulaEvaluator.ComponentCounter)componentsUsedCounter.get(formulaComponents);
			// Passes are counted from changes in the distances: copies met with yDiff 0, 1 and 2
			// give yPassCt 0, 1 and 2, a move to a new row resets xPassCt, and a larger xDiff
			// within a row raises xPassCt.
			if (yDiff > componentCounter.prevYDiff)
			{
				componentCounter.xPassCt = 0;
				componentCounter.yPassCt++;
			}
			if (xDiff > componentCounter.prevXDiff)
			{
				componentCounter.xPassCt++;
			}
			while (refTok.hasMoreElements())
			{
				string text = refTok.nextElement();
				java.lang.StringBuilder stringBuilder = null;
				// Exactly one '$' picks a one-axis update with toSharedRow set: "A$5" splits into
				// "A" and "5" and gives type 4, moved only by xDiff, while "$A5" has an empty
				// first part and gives type 3, moved only by yDiff.
				string[] dollarParts = java.lang.String.instancehelper_split(text, "\\$");
				int refType = -1;
				if (dollarParts.Length == 2)
				{
					refType = (!java.lang.String.instancehelper_isEmpty(dollarParts[0]) ? 4 : 3);
				}
				if (refType == 3)
				{
					stringBuilder = updateRef(row, cell, 0, yDiff, text, maxRow, java.lang.String.instancehelper_contains(formula, ":"), true);
				}
				else if (refType == 4)
				{
					stringBuilder = updateRef(row, cell, xDiff, 0, text, maxRow, java.lang.String.instancehelper_contains(formula, ":"), true);
				}
				// No '$', or two or more, falls back to moving the reference by both distances.
				if (stringBuilder == null)
				{
					stringBuilder = updateRef(row, cell, xDiff, yDiff, text, maxRow, java.lang.String.instancehelper_contains(formula, ":"), false);
				}
				string[] rangeParts = java.lang.String.instancehelper_split(text, ":");
				// A range whose two ends are the same text, such as "A1:A1", is never split across
				// passes.
				int sameEnds = (rangeParts.Length == 2 && java.lang.String.instancehelper_equals(rangeParts[0], rangeParts[1])) ? 1 : 0;
				string adjustedRef = stringBuilder.toString();
				// A comma in the result means updateRef found several separate blocks; each pass
				// takes one of them from a grid indexed by yPassCt and xPassCt, clamped to the
				// last row and the last entry.
				if (sameEnds == 0 && java.lang.String.instancehelper_contains(adjustedRef, ","))
				{
					java.util.List passGrid;
					if (!passCountMap.containsKey(adjustedRef))
					{
						passGrid = createPassCountGrid(adjustedRef);
					}
					else
					{
						passGrid = (java.util.List)passCountMap.get(adjustedRef);
					}
					// Example: for the grid [[A3,B3],[A4,B4]] with yPassCt 1 and xPassCt 5, row 1
					// is used and the column is clamped to 1, giving "B4".
					int passRow = (componentCounter.yPassCt < passGrid.size()) ? componentCounter.yPassCt : (passGrid.size() - 1);
					int passCol = (componentCounter.xPassCt < ((java.util.List)passGrid.get(passRow)).size()) ? componentCounter.xPassCt : (((java.util.List)passGrid.get(passRow)).size() - 1);
					adjustedRef = (string)((java.util.List)passGrid.get(passRow)).get(passCol);
				}
				// Items are matched by text; the set flag keeps an item already replaced from
				// being matched again when its new text equals a later reference.
				for (int i = 0; i < formulaItems.Length; i++)
				{
					if (!formulaItems[i].isSet() && formulaItems[i].getType() != FormulaEvaluator.FormulaItem.TYPE_TEXT && java.lang.String.instancehelper_equals(formulaItems[i].getValue(), text))
					{
						formulaItems[i].setAdjusted(adjustedRef);
					}
				}
			}
			// Saved so the next copy of this formula can tell whether it started a new row or
			// column pass.
			componentCounter.prevXDiff = xDiff;
			componentCounter.prevYDiff = yDiff;
			componentsUsedCounter.put(formulaComponents, componentCounter);
			return formulaItems;
		}

		/// <summary>
		/// Maps refStr onto the table by looking for cells whose source cell lies inside the
		/// original reference, and joins the blocks it finds with commas. Cells matching in one row
		/// form a run, and runs with the same columns on following rows are merged into one
		/// rectangle. When no cell matches at all, each end is looked up by exact source position
		/// or else moved by xDiff and yDiff; a negative row then gives "#REF!".
		/// </summary>
		private java.lang.StringBuilder updateRef(int row, int cell, int xDiff, int yDiff, string refStr, int maxRow, bool isRange, bool toSharedRow)
		{
			bool singleColumn = false;
			// Row-wise expansion applies only when the table's foreach tag asks for formula
			// expansion rows.
			bool expansionRow = table.getForeachTag() != null && table.getForeachTag().isFormulaExpansionRow();
			ExcelReference.Cell[] array;
			bool horzExpansion;
			if (java.lang.String.instancehelper_indexOf(refStr, ':') == -1)
			{
				array = new ExcelReference.Cell[]
				{
					new ExcelReference.Cell(refStr),
					null
				};
				// A single cell is treated as a range whose two ends are equal, copied so changing
				// one end never changes the other.
				array[1] = new ExcelReference.Cell(array[0]);
				horzExpansion = expansionRow;
			}
			else
			{
				array = ExcelReference.parseFormula(refStr);
				// horzExpansion marks a range within one row across several columns; singleColumn
				// marks a range within one column across several rows.
				horzExpansion = (expansionRow && array[0].getY().getDimen() == array[1].getY().getDimen() && array[0].getX().getDimen() != array[1].getX().getDimen());
				singleColumn = (array[0].getX().getDimen() == array[1].getX().getDimen() && array[0].getY().getDimen() != array[1].getY().getDimen());
			}
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			// The search is limited to the foreach range holding the copied cell; without one it
			// covers the whole table, or with toSharedRow only the rows that getMinMaxSourceRows
			// returns for the reference's rows.
			net.obteren.document.element.excel.ElementWorksheet.CellRange cellRange = sheet.getForEach(row, cell);
			int[] sourceRows = null;
			if (cellRange == null)
			{
				if (!toSharedRow)
				{
					cellRange = new net.obteren.document.element.excel.ElementWorksheet.CellRange(0, 0);
					cellRange.setEnd(table.getNumRows() - 1, int.MaxValue);
				}
				else
				{
					sourceRows = table.getMinMaxSourceRows(array[0].getY().getDimen(), array[1].getY().getDimen());
					cellRange = new net.obteren.document.element.excel.ElementWorksheet.CellRange(sourceRows[0], 0);
					cellRange.setEnd(sourceRows[1], int.MaxValue);
				}
			}
			ExcelReference.Cell rangeStart = null;
			ExcelReference.Cell rangeEnd = null;
			int runToRowEnd = 0;
			// The last row searched is clamped to the table; a single-column reference in a table
			// with column expansion searches no row past row 0.
			int end = java.lang.Math.min(cellRange.getEnd().getY(), table.getNumRows() - 1);
			if (singleColumn && table.containedColumnExpansion())
			{
				end = 0;
			}
			for (int i = cellRange.getStart().getY(); i <= end; i++)
			{
				net.obteren.document.element.table.ElementRow tableRow = table.getRow(i);
				int runStartCol = -1;
				// On the last row of the search area cells past its end column are ignored; other
				// rows are searched to their last cell.
				int lastCellIndex = (i >= cellRange.getEnd().getY()) ? java.lang.Math.min(tableRow.getNumCells() - 1, cellRange.getEnd().getX()) : (tableRow.getNumCells() - 1);
				int lastCol = -1;
				if (lastCellIndex >= 0)
				{
					lastCol = tableRow.getColumn(lastCellIndex);
				}
				int cellIndex = (i == cellRange.getStart().getY()) ? cellRange.getStart().getX() : 0;
				while (cellIndex <= lastCellIndex)
				{
					net.obteren.document.element.table.ElementCell rowCell = tableRow.getCell(cellIndex);
					net.obteren.document.PointInt sourceCell = rowCell.getSourceCell();
					if (sourceCell != null)
					{
						// A cell counts when its source position lies inside the original
						// rectangle, bounds included.
						int inReference = (array[0].getX().getDimen() <= sourceCell.getX() && sourceCell.getX() <= array[1].getX().getDimen() && array[0].getY().getDimen() <= sourceCell.getY() && sourceCell.getY() <= array[1].getY().getDimen()) ? 1 : 0;
						if (inReference != 0 && runStartCol == -1)
						{
							runStartCol = tableRow.getColumn(cellIndex);
						}
						else if (inReference == 0 && runStartCol != -1)
						{
							// The run ends at the previous cell's column; if that cell merges
							// horizontally, the distance from its source column to the reference's
							// end column is added, so a merged cell with source column 2 under a
							// reference ending at column 4 extends the run by 2.
							int runEndCol = tableRow.getColumn(cellIndex - 1);
							net.obteren.document.element.table.ElementCell prevCell = tableRow.getCell(cellIndex - 1);
							if (prevCell.getNumHorzMerge() != 1)
							{
								runEndCol += array[1].getX().getDimen() - prevCell.getSourceCell().getX();
							}
							// A first run starts the pending block; a run with the same columns
							// one row down extends it downwards, unless the reference expands
							// across a row.
							if (rangeStart == null)
							{
								rangeStart = array[0].factory(runStartCol, i);
								rangeEnd = array[1].factory(runEndCol, i);
							}
							else if (runStartCol == rangeStart.getX().getDimen() && runEndCol == rangeEnd.getX().getDimen() && !horzExpansion)
							{
								rangeEnd.getY().setDimen(i);
							}
							else if (horzExpansion && isRange)
							{
								rangeStart.getY().setDimen(row);
								rangeEnd.getY().setDimen(row);
							}
							else
							{
								// Any other run writes out the pending block, comma-separated, and
								// starts a new one from the run.
								if (stringBuilder.length() > 0)
								{
									stringBuilder.append(',');
								}
								if (rangeStart.equals(rangeEnd))
								{
									stringBuilder.append(rangeStart.toExcelString());
								}
								else
								{
									stringBuilder.append(ExcelReference.Range.convert(rangeStart, rangeEnd));
								}
								rangeStart = array[0].factory(runStartCol, i);
								rangeEnd = array[1].factory(runEndCol, i);
							}
							runStartCol = -1;
							runToRowEnd = 0;
						}
					}
					cellIndex++;
				}
				// A pending block that didn't reach this row is complete and is written out.
				if (runStartCol == -1 && rangeStart != null && rangeEnd.getY().getDimen() != i)
				{
					if (stringBuilder.length() > 0)
					{
						stringBuilder.append(',');
					}
					if (rangeStart.equals(rangeEnd))
					{
						stringBuilder.append(rangeStart.toExcelString());
					}
					else
					{
						stringBuilder.append(ExcelReference.Range.convert(rangeStart, rangeEnd));
					}
					rangeEnd = null;
					rangeStart = null;
				}
				else if (runStartCol != -1)
				{
					// A run reaching the row's last cell is recorded up to that cell's column, and
					// runToRowEnd notes that it was open at the row end.
					if (rangeStart == null)
					{
						if (array[0].equals(array[1]) && !isRange)
						{
							// A single-cell, non-range reference sets only the end of the block
							// here.
							rangeEnd = array[0].factory(lastCol, i);
						}
						else
						{
							rangeStart = array[0].factory(runStartCol, i);
							rangeEnd = array[1].factory(lastCol, i);
						}
						runToRowEnd = 1;
					}
					else if (runStartCol == rangeStart.getX().getDimen() && (runToRowEnd != 0 || lastCol == rangeEnd.getX().getDimen()) && isRange)
					{
						if (rangeEnd.isXAbsolute())
						{
							rangeEnd.getX().setDimen(array[1].getX().getDimen());
						}
						else
						{
							rangeEnd.getX().setDimen((runToRowEnd == 0) ? rangeEnd.getX().getDimen() : java.lang.Math.max(rangeEnd.getX().getDimen(), tableRow.getColumn(tableRow.getNumCells() - 1)));
						}
						if (rangeEnd.isYAbsolute())
						{
							rangeEnd.getY().setDimen(maxRow - 1);
						}
						else
						{
							rangeEnd.getY().setDimen(i);
						}
					}
					else
					{
						if (stringBuilder.length() > 0)
						{
							stringBuilder.append(',');
						}
						if (rangeStart.equals(rangeEnd))
						{
							stringBuilder.append(rangeStart.toExcelString());
						}
						else
						{
							stringBuilder.append(ExcelReference.Range.convert(rangeStart, rangeEnd));
						}
						rangeStart = array[0].factory(runStartCol, i);
						rangeEnd = array[1].factory(lastCol, i);
						runToRowEnd = 1;
					}
				}
			}
			// Writes out the block still pending after the last row.
			if (rangeStart != null)
			{
				if (stringBuilder.length() > 0)
				{
					stringBuilder.append(',');
				}
				if (rangeStart.equals(rangeEnd))
				{
					stringBuilder.append(rangeStart.toExcelString());
				}
				else
				{
					stringBuilder.append(ExcelReference.Range.convert(rangeStart, rangeEnd));
				}
			}
			// Fallback when no cell matched: each end is looked up by its exact source position in
			// the reference's source rows.
			if (stringBuilder.length() == 0)
			{
				bool foundStart = false;
				bool foundEnd = false;
				if (sourceRows == null)
				{
					sourceRows = table.getMinMaxSourceRows(array[0].getY().getDimen(), array[1].getY().getDimen());
				}
				for (int j = sourceRows[0]; j < sourceRows[1]; j++)
				{
					net.obteren.document.element.table.ElementRow tableRow = table.getRow(j);
					for (int k = 0; k < tableRow.getNumCells(); k++)
					{
						net.obteren.document.element.table.ElementCell rowCell = tableRow.getCell(k);
						net.obteren.document.PointInt sourceCell = rowCell.getSourceCell();
						if (sourceCell != null)
						{
							if (!foundStart && sourceCell.equals(array[0].getPoint()))
							{
								foundStart = true;
								int targetRow = j;
								int targetCol = tableRow.getColumn(k);
								if (maxRow != -1 && sheet.getForEach(j, k) != null)
								{
									// Inside a foreach range the row is computed from the pass
									// instead: table row 10 with yDiff 3 and maxRow 8 gives 10 + 3
									// - 8 + 1 = 6.
									targetRow = j + yDiff - maxRow + 1;
								}
								array[0].setDimens(targetCol, targetRow);
							}
							if (!foundEnd && sourceCell.equals(array[1].getPoint()))
							{
								foundEnd = true;
								int targetRow = j;
								int targetCol = tableRow.getColumn(k);
								if (maxRow != -1 && sheet.getForEach(j, k) != null)
								{
									targetRow = j + yDiff - maxRow + 1;
								}
								array[1].setDimens(targetCol, targetRow);
							}
							if (foundStart && foundEnd)
							{
								break;
							}
						}
					}
					if (foundStart && foundEnd)
					{
						break;
					}
				}
				// An end without a matching cell is just moved by the copy's distance from its
				// source.
				if (!foundStart)
				{
					array[0].getX().addDimension(xDiff);
					array[0].getY().addDimension(yDiff);
				}
				if (!foundEnd)
				{
					array[1].getX().addDimension(xDiff);
					array[1].getY().addDimension(yDiff);
				}
				// An end moved above the first row cannot be written as a reference, so the error
				// text is produced instead.
				if (array[0].getY().getDimen() < 0 || array[1].getY().getDimen() < 0)
				{
					stringBuilder.append("#REF!");
				}
				else if (array[0].equals(array[1]))
				{
					stringBuilder.append(array[0].toExcelString());
				}
				else
				{
					stringBuilder.append(ExcelReference.Range.convert(array[0], array[1]));
				}
			}
			return stringBuilder;
		}

		/// <summary>
		/// Parses a reference into a range; a single cell becomes a range whose two ends are that
		/// cell.
		/// </summary>
		public static ExcelReference.Range getPointsFromReferenceAbsolute(string rangeFormula)
		{
			ExcelReference.Cell[] array = ExcelReference.parseFormula(rangeFormula);
			if (array.Length >= 2)
			{
				return new ExcelReference.Range(array[0], array[1]);
			}
			return new ExcelReference.Range(array[0], array[0]);
		}

		/// <summary>
		/// Rewrites the sheet's own data validations first, then those in its extension list.
		/// </summary>
		private void updateDataValidationRefs()
		{
			updateStandardDataValidations();
			updateExtLstDataValidations();
		}

		/// <summary>
		/// Evaluates a type-2 cell that has no value yet and stores the result, an error string, or
		/// the value for each cell of an array range.
		/// </summary>
		private void evalCell(net.obteren.document.element.table.ElementCell cell)
		{
			if (cell.getCellType() != 2 || cell.getValue() != null)
			{
				return;
			}
			try
			{
				// Setting an error value first means a formula that reaches this cell again
				// through getValue finds a value present, returns at once and reads "#NAME?"
				// instead of recursing.
				cell.setValue("#NAME?");
				string text = cell.getFormula();
				if (text != null && java.lang.String.instancehelper_startsWith(text, "="))
				{
					text = java.lang.String.instancehelper_substring(text, 1);
				}
				// The evaluator reads cell and range values through this object's getValue.
				object result = SimpleEvaluator.evaluate(text, this);
				// An array formula stores the same result in every true cell of its range, row by
				// row; a null result stores "#N/A" in each.
				if (cell.getRange() != null)
				{
					ExcelReference.Cell start = cell.getRange().getStart();
					ExcelReference.Cell end = cell.getRange().getEnd();
					for (int i = start.getY().getDimen(); i <= end.getY().getDimen(); i++)
					{
						net.obteren.document.element.table.ElementRow row = table.getRow(i);
						for (int j = start.getX().getDimen(); j <= end.getX().getDimen(); j++)
						{
							net.obteren.document.element.table.ElementCell trueCell = row.getTrueCell(j);
							if (result == null)
							{
								trueCell.setValue("#N/A");
							}
							else
							{
								trueCell.setValue(result);
							}
						}
					}
				}
				else if (result == null)
				{
					cell.setValue("#N/A");
				}
				else
				{
					cell.setValue(result);
				}
			}
			catch (System.Exception ex)
			{
				// The exception is matched against Java types: arithmetic errors store "#DIV/0!",
				// illegal arguments "#NAME?", other Java exceptions "#VALUE!", and anything else
				// is rethrown.
				object arithmetic = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.ArithmeticException>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.Unused);
				if (arithmetic != null)
				{
					cell.setValue("#DIV/0!");
				}
				else
				{
					object illegalArgument = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.IllegalArgumentException>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.Unused);
					if (illegalArgument != null)
					{
						cell.setValue("#NAME?");
					}
					else
					{
						object exception = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.Unused);
						if (exception != null)
						{
							cell.setValue("#VALUE!");
						}
						else
						{
							throw;
						}
					}
				}
			}
		}

		/// <summary>
		/// For each dataValidation child, moves its sqref attribute and the text of its formula1
		/// and formula2 children; a reference that cannot or need not be moved is left unchanged.
		/// </summary>
		private void updateStandardDataValidations()
		{
			net.obteren.env.xml.TinyElement dataValidations = sheet.getDataValidations();
			if (dataValidations == null)
			{
				return;
			}
			net.obteren.env.xml.TinyList tinyList = dataValidations.children();
			java.util.Iterator iterator = tinyList.iterator();
			while (iterator.hasNext())
			{
				net.obteren.env.xml.TinyElement tinyElement = (net.obteren.env.xml.TinyElement)iterator.next();
				if (java.lang.String.instancehelper_equals("dataValidation", tinyElement.getLocalName()))
				{
					string attribute = tinyElement.getAttribute("sqref");
					if (attribute != null)
					{
						string text = updateDataValidationCellRef(attribute);
						if (text != null)
						{
							tinyElement.addAttribute("sqref", text);
						}
					}
					updateFormulaChildren(tinyElement);
				}
			}
		}

		/// <summary>
		/// Finds dataValidation elements anywhere under the extension list; their formulas sit in
		/// an "f" child of formula1 and formula2, and their sqref is a child element rather than an
		/// attribute.
		/// </summary>
		private void updateExtLstDataValidations()
		{
			net.obteren.env.xml.TinyElement extLst = sheet.getExtLst();
			if (extLst == null)
			{
				return;
			}
			java.util.Iterator iterator = findDescendantsByName(extLst, "dataValidation").iterator();
			while (iterator.hasNext())
			{
				net.obteren.env.xml.TinyElement validation = (net.obteren.env.xml.TinyElement)iterator.next();
				java.util.Iterator childIterator = validation.children().iterator();
				while (childIterator.hasNext())
				{
					net.obteren.env.xml.TinyElement child = (net.obteren.env.xml.TinyElement)childIterator.next();
					string localName = child.getLocalName();
					if (java.lang.String.instancehelper_equals("formula1", localName) || java.lang.String.instancehelper_equals("formula2", localName))
					{
						updateElementTextByName(child, "f");
					}
					else if (java.lang.String.instancehelper_equals("sqref", localName))
					{
						updateElementText(child);
					}
				}
			}
		}

		/// <summary>
		/// Returns the moved reference text, or null when the text isn't a reference, is absolute
		/// at both ends, fails to parse, or comes out unchanged; callers keep the old text on null.
		/// </summary>
		private string updateDataValidationCellRef(string cellRef)
		{
			if (cellRef == null || java.lang.String.instancehelper_isEmpty(cellRef))
			{
				return null;
			}
			// A space-separated list is handled part by part, keeping each part's original text
			// where it returns null.
			if (java.lang.String.instancehelper_contains(cellRef, " "))
			{
				string[] refs = java.lang.String.instancehelper_split(cellRef, " ");
				java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
				for (int i = 0; i < refs.Length; i++)
				{
					string updatedPart = updateDataValidationCellRef(refs[i]);
					if (i > 0)
					{
						stringBuilder.append(' ');
					}
					stringBuilder.append((updatedPart != null) ? updatedPart : refs[i]);
				}
				return stringBuilder.toString();
			}
			string trimmed = java.lang.String.instancehelper_trim(cellRef);
			if (java.lang.String.instancehelper_isEmpty(trimmed))
			{
				return null;
			}
			// The first character must be code 36 or a letter, and some digit must follow, so text
			// such as "Yes" or "$A" returns null.
			int firstChar = java.lang.String.instancehelper_charAt(trimmed, 0);
			if (firstChar != 36 && !java.lang.Character.isLetter((char)firstChar))
			{
				return null;
			}
			bool hasDigit = false;
			char[] chars = java.lang.String.instancehelper_toCharArray(trimmed);
			int charCount = chars.Length;
			int j = 0;
			while (j < charCount)
			{
				int ch = chars[j];
				if (java.lang.Character.isDigit((char)ch))
				{
					hasDigit = true;
					break;
				}
				j++;
			}
			if (!hasDigit)
			{
				return null;
			}
			try
			{
				string sheetPrefix = null;
				string refPart = trimmed;
				// Everything up to the first '!' is kept as a prefix, '!' included, and put back
				// in front of the result.
				int bangPos = java.lang.String.instancehelper_indexOf(trimmed, '!');
				if (bangPos != -1)
				{
					sheetPrefix = java.lang.String.instancehelper_substring(trimmed, 0, bangPos + 1);
					refPart = java.lang.String.instancehelper_substring(trimmed, bangPos + 1);
				}
				ExcelReference.Cell[] refCells = ExcelReference.parseFormula(refPart);
				ExcelReference.Cell startCell = refCells[0];
				ExcelReference.Cell endCell = (refCells.Length > 1) ? refCells[1] : refCells[0];
				if (startCell.isAllAbsolute() && endCell.isAllAbsolute())
				{
					return null;
				}
				string sheetName = (sheetPrefix == null) ? null : java.lang.String.instancehelper_substring(sheetPrefix, 0, java.lang.String.instancehelper_length(sheetPrefix) - 1);
				// Surrounding quotes are removed from the sheet name before it is looked up in
				// allTables.
				if (sheetName != null && java.lang.String.instancehelper_startsWith(sheetName, "'") && java.lang.String.instancehelper_endsWith(sheetName, "'"))
				{
					sheetName = java.lang.String.instancehelper_substring(sheetName, 1, java.lang.String.instancehelper_length(sheetName) - 1);
				}
				net.obteren.document.element.excel.ElementWorksheet savedSheet = null;
				net.obteren.document.element.table.ElementTable savedTable = null;
				// A reference to another known sheet is mapped through that sheet's table; sheet
				// and table are swapped here and restored in the finally block, even when
				// updateRef throws.
				if (sheetName != null && !java.lang.String.instancehelper_equals(sheetName, sheet.getName()) && allTables.containsKey(sheetName))
				{
					savedSheet = sheet;
					savedTable = table;
					sheet = (net.obteren.document.element.excel.ElementWorksheet)allSheets.get(sheetName);
					table = (net.obteren.document.element.table.ElementTable)allTables.get(sheetName);
				}
				try
				{
					// Zero distances and a maxRow of -1 are passed, so unmatched ends stay in
					// place and the foreach row formula in updateRef is not applied.
					string updatedRef = updateRef(0, 0, 0, 0, refPart, -1, java.lang.String.instancehelper_contains(refPart, ":"), false).toString();
					if (!java.lang.String.instancehelper_isEmpty(updatedRef) && !java.lang.String.instancehelper_equals(updatedRef, refPart))
					{
						// A moved reference is also shortened by its trailing empty rows.
						updatedRef = trimTrailingEmptyRows(updatedRef);
						return (sheetPrefix == null) ? updatedRef : (sheetPrefix + updatedRef);
					}
				}
				finally
				{
					if (savedSheet != null)
					{
						sheet = savedSheet;
						table = savedTable;
					}
				}
			}
			catch (System.Exception ex)
			{
				// Java exceptions from parsing or mapping make this part return null; others are
				// rethrown.
				if (global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			return null;
		}

		/// <summary>
		/// Moves the text of each formula1 or formula2 child that holds text.
		/// </summary>
		private void updateFormulaChildren(net.obteren.env.xml.TinyElement element)
		{
			net.obteren.env.xml.TinyList tinyList = element.children();
			java.util.Iterator iterator = tinyList.iterator();
			while (iterator.hasNext())
			{
				net.obteren.env.xml.TinyElement tinyElement = (net.obteren.env.xml.TinyElement)iterator.next();
				string localName = tinyElement.getLocalName();
				if (java.lang.String.instancehelper_equals("formula1", localName) || java.lang.String.instancehelper_equals("formula2", localName))
				{
					string text = tinyElement.getText();
					if (text != null && !java.lang.String.instancehelper_isEmpty(text))
					{
						string updatedRef = updateDataValidationCellRef(text);
						if (updatedRef != null)
						{
							tinyElement.setText(updatedRef);
						}
					}
				}
			}
		}

		/// <summary>
		/// Collects matching elements in document order.
		/// </summary>
		private java.util.List findDescendantsByName(net.obteren.env.xml.TinyElement root, string name)
		{
			java.util.ArrayList arrayList = new java.util.ArrayList();
			findDescendantsByNameRecursive(root, name, arrayList);
			return arrayList;
		}

		/// <summary>
		/// Only the first child with the given local name is updated.
		/// </summary>
		private void updateElementTextByName(net.obteren.env.xml.TinyElement parent, string name)
		{
			net.obteren.env.xml.TinyList tinyList = parent.children();
			java.util.Iterator iterator = tinyList.iterator();
			while (iterator.hasNext())
			{
				net.obteren.env.xml.TinyElement tinyElement = (net.obteren.env.xml.TinyElement)iterator.next();
				if (java.lang.String.instancehelper_equals(name, tinyElement.getLocalName()))
				{
					updateElementText(tinyElement);
					break;
				}
			}
		}

		/// <summary>
		/// Empty text is left as it is; otherwise the moved reference replaces it when one is
		/// returned.
		/// </summary>
		private void updateElementText(net.obteren.env.xml.TinyElement element)
		{
			string text = element.getText();
			if (text == null || java.lang.String.instancehelper_isEmpty(text))
			{
				return;
			}
			string updatedRef = updateDataValidationCellRef(text);
			if (updatedRef != null)
			{
				element.setText(updatedRef);
			}
		}

		/// <summary>
		/// A matching element is added and its children are not searched, so nested matches under
		/// it are not collected.
		/// </summary>
		private void findDescendantsByNameRecursive(net.obteren.env.xml.TinyElement parent, string name, java.util.List results)
		{
			net.obteren.env.xml.TinyList tinyList = parent.children();
			java.util.Iterator iterator = tinyList.iterator();
			while (iterator.hasNext())
			{
				net.obteren.env.xml.TinyElement tinyElement = (net.obteren.env.xml.TinyElement)iterator.next();
				if (java.lang.String.instancehelper_equals(name, tinyElement.getLocalName()))
				{
					results.add(tinyElement);
				}
				else
				{
					findDescendantsByNameRecursive(tinyElement, name, results);
				}
			}
		}

		/// <summary>
		/// Pulls the end row of a range up past rows whose cell at the end column is empty or of
		/// type 5, never above the start row; with 4 such rows the range ends 4 rows earlier.
		/// </summary>
		private string trimTrailingEmptyRows(string refStr)
		{
			if (!java.lang.String.instancehelper_contains(refStr, ":"))
			{
				return refStr;
			}
			try
			{
				ExcelReference.Cell[] array = ExcelReference.parseFormula(refStr);
				ExcelReference.Cell startCell = array[0];
				ExcelReference.Cell endCell = array[1];
				int endCol = endCell.getX().getDimen();
				int endRow = endCell.getY().getDimen();
				int startRow = startCell.getY().getDimen();
				// Only rows inside the table are inspected; an end row past the table's last row
				// stops the search at once.
				while (endRow > startRow && endRow < table.getNumRows())
				{
					net.obteren.document.element.table.ElementRow row = table.getRow(endRow);
					if (endCol < row.getNumCells())
					{
						net.obteren.document.element.table.ElementCell elementCell = row.getCell(endCol);
						if (!elementCell.isEmpty(true) && elementCell.getCellType() != 5)
						{
							break;
						}
					}
					endRow--;
				}
				// Text is rebuilt only when the end moved; a range shrunk to a single cell is
				// written as that cell.
				if (endRow != endCell.getY().getDimen())
				{
					endCell.getY().setDimen(endRow);
					if (startCell.equals(endCell))
					{
						return startCell.toExcelString();
					}
					return ExcelReference.Range.convert(startCell, endCell);
				}
			}
			catch (System.Exception ex)
			{
				if (global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			return refStr;
		}

		/// <summary>
		/// Groups comma-separated references into rows by the digits in each: "A3,B3,A4,B4" gives
		/// [[A3,B3],[A4,B4]]. A new group starts whenever the number differs from the previous
		/// entry's.
		/// </summary>
		private java.util.List createPassCountGrid(string str)
		{
			string[] array = java.lang.String.instancehelper_split(str, ",");
			java.util.ArrayList grid = new java.util.ArrayList();
			java.util.ArrayList rowRefs = new java.util.ArrayList();
			int prevRow = 0;
			for (int i = 0; i < array.Length; i++)
			{
				string cellRef = array[i];
				// Every character other than a digit or '.' is removed before parsing.
				string rowDigits = java.lang.String.instancehelper_replaceAll(cellRef, "[^0-9.]", "");
				int rowNum = java.lang.Integer.parseInt(rowDigits);
				if (i > 0 && prevRow != rowNum)
				{
					grid.add(rowRefs);
					rowRefs = new java.util.ArrayList();
				}
				prevRow = rowNum;
				rowRefs.add(cellRef);
			}
			grid.add(rowRefs);
			return grid;
		}

		/// <summary>
		/// Callback for SimpleEvaluator: returns one value for a single-cell name, or a flat list
		/// of values for a range, and null when the name doesn't parse.
		/// </summary>
		public virtual object[] getValue(string name)
		{
			// Lowercased before parsing, so cell names are matched regardless of case.
			name = java.lang.String.instancehelper_toLowerCase(name);
			if (java.lang.String.instancehelper_indexOf(name, ':') == -1)
			{
				ExcelReference.Cell cell = ExcelReference.Cell.parse(name);
				if (cell == null)
				{
					return null;
				}
				// A row or column outside the table gives "#NAME?" rather than an exception.
				if (cell.getY().getDimen() < 0 || table.getNumRows() <= cell.getY().getDimen())
				{
					return new object[]
					{
						"#NAME?"
					};
				}
				net.obteren.document.element.table.ElementRow row = table.getRow(cell.getY().getDimen());
				if (cell.getX().getDimen() < 0 || row.getTrueNumCells() <= cell.getX().getDimen())
				{
					return new object[]
					{
						"#NAME?"
					};
				}
				net.obteren.document.element.table.ElementCell trueCell = row.getTrueCell(cell.getX().getDimen());
				// A type-0 cell yields its text, any other non-formula cell its stored value.
				if (trueCell.getCellType() != 2)
				{
					if (trueCell.getCellType() == 0)
					{
						return new object[]
						{
							trueCell.getText()
						};
					}
					return new object[]
					{
						trueCell.getValue()
					};
				}
				else
				{
					// A formula cell is evaluated on demand; any value starting with "#N/A" is
					// returned as exactly "#N/A".
					evalCell(trueCell);
					if (java.lang.String.instancehelper_startsWith(trueCell.getValueAsString(), "#N/A"))
					{
						return new object[]
						{
							"#N/A"
						};
					}
					return new object[]
					{
						trueCell.getValue()
					};
				}
			}
			else
			{
				ExcelReference.Cell[] array = ExcelReference.parseFormula(name);
				if (array == null)
				{
					return null;
				}
				// The corners are put in order first, so "B5:A2" is read as A2:B5.
				int maxDimen = java.lang.Math.max(array[0].getX().getDimen(), array[1].getX().getDimen());
				array[0].getX().setDimen(java.lang.Math.min(array[0].getX().getDimen(), array[1].getX().getDimen()));
				array[1].getX().setDimen(maxDimen);
				maxDimen = java.lang.Math.max(array[0].getY().getDimen(), array[1].getY().getDimen());
				array[0].getY().setDimen(java.lang.Math.min(array[0].getY().getDimen(), array[1].getY().getDimen()));
				array[1].getY().setDimen(maxDimen);
				// An end row past the table gives "#NUM!".
				if (array[1].getY().getDimen() >= table.getNumRows())
				{
					return new object[]
					{
						"#NUM!"
					};
				}
				java.util.ArrayList arrayList = new java.util.ArrayList();
				for (int i = array[0].getY().getDimen(); i <= array[1].getY().getDimen(); i++)
				{
					net.obteren.document.element.table.ElementRow row = table.getRow(i);
					// When the cell index found for the start column begins at an earlier column,
					// as in a merged cell, that cell is skipped.
					int firstIndex = row.getIndex(array[0].getX().getDimen());
					if (row.getColumn(firstIndex) != array[0].getX().getDimen())
					{
						firstIndex++;
					}
					for (int j = firstIndex; j <= row.getIndex(array[1].getX().getDimen()); j++)
					{
						// Positions past the row's last cell add null, so a short row still
						// contributes one entry per column index.
						if (j >= row.getNumCells())
						{
							arrayList.add(null);
						}
						else
						{
							net.obteren.document.element.table.ElementCell elementCell = row.getCell(j);
							if (elementCell.getCellType() == 2 && elementCell.getValue() == null)
							{
								evalCell(elementCell);
							}
							// Cells are read row by row, left to right, into one flat array; a
							// missing value is added as null.
							if (elementCell.getValue() == null)
							{
								arrayList.add(null);
							}
							else
							{
								arrayList.add(elementCell.getValue());
							}
						}
					}
				}
				return arrayList.toArray();
			}
		}

		[System.Serializable]
		internal partial class FormulaComponentsCache : java.util.LinkedHashMap
		{
			internal FormulaEvaluator evaluator;

			internal FormulaComponentsCache(FormulaEvaluator evaluator, int initialCapacity, float loadFactor, bool accessOrder) : base(initialCapacity, loadFactor, accessOrder)
			{
				this.evaluator = evaluator;
			}

			/// <summary>
			/// LinkedHashMap calls this after each put; returning true once the size exceeds 100
			/// removes the least recently accessed formula, because the map is access-ordered.
			/// </summary>
			public override bool removeEldestEntry(java.util.Map.Entry eldest)
			{
				return base.size() > 100;
			}

			protected FormulaComponentsCache(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
			{
			}
		}

		/// <summary>
		/// Pass counter shared by all copies of one parsed formula; updateFormula reads and updates
		/// it on every call.
		/// </summary>
		internal class ComponentCounter : java.lang.Object
		{
			public int xPassCt;

			public int yPassCt;

			public int prevXDiff;

			public int prevYDiff;

			internal FormulaEvaluator evaluator;

			public ComponentCounter(FormulaEvaluator fe, int xDiff, int yDiff)
			{
				this.evaluator = fe;
				this.xPassCt = 0;
				this.yPassCt = 0;
				this.prevXDiff = xDiff;
				this.prevYDiff = yDiff;
			}
		}

		internal class FormulaComponents : java.lang.Object
		{
			internal FormulaEvaluator.FormulaItem[] items;

			internal FormulaEvaluator.ReferenceTokenizer refTok;

			/// <summary>
			/// Both parts are copied, so later changes to the items of the call that built them
			/// never reach the cache.
			/// </summary>
			internal FormulaComponents(FormulaEvaluator.FormulaItem[] precalcItems, FormulaEvaluator.ReferenceTokenizer tokenizer)
			{
				this.items = FormulaEvaluator.FormulaItem.factory(precalcItems);
				this.refTok = new FormulaEvaluator.ReferenceTokenizer(tokenizer);
			}
		}

		/// <summary>
		/// One piece of a formula: literal text or a reference, with a type derived from its '$'
		/// marks and ':'; setAdjusted replaces a reference's text and marks it set.
		/// </summary>
		public class FormulaItem : java.lang.Object
		{
			public const int TYPE_TEXT = 1;

			public const int TYPE_SINGLE_STATIC = 2;

			public const int TYPE_SINGLE_DYNAMIC_ROW = 3;

			public const int TYPE_SINGLE_DYNAMIC_COL = 4;

			public const int TYPE_SINGLE_DYNAMIC = 5;

			public const int TYPE_RANGE = 6;

			private int type;

			private bool @set;

			private string value;

			/// <summary>
			/// Splits a formula into alternating text and reference items. "SUM(A1:B2)" gives the
			/// text "SUM(", the range "A1:B2" and the text ")": "SUM" is passed over because '('
			/// follows it, and the ':' after A1 joins B2 into one range.
			/// </summary>
			public static FormulaEvaluator.FormulaItem[] getAllElements(string formula, bool isSharedFormula)
			{
				java.util.ArrayList arrayList = new java.util.ArrayList();
				int pos = 0;
				for (;;)
				{
					FormulaEvaluator.FormulaItem.PosPair reference = FormulaEvaluator.FormulaItem.getReference(formula, pos, isSharedFormula);
					if (reference == null)
					{
						if (pos < java.lang.String.instancehelper_length(formula))
						{
							arrayList.add(new FormulaEvaluator.FormulaItem(FormulaEvaluator.FormulaItem.TYPE_TEXT, java.lang.String.instancehelper_substring(formula, pos)));
						}
						break;
					}
					int end = reference.end;
					while (end < java.lang.String.instancehelper_length(formula) && java.lang.Character.isWhitespace(java.lang.String.instancehelper_charAt(formula, end)))
					{
						end++;
					}
					// Whitespace around ':' is skipped, and the second reference is joined only
					// when it starts exactly where that whitespace ends.
					if (end < java.lang.String.instancehelper_length(formula) && java.lang.String.instancehelper_charAt(formula, end) == ':')
					{
						end++;
						net.obteren.env.TRAP.trap(end < java.lang.String.instancehelper_length(formula) && java.lang.Character.isWhitespace(java.lang.String.instancehelper_charAt(formula, end)));
						while (end < java.lang.String.instancehelper_length(formula) && java.lang.Character.isWhitespace(java.lang.String.instancehelper_charAt(formula, end)))
						{
							end++;
						}
						FormulaEvaluator.FormulaItem.PosPair endReference = FormulaEvaluator.FormulaItem.getReference(formula, end, isSharedFormula);
						if (endReference != null && endReference.start == end)
						{
							reference.end = endReference.end;
						}
						else
						{
							net.obteren.env.TRAP.trap();
						}
					}
					if (pos < reference.start)
					{
						arrayList.add(new FormulaEvaluator.FormulaItem(FormulaEvaluator.FormulaItem.TYPE_TEXT, java.lang.String.instancehelper_substring(formula, pos, reference.start)));
					}
					// The reference is uppercased and trimmed, so items from differently cased
					// formulas compare equal.
					string text = java.lang.String.instancehelper_trim(java.lang.String.instancehelper_toUpperCase(java.lang.String.instancehelper_substring(formula, reference.start, reference.end)));
					string[] array = java.lang.String.instancehelper_split(text, "\\$");
					int type;
					// No '$' gives TYPE_SINGLE_DYNAMIC, one '$' with text before it
					// TYPE_SINGLE_DYNAMIC_COL, one '$' at the front TYPE_SINGLE_DYNAMIC_ROW, and
					// more TYPE_SINGLE_STATIC.
					if (array.Length == 1)
					{
						type = FormulaEvaluator.FormulaItem.TYPE_SINGLE_DYNAMIC;
					}
					else if (array.Length == 2)
					{
						type = (!java.lang.String.instancehelper_isEmpty(array[0]) ? FormulaEvaluator.FormulaItem.TYPE_SINGLE_DYNAMIC_COL : FormulaEvaluator.FormulaItem.TYPE_SINGLE_DYNAMIC_ROW);
					}
					else
					{
						type = FormulaEvaluator.FormulaItem.TYPE_SINGLE_STATIC;
					}
					// Any reference containing ':' is TYPE_RANGE whatever its '$' marks.
					arrayList.add(new FormulaEvaluator.FormulaItem((java.lang.String.instancehelper_indexOf(text, ':') == -1) ? type : FormulaEvaluator.FormulaItem.TYPE_RANGE, text));
					pos = reference.end;
				}
				return (FormulaEvaluator.FormulaItem[])arrayList.toArray(new FormulaEvaluator.FormulaItem[arrayList.size()]);
			}

			public virtual int getType()
			{
				return this.type;
			}

			public virtual string getValue()
			{
				return this.value;
			}

			public virtual bool isSet()
			{
				return this.@set;
			}

			public virtual void setAdjusted(string adjustedValue)
			{
				this.@set = true;
				this.value = adjustedValue;
			}

			/// <summary>
			/// Copies each item, so marking the copies never changes the originals.
			/// </summary>
			internal static FormulaEvaluator.FormulaItem[] factory(FormulaEvaluator.FormulaItem[] copy)
			{
				FormulaEvaluator.FormulaItem[] array = new FormulaEvaluator.FormulaItem[copy.Length];
				for (int i = 0; i < copy.Length; i++)
				{
					array[i] = new FormulaEvaluator.FormulaItem(copy[i]);
				}
				return array;
			}

			private FormulaItem(FormulaEvaluator.FormulaItem copy)
			{
				this.type = copy.type;
				this.@set = copy.@set;
				this.value = copy.value;
			}

			/// <summary>
			/// Finds the next reference at or after pos and returns its start and end, or null when
			/// none is left. A candidate is a run of letters, '_' and '$', followed by digits and
			/// then by neither a letter nor '_'.
			/// </summary>
			private static FormulaEvaluator.FormulaItem.PosPair getReference(string formula, int pos, bool isSharedFormula)
			{
				bool afterSheetName = false;
				bool inQuote = false;
				int start;
				for (;;)
				{
					// Non-letters are skipped, and each '"' toggles the quote state; '$' is
					// skipped too unless isSharedFormula is true, and every call in this class
					// passes false.
					if (pos < java.lang.String.instancehelper_length(formula) && !java.lang.Character.isLetter(java.lang.String.instancehelper_charAt(formula, pos)) && (java.lang.String.instancehelper_charAt(formula, pos) != '$' || !isSharedFormula))
					{
						if (java.lang.String.instancehelper_charAt(formula, pos) == '"')
						{
							inQuote = !inQuote;
						}
						pos++;
						continue;
					}
					// Inside a quoted string the scan jumps to the closing quote, so text within
					// quotes is not read as a reference.
					if (inQuote)
					{
						while (pos < java.lang.String.instancehelper_length(formula) && java.lang.String.instancehelper_charAt(formula, pos) != '"')
						{
							pos++;
						}
					}
					start = pos;
					// A '$' before a digit also takes in the letters just before it, so the
					// reference starts at its column letters.
					if (pos < java.lang.String.instancehelper_length(formula) - 1 && java.lang.String.instancehelper_charAt(formula, pos) == '$' && (java.lang.Character.isLetter(java.lang.String.instancehelper_charAt(formula, pos + 1)) || java.lang.Character.isDigit(java.lang.String.instancehelper_charAt(formula, pos + 1))))
					{
						if (java.lang.Character.isDigit(java.lang.String.instancehelper_charAt(formula, pos + 1)))
						{
							int back = pos - 1;
							while (java.lang.Character.isLetter(java.lang.String.instancehelper_charAt(formula, back)))
							{
								back--;
							}
							start = back + 1;
						}
						pos++;
					}
					int letterStart = pos;
					while (pos < java.lang.String.instancehelper_length(formula) && (java.lang.Character.isLetter(java.lang.String.instancehelper_charAt(formula, pos)) || java.lang.String.instancehelper_charAt(formula, pos) == '_' || java.lang.String.instancehelper_charAt(formula, pos) == '$'))
					{
						pos++;
					}
					// Letters running to the end of the formula end the search with null.
					if (pos == java.lang.String.instancehelper_length(formula))
					{
						return null;
					}
					string text = java.lang.String.instancehelper_substring(formula, letterStart, pos);
					ExcelReference.Cell cell = ExcelReference.Cell.parse(text);
					// Letter runs that parse as a column beyond 16384, or that are longer than
					// three characters, are passed over and the scan resumes after them.
					if (cell != null && cell.getX().getDimen() > 16384)
					{
						net.obteren.env.TRAP.trap(start != letterStart);
						continue;
					}
					if (java.lang.String.instancehelper_length(text) > 3 && !java.lang.String.instancehelper_contains(text, "!"))
					{
						continue;
					}
					// Once a reference directly after '!' has been seen, every later candidate
					// directly after ':' is passed over.
					if (start > 0 && java.lang.String.instancehelper_charAt(formula, start - 1) == '!')
					{
						afterSheetName = true;
					}
					if (afterSheetName && start > 0 && java.lang.String.instancehelper_charAt(formula, start - 1) == ':')
					{
						continue;
					}
					if (java.lang.Character.isDigit(java.lang.String.instancehelper_charAt(formula, pos)))
					{
						while (pos < java.lang.String.instancehelper_length(formula) && java.lang.Character.isDigit(java.lang.String.instancehelper_charAt(formula, pos)))
						{
							pos++;
						}
						// Digits followed by a letter or '_' form part of a longer name, so
						// scanning continues after them.
						if (pos >= java.lang.String.instancehelper_length(formula) || (!java.lang.Character.isLetter(java.lang.String.instancehelper_charAt(formula, pos)) && java.lang.String.instancehelper_charAt(formula, pos) != '_'))
						{
							break;
						}
					}
				}
				return new FormulaEvaluator.FormulaItem.PosPair(start, pos);
			}

			private FormulaItem(int fType, string fValue)
			{
				this.type = fType;
				this.value = fValue;
				this.@set = false;
			}

			/// <summary>
			/// Start index and end index of a reference; the end is exclusive, as used with
			/// substring.
			/// </summary>
			internal class PosPair : java.lang.Object
			{
				public int start;

				public int end;

				internal PosPair(int s, int e)
				{
					this.end = e;
					this.start = s;
				}
			}
		}

		/// <summary>
		/// Iterates over the distinct reference texts of a formula in sorted order; updateFormula
		/// adjusts each text once and puts the result into every item that matches it.
		/// </summary>
		internal class ReferenceTokenizer : java.lang.Object
		{
			private string[] elements;
			private int elemOn;

			public ReferenceTokenizer(string formula)
			{
				getAllElements(formula);
				this.elemOn = 0;
			}

			public virtual bool hasMoreElements()
			{
				return this.elemOn < this.elements.Length;
			}

			public virtual string nextElement()
			{
				return this.elements[this.elemOn++];
			}

			/// <summary>
			/// Shares the copied tokenizer's array, which is never changed after it is built, and
			/// starts again at its first element.
			/// </summary>
			internal ReferenceTokenizer(FormulaEvaluator.ReferenceTokenizer copy)
			{
				this.elements = copy.elements;
				this.elemOn = 0;
			}

			/// <summary>
			/// Keeps each non-text item's value once, then sorts the values, so the order of
			/// adjustment does not depend on the order in the formula.
			/// </summary>
			private void getAllElements(string formula)
			{
				FormulaEvaluator.FormulaItem[] allElements = FormulaEvaluator.FormulaItem.getAllElements(formula, false);
				java.util.ArrayList arrayList = new java.util.ArrayList();
				for (int i = 0; i < allElements.Length; i++)
				{
					if (allElements[i].getType() != FormulaEvaluator.FormulaItem.TYPE_TEXT && !arrayList.contains(allElements[i].getValue()))
					{
						arrayList.add(allElements[i].getValue());
					}
				}
				elements = (string[])arrayList.toArray(new string[arrayList.size()]);
				Arrays.sort(elements);
			}
		}
	}
}
