using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.document.element.excel;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.util;
using net.obteren.util.xml;
using net.obteren.xmlreport;
using IKVM.Attributes;

namespace net.obteren.format.xlsx
{
	/// <summary>
	/// The parser's state the controls read and set, the SAX driver's entry points, the document
	/// position stack, and the drawing kept while a drawing part is read.
	/// </summary>
	public partial class XlsxParser
	{
		/// <summary>The Excel default palette (indexed colours 0-65) used when the workbook defines none.</summary>
		private static readonly int[] DEFAULT_PALETTE = new int[] {
			0x000000, 0xFFFFFF, 0xFF0000, 0x00FF00, 0x0000FF, 0xFFFF00, 0xFF00FF, 0x00FFFF,
			0x000000, 0xFFFFFF, 0xFF0000, 0x00FF00, 0x0000FF, 0xFFFF00, 0xFF00FF, 0x00FFFF,
			0x800000, 0x008000, 0x000080, 0x808000, 0x800080, 0x008080, 0xC0C0C0, 0x808080,
			0x9999FF, 0x993366, 0xFFFFCC, 0xCCFFFF, 0x660066, 0xFF8080, 0x0066CC, 0xCCCCFF,
			0x000080, 0xFF00FF, 0xFFFF00, 0x00FFFF, 0x800080, 0x800000, 0x008080, 0x0000FF,
			0x00CCFF, 0xCCFFFF, 0xCCFFCC, 0xFFFF99, 0x99CCFF, 0xFF99CC, 0xCC99FF, 0xFFCC99,
			0x3366FF, 0x33CCCC, 0x99CC00, 0xFFCC00, 0xFF9900, 0xFF6600, 0x666699, 0x969696,
			0x003366, 0x339966, 0x003300, 0x333300, 0x993300, 0x993366, 0x333399, 0x333333,
			0x000000, 0xFFFFFF };

		private ProcessReport procOn;

		/// <summary>The worksheet being read and the table of its cells (it follows the worksheet in the body).</summary>
		private ElementWorksheet sheetOn;
		private ElementTable sheetTable;

		/// <summary>The picture, OLE object and chart of the drawing being read.</summary>
		private ElementPict pictOn;
		private ElementObject oleObject;
		private ElementChartBase chartOn;

		/// <summary>The part being read is the anchor's from (true) or to (false) marker.</summary>
		private bool anchorFrom;

		/// <summary>The fill being read (a fill, or a differential style's fill).</summary>
		private Background fillOn;

		/// <summary>The relationship id of the drawing part the worksheet names (x:drawing).</summary>
		private string drawingRId;

		/// <summary>The comments read from the comments parts: part name to (cell reference to text).</summary>
		private java.util.Map commentsByPart;
		private java.util.ArrayList commentAuthors;
		private java.util.Map commentsOn;
		private string commentRef;
		private java.lang.StringBuilder commentText;

		/// <summary>The text of the defined name being read (it arrives in pieces).</summary>
		private java.lang.StringBuilder definedNameText;

		/// <summary>The shared formulas of the sheet: the si index to the formula and its cell.</summary>
		private java.util.Map sharedFormulas;

		/// <summary>The number of drawings when the anchor being read started, and the cell it starts at.</summary>
		private int drawingsAtAnchor;
		private PointInt lastCellFrom;

		/// <summary>The position of the gradient stop being read.</summary>
		private double stopPosition;

		/// <summary>The XML of the alternate content of a drawing just read.</summary>
		private string pictureName;

		// IOfficeML / TemplateParser

		public override ProcessReport getProc()
		{
			return procOn;
		}

		public override void setProc(ProcessReport proc)
		{
			this.procOn = proc;
		}

		public override OfficeZipParser getZipParser()
		{
			return xlsxFile;
		}

		public override Theme getTheme()
		{
			return doc.getHeader().getTheme();
		}

		public override int getNumElements()
		{
			return numElements;
		}

		/// <summary>The index in the workbook's sheet list of the worksheet read next.</summary>
		public override void setSheetNumber(int i)
		{
			sheetNumber = i;
		}

