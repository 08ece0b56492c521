/*
 * Handles the start and end of a table inside a PowerPoint graphic frame. On start it opens a
 * content fragment, adds a table to the frame's graphic data and routes child elements through the
 * table control map. On end it stores the captured fragment and places the table absolutely at the
 * frame's offset. It then builds the column grid from the widths collected on the current parser
 * position, derives row and cell widths, and finishes vertical merges. Last, it pops the position
 * and adds the table to the enclosing body; setWidthTwipsVMerge needs the grid filled first, since
 * every width it computes is a sum of grid columns.
 */
using System;
namespace net.obteren.format.pptx
{
using TinyElement = net.obteren.env.xml.TinyElement;
using TinyException = net.obteren.env.xml.TinyException;
using AssertException = net.obteren.util.AssertException;
using Convert = net.obteren.util.Convert;
using ElementCell = net.obteren.document.element.table.ElementCell;
using ElementTable = net.obteren.document.element.table.ElementTable;
using ElementTableProps = net.obteren.document.element.table.ElementTableProps;
using HorzPositionRelativeProperty = net.obteren.document.element.drawing.HorzPositionRelativeProperty;
using VertPositionRelativeProperty = net.obteren.document.element.drawing.VertPositionRelativeProperty;
using WrapProperty = net.obteren.document.element.drawing.WrapProperty;
using ParaStyle = net.obteren.document.ParaStyle;
using TableStyle = net.obteren.document.TableStyle;
using TableStyleProps = net.obteren.document.TableStyleProps;
using TableStyles = net.obteren.document.TableStyles;
using TemplateParseException = net.obteren.format.TemplateParseException;
using Integer = java.lang.Integer;
using Character = java.lang.Character;


/// <summary>
/// <g:source path="format/pptx/PptxControl.java" />
/// </summary>
internal class ppt_tblControl : PptxControl
{
    /// <summary>
    /// Sets table, row and cell widths from the grid columns and links vertical merge continuations
    /// to their first cell. A merge run in a column is tracked by its first and its latest cell,
    /// and a later cell that is not a continuation closes the run by flagging the latest cell as
    /// last. Runs still open after the final row are returned, indexed by column, so the caller can
    /// flag them. cellsBefore, cellsAfter and horizontal spans are expected to fit within the grid.
    /// </summary>
    private ElementCell[] setWidthTwipsVMerge(ElementTable element)
    {
        // The table width is the sum of all grid columns; columns 1000, 2000 and 3000 give 6000.
        int totalWidth = 0;
        for (int ctr = 0; ctr < element.getProps().getGridCols().size(); ctr++)
            totalWidth += ((Integer)element.getProps().getGridCols().get(ctr)).intValue();
        element.getProps().setWidthTwips(totalWidth);

        // loop around rows and compute width of merged cells.
        // also note that we set width and maybe NumVertMerge of parent to match first in stream
        ElementCell[] vmergeParent = new ElementCell[element.getProps().getGridCols().size()];
        java.util.Arrays.fill(vmergeParent, null);
        ElementCell[] vmergeLast = new ElementCell[element.getProps().getGridCols().size()];
        java.util.Arrays.fill(vmergeLast, null);

        for (int rowCtr = 0; rowCtr < element.getNumRows(); rowCtr++)
        {
            // sum up left, right indent
            net.obteren.document.element.table.ElementRow row = element.getRow(rowCtr);
            // With those columns, cellsBefore 1 and cellsAfter 0 give left 1000, right 0 and a row
            // width of 5000.
            int left = 0;
            for (int ctr = 0; ctr < row.getProps().getCellsBefore(); ctr++)
                left += ((Integer)element.getProps().getGridCols().get(ctr)).intValue();
            row.getProps().setTwipsBefore(left);
            int right = 0;
            for (int ctr = element.getProps().getGridCols().size() - row.getProps().getCellsAfter(); ctr < element.getProps().getGridCols().size(); ctr++)
                right += ((Integer)element.getProps().getGridCols().get(ctr)).intValue();
            row.getProps().setTwipsAfter(right);
            row.getProps().setWidthTwips(totalWidth - left - right);

            // colNum walks the grid columns already used and starts after the skipped leading
            // ones, so with cellsBefore 1 a first cell spanning two columns gets 2000 + 3000 =
            // 5000. prevClmn, the merge tracking index, starts at 0 and advances by each cell's
            // horizontal span.
            int colNum = row.getProps().getCellsBefore();
            int prevClmn = 0;
            for (int colCtr = 0; colCtr < row.getNumCells(); colCtr++)
            {
                // compute width of cell
                ElementCell cell = row.getCell(colCtr);
                int cWidth = 0;
                for (int horzMerge = 0; horzMerge < cell.getNumHorzMerge(); horzMerge++)
                    cWidth += ((Integer)element.getProps().getGridCols().get(colNum++)).intValue();
                cell.getProps().setWidthTwips(cWidth);
                // do not know what width is, so just set it to the default width
                if (cell.getProps().width.getType() == null)
                    cell.getProps().setWidth(Character.valueOf('d'), null);
                // An unset width type becomes 'd', and a 'd' width takes the computed grid width
                // as its value; other width types keep their own value.
                if (cell.getProps().width.getType().charValue() == 'd')
                    cell.getProps().setWidth(null, Integer.valueOf(cWidth));

                // if this is the first of a vmerge, mark the last cell
                if (vmergeParent[prevClmn] != null)
                {
                    // While a run is open in this column, a cell whose count is not -1 ends it,
                    // and a -1 cell joins it as a continuation with count 0.
                    if (cell.getNumVertMerged() != -1)
                    {
                        vmergeLast[prevClmn].setLastVertMerged(true);
                        vmergeParent[prevClmn] = null;
                        vmergeLast[prevClmn] = null;
                    }
                    else
                    {
                        cell.setVertMergeParent(vmergeParent[prevClmn]);
                        cell.setNumVertMerged(0);
                        vmergeLast[prevClmn] = cell;
                        // The first cell's count grows by one per continuation, so a first cell
                        // followed by two continuations ends with 3.
                        vmergeParent[prevClmn].setNumVertMerged(vmergeParent[prevClmn].getNumVertMerged() + 1);
                    }
                }

                // A count of exactly 1 starts a new run; this check comes after the closing
                // branch, so one cell can end a run and begin the next.
                if (cell.getNumVertMerged() == 1)
                {
                    vmergeParent[prevClmn] = cell;
                    vmergeLast[prevClmn] = cell;
                }

                prevClmn += cell.getNumHorzMerge();
            }
        }
        return vmergeLast;
    }

