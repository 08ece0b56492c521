/*
 * Builds one table cell on start and finishes it on end. Each start opens a content fragment and
 * adds a cell to the last row of the frame's graphic-data table. A horizontally merged cell stops
 * there; any other becomes an ElementCell added to the current row, with span, padding and
 * vertical merge links set, under a pushed position whose body is the cell's body. vMergeMap,
 * keyed by getTrueNumCells of the row before the cell is added, carries each rowSpan first cell
 * down to its continuations.
 */
using System;
namespace net.obteren.format.pptx
{
using TinyDocument = net.obteren.env.xml.TinyDocument;
using TinyException = net.obteren.env.xml.TinyException;
using AssertException = net.obteren.util.AssertException;
using ElementCell = net.obteren.document.element.table.ElementCell;
using ParaStyle = net.obteren.document.ParaStyle;
using Integer = java.lang.Integer;

/// <summary>
/// <g:source path="format/pptx/PptxControl.java" />
/// </summary>
internal class ppt_tcControl : PptxControl
{
    /// <summary>
    /// <g:source path="format/pptx/PptxControl.java" />
    /// </summary>
    /// <exception cref="TemplateParseException">If problems with the template</exception>
    internal override void  startElement(PptxParser parser, System.String name, OfficeMLParserBase.OfficeMLAttributes attrs)
    {
        startFragment(parser);

        // OOXML doesn't define new table margins so we need to copy (our default) from Word 2007
        // obteren-default tables.
        GraphicFrame frame = ((GraphicFrame)parser.shapeOn);
        frame.getGraphic().getGraphicData().getLastTable().getLastRow().addCell();

        System.String hMerged = attrs.getValue("hMerge");
        // isTcHMerged is read again in endElement, so it is reset for every cell.
        parser.isTcHMerged = false;
        if ("1".Equals(hMerged))
        {
            parser.isTcHMerged = true;
            // Returning here skips pushPos, which is why endElement skips popPos for this cell.
            return;
        }

        int cellCtr = parser.posOn().rowOn.getTrueNumCells();
        ElementCell element = new ElementCell();
        // Cells of tables using obteren-default get 160 in the first two padding slots.
        if ("obteren-default".Equals(parser.posOn().tableOn.getProps().getStyleOrDefault()))
            element.getProps().setPadding(Integer.valueOf(160), Integer.valueOf(160), null, null);
        var gridSpan = attrs.getValue("gridSpan");
        if (gridSpan != null && gridSpan.Length > 0)
            element.setNumHorzMerge(Integer.parseInt(gridSpan));
        var rowSpan = attrs.getValue("rowSpan");
        System.String vMerged_ = attrs.getValue("vMerge");
        if (rowSpan != null && rowSpan.Length > 0)
        {
            // A rowSpan cell is stored so that vMerge cells below it under the same key can find
            // it.
            element.setFirstVertMerged();
            element.setNumVertMerged(Integer.parseInt(rowSpan));
            parser.vMergeMap.put(Integer.valueOf(cellCtr), element);
        }
        if ("1".Equals(vMerged_))
        {
            // second merged row
            ElementCell firstCell = ((ElementCell)parser.vMergeMap.get(Integer.valueOf(cellCtr)));
            element.setVertMergeParent(firstCell);
            int numVert = firstCell.getNumVertMerged();
            // A continuation is last when it lies rowSpan - 1 rows below the first cell: rowSpan 3
            // at row 2 ends with the cell at row 4, whose entry is then removed.
            int rowOffset = (parser.posOn().rowOn.getRowIndex()) - firstCell.getRow().getRowIndex();
            if (rowOffset == numVert - 1)
            {
                // last row in merge
                element.setLastVertMerged(true);
                parser.vMergeMap.remove(Integer.valueOf(cellCtr));
            }
        }

        parser.posOn().rowOn.addCell(element);

        // The pushed position sends child content into the cell body in mode 5 until endElement
        // pops it.
        parser.pushPos(parser.posOn());
        parser.posOn().cellOn = element;
        parser.posOn().bodyOn = element.getBody();
        parser.posOn().mode = 5;
        parser.setProcessControl(PptxParser.ppt_tcMap);
    }


    /// <summary>
    /// <g:source path="format/pptx/PptxControl.java" />
    /// </summary>
    /// <exception cref="TemplateParseException">If problems with the template</exception>
    internal override void  endElement(PptxParser parser, System.String name)
    {
        net.obteren.env.xml.TinyDocument contentDoc = endFragment(parser);

        GraphicFrame frame = ((GraphicFrame)parser.shapeOn);
        frame.getGraphic().getGraphicData().getLastTable().getLastRow().getLastCell().setContentDoc(contentDoc);

        if (!parser.isTcHMerged)
        {
            // Bodies of cells whose vertical merge count is -1 are emptied after asserting they
            // hold at most two items.
            if (parser.posOn().cellOn.getNumVertMerged() == -1)
            {
	            AssertException._assert(parser.posOn().bodyOn.size() <= 2);
                parser.posOn().bodyOn.clear();
            }

            parser.popPos();
        }
    }
}


}
