/*
 * Preprocesses a table that contains forEach tags. The constructor copies every element of every
 * cell body into a new list and stores it per cell as TableCellData in cellData. While doing so it
 * relinks the copies of vertically merged cells to their copied parents through vertMergedPairs.
 * It also pairs each EndForEach tag with its ForEach start, using a list as a stack that
 * findMatchingStartPos searches from the newest entry. Tags inside a nested table are left out of
 * the pairing, and the deleteRow flag of each pair decides which rows and cells are ignored. The
 * scoped constructor also records where the scope tag starts and ends, and for each row how far
 * data reaches in it or below it.
 */
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.table;
using net.obteren.tags;
using net.obteren.util;

namespace net.obteren.xmlreport.xsnv.@foreach
{
    using System.Runtime.CompilerServices;
    using Math = java.lang.Math;
    using IKVM.Attributes;

    public class ForEachTableData : global::java.lang.Object
    {
        public int blockNestLevel;
        /// <summary>
        /// One entry per table row and one per cell in that row, so rows can differ in length; each
        /// entry holds the copied body, not the cell's original one.
        /// </summary>
        public TableCellData[][] cellData;
        // List of ForEachTag/EndForEachTag pairs
        [Signature("Ljava/util/List<Lnet/obteren/util/TwoTuple<Lnet/obteren/xmlreport/xsnv/foreach/IterPos;Lnet/obteren/xmlreport/xsnv/foreach/IterPos;>;>;")]
        public java.util.List tagPairs;
        // List that holds which rows to ignore processing for.
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private bool[] ignoredRows;
        // Map that holds vertical merged cells
        [Signature("Ljava/util/Map<Ljava/lang/Integer;Lnet/obteren/document/element/table/ElementCell;>;")]
        private java.util.Map vertMergedPairs;
        /// <summary>
        /// Row offset of the scope tag from the most recent ForEach start seen before it: previous
        /// start on row 2 and scope tag on row 5 gives 3; if both are on row 5 it gives 5 itself.
        /// </summary>
        public int rowStartFromPreviousForEach;

        // Row/cell where enclosing forEach starts and ends.
        public int forEachRowStart;
        public int forEachCellStart;
        public int forEachRowEnd;
        public int forEachCellEnd;

        // For each row, the number of cells up to the last one with data in that row or any row below it.
        public int[] lastColumnWithData;

