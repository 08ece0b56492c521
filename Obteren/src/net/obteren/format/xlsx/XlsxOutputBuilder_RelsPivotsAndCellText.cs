/*
 * Writes package parts of an XLSX zip and fragments of worksheet XML: the workbook, pivot cache
 * and worksheet relationship parts, the content types part, pivot table and pivot cache parts,
 * inline rich text for cells, and per-sheet sections such as conditional formatting, data
 * validations, OLE objects and extLst. The relationship lists arrWorkbookRelInfo,
 * arrPivotCacheRelInfo, arrWorksheetRelInfo and arrPivotTableRelInfo are filled while parts are
 * written and later emitted as .rels parts. arrPivotTables and arrPivotCaches are appended by the
 * pivot writers and read by writeContentType, so pivot parts appear in the content types only if
 * they were written first. Each part follows the same sequence: createEntry, build XML through a
 * TinyWriteDocument, complete, then closeEntry.
 */
#define TRACE
using System;
using System.Runtime.CompilerServices;
using java.lang;
using java.io;
using java.util;
using System.Text;

using net.obteren.document;
using net.obteren;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.document.element.excel;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.format;
using net.obteren.util;
using net.obteren.util.xml;

using Exception = System.Exception;
using IllegalStateException = System.InvalidOperationException;
using InterruptedException = System.Threading.ThreadInterruptedException;
using Logger = net.obteren.env.Logger;

namespace net.obteren.format.xlsx {
    public partial class XlsxOutputBuilder {

        /// <summary>
        /// Emits every relationship in arrWorkbookRelInfo in insertion order, so relationships
        /// added after this call, for example by writePivotCache, are not included.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void writeWorkbookRels()  {
            zipWriter.createEntry("xl\\_rels\\workbook.xml.rels");
            ITinyWriteDocument tw = TinyWriteDocument.createDocument(zipWriter, false);
            ITinyWriteElement relations = tw.addElement("Relationships", "http://schemas.openxmlformats.org/package/2006/relationships");
            for (int i = 0; i < arrWorkbookRelInfo.size(); i++) {
                Relationship relInfo = (Relationship)arrWorkbookRelInfo.get(i);
                relations.addElement("Relationship").addAttribute("Id", relInfo.getId()).addAttribute("Type", relInfo.getType()).addAttribute("Target", relInfo.getTarget());
            }

            // When the 16 flag of the data mode is set, one extra relationship is added. Its id
            // comes from nextWorkbook_rId, so it cannot clash with ids already handed out or
            // reserved.
            if ((proc.getDataMode() & 16) != 0)
                relations.addElement("Relationship").addAttribute("Id", nextWorkbook_rId()).addAttribute("Type", "http://reports.example").addAttribute("Target", "../obteren/data.xml");

            // The XML document is completed before the zip entry is closed, so the closing tags
            // are written into this entry.
            tw.complete();
            zipWriter.closeEntry();
        }


        /// <summary>Create the content Type file. This says what the mime-types are for all the files in the document.</summary>
        /// <exception cref="IOException">Any I/O Exception.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void  writeContentType(){
            zipWriter.createEntry("[Content_Types].xml");
            ITinyWriteDocument tw = TinyWriteDocument.createDocument(zipWriter, false);
            ITinyWriteElement eTypes = tw.addElement("Types", "http://schemas.openxmlformats.org/package/2006/content-types");

            populateContentTypes(eTypes);
            if (hasTheme)
                eTypes.addElement("Override").addAttribute("PartName", "/xl/theme/theme1.xml").addAttribute("ContentType",
                    "application/vnd.openxmlformats-officedocument.theme+xml");

