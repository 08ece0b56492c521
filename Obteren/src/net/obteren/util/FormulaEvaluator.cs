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
		private net.obteren.document.DocHeader docHdr;
		private net.obteren.document.element.excel.ElementWorksheet sheet;
		private net.obteren.document.element.table.ElementTable table;
		private java.util.Map allSheets = java.util.Collections.emptyMap();
		private java.util.Map allTables = java.util.Collections.emptyMap();
		private java.util.Map mapFormulaComponents;
		private java.util.Map componentsUsedCounter = new java.util.HashMap();
		private java.util.Map passCountMap = new java.util.HashMap();

		public FormulaEvaluator(net.obteren.document.DocHeader docHdr, net.obteren.document.element.excel.ElementWorksheet sheet, net.obteren.document.element.table.ElementTable table)
		{
			this.mapFormulaComponents = new FormulaEvaluator.FormulaComponentsCache(this, 101, 0.75f, true);
			this.docHdr = docHdr;
			this.sheet = sheet;
			this.table = table;
		}

		public virtual void setAllSheetData(java.util.Map allSheets, java.util.Map allTables)
		{
			this.allSheets = allSheets;
			this.allTables = allTables;
		}

		public virtual void update(java.util.Locale locale, bool xlsxReport)
		{
			int num = xlsxReport ? 1 : 0;
			for (int i = 0; i < table.getNumRows(); i++)
			{
				net.obteren.document.element.table.ElementRow row = table.getRow(i);
				for (int j = 0; j < row.getNumCells(); j++)
				{
					row.getCell(j).untouch();
				}
			}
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
								if (elementCell.getCellType() == 0 && elementCell.isEmpty(true))
								{
									elementCell.setCellType((elementCell.getFormula() == null) ? (byte)5 : (byte)2);
								}
								else if (elementCell.isJustText() && elementCell.getValue() == null)
								{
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
							int xDiff = row.getColumn(j) - elementCell.getSourceCell().getX();
							int yDiff = i - elementCell.getSourceCell().getY();
							FormulaEvaluator.FormulaItem[] array = updateFormula(i, j, formula, xDiff, yDiff, elementCell.getSourceCell().getY());
							java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
							FormulaEvaluator.FormulaItem[] array2 = array;
							for (int k = 0; k < array2.Length; k++)
							{
								FormulaEvaluator.FormulaItem formulaItem = array2[k];
								stringBuilder.append(formulaItem.getValue());
							}
							elementCell.setFormula(stringBuilder.toString());
							if (elementCell.getRange() != null)
							{
								java.lang.StringBuilder rangeBuilder = updateRef(i, j, xDiff, yDiff, elementCell.getRange().toExcelString(), elementCell.getSourceCell().getY(), java.lang.String.instancehelper_contains(formula, ":"), false);
								elementCell.setRange(new ExcelReference.Range(rangeBuilder.toString()));
							}
						}
					}
				}
			}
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
				java.util.Iterator iterator2 = chartFormulaUpdater.getFormulas().iterator();
				while (iterator2.hasNext())
				{
					net.obteren.env.xml.TinyElement tinyElement = (net.obteren.env.xml.TinyElement)iterator2.next();
					string text = tinyElement.getText();
					int num2 = java.lang.String.instancehelper_contains(text, "$") ? 1 : 0;
					if (num2 != 0)
					{
						text = ExcelReference.makeRelative(text);
					}
					ExcelReference.Range pointsFromReferenceAbsolute = FormulaEvaluator.getPointsFromReferenceAbsolute(text);
					ExcelReference.Cell start = pointsFromReferenceAbsolute.getStart();
					ExcelReference.Cell end = pointsFromReferenceAbsolute.getEnd();
					if (java.lang.String.instancehelper_equals(sheet.getName(), start.getSheetName()))
					{
						if (!start.isAllAbsolute() || !end.isAllAbsolute())
						{
							string str = start.equals(end) ? start.toExcelString() : ExcelReference.Range.convert(start, end);
							net.obteren.document.element.table.ElementRow row = table.getRow(start.getY().getDimen());
							net.obteren.document.element.table.ElementCell elementCell = row.getCell(start.getX().getDimen());
							int num3 = row.getColumn(start.getX().getDimen()) - elementCell.getSourceCell().getX();
							int num4 = start.getY().getDimen() - elementCell.getSourceCell().getY();
							if (num3 != 0 || num4 != 0)
							{
								string text2 = updateRef(elementChartNative.getTopLeft().getY(), elementChartNative.getTopLeft().getX(), num3, num4, str, elementCell.getSourceCell().getY(), elementCell.hasFormula() && java.lang.String.instancehelper_contains(elementCell.getFormula(), ":"), false).toString();
								if (num2 != 0)
								{
									text2 = ExcelReference.makeAbsolute(text2);
								}
								ExcelReference.Cell cell;
								ExcelReference.Cell cell2;
								if (java.lang.String.instancehelper_indexOf(text2, ':') == -1)
								{
									cell = (cell2 = new ExcelReference.Cell(text2));
								}
								else
								{
									ExcelReference.Range range = new ExcelReference.Range(text2);
									cell = range.getStart();
									cell2 = range.getEnd();
								}
								string str2 = ExcelReference.makeFormula(cell, cell2);
								tinyElement.setText(str2);
							}
						}
					}
				}
				elementChartNative.updateChartXml(chartFormulaUpdater.getChartXml());
			}
			updateDataValidationRefs();
			for (int i = 0; i < table.getNumRows(); i++)
			{
				net.obteren.document.element.table.ElementRow row = table.getRow(i);
				for (int j = 0; j < row.getNumCells(); j++)
				{
					net.obteren.document.element.table.ElementCell elementCell = row.getCell(j);
					if (!elementCell.isChildVertMerged())
					{
						if (elementCell.getCellType() == 2 && elementCell.getValue() == null)
						{
							evalCell(elementCell);
						}
						string text3 = docHdr.getWorkbook().findNumberFormat(elementCell.getProps().getCalculatedNumFormat());
						if (((elementCell.getCellType() == 2 || elementCell.getCellType() == 1 || elementCell.getCellType() == 6) && elementCell.getValue() != null) || text3 == null || java.lang.String.instancehelper_indexOf(text3, '@') == -1)
						{
							if (num == 0 && elementCell.getValue() != null && java.lang.String.instancehelper_length(elementCell.getValueAsString()) > 0)
							{
								if (elementCell.getBody().size() == 1 && elementCell.isEmpty(true) && elementCell.getBodyLast() is net.obteren.document.element.ElementPara)
								{
									string text4 = elementCell.getValueAsString();
									net.obteren.document.element.ElementPara elementPara = (net.obteren.document.element.ElementPara)elementCell.getBodyLast();
									if (text3 != null && java.lang.String.instancehelper_length(text3) > 0)
									{
										object value = elementCell.getValue();
										DataFormatter.Display display = DataFormatter.format(text3, value, locale);
										text4 = display.getText();
										if (display.getColor() != null && elementCell.getBody().size() > 0)
										{
											net.obteren.document.element.Element element2 = elementPara.getElementBody().getFirst();
											if (element2 is net.obteren.document.element.ElementChar)
											{
												net.obteren.document.element.ElementChar elementChar = (net.obteren.document.element.ElementChar)element2;
												if (elementChar.getForeColor().getRgbColor(docHdr.getTheme(), null).getColor() != display.getColor().getColor())
												{
													net.obteren.document.ColorProperty.__clinit();
													elementChar.setForeColor(new net.obteren.document.ColorProperty(display.getColor()));
												}
											}
										}
									}
									int num5 = java.lang.String.instancehelper_lastIndexOf(text4, '\t');
									if (num5 == -1)
									{
										elementPara.getElementBody().add(new net.obteren.document.element.ElementText(text4));
									}
									else
									{
										int value = (num5 > 0) ? java.lang.String.instancehelper_charAt(text4, num5 - 1) : 0;
										int num6 = value;
										if (num6 == 0)
										{
											net.obteren.env.TRAP.trap();
											elementPara.getElementBody().add(new net.obteren.document.element.ElementText(text4));
										}
										else
										{
											net.obteren.document.TabAttributes atts = new net.obteren.document.TabAttributes(0, 'r', (char)num6);
											net.obteren.document.element.ElementTab elementTab = new net.obteren.document.element.ElementTab(atts);
											elementTab.setAbsolute(true);
											string text5 = java.lang.String.instancehelper_substring(text4, 0, num5 - 1);
											string text6 = java.lang.String.instancehelper_substring(text4, num5 + 1);
											elementPara.getElementBody().add(new net.obteren.document.element.ElementText(text5));
											elementPara.getElementBody().add(elementTab);
											elementPara.getElementBody().add(new net.obteren.document.element.ElementText(text6));
										}
									}
								}
								if (elementCell.getProps().getCalculatedAlignment().getValue() == '*' && elementCell.getBody().size() > 0 && elementCell.getBody().getFirst() is net.obteren.document.element.ElementPara)
								{
									net.obteren.document.element.ElementPara elementPara2 = (net.obteren.document.element.ElementPara)elementCell.getBody().getFirst();
									if (elementCell.getValue() is java.lang.Number || elementCell.getValue() is java.util.Date)
									{
										if (elementPara2.getProps().getCalculatedAlignment().getValue() != 'r')
										{
											elementPara2.getProps().setAlignment(new net.obteren.document.HorzAlignProperty('r'));
										}
									}
									else if (elementPara2.getProps().getCalculatedAlignment().getValue() != 'l')
									{
										elementPara2.getProps().setAlignment(new net.obteren.document.HorzAlignProperty('l'));
									}
								}
							}
						}
					}
				}
			}
		}

		private FormulaEvaluator.FormulaItem[] updateFormula(int row, int cell, string formula, int xDiff, int yDiff, int maxRow)
		{
			FormulaEvaluator.FormulaComponents formulaComponents = (FormulaEvaluator.FormulaComponents)mapFormulaComponents.get(formula);
			FormulaEvaluator.FormulaItem[] array;
			FormulaEvaluator.ReferenceTokenizer refTok;
			if (formulaComponents != null)
			{
				array = FormulaEvaluator.FormulaItem.factory(formulaComponents.items);
				refTok = new FormulaEvaluator.ReferenceTokenizer(formulaComponents.refTok);
			}
			else
			{
				array = FormulaEvaluator.FormulaItem.getAllElements(formula, false);
				refTok = new FormulaEvaluator.ReferenceTokenizer(formula);
				formulaComponents = new FormulaEvaluator.FormulaComponents(array, refTok);
				mapFormulaComponents.put(formula, formulaComponents);
			}
			if (!componentsUsedCounter.containsKey(formulaComponents))
			{
				componentsUsedCounter.put(formulaComponents, new FormulaEvaluator.ComponentCounter(this, xDiff, yDiff));
			}
			FormulaEvaluator.ComponentCounter componentCounter = (FormulaEvaluator.ComponentCounter)componentsUsedCounter.get(formulaComponents);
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
				string[] array2 = java.lang.String.instancehelper_split(text, "\\$");
				int num = -1;
				if (array2.Length == 2)
				{
					num = (!java.lang.String.instancehelper_isEmpty(array2[0]) ? 4 : 3);
				}
				if (num == 3)
				{
					stringBuilder = updateRef(row, cell, 0, yDiff, text, maxRow, java.lang.String.instancehelper_contains(formula, ":"), true);
				}
				else if (num == 4)
				{
					stringBuilder = updateRef(row, cell, xDiff, 0, text, maxRow, java.lang.String.instancehelper_contains(formula, ":"), true);
				}
				if (stringBuilder == null)
				{
					stringBuilder = updateRef(row, cell, xDiff, yDiff, text, maxRow, java.lang.String.instancehelper_contains(formula, ":"), false);
				}
				string[] array3 = java.lang.String.instancehelper_split(text, ":");
				int num2 = (array3.Length == 2 && java.lang.String.instancehelper_equals(array3[0], array3[1])) ? 1 : 0;
				string text2 = stringBuilder.toString();
				if (num2 == 0 && java.lang.String.instancehelper_contains(text2, ","))
				{
					java.util.List list;
					if (!passCountMap.containsKey(text2))
					{
						list = createPassCountGrid(text2);
					}
					else
					{
						list = (java.util.List)passCountMap.get(text2);
					}
					int index = (componentCounter.yPassCt < list.size()) ? componentCounter.yPassCt : (list.size() - 1);
					int index2 = (componentCounter.xPassCt < ((java.util.List)list.get(index)).size()) ? componentCounter.xPassCt : (((java.util.List)list.get(index)).size() - 1);
					text2 = (string)((java.util.List)list.get(index)).get(index2);
				}
				for (int i = 0; i < array.Length; i++)
				{
					if (!array[i].isSet() && array[i].getType() != 1 && java.lang.String.instancehelper_equals(array[i].getValue(), text))
					{
						array[i].setAdjusted(text2);
					}
				}
			}
			componentCounter.prevXDiff = xDiff;
			componentCounter.prevYDiff = yDiff;
			componentsUsedCounter.put(formulaComponents, componentCounter);
			return array;
		}

		private java.lang.StringBuilder updateRef(int row, int cell, int xDiff, int yDiff, string refStr, int maxRow, bool isRange, bool toSharedRow)
		{
			int num = toSharedRow ? 1 : 0;
			bool flag = isRange;
			bool flag2 = false;
			bool flag3 = table.getForeachTag() != null && table.getForeachTag().isFormulaExpansionRow();
			ExcelReference.Cell[] array;
			bool flag4;
			if (java.lang.String.instancehelper_indexOf(refStr, ':') == -1)
			{
				array = new ExcelReference.Cell[]
				{
					new ExcelReference.Cell(refStr),
					null
				};
				array[1] = new ExcelReference.Cell(array[0]);
				flag4 = flag3;
			}
			else
			{
				array = ExcelReference.parseFormula(refStr);
				flag4 = (flag3 && array[0].getY().getDimen() == array[1].getY().getDimen() && array[0].getX().getDimen() != array[1].getX().getDimen());
				flag2 = (array[0].getX().getDimen() == array[1].getX().getDimen() && array[0].getY().getDimen() != array[1].getY().getDimen());
			}
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			net.obteren.document.element.excel.ElementWorksheet.CellRange cellRange = sheet.getForEach(row, cell);
			int[] array2 = null;
			if (cellRange == null)
			{
				if (num == 0)
				{
					cellRange = new net.obteren.document.element.excel.ElementWorksheet.CellRange(0, 0);
					cellRange.setEnd(table.getNumRows() - 1, 2147483647);
				}
				else
				{
					array2 = table.getMinMaxSourceRows(array[0].getY().getDimen(), array[1].getY().getDimen());
					cellRange = new net.obteren.document.element.excel.ElementWorksheet.CellRange(array2[0], 0);
					cellRange.setEnd(array2[1], 2147483647);
				}
			}
			ExcelReference.Cell cell2 = null;
			ExcelReference.Cell cell3 = null;
			int num2 = 0;
			int end = java.lang.Math.min(cellRange.getEnd().getY(), table.getNumRows() - 1);
			if (flag2 && table.containedColumnExpansion())
			{
				end = 0;
			}
			for (int i = cellRange.getStart().getY(); i <= end; i++)
			{
				net.obteren.document.element.table.ElementRow row2 = table.getRow(i);
				int num3 = -1;
				int num4 = (i >= cellRange.getEnd().getY()) ? java.lang.Math.min(row2.getNumCells() - 1, cellRange.getEnd().getX()) : (row2.getNumCells() - 1);
				int num5 = -1;
				if (num4 >= 0)
				{
					num5 = row2.getColumn(num4);
				}
				int num6 = (i == cellRange.getStart().getY()) ? cellRange.getStart().getX() : 0;
				while (num6 <= num4)
				{
					net.obteren.document.element.table.ElementCell rowCell = row2.getCell(num6);
					net.obteren.document.PointInt sourceCell = rowCell.getSourceCell();
					if (sourceCell != null)
					{
						int num7 = (array[0].getX().getDimen() <= sourceCell.getX() && sourceCell.getX() <= array[1].getX().getDimen() && array[0].getY().getDimen() <= sourceCell.getY() && sourceCell.getY() <= array[1].getY().getDimen()) ? 1 : 0;
						if (num7 != 0 && num3 == -1)
						{
							num3 = row2.getColumn(num6);
						}
						else if (num7 == 0 && num3 != -1)
						{
							int num8 = row2.getColumn(num6 - 1);
							net.obteren.document.element.table.ElementCell prevCell = row2.getCell(num6 - 1);
							if (prevCell.getNumHorzMerge() != 1)
							{
								num8 += array[1].getX().getDimen() - prevCell.getSourceCell().getX();
							}
							if (cell2 == null)
							{
								cell2 = array[0].factory(num3, i);
								cell3 = array[1].factory(num8, i);
							}
							else if (num3 == cell2.getX().getDimen() && num8 == cell3.getX().getDimen() && !flag4)
							{
								cell3.getY().setDimen(i);
							}
							else if (flag4 && flag)
							{
								cell2.getY().setDimen(row);
								cell3.getY().setDimen(row);
							}
							else
							{
								if (stringBuilder.length() > 0)
								{
									stringBuilder.append(',');
								}
								if (cell2.equals(cell3))
								{
									stringBuilder.append(cell2.toExcelString());
								}
								else
								{
									stringBuilder.append(ExcelReference.Range.convert(cell2, cell3));
								}
								cell2 = array[0].factory(num3, i);
								cell3 = array[1].factory(num8, i);
							}
							num3 = -1;
							num2 = 0;
						}
					}
					num6++;
				}
				if (num3 == -1 && cell2 != null && cell3.getY().getDimen() != i)
				{
					if (stringBuilder.length() > 0)
					{
						stringBuilder.append(',');
					}
					if (cell2.equals(cell3))
					{
						stringBuilder.append(cell2.toExcelString());
					}
					else
					{
						stringBuilder.append(ExcelReference.Range.convert(cell2, cell3));
					}
					cell3 = null;
					cell2 = null;
				}
				else if (num3 != -1)
				{
					if (cell2 == null)
					{
						if (array[0].equals(array[1]) && !flag)
						{
							cell3 = array[0].factory(num5, i);
						}
						else
						{
							cell2 = array[0].factory(num3, i);
							cell3 = array[1].factory(num5, i);
						}
						num2 = 1;
					}
					else if (num3 == cell2.getX().getDimen() && (num2 != 0 || num5 == cell3.getX().getDimen()) && flag)
					{
						if (cell3.isXAbsolute())
						{
							cell3.getX().setDimen(array[1].getX().getDimen());
						}
						else
						{
							cell3.getX().setDimen((num2 == 0) ? cell3.getX().getDimen() : java.lang.Math.max(cell3.getX().getDimen(), row2.getColumn(row2.getNumCells() - 1)));
						}
						if (cell3.isYAbsolute())
						{
							cell3.getY().setDimen(maxRow - 1);
						}
						else
						{
							cell3.getY().setDimen(i);
						}
					}
					else
					{
						if (stringBuilder.length() > 0)
						{
							stringBuilder.append(',');
						}
						if (cell2.equals(cell3))
						{
							stringBuilder.append(cell2.toExcelString());
						}
						else
						{
							stringBuilder.append(ExcelReference.Range.convert(cell2, cell3));
						}
						cell2 = array[0].factory(num3, i);
						cell3 = array[1].factory(num5, i);
						num2 = 1;
					}
				}
			}
			if (cell2 != null)
			{
				if (stringBuilder.length() > 0)
				{
					stringBuilder.append(',');
				}
				if (cell2.equals(cell3))
				{
					stringBuilder.append(cell2.toExcelString());
				}
				else
				{
					stringBuilder.append(ExcelReference.Range.convert(cell2, cell3));
				}
			}
			if (stringBuilder.length() == 0)
			{
				bool flag5 = false;
				bool flag6 = false;
				if (array2 == null)
				{
					array2 = table.getMinMaxSourceRows(array[0].getY().getDimen(), array[1].getY().getDimen());
				}
				for (int j = array2[0]; j < array2[1]; j++)
				{
					net.obteren.document.element.table.ElementRow row2 = table.getRow(j);
					for (int k = 0; k < row2.getNumCells(); k++)
					{
						net.obteren.document.element.table.ElementCell rowCell = row2.getCell(k);
						net.obteren.document.PointInt sourceCell = rowCell.getSourceCell();
						if (sourceCell != null)
						{
							if (!flag5 && sourceCell.equals(array[0].getPoint()))
							{
								flag5 = true;
								int num9 = j;
								int dimen = row2.getColumn(k);
								if (maxRow != -1 && sheet.getForEach(j, k) != null)
								{
									num9 = j + yDiff - maxRow + 1;
								}
								array[0].setDimens(dimen, num9);
							}
							if (!flag6 && sourceCell.equals(array[1].getPoint()))
							{
								flag6 = true;
								int num9 = j;
								int dimen = row2.getColumn(k);
								if (maxRow != -1 && sheet.getForEach(j, k) != null)
								{
									num9 = j + yDiff - maxRow + 1;
								}
								array[1].setDimens(dimen, num9);
							}
							if (flag5 && flag6)
							{
								break;
							}
						}
					}
					if (flag5 && flag6)
					{
						break;
					}
				}
				if (!flag5)
				{
					array[0].getX().addDimension(xDiff);
					array[0].getY().addDimension(yDiff);
				}
				if (!flag6)
				{
					array[1].getX().addDimension(xDiff);
					array[1].getY().addDimension(yDiff);
				}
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

		public static ExcelReference.Range getPointsFromReferenceAbsolute(string rangeFormula)
		{
			ExcelReference.Cell[] array = ExcelReference.parseFormula(rangeFormula);
			if (array.Length >= 2)
			{
				return new ExcelReference.Range(array[0], array[1]);
			}
			return new ExcelReference.Range(array[0], array[0]);
		}

		private void updateDataValidationRefs()
		{
			updateStandardDataValidations();
			updateExtLstDataValidations();
		}

		private void evalCell(net.obteren.document.element.table.ElementCell cell)
		{
			if (cell.getCellType() != 2 || cell.getValue() != null)
			{
				return;
			}
			try
			{
				cell.setValue("#NAME?");
				string text = cell.getFormula();
				if (text != null && java.lang.String.instancehelper_startsWith(text, "="))
				{
					text = java.lang.String.instancehelper_substring(text, 1);
				}
				object obj = SimpleEvaluator.evaluate(text, this);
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
							if (obj == null)
							{
								trueCell.setValue("#N/A");
							}
							else
							{
								trueCell.setValue(obj);
							}
						}
					}
				}
				else if (obj == null)
				{
					cell.setValue("#N/A");
				}
				else
				{
					cell.setValue(obj);
				}
			}
			catch (System.Exception ex)
			{
				object obj2 = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.ArithmeticException>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.Unused);
				if (obj2 != null)
				{
					cell.setValue("#DIV/0!");
				}
				else
				{
					object obj3 = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.IllegalArgumentException>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.Unused);
					if (obj3 != null)
					{
						cell.setValue("#NAME?");
					}
					else
					{
						object obj4 = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.Unused);
						if (obj4 != null)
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
				net.obteren.env.xml.TinyElement tinyElement = (net.obteren.env.xml.TinyElement)iterator.next();
				java.util.Iterator iterator2 = tinyElement.children().iterator();
				while (iterator2.hasNext())
				{
					net.obteren.env.xml.TinyElement tinyElement2 = (net.obteren.env.xml.TinyElement)iterator2.next();
					string localName = tinyElement2.getLocalName();
					if (java.lang.String.instancehelper_equals("formula1", localName) || java.lang.String.instancehelper_equals("formula2", localName))
					{
						updateElementTextByName(tinyElement2, "f");
					}
					else if (java.lang.String.instancehelper_equals("sqref", localName))
					{
						updateElementText(tinyElement2);
					}
				}
			}
		}

		private string updateDataValidationCellRef(string cellRef)
		{
			if (cellRef == null || java.lang.String.instancehelper_isEmpty(cellRef))
			{
				return null;
			}
			if (java.lang.String.instancehelper_contains(cellRef, " "))
			{
				string[] array = java.lang.String.instancehelper_split(cellRef, " ");
				java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
				for (int i = 0; i < array.Length; i++)
				{
					string text = updateDataValidationCellRef(array[i]);
					if (i > 0)
					{
						stringBuilder.append(' ');
					}
					stringBuilder.append((text != null) ? text : array[i]);
				}
				return stringBuilder.toString();
			}
			string text2 = java.lang.String.instancehelper_trim(cellRef);
			if (java.lang.String.instancehelper_isEmpty(text2))
			{
				return null;
			}
			int num = java.lang.String.instancehelper_charAt(text2, 0);
			if (num != 36 && !java.lang.Character.isLetter((char)num))
			{
				return null;
			}
			bool flag = false;
			char[] array2 = java.lang.String.instancehelper_toCharArray(text2);
			int num2 = array2.Length;
			int j = 0;
			while (j < num2)
			{
				int num3 = array2[j];
				if (java.lang.Character.isDigit((char)num3))
				{
					flag = true;
					break;
				}
				j++;
			}
			if (!flag)
			{
				return null;
			}
			try
			{
				string text3 = null;
				string text4 = text2;
				int num4 = java.lang.String.instancehelper_indexOf(text2, '!');
				if (num4 != -1)
				{
					text3 = java.lang.String.instancehelper_substring(text2, 0, num4 + 1);
					text4 = java.lang.String.instancehelper_substring(text2, num4 + 1);
				}
				ExcelReference.Cell[] array3 = ExcelReference.parseFormula(text4);
				ExcelReference.Cell cell = array3[0];
				ExcelReference.Cell cell2 = (array3.Length > 1) ? array3[1] : array3[0];
				if (cell.isAllAbsolute() && cell2.isAllAbsolute())
				{
					return null;
				}
				string text5 = (text3 == null) ? null : java.lang.String.instancehelper_substring(text3, 0, java.lang.String.instancehelper_length(text3) - 1);
				if (text5 != null && java.lang.String.instancehelper_startsWith(text5, "'") && java.lang.String.instancehelper_endsWith(text5, "'"))
				{
					text5 = java.lang.String.instancehelper_substring(text5, 1, java.lang.String.instancehelper_length(text5) - 1);
				}
				net.obteren.document.element.excel.ElementWorksheet savedSheet = null;
				net.obteren.document.element.table.ElementTable savedTable = null;
				if (text5 != null && !java.lang.String.instancehelper_equals(text5, sheet.getName()) && allTables.containsKey(text5))
				{
					savedSheet = sheet;
					savedTable = table;
					sheet = (net.obteren.document.element.excel.ElementWorksheet)allSheets.get(text5);
					table = (net.obteren.document.element.table.ElementTable)allTables.get(text5);
				}
				try
				{
					java.lang.StringBuilder stringBuilder2 = updateRef(0, 0, 0, 0, text4, -1, java.lang.String.instancehelper_contains(text4, ":"), false);
					string text6 = stringBuilder2.toString();
					if (!java.lang.String.instancehelper_isEmpty(text6) && !java.lang.String.instancehelper_equals(text6, text4))
					{
						text6 = trimTrailingEmptyRows(text6);
						return (text3 == null) ? text6 : (text3 + text6);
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
			catch (System.Exception ex3)
			{
				object obj = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex3, global::IKVM.Runtime.ByteCodeHelper.MapFlags.Unused);
				if (obj == null)
				{
					throw;
				}
			}
			return null;
		}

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
						string text2 = updateDataValidationCellRef(text);
						if (text2 != null)
						{
							tinyElement.setText(text2);
						}
					}
				}
			}
		}

		private java.util.List findDescendantsByName(net.obteren.env.xml.TinyElement root, string name)
		{
			java.util.ArrayList arrayList = new java.util.ArrayList();
			findDescendantsByNameRecursive(root, name, arrayList);
			return arrayList;
		}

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

		private void updateElementText(net.obteren.env.xml.TinyElement element)
		{
			string text = element.getText();
			if (text == null || java.lang.String.instancehelper_isEmpty(text))
			{
				return;
			}
			string text2 = updateDataValidationCellRef(text);
			if (text2 != null)
			{
				element.setText(text2);
			}
		}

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

		private string trimTrailingEmptyRows(string refStr)
		{
			if (!java.lang.String.instancehelper_contains(refStr, ":"))
			{
				return refStr;
			}
			try
			{
				ExcelReference.Cell[] array = ExcelReference.parseFormula(refStr);
				ExcelReference.Cell cell = array[0];
				ExcelReference.Cell cell2 = array[1];
				int dimen = cell2.getX().getDimen();
				int dimen2 = cell2.getY().getDimen();
				int dimen3 = cell.getY().getDimen();
				while (dimen2 > dimen3 && dimen2 < table.getNumRows())
				{
					net.obteren.document.element.table.ElementRow row = table.getRow(dimen2);
					if (dimen < row.getNumCells())
					{
						net.obteren.document.element.table.ElementCell elementCell = row.getCell(dimen);
						if (!elementCell.isEmpty(true) && elementCell.getCellType() != 5)
						{
							break;
						}
					}
					dimen2--;
				}
				if (dimen2 != cell2.getY().getDimen())
				{
					cell2.getY().setDimen(dimen2);
					if (cell.equals(cell2))
					{
						return cell.toExcelString();
					}
					return ExcelReference.Range.convert(cell, cell2);
				}
			}
			catch (System.Exception ex)
			{
				object obj = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.Unused);
				if (obj == null)
				{
					throw;
				}
			}
			return refStr;
		}

		private java.util.List createPassCountGrid(string str)
		{
			string[] array = java.lang.String.instancehelper_split(str, ",");
			java.util.ArrayList arrayList = new java.util.ArrayList();
			java.util.ArrayList arrayList2 = new java.util.ArrayList();
			int num = 0;
			for (int i = 0; i < array.Length; i++)
			{
				string text = array[i];
				string text2 = java.lang.String.instancehelper_replaceAll(text, "[^0-9.]", "");
				int num2 = java.lang.Integer.parseInt(text2);
				if (i > 0 && num != num2)
				{
					arrayList.add(arrayList2);
					arrayList2 = new java.util.ArrayList();
				}
				num = num2;
				arrayList2.add(text);
			}
			arrayList.add(arrayList2);
			return arrayList;
		}

		public virtual object[] getValue(string name)
		{
			name = java.lang.String.instancehelper_toLowerCase(name);
			if (java.lang.String.instancehelper_indexOf(name, ':') == -1)
			{
				ExcelReference.Cell cell = ExcelReference.Cell.parse(name);
				if (cell == null)
				{
					return null;
				}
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
				int num = java.lang.Math.max(array[0].getX().getDimen(), array[1].getX().getDimen());
				array[0].getX().setDimen(java.lang.Math.min(array[0].getX().getDimen(), array[1].getX().getDimen()));
				array[1].getX().setDimen(num);
				num = java.lang.Math.max(array[0].getY().getDimen(), array[1].getY().getDimen());
				array[0].getY().setDimen(java.lang.Math.min(array[0].getY().getDimen(), array[1].getY().getDimen()));
				array[1].getY().setDimen(num);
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
					int num2 = row.getIndex(array[0].getX().getDimen());
					if (row.getColumn(num2) != array[0].getX().getDimen())
					{
						num2++;
					}
					for (int j = num2; j <= row.getIndex(array[1].getX().getDimen()); j++)
					{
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

			public override bool removeEldestEntry(java.util.Map.Entry eldest)
			{
				return base.size() > 100;
			}

			protected FormulaComponentsCache(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
			{
			}
		}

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

			internal FormulaComponents(FormulaEvaluator.FormulaItem[] precalcItems, FormulaEvaluator.ReferenceTokenizer tokenizer)
			{
				this.items = FormulaEvaluator.FormulaItem.factory(precalcItems);
				this.refTok = new FormulaEvaluator.ReferenceTokenizer(tokenizer);
			}
		}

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
							arrayList.add(new FormulaEvaluator.FormulaItem(1, java.lang.String.instancehelper_substring(formula, pos)));
						}
						break;
					}
					int end = reference.end;
					while (end < java.lang.String.instancehelper_length(formula) && java.lang.Character.isWhitespace(java.lang.String.instancehelper_charAt(formula, end)))
					{
						end++;
					}
					if (end < java.lang.String.instancehelper_length(formula) && java.lang.String.instancehelper_charAt(formula, end) == ':')
					{
						end++;
						net.obteren.env.TRAP.trap(end < java.lang.String.instancehelper_length(formula) && java.lang.Character.isWhitespace(java.lang.String.instancehelper_charAt(formula, end)));
						while (end < java.lang.String.instancehelper_length(formula) && java.lang.Character.isWhitespace(java.lang.String.instancehelper_charAt(formula, end)))
						{
							end++;
						}
						FormulaEvaluator.FormulaItem.PosPair reference2 = FormulaEvaluator.FormulaItem.getReference(formula, end, isSharedFormula);
						if (reference2 != null && reference2.start == end)
						{
							reference.end = reference2.end;
						}
						else
						{
							net.obteren.env.TRAP.trap();
						}
					}
					if (pos < reference.start)
					{
						arrayList.add(new FormulaEvaluator.FormulaItem(1, java.lang.String.instancehelper_substring(formula, pos, reference.start)));
					}
					string text = java.lang.String.instancehelper_trim(java.lang.String.instancehelper_toUpperCase(java.lang.String.instancehelper_substring(formula, reference.start, reference.end)));
					string[] array = java.lang.String.instancehelper_split(text, "\\$");
					int type;
					if (array.Length == 1)
					{
						type = 5;
					}
					else if (array.Length == 2)
					{
						type = (!java.lang.String.instancehelper_isEmpty(array[0]) ? 4 : 3);
					}
					else
					{
						type = 2;
					}
					arrayList.add(new FormulaEvaluator.FormulaItem((java.lang.String.instancehelper_indexOf(text, ':') == -1) ? type : 6, text));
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

			private static FormulaEvaluator.FormulaItem.PosPair getReference(string formula, int pos, bool isSharedFormula)
			{
				bool afterSheetName = false;
				bool inQuote = false;
				int start;
				for (;;)
				{
					if (pos < java.lang.String.instancehelper_length(formula) && !java.lang.Character.isLetter(java.lang.String.instancehelper_charAt(formula, pos)) && (java.lang.String.instancehelper_charAt(formula, pos) != '$' || !isSharedFormula))
					{
						if (java.lang.String.instancehelper_charAt(formula, pos) == '"')
						{
							inQuote = !inQuote;
						}
						pos++;
						continue;
					}
					if (inQuote)
					{
						while (pos < java.lang.String.instancehelper_length(formula) && java.lang.String.instancehelper_charAt(formula, pos) != '"')
						{
							pos++;
						}
					}
					start = pos;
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
					if (pos == java.lang.String.instancehelper_length(formula))
					{
						return null;
					}
					string text = java.lang.String.instancehelper_substring(formula, letterStart, pos);
					ExcelReference.Cell cell = ExcelReference.Cell.parse(text);
					if (cell != null && cell.getX().getDimen() > 16384)
					{
						net.obteren.env.TRAP.trap(start != letterStart);
						continue;
					}
					if (java.lang.String.instancehelper_length(text) > 3 && !java.lang.String.instancehelper_contains(text, "!"))
					{
						continue;
					}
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

			internal ReferenceTokenizer(FormulaEvaluator.ReferenceTokenizer copy)
			{
				this.elements = copy.elements;
				this.elemOn = 0;
			}

			private void getAllElements(string formula)
			{
				FormulaEvaluator.FormulaItem[] allElements = FormulaEvaluator.FormulaItem.getAllElements(formula, false);
				java.util.ArrayList arrayList = new java.util.ArrayList();
				for (int i = 0; i < allElements.Length; i++)
				{
					if (allElements[i].getType() != 1 && !arrayList.contains(allElements[i].getValue()))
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
