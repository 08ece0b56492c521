/*
 * Splits document elements at a page boundary into the part that stays on the current page and the
 * part that continues on the next. breakElement dispatches each element: a page break passes
 * through, a table goes to breakTable, and anything else goes to breakParaOrControl. Each returns
 * a BreakResult whose elements list is cut at offsetNextPage into current-page and next-page
 * pieces. Tables are cut between rows with splitTable, or inside a row with splitRow, and then
 * have their vertical merges and repeated header rows repaired. breakBody and breakParaOrControl
 * call back into breakElement for children with status 2, so nested content is broken the same
 * way.
 */
namespace net.obteren.xmlreport.layout
{
    public class PageBreakHandler : global::System.Object
    {
        /// <summary>
        /// Maps a table's reference id to the row index where breakTable starts scanning that
        /// table. The map is static, so every call shares it, and breakTable writes to it unless
        /// the break reason is 5 or 6.
        /// </summary>
        private static global::java.util.Map tableBreakIndices;

        static PageBreakHandler()
        {
            global::net.obteren.xmlreport.layout.PageBreakHandler.tableBreakIndices = new global::java.util.HashMap();
        }

        /// <summary>
        /// Returns a BreakResult in which elements before offsetNextPage stay on the current page
        /// and the rest go to the next. The reason is passed down and ends up in the ElementBreak
        /// objects the helpers create.
        /// </summary>
        internal static PageBreakHandler.BreakResult breakElement(global::net.obteren.document.element.Element el, int reason, bool isReportTypeXml, bool isOpenXmlReport)
        {
            // An explicit page break is returned as the only element with offsetNextPage 1, so it
            // stays on the current page and nothing moves on.
            if (el is global::net.obteren.document.element.ElementBreak && ((global::net.obteren.document.element.ElementBreak)el).getBreakType() == global::net.obteren.document.element.ElementBreak.PAGE_BREAK)
            {
                global::net.obteren.env.TRAP.trap();
                var breakResult = new PageBreakHandler.BreakResult();
                breakResult.elements.add(el);
                breakResult.offsetNextPage = 1;
                return breakResult;
            }

            if (el is global::net.obteren.document.element.table.ElementTable)
            {
                return PageBreakHandler.breakTable((global::net.obteren.document.element.table.ElementTable)el, reason, isReportTypeXml, isOpenXmlReport);
            }

            return PageBreakHandler.breakParaOrControl(el, reason, isReportTypeXml, isOpenXmlReport);
        }

        /// <summary>
        /// Creates the next-page copy of the table, links the two copies both ways, and marks the
        /// copy as a split. It then moves the rows from rowIndex up to the row count into the copy.
        /// For example, with 10 rows and rowIndex 6, rows 6 to 9 leave and the first table keeps
        /// rows 0 to 5.
        /// </summary>
        public static global::net.obteren.document.element.table.ElementTable splitTable(global::net.obteren.document.element.table.ElementTable table, int rowIndex, bool isOpenXmlReport)
        {
            var secondElementTable = table.duplicate(3, 0);
            table.setNextPage(secondElementTable);
            secondElementTable.setPreviousPage(table);
            secondElementTable.setTableSplit(true);
            table.moveRows(secondElementTable, rowIndex, table.getNumRows());
            // The first table's new last row and the copy's first row now sit at the cut, so their
            // cells' caches are cleared and recomputed for the new neighbours.
            var i = 0;
            while (i < table.getLastRow().getNumCells())
            {
                var cell = table.getLastRow().getCell(i);
                cell.clearCache();
                i++;
            }

            // The copy can be empty when rowIndex equals the row count, so its row 0 is only
            // touched when it exists.
            if (secondElementTable.getNumRows() > 0)
            {
                var j = 0;
                while (j < secondElementTable.getRow(0).getNumCells())
                {
                    var cell = secondElementTable.getRow(0).getCell(j);
                    cell.clearCache();
                    j++;
                }
            }

            // Only in Open XML reports, and only for a table marked not left-to-right whose rows
            // are reversed, are the first table's cells reversed. The copy is left as it is.
            if (isOpenXmlReport && table.getProps().ltr != null && !table.getProps().ltr.booleanValue() && table.isRowsReversed())
            {
                table.reverseCells();
            }

            return secondElementTable;
        }

