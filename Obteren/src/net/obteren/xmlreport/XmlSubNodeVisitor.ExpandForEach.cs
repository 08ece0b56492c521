using System;
using IKVM.Attributes;
using IKVM.Runtime;

using net.obteren.datasource;
using net.obteren.datasource.xml;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.report.data.exception;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.xmlreport.xsnv;
using net.obteren.xmlreport.xsnv.@foreach;
using Array = System.Array;
using Double = System.Double;
using Exception = System.Exception;
using NumberFormatException = java.lang.NumberFormatException;
using StringBuilder = System.Text.StringBuilder;
using Throwable = System.Exception;

namespace net.obteren.xmlreport
{

public partial class XmlSubNodeVisitor 
    {
        /// <summary>
        /// Expands one foreach tag found inside a table cell and returns where parsing resumes: the
        /// template cell position, the document iterator just past the matching end tag, and the
        /// last destination row and column written. It recurses for nested foreach tags in the same
        /// table. It throws if no end tag for this foreach was reached.
        /// </summary>
        private TableContinueData expandForEach(net.obteren.document.DocIterator lowerCellsDocIterator, net.obteren.xmlreport.xsnv.@foreach.CellDataIterator cellDataIterator, net.obteren.document.DocIterator docIterator, net.obteren.xmlreport.xsnv.@foreach.ForEachTableData forEachTableData, bool blockToLeftOfAnotherBlockForeach) 
        {
            // Nonzero only when called for a block that sits to the right of another block
            // foreach; it keeps later row jumps from resetting the destination column.
            int block = blockToLeftOfAnotherBlockForeach ? 1 : 0;
            // All iterators and the table's cell grid and tag pairs must exist before expansion.
            // Any missing one makes the expansion fail right away instead of partway through the
            // output.
            if (lowerCellsDocIterator == null || cellDataIterator == null || docIterator == null || forEachTableData.cellData == null ||
                forEachTableData.tagPairs == null) {
                throw new DataSourceException("Something terrible has happened and the attempt to process this <foreach> has failed. Apologies.", DataSourceException.UNKNOWN);
            }

            // The iterator must be positioned on the foreach tag itself. The tag is consumed here,
            // so recursive callers must pass an iterator that has not yet moved past it.
            if (!(docIterator.peek() is ForEachTag))
            {
                BaseTag baseTag = docIterator.peek() is BaseTag ? (BaseTag)docIterator.peek() : null;
                throw new TagException(13, "Expected <foreach> for table expansion not found.", baseTag);
            }
            net.obteren.tags.ForEachTag forEachTag = (ForEachTag)docIterator.next();
            DocIterator oldAllDocIterator = null;
            CellDataIterator oldAllCellDataIterator = null;
            // A block placed to the left of another block reads its template table from the cache,
            // not from the lower cells iterator.
            ElementTable originTable = blockToLeftOfAnotherBlockForeach ? liCache.getInnermostTable() : lowerCellsDocIterator.getInnermostTable();
            ElementTable destTable = destBody.getInnermostTable();

            if (forEachTag.isColumnOrder())
                destTable.setContainedColumnExpansion(true);

            bool rowOrder = forEachTag.isRowOrder();

            bool block1 = forEachTag.isBlock();

            // Each block foreach raises the shared nest level once. A block nested in the same
            // cell only raises it when the current level has not already gone past the table's
            // level, so two tags in one cell do not count twice.
            if (block1 && (!isSameCellNestedForeaches(forEachTag, forEachTableData) || currentBlockNestLevel <= forEachTableData.blockNestLevel))
                ++forEachTableData.blockNestLevel;
            currentBlockNestLevel = forEachTableData.blockNestLevel;

            IterPos originStartPos = null;
            IterPos originEndPos = null;
            // Finds this tag's start and end positions in the template. The lookup compares by
            // reference, so only the same tag object matches.
            for (int index = 0; index < forEachTableData.tagPairs.size(); ++index)
            {
                net.obteren.util.TwoTuple tagPair = (net.obteren.util.TwoTuple) forEachTableData.tagPairs.get(index);
                if (((IterPos) tagPair.first).tag == forEachTag)
                {
                    originEndPos = (IterPos) tagPair.second;
                    originStartPos = (IterPos) tagPair.first;
                    break;
                }
            }

            // With no matching pair, the end tag lies outside this table, and a non-legacy order
            // cannot be expanded.
            if (originEndPos == null) {
                throw new TagException(TagException.MISSING_END_FOREACH, 1,
                    "The table contains at least one [ForEach] tag with order other than 'legacy'. In this case, ensure that each [ForEach] tag defined within the Word table has its ending tag ([EndForEach]) inside the same table.",
                    forEachTag, null);
            }

            // save these so we can address the para & char objects as currently defined in the template (if para is added or removed,  the resulting table need to be locater in the proper location)
            net.obteren.document.element.ElementPara prevPara = documentStack.getTopRunStack().getPrevPara();
            ElementChar prevChar = documentStack.getTopRunStack().getPrevChar();

            // Template cell the foreach starts in; row, column and true column (after merges) are
            // kept apart because later checks compare against each one.
            int curLowerCellRow = cellDataIterator.current().row;
            int curLowerCellCol = cellDataIterator.current().column;
            int curLowerCellTrueCol = cellDataIterator.current().trueColumn;

            // cell the table was defined in
            int curDestCellRow = destBody.getRowInd(destBody.getTableDepth());
            // Last cell of the current destination row. With row order it is also the column that
            // every later record resets to.
            int curDestLastCol = destTable.getRow(curDestCellRow).getNumCells() - 1;
            int destRow = curDestCellRow;
            int destLastColumn = curDestLastCol;
            net.obteren.datasource.DataSourceIterator xit = openDataIterator(forEachTag, nodeStack.getTopNode(forEachTag.getDataSourceName()), nodeStack);
            documentStack.pushTagStack(forEachTag, false);
            // With no data records nothing is repeated. The template is only skipped past the
            // matching end tag, and destination cells that were created ahead of time are tidied.
            if (!xit.hasNext())
            {
                closeDataIterator(xit);

                // In column order, or when the end tag is on another row, the destination row
                // already holds an empty cell for the first item. It is removed so that an empty
                // expansion leaves no blank column.
                if (curDestCellRow != originEndPos.rowOn && !rowOrder)
                {
                    // Need to remove the last cell of the row, when the origin table is a custom one
                    ElementCell lastCell = destTable.getRow(curDestCellRow).getCell(curDestLastCol);
                    if (lastCell.isEmpty(true)) {
                        destTable.getRow(curDestCellRow).deleteCells(curDestLastCol, 1);
                        TableBody tableBody = destBody.getTableBody(destBody.getTableOnDepth());
                        // The body's cell index must stay inside the shortened row. For example,
                        // with 3 cells left and an index of 3, it moves back to 2. It never goes
                        // below 0.
                        if (tableBody.getCellInd() >= destTable.getRow(curDestCellRow).getNumCells() &&
                            tableBody.getCellInd() > 0)
                            tableBody.fixCellInd(tableBody.getCellInd() - 1);
                    }
                }

                // Scans a copy positioned at the end tag's cell, so the caller's iterator is moved
                // only through the returned data.
                CellDataIterator cellDataIteratorCopy = cellDataIterator.snapshot();
                cellDataIteratorCopy.row = originEndPos.rowOn;
                cellDataIteratorCopy.column = originEndPos.colOn;
                DocIterator docIteratorCopy =
                    new DocIterator(forEachTableData.cellData[originEndPos.rowOn][originEndPos.colOn].body);
                int nestedForEachCount = 0;
                bool firstForEach = false;
                // Counts nested foreach tags that open after this one, so that the end tag matched
                // is the one that closes this tag. A count below zero means that end tag was
                // found. The tag stack pushed above is popped there.
                while (docIteratorCopy.hasNext())
                {
                    Element elem = docIteratorCopy.next();

                    // Keep track of nested <foreach> tags so that we can go all the way to the closing tag each time.
                    if (elem is ForEachTag)
                    {
                        if (elem == forEachTag)
                            firstForEach = true;
                        else if (firstForEach)
                            ++nestedForEachCount;
                    }
                    else if (elem is EndForEachTag)
                    {
                        --nestedForEachCount;
                        if (nestedForEachCount < 0)
                        {
                            documentStack.popTagStack();
                            break;
                        }
                    }
                }

                int foundForeach = 0;
                // For an empty block, the rest of the end cell and the remaining block cells to
                // the right are still emitted once, so the table keeps its shape.
                if (block1)
                {
                    cellDataIterator.row = originEndPos.rowOn;
                    cellDataIterator.column = originEndPos.colOn;

                    while (docIteratorCopy.hasNext())
                    {
                        Element node = docIteratorCopy.next();

                        // A paragraph in the template cannot open while a destination paragraph is
                        // still open. The open one is closed first.
                        if (node is net.obteren.document.element.ElementPara && destBody.isParagraph())
                            destBody.pop();

                        // Content of skipped cells is dropped, but end-if tags are still visited
                        // so that conditional nesting stays balanced.
                        if (!(node is EndIfTag) && forEachTableData.isIgnored(cellDataIterator.row, cellDataIterator.column))
                            continue;
                        docIteratorCopy = node.accept(this, docIteratorCopy, 0);
                    }

                    int curRow = curLowerCellRow;
                    int nextCellAfterForEach = originEndPos.colOn + 1;
                    int blockEndRow = originEndPos.rowOn;
                    int blockEndCol = forEachTableData.cellData[originEndPos.rowOn].Length - 1;

                    // Cells to the right of the end cell only exist when the end column is not the
                    // last column of the row.
                    if (nextCellAfterForEach < forEachTableData.cellData[curLowerCellRow].Length)
                    {
                        // we have to do this after loop above since we may be messing with destBody based on cell content for blocks
                        int tmpDestRow = curDestCellRow;
                        net.obteren.xmlreport.xsnv.@foreach.BlockCellDataIterator rightCells = new net.obteren.xmlreport.xsnv.@foreach.BlockCellDataIterator(
                            forEachTableData.cellData, curRow, nextCellAfterForEach, blockEndRow, blockEndCol);
                        // The first cell after the block gets special handling. A foreach in it is
                        // expanded recursively as a block to the left of another block. The
                        // furthest destination row it reaches becomes the row this call reports.
                        if (rightCells.hasNext())
                        {
                            TableCellData templateCell = rightCells.next();
                            appendElementCell(forEachTableData.cellData, forEachTableData, lowerCellsDocIterator, rightCells.row,
                                rightCells.column, tmpDestRow, destTable.getRow(tmpDestRow).getNumCells(), block1, rowOrder,
                                false, true);

                            DocIterator cellDocIterator = new DocIterator(
                                forEachTableData.cellData[rightCells.row][rightCells.column].body);
                            while (cellDocIterator.hasNext())
                            {
                                Element peek = cellDocIterator.peek();
                                if (peek is ForEachTag)
                                {
                                    TableContinueData tableContinueData = expandForEach(lowerCellsDocIterator, rightCells, cellDocIterator, forEachTableData, true);

                                    if (tableContinueData.destRow > destRow)
                                    {
                                        destRow = tableContinueData.destRow;
                                        destLastColumn = tableContinueData.destColumn;
                                        foundForeach = 1;
                                    }

                                    break;
                                }

                                cellDocIterator.next();
                                if (!forEachTableData.isIgnored(rightCells.row, rightCells.column))
                                    cellDocIterator = peek.accept(this, cellDocIterator, 0);
                            }

                            templateCell.alreadyProcessed = true;
                        }

                        // Walks the remaining block cells row by row. Moving to a new template row
                        // moves one row down in the destination. It stops at the last existing
                        // destination row instead of adding rows.
                        while (rightCells.hasNext())
                        {
                            int oldRow = rightCells.current().row;
                            TableCellData templateCell = rightCells.next();
                            int newRow = templateCell.row;
                            if (oldRow != newRow)
                            {
                                if (tmpDestRow >= destTable.getNumRows() - 1)
                                    break;
                                ++tmpDestRow;
                            }
                            // A cell already emitted is written again only when it falls on a
                            // different destination row than the starting row.
                            if (!templateCell.alreadyProcessed || curRow != tmpDestRow)
                            {
                                appendElementCell(forEachTableData.cellData, forEachTableData, lowerCellsDocIterator,
                                    rightCells.row, rightCells.column, tmpDestRow,
                                    destTable.getRow(tmpDestRow).getNumCells(), true, rowOrder, false, false);

                                DocIterator cellDocIterator = new DocIterator(
                                    forEachTableData.cellData[rightCells.row][rightCells.column].body);
                                while (cellDocIterator.hasNext())
                                {
                                    Element peek = cellDocIterator.peek();
                                    if (peek is ForEachTag)
                                    {
                                        TableContinueData tableContinueData = expandForEach(lowerCellsDocIterator, rightCells, cellDocIterator, forEachTableData, true);

                                        if (tableContinueData.destRow > destRow)
                                        {
                                            destRow = tableContinueData.destRow;
                                            destLastColumn = tableContinueData.destColumn;
                                            foundForeach = 1;
                                        }

                                        break;
                                    }

                                    cellDocIterator.next();

                                    if (!forEachTableData.isIgnored(rightCells.row, rightCells.column))
                                    {
                                        // Skip the </foreach> tag if the <foreach> it belongs is the one ending the sub table we're parsing
                                        if (forEachTag is ForEachTag && peek is EndForEachTag)
                                            continue;

                                        cellDocIterator = peek.accept(this, cellDocIterator, 0);
                                    }
                                }
                            }

                            templateCell.alreadyProcessed = true;
                        }

                        //Add the cell to curBlockEndRow
                        if (!destDoc.getHeader().isExcelTemplate())
                        {
                            // Outside spreadsheet templates, every row is padded up to the width
                            // of row 0 by cycling block cells. The reset wraps back to the first
                            // block cell when the block runs out.
                            int sizePreviousRow = destTable.getRow(0).getNumCells();
                            for (int row = 1; row < destTable.getNumRows(); ++row)
                            {
                                while (destTable.getRow(row).getTrueNumCells() < sizePreviousRow)
                                {
                                    if (!rightCells.hasNext())
                                        rightCells.reset();

                                    rightCells.next();

                                    appendElementCell(forEachTableData.cellData, forEachTableData, lowerCellsDocIterator,
                                        rightCells.row, rightCells.column, row, destTable.getRow(row).getNumCells(),
                                        false, rowOrder, false, false);
                                }
                            }
                        }
                    }

                    // In column order with no nested foreach having moved the destination down,
                    // enough rows are added for the block's height below the current row. A
                    // skipped end cell counts as one row less.
                    if (!rowOrder && foundForeach == 0)
                    {
                        // go down to 1 row before where would insert next table
                        int tmpDestRow = destRow;
                        int endRow = originEndPos.rowOn;
                        int skipped = forEachTableData.isIgnored(endRow, originEndPos.colOn) ? 1 : 0;
                        int rowCount = endRow - curRow;
                        if (skipped != 0)
                            --rowCount;

                        int endRowInd = tmpDestRow + rowCount;
                        // Example: destination row 4, a block spanning template rows 2 to 5 and a
                        // table with 6 rows. That gives end index 7 and 7 minus 5, so 2 rows are
                        // appended.
                        int numRowsStillNeeded = endRowInd - (destTable.getNumRows() - 1);

                        for (int rowInBlock = 0; rowInBlock < numRowsStillNeeded; ++rowInBlock)
                            appendElementRow(originTable, curRow);

                        int lastRowIndex = destTable.getNumRows() - 1;
                        // The last row is given a cell just before the foreach's start column when
                        // it is still narrower than that column.
                        if (destTable.getRow(lastRowIndex).getNumCells() < originStartPos.colOn) {
                            appendElementCell(forEachTableData.cellData, forEachTableData, lowerCellsDocIterator,
                                originEndPos.rowOn, originStartPos.colOn - 1, destTable.getNumRows() - 1, originStartPos.colOn - 1,
                                block1, rowOrder, true, false);
                        }

                        // A newly added row is reported starting from column 0.
                        if (lastRowIndex > destRow)
                            destLastColumn = 0;
                        destRow = lastRowIndex;
                    }

                    // Leaves the caller's cell iterator at the last cell of the block's end row,
                    // so the caller goes on after the block.
                    cellDataIterator.row = blockEndRow;
                    cellDataIterator.column = blockEndCol;
                    cellDataIteratorCopy = cellDataIterator;

                    // Undoes the nest level raised on entry, since the normal exit path is not
                    // reached.
                    forEachTableData.blockNestLevel--;
                }

                return new TableContinueData(cellDataIteratorCopy, docIteratorCopy, destRow, destLastColumn);
            }


            // In column order, the destination cells to the left of the start column are recorded
            // with their template cells, so vertical merges can be matched across the expansion.
            if (forEachTag.isColumnOrder())
            {
                // save what is currently at this position in the table
                int numCols = Math.Min(curLowerCellCol, destTable.getRow(destRow).getNumCells());

                vMerge.pushEmptyMap();
                for (int col = 0; col < numCols; ++col)
                    vMerge.pushToCurrentMap(
                       forEachTableData.cellData[curLowerCellRow][col].cell, destTable.getRow(destRow).getCell(col));
            }

            int curForEach = 0;
            bool firstRow = true;

            ElementChar lastChar = null;
            ElementPara lastPara = null;
            ElementRow lastRow = null;
            TableContinueData lastContinueData = null;

            // One pass per data record. The record node stays on the node stack while the cell
            // content is visited and is popped and closed at the end of the pass.
            while (xit.hasNext())
            {
                net.obteren.datasource.DataSourceNode xnode = (net.obteren.datasource.DataSourceNode) xit.next();
                ++curForEach;
                nodeStack.pushNodeStack(xnode, forEachTag.getDatasource());

                // Records the template cell and destination cell of this record for vertical merge
                // tracking. Only the first record starts a new merge.
                vMerge.push(forEachTableData.cellData[curLowerCellRow][curLowerCellCol].cell, destTable.getRow(destRow).getCell(destLastColumn), firstRow);
                if (rowOrder == false)      // icol
                    vMerge.setColumnExpandVmergeLast();

                // In column order, each record after the first continues from the paragraph and
                // run recorded after the first record, not from whatever the previous record left.
                if (firstRow == false && rowOrder == false && lastChar != null && lastPara != null)
                {
                    documentStack.getTopRunStack().setPrevChar(lastChar);
                    documentStack.getTopRunStack().setPrevPara(lastPara);
                }

                // if first cell is already where we want to start...
                if (curLowerCellRow == originEndPos.rowOn && curLowerCellCol == originEndPos.colOn)
                {
                    DocIterator cellDocIteratorCopy2 = docIterator.snapshot();
                    while (cellDocIteratorCopy2.hasNext())
                    {
                        Element elem = cellDocIteratorCopy2.peek();

                        if (elem is net.obteren.tags.ForEachTag)
                        {
                            // Check whether this <foreach> is using a new iterator or the parent iterator to navigate.
                            // If it's a new iterator then its use should stops at the end of the table. Otherwise we're parsing the next <foreach> tag.

                            if (notSameTables(lowerCellsDocIterator.getInnermostTable(), cellDocIteratorCopy2.getInnermostTable()))
                            {
                                ForEachTableData subTableData = new ForEachTableData(cellDocIteratorCopy2.getInnermostTable());
                                cellDocIteratorCopy2 = processForEachTable((net.obteren.tags.ForEachTag) elem, cellDocIteratorCopy2, subTableData, true).skipTable();
                            }
                            else
                            {
                                TableContinueData subContinueData = expandForEach(lowerCellsDocIterator, cellDataIterator, cellDocIteratorCopy2, forEachTableData, false);
                                cellDocIteratorCopy2 = subContinueData.cellDocIterator;
                            }
                        }
                        else
                        {
                            if (elem is net.obteren.tags.EndForEachTag)
                            {
                                cellDocIteratorCopy2.next();
                                oldAllDocIterator = cellDocIteratorCopy2.snapshot();
                                oldAllCellDataIterator = cellDataIterator;
                                break;
                            }

                            cellDocIteratorCopy2.next();
                            if (!forEachTableData.isIgnored(cellDataIterator.row, cellDataIterator.column))
                                cellDocIteratorCopy2 = elem.accept(this, cellDocIteratorCopy2, 0);
                        }
                    }
                    nodeStack.popNodeStack();
                    xnode.close();

                    // don't pop cnt, leave it at current one
                    if (rowOrder)      // irow
                        vMerge.popPreserveLastCell();
                    continue;
                }

                addAllCellText();
                // The first record reuses the destination cell that already exists. Only later
                // records add rows or cells.
                if (firstRow)
                {
                    firstRow = false;
                    // DT82147: note that we could be in new table and don't have any rows; set last to null so we do exp whole row in the !firstRow routine below
                    lastRow = destRow <= 0 ? null : destTable.getRow(destRow - 1);

                    // we didn't delete the table cell for items[0] (since we may have a table containing content), so from here we don't know if anything
                    // has been output to the destTable. Record the fact
                    if (!rowOrder) //icol
                    {
                        lastChar = documentStack.getTopRunStack().getPrevChar();
                        lastPara = documentStack.getTopRunStack().getPrevPara();
                    }
                }
                else
                {
                    if (rowOrder)        // irow
                    {
                        // In row order, non-block expansions first fill the current row out to the
                        // last template column that has data, copying the formatting of the first
                        // paragraph in each template cell.
                        if (!block1)
                        {
                            // look thru the last row and expand it to have the next cell. Note that it could be a vmerged cell
                            int skip = destLastColumn > 0 &&
                                       destTable.getRow(destRow).getCell(destLastColumn - 1).isHorzMerged() ? 1 : 0;
                            int maxCol = forEachTableData.lastColumnWithData[cellDataIterator.rowStart] - 1;
                            while (skip == 0)
                            {
                                ++destLastColumn;
                                if (destLastColumn > maxCol)
                                    break;
                                appendElementCell(forEachTableData.cellData, forEachTableData, lowerCellsDocIterator,
                                    cellDataIterator.rowStart, destLastColumn, destRow, destLastColumn, false, true, false, false);
                                // The index is clamped to the last cell of the template row.
                                int lastCell = Math.Min(destLastColumn, forEachTableData.cellData[curLowerCellRow].Length - 1);
                                ElementCell cell = forEachTableData.cellData[curLowerCellRow][lastCell].cell;
                                ElementPara templatePara = cell.getFirstPara();
                                ElementChar templateProps = templatePara != null ? templatePara.getInitialRunProps() : null;
                                if (templatePara != null && templateProps != null)
                                {
                                    ElementPara newParaProp = templatePara.duplicate(1, 0);
                                    ElementChar newCharProp = templateProps.duplicate(3, 0);
                                    destBody.add(newParaProp);
                                    destBody.add(newCharProp);
                                    documentStack.getTopRunStack().setPrevPara(newParaProp);
                                    documentStack.getTopRunStack().setPrevChar(newCharProp);
                                }
                            }
                        }

                        // if we are in a multi-row destBody cell, then things like {left align} end up in second or greater
                        // row in destBody, so we need to include that row when we measure how far cache ran
                        if (lastContinueData != null)
                            destRow = lastContinueData.destRow + 1;
                        else
                            ++destRow;
                        destLastColumn = curDestLastCol;    // must reset this since it prior for loop has it out of day
                        // A row is added only when the destination has run out of rows and the
                        // template row is not skipped. A row left empty by a removed conditional
                        // is flagged for removal before the new one is added.
                        if (destRow >= destTable.getNumRows() &&
                            !forEachTableData.isIgnoredRow(cellDataIterator.row))   // lowest row at end of first cell (so it includes mult destBody rows) vs last cell)
                        {
                            if (ifRemoveEmptyRow)
                            {
                                markRowForRemovalIfEmpty(destBody.getInnermostTable().getLastRow());
                                ifRemoveEmptyRow = false;
                            }
                            appendElementRow(originTable, curLowerCellRow);
                        }
                    }
                    else              // icol
                    {
                        // set the next row to the top
                        destRow = curDestCellRow;
                        destLastColumn = destTable.getRow(destRow).getNumCells();
                    }

                    // A skipped cell gets no new destination cell and no paragraph copies.
                    if (!forEachTableData.isIgnored(cellDataIterator.row, cellDataIterator.column))
                    {
                        // this should be done after we expand rows because appendElementCell uses destRow
                        appendElementCell(forEachTableData.cellData, forEachTableData, lowerCellsDocIterator,
                            curLowerCellRow, curLowerCellCol, destRow, destLastColumn, block1, rowOrder, false, false);

                        // output the {forEach} parts of this dest cell
                        ElementPara para = prevPara.duplicate(1, 0);
                        ElementChar crp = prevChar.duplicate(3, 0);
                        destBody.add(para);
                        destBody.add(crp);
                        documentStack.getTopRunStack().setPrevPara(para);
                        documentStack.getTopRunStack().setPrevChar(crp);
                    }
                }
                int foundEachTag = 0;
                TableContinueData forEachContinueData = null;
                // Visits the rest of the start cell. A nested foreach in the same table is
                // expanded recursively, and its end position then decides which cell counts as
                // current for skip checks.
                DocIterator forEachDocIterator = docIterator.snapshot();
                while (forEachDocIterator.hasNext())
                {
                    Element element = forEachDocIterator.peek();

                    if (element is ForEachTag)
                    {
                        // Check whether this <foreach> is using a new iterator or the parent iterator to navigate.
                        // If it's a new iterator then its use should stops at the end of the table. Otherwise we're parsing the next <foreach> tag.
                        if (notSameTables(lowerCellsDocIterator.getInnermostTable(), forEachDocIterator.getInnermostTable()))
                        {
                            ForEachTableData tableData = new ForEachTableData(forEachDocIterator.getInnermostTable());
                            forEachDocIterator = processForEachTable((net.obteren.tags.ForEachTag) element, forEachDocIterator, tableData, true).skipTable();
                        }
                        else
                        {
                            forEachContinueData = expandForEach(lowerCellsDocIterator, cellDataIterator.snapshot(), forEachDocIterator.snapshot(), forEachTableData, false);
                            forEachDocIterator = forEachContinueData.cellDocIterator;
                        }
                        continue;
                    }

                    if (element is EndForEachTag)
                    {
                        forEachDocIterator.next();
                        // This relies on a nested foreach having run earlier in this cell.
                        // Reaching an end tag directly here while forEachContinueData is still
                        // null would throw.
                        oldAllCellDataIterator = forEachContinueData.endForEachCellDataIterator;
                        oldAllDocIterator = forEachDocIterator.snapshot();
                        foundEachTag = 1;
                        break;
                    }

                    forEachDocIterator.next();
                    int row = forEachContinueData != null ? forEachContinueData.endForEachCellDataIterator.row : cellDataIterator.row;
                    int col = forEachContinueData != null ? forEachContinueData.endForEachCellDataIterator.column : cellDataIterator.column;
                    if (!forEachTableData.isIgnored(row, col) && skipThisIf == null)
                        forEachDocIterator = element.accept(this, forEachDocIterator, 0);
                }

                // The start cell is marked so that block walkers do not emit it again.
                forEachTableData.cellData[curLowerCellRow][curLowerCellCol].alreadyProcessed = true;

                // We were parsing the foreach tag for levels. Go to next sub foreach. Otherwise we are iterating inside
                // the cells of the foreach table. Just continue until we find an end of table iterator.
                if (block1 && !rowOrder)
                {
                    // A block in column order whose nested foreach raised the nest level stays in
                    // this cell. Only at the outermost level, on the final record, are the nested
                    // end positions taken and the record loop left.
                    int newLevel = currentBlockNestLevel == forEachTableData.blockNestLevel ? 0 : 1;
                    if (newLevel == 1 && forEachContinueData != null)
                    {
                        if (forEachTableData.blockNestLevel != 0)
                            continue;
                        if (xit.hasNext())
                            continue;

                        // change this to just pass up the cell last processed so its item/cnt are correct. the rest
                        // of the code should know this is a block iteration and use the block logic.
                        oldAllCellDataIterator = forEachContinueData.endForEachCellDataIterator;
                        oldAllDocIterator = forEachContinueData.cellDocIterator;
                        break;
                    }
                }

                CellDataIterator tmpCellDataIterator = cellDataIterator.snapshot();

                // Blocks walk only the rectangle from the current cell to the end cell. Other
                // expansions walk the template cells in order until the end tag.
                if (block1)
                {
                    net.obteren.xmlreport.xsnv.@foreach.BlockCellDataIterator blockCellDataIterator = new net.obteren.xmlreport.xsnv.@foreach.BlockCellDataIterator(cellDataIterator.cells, cellDataIterator.row, cellDataIterator.column, originEndPos.rowOn, originEndPos.colOn);
                    blockCellDataIterator.row = cellDataIterator.row;
                    blockCellDataIterator.column = cellDataIterator.column;
                    tmpCellDataIterator = blockCellDataIterator;
                }
                while (tmpCellDataIterator.hasNext() && foundEachTag == 0)
                {
                    int oldRow = tmpCellDataIterator.current().row;
                    int oldCol = tmpCellDataIterator.current().column;
                    TableCellData templateCell = tmpCellDataIterator.next();
                    int newRow = templateCell.row;
                    int newCol = templateCell.column;

                    // In a block in column order, a jump back to a column left of the start is
                    // skipped forward to the start column, so columns already emitted are not
                    // written again.
                    if (block1 && rowOrder == false && destTable.getNumRows() > newRow && newCol < cellDataIterator.column)
                    {
                        // find where we left off. Note that we can do some of the row, others if not, so find where we left off
                        while (tmpCellDataIterator.current().column != cellDataIterator.column)
                        {
                            templateCell = tmpCellDataIterator.next();
                        }

                        newRow = templateCell.row;
                        newCol = templateCell.column;
                    }

                    // While a false conditional is being skipped, the cells to the left on the new
                    // row are searched for its end-if at the same level. The skip ends if one is
                    // found.
                    if (block1 && skipThisIf != null)
                    {
                        for (int iCell = 0; iCell < newCol; ++iCell)
                        {
                            TableCellData curCell = forEachTableData.cellData[newRow][iCell];
                            DocIterator iter = new DocIterator(curCell.body);

                            while (iter.hasNext())
                            {
                                Element item = iter.next();
                                if (item is EndIfTag && ((EndIfTag)item).getLevel() == skipThisIf.getLevel())
                                {
                                    skipThisIf = null;
                                    iCell = newCol;     // out one level
                                    break;
                                }
                            }
                        }
                    }

                    templateCell.alreadyProcessed = true;
                    bool hasColOrder = false;
                    // True when any open data iterator expands by column. Together with the Excel
                    // checks below, this keeps template cells past the last data column in place.
                    for (int idx = 0; idx < openDataIterators.size(); ++idx)
                    {
                        if (((DataSourceIterator)openDataIterators.get(idx)).getTag().isColumnOrder())
                        {
                            hasColOrder = true;
                            break;
                        }
                    }

                    bool hasRowOrder = (newRow >= originStartPos.rowOn) &&
                                       (newRow <= originEndPos.rowOn);

                    bool hasLastColumnWithData = (forEachTableData.lastColumnWithData != null) &&
                                                 (forEachTableData.lastColumnWithData[newRow] <= newCol);

                    int keepOriginalCell = (hasColOrder) && (hasRowOrder) && (hasLastColumnWithData) &&
                                           destHdr.isExcelTemplate()
                        ? 1
                        : 0;

                    // The destination moves by the same row and column step as the template. After
                    // a row jump the column resets to the template column, except when this is a
                    // block to the left of another block.
                    if (forEachTableData.isIgnored(tmpCellDataIterator.row, tmpCellDataIterator.column) == false &&
                        skipThisIf == null && keepOriginalCell == 0)
                    {
                        int rowOffset = newRow - oldRow;
                        destRow += rowOffset;
                        int colOffset = newCol - oldCol;
                        destLastColumn += colOffset;

                        // Since we're jumping cells we need to update also the terminating cell.
                        if (rowOffset > 0 && block == 0)
                            destLastColumn = newCol;
                    }

                    // DT85829: don't want to add this cell as we are in wrong row and it puts the cell in the wrong place
                    if (rowOrder == false && destTable.getNumRows() > destRow &&
                        destTable.getRow(destRow).getNumCells() <= destLastColumn && skipThisIf == null)
                        destLastColumn = destTable.getRow(destRow).getNumCells();

                    int sameCell = newRow == originEndPos.rowOn && newCol == originEndPos.colOn ? 1 : 0;
                    // A cell left of the start column is suppressed during column expansion after
                    // the first record. The check is made on both the true and the plain column.
                    // When the two disagree, horizontal merges before the start are added in to
                    // settle it.
                    int hasSkippedEarlierColumn = hasColOrder == false || newCol >= curLowerCellTrueCol ||
                                                  xit.isFirst()
                        ? 0
                        : 1;
                    int hasntSkippedEarlierColumn = hasColOrder == false || newCol >= curLowerCellCol || xit.isFirst()
                        ? 0
                        : 1;
                    // If we are doing a foreach with chars columns expansion and we don't have more
                    // columns to the right of the attribute, then we don't have to worry about
                    // the position unless we want to get the parent cell value (deltaCol == 0)
                    if (hasSkippedEarlierColumn != hasntSkippedEarlierColumn)
                    {
                        int deltaHorzMerged =
                            originTable.getRow(newRow).getNumHorzMergedCellsBeforeIndex(curLowerCellTrueCol);
                        hasSkippedEarlierColumn = hasColOrder == false
                                                  || newCol + deltaHorzMerged >= curLowerCellTrueCol
                                                  || xit.isFirst()
                            ? 0
                            : 1;
                    }
                    // A destination row is added when needed, and the cell is appended only for
                    // rows and cells that are not skipped.
                    if (forEachTableData.isIgnoredRow(tmpCellDataIterator.row) == false && skipThisIf == null &&
                        keepOriginalCell == 0)
                    {
                        if (destRow >= destTable.getNumRows())
                            appendElementRow(originTable, newRow);
                        if (forEachTableData.isIgnoredCell(tmpCellDataIterator.row, tmpCellDataIterator.column) ==
                            false && hasSkippedEarlierColumn == 0)
                        {
                            appendElementCell(forEachTableData.cellData, forEachTableData, lowerCellsDocIterator,
                                newRow, newCol, destRow, destLastColumn, block1, rowOrder, false, true);
                        }
                    }

                    int nestedEndInSameCell = 0;
                    // This is the cell that holds the end tag. Its content is visited up to that
                    // tag, which ends the record.
                    if (sameCell != 0)
                    {
                        // do we need to dig thru xmlNodes that are not data, but are possible defining this cell

                        //do nested forloop, passing in new cell position to get started at.
                        DocIterator cellBodyIterator =
                            new DocIterator(forEachTableData.cellData[templateCell.row][templateCell.column].body);

                        while (cellBodyIterator.hasNext())
                        {
                            Element element = cellBodyIterator.next();

                            // once we found the skip, the next end if is the one that terminates it no matter what the
                            // next is.
                            if (skipThisIf != null &&
                                (skipThisIfCellInd > -1 || (element.getType() != Element.TYPE_PARA && element.getType() != Element.TYPE_CHAR)))
                            {
                                if (element is EndIfTag)
                                {
                                    EndIfTag tag = (EndIfTag) element;
                                    if (skipThisIf.getLevel() == tag.getLevel())
                                    {
                                        skipOverCellFromFalseIf(newRow, newCol, destRow, forEachTableData);
                                    }
                                }
                                continue;
                            }

                            if (element is net.obteren.tags.EndForEachTag)
                            {
                                oldAllDocIterator = cellBodyIterator.snapshot();
                                oldAllCellDataIterator = tmpCellDataIterator.snapshot();
                                foundEachTag = 1;

                                // wait til end to expand rows so we don't write off end of row col array
                                if (forEachTag.isRowOrder() &&
                                    destTable.getRow(destRow).getNumCells() > curLowerCellCol &&
                                    destTable.getRow(destRow).getCell(curLowerCellCol).isVertMerged())
                                {
                                    determineCellVertMerges(destTable, curLowerCellRow, curLowerCellCol, destRow,
                                        templateCell);
                                }

                                // If we added a cell which we are removing due to original empty cell, now is the time since we know EndForEach is empty
                                if (removeNestedForeachWithIf && isPreviousElemAnEndIf((EndForEachTag) element))
                                {
                                    ifRemoveEmptyRow = deleteRowForEach((EndForEachTag) element);
                                }

                                removeNestedForeachWithIf = false;
                                break;
                            }

                            {
                                bool skipped = forEachTableData.isIgnored(tmpCellDataIterator.row,
                                    tmpCellDataIterator.column);
                                // An end-if that closes the conditional on top of the tag stack is
                                // visited even in a skipped cell, so that conditional is closed.
                                if (element is EndIfTag && documentStack.getTopRunStack().getTopTagState().getTag() is IfTag)
                                {
                                    IfTag tag = (IfTag) documentStack.getTopRunStack().getTopTagState().getTag();
                                    EndIfTag endIfTag = (EndIfTag) element;
                                    if (tag.getLevel() == endIfTag.getLevel())
                                    {
                                        // Allow processing True If conditional which was skipped previously
                                        skipped = false;
                                    }
                                }

                                if (skipped == false)
                                    cellBodyIterator = element.accept(this, cellBodyIterator, 0);
                            }
                        }
                    }
                    else
                    {
                        // Placeholder result with no document iterator. It stays that way unless a
                        // nested foreach runs in this cell.
                        net.obteren.xmlreport.xsnv.@foreach.TableContinueData contData =
                            new net.obteren.xmlreport.xsnv.@foreach.TableContinueData(cellDataIterator, null, -1, -1);

                        DocIterator cellBodyIterator =
                            new DocIterator(forEachTableData.cellData[newRow][newCol].body);

                        while (cellBodyIterator.hasNext())
                        {
                            Element element = cellBodyIterator.peek();
                            if (skipThisIf != null)
                            {
                                cellBodyIterator.next();
                                if (element is EndIfTag)
                                {
                                    EndIfTag tag = (EndIfTag) element;
                                    if (skipThisIf.getLevel() == tag.getLevel())
                                    {
                                        skipOverCellFromFalseIf(newRow, newCol, destRow, forEachTableData);
                                    }
                                }
                                continue;
                            }

                            // Keep track of nested <foreach> tags so that we can go all the way to the closing tag each time.
                            if (element is ForEachTag)
                            {
                                ForEachTag tag = (ForEachTag) element;
                                int rowBefore = tmpCellDataIterator.row;
                                int colBefore = tmpCellDataIterator.column;
                                net.obteren.xmlreport.xsnv.@foreach.CellDataIterator nestedCellDataIterator =
                                    new net.obteren.xmlreport.xsnv.@foreach.CellDataIterator(forEachTableData.cellData, newRow,
                                        newCol, -1, -1);
                                // The nested iterator is advanced once so that its current cell is
                                // the nested tag's cell.
                                nestedCellDataIterator.next();
                                contData = expandForEach(lowerCellsDocIterator, nestedCellDataIterator, cellBodyIterator, forEachTableData, false);
                                int newRow2 = contData.endForEachCellDataIterator.row;
                                int newCol2 = contData.endForEachCellDataIterator.column;

                                if (rowBefore == newRow2 && colBefore == newCol2)
                                {
                                    nestedEndInSameCell = 1;
                                }

                                if (tag.containsIrregularStep())
                                    tmpCellDataIterator = contData.endForEachCellDataIterator;
                                break;
                            }

                            element = cellBodyIterator.next();
                            {
                                bool skipped = forEachTableData.isIgnored(tmpCellDataIterator.row,
                                    tmpCellDataIterator.column);
                                if (skipped == false)
                                    cellBodyIterator = element.accept(this, cellBodyIterator, 0);
                            }

                            if (skipThisIf != null)
                            {
                                skipThisIfCellInd = destBody.getCellInd(destBody.getTableDepth());
                                skipThisIfRowInd = destBody.getRowInd(destBody.getTableDepth());
                            }
                        }

                        // at end of these loops we don't know exactly where things ended. set to where we know it is
                        net.obteren.xmlreport.xsnv.@foreach.CellDataIterator endCellDataIterator =
                            contData.endForEachCellDataIterator;
                        DocIterator continueIterator = contData.cellDocIterator;

                        // allows us to {forEach [[a,b,c] {forEach [[,d,e]
                        if (continueIterator != null)
                        {
                            // When the nested expansion ended in a different cell, the walk and
                            // the destination position continue from where it stopped. The content
                            // after the nested end tag is then visited up to this foreach's end
                            // tag.
                            if (nestedEndInSameCell == 0)
                            {
                                tmpCellDataIterator = endCellDataIterator;
                                destRow = contData.destRow;
                                destLastColumn = contData.destColumn;
                            }

                            DocIterator restIterator = continueIterator.snapshot();
                            while (restIterator.hasNext())
                            {
                                Element element = restIterator.next();

                                if (element is net.obteren.tags.EndForEachTag)
                                {
                                    oldAllDocIterator = restIterator.snapshot();
                                    oldAllCellDataIterator = tmpCellDataIterator.snapshot();
                                    foundEachTag = 1;
                                    break;
                                }

                                if (!forEachTableData.isIgnored(tmpCellDataIterator.row, tmpCellDataIterator.column))
                                    restIterator = element.accept(this, restIterator, 0);
                            }
                        }
                    }
                }

                // pop the for each node
                nodeStack.popNodeStack();
                xnode.close();

                if (rowOrder)      // irow
                    vMerge.pop();

                // for col order expand, we continue adding cells until first cell is longer than width of expansion
                // we aren't able to just look at how long is covered from the first cell, because it could have been
                // a vmerge of a prior call. So we keep width and compare IF we expanded past the end cell
                if (xit.hasNext() == false && rowOrder == false && lastRow != null)
                {
                    ElementCell expCell = lastRow.getLastCell();

                    // the last cell is an expansion if last item/table cell is the last of 2 on table cntx
                    StackRun run = documentStack.getTopRunStack();
                    int isLastCellExpansion = 0;
                    if (run.getTagStack().size() >= 2)
                    {
                        TagState state = (TagState)run.getTagStack().get(run.getTagStack().size() - 2);
                        BaseTag tag = state.getTag();
                        if (tag != null && tag is ForEachTag)
                        {
                            ForEachTag enclosingForEach = (ForEachTag) tag;
                            if (enclosingForEach.isColumnOrder())
                                isLastCellExpansion = 1;
                        }
                    }

                    // Example: 3 records and a last cell merged across 5 columns gives a merge of
                    // 3.
                    if (isLastCellExpansion != 0 && (expCell.getNumHorzMerge() > curForEach ||
                            originEndPos.actualColumnIndex - originStartPos.actualColumnIndex ==
                            expCell.getNumHorzMerge() - 1))
                        expCell.setNumHorzMerge(curForEach);
                }

                lastContinueData = forEachContinueData;
            }

            // Pops the record entries and the extra map pushed before the loop, so curForEach + 1
            // pops in all.
            if (forEachTag.isColumnOrder())
                for (int idx = 0; idx <= curForEach; ++idx)
                    vMerge.pop();

            documentStack.popTagStack();
            closeDataIterator(xit);

            // Every path that finishes the expansion properly records the position after the end
            // tag. Missing values mean the end tag was never reached.
            if (oldAllDocIterator == null || oldAllCellDataIterator == null)
                throw new TagException(13, "Expected </wr:foreach> iterator for table expansion not found.", forEachTag);

            // We're still parsing a block and there was no other foreach in the same table (null means nothing done in loop)
            if (block1 && forEachTableData.blockNestLevel == 1)
            {
                // fill in the rest of this last cell
                net.obteren.xmlreport.xsnv.@foreach.BlockCellDataIterator blockCells = new net.obteren.xmlreport.xsnv.@foreach.BlockCellDataIterator(
                    cellDataIterator.cells, cellDataIterator.row, cellDataIterator.column, originEndPos.rowOn, originEndPos.colOn);
                int numCells = destTable.getRow(curDestCellRow).getNumCells();
                for (int row = curDestCellRow; row < destTable.getNumRows(); ++row)
                {
                    while (destTable.getRow(row).getNumCells() < numCells)
                    {
                        if (!blockCells.hasNext())
                            blockCells.reset();

                        blockCells.next();
                        appendElementCell(forEachTableData.cellData, forEachTableData, lowerCellsDocIterator, blockCells.row,
                            blockCells.column, row, curDestLastCol + blockCells.column - blockCells.columnStart, false, rowOrder, false,
                            false);
                    }
                }
            }

            // For blocks, the content after the end tag in that cell is emitted once, then the
            // remaining columns to the right of the block.
            if (block1)
            {
                // add extra pieces on if table row cell is in has more nodes
                object tmp = oldAllDocIterator.getElemBody();
                // When that content starts with a paragraph and the destination just closed one,
                // the last paragraph is reopened so the text continues in it.
                if (tmp is net.obteren.document.element.ElementPara && destBody.getElementBody() is net.obteren.document.element.ElementPara == false &&
                    destBody.getLast() is net.obteren.document.element.ElementPara)
                {
                    destBody.push(destBody.getLast());
                    destBody.setSkipNextPsuedoEnd(false);
                }
                else
                {
                    // make sure when we do end there is no pseudo
                    destBody.setSkipNextPsuedoEnd(true);
                }

                while (oldAllDocIterator.hasNext())
                {
                    Element node = oldAllDocIterator.next();
                    if (node is net.obteren.document.element.ElementPara && destBody.isParagraph())
                        destBody.pop();

                    if (!(node is EndIfTag) && forEachTableData.isIgnored(cellDataIterator.row, cellDataIterator.column))
                        continue;
                    oldAllDocIterator = node.accept(this, oldAllDocIterator, 0);
                }

                int curRow = curLowerCellRow;
                int currentCol = originEndPos.colOn + 1;
                int endRow = originEndPos.rowOn;
                int endCol = forEachTableData.cellData[originEndPos.rowOn].Length - 1;
                int numCol = forEachTableData.cellData[curLowerCellRow].Length;

                bool blockCurCol = documentStack.getTopTagState() != null &&
                                      (documentStack.getTopTagState().getTag() is net.obteren.tags.ForEachTag) &&
                                      ("sheet".Equals(documentStack.getTopTagState().getTag().getAttribute("break")));

                int lastColOfTable = isTagLastColumnExpandInTable(forEachTag, forEachTableData, curLowerCellRow,
                    curLowerCellCol)
                    ? 1
                    : 0;
                // When sheet breaks are used and this column expansion ends the table, the columns
                // added are capped at the block width times the record count, counted from the
                // start column.
                if (rowOrder == false && blockCurCol && lastColOfTable != 0)
                {
                    int maxSubCols = originEndPos.colOn - originStartPos.colOn + 1;
                    int maxPairs = xit.getCount();
                    // Example: start column 1, block 2 columns wide, 3 records. That gives 1 + 6 -
                    // 1 = 6, capped at the row length.
                    numCol = Math.Min(originStartPos.colOn + maxSubCols * maxPairs - 1, numCol);
                }

                // The right-hand remainder is written once, and not by a block that sits to the
                // left of another block, because the outer call writes it.
                if (currentCol < numCol && blockToLeftOfAnotherBlockForeach == false)
                {
                    int tmpDestRow = curDestCellRow;
                    net.obteren.xmlreport.xsnv.@foreach.BlockCellDataIterator rightCells = new net.obteren.xmlreport.xsnv.@foreach.BlockCellDataIterator(
                        forEachTableData.cellData, curRow, currentCol, endRow, endCol);
                    if (rightCells.hasNext())
                    {
                        TableCellData templateCell = rightCells.next();
                        appendElementCell(forEachTableData.cellData, forEachTableData, lowerCellsDocIterator, rightCells.row,
                            rightCells.column, tmpDestRow, destTable.getRow(tmpDestRow).getNumCells(), block1, rowOrder,
                            false, false);

                        DocIterator cellDocIterator = new DocIterator(
                            forEachTableData.cellData[rightCells.row][rightCells.column].body);
                        while (cellDocIterator.hasNext())
                        {
                            Element peek = cellDocIterator.peek();
                            if (peek is ForEachTag)
                            {
                                TableContinueData tableContinueData = expandForEach(lowerCellsDocIterator, rightCells, cellDocIterator, forEachTableData, false);

                                if (tableContinueData.destRow > destRow)
                                {
                                    destRow = tableContinueData.destRow;
                                    destLastColumn = tableContinueData.destColumn;
                                }

                                break;
                            }

                            cellDocIterator.next();

                            if (!forEachTableData.isIgnored(rightCells.row, rightCells.column))
                                cellDocIterator = peek.accept(this, cellDocIterator, 0);
                        }

                        templateCell.alreadyProcessed = true;
                    }

                    while (rightCells.hasNext())
                    {
                        int oldRow = rightCells.current().row;
                        TableCellData templateCell = rightCells.next();
                        int newRow = templateCell.row;
                        if (oldRow != newRow)
                        {
                            if (tmpDestRow >= destTable.getNumRows() - 1)
                                break;
                            ++tmpDestRow;
                        }
                        if (!templateCell.alreadyProcessed || curRow != tmpDestRow)
                        {
                            appendElementCell(forEachTableData.cellData, forEachTableData, lowerCellsDocIterator,
                                rightCells.row, rightCells.column, tmpDestRow, destTable.getRow(tmpDestRow).getNumCells(), true,
                                rowOrder, false, false);

                            DocIterator cellDocIterator = new DocIterator(
                                forEachTableData.cellData[rightCells.row][rightCells.column].body);
                            while (cellDocIterator.hasNext())
                            {
                                Element peek = cellDocIterator.peek();
                                if (peek is ForEachTag)
                                {
                                    TableContinueData tableContinueData = expandForEach(lowerCellsDocIterator, rightCells, cellDocIterator, forEachTableData, false);

                                    if (tableContinueData.destRow > destRow)
                                    {
                                        destRow = tableContinueData.destRow;
                                        destLastColumn = tableContinueData.destColumn;
                                    }

                                    break;
                                }

                                cellDocIterator.next();
                                if (!forEachTableData.isIgnored(rightCells.row, rightCells.column))
                                {
                                    // Skip the </foreach> tag if the <foreach> it belongs is the one ending the sub table we're parsing
                                    if (forEachTag is ForEachTag && peek is EndForEachTag)
                                        continue;

                                    cellDocIterator = peek.accept(this, cellDocIterator, 0);
                                }
                            }
                        }

                        templateCell.alreadyProcessed = true;
                    }

                    //Add the cell to curBlockEndRow
                    if (!destDoc.getHeader().isExcelTemplate())
                    {
                        int sizePreviousRow = destTable.getRow(0).getNumCells();
                        for (int row = 1; row < destTable.getNumRows(); ++row)
                        {
                            while (destTable.getRow(row).getTrueNumCells() < sizePreviousRow)
                            {
                                if (!rightCells.hasNext())
                                    rightCells.reset();

                                rightCells.next();

                                appendElementCell(forEachTableData.cellData, forEachTableData, lowerCellsDocIterator,
                                    rightCells.row, rightCells.column, row, destTable.getRow(row).getNumCells(),
                                    false, rowOrder, false, false);
                            }
                        }
                    }
                }

                // The caller continues from the last cell of the block's end row.
                cellDataIterator.row = endRow;
                cellDataIterator.column = endCol;
                oldAllCellDataIterator = cellDataIterator;
            }

            // Undoes the nest level raised on entry for a block.
            if (block1) forEachTableData.blockNestLevel--;

            // The destination row returned is the one reached by the last nested expansion, when
            // there was one.
            if (lastContinueData != null)
                destRow = lastContinueData.destRow;

            return new net.obteren.xmlreport.xsnv.@foreach.TableContinueData(oldAllCellDataIterator, oldAllDocIterator, destRow, destLastColumn);
        }