            // Only one workbook Override is written. For a macro-enabled template it uses the
            // macro-enabled main type and also adds a Default type for .bin parts.
            if (wrSrcDoc.getHeader().getTemplateFormat() == net.obteren.xmlreport.ProcessReport.TEMPLATE_TYPE_XLSM) {
                // .bin files are binary files (ie macros or OleObjects)
                eTypes.addElement("Default").addAttribute("Extension", "bin").addAttribute("ContentType",
                        "application/vnd.ms-office.vbaProject");
                eTypes.addElement("Override").addAttribute("PartName", "/xl/workbook.xml").addAttribute("ContentType",
                        "application/vnd.ms-excel.sheet.macroEnabled.main+xml");
            }
            else
                eTypes.addElement("Override").addAttribute("PartName", "/xl/workbook.xml").addAttribute("ContentType",
                    "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml");
            eTypes.addElement("Override").addAttribute("PartName", "/xl/styles.xml").addAttribute("ContentType",
                    "application/vnd.openxmlformats-officedocument.spreadsheetml.styles+xml");
            // Worksheet part names come from list position alone, starting at 1; for example three
            // sheets give sheet1.xml, sheet2.xml and sheet3.xml.
            for (int i = 0; i < arrSheets.size(); i++)
                eTypes.addElement("Override").addAttribute("PartName", "/xl/worksheets/sheet" + (i + 1) + ".xml").addAttribute("ContentType",
                        "application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml");
            // Drawing entries use the stored names unchanged as part names.
            for (int i = 0; i < arrDrawingFilenames.size(); i++)
                eTypes.addElement("Override").addAttribute("PartName", (string)arrDrawingFilenames.get(i)).addAttribute("ContentType",
                        "application/vnd.openxmlformats-officedocument.drawing+xml");

            // The loop runs from 1 to the link count so the names are 1-based; for example two
            // links give externalLink1.xml and externalLink2.xml.
            for (int i = 1; i <= wrSrcDoc.getHeader().getExternalLinks().size(); i++)
                eTypes.addElement("Override").addAttribute("PartName", "/xl/externalLinks/externalLink" + (i) + ".xml").addAttribute(
                    "ContentType", "application/vnd.openxmlformats-officedocument.spreadsheetml.externalLink+xml");

