using System;
using System.Linq;
using ikvm.io;
using ikvm.lang;
using net.obteren.xmlreport;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.document.element.excel;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.format;
using net.obteren.format.excel;
using net.obteren.util;
using ikvm.runtime;                                             

namespace net.obteren.format.xlsx
{
    public partial class XlsxParser
    {
        private TinyReadDocument reader;
        /** The XML created (thus far) */
        private Document doc;
        /** The MS Office version */
        private int version;

        /**
         * the block and block body we're working on. these are always know when we need them.
         * All elements we add do one of 3 things:<br>
         * 1) add to body list,<br>
         * 2) drawingOn != null - add a drawing
         */
        private ElementBlock blockOn;

        /** The Excel drawing we're working on (or <b>null</b> if we're not working on a drawing). */
        private ExcelDrawing drawingOn;

        /**
         * Number times we've found an element (for debugging).
         */
        private int numElements;

        /** Container that stores DocPos on attribute. XML can and do nest pretty deeply. */
        private ListWrapper posStack;

        /** the zip (xslx/xlsm) file we're reading. */
        private OfficeZipParser xlsxFile;

        public override net.obteren.document.Document getDocument()
        {
            return doc;
        }

        /**
         * returns the worksheet we're currently pointing to.
         *
         * @return the template XML work buffer.
         */
        public virtual net.obteren.document.element.excel.ElementWorksheet getSheetOn()
        {
            return sheetOn;
        }


        /** 72 points to an inch. */
        private static int[] EXCEL_PAPER_WIDTH = new int[] { 819, 720, 1224, 1224, 720, 1584, 1224, 1080, 1224, 1224, 1224, 1224, 
			792, 1728, 1728, 720, 1008, 396, 612, 792, 9360, 9360, 720, 720, 612, 9360, 9360, 9360, 6480, 7020, 
			7660, 8200, 9000, 9980, 12240, 15840, 11640, 0, 16838, 23811, 16838, 23811, 20639, 29138, 23811, 0, 
			12240, 623700, 792, 3816, 14742, 1584, 5760, 648, (int)(792 * 1.4142f), 1728, 476, 1640, 69 };

        /** 72 points to an inch. */
        private static int[] EXCEL_PAPER_HEIGHT = new int[] { 1191, 1080, 1584, 2448, 1728, 1224, 1512, 1080, 1584, 1584, 2448, 
			2448, 1224, 1296, 2160, 1152, 1224, 612, 792, 1224, 12474, 18692, 1008, 5184, 1152, 13680, 15480, 11220, 9000, 9360, 
			9720, 10260, 10980, 11520, 15840, 20160, 16080, 0, 23811, 33595, 23811, 33595, 29138, 41538, 33595, 0, 15840, 873180, 
			1224, 5256, 20480, 2160, 8078, 936, (int)(1224 * 1.4142f), 2448, 612, 1640, 69 };

        /** Retrieves the paper size for the format given. 
		 * 
		 * @param width the width of the page. 
		 * @param height the height of the page.
		 * @return the closest paper type.
		 */
        public static int getPaperSize(int width, int height)
        {
            // Returns a 1-based paper type, so the fallback is the first table entry. For example,
            // 1224 by 1584 matches entry 2 exactly and returns 3.
            int best = 1;
            int bestTotal = int.MaxValue;
            for (int i = 0; i < EXCEL_PAPER_HEIGHT.Length; i++)
            {
                int total = Math.Abs(width - EXCEL_PAPER_WIDTH[i]) + Math.Abs(height - EXCEL_PAPER_HEIGHT[i]);
                // An exact match ends the search at once. Otherwise the smallest summed width and
                // height difference wins.
                if (total == 0)
                    return i + 1;
                // Strict less-than means that on a tie the earlier entry in the table is kept.
                if (total < bestTotal)
                {
                    bestTotal = total;
                    best = i + 1;
                }
            }
            return best;
        }


        /**
         * put in default stuff that wasn't defined in the Xlsx file.
         */
        private void headerNodesComplete()
        {
            doc.getHeader().headerComplete(true, ObriTro.getDefFontSize(getProperties().get("word.version").intValue()));

            checkDefaultStyles();
        }

        /**
         * called after any cell XML, wraps it up, sets it all up, and adds it to the current row.
         *
         * @param cell the table cell to add to the table.
         * @param type the type of cell
         * @return the cell added.
         */
        private ElementCell _addCell(ElementCell cell, sbyte type)
        {
            // The new cell's column is the row's true cell count before it is added.
            ElementRow er = posOn().rowOn;

            int col = er.getTrueNumCells();
            Column cd = sheetOn.getCol(col);
            cell.setCellType((byte)type);
            // where the cell stands in the template, from which its copies move their formulas
            cell.setSourceCell(new PointInt(col, er.getRowIndex()));

            // Columns with no definition get the default width and not the grid width.
            int width = (cd == null ? Column.DEFAULT_WIDTH_TWIPS : getColWidthTwips(col));
            cell.getProps().setWidth(java.lang.Character.valueOf('d'), java.lang.Integer.valueOf(width));

            posOn().rowOn.addCell(cell);
            return cell;
        }

