/*
 * Finishes an XLSX package. closeSheet appends the trailing elements of the current worksheet,
 * closes its zip entry, and then writes the parts that hang off that sheet: late pictures, pivot
 * tables, the worksheet relationships, and the drawing part with its relationships and charts.
 * writeLegacyDrawings writes each collected VML drawing and its relationships part. writeWorkbook
 * writes the pivot caches and then workbook.xml. All of them share the builder's state (sheetOn,
 * elemWorksheet, the arr lists, zipWriter) and write one zip entry after another through the same
 * zipWriter, so each entry is completed and closed before the next one is created.
 */
using System;
using java.io;
using java.lang;
using java.util;
using java.util.zip;
using net.obteren.util;
using net.obteren.env.xml;
using ZipOutputStream = java.util.zip.ZipOutputStream;
using net.obteren.util.xml;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.document.element.excel;
using net.obteren.format.xlsx;
using Integer = java.lang.Integer;
using StringBuilder = java.lang.StringBuilder;
using java.util.regex;


namespace net.obteren.format.xlsx
{
    /// <summary> builds .XLSX files.
    /// </summary>
    public partial class XlsxOutputBuilder
    {
        /// <summary>
        /// Closes the worksheet document we are currently building (sheetOn).
        /// </summary>
        /// <throws>  IOException </throws>
        /// <throws>  net.windward.env.OutputLimitationException </throws>
        /// <throws>  net.windward.env.xml.TinyException </throws>
        private void closeSheet()
        {
            // The sheet count is read before anything below can change arrSheets, and it is handed
            // to writeWorksheetRels near the end of the method.
            int _nNumSheets = arrSheets.size();
            // The worksheet children below are appended in the order the SpreadsheetML worksheet
            // schema requires: protection, merges, hyperlinks, conditional formats, validations,
            // margins, page setup, header/footer, breaks, drawing, legacy drawing, OLE objects,
            // extLst. Moving a block would put an element out of that order.
            if (sheetOn.getSheetProtection().isSet()) {
                try {
                    // The protection value is already serialized XML and is inserted as raw
                    // markup; a parse failure surfaces as an OutputLimitationException with code
                    // -1 that keeps the original exception.
                    elemWorksheet.addInnerXml(sheetOn.getSheetProtection().getValue());
                }
                catch (TinyException e)
                {
                    throw new net.obteren.env.OutputLimitationException(-1, e.Message, e);
                }
            }
            
            // Each entry of mergeCells is a range string written unchanged as a ref. The count
            // attribute equals the number of mergeCell children.
            if (mergeCells.size() > 0) {
                ITinyWriteElement _elemMerge = elemWorksheet.addElement("mergeCells").addAttribute("count", Integer.toString(mergeCells.size()));
                for (int imerge = 0; imerge < mergeCells.size(); imerge++)
                    _elemMerge.addElement("mergeCell").addAttribute("ref", (string) mergeCells.get(imerge));
            }

            // Used only as a found flag: it becomes 1 at the first external relationship, and the
            // scan stops there.
            int _nExternal = 0;
            for (int irel = 0; irel < arrWorksheetRelInfo.size(); irel++)
            {
                RelInfo _rel = (RelInfo) arrWorksheetRelInfo.get(irel);
                if (_rel.isExternal()) {
                    _nExternal = 1;
                    break;
                }
            }

            // The hyperlinks element is written only when at least one relationship is external.
            // Inside it, internal relationships are skipped, so each hyperlink pairs a cell
            // location with the r:id of an external target.
            if (_nExternal != 0)
            {
                ITinyWriteElement _elemLinks = elemWorksheet.addElement("hyperlinks");
                for (int irel = 0; irel < arrWorksheetRelInfo.size(); irel++)
                {
                    RelInfo _rel = (RelInfo)arrWorksheetRelInfo.get(irel);
                    if (_rel.isInternal())
                        continue;
                    _elemLinks.addElement("hyperlink").addAttribute("ref", _rel.getLocation()).addAttribute("r:id", _rel.getId());
                }
            }
            
            writeConditionalFormattingRules();

            writeDataValidations();

            // Each margin is divided by 1440 and written as a float, so a stored margin of 720
            // becomes 0.5 and one of 1440 becomes 1.0.
            ITinyWriteElement _elemMargins = elemWorksheet.addElement("pageMargins");
            _elemMargins.addAttribute("left", Float.toString((float) (sheetOn.getMarginLeft() / 1440f)));
            _elemMargins.addAttribute("right", Float.toString((float) (sheetOn.getMarginRight() / 1440f)));
            _elemMargins.addAttribute("top", Float.toString((float) (sheetOn.getMarginTop() / 1440f)));
            _elemMargins.addAttribute("bottom", Float.toString((float) (sheetOn.getMarginBottom() / 1440f)));
            _elemMargins.addAttribute("header", Float.toString((float) (sheetOn.getMarginHeader() / 1440f)));
            _elemMargins.addAttribute("footer", Float.toString((float) (sheetOn.getMarginFooter() / 1440f)));

            
            // pageSetup is emitted only if at least one of the seven page settings is set, and
            // each attribute appears only when its own setting is set.
            if (sheetOn.getPaperWidth().isSet() || sheetOn.getPaperHeight().isSet() || sheetOn.getLandscape().isSet() || sheetOn.getFitToWidth().isSet() ||
                    sheetOn.getFitToHeight().isSet() || sheetOn.getScale().isSet() || sheetOn.getDownThenOver().isSet()) {
                ITinyWriteElement _elemSetup = elemWorksheet.addElement("pageSetup");
                if (sheetOn.getPaperWidth().isSet() || sheetOn.getPaperHeight().isSet()) {
                    int _nPt;
                    // In landscape, height and width are swapped before the paper size lookup, so
                    // the lookup always receives the sheet's portrait dimensions.
                    if (sheetOn.getLandscape().isSet())
                        _nPt = XlsxParser.getPaperSize(sheetOn.getPaperHeight().getValue(), sheetOn.getPaperWidth().getValue());
                    else
                        _nPt = XlsxParser.getPaperSize(sheetOn.getPaperWidth().getValue(), sheetOn.getPaperHeight().getValue());
                    _elemSetup.addAttribute("paperSize", Integer.toString(_nPt));
                }

                if (sheetOn.getDownThenOver().isSet())
                    _elemSetup.addAttribute("pageOrder", !sheetOn.getDownThenOver().getValue() ? "overThenDown" : "downThenOver");
                if (sheetOn.getScale().isSet())
                    _elemSetup.addAttribute("scale", Integer.toString(sheetOn.getScale().getValue()));
                if (sheetOn.getFitToWidth().isSet())
                    _elemSetup.addAttribute("fitToWidth", Integer.toString(sheetOn.getFitToWidth().getValue()));
                if (sheetOn.getFitToHeight().isSet())
                    _elemSetup.addAttribute("fitToHeight", Integer.toString(sheetOn.getFitToHeight().getValue()));
                if (sheetOn.getLandscape().isSet())
                    _elemSetup.addAttribute("orientation", !sheetOn.getLandscape().getValue() ? "portrait" : "landscape");
            }

            // Header slots 0 to 7 are scanned, and headerFooter is written if any slot exists.
            // Slots 0 to 3 are headers and 4 to 7 are the matching footers: 0/4 plain, 1/5 first
            // page, 2/6 odd, 3/7 even.
            bool _bHaveHeaders = false;
            for (int ih = 0; ih < 8; ih++) {
                if (sheetOn.getHeader(ih).exists()) {
                    _bHaveHeaders = true;
                    break;
                }
            }
            if (_bHaveHeaders) {
                ITinyWriteElement _elemHead = elemWorksheet.addElement("headerFooter");
                // Facing pages come from the source document header rather than the sheet. The
                // same flag sets differentOddEven here and chooses the slot mapping below.
                if (wrSrcDoc.getHeader().isFacingPages())
                    _elemHead.addAttribute("differentOddEven", "1");
                if (sheetOn.getTitlePage().getValue())
                    _elemHead.addAttribute("differentFirst", "1");

                // Without facing pages, the plain slots 0 and 4 become the odd header and footer.
                // With facing pages, the odd slots 2/6 and even slots 3/7 are used instead.
                if (!wrSrcDoc.getHeader().isFacingPages())
                {
                    writeHeader(_elemHead, "oddHeader", sheetOn.getHeader(0));
                    writeHeader(_elemHead, "oddFooter", sheetOn.getHeader(4));
                }
                else
                {
                    writeHeader(_elemHead, "oddHeader", sheetOn.getHeader(2));
                    writeHeader(_elemHead, "oddFooter", sheetOn.getHeader(6));
                    writeHeader(_elemHead, "evenHeader", sheetOn.getHeader(3));
                    writeHeader(_elemHead, "evenFooter", sheetOn.getHeader(7));
                }
                
                // First-page slots 1 and 5 are written only when the title page flag is true,
                // which matches the differentFirst attribute set above.
                if (sheetOn.getTitlePage().getValue())
                {
                    writeHeader(_elemHead, "firstHeader", sheetOn.getHeader(1));
                    writeHeader(_elemHead, "firstFooter", sheetOn.getHeader(5));
                }
            }

            // add the row and column breaks
            if (tableOn != null)
            {
                // At most 500 row breaks are written. For example, with 600 stored breaks, count
                // and manualBreakCount are both 500 and only the first 500 entries are emitted.
                if (rowBreaks != null && rowBreaks.size() > 0)
                {
                    int _nCount = rowBreaks.size();
                    if (rowBreaks.size() > 500)
                        _nCount = 500;
                    ITinyWriteElement _elemBreaks = elemWorksheet.addElement("rowBreaks");
                    _elemBreaks.addAttribute("count", Integer.toString(_nCount)).addAttribute("manualBreakCount", Integer.toString(_nCount));
                    // Stored break positions are zero-based and brk ids are written one higher, so
                    // a stored 9 becomes id 10.
                    for (int ib = 0; ib < _nCount; ib++)
                        _elemBreaks.addElement("brk").addAttribute("id", Integer.toString(((Integer) rowBreaks.get(ib)).intValue() + 1)).addAttribute("max", "16383").addAttribute("man", "1");
                }
                // Column breaks come from the current table's properties and are not capped. Each
                // id is likewise the stored index plus one.
                if (tableOn.getProps().getCellBreaks().size() > 0)
                {
                    ITinyWriteElement _elemBreaks = elemWorksheet.addElement("colBreaks");
                    _elemBreaks.addAttribute("count", Integer.toString(tableOn.getProps().getCellBreaks().size())).addAttribute("manualBreakCount", Integer.toString(tableOn.getProps().getCellBreaks().size()));
                    for (int ib = 0; ib < tableOn.getProps().getCellBreaks().size(); ib++)
                        _elemBreaks.addElement("brk").addAttribute("id", Integer.toString(((Integer) tableOn.getProps().getCellBreaks().get(ib)).intValue() + 1)).addAttribute("max", "1048575").addAttribute("man", "1");
                }
            }


            // The drawing file number is fetched even when the sheet has nothing to draw. When
            // drawings exist, this one number names the drawing part, its rels entry, and the
            // worksheet relationship target.
            int _nCurDrawFileNum = getNextDrawFileNum();
            if (arrPictures.size() > 0 || arrCharts.size() > 0 || arrDrawings.size() > 0)
            {
                // The drawing relationship is added to arrWorksheetRelInfo here so that
                // writeWorksheetRels, called later, includes it.
                string _strDrawRID = getSheetRidMap().getRId();
                elemWorksheet.addElement("drawing").addAttribute("r:id", _strDrawRID);
                arrWorksheetRelInfo.add(new RelInfo(_strDrawRID, "http://schemas.openxmlformats.org/officeDocument/2006/relationships/drawing", "../drawings/drawing" + _nCurDrawFileNum + ".xml"));
            }

            // Each legacy VML drawing keeps the r:id it already carries. Its relationship target
            // is only the bare file name under ../drawings/.
            Iterator _itLegacy = sheetOn.legacyDrawingIterator();
            while (_itLegacy.hasNext())
            {
                XlsxParser.ExcelLegacyDrawing _legacyDrawing = (XlsxParser.ExcelLegacyDrawing)_itLegacy.next();
                elemWorksheet.addElement("legacyDrawing").addAttribute("r:id", _legacyDrawing.getrId());
                arrWorksheetRelInfo.add(new RelInfo(_legacyDrawing.getrId(), "http://schemas.openxmlformats.org/officeDocument/2006/relationships/vmlDrawing", "../drawings/" + net.obteren.util.FileUtils.filename(_legacyDrawing.getVmlDrawingFileName())));
            }
            
            writeOleObjects();
            writeExtLst();
            // The sheet XML and its zip entry are finished here, before any media, pivot, rels or
            // drawing entry is written through the same zipWriter.
            docSheet.complete();
            zipWriter.closeEntry();
            // A chart drawn as a picture in the sheet (outside an Excel template) came after the
            // pictures were named, written, given their ids and content types: it is so now.
            foreach (ExcelPict _pict in arrPictures)
            {
                DocHeader.PictData _pd = wrSrcDoc.getHeader().getPicture(_pict.pict.getImageIndex());
                // Only pictures whose cached image still has no file name are handled here. After
                // the cache is normalized, the file name is read again and used for the media
                // entry, and the picture gets a new relationship id.
                if (_pd.getFilename() == null)
                {
                    wrSrcDoc.getHeader().normalizePictureCache();
                    zipWriter.writeFileUncompressed("xl\\media\\" + correctJPGExtension(_pd.getFilename()), _pd.getData());
                    _pict.pict.setId(getSheetRidMap().nextSheet_rId());
                    // The bitmap type string is mapped to the file name and recorded in imageExt.
                    imageExt.put(net.obteren.format.htm.HtmlImage.typeToStr(_pd.getBitmapType()), _pd.getFilename());
                }
            }

            object[] _pivots = sheetOn.getPivotTables();
            // Pivot tables are numbered from 1 in the order getPivotTables returns them.
            for (int i = 0; i < _pivots.Length; i++)
                writePivotTable(i + 1, (PivotTable)_pivots[i]);

            // The worksheet rels are written only after the drawing and legacy drawing
            // relationships have been added above.
            writeWorksheetRels(_nNumSheets);

            // The drawing rels and the drawing part use the same test that added the drawing
            // relationship to the sheet, so the worksheet never points to a drawing part that is
            // not written.
            if (arrPictures.size() > 0 || arrCharts.size() > 0 || arrDrawings.size() > 0) {
                zipWriter.createEntry("xl\\drawings\\_rels\\drawing" + _nCurDrawFileNum + ".xml.rels");
                ITinyWriteDocument _doc = TinyWriteDocument.createDocument(zipWriter, false);
                ITinyWriteElement _eRels = _doc.addElement("Relationships", "http://schemas.openxmlformats.org/package/2006/relationships");
                if (arrPictures.size() > 0) {
                    // The map is used as a set of ids already written. Several pictures that share
                    // one relationship id (for example two pictures both on rId3) produce a single
                    // image Relationship.
                    HashMap _map = new HashMap();
                    foreach (ExcelPict _pict in arrPictures)
                    {
                        if (_map.containsKey(_pict.pict.getId()))
                            continue;
                        _map.put(_pict.pict.getId(), "");
                        DocHeader.PictData _image = wrSrcDoc.getHeader().getPicture(_pict.pict.getImageIndex());
                        // Targets are relative to xl/drawings, so ../media/ reaches the files
                        // written into xl\media.
                        string _strImageFile = "../media/" + OpenXmlOutputBuilder.correctJPGExtension(_image.getFilename());
                        _eRels.addElement("Relationship").addAttribute("Id", _pict.pict.getId()).addAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/image")
                              .addAttribute("Target", _strImageFile);
                    }
                }

                // Relationships that a copied drawing already declares are passed through with
                // their own ids, types and targets.
                foreach (ExcelDrawing _drawing in arrDrawings) {
                    foreach (ElementDrawing.DrawingFile _fileRelInfo in _drawing.Drawing.getDrawingFiles())
                        _eRels.addElement("Relationship").addAttribute("Id", _fileRelInfo.getId()).addAttribute("Type", _fileRelInfo.getType())
                              .addAttribute("Target", _fileRelInfo.getFilename());
                }
                

                // Chart relationship ids are assigned here, before the chart relationships read
                // them back from the drawing element (getRelId when it names none) and before
                // writeCharts runs.
                updateChartRelationships(getSheetRidMap());
                // A chart's own OOXML relationship id takes precedence. Without one, the id is
                // "rId" followed by getRelId, so a relId of 5 becomes rId5.
                foreach (ElementChartBase _chart in arrCharts)
                    _eRels.addElement("Relationship").addAttribute("Id", _chart.getOoxmlChartRelID() ?? java.lang.String.format("rId%s", _chart.getRelId())).addAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chart")
                          .addAttribute("Target", java.lang.String.format("../charts/%s", _chart.getChartXmlFilename()));
                // The rels entry is closed before the chart parts are written, and before the
                // drawing part that refers to those relationships is opened.
                _doc.complete();
                zipWriter.closeEntry();

                writeCharts();
                writeChartEmbededFiles();
                saveChartContentTypes();

                // The drawing part path is recorded with a leading slash in arrDrawingFilenames.
                arrDrawingFilenames.add("/xl/drawings/drawing" + _nCurDrawFileNum + ".xml");
                zipWriter.createEntry("xl\\drawings\\drawing" + _nCurDrawFileNum + ".xml");
                _doc = TinyWriteDocument.createDocument(zipWriter, false);
                _eRels = _doc.addElement("xdr:wsDr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing");
                _eRels.addNamespace("a", "http://schemas.openxmlformats.org/drawingml/2006/main");
                _eRels.addNamespace("a14", "http://schemas.microsoft.com/office/drawing/2010/main");

                // Charts take shape ids 1, 2, 3 and so on, in list order. The counter then
                // continues for pictures and drawings.
                int _nIdCnt = 1;
                for (int i = 0; i < arrCharts.size(); i++)
                    writeExcelChart((ElementChartBase)arrCharts.get(i), _eRels, _nIdCnt++);
                       
                // Only ExcelDrawing entries carry their own XML. It is parsed, and its first
                // xdr:cNvPr id raises the counter to at least that value.
                foreach (ExcelDrawingBase _draw in allDrawings) {
                    TinyDocument _docDrawing = null;
                    if (_draw is ExcelDrawing)
                        _docDrawing = TinyDocument.load(new ByteArrayInputStream(StringUtils.getUTF8Bytes(((ExcelDrawing)_draw).Drawing.getXmlDrawing())));
                                                  
                    if (_docDrawing == null)
                        continue;
                    TinyElement _elemId = (TinyElement)_docDrawing.selectSingleNode("xdr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing", "//xdr:cNvPr");
                    if (_elemId != null && _elemId.containsAttribute("id"))
                    {
                        // The id attribute is parsed as an integer, so a non-numeric value throws
                        // here.
                        int _nId = Integer.valueOf(_elemId.getAttribute("id")).intValue();
                        _nIdCnt = java.lang.Math.max(_nId, _nIdCnt);
                    }
                }
                

                // Pictures and drawings are written in allDrawings order, each with the next
                // counter value.
                foreach (ExcelDrawingBase _draw in allDrawings) {
                    if (_draw is ExcelPict)
                    {
                        ExcelPict _ep = (ExcelPict)_draw;
                        writeExcelPicture(_ep, _eRels, _nIdCnt++);
                    }
                    else if (_draw is ExcelDrawing)
                    {
                        ExcelDrawing _ed = (ExcelDrawing)_draw;
                        writeExcelDrawing(_ed, _eRels, _nIdCnt++);
                    }
                    else if (!ASSERTIONS_DISABLED)
                        throw new AssertionError();
                }
                _doc.complete();
                zipWriter.closeEntry();
            }
        }