        /// <summary>
        /// Scoped scan, where scopeTag is matched with Equals against the original ForEach elements
        /// to set forEachRowStart and forEachCellStart, and against the paired start tags to set
        /// forEachRowEnd and forEachCellEnd.
        /// </summary>
        [LineNumberTable(new byte[] {
            57, 232, 159, 172, 107, 103, 103, 103, 103, 231, 
            160, 80, 135, 135, 102, 108, 107, 108, 140, 134, 
            130, 107, 106, 105, 106, 112, 106, 203, 108, 171, 
            113, 195, 99, 127, 0, 105, 99, 105, 142, 107, 
            179, 115, 104, 168, 100, 191, 0, 119, 115, 121, 
            110, 179, 107, 107, 107, 107, 109, 99, 127, 4, 
            115, 105, 123, 110, 120, 122, 127, 13, 120, 121, 
            104, 168, 105, 133, 102, 126, 243, 3, 235, 54, 
            235, 160, 74
        })]
        public ForEachTableData(ElementTable table, ForEachTag scopeTag) : base()
        {
            // Keyed by the original reference id of a first vertically merged cell, with its copy
            // as the value, so that later copies can point at the copied parent instead of the
            // original.
            vertMergedPairs = new java.util.HashMap();
            // this is the number of rows in the table.
            int size = table.getNumRows();
            blockNestLevel = 0;
            // Holds cell data objects
            cellData = new TableCellData[size][];
            // Array list of the foundForEachTag/EndForEachPair tuples
            tagPairs = new java.util.ArrayList();
            // Array list that will indicate which rows are to be ignored (e.g. EndForEach delRow="true")
            ignoredRows = new bool[size];
            // Filled only by this constructor; the unscoped constructor leaves it null.
            lastColumnWithData = new int[size];
            // This array list keeps track of ForEach start tags that we haven't found the end tag for yet.
            java.util.ArrayList foreachIterPositions = new java.util.ArrayList();

            // Row of the last top-level ForEach start tag met so far; it is read by the scope test
            // before the current element can update it.
            int rowStartOfInnerForEachUsedForDetectingForEachLoops = 0;

            for (int i = 0; i < size; i++)
            {
                ElementRow row = table.getRow(i);
                // Number of cells in the row.
                int noOfCells = row.getNumCells();
                // Despite the name, this holds the count of cells up to and including the last
                // non-empty one.
                int numLastEmptyCells = getNumNonEmptyCells(row);
                cellData[i] = new TableCellData[noOfCells];
                ignoredRows[i] = false;
                lastColumnWithData[i] = numLastEmptyCells;
                for (int j = 0; j < noOfCells; j++)
                {
                    ElementCell cell = row.getCell(j);
                    // Receives the copy of each element; the cell's own body is only read through
                    // the iterator.
                    DocBody list = new DocBody(new ListBody());
                    // True if this cell is an ignored cell, false if not.
                    int isIgnoredCell = 0;
                    // Counts nested table start/end elements, so that ForEach and EndForEach tags
                    // inside a nested table are not paired at this table's level.
                    int insideResizeTag = 0;
                    DocIterator iterator = new DocIterator(cell.getBody());
                    while (iterator.hasNext())
                    {
                        Element element = iterator.next();
                        // Find the first occurrence of a vertically merged cell
                        // ignoring the ones that are on subsequent rows
                        int isFirstVertMerged = 0;
                        if (element is ElementCell)
                        {
                            isFirstVertMerged = ((ElementCell)element).isFirstVertMerged() ? 1 : 0;
                        }
                        // All later bookkeeping works on this copy; only the scope test and the
                        // first-merged check look at the original element.
                        Element duplicate = element.duplicate(1, 0);
                        if (element is ForEachTag && element.Equals(scopeTag))
                        {
                            rowStartFromPreviousForEach = (i != rowStartOfInnerForEachUsedForDetectingForEachLoops ? i - rowStartOfInnerForEachUsedForDetectingForEachLoops : i);
                            forEachCellStart = j;
                            forEachRowStart = i;
                        }
                        if (isFirstVertMerged != 0)
                        {
                            // The key is the original's reference id, because later copies still
                            // point at the original parent until they are relinked.
                            vertMergedPairs.put(java.lang.Integer.valueOf(element.getReferenceId()), (ElementCell)duplicate);
                        }
                        bool hasVertMergeParent;
                        if (duplicate is ElementCell)
                        {
                            hasVertMergeParent = ((ElementCell)duplicate).getVertMergeParent() != null;
                        }
                        else
                        {
                            hasVertMergeParent = false;
                        }
                        if (hasVertMergeParent)
                        {
                            int parentId = ((ElementCell)duplicate).getVertMergeParent().getReferenceId();
                            // The entry is removed right after this lookup, so another later cell
                            // with the same parent id finds no entry in the map.
                            ElementCell newParent = (ElementCell)vertMergedPairs.get(java.lang.Integer.valueOf(parentId));
                            // point the duplicated cell at the duplicated parent
                            ((ElementCell)duplicate).setVertMergeParent(newParent);
                            vertMergedPairs.remove(java.lang.Integer.valueOf(parentId));
                        }

                        if (duplicate.getType() == Element.TYPE_TABLE)
                        {
                            insideResizeTag++;
                        }
                        else if (duplicate.getType() == Element.TYPE_TABLE_END)
                        {
                            insideResizeTag--;
                        }
                        else if (insideResizeTag == 0 && duplicate is ForEachTag)
                        {
                            // found a forEach start tag
                            rowStartOfInnerForEachUsedForDetectingForEachLoops = i;
                            // Stored with the cell index j for matching, and with the cell's
                            // column index as actualColumnIndex.
                            foreachIterPositions.add(new IterPos(i, j, (ForEachTag)duplicate, cell.getColumnIndex()));
                        }
                        else if (insideResizeTag == 0 && duplicate is EndForEachTag)
                        {
                            // found an endForEach tag, so get the ForEachTag match in the list and make a pair.
                            EndForEachTag endTag = (EndForEachTag)duplicate;
                            // The start position is taken off foreachIterPositions when it
                            // matches, so it cannot pair with a second end tag.
                            TwoTuple pos = makePositionPair(foreachIterPositions, new IterPos(i, j, endTag, cell.getColumnIndex()));
                            // Holds row/col pair pointing to the foreach start tag and where it ends
                            tagPairs.add(pos);
                            ForEachTag forEachTag = ((IterPos)pos.first).getForEachTag();

                            // Example: a start on row 2 with its end on row 4 is spanning, so
                            // deleteRow ignores row 4; with both on row 2 and a columnOrder or
                            // block tag, row 2 is kept.
                            bool spanning = (i != ((IterPos)pos.first).rowOn) ? true : false;
                            // Ignore the row if deleteRow="true", unless the forEach stays in one row and is
                            // column ordered or a block.
                            ignoredRows[i] = ((endTag.isDeleteRow() && !((!spanning) && (forEachTag.isColumnOrder() || forEachTag.isBlock()))) ? 1 : 0) != 0;
                            // A column-ordered pair with deleteRow marks the cell holding the end
                            // tag as ignored, even when its row is kept.
                            isIgnoredCell = ((forEachTag.isColumnOrder() && endTag.isDeleteRow()) ? 1 : 0);
                            // Have we reached 'scope' tag?
                            if (((ForEachTag)((IterPos)pos.first).tag).Equals(scopeTag))
                            {
                                forEachCellEnd = j;
                                forEachRowEnd = i;
                            }
                        }
                        // Every element is kept, including the ForEach and EndForEach tags
                        // themselves.
                        list.add(duplicate);
                    }

                    // Run after each cell so the suffix maximum stays current; rows not yet
                    // scanned still hold 0 and do not change the maximum, and the last call leaves
                    // the final result.
                    determineLastColumnWithData();

                    // We have created a list of elements for the cell now.
                    cellData[i][j] = new TableCellData(cell, list.getBody(), i, j);
                    // The ignore flag reflects the last EndForEach tag met in this cell's body.
                    cellData[i][j].ignoredCell = (isIgnoredCell != 0) ? true : false;
                }
            }
        }