        /// <summary>
        /// Repairs vertical merges cut by a split. For each merged child cell in the second table's
        /// first row, that cell becomes the new merge parent for the rows below it. Take a parent
        /// spanning 4 rows, split with rowSplit true so that 2 rows remain on page one. The
        /// parent's count goes from 4 to 3 for the child in row 0 and to 2 for row 1. The child's
        /// count goes from 1 to 2, so both halves stay merged.
        /// </summary>
        public static void splitVerticalMerges(global::net.obteren.document.element.table.ElementTable tableSecond, global::net.obteren.document.element.table.ElementRow lastRowInFirstTable, bool rowSplit, bool isReportTypeOpenXml)
        {
            var row = tableSecond.getRow(0);
            // splitBody is set to 1 here and is not changed, so the body split below runs for
            // every merged child found.
            var splitBody = 1;
            var k = 0;
            while (k < row.getNumCells())
            {
                var cell = row.getCell(k);
                if (cell.isChildVertMerged())
                {
                    var vertMergeParent = cell.getVertMergeParent();
                    vertMergeParent.setVertMergeNextPage(cell);
                    cell.setVertMergePrevPage(vertMergeParent);
                    if (splitBody != 0)
                    {
                        // The parent's body is split with breakBody. The parent keeps the
                        // current-page half, and the child cell receives the next-page half after
                        // its own content.
                        var array = PageBreakHandler.breakBody(vertMergeParent.getBody(), 3, false, isReportTypeOpenXml);
                        vertMergeParent.getBody().clear();
                        vertMergeParent.getBody().addAll(array[0]);
                        cell.getBody().addAll(array[1]);
                    }

                    // When whole rows moved, the child row itself no longer counts toward the
                    // parent. A split inside a row keeps the count because that row's first part
                    // stays on the first page.
                    if (rowSplit)
                    {
                        vertMergeParent.setNumVertMerged(vertMergeParent.getNumVertMerged() - 1);
                    }

                    // The child is reset to a standalone first-of-merge cell with a count of 1.
                    // The scan below then grows its count again.
                    cell.setVertMergeParent(null);
                    cell.setNumVertMerged(1);
                    cell.setLastVertMerged(false);
                    cell.setLastVertMergedOnPage(false);
                    var j = 1;
                    // Walks down the rows of the second table. Every cell there still pointing at
                    // the old parent is moved to the new one, and one unit of count shifts from
                    // the old parent to the new.
                    while (j < tableSecond.getNumRows())
                    {
                        var belowRow = tableSecond.getRow(j);
                        var flag = false;
                        var belowCell = default(global::net.obteren.document.element.table.ElementCell);
                        var l = 0;
                        while (l < belowRow.getNumCells())
                        {
                            belowCell = belowRow.getCell(l);
                            if (belowCell.getVertMergeParent() == vertMergeParent)
                            {
                                belowCell.setVertMergeParent(cell);
                                cell.setNumVertMerged(cell.getNumVertMerged() + 1);
                                vertMergeParent.setNumVertMerged(vertMergeParent.getNumVertMerged() - 1);
                                flag = true;
                            }

                            l++;
                        }

                        // A merge covers consecutive rows, so the first row with no cell pointing
                        // at the old parent ends the scan.
                        if (!flag)
                        {
                            break;
                        }

                        j++;
                    }

                    // A merge left with fewer than two rows is no longer treated as merged, on
                    // either side of the cut.
                    if (vertMergeParent.getNumVertMerged() < 2)
                    {
                        vertMergeParent.setNotVertMerged();
                    }

                    if (cell.getNumVertMerged() < 2)
                    {
                        cell.setNotVertMerged();
                    }
                }

                k++;
            }
        }