        /// <summary>The start and end positions of a foreach tag of the table (null when the tag ends outside it).</summary>
        private static net.obteren.util.TwoTuple findTagPair(ForEachTag forEachTag, ForEachTableData forEachTableData)
        {
            for (int index = 0; index < forEachTableData.tagPairs.size(); ++index)
            {
                net.obteren.util.TwoTuple tagPair = (net.obteren.util.TwoTuple) forEachTableData.tagPairs.get(index);
                if (((IterPos) tagPair.first).tag == forEachTag)
                    return tagPair;
            }
            return null;
        }

        /// <summary>Where a tag is in the body of its template cell (-1 when it is not there).</summary>
        private static int indexInCell(ForEachTableData forEachTableData, IterPos pos)
        {
            net.obteren.document.ListBody body = forEachTableData.cellData[pos.rowOn][pos.colOn].body;
            for (int index = 0; index < body.size(); ++index)
            {
                if (body.get(index) == pos.tag)
                    return index;
            }
            return -1;
        }

        /// <summary>Does position a come after position b in the table (by row, by column, then in the cell)?</summary>
        private static bool isAfter(ForEachTableData forEachTableData, IterPos a, IterPos b)
        {
            if (a.rowOn != b.rowOn)
                return a.rowOn > b.rowOn;
            if (a.colOn != b.colOn)
                return a.colOn > b.colOn;
            return indexInCell(forEachTableData, a) > indexInCell(forEachTableData, b);
        }

