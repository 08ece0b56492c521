namespace net.obteren.xmlreport.layout
{
    public class PageBreakHandler : global::System.Object
    {
        private static global::java.util.Map tableBreakIndices;

        static PageBreakHandler()
        {
            global::net.obteren.xmlreport.layout.PageBreakHandler.tableBreakIndices = new global::java.util.HashMap();
        }

        internal static PageBreakHandler.BreakResult breakElement(global::net.obteren.document.element.Element el, int reason, bool isReportTypeXml, bool isOpenXmlReport)
        {
            if (el is global::net.obteren.document.element.ElementBreak && ((global::net.obteren.document.element.ElementBreak)el).getBreakType() == 1)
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

        public static global::net.obteren.document.element.table.ElementTable splitTable(global::net.obteren.document.element.table.ElementTable table, int rowIndex, bool isOpenXmlReport)
        {
            var num = isOpenXmlReport ? 1 : 0;
            var secondElementTable = table.duplicate(3, 0);
            table.setNextPage(secondElementTable);
            secondElementTable.setPreviousPage(table);
            secondElementTable.setTableSplit(true);
            table.moveRows(secondElementTable, rowIndex, table.getNumRows());
            var i = 0;
            while (i < table.getLastRow().getNumCells())
            {
                var cell = table.getLastRow().getCell(i);
                cell.clearCache();
                i++;
            }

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

            if (num != 0 && table.getProps().ltr != null && !table.getProps().ltr.booleanValue() && table.isRowsReversed())
            {
                table.reverseCells();
            }

            return secondElementTable;
        }

        public static void splitVerticalMerges(global::net.obteren.document.element.table.ElementTable tableSecond, global::net.obteren.document.element.table.ElementRow lastRowInFirstTable, bool rowSplit, bool isReportTypeOpenXml)
        {
            var num = isReportTypeOpenXml ? 1 : 0;
            var row = tableSecond.getRow(0);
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
                        var array = PageBreakHandler.breakBody(vertMergeParent.getBody(), 3, false, num != 0);
                        vertMergeParent.getBody().clear();
                        vertMergeParent.getBody().addAll(array[0]);
                        cell.getBody().addAll(array[1]);
                    }

                    if (rowSplit)
                    {
                        vertMergeParent.setNumVertMerged(vertMergeParent.getNumVertMerged() - 1);
                    }

                    cell.setVertMergeParent(null);
                    cell.setNumVertMerged(1);
                    cell.setLastVertMerged(false);
                    cell.setLastVertMergedOnPage(false);
                    var j = 1;
                    while (j < tableSecond.getNumRows())
                    {
                        var row2 = tableSecond.getRow(j);
                        var flag = false;
                        var cell2 = default(global::net.obteren.document.element.table.ElementCell);
                        var l = 0;
                        while (l < row2.getNumCells())
                        {
                            cell2 = row2.getCell(l);
                            if (cell2.getVertMergeParent() == vertMergeParent)
                            {
                                cell2.setVertMergeParent(cell);
                                cell.setNumVertMerged(cell.getNumVertMerged() + 1);
                                vertMergeParent.setNumVertMerged(vertMergeParent.getNumVertMerged() - 1);
                                flag = true;
                            }

                            l++;
                        }

                        if (!flag)
                        {
                            break;
                        }

                        j++;
                    }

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

        private static global::net.obteren.xmlreport.layout.PageBreakHandler.BreakResult breakTable(global::net.obteren.document.element.table.ElementTable table, int breakReason, bool isReportTypeXml, bool isOpenXmlReport)
        {
            var num = isReportTypeXml ? 1 : 0;
            var breakReason2 = isOpenXmlReport ? 1 : 0;
            if (num != 0)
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

            var status = 0;
            var rowIdx = 0;
            while (rowIdx < table.getNumRows())
            {
                var row2 = table.getRow(rowIdx);
                if (!row2.getProps().isCalculatedHeader())
                {
                    status = row2.getStatus();
                    break;
                }

                rowIdx++;
            }

            if (status == 3 || status == 2)
            {
                var headerRow = 0;
                while (headerRow < global::java.lang.Math.min(table.getNumRows(), table.getNumHeaderRows()))
                {
                    var row3 = table.getRow(headerRow);
                    if (row3.getProps().isCalculatedHeader() && row3.getStatus() == 4)
                    {
                        row3.setStatus(3);
                    }

                    headerRow++;
                }
            }

            var breakResult = new PageBreakHandler.BreakResult();
            var row4 = default(global::net.obteren.document.element.table.ElementRow);
            var breakRow = ((global::java.lang.Integer)global::net.obteren.xmlreport.layout.PageBreakHandler.tableBreakIndices.getOrDefault(global::java.lang.Integer.valueOf(table.getReferenceId()), global::java.lang.Integer.valueOf(0))).intValue();
            while (breakRow < table.getNumRows())
            {
                row4 = table.getRow(breakRow);
                if (row4.getStatus() != 3)
                {
                    break;
                }

                breakRow++;
            }

            if (breakReason != 5 && breakReason != 6)
            {
                global::net.obteren.xmlreport.layout.PageBreakHandler.tableBreakIndices.put(global::java.lang.Integer.valueOf(table.getReferenceId()), global::java.lang.Integer.valueOf(breakRow));
            }

            if (breakRow >= table.getNumRows())
            {
                breakResult.elements.add(table);
                var elementBreak = new global::net.obteren.document.element.ElementBreak(breakReason);
                breakResult.elements.add(elementBreak);
                breakResult.offsetNextPage = (!elementBreak.isPageBreak()) ? 1 : 2;
                return breakResult;
            }

            if (row4.getStatus() != 1 && row4.getStatus() != 4)
            {
                var secondElementTable = global::net.obteren.xmlreport.layout.PageBreakHandler.splitTable(table, breakRow + 1, breakReason2 != 0);
                var row5 = row4.duplicate(3, 0);
                row4.setNextPage(row5);
                row5.setPreviousPage(row4);
                secondElementTable.addRow(0, row5);
                row4.setBreakWithin(true);
                global::net.obteren.xmlreport.layout.PageBreakHandler.splitRow(row4, row5, breakReason2 != 0);
                global::net.obteren.xmlreport.layout.PageBreakHandler.splitVerticalMerges(secondElementTable, table.getLastRow(), false, breakReason2 != 0);
                var i = 0;
                while (i < row4.getNumCells())
                {
                    var cell = row4.getCell(i);
                    if (cell.isChildVertMerged())
                    {
                        cell.setLastVertMerged(true);
                    }

                    i++;
                }

                if (global::net.obteren.xmlreport.layout.PageBreakHandler.shouldInsertHeaderAfterRowSplit(table, breakRow))
                {
                    global::net.obteren.xmlreport.layout.PageBreakHandler.insertHeaderRows(secondElementTable);
                }

                secondElementTable.updateRowIndexes();
                secondElementTable.updateFirstNonHeaderRowIndex();
                var top = row4.getRect().y;
                row4.calcRect(table, true, true, false);
                if (row4.getRect().y > top)
                {
                    row4.getRect().setTop(top);
                }
                else
                {
                    row4.getRect().y = top;
                }

                row5.calcRect(secondElementTable, false, false, false);
                table.calcNumColumns();
                secondElementTable.calcNumColumns();
                breakResult.elements.add(table);
                breakResult.elements.add(new global::net.obteren.document.element.ElementBreak(breakReason));
                breakResult.elements.add(secondElementTable);
                breakResult.offsetNextPage = 2;
                return breakResult;
            }

            var afterPageBreak = (!(table.getPrev() is global::net.obteren.document.element.ElementBreak) || !((global::net.obteren.document.element.ElementBreak)table.getPrev()).isPageBreak()) ? 0 : 1;
            if (breakResult.elements.isEmpty() && breakReason == 2 && afterPageBreak == 0)
            {
                breakResult.breakFirstElem = true;
            }

            if (breakRow != 0)
            {
                var secondElementTable2 = global::net.obteren.xmlreport.layout.PageBreakHandler.splitTable(table, breakRow, breakReason2 != 0);
                var lastRow = table.getLastRow();
                var rowIndex = lastRow.getRowIndex();
                global::net.obteren.xmlreport.layout.PageBreakHandler.splitVerticalMerges(secondElementTable2, lastRow, true, breakReason2 != 0);
                if (table.getLastRow().getBreakAfter() != 1)
                {
                    table.getLastRow().setBreakAfter(2);
                }

                lastRow.calcRect(table, false, true, false);
                var i = 0;
                while (i < lastRow.getNumCells())
                {
                    var cell2 = lastRow.getCell(i);
                    if (cell2.isChildVertMerged() && cell2.isVertMergeContinuesOnNextPage())
                    {
                        global::net.obteren.xmlreport.layout.TableHandler.calculateFirstVertMergeCellRect(cell2, table, rowIndex);
                    }

                    i++;
                }

                global::net.obteren.xmlreport.layout.TableHandler.calculateVertMergeCellHeights(table, lastRow, lastRow.getRect().getHeight(), rowIndex == 0, true);
                if ((table.getNumHeaderRows() > 0 && breakRow > table.getNumHeaderRows()) || table.getProps().getHeaderRowIndices() != null)
                {
                    var flag = true;
                    var j = 0;
                    while (j < secondElementTable2.getNumRows())
                    {
                        if (!secondElementTable2.getRow(j).isEmpty(true))
                        {
                            flag = false;
                        }

                        j++;
                    }

                    if (!flag)
                    {
                        global::net.obteren.xmlreport.layout.PageBreakHandler.insertHeaderRows(secondElementTable2);
                    }
                }

                secondElementTable2.updateFirstNonHeaderRowIndex();
                breakResult.elements.add(table);
                breakResult.elements.add(new global::net.obteren.document.element.ElementBreak(breakReason));
                breakResult.elements.add(secondElementTable2);
                breakResult.offsetNextPage = 2;
                return breakResult;
            }

            breakResult.elements.add(new global::net.obteren.document.element.ElementBreak(breakReason));
            breakResult.elements.add(table);
            breakResult.offsetNextPage = 1;
            return breakResult;
        }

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

            var element = el.duplicate(3, 0);
            ((global::net.obteren.document.element.IElementPageBreak)el).setNextPage(element);
            ((global::net.obteren.document.element.IElementPageBreak)element).setPreviousPage(el);
            ((global::net.obteren.document.element.IElementPageBreak)element).setNextPage(null);
            var ch = default(global::net.obteren.document.element.ElementChar);
            var arrayList = new global::java.util.ArrayList();
            var elementBody = ((global::net.obteren.document.IElementBody)element).getElementBody();
            var flag = false;
            var atStart = true;
            var wst = default(global::net.obteren.document.element.ElementChar);
            var enumerator = ((global::net.obteren.document.IElementBody)el).getElementBody().iterator();
            while (enumerator.hasNext())
            {
                var element2 = (global::net.obteren.document.element.Element)enumerator.next();
                if (element2 is global::net.obteren.document.element.table.ElementTable && element2.getStatus() == 0)
                {
                    element2.setStatus(2);
                }

                if (element2.getStatus() == 3 && !flag)
                {
                    if (element2 is global::net.obteren.document.element.ElementChar)
                    {
                        ch = (global::net.obteren.document.element.ElementChar)element2;
                    }

                    atStart = false;
                }
                else if (element2 is global::net.obteren.document.element.ElementChar && element2.getStatus() == 1 && element2.Equals(((global::net.obteren.document.IElementBody)el).getElementBody().getFirst()))
                {
                    element2.setStatus(3);
                    ch = (global::net.obteren.document.element.ElementChar)element2;
                    atStart = false;
                }
                else
                {
                    enumerator.remove();
                    flag = true;
                    if (ch != null)
                    {
                        if (element2 is global::net.obteren.document.element.ElementChar)
                        {
                            ch = null;
                        }
                        else if (!(element2 is global::net.obteren.document.element.ElementEoln))
                        {
                            ch = ch.duplicate(3, 1);
                            ch.setStatus(1);
                            elementBody.add(ch);
                            ch = null;
                        }
                    }

                    if (element2.getStatus() != 2)
                    {
                        if (atStart)
                        {
                            if (element2 is global::net.obteren.document.element.ElementChar)
                            {
                                wst = (global::net.obteren.document.element.ElementChar)element2;
                            }

                            arrayList.add(element2);
                            atStart = false;
                        }
                        else
                        {
                            if (!(element2 is global::net.obteren.document.element.ElementChar) && wst != null && (elementBody.size() == 0 || !(elementBody.getFirst() is global::net.obteren.document.element.ElementChar)))
                            {
                                elementBody.add(new global::net.obteren.document.element.ElementChar(wst));
                                wst = null;
                            }

                            elementBody.add(element2);
                        }
                    }
                    else
                    {
                        var breakResult2 = global::net.obteren.xmlreport.layout.PageBreakHandler.breakElement(element2, 7, isReportTypeXml, isOpenXmlReport);
                        if (atStart && breakResult2.offsetNextPage == 0)
                        {
                            global::net.obteren.env.TRAP.trap();
                            breakResult2.offsetNextPage = 1;
                            atStart = false;
                        }

                        if (breakResult2.offsetNextPage > 0)
                        {
                            arrayList.addAll(breakResult2.elements.subList(0, breakResult2.offsetNextPage));
                        }

                        if (breakResult2.elements.size() > breakResult2.offsetNextPage)
                        {
                            if (!(breakResult2.elements.get(breakResult2.offsetNextPage) is global::net.obteren.document.element.ElementChar) && wst != null && (elementBody.size() == 0 || !(elementBody.getFirst() is global::net.obteren.document.element.ElementChar)))
                            {
                                elementBody.add(new global::net.obteren.document.element.ElementChar(wst));
                                wst = null;
                            }

                            elementBody.addAll(breakResult2.elements.subList(breakResult2.offsetNextPage, breakResult2.elements.size()));
                        }
                    }
                }
            }

            if (arrayList.size() > 0)
            {
                ((global::net.obteren.document.IElementBody)el).getElementBody().addAll(arrayList);
            }

            if (el is global::net.obteren.document.element.ElementPara)
            {
                ((global::net.obteren.document.element.ElementPara)el).recalcRect(false);
            }

            if (element is global::net.obteren.document.element.ElementPara)
            {
                ((global::net.obteren.document.element.ElementPara)element).recalcRect(false);
                if (((global::net.obteren.document.element.ElementPara)el).startsWithText())
                {
                    ((global::net.obteren.document.element.ElementPara)element).setBullet(null);
                }
            }

            breakResult.elements.add(el);
            breakResult.elements.add(elementBreak);
            breakResult.elements.add(element);
            breakResult.offsetNextPage = 2;
            return breakResult;
        }

        public static void insertHeaderRows(global::net.obteren.document.element.table.ElementTable table)
        {
            var table2 = table.getPreviousPage();
            while (table2.getPreviousPage() != null)
            {
                table2 = table2.getPreviousPage();
            }

            if (table2.getNumRows() <= table2.getNumHeaderRows())
            {
                return;
            }

            int firstheaderrow;
            int lastheaderrow;
            if (table.getProps().getHeaderRowIndices() == null)
            {
                firstheaderrow = 0;
                global::net.obteren.env.TRAP.trap(table2.getNumRows() < table2.getNumHeaderRows());
                lastheaderrow = global::java.lang.Math.min(table2.getNumRows() - 1, table2.getNumHeaderRows() - 1);
            }
            else
            {
                firstheaderrow = table2.getProps().getHeaderRowIndices()[0];
                global::net.obteren.env.TRAP.trap(table2.getNumRows() < table2.getProps().getHeaderRowIndices()[1]);
                lastheaderrow = global::java.lang.Math.min(table2.getNumRows() - 1, table2.getProps().getHeaderRowIndices()[1]);
            }

            for (var i = firstheaderrow; i <= lastheaderrow; i++)
            {
                var row = table2.getRow(i).duplicate(3, 3);
                row.setDuplicatedHeader(true);
                table.addRow(i - firstheaderrow, row);
            }

            var num = global::java.lang.Math.min(lastheaderrow - firstheaderrow + 1, table.getNumRows() - 1);
            for (var j = 1; j <= num; j++)
            {
                var row2 = table.getRow(j);
                for (var k = 0; k < row2.getNumCells(); k++)
                {
                    var cell = row2.getCell(k);
                    if (!cell.isChildVertMerged())
                    {
                        continue;
                    }

                    global::net.obteren.env.TRAP.trap(table.getProps().getHeaderRowIndices() != null);
                    var l = 0;
                    while (l < j)
                    {
                        if (l >= table2.getNumRows())
                        {
                            global::net.obteren.env.TRAP.trap();
                        }
                        else
                        {
                            var row3 = table2.getRow(l);
                            for (var m = 0; m < row3.getNumCells(); m++)
                            {
                                var cell2 = row3.getCell(m);
                                if (cell2.getReferenceId() != cell.getVertMergeParent().getReferenceId())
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

        private static void splitRow(global::net.obteren.document.element.table.ElementRow row, global::net.obteren.document.element.table.ElementRow newRow, bool isReportTypeOpenXml)
        {
            var num = isReportTypeOpenXml ? 1 : 0;
            var i = 0;
            while (i < row.getNumCells())
            {
                var cell = row.getCell(i);
                var cell2 = cell.duplicate(3, 0);
                cell.setNextPage(cell2);
                cell2.setPreviousPage(cell);
                if (cell.isFirstVertMerged())
                {
                    cell2.setVertMergeParent(cell);
                    cell2.setNumVertMerged(0);
                }

                if (!cell.isFirstVertMerged())
                {
                    var array = PageBreakHandler.breakBody(cell.getBody(), 3, false, num != 0);
                    cell.getBody().clear();
                    cell.getBody().addAll(array[0]);
                    if (array[0].size() == 0 || !(array[0].getLast() is global::net.obteren.document.element.ElementBreak))
                    {
                        if (!cell.isChildVertMerged())
                        {
                            cell.getBody().add(new global::net.obteren.document.element.ElementBreak(3));
                        }
                    }

                    cell2.getBody().addAll(array[1]);
                }

                newRow.addCell(cell2);
                i++;
            }
        }

        private static bool shouldInsertHeaderAfterRowSplit(global::net.obteren.document.element.table.ElementTable table, int rowIndex)
        {
            return (((table.getNumHeaderRows() > 0 && rowIndex >= table.getNumHeaderRows()) || table.getProps().getHeaderRowIndices() != null) && !PageBreakHandler.unproductiveRowSplit(table)) ? true : false;
        }

        private static bool unproductiveRowSplit(global::net.obteren.document.element.table.ElementTable table)
        {
            var num = table.getNumRows() - table.getNumHeaderRows() != 1 ? 0 : 1;
            return num != 0 && table.getLastRow().isOnlyCellBreak();
        }

        private static global::net.obteren.document.ListBody[] breakBody(global::net.obteren.document.ListBody lb, int reason, bool isReportTypeXml, bool isOpenXmlReport)
        {
            var num = isReportTypeXml ? 1 : 0;
            var isReportTypeOpenXml = isOpenXmlReport ? 1 : 0;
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
                    var breakResult = PageBreakHandler.breakElement(element, reason, num != 0, isReportTypeOpenXml != 0);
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

        internal class BreakResult : global::System.Object
        {
            internal int offsetNextPage;

            internal int offsetThisPage;

            internal bool breakFirstElem;

            internal global::java.util.List elements;

            internal BreakResult()
            {
                this.elements = new global::java.util.ArrayList();
            }
        }

    }
}
