/*
 * Starts an Open XML spreadsheet package from a document and writes every part that does not
 * depend on sheet contents. The constructor scans the document once and builds a SheetRidMaps per
 * worksheet, holding relationship ids and the pictures, OLE objects and drawings the sheet will
 * reference. It renumbers those ids, then opens the zip and writes the package relationships,
 * document properties, media, external links, macros, embedded objects, diagram files, styles and
 * the theme. Along the way it gathers the workbook relationships in arrWorkbookRelInfo.
 * getSheetRidMap looks up the map of the sheet held in sheetOn, so the scan must set sheetOn
 * before a sheet's drawings, pictures or objects are reached.
 */
using System;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.excel;
using net.obteren.util.xml;
using net.obteren.xmlreport;
using net.obteren.format;
using net.obteren.util;
using net.obteren.document.element.drawing;
using net.obteren.env;
using net.obteren.format.drawingml;
using net.obteren.env.xml;
using net.obteren.document.element.table;
using System.Collections.Generic;
using java.lang;
using java.util;
using java.io;
using java.text;

namespace net.obteren.format.xlsx
{
/// <summary> For creating an Open XML Excel file from a document. It is not valid just to tie these together -
/// two parts must be written first, and then the data added to them.
/// </summary>
public partial class XlsxOutputBuilder : OpenXmlOutputBuilder
{
	private Document wrSrcDoc;
	/// <summary>
	/// True unless the process is a ProcessOpenXmlAPI whose recalculate-on-open option is off.
	/// </summary>
	private bool recalc;
	/// <summary>
	/// Relationships for the workbook part, gathered in the order their rIds are drawn from
	/// nextWorkbook_rId.
	/// </summary>
	private ArrayList arrWorkbookRelInfo;
	private ArrayList arrWorksheetRelInfo;
	private ArrayList arrSheets;
	private ArrayList arrPivotTables = new ArrayList();
	private ArrayList arrPivotCaches = new ArrayList();
	private ArrayList arrPivotCacheRelInfo = new ArrayList();
	private ArrayList arrPivotTableRelInfo = new ArrayList();
	private List arrOleObjects;
	private ArrayList arrPictures;
	private ArrayList arrDrawings;
	private List allDrawings;
	private List allLegacyDrawings;
	private List allConditionalFormattingRules;
	private int chartID = 1;
	private ArrayList arrDrawingFilenames;
	private int getDrawFileNum = 1;
	/// <summary>
	/// Cleared once the constructor's scan ends.
	/// </summary>
	private Map drawingFiles = new HashMap();
	private ITinyWriteDocument docSheet;
	private ITinyWriteElement elemWorksheet;
	private ITinyWriteElement elemSheetData;
	private ITinyWriteElement elemRow, elemCell;
	private ITinyWriteElement elemIs;
	private ArrayList rowBreaks;
	private int tableDepth;
	private int rowIndOn;
	private int cellIndOn;
	private StringBuffer cellText;
	private PointInt cellOrig;
	private ArrayList mergeCells;
	private bool cellStart, cellTextEmpty;
	private bool cellTextInMacro;
	private bool nonTable;
	private string linkOn = null;
	/// <summary>
	/// Set only for an API process whose metadata option allows copying, when the header carries
	/// tag data or a tag processor version.
	/// </summary>
	private bool writeMetaData = false;
	private bool inMetaData = false;
	/// <summary>
	/// Replaced in the constructor by the "default.image.dpi" property.
	/// </summary>
	private int defaultDPI = 96;
	/// <summary>The worksheet being written.</summary>
	private net.obteren.document.element.excel.ElementWorksheet sheetOn;
	/// <summary>The table (the sheet's cells) being written.</summary>
	private net.obteren.document.element.table.ElementTable tableOn;
	/// <summary>The cell being written.</summary>
	private net.obteren.document.element.table.ElementCell cellOn;
	/// <summary>The run properties in effect in the cell.</summary>
	private net.obteren.document.element.ElementChar charOn;
	private static Logger log;
	/// <summary>
	/// Package-level relationships pointing at docProps/app.xml, docProps/core.xml and
	/// xl/workbook.xml; written verbatim as _rels/.rels.
	/// </summary>
	private const string relsFile = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">\n\t<Relationship Id=\"rId3\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/extended-properties\" Target=\"docProps/app.xml\"/>\n\t<Relationship Id=\"rId2\" Type=\"http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties\" Target=\"docProps/core.xml\"/>\n\t<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/>\n</Relationships>";
	private static XmlAttribute relLinkerNamespace;
	private static XmlAttribute dmlNamespace;
	private static XmlAttribute smlNamespace;
	private XmlElement relInfoTheme;
	private static XmlAttribute relNs;
	/// <summary>
	/// True only for a template whose theme has a name and reports hasTheme; decides whether a
	/// theme part and its relationship are written.
	/// </summary>
	private bool hasTheme;
	private DocHeader daHeader;
	/// <summary>
	/// One SheetRidMaps per worksheet element, keyed by the element itself and read back through
	/// getSheetRidMap.
	/// </summary>
	private Map rIdSheets = new HashMap();
	private Map rIdWorkbookMap = new HashMap();
	/// <summary>
	/// Counter behind nextWorkbook_rId, starting at 1.
	/// </summary>
	private int rIdWorkbookNum = 1;
	private Map rIdPivotCacheMap = new HashMap();
	private int rIdPivotCacheNum = 1;
	private Map rIdPivotTableMap = new HashMap();
	private int rIdPivotTableNum = 1;