    /// <summary>
    /// <g:source path="format/pptx/PptxControl.java" />
    /// </summary>
    /// <exception cref="TemplateParseException">If problems with the template</exception>
    internal override void  startElement(PptxParser parser, System.String name, OfficeMLParserBase.OfficeMLAttributes attrs)
    {
        startFragment(parser);

        // we make a table on GraphicFrame
        ((GraphicFrame)parser.shapeOn).getGraphic().getGraphicData().addTable();

        // Child elements of the table go through ppt_tblMap until the matching end tag.
        parser.setProcessControl(PptxParser.ppt_tblMap);
    }


    /// <summary>
    /// <g:source path="format/pptx/PptxControl.java" />
    /// </summary>
    /// <exception cref="TemplateParseException">If problems with the template</exception>
    /// <exception cref="TinyException">If problems with parsing</exception>
    internal override void  endElement(PptxParser parser, System.String name)
    {
        net.obteren.env.xml.TinyDocument contentDoc = endFragment(parser);
        ((GraphicFrame)parser.shapeOn).getGraphic().getGraphicData().getLastTable().setContentDoc(contentDoc);

        // The position comes from the a:off offset of the frame's transform, read in EMU and
        // converted to twips.
        var off = (TinyElement)parser.shapeOn.getNdXfrm().selectSingleNode(pptxNamespaces, "./a:off");
        int x = Integer.parseInt(off.getAttribute("x"));
        int y = Integer.parseInt(off.getAttribute("y"));

        parser.posOn().tableOn.left = Integer.valueOf(Convert.emuToTwips(x));
        parser.posOn().tableOn.top = Integer.valueOf(Convert.emuToTwips(y));
        // The left margin and all paddings are zeroed and the table is absolutely positioned, with
        // fixed wrap and relative-position settings.
        parser.posOn().tableOn.getProps().setLeftMargin(Integer.valueOf(0));
        parser.posOn().tableOn.msoWrap = new WrapProperty(110);
        parser.posOn().tableOn.positionHorizontalRelative = new HorzPositionRelativeProperty(2);
        parser.posOn().tableOn.positionVerticalRelative = new VertPositionRelativeProperty(2);

        // do not know why, but bounding box is slightly wider than PP shows.
        parser.posOn().tableOn.getProps().setPadding(Integer.valueOf(0), Integer.valueOf(0), Integer.valueOf(0), Integer.valueOf(0));
        parser.posOn().tableOn.setAbsPositioned(true);

        parser.posOn().tableOn.setNvGraphicFramePr(parser.shapeOn.getNdNvSpPr());

        parser.posOn().tableOn.setSpTree(parser.shapeTreeOn);

        // A table with no rows returns here, before the grid is built and before it is added to
        // any body.
        if (parser.posOn().tableOn.getNumRows() == 0)
            return;

        // The grid is rebuilt from the column widths collected on the current position; an empty
        // list fails the assertion below.
        for (int ctr = 0; ctr < parser.posOn().cellWidths.size(); ctr++)
            parser.posOn().tableOn.getProps().addGridCol(((Integer)parser.posOn().cellWidths.get(ctr)).intValue());
        if (parser.posOn().tableOn.getProps().getGridCols().size() == 0)
            AssertException._assert(false);

        // setup vMerge widths.
        ElementCell[] vLastCell = setWidthTwipsVMerge(parser.posOn().tableOn);
        // Runs still open at the end of the table get their latest cell flagged as last.
        foreach (var cell in vLastCell)
        {
            if (cell != null)
                cell.setLastVertMerged(true);
        }

        // The table is read before popPos because afterwards posOn is the enclosing position;
        // normal slides add it to that body, other slides to the placeholder slide's static
        // content body.
        ElementTable tbl = parser.posOn().tableOn;
        parser.popPos();

        // and add in table
        if (parser.slideBaseOn is SlideNormal)
            parser.posOn().bodyOn.add(tbl);
        else
            ((SlideWithPH)parser.slideBaseOn).getStaticContentBody().add(tbl);

        parser.tableLevel--;
    }
}


}