            // Lists diagram files from the drawings of every sheet under /xl/diagram/. A file
            // whose content type is null or empty gets no Override.
            foreach (Map.Entry entry in rIdSheets.entrySet()) {
                foreach (ElementDrawing elemDraw in ((SheetRidMaps)entry.getValue()).listDrawings) {
                    foreach (ElementDrawing.DrawingFile df in elemDraw.getDrawingFiles()) {
                        string fileName = FileUtils.combine("/xl/diagram/", df.getFilename());
                        if ((null != df.getContentType()) && (df.getContentType().Length > 0))
                            eTypes.addElement("Override").addAttribute("PartName", fileName).addAttribute("ContentType", df.getContentType());
                    }
                }
            }
            // These entries come from arrPivotTables and arrPivotCaches, which writePivotTable and
            // writePivotCache fill. Each cache also lists every one of its records parts.
            for (int i = 0; i < arrPivotTables.size(); i++)
            {
                PivotTable pt = (PivotTable)arrPivotTables.get(i);
                eTypes.addElement("Override").addAttribute("PartName", "/xl/pivotTables/" + pt.getFilename()).addAttribute(
                    "ContentType", "application/vnd.openxmlformats-officedocument.spreadsheetml.pivotTable+xml");
            }
            for (int i = 0; i < arrPivotCaches.size(); i++)
            {
                PivotCache pc = (PivotCache)arrPivotCaches.get(i);
                eTypes.addElement("Override").addAttribute("PartName", "/xl/pivotCache/" + pc.getFilename()).addAttribute(
                    "ContentType", "application/vnd.openxmlformats-officedocument.spreadsheetml.pivotCacheDefinition+xml");
                foreach (PivotCacheRecords pcr in pc.getRecords())
                    eTypes.addElement("Override").addAttribute("PartName", "/xl/pivotCache/" + pcr.getFilename()).addAttribute(
                        "ContentType", "application/vnd.openxmlformats-officedocument.spreadsheetml.pivotCacheRecords+xml");
            }
            // The connections part is declared only when the workbook carries connections XML.
            if (wrSrcDoc.getHeader().getWorkbook().getConnectionsXml() != null)
            {
                eTypes.addElement("Override").addAttribute("ContentType",
                    "application/vnd.openxmlformats-officedocument.spreadsheetml.connections+xml").addAttribute("PartName", "/xl/connections.xml");
            }
            tw.complete();
            zipWriter.closeEntry();
        }

        /// <summary>
        /// Writes the cache definition, registers a workbook relationship for it, and then writes
        /// its records and its rels part. The file name must be set before writePivotCacheRels,
        /// which builds the rels entry name from it. The records must be written first because they
        /// fill arrPivotCacheRelInfo. For example, index 2 gives
        /// xl\pivotCache\pivotCacheDefinition2.xml with target
        /// pivotCache/pivotCacheDefinition2.xml.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void writePivotCache(int pivotTableIdx, PivotCache item) {
            item.updateCacheSource(wrSrcDoc);
            string fileName = "pivotCacheDefinition" + pivotTableIdx + ".xml";
            zipWriter.createEntry("xl\\pivotCache\\" + fileName);
            zipWriter.write(item.getContent());
            zipWriter.closeEntry();

            item.setFilename(fileName);
            item.setRId(nextWorkbook_rId());
            arrPivotCaches.add(item);
            arrWorkbookRelInfo.add(new Relationship(item.getRId(),
                    "http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotCacheDefinition",
                    "pivotCache/" + item.getFilename()));

            this.writePivotCacheRecords(pivotTableIdx, item);
            this.writePivotCacheRels(item);
        }

        /// <summary>
        /// Every records item of the cache gets its file name from pivotTableIdx alone. Its
        /// relationship target is the bare file name because the records sit in the same folder as
        /// the definition that owns the rels part.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void writePivotCacheRecords(int pivotTableIdx, PivotCache pivotCache) {
            object[] items = pivotCache.getRecords();
            foreach (PivotCacheRecords item in items) {
                string fileName = "pivotCacheRecords" + pivotTableIdx + ".xml";
                zipWriter.createEntry("xl\\pivotCache\\" + fileName);
                zipWriter.write(item.getContent());
                zipWriter.closeEntry();

                item.setFilename(fileName);
                // The id comes from the pivot cache id map, which is separate from the workbook
                // ids.
                item.setRId(nextPivotCache_rId());

                arrPivotCacheRelInfo.add(new Relationship(item.getRId(),
                        "http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotCacheRecords", item.getFilename()));
            }
        }

        /// <summary>
        /// Writes the relationships gathered while the records of one cache were written; for
        /// example pivotCacheDefinition2.xml gets pivotCacheDefinition2.xml.rels.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void writePivotCacheRels(PivotCache item)  {
            zipWriter.createEntry("xl\\pivotCache\\_rels\\" + item.getFilename() + ".rels");
            ITinyWriteDocument tw = TinyWriteDocument.createDocument(zipWriter, false);
            ITinyWriteElement elemReleations = tw.addElement("Relationships", "http://schemas.openxmlformats.org/package/2006/relationships");
            for (int i = 0; i < arrPivotCacheRelInfo.size(); i++) {
                Relationship relInfo = (Relationship)arrPivotCacheRelInfo.get(i);
                elemReleations.addElement("Relationship").addAttribute("Id", relInfo.getId()).addAttribute("Type", relInfo.getType()).addAttribute("Target", relInfo.getTarget());
            }
            tw.complete();
            zipWriter.closeEntry();
            // Clearing the list ensures that the next cache's rels part does not repeat this
            // cache's relationships.
            arrPivotCacheRelInfo.clear();
        }

        /// <summary>
        /// Uses the same scheme as nextWorkbook_rId. The counter always advances and taken ids are
        /// skipped; for example, with the counter at 1 and rId1 reserved, it returns rId2 and
        /// leaves the counter at 3. The map is not cleared here, so ids keep rising across caches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string nextPivotCache_rId() {
            while (true) {
                string rId = "rId" + (this.rIdPivotCacheNum++);
                if (!rIdPivotCacheMap.containsKey(rId)) {
                    rIdPivotCacheMap.put(rId, "");
                    return rId;
                }
            }
        }

        /// <summary>Write the XML for the text on a cell on a sheet in the workbook.</summary>
        /// <param name="bClose">If True, also write the end tag.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void writeCellText(bool bClose) {
            // Each call flushes the buffered cellText into the current cell. Calls with bClose
            // false add runs as text arrives, and the closing call finishes the cell.
            bool close = bClose;

            
            // An empty buffer, or a current cell that is not an inline string, discards the buffer
            // and returns. The only exception is the closing call for a cell that has its own
            // non-empty text, which continues.
            if ((0 == cellText.length()) ||
                ((null != cellOn) && !isInlineString(cellOn))){
                if (!close || (null == cellOn) || (0 == cellOn.getText().Length)) {
                    // note: getCellText() will alwasy be empty if cell is not inline 
                    // string, but I added that to be safe.
                    cellText.setLength(0);
                    return;
                }
            }

            // if it contains a formula, the text goes in that cell - not in inline string tags
            if (null != cellOn) {
                // A cell with a formula, or with a value and a non-zero cell type, returns here
                // without clearing cellText.
                if ((null != cellOn.getFormula()) ||
                    ((null != cellOn.getValue()) && (0 != cellOn.getCellType()))) {
                    return;
                }
            }

            // if cell text empty, put in formulas (unless we have quotes in the text as that screws it up. I (dsh) dont like error
            // messages when users view file either.
            if (cellTextEmpty && close && (0 != proc.getWriteTags()) && (-1 == cellText.indexOf("\""))) {
                // This is reached only on the closing call, before any run was written, with write
                // tags on and no double quote in the text. Text holding tag markers becomes a
                // volatile (ca=1) formula built by surroundWithMacro, with #NAME? as its cached
                // value.
                if ((-1 != cellText.indexOf("<wr:")) || (-1 != cellText.indexOf("</wr:"))) {
                    elemCell.addElement("f").addAttribute("ca", "1").setText(surroundWithMacro(cellText.toString()));
                    elemCell.addElement("v").setText("#NAME?");
                    cellText.setLength(0);
                    return;
                }
            }

            // On the closing call, unformatted text in a cell with no is element yet becomes a
            // single plain t element with no run properties.
            if (close && (null == elemIs) && (null != cellOn) && cellOn.isUnformattedText()) {
                elemIs = elemCell.addElement("is");
                ITinyWriteElement elemT = elemIs.addElement("t");
                elemT.setText(cellText.toString());
                cellText.setLength(0);
                return;
            }

            // Otherwise each call adds one rich run to the cell's is element. elemIs is reused
            // across calls, so several runs share one is element.
            if (nonTable || isInlineString(cellOn)) {
                if (null == elemIs)
                    elemIs = elemCell.addElement("is");
                ITinyWriteElement elemR = elemIs.addElement("r");

                if (null == charOn)
                    charOn = new ElementChar(wrSrcDoc.getHeader());
                // Charset 2 selects font region 2 for the size lookup; every other charset uses
                // region 0.
                int fontRegion = ((2 == charOn.getCharset()) ? 2 : 0);

                ITinyWriteElement elemRPr = elemR.addElement("rPr");

                // Important: the order of following elements is significant and must not be modified.
                if (charOn.isBoldByCharset())
                    elemRPr.addElement("b").addAttribute("val", "1");

                if (charOn.isItalicByCharset())
                    elemRPr.addElement("i").addAttribute("val", "1");

                // The colour is always written as opaque RGB with an FF alpha prefix. Only Excel
                // templates also get the theme index and tint.
                if (null != charOn.getForeColor()) {
                    ITinyWriteElement elemColor = elemRPr.addElement("color");
                    //Use the rgb value as the fallback value for theme colours in old office (excel <=16).
                    //Newer excel uses the theme data.
                    elemColor.addAttribute("rgb", "FF" + charOn.getForeColor().getRgbColor(docHdr.getTheme(), null).getValue());

                    if (wrSrcDoc.getHeader().isExcelTemplate()) {
                        if (null != charOn.getForeColor().getThemeColor())
                            elemColor.addAttribute("theme", charOn.getForeColor().getThemeColor());

                        if ((null != charOn.getForeColor().getThemeTint()) || (null != charOn.getForeColor().getThemeShade()))
                            elemColor.addAttribute("tint", charOn.getForeColor().getXlsxThemeTint());
                    }
                }
                // The font is looked up by the name that applies to the current charset, and its
                // family is written before rFont.
                FontAttributes fa = wrSrcDoc.getHeader().getFont(charOn.getFontNameByCharset());
                this.writeFontFamily(fa.getFamily(), elemRPr);

                //CT_RPrElt complexType of EG_RPrContent element group has a subtype CT_FontName with name 'name', which
                //we should use to pass font names, Excel 2011 and Suite 3.5.x will open documents with
                //rFont values correctly, for both Ascii and EastAsian characters.
                //However CT_RPrElt complexType is being redefined by CT_PhoneticPr and CT_RElt, these complex types
                //are subtype of Main namespace and has a subtype CT_FontName with name 'val' instead of 'name'.
                //Problem is when writing items they always write sub element as <rFont>,<rPhFont>,<r>. Hence
                //we cannot use 'name' over CT_RPrElt, Excel 2011 and Suite 3.5.x will throw repair errors.
                //So rFont is written with 'val'. Thus Excel 2011 and Suite 3.5.x
                //opens document, Error is Excel 2011 will ignore font when region is east asian.
                if(charOn.isItalicByCharset())
                    elemRPr.addElement("i").addAttribute("val", "1");
                elemRPr.addElement("rFont").addAttribute("val", fa.getName());
                // Strike is written only for a non-zero value. A null or zero value writes
                // nothing.
                if ((null != charOn.getStrikeThrough()) && (0 != charOn.getStrikeThrough().intValue()))
                    elemRPr.addElement("strike").addAttribute("val", "1");
                // The size is halved from half-points to points; for example 22 becomes "11.0".
                elemRPr.addElement("sz").addAttribute("val", Float.toString(charOn.getFontSizeByRegion(fontRegion) / 2f));
                // Only UNDER_DOUBLE gives a double underline. Any other type that is not
                // UNDER_NONE is written as single.
                if ((null != charOn.getUnderline()) && (UnderlineProperty.UNDER_NONE != charOn.getUnderline().getType()))
                    if (UnderlineProperty.UNDER_DOUBLE == charOn.getUnderline().getType())
                        elemRPr.addElement("u").addAttribute("val", "double");
                    else
                        elemRPr.addElement("u").addAttribute("val", "single");
                // A vertAlign of 1 gives superscript and 2 gives subscript. Any other value writes
                // nothing.
                if ((null != charOn.getVertAlign()) && (1 == charOn.getVertAlign().intValue()))
                    elemRPr.addElement("vertAlign").addAttribute("val", "superscript");
                else if ((null != charOn.getVertAlign()) && (2 == charOn.getVertAlign().intValue()))
                    elemRPr.addElement("vertAlign").addAttribute("val", "subscript");
               
                string ct = cellText.toString();
                // The first run of a cell that contains tag markers and no quote is opened as a
                // formula. The closing call then appends the terminator; for example <wr:out/>
                // becomes =autotag("<wr:out/>"). cellTextInMacro is not reset here.
                if ((0 != proc.getWriteTags()) && cellTextEmpty && (-1 == ct.IndexOf('"')) && (ct.Contains("<wr:") || ct.Contains("</wr:"))) {
                    cellText.insert(0, "=autotag(\"");
                    cellTextInMacro = true;
                }

                if (close && cellTextInMacro)
                    cellText.append("\")");

                // Test for text above OOXML limit
                if (cellText.length() >= 32767)
                    throw new OutputLimitationException(1, "cell text length = " + cellText.length());

                // Text of 32767 characters or more has already thrown by this point, although the
                // run and its properties were added first. xml:space="preserve" keeps leading and
                // trailing spaces.
                elemR.addElement("t").addAttribute("xml:space", "preserve").setText(cellText.toString());

                // Clearing cellTextEmpty stops later runs of the same cell from taking the formula
                // branches, which require it to be set.
                cellTextEmpty = false;
                cellText.setLength(0);
            }
        }

        /// <summary>
        /// Writes one conditionalFormatting element for each rule. A rule whose range cannot be
        /// resolved against tableOn is logged and skipped, so later rules are still written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void writeConditionalFormattingRules() {
            foreach (ConditionalFormattingRule rule in allConditionalFormattingRules) {
                string rangeString = null;
                try {
                    rangeString = rule.getRangeString(tableOn);
                }
                catch (Exception ex) {
                    log.warn("Error getting range string for conditional formatting rule. This is likely because of a referenced cell was removed by an if tag.", ex);
                    continue;
                }
                ITinyWriteElement model = elemWorksheet.addElement("conditionalFormatting");
                model.addAttribute("sqref", rangeString);
                model.addElement(rule.getCfRule());
            }
        }

        /// <summary>
        /// The sheet's dataValidations element is copied into the worksheet as it is. Nothing is
        /// written when the sheet has none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void writeDataValidations() {
            TinyElement dataValidations = sheetOn.getDataValidations();
            if (null != dataValidations)
                elemWorksheet.addElement(dataValidations);
        }

        /// <summary>
        ///     Creates a header element from the PageHeader.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void writeHeader(ITinyWriteElement parent, string name, PageHeader head) {
            // A header that does not exist writes no element at all, not even an empty one.
            if (!head.exists())
                return;

            ITinyWriteElement eleHdr = parent.addElement(name);
            eleHdr.setText(MakeExcelHeader(head));
        }

        /// <summary>
        /// Returns the current number and then increments it; for example, with the counter at 1 it
        /// returns 1 and leaves 2.
        /// </summary>
        private int getNextDrawFileNum() {
            return getDrawFileNum++;
        }

        /// <summary>
        /// No oleObjects element is written when the list is empty. Otherwise each object's XML is
        /// handed to adjustOleObjectPosition together with the oleObjects element.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void writeOleObjects() {
            if (0 == arrOleObjects.size())
                return;

            ITinyWriteElement eleOleObjs = elemWorksheet.addElement("oleObjects");
            foreach(var idx in arrOleObjects)
            { 
                ExcelPict ep = (ExcelPict)idx;
                string oleObjContent = ep.getOleObjectXml();
                adjustOleObjectPosition(ep, oleObjContent, eleOleObjs);
            }
        }

        /// <summary>
        /// The sheet's extLst element is copied as it is when present.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void writeExtLst() {
            var lst = sheetOn.getExtLst();
            if (null != lst)
                elemWorksheet.addElement(lst);
        }

        /// <summary>
        /// The file number is the count of pivot tables already written plus one, not
        /// pivotTableIdx; for example the third table becomes pivotTable3.xml. The table must be
        /// added to arrPivotTables after the name is built, or the numbering would shift. Its sheet
        /// relationship id comes from the current sheet's id map.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void writePivotTable(int pivotTableIdx, PivotTable item) {
            string fileName = "pivotTable" + (arrPivotTables.size() + 1) + ".xml";
            zipWriter.createEntry("xl\\pivotTables\\" + fileName);
            zipWriter.write(item.getContent());
            zipWriter.closeEntry();

            item.setFilename(fileName);
            item.setRId(getSheetRidMap().nextSheet_rId());

            arrWorksheetRelInfo.add(new RelInfo(item.getRId(),
              "http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotTable",
              "../pivotTables/" + item.getFilename()));
            // Records the link from the pivot table to its cache definition, using the table's
            // stored cache target.
            arrPivotTableRelInfo.add(new Relationship(this.nextPivotTable_rId(),
                  "http://schemas.openxmlformats.org/officeDocument/2006/relationships/pivotCacheDefinition", item.getCacheTarget()));

            arrPivotTables.add(item);
            this.writePivotTableRels(item);
        }

        /// <summary>
        /// No rels part is written for a sheet without relationships. sheetIdx is used directly in
        /// the name, so it must match the sheet's 1-based file number. External targets get
        /// TargetMode="External". The list is not cleared here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void writeWorksheetRels(int sheetIdx) {
            if (arrWorksheetRelInfo.size() > 0) {
                zipWriter.createEntry("xl\\worksheets\\_rels\\sheet" + (sheetIdx) + ".xml.rels");
                ITinyWriteDocument tw = TinyWriteDocument.createDocument(zipWriter, false);
                ITinyWriteElement wsRels = tw.addElement("Relationships", "http://schemas.openxmlformats.org/package/2006/relationships");

                foreach(var rel in arrWorksheetRelInfo)
                { 
                    RelInfo relInfo = (RelInfo)rel;
                    if (relInfo.isExternal())
                        wsRels.addElement("Relationship").addAttribute("Id",
                            relInfo.getId()).addAttribute("Type", relInfo.getType()).addAttribute("Target",
                            relInfo.getTarget()).addAttribute("TargetMode", "External");
                    else
                        wsRels.addElement("Relationship").addAttribute("Id", relInfo.getId()).addAttribute("Type", relInfo.getType()).addAttribute("Target", relInfo.getTarget());
                }
                tw.complete();
                zipWriter.closeEntry();
            }
        }
    } // class XlsxOutputBuilder
} // namespace