		/// <summary>
		/// Called before each worksheet part: the per-sheet state starts empty (the drawings of the
		/// sheet are read from its relationships just before its part).
		/// </summary>
		public override void beforeParseSheet()
		{
			sheetOn = null;
			sheetTable = null;
			drawingRId = null;
			sheetViewOn = 0;
			colBreaks = new java.util.ArrayList();
			sharedFormulas = new java.util.HashMap();
			drawings = new java.util.ArrayList();
		}

		/// <summary>
		/// Adds an image of the package to the document's pictures.
		/// </summary>
		/// <param name="imagePath"> path of the image in the package ("xl/media/image2.png"). </param>
		/// <param name="type"> the bitmap type. </param>
		/// <param name="bytes"> the image; null to read it from the package. </param>
		/// <param name="deleteOriginal"> true if the image is a link rather than embedded. </param>
		/// <returns> the index of the picture in the document header. </returns>
		public override int addPicture(string imagePath, int type, byte[] bytes, bool deleteOriginal)
		{
			if (bytes == null)
				bytes = xlsxFile.getFile(imagePath);
			return doc.getHeader().addPicture(imagePath, type, bytes, deleteOriginal);
		}

		/// <summary>
		/// Adds the image a relationship of the part being read points to.
		/// </summary>
		/// <param name="rId"> the relationship id. </param>
		/// <param name="isDrawing"> true if the relationship is one of the drawing part. </param>
		/// <param name="isLink"> true if the image is linked, not embedded. </param>
		/// <returns> the index of the picture in the document header, -1 if there is none. </returns>
		private int addPicture(string rId, bool isDrawing, bool isLink)
		{
			Relationship rel = isDrawing ? xlsxFile.getDrawRelationships(rId) : xlsxFile.getPartRelationship(rId);
			if (rel == null)
				return -1;
			string folder = isDrawing ? "xl/drawings/" : "xl/worksheets/";
			string path = FileUtils.combine(folder, rel.getTarget());
			string cached = (string)pictCacheNames.get(path);
			if (cached != null)
				return doc.getHeader().getPictureIndex(cached);
			byte[] bytes = isLink ? null : xlsxFile.getFile(path);
			int type = net.obteren.format.htm.HtmlImage.stringToTypeNoError(path);
			int index = doc.getHeader().addPicture(path, type, bytes, isLink);
			pictCacheNames.put(path, path);
			return index;
		}

		/// <summary>Adds an image of the package (a theme image) by its path in the package.</summary>
		private void saveImageFromPath(string target)
		{
			string path = FileUtils.combine("xl/theme/", target);
			if (pictCacheNames.containsKey(path))
				return;
			byte[] bytes = xlsxFile.getFile(path);
			if (bytes == null)
				return;
			doc.getHeader().addPicture(path, net.obteren.format.htm.HtmlImage.stringToTypeNoError(path), bytes, false);
			pictCacheNames.put(path, path);
		}

		/// <summary>
		/// Reads a whole package from the stream into this parser's document.
		/// </summary>
		[Throws(new string[] { "net.obteren.format.TemplateParseException", "java.io.IOException" })]
		public override void parse(java.io.InputStream @in)
		{
			OfficeZipParser old = xlsxFile;
			try
			{
				OfficeZipParser zip = new OfficeZipParser(ProcessReport.TEMPLATE_TYPE_XLSX, @in, getProperties());
				xlsxFile = zip;
				zip.parse(this);
				zip.close();
			}
			catch (TinyException te)
			{
				if (te.getCause() is TemplateParseException)
					throw (TemplateParseException)te.getCause();
				throw new TemplateParseException(te, TemplateParseException.TYPE_PARSE_ERROR, getStackPath(), numElements);
			}
			finally
			{
				xlsxFile = old;
			}
		}

		public override void close()
		{
			posStack.clear();
			nodeStack.clear();
			elementStructure.clear();
			prElementStructure.clear();
		}

		/// <summary>
		/// A part starts: its root element is looked up in the map for the part's content type.
		/// </summary>
		public override void startDocument(TinyReadDocument reader)
		{
			this.reader = reader;
			skipLevel = -1;
			ctrlOn = null;
			elemOn = null;
			onTheme = false;
			if (contentTypeMap.containsKey(getContentType()))
			{
				OfficeMLParserBase.StackVars root = new OfficeMLParserBase.StackVars("");
				root.map = (java.util.Map)contentTypeMap.get(getContentType());
				nodeStack.add(root);
			}
		}