        /// <summary>
        /// Decides whether a table stays whole, moves whole, is cut between rows, or is cut inside
        /// a row. The choice depends on the status of the first row, starting from the remembered
        /// index, whose status is not 3.
        /// </summary>
        private static global::net.obteren.xmlreport.layout.PageBreakHandler.BreakResult breakTable(global::net.obteren.document.element.table.ElementTable table, int breakReason, bool isReportTypeXml, bool isOpenXmlReport)
        {
            // In XML reports, leading body rows with status 4 are promoted to status 3 until the
            // first row with another status. Calculated header rows are skipped without ending the
            // scan.
            if (isReportTypeXml)
            {
                for (var i = 0; i < table.getNumRows(); i++)
                {
                    var row = table.getRow(i);
                    if (row.getProps().isCalculatedHeader())
                    {
                        continue;
                    }

                    if (row.getStatus() != 4)
                    {
                        break;
                    }

                    row.setStatus(3);
                }
            }

            // Takes the status of the first row that is not a calculated header. The status stays
            // 0 if every row is one or the table is empty.
            var status = 0;
            var rowIdx = 0;
            while (rowIdx < table.getNumRows())
            {
                var firstBodyRow = table.getRow(rowIdx);
                if (!firstBodyRow.getProps().isCalculatedHeader())
                {
                    status = firstBodyRow.getStatus();
                    break;
                }

                rowIdx++;
            }

            // When the body starts with status 3 or 2, calculated header rows with status 4 inside
            // the header range are promoted to 3. The range is clipped to the row count.
            if (status == 3 || status == 2)
            {
                var headerRow = 0;
                while (headerRow < global::java.lang.Math.min(table.getNumRows(), table.getNumHeaderRows()))
                {
                    var calcHeaderRow = table.getRow(headerRow);
                    if (calcHeaderRow.getProps().isCalculatedHeader() && calcHeaderRow.getStatus() == 4)
                    {
                        calcHeaderRow.setStatus(3);
                    }

                    headerRow++;
                }
            }

            var breakResult = new PageBreakHandler.BreakResult();
            var rowAtBreak = default(global::net.obteren.document.element.table.ElementRow);
            // Scanning starts at the index remembered for this table, or at 0. breakRow ends at
            // the first row whose status is not 3, or at the row count. In that second case
            // rowAtBreak may stay null, but the check below then returns before it is used.
            var breakRow = ((global::java.lang.Integer)global::net.obteren.xmlreport.layout.PageBreakHandler.tableBreakIndices.getOrDefault(global::java.lang.Integer.valueOf(table.getReferenceId()), global::java.lang.Integer.valueOf(0))).intValue();
            while (breakRow < table.getNumRows())
            {
                rowAtBreak = table.getRow(breakRow);
                if (rowAtBreak.getStatus() != 3)
                {
                    break;
                }

                breakRow++;
            }

            // Breaks with reason 5 or 6 do not update the remembered start row.
            if (breakReason != 5 && breakReason != 6)
            {
                global::net.obteren.xmlreport.layout.PageBreakHandler.tableBreakIndices.put(global::java.lang.Integer.valueOf(table.getReferenceId()), global::java.lang.Integer.valueOf(breakRow));
            }

            // Every row from the start index has status 3, so the whole table stays. A page break
            // is also kept on the current page (offset 2). Any other break goes to the next page
            // (offset 1).
            if (breakRow >= table.getNumRows())
            {
                breakResult.elements.add(table);
                var elementBreak = new global::net.obteren.document.element.ElementBreak(breakReason);
                breakResult.elements.add(elementBreak);
                breakResult.offsetNextPage = (!elementBreak.isPageBreak()) ? 1 : 2;
                return breakResult;
            }

            // A row whose status is neither 1 nor 4 is cut inside itself. The table is split after
            // that row, and a continuation row is placed at index 0 of the second table.
            if (rowAtBreak.getStatus() != 1 && rowAtBreak.getStatus() != 4)
            {
                var secondElementTable = global::net.obteren.xmlreport.layout.PageBreakHandler.splitTable(table, breakRow + 1, isOpenXmlReport);
                var rowContinued = rowAtBreak.duplicate(3, 0);
                rowAtBreak.setNextPage(rowContinued);
                rowContinued.setPreviousPage(rowAtBreak);
                secondElementTable.addRow(0, rowContinued);
                rowAtBreak.setBreakWithin(true);
                // splitRow fills the continuation row's cells with the next-page halves of
                // rowAtBreak's cell bodies. This must run before splitVerticalMerges, which reads
                // the second table's first row.
                global::net.obteren.xmlreport.layout.PageBreakHandler.splitRow(rowAtBreak, rowContinued, isOpenXmlReport);
                global::net.obteren.xmlreport.layout.PageBreakHandler.splitVerticalMerges(secondElementTable, table.getLastRow(), false, isOpenXmlReport);
                var i = 0;
                // Merged child cells in the cut row now end their merge on this page.
                while (i < rowAtBreak.getNumCells())
                {
                    var cell = rowAtBreak.getCell(i);
                    if (cell.isChildVertMerged())
                    {
                        cell.setLastVertMerged(true);
                    }

                    i++;
                }

                // Header rows are repeated only when shouldInsertHeaderAfterRowSplit allows it. It
                // is called with breakRow, not with the split index.
                if (global::net.obteren.xmlreport.layout.PageBreakHandler.shouldInsertHeaderAfterRowSplit(table, breakRow))
                {
                    global::net.obteren.xmlreport.layout.PageBreakHandler.insertHeaderRows(secondElementTable);
                }

                secondElementTable.updateRowIndexes();
                secondElementTable.updateFirstNonHeaderRowIndex();
                // After the row is recalculated, its original top edge is kept. If the new y moved
                // down, setTop is called with the old top; otherwise y is simply assigned back.
                var top = rowAtBreak.getRect().y;
                rowAtBreak.calcRect(table, true, true, false);
                if (rowAtBreak.getRect().y > top)
                {
                    rowAtBreak.getRect().setTop(top);
                }
                else
                {
                    rowAtBreak.getRect().y = top;
                }

                rowContinued.calcRect(secondElementTable, false, false, false);
                table.calcNumColumns();
                secondElementTable.calcNumColumns();
                breakResult.elements.add(table);
                breakResult.elements.add(new global::net.obteren.document.element.ElementBreak(breakReason));
                breakResult.elements.add(secondElementTable);
                // The first table and the break stay on this page, and the second table starts the
                // next.
                breakResult.offsetNextPage = 2;
                return breakResult;
            }

            // afterPageBreak is 1 only when the element just before the table is a page break.
            var afterPageBreak = (!(table.getPrev() is global::net.obteren.document.element.ElementBreak) || !((global::net.obteren.document.element.ElementBreak)table.getPrev()).isPageBreak()) ? 0 : 1;
            // elements is still empty at this point, so breakFirstElem is set whenever the reason
            // is 2 and the table does not follow a page break.
            if (breakResult.elements.isEmpty() && breakReason == 2 && afterPageBreak == 0)
            {
                breakResult.breakFirstElem = true;
            }

            // The break falls on a row boundary after at least one row, so the rows from breakRow
            // on move to a new table. rowSplit is true here because whole rows left the merges.
            if (breakRow != 0)
            {
                var secondElementTable = global::net.obteren.xmlreport.layout.PageBreakHandler.splitTable(table, breakRow, isOpenXmlReport);
                var lastRow = table.getLastRow();
                var rowIndex = lastRow.getRowIndex();
                global::net.obteren.xmlreport.layout.PageBreakHandler.splitVerticalMerges(secondElementTable, lastRow, true, isOpenXmlReport);
                // The first table's last row gets break-after value 2, unless it already holds 1.
                if (table.getLastRow().getBreakAfter() != 1)
                {
                    table.getLastRow().setBreakAfter(2);
                }

                // The last row's rect is recalculated, along with the rects of merge cells that
                // continue on the next page. calculateVertMergeCellHeights then fits the merged
                // heights to the last row's new height.
                lastRow.calcRect(table, false, true, false);
                var i = 0;
                while (i < lastRow.getNumCells())
                {
                    var lastRowCell = lastRow.getCell(i);
                    if (lastRowCell.isChildVertMerged() && lastRowCell.isVertMergeContinuesOnNextPage())
                    {
                        global::net.obteren.xmlreport.layout.TableHandler.calculateFirstVertMergeCellRect(lastRowCell, table, rowIndex);
                    }

                    i++;
                }

                global::net.obteren.xmlreport.layout.TableHandler.calculateVertMergeCellHeights(table, lastRow, lastRow.getRect().getHeight(), rowIndex == 0, true);
                // Headers are repeated when the cut falls past the header rows or explicit header
                // indices exist. Even then they are only added if some row of the second table is
                // not empty.
                if ((table.getNumHeaderRows() > 0 && breakRow > table.getNumHeaderRows()) || table.getProps().getHeaderRowIndices() != null)
                {
                    var flag = true;
                    var j = 0;
                    while (j < secondElementTable.getNumRows())
                    {
                        if (!secondElementTable.getRow(j).isEmpty(true))
                        {
                            flag = false;
                        }

                        j++;
                    }

                    if (!flag)
                    {
                        global::net.obteren.xmlreport.layout.PageBreakHandler.insertHeaderRows(secondElementTable);
                    }
                }

                secondElementTable.updateFirstNonHeaderRowIndex();
                breakResult.elements.add(table);
                breakResult.elements.add(new global::net.obteren.document.element.ElementBreak(breakReason));
                breakResult.elements.add(secondElementTable);
                breakResult.offsetNextPage = 2;
                return breakResult;
            }

            // breakRow is 0, so the whole table moves. Only the break stays on this page (offset
            // 1).
            breakResult.elements.add(new global::net.obteren.document.element.ElementBreak(breakReason));
            breakResult.elements.add(table);
            breakResult.offsetNextPage = 1;
            return breakResult;
        }