	public XlsxOutputBuilder(Document wrSrcDoc, OutputStream file, ProcessXlsx process) : base(process, wrSrcDoc, "xl", "../")
	{
		docHdr = wrSrcDoc.getHeader();
		// A theme is written only for an Excel template with a named theme; any other document
		// goes without one.
		if (docHdr.isExcelTemplate() && docHdr.getTheme().getThemeName() != null && docHdr.getTheme().hasTheme())
			hasTheme = true;
		else
			hasTheme = false;

		// make sure the Document starts with a worksheet
		ensureFirstWks(wrSrcDoc);

		// Names already given to sheets, used to detect duplicates as the scan goes.
		ArrayList addedSheets = new ArrayList();
		allLegacyDrawings = new ArrayList();
		int hdrDepth = 0;
		ArrayList mapAllowedPictureIds = new ArrayList();

		// We need to
		// 1) build a map of rid's to worksheets
		// 1.5) make a list of allowed PictureIds (ones referenced by non-deleted drawings)
		// 2) rename duplicate worksheet names
		// 3) get list of the rid's in each worksheet
		// each blob of data must be contained in all types in all associated drawing.xml file (they do not inherit), so we need to keep a copy of the rid's for each worksheet.
		DocIterator itWrite = new DocIterator(wrSrcDoc);
		// Elements between ElementHeader and ElementHeaderEnd are header content and never reach
		// the per-sheet maps.
		while (itWrite.hasNext())
		{
			net.obteren.document.element.Element elemX = itWrite.next();
			if (elemX is net.obteren.document.element.ElementHeader)
			{
				hdrDepth = 1;
				continue;
			}
			if (elemX is net.obteren.document.element.ElementHeaderEnd)
			{
				hdrDepth = 0;
				continue;
			}
			if (hdrDepth > 0)
				continue;
			if (elemX is net.obteren.document.element.excel.ElementWorksheet)
			{
				// Each later picture, drawing or object is filed under this sheet until the next
				// worksheet appears.
				sheetOn = (net.obteren.document.element.excel.ElementWorksheet) elemX;

				// Excel truncates too long of names
				if (sheetOn.getName().Length > 31)
					sheetOn.setName(sheetOn.getName().Substring(0, 31));

				// if the sheet name is already in the output, change it to something different
				if (addedSheets.contains(sheetOn.getName()))
				{
					// Replacement names start from the count of sheets seen plus one and climb
					// until free; with "Data" already added, a second "Data" becomes "Sheet 2", or
					// "Sheet 3" if "Sheet 2" is taken.
					int ind = addedSheets.size() + 1;
					string name;
					do
					{
						name = "Sheet " + ind;
						ind++;
					} while (addedSheets.contains(name));
					sheetOn.setName(name);
				}
				addedSheets.add(sheetOn.getName());

				// The map is stored before the sheet's legacy drawings are handled, so they draw
				// their rIds from it.
				SheetRidMaps rIdSheet = new SheetRidMaps(this);
				rIdSheets.put(sheetOn, rIdSheet);

				// Each legacy drawing gets the next sheet rId and is also gathered into
				// allLegacyDrawings.
				for (Iterator itRel = sheetOn.legacyDrawingIterator(); itRel.hasNext(); )
				{
					XlsxParser.ExcelLegacyDrawing legacyDrawing = (XlsxParser.ExcelLegacyDrawing) itRel.next();
					string rid = rIdSheet.nextSheet_rId();
					legacyDrawing.setrId(rid);
					allLegacyDrawings.add(legacyDrawing);
					// loop through the rest of these groups of items
					for (Iterator itGroup = legacyDrawing.relationshipsIterator(); itGroup.hasNext(); )
					{
						Relationship rel = (Relationship) itGroup.next();
						// External relationships point outside the package and carry no picture to
						// keep.
						if (StringUtils.equalsNullOrEmpty(rel.getTargetMode(), "External"))
							continue;
						string target = rel.getTarget();
						if (StringUtils.isNullOrEmpty(target))
							continue;
						target = target.Replace('\\', '/');
						// Paths relative to the sheet are made package-absolute:
						// "../media/image1.png" becomes "xl/media/image1.png", the form
						// docHdr.getPicture looks up.
						if (target.StartsWith("../"))
							target = "xl" + target.Substring(2);

						// Pictures a legacy drawing refers to are recorded by filename in
						// mapPicturesUsed.
						DocHeader.PictData pd = docHdr.getPicture(target);
						if (pd != null)
							mapPicturesUsed.put(pd.getFilename(), pd);
					}
				}
			}
			else
			{
				if (elemX is net.obteren.document.element.ElementObject)
				{
					ElementObject elemOleObj = (ElementObject) elemX;
					// With embedding on, both the object id and its OLE id are reserved in the
					// sheet's object map; otherwise the id is cleared so no relationship is made
					// for it.
					if (process.getModeProcessEmbedded() != ProcessXlsx.EMBED_NONE)
					{
						getSheetRidMap().mapObjectIds.put(elemOleObj.getId(), null);
						getSheetRidMap().mapObjectIds.put(elemOleObj.getOleId(), null);
					}

						// don't copy others
					else
					{
						elemOleObj.setId(null);
					}
				}
				else
				{
					// Picture ids survive only in templates; elsewhere they are cleared.
					if (elemX is net.obteren.document.element.ElementPict)
					{
						if (wrSrcDoc.getHeader().isExcelTemplate())
							getSheetRidMap().rIdMapSheet.put(((ElementPict) elemX).getId(), null);
						else
							((ElementPict) elemX).setId(null);
					}
				}
				if (elemX is ElementDrawing)
				{
					// Drawings are carried over only from templates.
					if (!wrSrcDoc.getHeader().isExcelTemplate())
						continue;
					ElementDrawing elemDraw = (ElementDrawing) elemX;
					ArrayList arrDrw = new ArrayList();
					// One fresh sheet rId per drawing file, handed to DrawingMLOutput.update in
					// file order along with the spreadsheet-drawing prefix and namespace.
					for (int i = 0; i < elemDraw.getDrawingFiles().size(); i++)
					{
						arrDrw.add(getSheetRidMap().getRId());
					}
					net.obteren.format.drawingml.DrawingMLOutput.update(elemDraw, getSheetRidMap().mapObjectIds, mapAllowedPictureIds, arrDrw, "xdr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing", "//xdr:cNvPr");

					bool hasDrawings = elemDraw.getDrawingFiles().size() > 0;
					// An API process can turn off copying of drawings that have files and of
					// shapes that have none.
					if (hasDrawings && process is ProcessOpenXmlAPI && !((ProcessOpenXmlAPI) process).isCopyDrawings())
						continue;
					if (!hasDrawings && process is ProcessOpenXmlAPI && !((ProcessOpenXmlAPI) process).isCopyShapes())
						continue;

					// A drawing already taken for output is not added twice.
					if (isUsedDrawingAndMark(elemDraw))
						continue;

					getSheetRidMap().listDrawings.add(elemDraw);
					for (Iterator res = elemDraw.getDrawingFiles().iterator(); res.hasNext(); )
					{
						ElementDrawing.DrawingFile drFile = (ElementDrawing.DrawingFile) res.next();
						getSheetRidMap().rIdMapSheet.put(drFile.getId(), null);
					}
				}
				else
				{
					// Reached by OLE objects while embedding is on; an object whose image index is
					// -1 is not listed.
					if (elemX is ElementObject && process.getModeProcessEmbedded() != ProcessXlsx.EMBED_NONE)
					{
						if (((ElementObject) elemX).getImageIndex() == - 1)
							continue;
						getSheetRidMap().listOleObjects.add((ElementObject) elemX);
					}
					else
					{
						if (elemX is net.obteren.document.element.ElementChartBase)
							continue;
						// A picture with image index -1 belongs to an OLE object; other pictures
						// are listed for the sheet and later written to media.
						if (elemX is net.obteren.document.element.ElementPict)
						{
							ElementPict ep = (ElementPict) elemX;
							if (ep.getImageIndex() == - 1)
								continue;	// used in oleobject, so skip it
							getSheetRidMap().listPictures.add(ep);
						}
						else
							continue;
					}
				}
			}
		}
		// Cleared so no later lookup goes to the last sheet scanned.
		sheetOn = null;

		// renumber the rIds of each worksheet
		for (Iterator it = rIdSheets.entrySet().iterator(); it.hasNext(); )
		{
			// Once every sheet is scanned, its rIds are normalized and the id maps used only
			// during the scan are emptied.
			Map.Entry deDel = (Map.Entry) it.next();
			((SheetRidMaps) deDel.getValue()).normalize_rIdValues();
			((SheetRidMaps) deDel.getValue()).mapObjectIds.clear();
			((SheetRidMaps) deDel.getValue()).rIdMapDrawing.clear();
		}
		drawingFiles.clear();
		// The picture and embed caches in the header are normalized after all references have been
		// gathered.
		wrSrcDoc.getHeader().normalizePictureCache();
		wrSrcDoc.getHeader().normalizeEmbedCache();

		this.wrSrcDoc = wrSrcDoc;

		proc = process;
		// Worked through: a plain process gives true; an API process gives its isRecalculateOnOpen
		// value.
		recalc = !(proc is ProcessOpenXmlAPI && !((ProcessOpenXmlAPI) proc).isRecalculateOnOpen()); 

		if (proc is ProcessOpenXmlAPI && (docHdr.getAutoTagData() != null || docHdr.getTagProcessorVersion() > 0))
		{
			ProcessOpenXmlAPI api = (ProcessOpenXmlAPI) proc;
			// COPY_METADATA_NO_DATASOURCE copies only when no datasource was applied.
			if (api.getCopyMetadata() == ProcessOpenXmlAPI.COPY_METADATA_YES || (api.getCopyMetadata() == ProcessOpenXmlAPI.COPY_METADATA_NO_DATASOURCE && !proc.hasDatasourcesApplied()))
				writeMetaData = true;
		}

		// fix up styles
		wrSrcDoc.getHeader().getWorkbook().rebuildStyles(wrSrcDoc);

		// Styles are rebuilt here, before writeStyles runs at the end of the constructor.
		defaultDPI = process.getProperties().getInt("default.image.dpi");

		arrWorkbookRelInfo = new ArrayList();
		arrWorksheetRelInfo = new ArrayList();
		arrSheets = new ArrayList();
		arrDrawingFilenames = new ArrayList();

		// neat startup boiler-plate
		zipWriter = new ZipWriter(file);
		// The package relationships are the first entry in the zip.
		zipWriter.createEntry("_rels\\.rels");
		zipWriter.write(StringUtils.getUTF8Bytes(relsFile));
		zipWriter.closeEntry();

		// this is the workbook, it's main connection
		arrWorkbookRelInfo.add(new Relationship(nextWorkbook_rId(), "http://schemas.openxmlformats.org/officeDocument/2006/relationships/styles", "styles.xml"));
		// The styles relationship is added first and so takes the first workbook rId; a
		// connections part, when the workbook has one, is written and takes the next.
		TinyDocument xml = docHdr.getWorkbook().getConnectionsXml();
		if (xml != null)
		{
			string filename = "connections.xml";
			string fn = "xl/" + filename;
			zipWriter.createEntry(fn);
			zipWriter.write(StringUtils.getUTF8Bytes(xml.asXML()));
			zipWriter.closeEntry();
			arrWorkbookRelInfo.add(new Relationship(nextWorkbook_rId(), "http://schemas.openxmlformats.org/officeDocument/2006/relationships/connections", filename));
		}

		// doc properties
		zipWriter.createEntry("docProps\\app.xml");
		// app.xml records the page count, the company and a fixed application name and version.
		ITinyWriteDocument doc = TinyWriteDocument.createDocument(zipWriter, false);
		ITinyWriteElement elemTop = doc.addElement("Properties", "http://schemas.openxmlformats.org/officeDocument/2006/extended-properties");
		elemTop.addNamespace("vt", "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes");
		elemTop.addElement("Pages").setText(Integer.toString(process.getNumPages()));
		elemTop.addElement("Application").setText("Microsoft Excel");
		elemTop.addElement("Company").setText(proc.getCompany());
		elemTop.addElement("AppVersion").setText("12.0000");
		doc.complete();
		zipWriter.closeEntry();

		zipWriter.createEntry("docProps\\core.xml");
		doc = TinyWriteDocument.createDocument(zipWriter, false);
		elemTop = doc.addElement("cp:coreProperties", "http://schemas.openxmlformats.org/package/2006/metadata/core-properties");
		elemTop.addNamespace("dc", "http://purl.org/dc/elements/1.1/");
		elemTop.addNamespace("dcterms", "http://purl.org/dc/terms/");
		elemTop.addNamespace("dcmitype", "http://purl.org/dc/dcmitype/");
		elemTop.addNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");
		// Title, subject and keywords are written only when present and non-empty; the creator is
		// always written.
		if (wrSrcDoc.getHeader().getTitle() != null && wrSrcDoc.getHeader().getTitle().Length > 0)
			elemTop.addElement("dc:title").setText(wrSrcDoc.getHeader().getTitle());
		if (wrSrcDoc.getHeader().getSubject() != null && wrSrcDoc.getHeader().getSubject().Length > 0)
			elemTop.addElement("dc:subject").setText(wrSrcDoc.getHeader().getSubject());
		elemTop.addElement("dc:creator").setText(buildFluentEngineGeneratedByValue());
		if (wrSrcDoc.getHeader().getKeywords() != null && wrSrcDoc.getHeader().getKeywords().Length > 0)
			elemTop.addElement("cp:keywords").setText(wrSrcDoc.getHeader().getKeywords());
		// The pattern ends in a literal ":00Z", so seconds always show as 00 and the value is
		// marked as UTC.
		DateFormat df = new SimpleDateFormat("yyyy-MM-dd'T'HH:mm:'00Z'");
		GregorianCalendar thetime = new GregorianCalendar();
		// Shifting by minus the zone's raw offset makes the local-time format print UTC: at 14:37
		// in a zone two hours ahead the text reads "T12:37:00Z".
		thetime.add(GregorianCalendar.MILLISECOND, - java.util.TimeZone.getDefault().getRawOffset());
		elemTop.addElement("dcterms:created").addAttribute("xsi:type", "dcterms:W3CDTF").setText(df.format(thetime.getTime()));
		elemTop.addElement("dcterms:modified").addAttribute("xsi:type", "dcterms:W3CDTF").setText(df.format(thetime.getTime()));
		doc.complete();
		zipWriter.closeEntry();

		// write images
		Map mapImageWritten = new HashMap() ;
		// Images from every sheet go to xl/media, each filename written once even when several
		// sheets use it.
		for (Iterator itSheetRidPair = rIdSheets.entrySet().iterator(); itSheetRidPair.hasNext(); )
		{
			Map.Entry pair = (Map.Entry) itSheetRidPair.next();
			for (Iterator itPictsAll = ((SheetRidMaps)pair.getValue()).listPictures.iterator(); itPictsAll.hasNext(); )
			{
				ElementPict epc = (ElementPict) itPictsAll.next();
				DocHeader.PictData pd = wrSrcDoc.getHeader().getPicture(epc.getImageIndex());
				if (mapImageWritten.containsKey(pd.getFilename()))
					continue;
				mapImageWritten.put(pd.getFilename(), "");
				// Written uncompressed, with the extension passed through correctJPGExtension.
				zipWriter.writeFileUncompressed("xl\\media\\" + correctJPGExtension(pd.getFilename()), pd.getData());
			}
		}

		// External links are numbered from 1; each writes its part and rels file, then takes a
		// workbook rId for its relationship.
		int numRes = 1;
		for (Iterator itEl = wrSrcDoc.getHeader().getExternalLinks().iterator(); itEl.hasNext(); )
		{
			DocHeader.ExcelExternalLink el = (DocHeader.ExcelExternalLink) itEl.next();
			zipWriter.writeFileCompressed("xl\\externalLinks\\externalLink" + numRes + ".xml", el.getLinkData());
			zipWriter.writeFileCompressed("xl\\externalLinks\\_rels\\externalLink" + numRes + ".xml.rels", el.getLinkRelsData());
			el.set_rId(nextWorkbook_rId());
			arrWorkbookRelInfo.add(new Relationship(el.get_rId(), "http://schemas.openxmlformats.org/officeDocument/2006/relationships/externalLink", "externalLinks/externalLink" + numRes + ".xml"));
			numRes++;
		}

		for (Iterator itMacro = wrSrcDoc.getHeader().getMacros().iterator(); itMacro.hasNext(); )
		{
			OfficeMLMacro mcro = (OfficeMLMacro) itMacro.next();
			// Macro parts keep their own filenames under xl/.
			zipWriter.writeFileCompressed("xl\\" + mcro.getFilename(), mcro.getFileContents());
			arrWorkbookRelInfo.add(new Relationship(nextWorkbook_rId(), "http://schemas.microsoft.com/office/2006/relationships/vbaProject", mcro.getFilename()));
		}

		// Embedded objects are written next, before the drawing files.
		writeEmbeddedObjects();

		// write charts & diagrams
		for (Iterator itSheetRidPair = rIdSheets.entrySet().iterator(); itSheetRidPair.hasNext(); )
		{
			Map.Entry pair = (Map.Entry) itSheetRidPair.next();
			for (Iterator itDraw = ((SheetRidMaps)pair.getValue()).listDrawings.iterator(); itDraw.hasNext(); )
			{
				ElementDrawing elemDraw = (ElementDrawing) itDraw.next();
				for (Iterator itFile = elemDraw.getDrawingFiles().iterator(); itFile.hasNext(); )
				{
					ElementDrawing.DrawingFile df2 = (ElementDrawing.DrawingFile) itFile.next();
					// Only drawings kept by the scan have their files written, under xl/diagram.
					string fileName = FileUtils.combine("xl\\diagram\\", df2.getFilename());
					zipWriter.writeFileCompressed(fileName, df2.getFileContents());
				}
			}
		}

		// Styles come after the media, links, macros and drawings.
		writeStyles(wrSrcDoc);

		// The theme relationship is added just before writeTheme, so it takes the last workbook
		// rId handed out here.
		if (hasTheme)
		{
			arrWorkbookRelInfo.add(new Relationship(nextWorkbook_rId(), "http://schemas.openxmlformats.org/officeDocument/2006/relationships/theme", "theme/theme1.xml"));
			writeTheme();
		}
	}

