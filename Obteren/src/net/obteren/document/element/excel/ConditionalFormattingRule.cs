/*
 * Reads one range of a conditional-formatting XML fragment: the constructor parses the text, picks
 * one space-separated entry of its sqref attribute by index, and keeps the first cfRule element in
 * the SpreadsheetML namespace. Callers then add cells through addCell. getRangeString turns the
 * smallest box holding every added cell with content into an A1-style reference, optionally
 * clamped to a table's bounds. When no such cell exists, the stored sqref range is used instead.
 */
using java.lang;
using java.util;
using net.obteren;
using net.obteren.document.element.table;
using net.obteren.env.xml;
using net.obteren.util;
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using Object = java.lang.Object;
using net.obteren.document.element;

#pragma warning disable 109
namespace net.obteren.document.element.excel
{
    /**
     * Excel formatting rule (conditional formatting).
     */
    public partial class ConditionalFormattingRule : java.lang.Object {
        internal TinyElement cfRule;

        [Signature("Ljava/util/List<Lnet/obteren/document/element/table/ElementCell;>;")]
        internal List cells;
        // The cell range (of the sqref list) this rule applies to.
        internal ElementWorksheet.CellRange sqref;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 182, 139, 103, 135, 118, 100, 109,
            102, 149, 179, 127, 1
        })]
        private void ctor(string ruleXml, int index)
        {
            // Every new instance starts with an empty cell list.
            cells = new ArrayList();
            TinyDocument tinyDocument = TinyDocument.loadFromUtf8String(ruleXml);
            TinyElement rootElement = tinyDocument.getRootElement();
            // The sqref list is split on spaces and index picks one entry. An index past the last
            // entry throws.
            string[] sqrefRanges = java.lang.String.instancehelper_split(rootElement.getAttribute("sqref"), " ");
            string rangeRef = sqrefRanges[index];
            string[] cellRefs = java.lang.String.instancehelper_split(rangeRef, ":");
            // A single reference such as "B2" becomes a range that starts and ends at B2. "A1:C3"
            // runs from A1 to C3, and any parts after the second are ignored.
            if (((cellRefs != null) ? cellRefs.Length : 0) == 1)
            {
                sqref = new ElementWorksheet.CellRange(cellRefs[0], cellRefs[0]);
            }
            else
            {
                sqref = new ElementWorksheet.CellRange(cellRefs[0], cellRefs[1]);
            }

            // The "x" prefix is bound to the SpreadsheetML main namespace and "//" matches cfRule
            // at any depth. The same cfRule is chosen whatever the index is.
            cfRule = (TinyElement)rootElement
                .selectSingleNode("x", "http://schemas.openxmlformats.org/spreadsheetml/2006/main", "//x:cfRule");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            16, 102, 102, 98, 130, 109, 113, 113,
            113, 150, 127, 8, 110, 130, 110, 105,
            105, 169, 99, 125, 152, 105, 137, 165,
            127, 1, 159, 1, 107, 131
        })]
        public virtual string getRangeString(ElementTable table)
        {
            // Sentinel values. minCol stays int.MaxValue if no cell is counted, and the check
            // after the loop relies on that.
            int minCol = int.MaxValue;
            int minRow = int.MaxValue;
            int maxCol = -1;
            int maxRow = -1;
            if (cells.size() == 0)
            {
                minCol = sqref.getStart().getX();
                minRow = sqref.getStart().getY();
                maxCol = sqref.getEnd().getX();
                maxRow = sqref.getEnd().getY();
            }
            else
            {
                Iterator iterator = cells.iterator();
                while (iterator.hasNext())
                {
                    ElementCell elementCell = (ElementCell)iterator.next();
                    // A cell with an empty body does not widen the range.
                    if (elementCell.getBody().size() != 0)
                    {
                        int calculatedRowIndex = elementCell.getRow().getCalculatedRowIndex();
                        int columnIndex = elementCell.getColumnIndex();
                        minCol = java.lang.Math.min(minCol, columnIndex);
                        minRow = java.lang.Math.min(minRow, calculatedRowIndex);
                        if (table != null)
                        {
                            // With a table, the maximum column and row are capped at the last cell
                            // of that row and the last row. The minimums are not capped.
                            maxCol = java.lang.Math.min(java.lang.Math.max(maxCol, columnIndex),
                                table.getRow(calculatedRowIndex).getTrueNumCells() - 1);
                            maxRow = java.lang.Math.min(java.lang.Math.max(maxRow, calculatedRowIndex),
                                table.getNumRows() - 1);
                        }
                        else
                        {
                            maxCol = java.lang.Math.max(maxCol, columnIndex);
                            maxRow = java.lang.Math.max(maxRow, calculatedRowIndex);
                        }
                    }
                }
            }

            // No cell was counted, so the range comes from sqref.
            if (minCol == int.MaxValue)
            {
                // This also happens when cells were added but every one of them had an empty body.
                minCol = sqref.getStart().getX();
                minRow = sqref.getStart().getY();
                maxCol = sqref.getEnd().getX();
                maxRow = sqref.getEnd().getY();
            }

            // Row indexes start at 0 and are written from 1, so row index 4 becomes "5".
            string startRef = new StringBuilder().append(net.obteren.util.ExcelReference.Cell.createRefCol(minCol)).append(minRow + 1).toString();
            string endRef = new StringBuilder().append(net.obteren.util.ExcelReference.Cell.createRefCol(maxCol)).append(maxRow + 1).toString();
            // A range covering a single cell is returned without a colon, for example "B2" instead
            // of "B2:B2".
            if (java.lang.String.instancehelper_equals(startRef, endRef))
            {
                return startRef;
            }

            return new StringBuilder().append(startRef).append(":").append(endRef).toString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 173, 104, 106
        })]
        public ConditionalFormattingRule(string ruleXmlString)
        {
            // Index 0 uses the first range in the sqref list.
            this.ctor(ruleXmlString, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 177, 104, 106
        })]
        public ConditionalFormattingRule(string ruleXmlString, int index)
        {
            this.ctor(ruleXmlString, index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            8, 109
        })]
        public virtual void addCell(ElementCell cell)
        {
            // Cells are kept in the order they are added. Adding a cell twice does not change the
            // range, because the range is a bounding box.
            cells.add(cell);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(62)]
        public virtual string getRangeString()
        {
            // Without a table the range is not clamped to any bounds.
            return getRangeString(null);
        }

        public virtual TinyElement getCfRule()
        {
            return cfRule;
        }
    }
}