        /// <summary>
        /// Elements with status 3 stay whole on this page, followed by the break. Elements with
        /// status 1 move whole after the break. Elements that cannot be split are kept with a
        /// trailing break. Anything else is duplicated, and its body children are divided between
        /// the original and the duplicate.
        /// </summary>
        private static global::net.obteren.xmlreport.layout.PageBreakHandler.BreakResult breakParaOrControl(global::net.obteren.document.element.Element el, int reason, bool isReportTypeXml, bool isOpenXmlReport)
        {
            var breakResult = new PageBreakHandler.BreakResult();
            var elementBreak = new global::net.obteren.document.element.ElementBreak(reason);
            if (el.getStatus() == 3)
            {
                breakResult.elements.add(el);
                breakResult.elements.add(elementBreak);
                breakResult.offsetNextPage = 2;
                return breakResult;
            }

            if (el.getStatus() == 1)
            {
                breakResult.elements.add(elementBreak);
                breakResult.elements.add(el);
                breakResult.offsetNextPage = 1;
                return breakResult;
            }

            if (!(el is global::net.obteren.document.element.IElementPageBreak))
            {
                breakResult.elements.add(el);
                breakResult.elements.add(elementBreak);
                breakResult.offsetNextPage = 2;
                return breakResult;
            }

            // The duplicate becomes the next-page part and is linked back to el. Its own next link
            // is cleared so it ends the chain for now.
            var element = el.duplicate(3, 0);
            ((global::net.obteren.document.element.IElementPageBreak)el).setNextPage(element);
            ((global::net.obteren.document.element.IElementPageBreak)element).setPreviousPage(el);
            ((global::net.obteren.document.element.IElementPageBreak)element).setNextPage(null);
            // ch holds the last kept ElementChar before the cut. wst holds a character moved back
            // from the start of the next-page part. atStart stays true until something is kept on
            // this page, and flag marks that the cut has been passed.
            var ch = default(global::net.obteren.document.element.ElementChar);
            var arrayList = new global::java.util.ArrayList();
            var elementBody = ((global::net.obteren.document.IElementBody)element).getElementBody();
            var flag = false;
            var atStart = true;
            var wst = default(global::net.obteren.document.element.ElementChar);
            var enumerator = ((global::net.obteren.document.IElementBody)el).getElementBody().iterator();
            while (enumerator.hasNext())
            {
                var child = (global::net.obteren.document.element.Element)enumerator.next();
                // A table child with status 0 gets status 2, so it is broken recursively below
                // instead of moving whole.
                if (child is global::net.obteren.document.element.table.ElementTable && child.getStatus() == 0)
                {
                    child.setStatus(2);
                }

                // Children with status 3 stay in el only until the first child is removed. Once
                // flag is set, later children take the removal branch even if their status is 3.
                if (child.getStatus() == 3 && !flag)
                {
                    if (child is global::net.obteren.document.element.ElementChar)
                    {
                        ch = (global::net.obteren.document.element.ElementChar)child;
                    }

                    atStart = false;
                }
                else if (child is global::net.obteren.document.element.ElementChar && child.getStatus() == 1 && child.Equals(((global::net.obteren.document.IElementBody)el).getElementBody().getFirst()))
                {
                    child.setStatus(3);
                    ch = (global::net.obteren.document.element.ElementChar)child;
                    atStart = false;
                }
                else
                {
                    // Removal goes through the iterator because the body is being iterated.
                    // Anything that must go back into el is collected in arrayList and appended
                    // after the loop.
                    enumerator.remove();
                    flag = true;
                    // If the first removed child after a kept character is not a character or an
                    // end of line, a copy of that character with status 1 is put at the front of
                    // the next-page body. A character child just clears ch.
                    if (ch != null)
                    {
                        if (child is global::net.obteren.document.element.ElementChar)
                        {
                            ch = null;
                        }
                        else if (!(child is global::net.obteren.document.element.ElementEoln))
                        {
                            ch = ch.duplicate(3, 1);
                            ch.setStatus(1);
                            elementBody.add(ch);
                            ch = null;
                        }
                    }

                    if (child.getStatus() != 2)
                    {
                        // If nothing has been kept yet, the first removed child is moved back to
                        // this page through arrayList, so the current page is not left empty. A
                        // character is also remembered in wst.
                        if (atStart)
                        {
                            if (child is global::net.obteren.document.element.ElementChar)
                            {
                                wst = (global::net.obteren.document.element.ElementChar)child;
                            }

                            arrayList.add(child);
                            atStart = false;
                        }
                        else
                        {
                            // Before a non-character child is added to the next-page body, a copy
                            // of wst is put in front of it. This happens only if that body is
                            // empty or does not already start with a character, and it happens at
                            // most once.
                            if (!(child is global::net.obteren.document.element.ElementChar) && wst != null && (elementBody.size() == 0 || !(elementBody.getFirst() is global::net.obteren.document.element.ElementChar)))
                            {
                                elementBody.add(new global::net.obteren.document.element.ElementChar(wst));
                                wst = null;
                            }

                            elementBody.add(child);
                        }
                    }
                    else
                    {
                        // A child with status 2 is broken recursively with reason 7. Its head goes
                        // to arrayList and its tail goes to the next-page body.
                        var childResult = global::net.obteren.xmlreport.layout.PageBreakHandler.breakElement(child, 7, isReportTypeXml, isOpenXmlReport);
                        // If nothing is kept yet and the child would move entirely, offset 0 is
                        // raised to 1 so its first piece stays on this page.
                        if (atStart && childResult.offsetNextPage == 0)
                        {
                            global::net.obteren.env.TRAP.trap();
                            childResult.offsetNextPage = 1;
                            atStart = false;
                        }

                        if (childResult.offsetNextPage > 0)
                        {
                            arrayList.addAll(childResult.elements.subList(0, childResult.offsetNextPage));
                        }

                        if (childResult.elements.size() > childResult.offsetNextPage)
                        {
                            if (!(childResult.elements.get(childResult.offsetNextPage) is global::net.obteren.document.element.ElementChar) && wst != null && (elementBody.size() == 0 || !(elementBody.getFirst() is global::net.obteren.document.element.ElementChar)))
                            {
                                elementBody.add(new global::net.obteren.document.element.ElementChar(wst));
                                wst = null;
                            }

                            elementBody.addAll(childResult.elements.subList(childResult.offsetNextPage, childResult.elements.size()));
                        }
                    }
                }
            }

            // Appending after the loop avoids changing el's body while its iterator is in use.
            if (arrayList.size() > 0)
            {
                ((global::net.obteren.document.IElementBody)el).getElementBody().addAll(arrayList);
            }

            if (el is global::net.obteren.document.element.ElementPara)
            {
                ((global::net.obteren.document.element.ElementPara)el).recalcRect(false);
            }

            // Both paragraphs get their rects recalculated. If the original paragraph starts with
            // text, the continuation's bullet is cleared.
            if (element is global::net.obteren.document.element.ElementPara)
            {
                ((global::net.obteren.document.element.ElementPara)element).recalcRect(false);
                if (((global::net.obteren.document.element.ElementPara)el).startsWithText())
                {
                    ((global::net.obteren.document.element.ElementPara)element).setBullet(null);
                }
            }

            // The original stays with the break on this page (offset 2), and the duplicate starts
            // the next page.
            breakResult.elements.add(el);
            breakResult.elements.add(elementBreak);
            breakResult.elements.add(element);
            breakResult.offsetNextPage = 2;
            return breakResult;
        }