	/// <summary>
	/// Makes the body open with a worksheet named "Sheet 1", built by prepNewWks, unless it already
	/// does.
	/// </summary>
	private void  ensureFirstWks(Document wrSrcDoc)
	{
		// if we have an empty list, just create a worksheet and return it
		ListBody lbDoc = wrSrcDoc.getElementBody();
		ElementSection docFinal = wrSrcDoc.getHeader().getSection();
		string name = "Sheet 1";
		// An empty body gets a single new worksheet and nothing else.
		if (lbDoc.isEmpty())
		{
			prepNewWks(lbDoc, docFinal, name);
			return;
		}

		// if the first entry is a worksheet, just return it
		net.obteren.document.element.Element elemOn = lbDoc.getFirst();
		// No change when the first element is already a worksheet.
		if (elemOn.getType() == net.obteren.document.element.Element.TYPE_WORKSHEET)
			return;

		// Please remember that all worksheet MUST begin with a worksheet, even if it is empty.  So add a worksheet at the front.
		ElementWorksheet wksFirst = prepNewWks(lbDoc, docFinal, name);

		// if the first table has a column, copy it to the worksheet start
		if (elemOn.getType() != net.obteren.document.element.Element.TYPE_TABLE)
			return;
		// When the body opened with a table, its column auto-width is copied to the new worksheet.
		copyColAutoWidth(wksFirst, (ElementTable) elemOn);
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private SheetRidMaps getSheetRidMap()
	{
		// Returns null when sheetOn is null or has no map in rIdSheets.
		SheetRidMaps map = (SheetRidMaps) rIdSheets.get(sheetOn);
		return map;
	}
}
}