		/// <returns> the path of the current element, for error messages. </returns>
		public override string getStackPath()
		{
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			for (java.util.Iterator it = nodeStack.iterator(); it.hasNext(); )
				sb.append(((OfficeMLParserBase.StackVars)it.next()).name).append('/');
			return sb.toString();
		}

		/// <summary>Sets the controls for the children of the element being started.</summary>
		internal virtual void setProcessControl(java.util.Map map)
		{
			((OfficeMLParserBase.StackVars)nodeStack.getLast()).map = map;
		}

		/// <summary>The maps of the part roots (by content type); built once.</summary>
		private void initContentTypeMap()
		{
			contentTypeMap = new java.util.HashMap();
			java.util.Map map = new java.util.HashMap();
			map.put("cp:coreProperties", new CorePropertiesControl(this));
			contentTypeMap.put("application/vnd.openxmlformats-package.core-properties+xml", map);
			map = new java.util.HashMap();
			map.put("x:styleSheet", new StylesControl(this, null));
			contentTypeMap.put("application/vnd.openxmlformats-officedocument.spreadsheetml.styles+xml", map);
			map = new java.util.HashMap();
			map.put("x:sst", new SharedStringTableControl(this, null));
			contentTypeMap.put("application/vnd.openxmlformats-officedocument.spreadsheetml.sharedStrings+xml", map);
			map = new java.util.HashMap();
			map.put("x:workbook", new WorkbookControl(this, null));
			contentTypeMap.put("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml", map);
			contentTypeMap.put("application/vnd.ms-excel.sheet.macroEnabled.main+xml", map);
			contentTypeMap.put("application/vnd.openxmlformats-officedocument.spreadsheetml.template.main+xml", map);
			contentTypeMap.put("application/vnd.ms-excel.template.macroEnabled.main+xml", map);
			map = new java.util.HashMap();
			map.put("x:worksheet", new WorksheetControl(this, null));
			contentTypeMap.put("application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml", map);
			map = new java.util.HashMap();
			map.put("x:table", new TableDefinitionControl(this, null));
			contentTypeMap.put("application/vnd.openxmlformats-officedocument.spreadsheetml.table+xml", map);
			map = new java.util.HashMap();
			map.put("xdr:wsDr", new wsDrControl(this));
			contentTypeMap.put("application/vnd.openxmlformats-officedocument.drawing+xml", map);
			map = new java.util.HashMap();
			map.put("x:comments", new CommentsControl(this));
			contentTypeMap.put("application/vnd.openxmlformats-officedocument.spreadsheetml.comments+xml", map);
			map = new java.util.HashMap();
			map.put("ThreadedComments", new ThreadedCommentsControl(this, null));
			contentTypeMap.put("application/vnd.ms-excel.threadedcomments+xml", map);
			map = new java.util.HashMap();
			map.put("rvStructures", new RichValueStructureControl(this, null));
			contentTypeMap.put("application/vnd.ms-excel.rdrichvaluestructure+xml", map);
			commentsByPart = new java.util.HashMap();
			commentAuthors = new java.util.ArrayList();
			sharedFormulas = new java.util.HashMap();
			colBreaks = new java.util.ArrayList();
		}

		// Positions

		internal virtual DocPos posOn()
		{
			return (DocPos)posStack.getLast();
		}

		/// <summary>Pushes a copy of the current position (a new one when there is none).</summary>
		private void pushPos()
		{
			posStack.add(posStack.isEmpty() ? new DocPos(this) : new DocPos(this, posOn()));
		}

		/// <summary>The workbook of the document (its styles and sheets).</summary>
		internal virtual ElementWorkbook getWorkbook()
		{
			return doc.getHeader().getWorkbook();
		}

		/// <returns> the last element of the body being filled, null if it is empty. </returns>
		private Element getLastElement()
		{
			ListBody body = posOn().bodyOn;
			return body == null || body.isEmpty() ? null : body.getLast();
		}