        [LineNumberTable(226)]
        public virtual bool isIgnoredRow(int rowIndex)
        {
            return ignoredRows[rowIndex];
        }

        [LineNumberTable(238)]
        public virtual bool isIgnoredCell(int rowIndex, int cellIndex)
        {
            return cellData[rowIndex][cellIndex].ignoredCell;
        }

        /// <summary>
        /// A cell counts as ignored when either its whole row or the cell itself is ignored.
        /// </summary>
        [LineNumberTable(245)]
        public virtual bool isIgnored(int rowIndex, int cellIndex)
        {
            bool result;
            if (!isIgnoredRow(rowIndex) && !isIgnoredCell(rowIndex, cellIndex))
            {
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Unscoped scan: it does the same copying, merge relinking and tag pairing, but records no
        /// scope positions and no lastColumnWithData, and it stores no column index in the IterPos
        /// entries.
        /// </summary>
        [LineNumberTable(new byte[] { 
            159, 174, 232, 55, 107, 103, 103, 103, 103, 231,
            69, 135, 103, 108, 107, 140, 166, 105, 105, 137, 
            111, 201, 108, 171, 113, 195, 131, 127, 0, 105, 
            99, 105, 142, 139, 100, 191, 0, 119, 115, 121, 
            110, 179, 107, 107, 107, 107, 109, 123, 115, 105, 
            115, 142, 120, 121, 127, 3, 184, 105, 101, 124, 
            242, 14, 235, 55, 233, 126
        })]
        public ForEachTableData(ElementTable table)
        {
            vertMergedPairs = new java.util.HashMap();
            int noOfRows = table.getNumRows();
            blockNestLevel = 0;
            cellData = new TableCellData[noOfRows][];
            tagPairs = new java.util.ArrayList();
            ignoredRows = new bool[noOfRows];
            java.util.ArrayList forEachTagStack = new java.util.ArrayList();

            for (int i = 0; i < noOfRows; i++)
            {
                ElementRow row = table.getRow(i);
                int noOfCells = row.getNumCells();
                cellData[i] = new TableCellData[noOfCells];
                ignoredRows[i] = false;
                for (int j = 0; j < noOfCells; j++)
                {
                    ElementCell cell = row.getCell(j);
                    DocBody list = new DocBody(new ListBody());
                    int isIgnoredCell = 0;
                    int insideResizeTag = 0;
                    DocIterator iterator = new DocIterator(cell.getBody());
                    while (iterator.hasNext())
                    {
                        Element element = iterator.next();
                        int isFirstVertMerged = 0;
                        if (element is ElementCell)
                        {
                            isFirstVertMerged = ((ElementCell)element).isFirstVertMerged() ? 1 : 0;
                        }
                        Element duplicate = element.duplicate(1, 0);
                        if (isFirstVertMerged != 0)
                        {
                            vertMergedPairs.put(java.lang.Integer.valueOf(element.getReferenceId()), (ElementCell)duplicate);
                        }
                        bool hasVertMergeParent;
                        if (duplicate is ElementCell)
                        {
                            hasVertMergeParent = ((ElementCell)duplicate).getVertMergeParent() != null;
                        }
                        else
                        {
                            hasVertMergeParent = false;
                        }
                        if (hasVertMergeParent)
                        {
                            int parentId = ((ElementCell)duplicate).getVertMergeParent().getReferenceId();
                            ElementCell newParent = (ElementCell)vertMergedPairs.get(java.lang.Integer.valueOf(parentId));
                            ((ElementCell)duplicate).setVertMergeParent(newParent);
                            vertMergedPairs.remove(java.lang.Integer.valueOf(parentId));
                        }
                        if (duplicate.getType() == Element.TYPE_TABLE)
                        {
                            insideResizeTag++;
                        }
                        else if (duplicate.getType() == Element.TYPE_TABLE_END)
                        {
                            insideResizeTag--;
                        }
                        else if (insideResizeTag == 0 && duplicate is ForEachTag)
                        {
                            forEachTagStack.add(new IterPos(i, j, (ForEachTag)duplicate));
                        }
                        else if (insideResizeTag == 0 && duplicate is EndForEachTag)
                        {
                            EndForEachTag endTag = (EndForEachTag)duplicate;
                            TwoTuple pos = makePositionPair(forEachTagStack, new IterPos(i, j, endTag));
                            tagPairs.add(pos);
                            ForEachTag forEachTag = ((IterPos)pos.first).getForEachTag();
                            bool spanning = (i != ((IterPos)pos.first).rowOn) ? true : false;
                            // Unlike the scoped scan, a block tag alone does not keep a single-row
                            // pair's row; only columnOrder does.
                            ignoredRows[i] = ((endTag.isDeleteRow() && !((!spanning) && forEachTag.isColumnOrder())) ? 1 : 0) != 0;
                            isIgnoredCell = ((forEachTag.isColumnOrder() && endTag.isDeleteRow()) ? 1 : 0);
                        }
                        list.add(duplicate);
                    }

                    cellData[i][j] = new TableCellData(cell, list.getBody(), i, j);
                    cellData[i][j].ignoredCell = (isIgnoredCell != 0) ? true : false;
                }
            }
        }

        /// <summary>
        /// The tuple holds the start and end positions; the start is null when findMatchingStartPos
        /// finds no candidate.
        /// </summary>
        [LineNumberTable(249)]
        [Signature("(Ljava/util/List<Lnet/obteren/xmlreport/xsnv/foreach/IterPos;>;Lnet/obteren/xmlreport/xsnv/foreach/IterPos;)Lnet/obteren/util/TwoTuple<Lnet/obteren/xmlreport/xsnv/foreach/IterPos;Lnet/obteren/xmlreport/xsnv/foreach/IterPos;>;")]
        private TwoTuple makePositionPair(global::java.util.List list, IterPos endPos)
        {
            IterPos startPos = findMatchingStartPos(list, endPos);
            TwoTuple tuple = new TwoTuple(startPos, endPos);
            return tuple;
        }

        /// <summary>
        /// Returns the number of cells in a row up to and including the last one that is not empty.
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        [LineNumberTable(new byte[]
                         {
                             160, 93, 98, 109, 104, 105, 228, 61, 230, 71
                         })]
        private int getNumNonEmptyCells(ElementRow row)
        {
            // Example: 5 cells where the last two are empty gives 5 - 2 = 3; a row of only empty
            // cells gives 0.
            int noOfCells = row.getNumCells();
            int emptyCount = 0;
            for (int i = noOfCells - 1; i >= 0; i--)
            {
                ElementCell cell = row.getCell(i);

                // As soon as we hit a non-empty cell, we break out of the loop
                if (!cell.isEmpty(false))
                {
                    break;
                }
                emptyCount++;
            }
            return row.getNumCells() - emptyCount;
        }

        /// <summary>
        /// Turns the per-row counts into a running maximum from the bottom row up: [2, 5, 3]
        /// becomes [5, 5, 3].
        /// </summary>
        [LineNumberTable(new byte[]
                         {
                             160, 85, 98, 110, 111, 9, 198
                         })]
        private void determineLastColumnWithData()
        {
            var last = 0;
            for (var i = lastColumnWithData.Length - 1; i >= 0; i--)
            {
                // Each row gets the largest value of itself and the rows below it
                last = Math.max(last, lastColumnWithData[i]);
                lastColumnWithData[i] = last;
            }
        }

        /// <summary>
        /// Takes a list of ForEach tags and tries to find one that matches the end pos:
        ///   the tag is block="true" and the end column is not before it, or
        ///   the tag's level is the same as the endForEach.
        /// </summary>
        /// <param name="list">ForEach tags</param>
        /// <param name="endPos">Match this</param>
        /// <returns></returns>
        [LineNumberTable(new byte[]
                         {
                             160, 139, 98, 112, 109, 108, 118, 98, 123, 130,
                             226, 56, 233, 75, 99, 136
                         })]
        [Signature("(Ljava/util/List<Lnet/obteren/xmlreport/xsnv/foreach/IterPos;>;Lnet/obteren/xmlreport/xsnv/foreach/IterPos;)Lnet/obteren/xmlreport/xsnv/foreach/IterPos;")]
        private IterPos findMatchingStartPos(global::java.util.List list, IterPos endPos)
        {
            // Searches from the newest start to the oldest. Example: with [A(level 1, cell 0),
            // B(block, cell 2)] and an end in cell 1 at level 1, B is skipped because 1 < 2, and A
            // matches by level.
            IterPos startPos = null;
            for (int i = -1 + list.size(); i >= 0; i--)
            {
                startPos = (IterPos)list.get(i);
                ForEachTag forEachTag = startPos.getForEachTag();
                // ForEach tags were pushed onto the stack.
                // Block tags can contain multiple end tags.
                if (forEachTag.isBlock() && endPos.colOn >= startPos.colOn)
                {
                    break;
                }
                if (!forEachTag.isBlock() && forEachTag.getLevel() == endPos.tag.getLevel())
                {
                    break;
                }
                // Cleared so that, if no entry matches, the method returns null rather than the
                // oldest entry it checked.
                startPos = null;
            }
            if (startPos != null)
            {
                // The matched start leaves the list, so unmatched starts stay available for later
                // end tags.
                list.remove(startPos);
            }
            return startPos;
        }
    }
}