        // Java's assert statements are off unless the runtime turns them on (its $assertionsDisabled).
        private static readonly bool ASSERTIONS_DISABLED = true;

        /// <summary>
        /// Writes every collected legacy VML drawing as a compressed zip entry. A relationships
        /// part follows only for drawings that report relationships.
        /// </summary>
        private void writeLegacyDrawings()
        {
            foreach (XlsxParser.ExcelLegacyDrawing _legacyDrawing in allLegacyDrawings)
            {
                // Shapes for embedded objects are added from the sheet rid map's object ids before
                // the VML is serialized, so the written file includes them.
                _legacyDrawing.addShapesForEmbeddedObjects(getSheetRidMap().mapObjectIds);
                ByteArrayOutputStream _ms = new ByteArrayOutputStream();
                // The VML is first serialized into memory, because writeFileCompressed takes the
                // finished stream as a whole.
                _legacyDrawing.getVmlDrawingFileContents().writeTo(_ms, true);
                zipWriter.writeFileCompressed(_legacyDrawing.getVmlDrawingFileName(), _ms);
                if (!_legacyDrawing.hasRelationships())
                    continue;
                // The rels entry name is derived from the VML file's full name by
                // makeFullRelsFilename.
                zipWriter.createEntry(OfficeMLParserBase.makeFullRelsFilename(_legacyDrawing.getVmlDrawingFileName()));
                ITinyWriteDocument _doc = TinyWriteDocument.createDocument(zipWriter, false);
                ITinyWriteElement _eRels = _doc.addElement("Relationships");
                // The relationships namespace is added as the default namespace, with an empty
                // prefix.
                _eRels.addNamespace("", "http://schemas.openxmlformats.org/package/2006/relationships");
                Iterator _itRels = _legacyDrawing.relationshipsIterator();
                while (_itRels.hasNext())
                {
                    Relationship _rel = (Relationship)_itRels.next();
                    _eRels.addElement("Relationship")
                            .addAttribute("Id", _rel.getId()).addAttribute("Type", _rel.getType()).addAttribute("Target", _rel.getTarget());
                }
                _doc.complete();
                zipWriter.closeEntry();
            }
        }