        /// <summary>
        /// Copies the first-page table's header rows onto the front of a continuation table. The
        /// table must have a previous page, as splitTable sets. The chain of previous pages is
        /// followed back to the first table.
        /// </summary>
        public static void insertHeaderRows(global::net.obteren.document.element.table.ElementTable table)
        {
            var firstPageTable = table.getPreviousPage();
            while (firstPageTable.getPreviousPage() != null)
            {
                firstPageTable = firstPageTable.getPreviousPage();
            }

            // A first-page table with no rows beyond its headers has nothing to repeat.
            if (firstPageTable.getNumRows() <= firstPageTable.getNumHeaderRows())
            {
                return;
            }

            int firstheaderrow;
            int lastheaderrow;
            // Without explicit indices the range is rows 0 to header count minus 1, clipped to the
            // last row. With indices, the first-page table's pair gives the first and last rows.
            // For example, indices [2, 3] copy rows 2 and 3 to positions 0 and 1.
            if (table.getProps().getHeaderRowIndices() == null)
            {
                firstheaderrow = 0;
                global::net.obteren.env.TRAP.trap(firstPageTable.getNumRows() < firstPageTable.getNumHeaderRows());
                lastheaderrow = global::java.lang.Math.min(firstPageTable.getNumRows() - 1, firstPageTable.getNumHeaderRows() - 1);
            }
            else
            {
                firstheaderrow = firstPageTable.getProps().getHeaderRowIndices()[0];
                global::net.obteren.env.TRAP.trap(firstPageTable.getNumRows() < firstPageTable.getProps().getHeaderRowIndices()[1]);
                lastheaderrow = global::java.lang.Math.min(firstPageTable.getNumRows() - 1, firstPageTable.getProps().getHeaderRowIndices()[1]);
            }

            for (var i = firstheaderrow; i <= lastheaderrow; i++)
            {
                var row = firstPageTable.getRow(i).duplicate(3, 3);
                row.setDuplicatedHeader(true);
                table.addRow(i - firstheaderrow, row);
            }

            // The copied headers hold merge links to first-page cells, so merged child cells in
            // rows 1 to num are pointed back at cells in this table. num is clipped so that it
            // never passes the table's last row.
            var num = global::java.lang.Math.min(lastheaderrow - firstheaderrow + 1, table.getNumRows() - 1);
            for (var j = 1; j <= num; j++)
            {
                var pageRow = table.getRow(j);
                for (var k = 0; k < pageRow.getNumCells(); k++)
                {
                    var cell = pageRow.getCell(k);
                    if (!cell.isChildVertMerged())
                    {
                        continue;
                    }

                    global::net.obteren.env.TRAP.trap(table.getProps().getHeaderRowIndices() != null);
                    var l = 0;
                    // Searches first-page rows before j for the cell whose reference id matches
                    // the current parent. The cell at the same row and column here becomes the new
                    // parent. Setting l to j ends the search after the match.
                    while (l < j)
                    {
                        if (l >= firstPageTable.getNumRows())
                        {
                            global::net.obteren.env.TRAP.trap();
                        }
                        else
                        {
                            var firstPageRow = firstPageTable.getRow(l);
                            for (var m = 0; m < firstPageRow.getNumCells(); m++)
                            {
                                var firstPageCell = firstPageRow.getCell(m);
                                if (firstPageCell.getReferenceId() != cell.getVertMergeParent().getReferenceId())
                                {
                                    continue;
                                }

                                cell.setVertMergeParent(table.getRow(l).getCell(m));
                                l = j;
                                break;
                            }
                        }

                        l++;
                    }
                }
            }
        }