        /**
         * called as we want to add a cell to our row, but no relevant parts of the cell XML present.
         * It will add an empty cell as placeholder in the row. This will result in Excel cells we didn't
         * need (why they were left out of the original doc), but they have no content, and it results in a better
         * looking doc (in the few cases where those Excel unneeded cells managed to have formatting). It also
         * eliminates any need of worrying about all the cells being in the right order in Excel.
         *
         * @return the empty cell added.
         */
        private ElementCell addEmptyCell()
        {
            // Placeholder cells use cell type 7.
            return _addCell(new ElementCell(), 7);
        }

        /**
	     * Adds rows to current table (and so current docbuild) until there are the given number of rows in it.
	     *
	     * @param nrow the total number of rows needed.
	     */
        private void buildRowsTo(int nrow)
        {
            // This leaves rowOn pointing at the last row added. It is unchanged when the table
            // already has enough rows.
            while (posOn().tableOn.getNumRows() < nrow)
            {
                posOn().rowOn = new ElementRow(posOn().tableOn.getTrueNumColumns());
                // The sheet default height is stored negated, which calculateDrawingSize undoes
                // with Math.Abs.
                java.lang.Integer heightV = java.lang.Integer.valueOf(-sheetOn.getHeight().getValue());
                posOn().rowOn.getProps().setHeight(heightV);
                posOn().tableOn.addRow(posOn().rowOn);
            }
        }

        /** Restores stack pointer to prev setting. */
        private void popPos()
        {
            posStack.removeLast();
        }

        /**
         * Adds columns to each row until there are the given number of columns in each row.
         *
         * @param ncol the total number of columns needed.
         */
        private void buildColsTo(int ncol)
        {
            // some empty cells might have a width set - make sure we set that here so when they get
            // closed, we can set the width correctly.
            for (int i = 0; i < posOn().tableOn.getNumRows(); i++)
            {
                // Setting rowOn is needed because addEmptyCell adds to posOn().rowOn.
                posOn().rowOn = posOn().tableOn.getRow(i);
                int todo = ncol;
                // Merged cells count for their full horizontal span, so a row is measured in
                // columns, not in cells.
                for (int j = 0; j < posOn().rowOn.getNumCells(); j++)
                    todo -= posOn().rowOn.getCell(j).getNumHorzMerge();

                while (todo-- > 0)
                    addEmptyCell();
            }
        }

        /** Returns the max number of cells in any row of the table. */
        private int getMaxCells(ElementTable table)
        {
            int max = 0;
            for (int i = 0; i < table.getNumRows(); i++)
                max = Math.Max(max, table.getRow(i).getNumCells());

            return max;
        }

        /** Adds position to DocPosition stack. */
        private void pushPos(DocPos pos)
        {
            // A copy is pushed, so later changes to the caller's position do not change the stack
            // entry.
            posStack.add(new DocPos(this, pos));
        }

        /**
         * called when we hit the end of an ole object Node. Read it and add it.
         */
        private void oleObjectEnd(XlsxParser parser)
        {
            try
            {
                // The size is worked out before the check below, so it is set even when the object
                // is dropped.
                parser.calculateDrawingSize(parser.drawingOn);
                parser.oleObject.setLegit(true);

                String oleXml;
                try
                {
                    // Without both ids or with no width, the object is not embedded. The captured
                    // fragment is closed and thrown away.
                    if ((parser.oleObject.getOleId() == null) || (parser.oleObject.getId() == null) || (parser.oleObject.getWidth() == 0))
                    {
                        parser.reader.closeFragment();
                        return;
                    }
                    oleXml = parser.reader.completeFragment();
                }
                catch (java.io.IOException e)
                {
                    throw new TemplateParseException(e, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), parser.numElements);
                }

                // The OLE id points to the embedded file and the other id to its preview image.
                // Each is resolved through the package relationships.
                Relationship rel = parser.xlsxFile.getPartRelationship(parser.oleObject.getOleId());
                String path = FileUtils.combine("xl/embeddings/", rel.getTarget());
                byte[] file = parser.xlsxFile.getFile(path);
                int index = parser.doc.getHeader().addEmbed(path, file, rel);
                parser.oleObject.setEmbedIndex(index);

                rel = parser.xlsxFile.getPartRelationship(parser.oleObject.getId());
                path = FileUtils.combine("xl/media/", rel.getTarget());
                parser.oleObject.setName(new java.io.File(path).getName());
                index = parser.addPicture(parser.oleObject.getId(), false, false);
                parser.oleObject.setImageIndex(index);

                parser.oleObject.setXmlObject(oleXml);
                ListBody lbody = parser.getDrawingCellBody(parser.drawingOn);
                lbody.add(parser.oleObject);
            }
            finally
            {
                // This always clears the drawing state, even on an early return or an exception,
                // so later elements are not added to a finished drawing.
                parser.drawingOn = null; parser.oleObject = null; parser.pictOn = null; parser.blockOn = null;
            }
        }