		/// <summary>
		/// The colour an indexed colour stands for: the workbook's palette when it defines one, else
		/// Excel's default palette. Null if the colour is not indexed.
		/// </summary>
		private static ColorProperty getIndexedColor(ElementWorkbook wb, ColorProperty color)
		{
			if (color == null || !color.isIndexed())
				return null;
			int index = color.getIndex();
			RgbColor rgb;
			if (index < wb.getNumPalettes())
				rgb = (RgbColor)wb.getPalette(index);
			else if (index < DEFAULT_PALETTE.Length)
			{
				int val = DEFAULT_PALETTE[index];
				rgb = new RgbColor((val >> 16) & 255, (val >> 8) & 255, val & 255);
			}
			else
				return null;
			return new ColorProperty(rgb, index);
		}

		/// <summary>
		/// A colour element (color, fgColor, bgColor): rgb (ARGB), theme (with tint), indexed or
		/// auto. Null if it names none.
		/// </summary>
		internal static ColorProperty readColor(OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			string rgb = attributes.getValue("rgb");
			string theme = attributes.getValue("theme");
			string indexed = attributes.getValue("indexed");
			java.lang.Integer[] tintShade = ColorProperty.convertXlsxThemeTintShade(attributes.getValue("tint"));
			if (theme != null && theme.Length > 0)
				return new ColorProperty(rgb, theme, tintShade[0], tintShade[1]);
			if (rgb != null && rgb.Length > 0)
			{
				if (tintShade[0] != null || tintShade[1] != null)
					return new ColorProperty(rgb, null, tintShade[0], tintShade[1]);
				return new ColorProperty(rgb);
			}
			if (indexed != null && indexed.Length > 0)
			{
				int index = java.lang.Integer.parseInt(indexed);
				int val = index < DEFAULT_PALETTE.Length ? DEFAULT_PALETTE[index] : 0;
				return new ColorProperty(new RgbColor((val >> 16) & 255, (val >> 8) & 255, val & 255), index);
			}
			if (isTrueAttribute(attributes.getValue("auto")))
				return ColorProperty.AUTO;
			return null;
		}

		/// <summary>An on/off value whose absence means on (b, i, strike: the element alone turns it on).</summary>
		internal virtual bool isTrue(string val)
		{
			return val == null || isTrueAttribute(val);
		}

		/// <summary>
		/// Applies a font of the workbook (by its index in the fonts) to a run's character properties.
		/// </summary>
		private void applyWorkbookFont(ElementChar charOn, int fontIndex)
		{
			ElementWorkbook wb = getWorkbook();
			if (fontIndex < 0 || fontIndex >= wb.getNumFonts())
				return;
			XlsFont font = wb.getFont(fontIndex);
			if (font.font != null && font.font.getName() != null)
				charOn.setFont(new FontProperty(font.font.getName()));
			if (font.size != null)
				charOn.setFontSize(font.size);
			if (font.bold != null)
				charOn.setBold(new ToggleProp(font.bold.booleanValue()));
			if (font.italic != null)
				charOn.setItalic(new ToggleProp(font.italic.booleanValue()));
			if (font.strike != null)
				charOn.setStrikeThrough(java.lang.Integer.valueOf(font.strike.booleanValue() ? 1 : 0));
			if (font.underline != null && font.underline.booleanValue())
				charOn.setUnderline(new UnderlineProperty(12));
			if (font.vertAlign != null && font.vertAlign.intValue() != XlsFont.VERT_OFF)
				charOn.setVertAlign(font.vertAlign);
			if (font.color != null)
				charOn.setForeColor(font.color);
		}

		/// <summary>The width in twips of a column of the sheet (its definition, else the default width).</summary>
		private int getColWidthTwips(int col)
		{
			Column column = sheetOn.getCol(col);
			if (column == null)
				return sheetOn.hasDefaultColWidth() ? Column.widthToTwips(sheetOn.getDefaultColWidth(), getWorkbook().getMaxDigitWidthTwips()) : Column.DEFAULT_WIDTH_TWIPS;
			return Column.widthToTwips(column.getWidth(), getWorkbook().getMaxDigitWidthTwips());
		}