        /// <summary>
        /// Fills newRow with linked duplicates of row's cells, in the same order. A cell that
        /// starts a vertical merge does not have its body split; its duplicate becomes a merge
        /// child with a count of 0.
        /// </summary>
        private static void splitRow(global::net.obteren.document.element.table.ElementRow row, global::net.obteren.document.element.table.ElementRow newRow, bool isReportTypeOpenXml)
        {
            var i = 0;
            while (i < row.getNumCells())
            {
                var cell = row.getCell(i);
                var newCell = cell.duplicate(3, 0);
                cell.setNextPage(newCell);
                newCell.setPreviousPage(cell);
                if (cell.isFirstVertMerged())
                {
                    newCell.setVertMergeParent(cell);
                    newCell.setNumVertMerged(0);
                }

                if (!cell.isFirstVertMerged())
                {
                    // Other cells split their bodies. The current-page half stays in the original
                    // cell and the rest goes to the duplicate.
                    var array = PageBreakHandler.breakBody(cell.getBody(), 3, false, isReportTypeOpenXml);
                    cell.getBody().clear();
                    cell.getBody().addAll(array[0]);
                    // A cell that is not a merge child and whose kept half does not already end in
                    // a break gets an ElementBreak with reason 3 appended. This also happens when
                    // the kept half is empty.
                    if (array[0].size() == 0 || !(array[0].getLast() is global::net.obteren.document.element.ElementBreak))
                    {
                        if (!cell.isChildVertMerged())
                        {
                            cell.getBody().add(new global::net.obteren.document.element.ElementBreak(3));
                        }
                    }

                    newCell.getBody().addAll(array[1]);
                }

                newRow.addCell(newCell);
                i++;
            }
        }

