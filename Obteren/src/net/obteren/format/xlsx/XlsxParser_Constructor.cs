/*
 * Sets up an XLSX parser object. The constructor first gives each parsing field its starting
 * value. It then builds a set of HashMaps that pair prefixed XML element names with control
 * objects, each control built with a reference back to this parser. The maps line up with the XML
 * nesting: the style-sheet map holds x:fonts, the fonts map holds x:font, and the font map holds
 * x:b, x:sz and the other font children. It then records the package and its file type, creates
 * the Document that results go into and pushes a first position pointing at that document's body.
 * Last, it reads the image DPI and table-trimming settings from the report properties and attaches
 * each numbered external-link part of the package, with its relationships part, to the document
 * header.
 */
using System;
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
            // Every map below is a HashMap; a key put twice into one map keeps the control put last.
            this.cellProps = new java.util.HashMap();
            // Created here so the document header can be given this list once the Document exists
            // further down.
            this.allStructures = new net.obteren.document.ListWrapper();
            this.elementStructure = new net.obteren.document.ListWrapper();
            this.prElementStructure = new net.obteren.document.ListWrapper();
            // Starting DPI of 96, replaced further down by the default.image.dpi report property.
            this.defaultDPI = 96;
            // workbookViewsRead counts up from 0, while the four fields after it start at -1, a
            // value below any zero-based index.
            this.workbookViewsRead = 0;
            this.workbookViewUsed = -1;
            this.sheetWrData = -1;
            this.firstSheet = -1;
            this.activeTab = -1;
            this.headerText = "";
            this.tableLevel = 0;
            this.hasNativeCondForm = false;
            this.modeAlternateContent = 0;
            this.spaceWidth = 49.72f;
            this.formatter = new net.obteren.xmlreport.TextFormatter(0, null);
            // Stays false unless the trim.tables property asks for aggressive trimming; see the
            // check near the end.
            this.trimAgressively = false;
            this.firstTime = true;
            // Runs after the scalar fields above are set and before any element map is built.
            initContentTypeMap();
            // Core document properties: keys carry the dc: prefix, each mapped to a control for
            // one property such as creator, keywords or title.
            this.corePropertiesMap = new java.util.HashMap();
            this.corePropertiesMap.put("dc:creator", new AuthorControl(this));
            this.corePropertiesMap.put("dc:description", new DescriptionControl(this));
            this.corePropertiesMap.put("dc:keywords", new KeywordsControl(this));
            this.corePropertiesMap.put("dc:subject", new SubjectControl(this, null));
            this.corePropertiesMap.put("dc:title", new TitleControl(this, null));
            // Created empty; no entries are put into fontMap in this constructor.
            this.fontMap = new java.util.HashMap();
            // Workbook-level map. Several of its entries have children listed in maps below, such
            // as x:bookViews, whose x:workbookView is in the book-views map, and x:definedNames,
            // whose x:definedName is in the defined-names map.
            this.excel_workbookMap = new java.util.HashMap();
            this.excel_workbookMap.put("x:workbookPr", new workbookPrControl(this, null));
            this.excel_workbookMap.put("x:bookViews", new bookViewsControl(this));
            this.excel_workbookMap.put("x:sheets", new sheetsControl(this, null));
            this.excel_workbookMap.put("x:definedNames", new definedNamesControl(this));
            this.excel_workbookMap.put("x:workbookProtection", new workbookProtectionControl(this, null));
            this.excel_workbookMap.put("x:pivotCaches", new workbookPivotCachesControl(this, null));
            this.definedNamesMap = new java.util.HashMap();
            this.definedNamesMap.put("x:definedName", new definedNameControl(this));
            this.excel_bookViewsMap = new java.util.HashMap();
            this.excel_bookViewsMap.put("x:workbookView", new workbookViewControl(this, null));
            // Style-sheet map. Besides container elements such as x:fonts, x:fills and x:borders,
            // it also holds x:dxf, x:tableStyle and x:tableStyleElement directly, so those tags
            // have an entry here as well as in the dxfs and table-styles maps.
            this.excel_styleSheetMap = new java.util.HashMap();
            this.excel_styleSheetMap.put("x:numFmts", new excel_numFmtsControl(this));
            this.excel_styleSheetMap.put("x:fonts", new excel_fontsControl(this));
            this.excel_styleSheetMap.put("x:fills", new excel_fillsControl(this));
            this.excel_styleSheetMap.put("x:cellStyleXfs", new excel_cellStyleXfsControl(this));
            this.excel_styleSheetMap.put("x:cellXfs", new excel_cellXfsControl(this));
            this.excel_styleSheetMap.put("x:cellStyles", new excel_cellStylesControl(this));
            this.excel_styleSheetMap.put("x:dxf", new excel_dxfControl(this));
            this.excel_styleSheetMap.put("x:tableStyleElement", new tabStyleElement_Control(this, null));
            this.excel_styleSheetMap.put("x:borders", new excel_bordersControl(this));
            this.excel_styleSheetMap.put("x:colors", new colorsControl(this));
            this.excel_styleSheetMap.put("x:tableStyle", new excel_tableStyleControl(this));
            this.excel_styleSheetMap.put("x:dxfs", new excel_dxfsControl(this));
            this.excel_styleSheetMap.put("x:tableStyles", new tabStyles_Control(this, null));
            // Each put creates a fresh control, so the excel_dxfControl here and the one in the
            // style-sheet map are two separate objects that share only the parser they were given.
            this.excel_dxfsMap = new java.util.HashMap();
            this.excel_dxfsMap.put("x:dxf", new excel_dxfControl(this));
            // Children of one differential format: border, fill, font, number format and
            // alignment, plus x:patternFill. Font and pattern fill use dxf-specific control
            // classes rather than the ones in the font and fill maps.
            this.excel_dxfMap = new java.util.HashMap();
            this.excel_dxfMap.put("x:border", new excel_borderControl(this));
            this.excel_dxfMap.put("x:fill", new excel_fillControl(this));
            this.excel_dxfMap.put("x:patternFill", new excel_patternFillStyleControl(this));
            this.excel_dxfMap.put("x:font", new excel_dxffontControl(this));
            this.excel_dxfMap.put("x:numFmt", new excel_numFmtControl(this));
            this.excel_dxfMap.put("x:alignment", new excel_alignmentControl(this));
            this.excel_TableStylesMap = new java.util.HashMap();
            this.excel_TableStylesMap.put("x:tableStyle", new excel_tableStyleControl(this));
            this.excel_TableStylesMap.put("x:tableStyleElement", new tabStyleElement_Control(this, null));
            this.excel_numFmtsMap = new java.util.HashMap();
            this.excel_numFmtsMap.put("x:numFmt", new excel_numFmtControl(this));
            this.excel_fontsMap = new java.util.HashMap();
            this.excel_fontsMap.put("x:font", new excel_fontControl(this));
            // Font children each get their own control. The run-properties map further down uses a
            // different set of control classes for many of the same tag names.
            this.excel_fontMap = new java.util.HashMap();
            this.excel_fontMap.put("x:b", new excel_bControl(this));
            this.excel_fontMap.put("x:charset", new excel_styleSheet_charsetControl(this));
            this.excel_fontMap.put("x:color", new excel_colorControl(this));
            this.excel_fontMap.put("x:family", new excel_styleSheet_familyControl(this));
            this.excel_fontMap.put("x:i", new excel_iControl(this));
            this.excel_fontMap.put("x:name", new excel_nameControl(this));
            this.excel_fontMap.put("x:scheme", new excel_schemeControl(this));
            this.excel_fontMap.put("x:strike", new excel_strikeControl(this));
            this.excel_fontMap.put("x:sz", new excel_szControl(this));
            this.excel_fontMap.put("x:u", new excel_uControl(this));
            this.excel_fontMap.put("x:vertAlign", new excel_vertAlignControl(this));
            this.excel_fillsMap = new java.util.HashMap();
            this.excel_fillsMap.put("x:fill", new excel_fillControl(this));
            // A fill holds either a pattern fill or a gradient fill. Pattern colours are listed in
            // the pattern-fill map, and gradient stops in the gradient-fill and stop maps.
            this.excel_fillMap = new java.util.HashMap();
            this.excel_fillMap.put("x:patternFill", new excel_patternFillControl(this));
            this.excel_fillMap.put("x:gradientFill", new excel_gradientFillControl(this, null));
            this.excel_bordersMap = new java.util.HashMap();
            this.excel_bordersMap.put("x:border", new excel_borderControl(this));
            // Seven border sides, each with its own control class; the x:color inside a side is
            // listed in the border-colour map.
            this.excel_borderMap = new java.util.HashMap();
            this.excel_borderMap.put("x:left", new excel_leftControl(this));
            this.excel_borderMap.put("x:top", new excel_topControl(this));
            this.excel_borderMap.put("x:right", new excel_rightControl(this));
            this.excel_borderMap.put("x:bottom", new excel_bottomControl(this));
            this.excel_borderMap.put("x:vertical", new excel_verticalControl(this));
            this.excel_borderMap.put("x:horizontal", new excel_horizontalControl(this));
            this.excel_borderMap.put("x:diagonal", new excel_diagonalControl(this));
            this.excel_border_colorMap = new java.util.HashMap();
            this.excel_border_colorMap.put("x:color", new excel_border_colorControl(this));
            this.excel_patternFillMap = new java.util.HashMap();
            this.excel_patternFillMap.put("x:fgColor", new excel_fgColorControl(this));
            this.excel_patternFillMap.put("x:bgColor", new excel_bgColorControl(this));
            this.excel_gradientFillMap = new java.util.HashMap();
            this.excel_gradientFillMap.put("x:stop", new excel_stopControl(this));
            this.excel_stopMap = new java.util.HashMap();
            this.excel_stopMap.put("x:color", new excel_stopColorControl(this));
            // Cell style formats: x:xf entries, whose alignment and protection children are in the
            // xf map.
            this.excel_cellStyleXfsMap = new java.util.HashMap();
            this.excel_cellStyleXfsMap.put("x:xf", new excel_xfControl(this));
            this.excel_xfMap = new java.util.HashMap();
            this.excel_xfMap.put("x:alignment", new excel_alignmentControl(this));
            this.excel_xfMap.put("x:protection", new protectionControl(this, null));
            this.excel_cellStylesMap = new java.util.HashMap();
            this.excel_cellStylesMap.put("x:cellStyle", new excel_cellStyleControl(this));
            // Custom palette: x:colors leads to x:indexedColors, whose x:rgbColor entries map to
            // palette_rgbColorControl.
            this.colorsMap = new java.util.HashMap();
            this.colorsMap.put("x:indexedColors", new indexedColorsControl(this));
            this.indexedColorsMap = new java.util.HashMap();
            this.indexedColorsMap.put("x:rgbColor", new palette_rgbColorControl(this, null));
            // Shared-string table: each x:si holds plain text (x:t) or rich runs (x:r), and each
            // run has its own properties (x:rPr) and text. x:t maps to a tControl in both the si
            // map and the run map, as two separate objects.
            this.excel_sstMap = new java.util.HashMap();
            this.excel_sstMap.put("x:si", new siControl(this, null));
            this.excel_siMap = new java.util.HashMap();
            this.excel_siMap.put("x:t", new tControl(this, null));
            this.excel_siMap.put("x:r", new rControl(this, null));
            this.excel_rMap = new java.util.HashMap();
            this.excel_rMap.put("x:rPr", new rPrControl(this, null));
            this.excel_rMap.put("x:t", new tControl(this, null));
            // Run properties inside shared strings. The tag names match those in the font map, but
            // the controls come from separate classes, so style-sheet fonts and rich-text runs are
            // handled apart.
            this.excel_rPrMap = new java.util.HashMap();
            this.excel_rPrMap.put("x:b", new bControl(this));
            this.excel_rPrMap.put("x:u", new uControl(this, null));
            this.excel_rPrMap.put("x:i", new iControl(this));
            this.excel_rPrMap.put("x:sz", new szControl(this, null));
            this.excel_rPrMap.put("x:color", new colorControl(this));
            this.excel_rPrMap.put("x:rFont", new fontControl(this));
            this.excel_rPrMap.put("x:family", new excel_familyControl(this));
            this.excel_rPrMap.put("x:charset", new charsetControl(this));
            this.excel_rPrMap.put("x:vertAlign", new vertAlignControl(this, null));
            // Drawing part maps. The root holds one-cell anchors, two-cell anchors and
            // mc:AlternateContent, and only mc:Choice is listed under the alternate content, so
            // mc:Fallback has no entry.
            this.excel_xdr_wsDr = new java.util.HashMap();
            this.excel_xdr_wsDr.put("xdr:oneCellAnchor", new oneCellAnchorControl(this, null));
            this.excel_xdr_wsDr.put("xdr:twoCellAnchor", new excel_twoCellAnchorControl(this));
            this.excel_xdr_wsDr.put("mc:AlternateContent", new wsDr_AlternateContentControl(this, null));
            this.xdr_wsDrAlternateContent = new java.util.HashMap();
            this.xdr_wsDrAlternateContent.put("mc:Choice", new wsDr_ChoiceControl(this));
            // A one-cell anchor carries a start cell and an extent, and a two-cell anchor carries
            // start and end cells; both may hold a picture or a graphic frame.
            this.oneCellAnchor = new java.util.HashMap();
            this.oneCellAnchor.put("xdr:from", new excel_fromControl(this));
            this.oneCellAnchor.put("xdr:ext", new extControl(this));
            this.oneCellAnchor.put("xdr:pic", new excel_picControl(this));
            this.oneCellAnchor.put("xdr:graphicFrame", new excel_graphicFrameControl(this));
            this.excel_xdr_twoCellAnchor = new java.util.HashMap();
            this.excel_xdr_twoCellAnchor.put("xdr:from", new excel_fromControl(this));
            this.excel_xdr_twoCellAnchor.put("xdr:to", new excel_toControl(this));
            this.excel_xdr_twoCellAnchor.put("xdr:pic", new excel_picControl(this));
            this.excel_xdr_twoCellAnchor.put("xdr:graphicFrame", new excel_graphicFrameControl(this));
            // The from and to positions list the same four tags; each map gets its own set of
            // control objects.
            this.excel_xdr_from = new java.util.HashMap();
            this.excel_xdr_from.put("xdr:col", new excel_xdr_colControl(this));
            this.excel_xdr_from.put("xdr:colOff", new excel_xdr_colOffControl(this));
            this.excel_xdr_from.put("xdr:row", new excel_xdr_rowControl(this));
            this.excel_xdr_from.put("xdr:rowOff", new excel_xdr_rowOffControl(this));
            this.excel_xdr_to = new java.util.HashMap();
            this.excel_xdr_to.put("xdr:col", new excel_xdr_colControl(this));
            this.excel_xdr_to.put("xdr:colOff", new excel_xdr_colOffControl(this));
            this.excel_xdr_to.put("xdr:row", new excel_xdr_rowControl(this));
            this.excel_xdr_to.put("xdr:rowOff", new excel_xdr_rowOffControl(this));
            // Picture children: non-visual properties with x:cNvPr below, the image fill with
            // a:blip, a:srcRect and a:stretch, and shape properties leading through a:xfrm to
            // a:ext.
            this.excel_xdr_pic = new java.util.HashMap();
            this.excel_xdr_pic.put("xdr:nvPicPr", new excel_nvPicPrControl(this, null));
            this.excel_xdr_pic.put("xdr:blipFill", new excel_blipFillControl(this));
            this.excel_xdr_pic.put("xdr:spPr", new spPrControl(this, null));
            this.spPr = new java.util.HashMap();
            this.spPr.put("a:xfrm", new xfrmControl(this));
            this.xfrm = new java.util.HashMap();
            this.xfrm.put("a:ext", new extControl(this));
            this.excel_xdr_nvPicPr = new java.util.HashMap();
            this.excel_xdr_nvPicPr.put("xdr:cNvPr", new excel_cNvPrControl(this));
            this.blipFill = new java.util.HashMap();
            this.blipFill.put("a:blip", new excel_blipControl(this));
            this.blipFill.put("a:srcRect", new srcRectControl(this, null));
            this.blipFill.put("a:stretch", new stretchControl(this, null));
            this.stretchMap = new java.util.HashMap();
            this.stretchMap.put("a:fillRect", new fillRectControl(this));
            // Graphic frames lead through a:graphic and a:graphicData to c:chart, the only
            // graphic-data child listed, so a chart is the one kind of frame content with a
            // control.
            this.excel_xdr_graphicFrame = new java.util.HashMap();
            this.excel_xdr_graphicFrame.put("a:graphic", new excel_graphicControl(this));
            this.excel_xdr_graphicFrame.put("xdr:nvGraphicFramePr", new nvGraphicFramePrControl(this, null));
            this.excel_xdr_nvGraphicFrame = new java.util.HashMap();
            this.excel_xdr_nvGraphicFrame.put("xdr:cNvPr", new excel_cNvPrControl(this));
            this.excel_a_graphic = new java.util.HashMap();
            this.excel_a_graphic.put("a:graphicData", new excel_graphicDataControl(this));
            this.excel_a_graphicData = new java.util.HashMap();
            this.excel_a_graphicData.put("c:chart", new excel_chartControl(this));
            // Sheet list of the workbook: each x:sheet entry maps to sheetControl.
            this.excel_sheetsMap = new java.util.HashMap();
            this.excel_sheetsMap.put("x:sheet", new sheetControl(this, null));
            // Worksheet map: one entry per top-level child of a worksheet part. x:tablePart
            // appears here and also in the table-parts map, as separate control objects.
            this.excel_worksheetMap = new java.util.HashMap();
            this.excel_worksheetMap.put("x:sheetPr", new excel_sheetPrControl(this));
            this.excel_worksheetMap.put("x:sheetViews", new excel_sheetViewsControl(this));
            this.excel_worksheetMap.put("x:sheetFormatPr", new excel_sheetFormatPrControl(this));
            this.excel_worksheetMap.put("x:cols", new excel_colsControl(this));
            this.excel_worksheetMap.put("x:dimension", new dimensionControl(this));
            this.excel_worksheetMap.put("x:sheetData", new excel_sheetDataControl(this));
            this.excel_worksheetMap.put("x:hyperlinks", new excel_hyperlinksControl(this));
            this.excel_worksheetMap.put("x:mergeCells", new excel_mergeCellsControl(this));
            this.excel_worksheetMap.put("x:pageMargins", new excel_pageMarginsControl(this));
            this.excel_worksheetMap.put("x:pageSetup", new excel_pageSetupControl(this));
            this.excel_worksheetMap.put("x:headerFooter", new excel_headerFooterControl(this));
            this.excel_worksheetMap.put("x:rowBreaks", new excel_rowBreaksControl(this));
            this.excel_worksheetMap.put("x:colBreaks", new excel_colBreaksControl(this));
            this.excel_worksheetMap.put("x:drawing", new excel_drawingControl(this));
            this.excel_worksheetMap.put("x:legacyDrawing", new legacyDrawingControl(this));
            this.excel_worksheetMap.put("x:oleObjects", new oleObjectsControl(this, null));
            this.excel_worksheetMap.put("x:tablePart", new tablePartControl(this, null));
            this.excel_worksheetMap.put("x:protectedRanges", new protectedRangesControl(this, null));
            this.excel_worksheetMap.put("x:sheetProtection", new sheetProtectionControl(this, null));
            this.excel_worksheetMap.put("x:tableParts", new tablePartsControl(this, null));
            this.excel_worksheetMap.put("x:conditionalFormatting", new conditionalFormattingControl(this));
            this.excel_worksheetMap.put("x:dataValidations", new dataValidationsControl(this));
            this.excel_worksheetMap.put("x:extLst", new extLstControl(this));
            this.excel_richValueStructureMap = new java.util.HashMap();
            this.excel_richValueStructureMap.put("x:s", new sControl(this, null));
            // Threaded comments: x:threadedComment and its x:text child, kept apart from the
            // legacy comments maps below.
            this.excel_threadedCommentsMap = new java.util.HashMap();
            this.excel_threadedCommentsMap.put("x:threadedComment", new ThreadedCommentControl(this, null));
            this.excel_threadedComments_commentMap = new java.util.HashMap();
            this.excel_threadedComments_commentMap.put("x:text", new ThreadedCommentTextControl(this, null));

            // Legacy comments chain: authors and comment list at the top, then x:comment, its
            // x:text and the x:t runs inside it.
            this.excel_commentsMap = new java.util.HashMap();
            this.excel_commentsMap.put("x:authors", new authorsControl(this));
            this.excel_commentsMap.put("x:commentList", new commentListControl(this));
            this.excel_comments_authorsMap = new java.util.HashMap();
            this.excel_comments_authorsMap.put("x:author", new comment_authorControl(this));
            this.excel_comments_commentListMap = new java.util.HashMap();
            this.excel_comments_commentListMap.put("x:comment", new commentControl(this));
            this.excel_comments_commentMap = new java.util.HashMap();
            this.excel_comments_commentMap.put("x:text", new comment_textControl(this));
            this.excel_comments_textMap = new java.util.HashMap();
            this.excel_comments_textMap.put("x:t", new comment_tControl(this));
            // Created with no entries, so no child tag of a comment's x:t has a control.
            this.excel_comments_tMap = new java.util.HashMap();
            this.excel_TablePartsMap = new java.util.HashMap();
            this.excel_TablePartsMap.put("x:tablePart", new tablePartControl(this, null));
            // OLE objects may appear directly or wrapped in mc:AlternateContent. The direct form
            // maps to oleObject2007Control, while the one inside mc:Choice maps to
            // oleObjectControl.
            this.worksheetOleObjectsMap = new java.util.HashMap();
            this.worksheetOleObjectsMap.put("x:oleObject", new oleObject2007Control(this, null));
            this.worksheetOleObjectsMap.put("mc:AlternateContent", new oleObjects_AlternateContentControl(this, null));
            this.worksheetOleObjects_AlternateContentMap = new java.util.HashMap();
            this.worksheetOleObjects_AlternateContentMap.put("mc:Choice", new oleObjects_AlternateContent_ChoiceControl(this, null));
            this.worksheetOleObjects_AlternateContent_ChoiceMap = new java.util.HashMap();
            this.worksheetOleObjects_AlternateContent_ChoiceMap.put("x:oleObject", new oleObjectControl(this, null));
            this.worksheetOleObjectMap = new java.util.HashMap();
            this.worksheetOleObjectMap.put("x:objectPr", new objectPrControl(this, null));
            this.worksheetObjectPrMap = new java.util.HashMap();
            this.worksheetObjectPrMap.put("x:anchor", new oleObject_anchorControl(this, null));
            // OLE anchors use the same from and to control classes as drawing anchors, again as
            // their own instances.
            this.worksheetOleObject_Anchor = new java.util.HashMap();
            this.worksheetOleObject_Anchor.put("x:from", new excel_fromControl(this));
            this.worksheetOleObject_Anchor.put("x:to", new excel_toControl(this));
            // Table part root: x:table with its x:autoFilter and x:tableStyleInfo children.
            this.tablepartMap = new java.util.HashMap();
            this.tablepartMap.put("x:table", new tableControl(this, null));
            this.tablepartMap.put("x:autoFilter", new autoFilterControl(this));
            this.tablepartMap.put("x:tableStyleInfo", new tableStyleInfoControl(this, null));
            this.excel_sheetViewsMap = new java.util.HashMap();
            this.excel_sheetViewsMap.put("x:sheetView", new excel_sheetViewControl(this));
            this.excel_sheetViewMap = new java.util.HashMap();
            this.excel_sheetViewMap.put("x:pane", new excel_paneControl(this));
            this.excel_sheetPrMap = new java.util.HashMap();
            this.excel_sheetPrMap.put("x:pageSetUpPr", new excel_pageSetUpPrControl(this));
            this.excel_colsMap = new java.util.HashMap();
            this.excel_colsMap.put("x:col", new excel_colControl(this));
            // Cell data chain: x:sheetData holds x:row, a row holds x:c, and a cell holds a
            // formula (x:f), an inline string (x:is) or a value (x:v).
            this.excel_sheetDataMap = new java.util.HashMap();
            this.excel_sheetDataMap.put("x:row", new rowControl(this, null));
            this.excel_hyperlinksMap = new java.util.HashMap();
            this.excel_hyperlinksMap.put("x:hyperlink", new excel_hyperlinkControl(this));
            this.excel_mergeCellsMap = new java.util.HashMap();
            this.excel_mergeCellsMap.put("x:mergeCell", new mergeCellControl(this));
            // All six header and footer variants (odd, even and first page) have their own control
            // class.
            this.excel_headerFooterMap = new java.util.HashMap();
            this.excel_headerFooterMap.put("x:oddHeader", new oddHeaderControl(this, null));
            this.excel_headerFooterMap.put("x:evenHeader", new evenHeaderControl(this));
            this.excel_headerFooterMap.put("x:firstHeader", new firstHeaderControl(this));
            this.excel_headerFooterMap.put("x:oddFooter", new oddFooterControl(this, null));
            this.excel_headerFooterMap.put("x:evenFooter", new evenFooterControl(this));
            this.excel_headerFooterMap.put("x:firstFooter", new firstFooterControl(this));
            // Row and column page breaks share the tag x:brk, so they are told apart only by which
            // map holds them.
            this.excel_rowBreaksMap = new java.util.HashMap();
            this.excel_rowBreaksMap.put("x:brk", new row_brkControl(this, null));
            this.excel_colBreaksMap = new java.util.HashMap();
            this.excel_colBreaksMap.put("x:brk", new col_brkControl(this));
            this.excel_rowMap = new java.util.HashMap();
            this.excel_rowMap.put("x:c", new cControl(this));
            this.excel_cMap = new java.util.HashMap();
            this.excel_cMap.put("x:f", new fControl(this));
            this.excel_cMap.put("x:is", new isControl(this));
            this.excel_cMap.put("x:v", new vControl(this, null));
            this.excel_pivotCachesMap = new java.util.HashMap();
            this.excel_pivotCachesMap.put("x:pivotCache", new pivotCacheControl(this, null));
            this.xlsxFile = zipFile;
            // With no package, the type falls back to TEMPLATE_TYPE_XLSX; otherwise it comes from
            // the package. The same value becomes the document header's template format.
            this.version = zipFile == null ? net.obteren.xmlreport.ProcessReport.TEMPLATE_TYPE_XLSX : zipFile.getFileType();
            // The Document must exist before its header is set up and before its body is placed on
            // the position stack below.
            this.doc = new net.obteren.document.Document();
            this.doc.getHeader().setTemplateFormat(this.version);
            this.doc.getHeader().setWidows(true);
            this.doc.getHeader().setAllStructures(this.allStructures);
            this.processingSharedStrings = false;
            this.numElements = 0;
            this.skipLevel = -1;
            this.ctrlOn = null;
            this.dxfTbs = new java.util.ArrayList();
            // posStack must exist before pushPos runs. The entry that posOn returns after the push
            // is then given the document body, so the first position points at that body.
            this.posStack = new net.obteren.document.ListWrapper();
            this.pushPos();
            this.posOn().bodyOn = this.doc.getBody();
            this.pictCacheNames = new java.util.HashMap();
            this.drawings = new java.util.ArrayList();
            this.legacyDrawings = new java.util.ArrayList();
            this.parseFlags = parseFlags;

            // Replaces the 96 assigned at the top with the value from the report properties.
            this.defaultDPI = properties.getInt("default.image.dpi");
            // The chart parser is given this parser, so it is built only after the maps and
            // document above exist.
            this.chartParser = new net.obteren.chart.chartml.parse.ChartParser(this);
            // Only the word aggressively, after trimming and lower-casing, turns trimming on. "
            // Aggressively " gives true, "yes" gives false, and a missing property leaves the
            // earlier false.
            string trimTables = properties.getString("trim.tables");
            if (trimTables != null)
                this.trimAgressively = trimTables.Trim().ToLower().Equals("aggressively");

            // With no package, no external links are read.
            if (zipFile != null)
            {
                // The loop has no fixed bound and stops at the first number whose link part or
                // relationships part is missing. With externalLink1 and externalLink3 present but
                // no externalLink2, only the first is added.
                for (int ext = 1; true; ++ext)
                {
                    // relsFile holds the externalLinkN.xml part itself and rels holds its matching
                    // relationships part; both paths are built with backslash separators.
                    byte[] rels, relsFile = zipFile.getFile("xl\\externalLinks\\externalLink" + ext + ".xml");
                    if (relsFile == null)
                        break;
                    // A link part without its relationships part also ends the loop, so
                    // higher-numbered links are not read either.
                    if ((rels = zipFile.getFile("xl\\externalLinks\\_rels\\externalLink" + ext + ".xml.rels")) == null)
                        break;

                    // The link part and its relationships part are passed together, in that order.
                    this.doc.getHeader().addExternalLink(relsFile, rels);
                }
            }
        }

        //#endregion Inits
    }

}
