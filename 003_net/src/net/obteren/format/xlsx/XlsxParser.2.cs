using System;
using System.Collections;
using System.Collections.Generic;
using net.obteren.chart;
using net.obteren.env;

namespace net.obteren.format.xlsx
{
/**
 * Main class for parsing XLSX Excel files.
 */

  public partial class XlsxParser
    {
        /* record source for parser data */
        private static readonly Logger log = Logger.getLogger(typeof (XlsxParser));

        //#region Inits
        public XlsxParser(OfficeZipParser zipFile, int parseFlags, net.obteren.xmlreport.ReportProperties properties) : base(properties)
        {
            // Every map below is a Hashtable filled with Add, which throws on a duplicate key.
            // Each element name may therefore appear only once within a single map.
            this.cellProps = new Hashtable();
            this.allStructures = new net.obteren.document.ListWrapper();
            this.elementStructure = new net.obteren.document.ListWrapper();
            this.prElementStructure = new net.obteren.document.ListWrapper();
            this.defaultDPI = 96;
            this.workbookViewsRead = 0;
            // These indexes start at -1, which is outside any valid zero-based position. A value
            // of -1 means nothing has been recorded yet.
            this.workbookViewUsed = -1;
            this.sheetWrData = -1;
            this.firstSheet = -1;
            this.activeTab = -1;
            this.headerText = "";
            this.tableLevel = 0;
            this.hasNativeCondForm = false;
            this.modeAlternateContent = 0;
            this.spaceWidth = 49.72f;
            this.formatter = net.obteren.xmlreport.TextFormatter.DEFAULT;
            this.trimAgressively = false;
            this.firstTime = true;
            // The content type map is filled first, before any element handler map is built.
            initContentTypeMap();
            this.corePropertiesMap = new Hashtable();
            // The keys include their namespace prefix, such as "dc:" here and "x:", "xdr:", "a:",
            // "c:" and "mc:" below. A lookup only matches when it uses the same prefixed name.
            this.corePropertiesMap.Add("dc:creator", new AuthorControl(this));
            this.corePropertiesMap.Add("dc:description", new DescriptionControl(this));
            this.corePropertiesMap.Add("dc:keywords", new KeywordsControl(this));
            this.corePropertiesMap.Add("dc:subject", new SubjectControl(this));
            this.corePropertiesMap.Add("dc:title", new TitleControl(this));
            this.fontMap = new Hashtable();
            this.excel_workbookMap = new Hashtable();
            this.excel_workbookMap.Add("x:workbookPr", new workbookPrControl(this));
            this.excel_workbookMap.Add("x:bookViews", new bookViewsControl(this));
            this.excel_workbookMap.Add("x:sheets", new sheetsControl(this));
            this.excel_workbookMap.Add("x:definedNames", new definedNamesControl(this));
            this.excel_workbookMap.Add("x:workbookProtection", new workbookProtectionControl(this));
            this.excel_workbookMap.Add("x:pivotCaches", new workbookPivotCachesControl(this));
            this.definedNamesMap = new Hashtable();
            this.definedNamesMap.Add("x:definedName", new definedNameControl(this));
            this.excel_bookViewsMap = new Hashtable();
            this.excel_bookViewsMap.Add("x:workbookView", new workbookViewControl(this));
            this.excel_styleSheetMap = new Hashtable();
            this.excel_styleSheetMap.Add("x:numFmts", new excel_numFmtsControl(this));
            this.excel_styleSheetMap.Add("x:fonts", new excel_fontsControl(this));
            this.excel_styleSheetMap.Add("x:fills", new excel_fillsControl(this));
            this.excel_styleSheetMap.Add("x:cellStyleXfs", new excel_cellStyleXfsControl(this));
            this.excel_styleSheetMap.Add("x:cellXfs", new excel_cellXfsControl(this));
            this.excel_styleSheetMap.Add("x:cellStyles", new excel_cellStylesControl(this));
            // "x:dxf" is registered both here at the stylesheet level and in the dxfs map at 77.
            // Both entries use the same handler type, so a dxf element gets the same handling in
            // either place.
            this.excel_styleSheetMap.Add("x:dxf", new excel_dxfControl(this));
            // "x:tableStyle" and "x:tableStyleElement" appear both in the stylesheet map and in
            // the table styles map at 86–87, with the same handler types.
            this.excel_styleSheetMap.Add("x:tableStyleElement", new tabStyleElement_Control(this));
            this.excel_styleSheetMap.Add("x:borders", new excel_bordersControl(this));
            this.excel_styleSheetMap.Add("x:colors", new colorsControl(this));
            this.excel_styleSheetMap.Add("x:tableStyle", new excel_tableStyleControl(this));
            this.excel_styleSheetMap.Add("x:dxfs", new excel_dxfsControl(this));
            this.excel_styleSheetMap.Add("x:tableStyles", new tabStyles_Control(this));
            this.excel_dxfsMap = new Hashtable();
            this.excel_dxfsMap.Add("x:dxf", new excel_dxfControl(this));
            this.excel_dxfMap = new Hashtable();
            this.excel_dxfMap.Add("x:border", new excel_borderControl(this));
            this.excel_dxfMap.Add("x:fill", new excel_fillControl(this));
            // Inside a dxf, patternFill uses a style-specific handler. In ordinary fills at 107 it
            // uses excel_patternFillControl. The two contexts are kept apart on purpose by using
            // different maps.
            this.excel_dxfMap.Add("x:patternFill", new excel_patternFillStyleControl(this));
            this.excel_dxfMap.Add("x:font", new excel_dxffontControl(this));
            this.excel_dxfMap.Add("x:numFmt", new excel_numFmtControl(this));
            this.excel_dxfMap.Add("x:alignment", new excel_alignmentControl(this));
            this.excel_TableStylesMap = new Hashtable();
            this.excel_TableStylesMap.Add("x:tableStyle", new excel_tableStyleControl(this));
            this.excel_TableStylesMap.Add("x:tableStyleElement", new tabStyleElement_Control(this));
            this.excel_numFmtsMap = new Hashtable();
            this.excel_numFmtsMap.Add("x:numFmt", new excel_numFmtControl(this));
            this.excel_fontsMap = new Hashtable();
            this.excel_fontsMap.Add("x:font", new excel_fontControl(this));
            this.excel_fontMap = new Hashtable();
            // The font handlers here belong to stylesheet fonts. Run properties inside shared
            // strings use their own map at 148–156 with different handler types, even for the same
            // element names.
            this.excel_fontMap.Add("x:b", new excel_bControl(this));
            this.excel_fontMap.Add("x:charset", new excel_styleSheet_charsetControl(this));
            this.excel_fontMap.Add("x:color", new excel_colorControl(this));
            this.excel_fontMap.Add("x:family", new excel_styleSheet_familyControl(this));
            this.excel_fontMap.Add("x:i", new excel_iControl(this));
            this.excel_fontMap.Add("x:name", new excel_nameControl(this));
            this.excel_fontMap.Add("x:scheme", new excel_schemeControl(this));
            this.excel_fontMap.Add("x:strike", new excel_strikeControl(this));
            this.excel_fontMap.Add("x:sz", new excel_szControl(this));
            this.excel_fontMap.Add("x:u", new excel_uControl(this));
            this.excel_fontMap.Add("x:vertAlign", new excel_vertAlignControl(this));
            this.excel_fillsMap = new Hashtable();
            this.excel_fillsMap.Add("x:fill", new excel_fillControl(this));
            this.excel_fillMap = new Hashtable();
            this.excel_fillMap.Add("x:patternFill", new excel_patternFillControl(this));
            this.excel_fillMap.Add("x:gradientFill", new excel_gradientFillControl(this));
            this.excel_bordersMap = new Hashtable();
            this.excel_bordersMap.Add("x:border", new excel_borderControl(this));
            this.excel_borderMap = new Hashtable();
            this.excel_borderMap.Add("x:left", new excel_leftControl(this));
            this.excel_borderMap.Add("x:top", new excel_topControl(this));
            this.excel_borderMap.Add("x:right", new excel_rightControl(this));
            this.excel_borderMap.Add("x:bottom", new excel_bottomControl(this));
            this.excel_borderMap.Add("x:vertical", new excel_verticalControl(this));
            this.excel_borderMap.Add("x:horizontal", new excel_horizontalControl(this));
            this.excel_borderMap.Add("x:diagonal", new excel_diagonalControl(this));
            this.excel_border_colorMap = new Hashtable();
            this.excel_border_colorMap.Add("x:color", new excel_border_colorControl(this));
            this.excel_patternFillMap = new Hashtable();
            this.excel_patternFillMap.Add("x:fgColor", new excel_fgColorControl(this));
            this.excel_patternFillMap.Add("x:bgColor", new excel_bgColorControl(this));
            this.excel_gradientFillMap = new Hashtable();
            this.excel_gradientFillMap.Add("x:stop", new excel_stopControl(this));
            this.excel_stopMap = new Hashtable();
            this.excel_stopMap.Add("x:color", new excel_stopColorControl(this));
            this.excel_cellStyleXfsMap = new Hashtable();
            this.excel_cellStyleXfsMap.Add("x:xf", new excel_xfControl(this));
            this.excel_xfMap = new Hashtable();
            this.excel_xfMap.Add("x:alignment", new excel_alignmentControl(this));
            this.excel_xfMap.Add("x:protection", new protectionControl(this));
            this.excel_cellStylesMap = new Hashtable();
            this.excel_cellStylesMap.Add("x:cellStyle", new excel_cellStyleControl(this));
            this.colorsMap = new Hashtable();
            this.colorsMap.Add("x:indexedColors", new indexedColorsControl(this));
            this.indexedColorsMap = new Hashtable();
            this.indexedColorsMap.Add("x:rgbColor", new palette_rgbColorControl(this));
            this.excel_sstMap = new Hashtable();
            this.excel_sstMap.Add("x:si", new siControl(this));
            this.excel_siMap = new Hashtable();
            // "x:t" maps to tControl both directly under a shared string item and inside a run at
            // 146. Plain and rich text therefore reach the same handler type.
            this.excel_siMap.Add("x:t", new tControl(this));
            this.excel_siMap.Add("x:r", new rControl(this));
            this.excel_rMap = new Hashtable();
            this.excel_rMap.Add("x:rPr", new rPrControl(this));
            this.excel_rMap.Add("x:t", new tControl(this));
            this.excel_rPrMap = new Hashtable();
            this.excel_rPrMap.Add("x:b", new bControl(this));
            this.excel_rPrMap.Add("x:u", new uControl(this));
            this.excel_rPrMap.Add("x:i", new iControl(this));
            this.excel_rPrMap.Add("x:sz", new szControl(this));
            this.excel_rPrMap.Add("x:color", new colorControl(this));
            this.excel_rPrMap.Add("x:rFont", new fontControl(this));
            this.excel_rPrMap.Add("x:family", new excel_familyControl(this));
            this.excel_rPrMap.Add("x:charset", new charsetControl(this));
            this.excel_rPrMap.Add("x:vertAlign", new vertAlignControl(this));
            this.excel_xdr_wsDr = new Hashtable();
            this.excel_xdr_wsDr.Add("xdr:oneCellAnchor", new oneCellAnchorControl(this));
            this.excel_xdr_wsDr.Add("xdr:twoCellAnchor", new excel_twoCellAnchorControl(this));
            // Drawing alternate content registers only "mc:Choice". The fallback branch has no
            // entry in this map.
            this.excel_xdr_wsDr.Add("mc:AlternateContent", new wsDr_AlternateContentControl(this));
            this.xdr_wsDrAlternateContent = new Hashtable();
            this.xdr_wsDrAlternateContent.Add("mc:Choice", new wsDr_ChoiceControl(this));
            this.oneCellAnchor = new Hashtable();
            // One-cell anchors get "xdr:from" and "xdr:ext" but no "xdr:to". Their size comes from
            // ext, while two-cell anchors at 169–170 use a from/to pair.
            this.oneCellAnchor.Add("xdr:from", new excel_fromControl(this));
            this.oneCellAnchor.Add("xdr:ext", new extControl(this));
            this.oneCellAnchor.Add("xdr:pic", new excel_picControl(this));
            this.oneCellAnchor.Add("xdr:graphicFrame", new excel_graphicFrameControl(this));
            this.excel_xdr_twoCellAnchor = new Hashtable();
            this.excel_xdr_twoCellAnchor.Add("xdr:from", new excel_fromControl(this));
            this.excel_xdr_twoCellAnchor.Add("xdr:to", new excel_toControl(this));
            this.excel_xdr_twoCellAnchor.Add("xdr:pic", new excel_picControl(this));
            this.excel_xdr_twoCellAnchor.Add("xdr:graphicFrame", new excel_graphicFrameControl(this));
            this.excel_xdr_from = new Hashtable();
            // The "from" and "to" maps register identical child handlers. Any column or row offset
            // handling added to one should normally be added to the other.
            this.excel_xdr_from.Add("xdr:col", new excel_xdr_colControl(this));
            this.excel_xdr_from.Add("xdr:colOff", new excel_xdr_colOffControl(this));
            this.excel_xdr_from.Add("xdr:row", new excel_xdr_rowControl(this));
            this.excel_xdr_from.Add("xdr:rowOff", new excel_xdr_rowOffControl(this));
            this.excel_xdr_to = new Hashtable();
            this.excel_xdr_to.Add("xdr:col", new excel_xdr_colControl(this));
            this.excel_xdr_to.Add("xdr:colOff", new excel_xdr_colOffControl(this));
            this.excel_xdr_to.Add("xdr:row", new excel_xdr_rowControl(this));
            this.excel_xdr_to.Add("xdr:rowOff", new excel_xdr_rowOffControl(this));
            this.excel_xdr_pic = new Hashtable();
            this.excel_xdr_pic.Add("xdr:nvPicPr", new excel_nvPicPrControl(this));
            this.excel_xdr_pic.Add("xdr:blipFill", new excel_blipFillControl(this));
            this.excel_xdr_pic.Add("xdr:spPr", new spPrControl(this));
            this.spPr = new Hashtable();
            this.spPr.Add("a:xfrm", new xfrmControl(this));
            this.xfrm = new Hashtable();
            this.xfrm.Add("a:ext", new extControl(this));
            this.excel_xdr_nvPicPr = new Hashtable();
            this.excel_xdr_nvPicPr.Add("xdr:cNvPr", new excel_cNvPrControl(this));
            this.blipFill = new Hashtable();
            this.blipFill.Add("a:blip", new excel_blipControl(this));
            this.blipFill.Add("a:srcRect", new srcRectControl(this));
            this.blipFill.Add("a:stretch", new stretchControl(this));
            this.stretchMap = new Hashtable();
            this.stretchMap.Add("a:fillRect", new fillRectControl(this));
            this.excel_xdr_graphicFrame = new Hashtable();
            this.excel_xdr_graphicFrame.Add("a:graphic", new excel_graphicControl(this));
            this.excel_xdr_graphicFrame.Add("xdr:nvGraphicFramePr", new nvGraphicFramePrControl(this));
            this.excel_xdr_nvGraphicFrame = new Hashtable();
            this.excel_xdr_nvGraphicFrame.Add("xdr:cNvPr", new excel_cNvPrControl(this));
            this.excel_a_graphic = new Hashtable();
            this.excel_a_graphic.Add("a:graphicData", new excel_graphicDataControl(this));
            this.excel_a_graphicData = new Hashtable();
            // Graphic frames are only recognised here as charts through "c:chart". Other
            // graphicData content has no handler in this map.
            this.excel_a_graphicData.Add("c:chart", new excel_chartControl(this));
            this.excel_sheetsMap = new Hashtable();
            this.excel_sheetsMap.Add("x:sheet", new sheetControl(this));
            this.excel_worksheetMap = new Hashtable();
            this.excel_worksheetMap.Add("x:sheetPr", new excel_sheetPrControl(this));
            this.excel_worksheetMap.Add("x:sheetViews", new excel_sheetViewsControl(this));
            this.excel_worksheetMap.Add("x:sheetFormatPr", new excel_sheetFormatPrControl(this));
            this.excel_worksheetMap.Add("x:cols", new excel_colsControl(this));
            this.excel_worksheetMap.Add("x:dimension", new dimensionControl(this));
            this.excel_worksheetMap.Add("x:sheetData", new excel_sheetDataControl(this));
            this.excel_worksheetMap.Add("x:hyperlinks", new excel_hyperlinksControl(this));
            this.excel_worksheetMap.Add("x:mergeCells", new excel_mergeCellsControl(this));
            this.excel_worksheetMap.Add("x:pageMargins", new excel_pageMarginsControl(this));
            this.excel_worksheetMap.Add("x:pageSetup", new excel_pageSetupControl(this));
            this.excel_worksheetMap.Add("x:headerFooter", new excel_headerFooterControl(this));
            this.excel_worksheetMap.Add("x:rowBreaks", new excel_rowBreaksControl(this));
            this.excel_worksheetMap.Add("x:colBreaks", new excel_colBreaksControl(this));
            this.excel_worksheetMap.Add("x:drawing", new excel_drawingControl(this));
            this.excel_worksheetMap.Add("x:legacyDrawing", new legacyDrawingControl(this));
            this.excel_worksheetMap.Add("x:oleObjects", new oleObjectsControl(this));
            // "x:tablePart" is accepted both directly in the worksheet and inside "x:tableParts"
            // at 254, with the same handler type.
            this.excel_worksheetMap.Add("x:tablePart", new tablePartControl(this));
            this.excel_worksheetMap.Add("x:protectedRanges", new protectedRangesControl(this));
            this.excel_worksheetMap.Add("x:sheetProtection", new sheetProtectionControl(this));
            this.excel_worksheetMap.Add("x:tableParts", new tablePartsControl(this));
            this.excel_worksheetMap.Add("x:conditionalFormatting", new conditionalFormattingControl(this));
            this.excel_worksheetMap.Add("x:dataValidations", new dataValidationsControl(this));
            this.excel_worksheetMap.Add("x:extLst", new extLstControl(this));
            this.excel_richValueStructureMap = new Hashtable();
            this.excel_richValueStructureMap.Add("x:s", new sControl(this));
            this.excel_threadedCommentsMap = new Hashtable();
            this.excel_threadedCommentsMap.Add("x:threadedComment", new ThreadedCommentControl(this));
            this.excel_threadedComments_commentMap = new Hashtable();
            this.excel_threadedComments_commentMap.Add("x:text", new ThreadedCommentTextControl(this));

            this.excel_commentsMap = new Hashtable();
            this.excel_commentsMap.Add("x:authors", new authorsControl(this));
            this.excel_commentsMap.Add("x:commentList", new commentListControl(this));
            this.excel_comments_authorsMap = new Hashtable();
            this.excel_comments_authorsMap.Add("x:author", new comment_authorControl(this));
            this.excel_comments_commentListMap = new Hashtable();
            this.excel_comments_commentListMap.Add("x:comment", new commentControl(this));
            this.excel_comments_commentMap = new Hashtable();
            this.excel_comments_commentMap.Add("x:text", new comment_textControl(this));
            this.excel_comments_textMap = new Hashtable();
            this.excel_comments_textMap.Add("x:t", new comment_tControl(this));
            this.excel_comments_tMap = new Hashtable();
            this.excel_TablePartsMap = new Hashtable();
            this.excel_TablePartsMap.Add("x:tablePart", new tablePartControl(this));
            this.worksheetOleObjectsMap = new Hashtable();
            // A plain "x:oleObject" uses oleObject2007Control. The same element inside an
            // alternate content choice at 261 uses oleObjectControl instead, so which handler runs
            // depends on how the object is wrapped.
            this.worksheetOleObjectsMap.Add("x:oleObject", new oleObject2007Control(this));
            this.worksheetOleObjectsMap.Add("mc:AlternateContent", new oleObjects_AlternateContentControl(this));
            this.worksheetOleObjects_AlternateContentMap = new Hashtable();
            this.worksheetOleObjects_AlternateContentMap.Add("mc:Choice", new oleObjects_AlternateContent_ChoiceControl(this));
            this.worksheetOleObjects_AlternateContent_ChoiceMap = new Hashtable();
            this.worksheetOleObjects_AlternateContent_ChoiceMap.Add("x:oleObject", new oleObjectControl(this));
            this.worksheetOleObjectMap = new Hashtable();
            this.worksheetOleObjectMap.Add("x:objectPr", new objectPrControl(this));
            this.worksheetObjectPrMap = new Hashtable();
            this.worksheetObjectPrMap.Add("x:anchor", new oleObject_anchorControl(this));
            this.worksheetOleObject_Anchor = new Hashtable();
            // OLE anchors reuse the drawing from/to handlers, which register no child map of their
            // own here.
            this.worksheetOleObject_Anchor.Add("x:from", new excel_fromControl(this));
            this.worksheetOleObject_Anchor.Add("x:to", new excel_toControl(this));
            this.tablepartMap = new Hashtable();
            this.tablepartMap.Add("x:table", new tableControl(this));
            this.tablepartMap.Add("x:autoFilter", new autoFilterControl(this));
            this.tablepartMap.Add("x:tableStyleInfo", new tableStyleInfoControl(this));
            this.excel_sheetViewsMap = new Hashtable();
            this.excel_sheetViewsMap.Add("x:sheetView", new excel_sheetViewControl(this));
            this.excel_sheetViewMap = new Hashtable();
            this.excel_sheetViewMap.Add("x:pane", new excel_paneControl(this));
            this.excel_sheetPrMap = new Hashtable();
            this.excel_sheetPrMap.Add("x:pageSetUpPr", new excel_pageSetUpPrControl(this));
            this.excel_colsMap = new Hashtable();
            this.excel_colsMap.Add("x:col", new excel_colControl(this));
            this.excel_sheetDataMap = new Hashtable();
            this.excel_sheetDataMap.Add("x:row", new rowControl(this));
            this.excel_hyperlinksMap = new Hashtable();
            this.excel_hyperlinksMap.Add("x:hyperlink", new excel_hyperlinkControl(this));
            this.excel_mergeCellsMap = new Hashtable();
            this.excel_mergeCellsMap.Add("x:mergeCell", new mergeCellControl(this));
            this.excel_headerFooterMap = new Hashtable();
            this.excel_headerFooterMap.Add("x:oddHeader", new oddHeaderControl(this));
            this.excel_headerFooterMap.Add("x:evenHeader", new evenHeaderControl(this));
            this.excel_headerFooterMap.Add("x:firstHeader", new firstHeaderControl(this));
            this.excel_headerFooterMap.Add("x:oddFooter", new oddFooterControl(this));
            this.excel_headerFooterMap.Add("x:evenFooter", new evenFooterControl(this));
            this.excel_headerFooterMap.Add("x:firstFooter", new firstFooterControl(this));
            this.excel_rowBreaksMap = new Hashtable();
            this.excel_rowBreaksMap.Add("x:brk", new row_brkControl(this));
            this.excel_colBreaksMap = new Hashtable();
            this.excel_colBreaksMap.Add("x:brk", new col_brkControl(this));
            this.excel_rowMap = new Hashtable();
            this.excel_rowMap.Add("x:c", new cControl(this));
            this.excel_cMap = new Hashtable();
            this.excel_cMap.Add("x:f", new fControl(this));
            this.excel_cMap.Add("x:is", new isControl(this));
            this.excel_cMap.Add("x:v", new vControl(this));
            this.excel_pivotCachesMap = new Hashtable();
            this.excel_pivotCachesMap.Add("x:pivotCache", new pivotCacheControl(this));
            this.xlsxFile = zipFile;
            // Without a package, the version falls back to 9. The header's template format at 309
            // depends on this value, so it must be set before the document is created.
            this.version = zipFile == null ? 9 : zipFile.getFileType();
            this.doc = new net.obteren.document.Document();
            // Setting widows and the template format right after the document is created means
            // both are already in place before any part is parsed.
            this.doc.getHeader().setTemplateFormat(this.version);
            this.doc.getHeader().setWidows(true);
            // The header gets the same allStructures list created at 26. Structures added to that
            // list during parsing are therefore visible through the header without a separate copy
            // step.
            this.doc.getHeader().setAllStructures(this.allStructures);
            this.processingSharedStrings = false;
            this.numElements = 0;
            // A skipLevel of -1, together with a null ctrlOn, marks the parser as not skipping and
            // not inside any control when parsing begins.
            this.skipLevel = -1;
            this.ctrlOn = null;
            // The dxf, drawing, legacy drawing and picture collections all start empty, so
            // repeated entries are only ever added during parsing of this package.
            this.dxfTbs = new List<int>();
            this.posStack = new net.obteren.document.ListWrapper();
            // A position frame has to be pushed before posOn() is called, because posOn() reads
            // the current frame. This first frame makes the document body the starting target for
            // parsed content.
            this.pushPos();
            this.posOn().bodyOn = this.doc.getBody();
            this.pictCacheNames = new Hashtable();
            this.drawings = new List<Drawing>();
            this.legacyDrawings = new List<XML_Control>();
            this.parseFlags = parseFlags;

            // The "default.image.dpi" property always replaces the 96 assigned at 29. With a
            // package or without one, the resolution in effect is the configured one.
            this.defaultDPI = properties.getInt("default.image.dpi");
            // The chart parser receives this parser, so it is created after the properties have
            // been read. Every handler map is already in place by then.
            this.chartParser = new net.obteren.chart.chartml.parse.ChartParser(this);
            // Aggressive trimming is enabled only when "trim.tables" equals "aggressively",
            // ignoring surrounding spaces and letter case. Any other text leaves it false. A
            // missing property also leaves the false from 41.
            string trimTables = properties.getString("trim.tables");
            if (trimTables != null)
                this.trimAgressively = trimTables.Trim().ToLower().Equals("aggressively");

            if (zipFile != null)
            {
                // External links are read as numbered pairs starting at 1. The scan stops at the
                // first number whose link part is missing, so a gap in the numbering (for example
                // links 1 and 3 with no 2) drops every link after the gap.
                for (int ext = 1; true; ++ext)
                {
                    // Part names use backslash separators and are built from the loop counter, for
                    // example "xl\externalLinks\externalLink2.xml" for ext = 2. Both names must
                    // keep the same separator style as the name lookup in zipFile.
                    byte[] rels, relsFile = zipFile.getFile("xl\\externalLinks\\externalLink" + ext + ".xml");
                    if (relsFile == null)
                        break;
                    // A link part without its relationships part also ends the scan. That link is
                    // skipped, and so is every higher-numbered link, even if those are complete.
                    if ((rels = zipFile.getFile("xl\\externalLinks\\_rels\\externalLink" + ext + ".xml.rels")) == null)
                        break;

                    // The link part and its relationships part are passed together, so each header
                    // entry always has both.
                    this.doc.getHeader().addExternalLink(relsFile, rels);
                }
            }
        }

        //#endregion Inits
    }

}