        /// <summary>
        /// Header rows are repeated after a row split when the row lies at or past the header
        /// count, or when explicit header indices exist. The split must also not be unproductive.
        /// With 2 header rows, row index 1 qualifies only through explicit indices.
        /// </summary>
        private static bool shouldInsertHeaderAfterRowSplit(global::net.obteren.document.element.table.ElementTable table, int rowIndex)
        {
            return (((table.getNumHeaderRows() > 0 && rowIndex >= table.getNumHeaderRows()) || table.getProps().getHeaderRowIndices() != null) && !PageBreakHandler.unproductiveRowSplit(table)) ? true : false;
        }

        /// <summary>
        /// A split is unproductive when exactly one non-header row exists and the last row reports
        /// only a cell break. For example, a table with 3 rows and 2 headers whose last row holds
        /// only a cell break.
        /// </summary>
        private static bool unproductiveRowSplit(global::net.obteren.document.element.table.ElementTable table)
        {
            var num = table.getNumRows() - table.getNumHeaderRows() != 1 ? 0 : 1;
            return num != 0 && table.getLastRow().isOnlyCellBreak();
        }

        /// <summary>
        /// Divides a body into current-page content in index 0 and next-page content in index 1.
        /// Status 3 goes to index 0, status 2 is broken recursively at its offset, and every other
        /// status goes to index 1.
        /// </summary>
        private static global::net.obteren.document.ListBody[] breakBody(global::net.obteren.document.ListBody lb, int reason, bool isReportTypeXml, bool isOpenXmlReport)
        {
            var array = new global::net.obteren.document.ListBody[2]
            {
                new global::net.obteren.document.ListBody(), new global::net.obteren.document.ListBody()
            };
            var enumerator = lb.iterator();
            while (enumerator.hasNext())
            {
                var element = (global::net.obteren.document.element.Element)enumerator.next();
                if (element.getStatus() == 3)
                {
                    array[0].add(element);
                }
                else if (element.getStatus() != 2)
                {
                    array[1].add(element);
                }
                else
                {
                    var breakResult = PageBreakHandler.breakElement(element, reason, isReportTypeXml, isOpenXmlReport);
                    if (breakResult.offsetNextPage > 0)
                    {
                        array[0].addAll(breakResult.elements.subList(0, breakResult.offsetNextPage));
                    }

                    if (breakResult.elements.size() > breakResult.offsetNextPage)
                    {
                        array[1].addAll(breakResult.elements.subList(breakResult.offsetNextPage, breakResult.elements.size()));
                    }
                }
            }

            return array;
        }

        /// <summary>
        /// Holds an ordered list of elements. Entries before offsetNextPage stay on the current
        /// page, and the rest begin the next page.
        /// </summary>
        internal class BreakResult : global::System.Object
        {
            internal int offsetNextPage;

            internal int offsetThisPage;

            /// <summary>
            /// Set by breakTable when a table that does not follow a page break is broken with
            /// reason 2.
            /// </summary>
            internal bool breakFirstElem;

            internal global::java.util.List elements;

            internal BreakResult()
            {
                this.elements = new global::java.util.ArrayList();
            }
        }

    }
}
