/*
 * Expands one ForEach tag by repeating the template content between it and its matching end tag
 * once per data node. A non-legacy tag inside a table whose end tag is in the same table is handed
 * to processForEachTable. Otherwise the data iterator is opened, and each node is pushed on
 * nodeStack. Breaks are inserted first: numeric slide breaks for PowerPoint, sections for
 * page/even/odd, worksheets or row breaks for Excel. Then a snapshot of docIterator is walked and
 * every element is visited through accept. After the loop, vertical merges and table style ranges
 * are fixed up and docIterator is advanced to the end tag at the same level, which is where it
 * returns.
 */
using System;
using net.obteren.datasource;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.content_control;
using net.obteren.document.element.excel;
using net.obteren.document.element.table;
using net.obteren.document.element.word;
using net.obteren.env;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.util.xml;
using net.obteren.xmlreport.xsnv.@foreach;

namespace net.obteren.xmlreport
{
	/// <summary> Based on a ForEachTag, go through every iteration of a node of it's datasource.</summary>
	public partial class XmlSubNodeVisitor
	{
		/// <summary> Here we are processing an XMLSubnode.</summary>
		/// <returns> false to stop
		/// </returns>
		/// <throws>  net.obteren.report.data.exception.TableForEachExpansionHandlerException  </throws>
		/// <throws>  net.obteren.tags.TagException  </throws>
		/// <throws>  net.obteren.env.DataSourceException  </throws>
		/// <throws>  java.io.IOException  </throws>
		/// <throws>  net.obteren.format.TemplateParseException  </throws>
		/// <throws>  net.obteren.env.OutputLimitationException  </throws>
		/// <throws>  net.obteren.env.xml.TinyException  </throws>
		/// <throws>  net.obteren.env.InvalidImportException  </throws>
		private DocIterator processForEach(DocIterator docIterator, ForEachTag tag)
		{
			// Finds the table style range in the innermost destination table that covers the
			// current row and the cell after the current cell index. Its index is kept so the
			// range can be widened once the rows have been added.
			ElementTable innerTable = destBody.getInnermostTable();
			TableStyleProps prev = null;
			int index = - 1;
			if (!(innerTable == null))
			{
				// This section is just for tables
				innerTable.setForeachTag(tag);
				// The list is read until the first null entry. A later match overwrites an earlier
				// one, so the last covering range wins.
				for (int i = 0; !(innerTable.getProps().getFromTblStylesPropsList(i) == null); ++i)
				{
					TableStyleProps sdp = innerTable.getProps().getFromTblStylesPropsList(i);
					var y = destBody.getRowInd();
					var x = destBody.getCellInd();
					var start = sdp.getStartp();
					var end = sdp.getEndp();
					// Example: a range from (0,2) to (3,4) at row 3 and cell index 1 matches,
					// because x+1 = 2 lies in 0..3 and row 3 lies in 2..4.
					if (start.getY() <= y && end.getY() >= y && start.getX() <= x + 1 && sdp.getEndp().getX() >= x + 1)
					{
						// the important condition
						prev = sdp;
						index = i;
					}
				}
			}
			// prevHeight is the matched range's original end row and prevStart its start column.
			// Both stay 0 when nothing matched, and they drive the widening and shifting after the
			// loop.
			int prevHeight = 0;
			int prevStart = 0;
			if (prev != null)
			{
				prevHeight = prev.getEndp().getY();
				prevStart = prev.getStartp().getX();
			}

			// When the end tag lies in the same table, the whole expansion is done by
			// processForEachTable and this method returns at once. The last argument is false for
			// Excel templates and true otherwise.
			if (!tag.isLegacy() && destBody.isInsideTable())
			{
				purgeTagState(docIterator);
				var table = docIterator.getInnermostTable();
				if (!(table == null) || blockToLeftOfAnotherBlockForeach)
				{
					// With no table on docIterator but the left-block flag set, the innermost
					// table from liCache is used instead.
					var tfd = table == null ? new ForEachTableData(liCache.getInnermostTable(), tag) : new ForEachTableData(table, tag);
					if (isEndForEachInSameTable(tag, tfd.tagPairs))
					{
						docIterator = processForEachTable(tag, docIterator, tfd, (destHdr.isExcelTemplate() ? 0 : 1) != 0);
						return docIterator;
					}
				}
			}

			// keep track of any of these outside the table
			forEachTagsOutsideTableProcess.add(tag);
			// On a DataSourceException the error is logged and rethrown unless errorHandler
			// ignores it. If it is ignored, the tag is skipped as if its data were empty, with
			// dataIterator still null.
			DataSourceIterator dataIterator = null;
			try
			{
				// open the data source now
				dataIterator = openDataIterator(tag, nodeStack.getTopNode(tag.getDataSourceName()), nodeStack);
			}
			catch (DataSourceException e)
			{
				// ignore error (flag?)
				if (!errorHandler.ignore(tag, e))
				{
					log.warn("processForEach", e);
					throw(e);
				}
				// process as if empty
				return skipForEach(dataIterator, tag, docIterator, false);
			}
			errorHandler.check(tag, dataIterator, nodeStack.getTopNode(tag.getDatasource()), nodeStack.getArray());

			// writeDataXml may return null. If not, it records the node count, "0" when no
			// iterator exists, and it is added to listDataXmlElements only once iteration is known
			// to be non-empty.
			ITinyWriteElement dataXml = writeDataXml(tag, null);
			if (dataXml != null)
				dataXml.addAttribute("count", dataIterator == null ? "0" : java.lang.Integer.toString(dataIterator.getCount()));

			// This flag travels to skipForEach, to adjustEnd between nodes and to the paragraph
			// reopening at the end tag.
			bool previousForeachtagRemovedPrevPara = destBody.removePrevPara(docIterator);

			if (dataIterator == null || !dataIterator.hasNext())
			{
				return skipForEach(dataIterator, tag, docIterator, previousForeachtagRemovedPrevPara);
			}
			// The paragraph and char in effect where the tag sits are captured before any node
			// runs. They are duplicated later to reopen paragraphs after breaks and at the end
			// tag.
			ElementPara origForPara = documentStack.getTopRunStack().getPrevPara();
			ElementChar origForChar = documentStack.getTopRunStack().getPrevChar();
			ElementTextbox elemBodyTextboxContainingForTag = (ElementTextbox)tag.getParentOfType(Element.TYPE_TEXTBOX);
			// The body snapshot is the restore point for adjustEnd and increaseTableDepth; it is
			// closed after the loop.
			DocBody destBodyAtStartOfDoc = destBody.snapshot();
			bool emptyAtStart = (destBody.getElementBody() is ElementPara) && ((ElementPara)destBody.getElementBody()).isEmpty();

			var breakType = tag.getAttribute("break");

			// to make an empty break be the same as no break
			if (breakType != null && breakType.Length == 0)
				breakType = null;

			// Only the exact value "true" for restart turns on the third pushTagStack argument.
			// This tag state is popped after the loop or on the early return inside the loop.
			var atEnd = (string)tag.getAttributes().get("restart");
			documentStack.pushTagStack(tag, false, atEnd != null && atEnd == "true");
			var tagLevel = tag.getLevel();
			// keep a handle on the element we can rely on ending a String of sorts
			var keepStr = docIterator.peek();
			if (dataXml != null)
			{
				listDataXmlElements.add(dataXml);
			}
			// For PowerPoint, a break starting with a digit is a slide count. For example,
			// break="3" sets breakSlidesInt to 3 and clears breakType, so the page/sheet logic is
			// skipped; a value that fails to parse stays in breakType.
			var breakSlides = 0;
			java.lang.Integer breakSlidesInt = null;
			if (StringUtils.isNullOrEmpty(breakType) == false && destDoc.getHeader().isPowerPointTemplate() && char.IsDigit(breakType[0]))
			{
				try
				{
					breakSlidesInt = new java.lang.Integer(breakType);
					breakType = null;
				}
				catch (java.lang.NumberFormatException)
				{
					breakSlidesInt = null;
				}
			}
			bool before = false;
			int oldTableRowCount = 0;
			var tableStack = new java.util.ArrayDeque();
			var doLoopOnce = true;
			while (dataIterator.hasNext())
			{
				var node = (DataSourceNode)dataIterator.next();
				nodeStack.pushNodeStack(node, tag.getDatasource());
				// Counting example with a count of 2: nodes 1 and 2 bring breakSlides to 1 and 2.
				// Node 3 makes it 3 > 2, so it resets to 1 and a new slide starts before node 3,
				// and again before node 5.
				if (breakSlidesInt != null)
				{
					// On the first node only, the textbox or table at depth 1 gets its starting
					// slide break number. For a table, its current row index is kept for
					// beginNewTableAfterSlideBreak.
					if (breakSlides == 0)
					{
						var elemBody = destBody.getElementBody(1);
						if (elemBody is ElementTextbox)
						{
							var textbox = (ElementTextbox)destBody.getElementBody(1);
							textbox.setSlideBreakNumber(0); // set the blank value 0 for the first slide
						}
						else if (destBody.isTable(1))
						{
							destBody.getTable(1).setSlideBreakNumber(numSlideBreak);
							oldTableRowCount = destBody.getRowInd(1); // shows number of rows in the slide for pptx.
						}
					}
					breakSlides++;
					if (breakSlides > breakSlidesInt.intValue())
					{
						breakSlides = 1;
						before = true; //show that we need to show a new slide

						this.sectOn.setNumSlideBreak(this.numSlideBreak += 1);
					}
					if (before)
					{
						// Textbox case: any enclosing table position is recorded, destBody is
						// unwound to depth 1, a page-break section is appended, and the textbox
						// plus its first paragraph and first char are duplicated so output
						// continues on the new slide.
						var elemBody = destBody.getElementBody(1);
						if (elemBody is ElementTextbox)
						{
							bool isInsideTableToReplace = destBody.isInsideTable();
							ElementTable tableToReplace = null;
							ElementRow rowToReplace = null;
							ElementCell cellToReplace = null;
							ElementPara paraToReplace = null;
							int tableOnDepthToReplace = isInsideTableToReplace ? destBody.getTableOnDepth() : -1;
							var prevTextBox = elemBodyTextboxContainingForTag == null ? (ElementTextbox)destBody.getElementBody(1) : elemBodyTextboxContainingForTag;
							if (isInsideTableToReplace)
							{
								var holder = prevTextBox.getPrev() as ElementTable;
								tableToReplace = holder == null ? destBody.getTable(tableOnDepthToReplace) : holder;
								rowToReplace = destBody.getRow(tableOnDepthToReplace);
								cellToReplace = destBody.getCell(tableOnDepthToReplace);
								paraToReplace = (ElementPara)destBody.getElementBody();
							}

							while (destBody.getDepth() > 1)
							{
								destBody.pop();
							}

							sectOn = new ElementSection(sectOn, true);
							sectOn.setPageBreak(1);
							destBody.add(sectOn);

							var newSlideTextbox = prevTextBox.duplicate(1, 0);
							newSlideTextbox.setSlideBreakNumber(numSlideBreak);
							destBody.add(newSlideTextbox);

							var para = (ElementPara)prevTextBox.getElementBody().get(0);
							var paraDup = para.duplicate(1, 0);
							destBody.add(paraDup);

							var charr = (ElementChar)para.getElementBody().get(0);
							var charDup = charr.duplicate(1, 0);
							destBody.add(charDup);

							// If the old textbox held a table, its last table is removed from that
							// textbox and a new table is started from the recorded table, row,
							// cell and paragraph.
							if (isInsideTableToReplace && prevTextBox.containsElementOfType(Element.TYPE_TABLE))
							{
								while (destBody.getDepth() > 1)
								{
									destBody.pop();
								}

								prevTextBox.getElementBody().remove(prevTextBox.getLastElementOfType(Element.TYPE_TABLE));

								beginNewTableAfterSlideBreak(docIterator, tableToReplace, rowToReplace, cellToReplace, paraToReplace, oldTableRowCount);
							}
						}
						else if (destBody.getTable(1) is ElementTable)
						{
							// Table case: the position is recorded before unwinding, a new
							// page-break section is added, and marked rows are removed. If that
							// empties the table, the last body element is dropped and
							// numSlideBreak steps back by one.
							var table6d = destBody.getTable(1);
							var row6d = destBody.getRow(1);
							var cell6d = destBody.getCell(1);
							var para6d = (ElementPara)destBody.getElementBody();
							while (destBody.getDepth() > 1)
							{
								destBody.pop();
							}
							sectOn = new ElementSection(sectOn, true);
							sectOn.setPageBreak(1);
							destBody.add(sectOn);

							if (ifRemoveEmptyRow)
							{
								this.markRowForRemovalIfEmpty(row6d);
								ifRemoveEmptyRow = false;
							}
							removeMarkedRows(table6d);
							if (table6d.getNumRows() == 0)
							{
								destBody.removeLast();
								this.sectOn.setNumSlideBreak(this.numSlideBreak -= 1);
							}

							beginNewTableAfterSlideBreak(docIterator, table6d, row6d, cell6d, para6d, oldTableRowCount);
						}
						else
						{
							TRAP.trap();
							log.error("Invalid state in slide-breaking ForEachTag.");
						}
						before = false;
					}
				}
				// Break handling runs before every node's content, including the first node.
				if (breakType != null)
				{
					// we are doing a break
					if (docIterator.getTableDepth() > 1)
					{
						TRAP.trap();
						throw(new TagException(TagException.ILLEGAL_LOCATION, "Can not place break= in a forEach tag in a nested table", tag));
					}
					var doSplitDoc = true;
					// Used as a flag: 1 when the destination document body has no elements. It is
					// cleared below as soon as the backward scan meets any element.
					var bodyIsEmpty = destDoc.bodySize() != 0 ? 0 : 1;

					// Outside Excel, when not in a table or at row 0 cell 0, body 0 is scanned
					// backwards. Tables are skipped, a section stops the scan without a split, and
					// a paragraph or any other element forces a split. Example: a body ending
					// [Section, Table] is not split, while one ending [Para] is.
					if (!destHdr.isExcelTemplate() && (!destBody.isTable() || (destBody.isTable() && destBody.getRowInd() == 0 && destBody.getCellInd() == 0)))
					{
						doSplitDoc = false;
						var lastBodiesIterator = destBody.getBody(0).listIterator(destBody.getBody(0).size());
						while (lastBodiesIterator.hasPrevious())
						{
							var currentElement = (Element)lastBodiesIterator.previous();

							bodyIsEmpty = 0;

							// If a Section, then we are starting something new
							if (currentElement is ElementSection)
							{
								break;
							}

							if (!((currentElement is ElementPara) || (currentElement is ElementTable)))
							{
								doSplitDoc = true;
								break;
							}

							if (currentElement is ElementPara)
							{
								doSplitDoc = true;
								break;
							}
						}
						if (bodyIsEmpty != 0)
							doSplitDoc = true;
					}
					if (doSplitDoc)
					{
						removeMarkedRows(destBody.getInnermostTable());
						// The depth fix applies only when docIterator is nested; in Excel it is
						// kept only for sheet breaks. decreaseTableDepth runs here and
						// increaseTableDepth restores the depth from the start snapshot after the
						// break.
						var needToFixTableDepth = docIterator.getDepth() > 1 ? 1 : 0;
						if (needToFixTableDepth != 0)
						{
							// Excel is part of docx, so if both, no prob
							if (destHdr.isExcelTemplate() && breakType != "sheet")
							{
								needToFixTableDepth = 0;
							}
						}
						if (needToFixTableDepth != 0)
						{
							// need to output all the stuff we read before we are inside a drag and drop.
							var tmpBodyCall = destBody;
							int tmpcall;
							if (docIterator.getTableDepth() > 0)
							{
								tmpcall = 0;
							}
							else
							{
								tmpcall = 1;
							}
							decreaseTableDepth(tmpBodyCall, tmpcall);
						}

						if (destHdr.isExcelTemplate())
						{
							// The sheet name is the evaluated name attribute, falling back to
							// "Sheet1". Unless blank sheets are kept, a worksheet that is the
							// document's last body element is dropped before the next one is
							// chained on.
							if (breakType == "sheet")
							{
								// steal name off tag
								var sheetname = tag.getAttribute("name");
								if (StringUtils.isNullOrEmpty(sheetname))
									sheetname = "Sheet1";
								else
								{
									sheetname = psuedoOut(sheetname, tag.getDatasource(), false) ?? "Sheet1";
								}
								if (!(this.sheetOn == null))
								{
									if (!procReport.getKeepBlankSheets() && destDoc.bodyGetLast() is ElementWorksheet)
										destDoc.bodyRemoveLast(); // remove (and throw away) the prior sheet
									this.sheetOn = new ElementWorksheet(this.sheetOn, true);
									this.sheetOn.setName(sheetname);
								}
								else
									this.sheetOn = new ElementWorksheet(this.sectOn, sheetname);
								docIterator = processElement(docIterator, this.sheetOn, true);
							}
							else if (!dataIterator.isFirst())
							{
								// page, even, odd, default = page.
								// end the prior row with a break so any stuff added to the last row is not added to the next one.
								var table = destBody.getInnermostTable();
								if (table.getNumRows() > 1)
								{
									var prevRow = table.getRow(table.getNumRows() - 2);
									prevRow.setBreakAfter(1);
								}
							}
						}
						else if (destHdr.isDocxTemplate() && bodyIsEmpty == 0)
						{
							bool trulyIsLastElementOfAnyType = bodyIsEmpty != 0;
							// A page break starts a new section on every node; even and odd only
							// start one from the second node. The section page-break codes are 1,
							// 2 and 3, and any other value throws.
							if (breakType == "page" || !dataIterator.isFirst())
							{
								ElementSection elemSection;
								switch (breakType)
								{
									case "page":
										elemSection = new ElementSection(this.sectOn, true);
										elemSection.setPageBreak(1);
										break;
									case "even":
										elemSection = new ElementSection(this.sectOn, true);
										elemSection.setPageBreak(2);
										break;
									case "odd":
										elemSection = new ElementSection(this.sectOn, true);
										elemSection.setPageBreak(3);
										break;
									default:
										TRAP.trap();
										throw(new TagException(TagException.WRONG_ATTRIBUTES, "Unknown value break='" + breakType + "'", tag));
								}
								// The first-page flag is cleared on all eight header slots of the
								// new section.
								for (int i = 0; i < 8; ++i)
								{
									elemSection.getHeader(i).setFirst(false);
								}

								if (trulyIsLastElementOfAnyType)
									destBody.add(origForPara);
								if (needToFixTableDepth != 0 && (!(destBody.getElementBody() == null)))
									destBody.pop();
								destBody.add(elemSection);
								this.sectOn = elemSection;
								// After a depth fix, the paragraph and char are reopened by
								// processing duplicates of the current ones.
								if (needToFixTableDepth != 0)
								{
									var d1 = documentStack.getTopRunStack().getPrevPara().duplicate(3, 0);
									var d2 = documentStack.getTopRunStack().getPrevChar().duplicate(3, 0);
									docIterator = processElement(docIterator, d1, true);
									docIterator = processElement(docIterator, d2, true);
								}
							}
						}
						if (destBody.getLast(0) is ElementPara && keepStr is ElementParaEnd)
							destBody.removeLast(0);
						if (needToFixTableDepth != 0)
							increaseTableDepth(destBody, destBodyAtStartOfDoc, docIterator);
					}
					else if (breakType == "sheet" && this.sheetOn != null)
					{
						// steal name off tag
						var sheetname = tag.getAttribute("name");
						if (sheetname != null)
						{
							sheetname = psuedoOut(sheetname, tag.getDatasource(), false);
						}
						if (sheetname != null && (sheetname.Length > 0))
						{
							this.sheetOn.setName(sheetname);
						}
					}
				}
				// cr may be null. When present, it is closed after this node and registered on the
				// sheet.
				var cr = makeCellRange(sheetOn, destBody);

				var hasStarted = false;
				if (doLoopOnce)
				{
					// The section current at the first node is pushed once and popped after the
					// last node.
					pptxSectionToReplaceItWith.push(this.sectOn);
					doLoopOnce = false;
				}

				// The nesting count of content controls is tracked. An end control with no open
				// start means the body leaves the control holding the tag, and together with an
				// EndForEach that throws below.
				var contentControlCount = 0;
				var foundSR = false;
				EndForEachTag endTag = null;
				var terminate = false;
				var ok = true;
				var intemp = docIterator.snapshot();
				while (intemp != null && intemp.hasNext())
				{
					var elem = intemp.next();
					if (elem is ElementContentControl)
						contentControlCount++;
					else if (elem is ElementContentControlEnd)
					{
						if (contentControlCount > 0)
							contentControlCount--;
						else
							foundSR = true;
					}
					else if (elem is EndForEachTag)
					{
						endTag = (EndForEachTag)elem;
						if (destHdr.isPowerPointTemplate() && !this.pptxSectionToReplaceItWith.isEmpty() && !this.pptxSectionToReplaceItWith.peek().Equals(this.sectOn))
						{
							ok = this.endForEachFirstThingOnSlide(sectionSnapshot, endTag);
						}
					}
					// accept returns the iterator to continue from, which may have moved past
					// nested content.
					intemp = elem.accept(this, intemp, tagLevel);
					// A nested non-legacy ForEach that ends up in this tag's table was expanded by
					// table handling. The node and tag state are popped and intemp is returned,
					// ending this method.
					if (!destHdr.isExcelTemplate() && elem is ForEachTag && ((ForEachTag)elem).isLegacy() == false)
					{
						if (docIterator.getInnermostTable() != null)
						{
							if (docIterator.getInnermostTable() == intemp.getInnermostTable())
							{
								nodeStack.popNodeStack();
								node.close();
								documentStack.popTagStack();
								return intemp;
							}
						}
					}
					// Each table ended in the body is paired with its merge info once. The pairs
					// are processed after all nodes, last table first.
					if (elem.getType() == Element.TYPE_TABLE_END)
					{
						if (destBody.getLast() is ElementTable)
						{
							var vertMergeInfo1 = intemp.getObject();
							TRAP.trap(!(vertMergeInfo1 is VertMergeInfo));
							var vertMergeInfo = (VertMergeInfo)vertMergeInfo1;
							var table6d = (ElementTable)destBody.getLast();
							if (tableStack.size() == 0 || ((TwoTuple)tableStack.peek()).second != table6d)
							{
								tableStack.push(new TwoTuple(vertMergeInfo, table6d));
							}
						}
					}
					// While importing, null chars are skipped with continue, which also bypasses
					// the checks below. Other elements go to diffInsertedElement.
					if (importDepth > 0)
					{
						if (elem is ElementChar && ((ElementChar)elem).isNull())
							continue;
						diffInsertedElement(elem, destBody, getDestHeader().getTheme(), getDestHeader().getTheme());
					}
					// A PowerPoint page-break section marks a slide start. When the current
					// section ends with a break, or the end-tag check failed, that mark is popped;
					// on a failed check, sectOn goes back to the section recorded at the first
					// node.
					if (destHdr.isPowerPointTemplate() && elem is ElementSection && ((ElementSection)elem).getPageBreak() == 1)
					{
						// slide separation
						pptxSectionToReplace.push((ElementSection)elem);
						hasStarted = true;
					}
					else if (destHdr.isPowerPointTemplate() && !pptxSectionToReplace.empty() && !pptxSectionToReplaceItWith.empty())
					{
						if (this.isCurrentSectionEndAndBreak(elem) || !ok)
						{
							pptxSectionToReplace.pop();
							if (!ok)
								this.sectOn = (ElementSection)pptxSectionToReplaceItWith.peek();
							ok = true;
							hasStarted = false;
						}
					}
					// terminate is set one element earlier, when a legacy row- or column-order
					// ForEach under a sheet break is followed by a section end.
					if (terminate)
						break;
					if (endOuterLegacyFE && elem is ForEachTag)
					{
						if (((ForEachTag)elem).isRowOrder() || ((ForEachTag)elem).isColumnOrder())
						{
							if (breakType != null && breakType == "sheet" && intemp.peek() is ElementSectionEnd)
							{
								// break out of the legacy row/column order forEach in a sheet break.
								endOuterLegacyFE = false;
								terminate = true;
							}
						}
					}
				}
				if (foundSR && endTag != null)
					throw(new TagException(TagException.ILLEGAL_LOCATION, "An End ForEach tag cannot be outside of the Start ForEach tag's Content Control.", endTag));

				// Before the next node: slide metadata is fixed while both PowerPoint stacks match
				// in size, adjustEnd resets the output to the start state, and an originally empty
				// paragraph is restored from the snapshot.
				if (dataIterator.hasNext())
				{
					if (destHdr.isPowerPointTemplate() && pptxSectionToReplace.size() > 0 && pptxSectionToReplace.size() == pptxSectionToReplaceItWith.size())
					{
						fixPowerPointSlideMetadata((ElementSection)pptxSectionToReplace.peek(), ((ElementSection)pptxSectionToReplaceItWith.peek()).duplicate(3, 3));
						pptxSectionToReplace.pop();
					}

					previousForeachtagRemovedPrevPara = destBody.removePrevPara(docIterator);

					adjustEnd(destBodyAtStartOfDoc, docIterator, origForPara, origForChar, previousForeachtagRemovedPrevPara, false);
					documentStack.getTopTagState().setStartLoop(true);

					if (emptyAtStart && (destBody.getElementBody() is ElementPara) && ((ElementPara)destBody.getElementBody()).isEmpty())
					{
						if (destBodyAtStartOfDoc.getElementBody() is ElementPara)
							((ElementPara)destBody.getElementBody()).assign((ElementPara)destBodyAtStartOfDoc.getElementBody(), 47);
						else
							AssertException._assert(false);
					}
				}
				else
				{
					pptxSectionToReplaceItWith.pop();
					if (hasStarted && !pptxSectionToReplace.empty())
					{
						pptxSectionToReplace.pop();
					}
				}

				nodeStack.popNodeStack();
				node.close();

				// If destBody holds no table, its last element is pushed temporarily and popped
				// after the range is handled.
				if (cr != null)
				{
					var cellTable2bRepeatRow = destBody.getInnermostTable();
					var wasInsertButNeededToPush = false;
					if (cellTable2bRepeatRow == null)
					{
						destBody.push(destBody.getLast());
						cellTable2bRepeatRow = destBody.getInnermostTable();
						wasInsertButNeededToPush = true;
					}
					var depthCellTable2bRepeatRow = cellTable2bRepeatRow.getLevel();
					var rowInd2bRepeatRow = destBody.getRowInd(depthCellTable2bRepeatRow);
					// endRow is the last non-pending row and endCell the current cell index. The
					// range counts as moved when its start is not at (endCell, endRow).
					var endRow = destBody.getNumRowsNotPending(depthCellTable2bRepeatRow) - 1;
					var endCell = destBody.getCellInd(depthCellTable2bRepeatRow);
					var isCellRangeOffLocation = false;
					if (cr.getStart().getX() != endCell || cr.getStart().getY() != endRow)
						isCellRangeOffLocation = true;

					// The range ends one cell back. Example: at cell 0 on row index 2 with endRow
					// 5, endRow becomes 4 and endCell becomes the last cell index of row 4.
					if (endCell > 0)
						endCell--;
					else if (rowInd2bRepeatRow > 0)
					{
						endRow--;
						endCell = destBody.getInnermostTable().getRow(endRow).getNumCells() - 1;
					}

					// The matched style range grows across to endCell+1 when its start column is
					// left of endCell; otherwise it grows down to endRow. It is then written back
					// at its index.
					if (prev != null)
					{
						PointInt end;
						if (prevStart < endCell)
							end = new PointInt(endCell + 1, prev.getEndp().getY());
						else
							end = new PointInt(prev.getEndp().getX(), endRow);
						prev = prev.dupWithOverrides(null, end);
						TRAP.trap();
						innerTable.getProps().setFromTblStylesPropsList(index, prev);
					}
					// The range is registered on the sheet only when it moved, with endCell
					// clamped at 0.
					if (isCellRangeOffLocation)
					{
						if (endCell < 0)
							endCell = 0; // this generally should not happen
						cr.setEnd(endRow, endCell);
						this.sheetOn.addForEach(cr);
					}
					if (wasInsertButNeededToPush)
						destBody.pop();
				}
			}
			while (tableStack.size() > 0)
			{
				var tuple = (TwoTuple)tableStack.pop();
				VertMergeInfo.callProcessEndOfTable((VertMergeInfo)tuple.first, (ElementTable)tuple.second);
			}
			// The dataXml list keeps at least one element; otherwise its last entry is removed.
			if (dataXml != null && listDataXmlElements != null)
			{
				if (listDataXmlElements.size() > 1)
					listDataXmlElements.removeLast(); //remove last dataXml
			}
			if (destBody.getTable() != null)
			{
				// This walks the null-terminated style list of the table destBody is in now.
				for (var i = 0; destBody.getTable().getProps().getFromTblStylesPropsList(i) != null; ++i)
				{
					// update globalTblStylesPropsList
					var sdp = destBody.getTable().getProps().getFromTblStylesPropsList(i);
					var start = sdp.getStartp();
					var end = sdp.getEndp();
					// Other style ranges at or below the original end row of the widened range shift
					// down by the rows added. Example: old end row 3, new end row 8, a range at
					// rows 4 to 5 moves to rows 9 to 10.
					if ((start.getY() >= prevHeight) && prev != null && !object.ReferenceEquals(sdp, prev))
					{
						// this row is below one with foreach, so we have to increase
						// row number because under foreach we added new rows
						sdp = sdp.dupWithOverrides(new PointInt(start.getX(), start.getY() + prev.getEndp().getY() - prevHeight), new PointInt(end.getX(), end.getY() + prev.getEndp().getY() - prevHeight));
						destBody.getTable().getProps().setFromTblStylesPropsList(i, sdp);
					}
				}
			}
			documentStack.popTagStack();
			destBodyAtStartOfDoc.close();
			// The loop consumed only snapshots, so docIterator is still at the tag. It is walked
			// forward to the end tag of the same level, and each skipped element gets
			// vertical-merge adjustment.
			while (docIterator.hasNext())
			{
				Element forAfterElement = docIterator.next();
				adjustForVertMerge(forAfterElement, docIterator);
				BaseTag tg = (forAfterElement is BaseTag) ? (BaseTag)forAfterElement : null;
				// The tag is either the element itself or the one attached to it.
				if (forAfterElement is IElementWithTag)
					tg = ((IElementWithTag)forAfterElement).getTag();
				if (tg != null && EndForEachTag.isEndForEachTag(tg.getXmlType()) && tg.getLevel() == tagLevel)
				{
					// If docIterator is deeper than destBody and a table is last, that table is
					// reopened: an empty one is replaced by a duplicate, a filled one is pushed at
					// its last row. A copy of the end row, its cells, paragraph and char bring
					// destBody to the iterator's depth.
					if (docIterator.getDepth() > destBody.getDepth() && (destBody.getLast() is ElementTable))
					{
						var table = (ElementTable)destBody.getLast();
						ElementRow endForRow;
						if (((ElementTable)destBody.getLast()).isEmpty())
						{
							// There is table here left over from the original template document. This data
							//    needs to be saved.
							ElementTable tmpTbl = table.duplicate(1, 0);
							destBody.removeLast();
							destBody.add(tmpTbl);
							endForRow = (ElementRow)tg.getParentOfType(Element.TYPE_ROW);
						}
						else
						{
							// A table from the original template document got filled. This data
							//    needs to be saved still.
							destBody.push(table);
							destBody.setRowCell(table.getNumRows() - 1, docIterator.getCellInd());
							endForRow = table.getLastRow();
						}
						destBody.add(endForRow.duplicate(1, 0));
						// Add empty cells in.
						int cellIndex = 0;
						while (cellIndex < endForRow.getNumCells())
						{
							var cell = endForRow.getCell(cellIndex).duplicate(1, 0);
							destBody.add(cell);
							cellIndex++;
						}

						destBody.add(origForPara.duplicate(1, 0));
						destBody.add(origForChar.duplicate(1, 0));
						TRAP.trap(!(docIterator.getDepth() == destBody.getDepth()));
					}
					destBody.removePrevPara(docIterator);
					closeDataIterator(dataIterator);
					if (previousForeachtagRemovedPrevPara && docIterator.getDepth() > destBody.getDepth() && docIterator.getElemBody() != null && destBody.getElementBody() == null && origForPara != null && origForChar != null)
					{
						// due to reading ahead in to the next section in order to determine table depth, we have
						//   accidentally closed another table out. Reopen it here.
						destBody.add(origForPara.duplicate(1, 0));
						destBody.add(origForChar.duplicate(1, 0));
					}
					return docIterator;
				}
			}
			// Reached only if no matching end tag was found before the iterator ran out.
			closeDataIterator(dataIterator);
			AssertException._assert(false); // we should never get here
			return docIterator;
		}
	}
}