		/// <summary>
		/// A header or footer of the sheet from its text as Excel writes it: the left, center and
		/// right sections (&amp;L, &amp;C, &amp;R) become text separated by center and right tabs, line
		/// ends become line breaks, &amp;&amp; is an ampersand. The font codes (&amp;"font", &amp;12, &amp;B...)
		/// are dropped; the field codes (&amp;P, &amp;N, &amp;D, &amp;T, &amp;F, &amp;A) stay in the text as written.
		/// </summary>
		private PageHeader convertHeaderText(string text)
		{
			PageHeader header = new PageHeader(sheetOn);
			if (text == null || text.Length == 0)
				return header;
			ElementPara para = new ElementPara();
			header.getBody().add(para);
			ListBody body = para.getElementBody();
			ElementChar ch = new ElementChar();
			applyWorkbookFont(ch, 0);
			body.add(ch);
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c == '\r')
					continue;
				if (c == '\n')
				{
					flushHeaderText(body, sb);
					body.add(new ElementEoln(1));
					continue;
				}
				if (c != '&' || i + 1 >= text.Length)
				{
					sb.append(c);
					continue;
				}
				char code = text[++i];
				switch (code)
				{
					case '&':
						sb.append('&');
						break;
					case 'L':
						break;
					case 'C':
					case 'R':
						flushHeaderText(body, sb);
						body.add(new ElementTab(new TabAttributes(0, code == 'C' ? 'c' : 'r', ' ')));
						break;
					case '"':
						// a font name and style: up to the closing quote
						while (i + 1 < text.Length && text[i + 1] != '"')
							i++;
						i++;
						break;
					case 'P':
					case 'N':
					case 'D':
					case 'T':
					case 'F':
					case 'A':
					case 'Z':
					case 'G':
						sb.append('&').append(code);
						break;
					case 'K':
						// a colour: six hex digits (or a theme colour and tint) follow
						i = System.Math.Min(i + 6, text.Length - 1);
						break;
					default:
						// a font size (digits) or a style switch (B, I, U, E, S, X, Y)
						while (char.IsDigit(code) && i + 1 < text.Length && char.IsDigit(text[i + 1]))
							i++;
						break;
				}
			}
			flushHeaderText(body, sb);
			return header;
		}

		private static void flushHeaderText(ListBody body, java.lang.StringBuilder sb)
		{
			if (sb.length() == 0)
				return;
			body.add(new ElementText(sb.toString()));
			sb.setLength(0);
		}

		/// <summary>
		/// The crop of a picture from a srcRect (l, t, r, b in thousandths of a percent of the picture),
		/// in twips of the picture shown.
		/// </summary>
		private EdgeProperty readSrcRect(ElementBlock block, OfficeMLParserBase.OfficeMLAttributes attrs)
		{
			int width = block == null ? 0 : block.getWidth();
			int height = block == null ? 0 : block.getHeight();
			return new EdgeProperty(rectSide(attrs, "l", width), rectSide(attrs, "t", height), rectSide(attrs, "r", width), rectSide(attrs, "b", height));
		}

		private static java.lang.Integer rectSide(OfficeMLParserBase.OfficeMLAttributes attrs, string name, int size)
		{
			string val = attrs.getValue(name);
			if (val == null || val.Length == 0)
				return java.lang.Integer.valueOf(0);
			return java.lang.Integer.valueOf((int)((long)java.lang.Integer.parseInt(val) * size / 100000));
		}

		/// <summary>
		/// Keeps an anchor the parser does not read into the model (shapes, connectors, groups) as a
		/// drawing of its raw XML at the anchor's cell.
		/// </summary>
		private void addRawDrawing(string xml)
		{
			ElementDrawing drawing = new ElementDrawing();
			drawing.setXmlDrawing(xml);
			drawingOn.drawing = drawing;
			drawings.add(drawingOn);
		}

		/// <summary>
		/// The cell body a drawing goes in: the body of its anchor cell (rows and cells are added
		/// up to it when the sheet has none there).
		/// </summary>
		private ListBody getDrawingCellBody(ExcelDrawing drawing)
		{
			ElementTable table = sheetTable;
			posOn().tableOn = table;
			buildRowsTo(drawing.cellFrom.getY() + 1);
			ElementRow row = table.getRow(drawing.cellFrom.getY());
			posOn().rowOn = row;
			while (row.getTrueNumCells() <= drawing.cellFrom.getX())
				addEmptyCell();
			ElementCell cell = row.getTrueCell(drawing.cellFrom.getX());
			return cell.getBody();
		}

		/// <summary>The picture's position in its anchor cell and its size in pixels.</summary>
		private void calculatePictureProps(ElementPict pict)
		{
			if (pict == null || pict.getExtent() == null || !pict.getExtent().isSet())
				return;
			if (pict.getPixelWidth() <= 0)
				pict.setPixelWidth((int)((long)pict.getWidth() * defaultDPI / 1440));
			if (pict.getPixelHeight() <= 0)
				pict.setPixelHeight((int)((long)pict.getHeight() * defaultDPI / 1440));
		}

		/// <summary>
		/// The worksheet is read: the rows are padded to the defined columns, the drawings read for
		/// it are sized and put in their anchor cells, the column breaks are set.
		/// </summary>
		private void completeWorksheetOn()
		{
			if (sheetOn == null)
				return;
			if (sheetTable == null)
			{
				sheetTable = new ElementTable();
				doc.getBody().add(sheetTable);
			}
			posOn().tableOn = sheetTable;
			java.util.Iterator it = drawings.iterator();
			while (it.hasNext())
			{
				ExcelDrawing drawing = (ExcelDrawing)it.next();
				if (drawing.drawing != null)
				{
					getDrawingCellBody(drawing).add(drawing.drawing);
					continue;
				}
				if (drawing.pict == null)
					continue;
				calculateDrawingSize(drawing);
				getDrawingCellBody(drawing).add(drawing.pict);
			}
			drawings = new java.util.ArrayList();
			// the page breaks after columns are the table's cell breaks
			it = colBreaks.iterator();
			while (it.hasNext())
				sheetTable.getProps().getCellBreaks().add(it.next());
			colBreaks = new java.util.ArrayList();
		}

		/// <summary>
		/// The document's default styles: the Normal style from the workbook's first font when the
		/// template has none.
		/// </summary>
		private void checkDefaultStyles()
		{
			DocHeader hdr = doc.getHeader();
			if (hdr.getNumStyles() > 0)
				return;
			ParaStyle style = ParaStyle.createStyle(doc, "Normal", 1);
			style.setName("Normal");
			style.setDefaultStyle(true);
			applyWorkbookFont(style.getRunProps(), 0);
			hdr.addStyle(style);
		}

		/// <summary>A table part names its table: the name, the sheet it is on and its range are kept.</summary>
		private void saveTableInfo(TinyReadAttributes attrs)
		{
			string name = attrs.getValue("displayName");
			if (name == null)
				name = attrs.getValue("name");
			if (name == null || sheetOn == null)
				return;
			XlsxTable table = new XlsxTable();
			table.setName(name);
			table.setSheetName(sheetOn.getName());
			table.setLocation(attrs.getValue("ref"));
			getWorkbook().addTable(table.getName(), table.getSheetName(), table.getLocation());
		}

		/// <summary>Copies the attributes of an element onto the XML element kept for it.</summary>
		private static void addAttributes(TinyReadAttributes attrs, XmlElement xmlElement)
		{
			for (int i = 0; i < attrs.getLength(); i++)
				xmlElement.addAttribute(new XmlAttribute(attrs.getQName(i), attrs.getValue(i)));
		}

		// The package-access accessors the controls call (the synthetic accessors of the converted code).

		internal static DocHeader getDocHeader(XlsxParser p) { return p.doc.getHeader(); }
		internal static int countWorkbookViewRead(XlsxParser p) { return p.workbookViewsRead++; }
		internal static int decrementFirstSheet(XlsxParser p) { return p.firstSheet--; }
		internal static int decrementActiveTab(XlsxParser p) { return p.activeTab--; }

		/// <summary>
		/// The position in the document where parsed elements go.
		/// </summary>
		internal class DocPos : java.lang.Object
		{
			internal ListBody bodyOn;
			internal ElementPara paraOn;
			/// <summary>The run properties of the paragraph that each run starts from.</summary>
			internal ElementChar charPara;
			internal ElementChar charOn;
			/// <summary>The run last added to the body (an equal run that follows is merged into it).</summary>
			internal ElementChar charLast;
			/// <summary>True once the string has runs of its own (r/rPr).</summary>
			internal bool haveRunChar;
			internal ElementTable tableOn;
			internal ElementRow rowOn;
			internal ElementCell cellOn;
			internal int mode;

			internal DocPos(XlsxParser parser)
			{
			}

			internal DocPos(XlsxParser parser, DocPos src)
			{
				bodyOn = src.bodyOn;
				paraOn = src.paraOn;
				charPara = src.charPara;
				charOn = src.charOn;
				charLast = src.charLast;
				haveRunChar = src.haveRunChar;
				tableOn = src.tableOn;
				rowOn = src.rowOn;
				cellOn = src.cellOn;
				mode = src.mode;
			}
		}

		/// <summary>
		/// A drawing of a drawing part: its anchor (from cell, to cell and offset, in twips) and the
		/// picture, OLE object or chart it shows, or the raw XML of a shape the parser keeps as is.
		/// </summary>
		internal class ExcelDrawing : java.lang.Object
		{
			internal ElementPict pict;
			internal ElementDrawing drawing;
			internal PointInt cellFrom;
			internal PointInt offsetFrom;
			internal PointInt cellTo;
			internal PointInt offsetTo;
			/// <summary>The drawing part the drawing was read from.</summary>
			internal string drawingXml_FileName;

			internal ExcelDrawing(XlsxParser parser)
			{
				pict = new ElementPict();
				cellFrom = new PointInt();
				offsetFrom = new PointInt();
				cellTo = new PointInt();
				offsetTo = new PointInt();
			}
		}

		/// <summary>
		/// A legacy (VML) drawing of a worksheet: the VML part (comment boxes, form controls, OLE
		/// object shapes) and its relationships, written back as they were read.
		/// </summary>
		public class ExcelLegacyDrawing : java.lang.Object
		{
			private string rId;
			private string vmlDrawingFileName;
			private TinyDocument vmlDrawingFileContents;
			private RelationshipsPart relationships;

			internal ExcelLegacyDrawing(string rId, string vmlDrawingFileName, TinyDocument contents, RelationshipsPart relationships)
			{
				this.rId = rId;
				this.vmlDrawingFileName = vmlDrawingFileName;
				this.vmlDrawingFileContents = contents;
				this.relationships = relationships;
			}

			public virtual string getrId()
			{
				return rId;
			}

			public virtual void setrId(string rId)
			{
				this.rId = rId;
			}

			/// <summary>The path of the VML part in the package ("xl/drawings/vmlDrawing1.vml").</summary>
			public virtual string getVmlDrawingFileName()
			{
				return vmlDrawingFileName;
			}

			public virtual TinyDocument getVmlDrawingFileContents()
			{
				return vmlDrawingFileContents;
			}

			public virtual bool hasRelationships()
			{
				return relationships != null && relationships.iterator().hasNext();
			}

			public virtual java.util.Iterator relationshipsIterator()
			{
				return relationships == null ? new java.util.ArrayList().iterator() : relationships.iterator();
			}

			/// <summary>
			/// The shapes of embedded objects name the objects by relationship id (o:relid): the ids
			/// the output renumbered (old id to new id) are set in the shapes.
			/// </summary>
			public virtual void addShapesForEmbeddedObjects(java.util.Map mapObjectIds)
			{
				if (mapObjectIds == null || mapObjectIds.isEmpty() || vmlDrawingFileContents == null)
					return;
				TinyList nodes = vmlDrawingFileContents.selectNodes("o", "urn:schemas-microsoft-com:office:office", "//*[@o:relid]");
				if (nodes != null)
				{
					for (java.util.Iterator it = nodes.iterator(); it.hasNext(); )
					{
						TinyElement el = (TinyElement)it.next();
						string newId = (string)mapObjectIds.get(el.getAttribute("o:relid"));
						if (newId != null)
							el.addAttribute("o:relid", newId);
					}
				}
			}
		}
	}
}