        /**
         * called when we hit the start of an ole object Node. Read it and store info in a new drawingOn object.
         */
        private void oleObjectStart(XlsxParser parser)
        {
            try
            {
                // The fragment is started here so that oleObjectEnd can capture the object's raw
                // XML.
                parser.reader.startFragment();
                parser.drawingOn = new ExcelDrawing(this);
                // The drawing, the current picture and the OLE object all refer to one element.
                parser.drawingOn.pict = (parser.pictOn = parser.oleObject = new ElementObject(parser.version));
                parser.blockOn = parser.drawingOn.pict;
                parser.blockOn.setZIndex(1);
                parser.blockOn.msoWrap = new WrapProperty(WrapProperty.FRONT);
            }
            catch (java.io.IOException e)
            {
                throw new TemplateParseException(e, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), parser.numElements);
            }
        }

        /**
         * Recalcs any extents set by width/height or another picture relative to rows and columns.
         * @param e the element to compute for
         */
        private void calculateDrawingSize(ExcelDrawing e)
        {
            ElementTable table = sheetTable;
            posOn().tableOn = table;

            // With no end anchor set, the end cell and offset are worked out from the picture's
            // own size by walking rows, then columns.
            if (e.cellTo.isZero() && e.offsetTo.isZero())
            {
                int height = e.pict.getHeight();
                e.cellTo = new PointInt(e.cellFrom);
                e.offsetTo = new PointInt();
                // Rows are built as the walk goes, so a picture running past the last row still
                // gets rows to end in.
                for (int i = e.cellFrom.getY(); ; i++)
                {
                    buildRowsTo(i + 1);
                    // Row heights are stored negated (see buildRowsTo), so the absolute value is
                    // taken.
                    int h = Math.Abs(table.getRow(i).getProps().getCalculatedHeight());
                    // A zero height falls back to the sheet default. Otherwise the height would
                    // never drop below it and the loop would not end.
                    if (h == 0)
                        h = sheetOn.getHeight().getValue();
                    // The picture ends in this row once what is left is less than the row's
                    // height. For example, a height of 500 over rows of 300 and 300 gives one row
                    // down with an offset of 200.
                    if (height < h)
                        break;
                    e.cellTo = new PointInt(e.cellTo.getX(), e.cellTo.getY() + 1);
                    height -= h;
                }
                // What is left of the height becomes the offset into the end row.
                e.offsetTo = new PointInt(e.offsetTo.getX(), height);

                int width = e.pict.getWidth();
                // Columns are walked the same way. Columns past the last defined one use the
                // default width.
                for (int i = e.cellFrom.getX(); ; i++)
                {
                    buildColsTo(i + 1);
                    int w;
                    if (i < sheetOn.getMaxDefinedColumn())
                        w = getColWidthTwips(i);
                    else
                        w = Column.DEFAULT_WIDTH_TWIPS;

                    if (width < w)
                        break;

                    e.cellTo = new PointInt(e.cellTo.getX() + 1, e.cellTo.getY());
                    width -= w;
                }

                e.offsetTo = new PointInt(width, e.offsetTo.getY());
            }
            else
            {
                // With an explicit end anchor, the table must reach that cell before its row
                // heights are read.
                buildRowsTo(e.cellTo.getY() + 1);
                buildColsTo(e.cellTo.getX() + 1);

                // An extent already set is kept. Only a missing one is derived from the anchors.
                if (!e.pict.getExtent().isSet())
                {
                    // The height is the end offset minus the top offset, plus every full row from
                    // start to end.
                    int height = (e.offsetTo.getY() - e.pict.getTop());
                    for (int i = e.cellFrom.getY(); i < e.cellTo.getY(); i++)
                    {
                        int h = Math.Abs(table.getRow(i).getProps().getCalculatedHeight());
                        if (h == 0)
                            h = sheetOn.getHeight().getValue();
                        height += h;
                    }

                    // The width starts as the end offset minus the left offset, then adds the
                    // widths of the spanned columns.
                    int width = (e.offsetTo.getX() - e.pict.getLeft());
                    for (int i = e.cellFrom.getX(); i < e.cellTo.getX(); i++)
                    {
                        if (i < sheetOn.getMaxDefinedColumn())
                            width += getColWidthTwips(i);
                        else
                            width += Column.DEFAULT_WIDTH_TWIPS;
                    }

                    // Excel column width differs from actual width a smidgen. This is what they told me, and it seems to be
                    // more exact than anything else I saw.
                    width = (int)(width * .9389f);

                    // Both sizes are held to at least 1, so anchors that overlap or run backwards
                    // still give a positive extent. For example, a width of 1000 scales to 938
                    // before this.
                    e.pict.setExtent(new ExtentProperty(java.lang.Integer.valueOf(Math.Max(width, 1)), java.lang.Integer.valueOf(Math.Max(height, 1))));
                }

                // The anchors are copied so later changes to the drawing do not alter the picture.
                e.pict.cellFrom = new PointInt(e.cellFrom);
                e.pict.cellTo = new PointInt(e.cellTo);
                e.pict.offsetTo = new PointInt(e.offsetTo);
            }

            calculatePictureProps(e.pict);
        }
    }
}