        /// <summary>
        /// True when the foreach tag is nested in a block foreach that starts in the same template
        /// cell: the outer tag comes before it in the cell and ends after it.
        /// </summary>
        private static bool isSameCellNestedForeaches(ForEachTag forEachTag, ForEachTableData forEachTableData)
        {
            net.obteren.util.TwoTuple pair = findTagPair(forEachTag, forEachTableData);
            if (pair == null)
                return false;
            IterPos start = (IterPos) pair.first;
            IterPos end = (IterPos) pair.second;
            for (int index = 0; index < forEachTableData.tagPairs.size(); ++index)
            {
                net.obteren.util.TwoTuple other = (net.obteren.util.TwoTuple) forEachTableData.tagPairs.get(index);
                IterPos otherStart = (IterPos) other.first;
                IterPos otherEnd = (IterPos) other.second;
                if (otherStart.tag == forEachTag || otherStart.rowOn != start.rowOn || otherStart.colOn != start.colOn)
                    continue;
                if (!((ForEachTag) otherStart.tag).isBlock())
                    continue;
                if (isAfter(forEachTableData, start, otherStart) && isAfter(forEachTableData, otherEnd, end))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when the foreach's expansion ends its table row: no template cell to the right of
        /// the cell its end tag is in holds anything (for the row it starts in, row).
        /// </summary>
        private static bool isTagLastColumnExpandInTable(ForEachTag forEachTag, ForEachTableData forEachTableData, int row, int column)
        {
            net.obteren.util.TwoTuple pair = findTagPair(forEachTag, forEachTableData);
            if (pair == null)
                return false;
            IterPos end = (IterPos) pair.second;
            if (forEachTableData.lastColumnWithData != null && row >= 0 && row < forEachTableData.lastColumnWithData.Length)
                return end.colOn + 1 >= forEachTableData.lastColumnWithData[row];
            return end.colOn >= forEachTableData.cellData[end.rowOn].Length - 1;
        }

        /// <summary>
        /// The false if skipped across the cells of a forEach ends in the template cell (row,
        /// column): skipping stops there and the rest of that cell is written where the skip left
        /// the destination (the cells the if covered are left out, as in processTableCell). An if
        /// that removes empty rows has the row it may leave empty removed once the next row is
        /// added (destRow is the destination row it ends on).
        /// </summary>
        private void skipOverCellFromFalseIf(int row, int column, int destRow, ForEachTableData forEachTableData)
        {
            deleteRowIfPossible(skipThisIf);
            skipThisIf = null;
            skipThisIfCellInd = -1;
            skipThisIfRowInd = -1;
            forEachTableData.cellData[row][column].alreadyProcessed = true;
        }

        /// <summary>
        /// A record of a row-order forEach ends in destRow and the destination cell in the
        /// forEach's start column (column) is vertically merged: a merge starting in the record's
        /// rows (from the row of the forEach's start, srcRow, down to the row of its end cell) is
        /// cut to the rows of the record left below it, as adjustEnd cuts merges at a table's end
        /// (a merge of 3 starting on the record's last row but one keeps 2; one row left is no
        /// merge), so it does not run into the next record's rows; the cell in destRow ends it.
        /// </summary>
        private void determineCellVertMerges(ElementTable destTable, int srcRow, int column, int destRow, TableCellData endCellData)
        {
            int firstRow = Math.Max(0, destRow - (endCellData.row - srcRow));
            for (int r = firstRow; r <= destRow; r++)
            {
                ElementRow rowOn = destTable.getRow(r);
                if (column >= rowOn.getNumCells())
                    continue;
                ElementCell cell = rowOn.getCell(column);
                if (!cell.isFirstVertMerged())
                    continue;
                int rowsLeft = destRow - r + 1;
                if (cell.getNumVertMerged() >= rowsLeft)
                {
                    if (rowsLeft <= 1)
                        cell.setNotVertMerged();
                    else
                        cell.setNumVertMerged(rowsLeft);
                }
            }
            ElementCell last = destTable.getRow(destRow).getCell(column);
            if (last.isChildVertMerged())
                last.setLastVertMerged(true);
        }
    }
}