        /// <summary>
        /// Writes the pivot caches and then xl/workbook.xml. Sheets, views, external references,
        /// defined names, calculation settings and pivot cache references come from arrSheets, the
        /// source document header and arrPivotCaches.
        /// </summary>
        private void writeWorkbook()
        {
            ElementWorkbook _celem = wrSrcDoc.getHeader().getWorkbook();
            object[] _caches = _celem.getPivotCaches();
            // Pivot caches are numbered from 1. They are written as their own entries before
            // workbook.xml is opened, so those entries never interleave with it.
            for (int ic = 0; ic < _caches.Length; ic++)
                writePivotCache(ic + 1, (PivotCache)_caches[ic]);

            zipWriter.createEntry("xl\\workbook.xml");
            ITinyWriteDocument _doc = TinyWriteDocument.createDocument(zipWriter, false);


            // embedReportInfo is given the document before the root element is added.
            embedReportInfo(_doc, proc);
            
            ITinyWriteElement _elem = _doc.addElement("workbook", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
            _elem.addNamespace("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");

            // fileVersion is written only when recalc is off; its attribute values are fixed.
            if (!recalc)
                _elem.addElement("fileVersion").addAttribute("appName", "xl").addAttribute("lastEdited", "5").addAttribute("lowestEdited", "1").addAttribute("rupBuild", "9302");
            
            if (wrSrcDoc.getHeader().getWorkbook().getCodeName().isSet())
                _elem.addElement("workbookPr").addAttribute("codeName", wrSrcDoc.getHeader().getWorkbook().getCodeName().getValue());

            if (wrSrcDoc.getHeader().getWorkbook().getWorkbookProtection().isSet()) {
                try {
                    _elem.addInnerXml(wrSrcDoc.getHeader().getWorkbook().getWorkbookProtection().getValue());
                }
                catch (TinyException e)
                {
                    throw new net.obteren.env.OutputLimitationException(-1, e.Message, e);
                }
            }

            // The first sheet and active tab names are looked up by position. If the named sheet
            // is hidden, a flag makes the next sheet's index be taken on the following pass. For
            // example, with sheets A, hidden B and C, where B is named first, firstSheet becomes
            // 2.
            int _nPassiveSheet = -1;
            int _nActiveSheet = -1;
            bool bFirstPassive = false;
            bool bFirstActive = false;
            for (int i = 0; i < arrSheets.size(); i++)
            {
                ElementWorkbook.Sheet _excelSheet = (ElementWorkbook.Sheet)arrSheets.get(i);
                // The flag is consumed whether or not this next sheet is hidden. If the hidden
                // sheet is the last one, the index stays -1 and its attribute is left out.
                if ((bFirstPassive ? 1 : 0) != 0)
                {
                    _nPassiveSheet = i;
                    bFirstPassive = false;
                }
                if ((bFirstActive ? 1 : 0) != 0)
                {
                    _nActiveSheet = i;
                    bFirstActive = false;
                }
                if (_excelSheet.getName().Equals(wrSrcDoc.getHeader().getWorkbook().getFirstSheetName()))
                {
                    if (!_excelSheet.isHidden())
                        _nPassiveSheet = i;
                    else
                        bFirstPassive = true;
                }
                if (_excelSheet.getName().Equals(wrSrcDoc.getHeader().getWorkbook().getActiveTabName()))
                {
                    if (!_excelSheet.isHidden())
                        _nActiveSheet = i;
                    else
                        bFirstActive = true;
                }
            }


            // bookViews is written only if at least one of the two indexes was resolved, and each
            // attribute appears only for a resolved index.
            if (_nPassiveSheet != -1 || _nActiveSheet != -1)
            {
                ITinyWriteElement _celemView = _elem.addElement("bookViews").addElement("workbookView");
                if (_nPassiveSheet != -1)
                    _celemView.addAttribute("firstSheet", Integer.toString(_nPassiveSheet));
                if (_nActiveSheet != -1)
                    _celemView.addAttribute("activeTab", Integer.toString(_nActiveSheet));
            }

            ITinyWriteElement elemSheets = _elem.addElement("sheets");
            for (int i = 0; i < arrSheets.size(); i++)
            {
                ElementWorkbook.Sheet sheet = (ElementWorkbook.Sheet)arrSheets.get(i);
                // The name comes from getWorkbookValidName, while sheetId and r:id come from the
                // sheet itself. Hidden sheets add state="hidden".
                ITinyWriteElement _elemSheet = elemSheets.addElement("sheet").addAttribute("name", sheet.getWorkbookValidName()).addAttribute("sheetId", "" + sheet.getSheetId())
                                                   .addAttribute("r:id", sheet.getId());
                if (sheet.isHidden())
                    _elemSheet.addAttribute("state", "hidden");
            }

            if (wrSrcDoc.getHeader().getExternalLinks().size() > 0)
            {
                ITinyWriteElement _elements = _elem.addElement("externalReferences");
                // Each external link is referenced only by its relationship id.
                foreach (DocHeader.ExcelExternalLink _celemLink in wrSrcDoc.getHeader().getExternalLinks())
                    _elements.addElement("externalReference").addAttribute("r:id", _celemLink.get_rId());
            }

            if (wrSrcDoc.getHeader().getWorkbook().hasDefinedNames()) {
                ITinyWriteElement _elements = _elem.addElement("definedNames");
                Iterator _itNames = wrSrcDoc.getHeader().getWorkbook().definedNamesIterator();
                while (_itNames.hasNext())
                {
                    ElementWorkbook.DefinedName _celemDef = (ElementWorkbook.DefinedName)_itNames.next();
                    // Each defined name writes its own XML under definedNames.
                    _celemDef.writeXml(_elements);
                }
            }


            // When recalc is on, calcPr asks for a full calculation on load; otherwise a fixed
            // calcId is written.
            if (recalc)
                _elem.addElement("calcPr").addAttribute("fullCalcOnLoad", "1");
            else
                _elem.addElement("calcPr").addAttribute("calcId", "144525");

            // Each pivot cache reference pairs its cache id with its relationship id, in
            // arrPivotCaches order.
            if (arrPivotCaches.size() > 0)
            {
                ITinyWriteElement _elements = _elem.addElement("pivotCaches");
                for (int i = 0; i < arrPivotCaches.size(); i++)
                {
                    PivotCache _cache = (PivotCache)arrPivotCaches.get(i);
                    _elements.addElement("pivotCache").addAttribute("cacheId", java.lang.String.valueOf(_cache.getCacheId())).addAttribute("r:id", _cache.getRId());
                }
            }

            // Completing the document before closing the entry finishes the workbook XML inside
            // workbook.xml.
            _doc.complete();
            zipWriter.closeEntry();
        }
    }
}
