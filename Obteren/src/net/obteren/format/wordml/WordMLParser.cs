using net.obteren.format.wordml;

namespace net.obteren.format.wordml
{
	/// <summary>
	/// Parse a WordProcessingML document / file in a .docx format. This is
	/// only valid for Word 2007 and higher. Note that this will NOT work on
	/// a .doc file - you MUST use an actual .docx file (or the OpenOffice
	/// document version or the XHTML version). In Word, do a "Save as" with
	/// the "Save as type" set to Word File (.docx).<p/>
	/// </summary>
	public partial class WordMLParser:net.obteren.format.OfficeMLParserBase
	{
		/// <summary>
		/// Used as the fallback size when no size is given. Word sizes are in half-points, so 18 is
		/// 9pt if this value follows that unit.
		/// </summary>
		private int defFontSize = 18;

		/// <summary> This is our document/view hierarchy. It is built during the parsing process.</summary>
		protected
		internal net.obteren.document.Document doc;

		/// <summary> This is our command interpreter for the XML report commands.</summary>
		private net.obteren.xmlreport.ProcessReport proc;

		/// <summary> not 0 is the "version" (1-10) of the document. 0 means we haven't
		/// started reading the document yet (not initialized).
		/// </summary>
		private int version = 0;

		private java.util.ArrayList elementStructure;

		/// <summary>
		/// The element-handler maps are static, so every parser instance shares them; set them up
		/// once rather than per parse.
		/// </summary>
		private static java.util.Map contentTypeMap;
		private static java.util.Map word12DocumentMap;
		private static java.util.Map appPropertiesMap;
		private static java.util.Map corePropertiesMap;
		private static java.util.Map fontsMap;
		/// <summary>
		/// fonts element, which tells us what the doc is using to 
		/// include information about the font within the document
		/// </summary>
		private static java.util.Map fontMap;
		private static java.util.Map numberingMap;

		private static java.util.Map numMap;
		private static java.util.Map listPicBulletMap;
		private static java.util.Map listDefMap;
		private static java.util.Map lvlMap;
		private static java.util.Map listMap;
		private static java.util.Map lvlOverrideMap;
		private static java.util.Map stylesMap;
		private static java.util.Map latentStylesMap;
		private static java.util.Map docDefaultsMap;
		private static java.util.Map styleMap;
		private static java.util.Map pPrMap;
		private static java.util.Map numPrMap;
		private static java.util.Map listPrMap;
		private static java.util.Map pBdrMap;
		private static java.util.Map tabsMap;
		private static java.util.Map rPrMap;
		private static java.util.Map docPrMap;
		private static java.util.Map footnotesMap;
		private static java.util.Map footnoteMap;
		private static java.util.Map footnotePrMap;
		private static java.util.Map docVarsMap;
		private static java.util.Map compatMap;
		private static java.util.Map bodyMap;
		private static java.util.Map sdtMap;
		private static java.util.Map sdtPrMap;
		private static java.util.Map sdtContentMap;
		private static java.util.Map pMap;
		private static java.util.Map rMap;
		private static java.util.Map fldCharMap;
		private static java.util.Map sectPrMap;
		private static java.util.Map colsMap;
		private static java.util.Map hdrMap;
		private static java.util.Map fldSimpleMap;
		private static java.util.Map drawingMap;
		private static java.util.Map inlineMap;
		private static java.util.Map anchorMap;
		private static java.util.Map wpDocPrMap;
		private static java.util.Map aExtLstMap;
		private static java.util.Map aExtMap;
		private static java.util.Map positionHMap;
		private static java.util.Map positionVMap;
		private static java.util.Map graphicMap;
		private static java.util.Map graphicDataMap;
		private static java.util.Map picMap;
		private static java.util.Map nvPicPrMap;
		private static java.util.Map blipFillMap;
		private static java.util.Map stretchMap;
		private static java.util.Map objectMap;
		private static java.util.Map pictMap;
		private static java.util.Map shapeMap;
		private static java.util.Map textboxMap;
		private static java.util.Map tblMap;
		private static java.util.Map tblPrMap;
		private static java.util.Map tblStylePrMap;
		private static java.util.Map tblCellMarMap;
		private static java.util.Map tblGridMap;
		private static java.util.Map trMap;
		private static java.util.Map trPrMap;
		private static java.util.Map tcMap;
		private static java.util.Map tcPrMap;
		private static java.util.Map tcMarMap;
		/// <remarks>
		/// tr and td can set defaults inside style tags
		/// Examples:
		/// w:pPr
		/// w:rPr
		/// w:tblPr
		/// </remarks>
		private static java.util.Map tcprTbStyleMap;
		/// <remarks>
		/// mc:AlternateContent - Markup Compatibility Alternate Content(Numbering)
		/// http://officeopenxml.com/SNalternate-content.php
		/// </remarks>
		private static java.util.Map alternateContentMap;
		private static java.util.Map wspMap;
		private static java.util.Map cNvPrMap;
		private static java.util.Map spPrMap;
		private static java.util.Map xfrmMap;
		private static java.util.Map custGeomMap;
		private static java.util.Map pathLstMap;
		private static java.util.Map pathMap;
		private static java.util.Map ptMap;
		private static java.util.Map schemeClrMap;
		private static java.util.Map bodyPrMap;
		private static java.util.Map solidFillMap;
		private static java.util.Map wgpMap;
		/// <summary>
		/// Table style collection and the single style being filled while the styles part is read.
		/// </summary>
		private net.obteren.document.TableStyles tableStylesOn;
		private net.obteren.document.TableStyle tableStyleOn;
		/// <summary>
		/// if true the we are on a section break (the page break just ended was caused by a section break).
		/// </summary>
		private bool sectBreak = false;
		/// <summary>
		/// Holds a page break until it is known whether a section break caused it.
		/// </summary>
		private bool pageBreakPendSectBreak = false;
		/// <summary>
		/// All of the Marks we are currently in.
		/// </summary>
		public java.util.ArrayList marksOn = new java.util.ArrayList();
		/// <summary>
		/// Style pointer.
		/// </summary>
		private net.obteren.document.ParaStyle styleOn = null;
		/// <summary>
		/// font pointer.
		/// </summary>
		private net.obteren.document.FontAttributes fontOn = null;

		/// <summary>
		/// The list being read in the numbering part: its index, its definition and its current
		/// sub-level.
		/// </summary>
		private net.obteren.document.ParaListIndex listIndexOn = null;
		private net.obteren.document.ParaList listOn = null;
		private net.obteren.document.ParaSubList subListOn = null;
		/// <summary>
		/// Index of the level override currently being read inside a list definition.
		/// </summary>
		private int listOverideOn;

		/// <summary>
		/// If true we are in the document defaults.
		/// </summary>
		private bool inDocDefaults = false;
		/// <summary>
		/// Footnote properties being filled while inside footnotePr.
		/// </summary>
		private net.obteren.document.element.word.FootnoteProperty footnotePropOn = null;
		/// <summary>
		/// if &gt; 0 then we are in tables.
		/// </summary>
		private int tableLevel = 0;
		/// <summary>
		/// _blocks is a stack of our current block level elemnts. We create them as we see them and all
		/// items in the block are added to it.
		/// </summary>
		private java.util.List blocks = new java.util.ArrayList();
		/// <summary>
		/// our tab stack
		/// </summary>
		private java.util.List tabsOn = new java.util.ArrayList();
		/// <summary>
		/// Section columns are collected here while a section's cols element is open, and stay null
		/// otherwise.
		/// </summary>
		private java.util.List columns = null;
		/// <summary>
		/// Cache of picture names so can put the same picture in multiple times without creating a copy.
		/// </summary>
		private java.util.Map pictCacheNames = new java.util.HashMap();
		/// <summary>
		/// Name and bytes of the picture being read. They are combined with pictCacheNames so a
		/// repeated image is stored only once.
		/// </summary>
		private System.String pictName;
		private java.io.ByteArrayOutputStream pictData;

		/// <summary>
		/// Cache of embedded file names (for OLE objects) so can tell if they are the same and delete the dups.
		/// </summary>
		private java.util.Map embedCacheNames = new java.util.HashMap();

		/// <summary>
		/// Tag and property lists of the structured document tag that is currently open.
		/// </summary>
		private net.obteren.tags.BaseTag sdtTagOn = null;
		private java.util.List sdtPr = null;
		private java.util.List sdtEndPr = null;

		/// <summary>
		/// True if processing list information; false if processing block.
		/// </summary>
		private bool processingLists = false;
		/// <summary>
		/// Running count of elements, used to size or report progress.
		/// </summary>
		private int numElements;

		/// <summary>
		/// Nesting depth of elements being skipped; 0 means content is processed.
		/// </summary>
		private int skipLevel = 0;
		private WordMLParser.WordMLControl ctrlOn;
		private System.String nameOn;

		/// <summary> a combination of PARSE_XXX flags (0 by itself is fine).</summary>
		protected internal int parseFlags = 0;

		/// <summary> list of data blocks (from at,each statements) that need to be saved to the document.xml.rels file. Each
		/// block has two entries. The first is the id (rId##), the second is the url of the data. This is required because
		/// we modify the at,each and add atts to the for, which makes for a BIG list of ids in the document.xml.
		/// </summary>
		protected internal java.util.ArrayList dataBlocks = new java.util.ArrayList();
		/// <summary>
		/// Stays null until tag data blocks are first collected.
		/// </summary>
		private java.util.ArrayList tagBlocks = null;

		/// <summary>
		/// Stays null until content-control tags are mapped.
		/// </summary>
		private java.util.Map tagContentControl = null;

		// of FieldStatus
		private java.util.LinkedList fieldStatusStack = new java.util.LinkedList();
		// of SdtStatus
		private java.util.LinkedList sdtStatusStack = new java.util.LinkedList();
		// of ParaStatus
		private java.util.LinkedList paraStatusStack = new java.util.LinkedList();

		/// <summary>
		/// Border sides collected from the current pBdr or tcBorders, plus their display and offset
		/// settings, until the owning element closes.
		/// </summary>
		private net.obteren.document.Border brdrLeft;
		private net.obteren.document.Border brdrTop;
		private net.obteren.document.Border brdrRight;
		private net.obteren.document.Border brdrBottom;
		private net.obteren.document.Border brdrHorizontal;
		private net.obteren.document.Border brdrVertical;
		private net.obteren.document.Border brdrBetween;
		private System.String brdrDisplay;
		private System.String brdrOffsetFrom;

		/// <summary> we put the docx file here (both the handle and the normal file)</summary>
		protected internal net.obteren.format.OfficeZipParser docxFile;

		private net.obteren.env.xml.TinyReadDocument reader;
		/// <summary>
		/// Resolution assumed for images that state none.
		/// </summary>
		private int defaultDPI = 150;
		/// <summary>
		/// Maps Word list ids and list-override numbers to the parsed lists, so paragraph numbering
		/// can be resolved after the numbering part has been read.
		/// </summary>
		private java.util.Map listIdMap = new java.util.HashMap();
		private java.util.Map listIlfoMap = new java.util.HashMap();
		private java.util.Map listStyle = new java.util.HashMap();

		/// <summary> Fillable objects, allowing shapes to determine if they are being filled or not.</summary>
		private readonly java.util.Stack fillables = new java.util.Stack();

		/// <summary> Colorable objects, allowing shapes to determine if they are being colored or not.</summary>
		private readonly java.util.Stack colorables = new java.util.Stack();
		/// <summary>Which hyperlink options are to be prepared for tables of contents list.</summary>
		private java.util.List tocHyperLinksInUse;
		/// <summary>Flag notifying to preparse fonts embedded in the document.</summary>
		private bool parseEmbeddedFonts;
		/// <summary>Instances of bookmarks indicating parent isn't there, just bookmark.</summary>
		private readonly java.util.Set tocRelatedBookmarkIndicators;

		private static readonly net.obteren.env.Logger log;

		/// <summary>
		/// Properties named here are skipped while styles are read. Some names appear twice, which
		/// has no effect on a membership check.
		/// </summary>
		private static System.String[] ignoredStyles = new System.String[] { "w:rStyle", "w:customStyle", "w:tcW", "w:tabs", "w:ind" , "w:spacing"
			, "w:keepLines", "w:keepNext", "w:contextualSpacing", "w:pageBreakBefore", "w:framePr", "w:widowControl", "w:kinsoku", "w:textAlignment", "w:lineRule", "w:autoSpaceDE", "w:autoSpaceDN", "w:topLinePunct", "w:snapToGrid", "w:adjustRightInd", "w:outlineLvl"
			, "w:suppressAutoHyphens", "w:wordWrap", "w:suppressOverlap", "w:suppressLineNumbers", "w:suppressAutoHyphens", "w:snapToGrid", "w:u", "w:smallCaps", "w:vanish", "w:specVanish", "w:caps" };

		/// <summary>
		/// we have these both in STYLE and in DOCPROP - but only matter in STYLE (only style directly and in DOCPROP include the style)
		/// seems to sometimes deal with the alignment of the item using the style and sometimes based on the info in the doc, so these are
		/// ignored when DOCPROP calls
		/// </summary>
		private static System.String[] ignoredStyles2 = new System.String[] { "w:jc" };

		/// <summary>
		/// The synthetic parameter of the package-access constructors of the nested classes (always
		/// null); it keeps them apart from the private constructors they call.
		/// </summary>
		internal class SyntheticAccess : java.lang.Object
		{
			internal SyntheticAccess()
			{
			}
		}

		/// <summary>
		/// The synthetic parameter of the package-access constructors of the later nested classes (always
		/// null).
		/// </summary>
		internal sealed class AccessMarker : SyntheticAccess
		{
			private AccessMarker()
			{
			}
		}

		/// <summary> When true, we are to ignore the next onText as it is part of a hyperlink.</summary>
		internal bool onLinkTag = false;

		/// <summary> Fonts using other methods to provide them (odt, docx, etc.)</summary>
		private java.util.Map embedFontMap;

		/// <summary>
		/// The accessors expose the shared stacks so nested shapes can see whether an outer element
		/// is filling or coloring them.
		/// </summary>
		private java.util.Stack fillableStack()
		{
			return fillables;
		}

		private java.util.Stack colorableStack()
		{
			return colorables;
		}

		private net.obteren.document.element.ElementBlock getElementBlock()
		{
			net.obteren.document.element.ElementBlock elementBlock = null;
			// The top block's current block wins; only when there is no top block, or it has no
			// current block, does the current shape become the target.
			if (getTopBlock() != null)
				elementBlock = getTopBlock().blockOn;
			if (elementBlock == null)
				elementBlock = getTopShape();
			return elementBlock;
		}

		/// <summary> Convert a text direction string into the better TextDirection object.</summary>
		/// <returns> the TextDirection for the string.
		/// </returns>
		private static net.obteren.document.TextDirection assignTextDirection(System.String orientValue)
		{
			// The caller must pass a non-null value; Equals is called on it directly.
			if (orientValue.Equals("btLr"))
				return new net.obteren.document.TextDirection(net.obteren.document.TextDirection.TEXT_DIR_BOTTOM_TOP_LEFT_RIGHT);
			else if (orientValue.Equals("lrTb"))
				return new net.obteren.document.TextDirection(net.obteren.document.TextDirection.TEXT_DIR_LEFT_RIGHT_TOP_BOTTOM);
			else if (orientValue.Equals("lrTbV"))
				return new net.obteren.document.TextDirection(net.obteren.document.TextDirection.TEXT_DIR_LEFT_RIGHT_TOP_BOTTOM_VERTICAL);
			else if (orientValue.Equals("tbLrV"))
				return new net.obteren.document.TextDirection(net.obteren.document.TextDirection.TEXT_DIR_TOP_BOTTOM_LEFT_RIGHT_VERTICAL);
			else if (orientValue.Equals("tbRl"))
				return new net.obteren.document.TextDirection(net.obteren.document.TextDirection.TEXT_DIR_TOP_BOTTOM_RIGHT_LEFT);
			else if (orientValue.Equals("tbRlV"))
				return new net.obteren.document.TextDirection(net.obteren.document.TextDirection.TEXT_DIR_TOP_BOTTOM_RIGHT_LEFT_VERTICAL);
			// Any orientation string not listed above trips the assertion. If assertions do not
			// throw, the fallback is top-to-bottom, the same as "tbRl".
			net.obteren.util.AssertException._assert(false);
			return new net.obteren.document.TextDirection(net.obteren.document.TextDirection.TEXT_DIR_TOP_BOTTOM_RIGHT_LEFT);
		}

		/// <summary>
		/// vertJustify follows the display attribute (docx),
		/// so no matter what, this function takes display from the block and converts it to a char for vertJustify
		/// </summary>
		/// <param name="display">
		/// the display value
		/// </param>
		/// <returns> char
		///
		/// </returns>
		private static char vertJustifyToChar(System.String display)
		{
			// Any value other than center, bottom or both, including an empty string, maps to 't'
			// (top). A null value throws, because Equals is called on it.
			if (display.Equals("center"))
				return 'c';
			else if (display.Equals("bottom"))
				return 'b';
			else if (display.Equals("both"))
				return 'j';
			else
				return 't';
		}

		/// <param name="num"> the 0 based element we are counting from
		/// </param>
		private WordMLParser.ParaStatus paraStatusOn(int num)
		{
			// Index 0 is the top of the stack, the most recently pushed ParaStatus; 1 is the one
			// below it. With 3 entries, num 0 reads index 2 and num 2 reads index 0. A num at or
			// beyond the stack size throws.
			return (WordMLParser.ParaStatus) paraStatusStack.get(paraStatusStack.size() - num - 1);
		}

		/// <summary>
		/// builds a ElementPermEnd from the entry in the permEnd map from the att list
		/// </summary>
		/// <param name="atts">
		/// List of attributes given in the permEnd, to specify 
		/// the permissions granted from a permStart / RevisionEnd pair 
		/// </param>
		/// <returns> the permEnd element
		/// </returns>
		private static net.obteren.document.element.word.ElementPermEnd buildPermEnd(net.obteren.format.OfficeMLParserBase.OfficeMLAttributes atts, int recalc)
		{
			// Only w:id is read for the end marker; the other permission attributes apply only to
			// the start element.
			net.obteren.document.element.word.ElementPermEnd permEnd = new net.obteren.document.element.word.ElementPermEnd(recalc);
			System.String ID = atts.getValue("w:id");
			// An empty id is treated the same as a missing one, so the element keeps the id the
			// constructor gave it.
			if (ID != null && (ID.Length > 0))
			{
				permEnd.getId().setValue(ID);
			}
			return permEnd;
		}

		/// <summary>
		/// builds a ElementPermStart from the entry in the permStart map from the att list
		/// </summary>
		/// <param name="atts">
		/// List of attributes given in the permStart, to specify 
		/// the permissions granted from a permStart / RevisionEnd pair 
		/// </param>
		/// <returns> the permStart element
		/// </returns>
		private static net.obteren.document.element.word.ElementPermStart buildPermStart(net.obteren.format.OfficeMLParserBase.OfficeMLAttributes atts, int recalc)
		{
			// Each attribute is read separately, so a permStart may carry any subset of column
			// range, editor, group and id.
			net.obteren.document.element.word.ElementPermStart permStart = new net.obteren.document.element.word.ElementPermStart(recalc);
			System.String tempString = atts.getValue("w:colFirst");
			if (tempString != null && (tempString.Length > 0))
			{
				// colFirst and colLast must be decimal integers; a non-numeric value throws from
				// parseInt instead of being skipped. Missing or empty attributes leave the
				// defaults set by the constructor.
				permStart.getColFirst().setValue(java.lang.Integer.parseInt(tempString));
			}
			tempString = atts.getValue("w:colLast");
			if (tempString != null && (tempString.Length > 0))
			{
				permStart.getColLast().setValue(java.lang.Integer.parseInt(tempString));
			}
			tempString = atts.getValue("w:ed");
			if (tempString != null && (tempString.Length > 0))
			{
				permStart.getEd().setValue(tempString);
			}
			tempString = atts.getValue("w:edGrp");
			if (tempString != null && (tempString.Length > 0))
			{
				permStart.getEdGrp().setValue(tempString);
			}
			tempString = atts.getValue("w:id");
			// As with the other attributes, an empty string is not stored, so an empty w:id cannot
			// overwrite the default.
			if (tempString != null && (tempString.Length > 0))
			{
				permStart.getId().setValue(tempString);
			}
			return permStart;
		}
	
		/// <summary>The chart parser the chart controls hand c:chart references to.</summary>
		internal net.obteren.chart.chartml.parse.ChartParser chartParser;

		/// <summary>
		/// Creates a parser of a WordprocessingML package.
		/// </summary>
		/// <param name="docxFile"> the package (null when a stream is parsed later). </param>
		/// <param name="version"> the template format (8 for docx). </param>
		/// <param name="parseFlags"> a combination of the PARSE_FLAG values. </param>
		/// <param name="properties"> the report properties. </param>
		public WordMLParser(net.obteren.format.OfficeZipParser docxFile, int version, int parseFlags, net.obteren.xmlreport.ReportProperties properties) : base(properties)
		{
			this.docxFile = docxFile;
			this.version = version;
			this.parseFlags = parseFlags;
			doc = new net.obteren.document.Document();
			doc.getHeader().setTemplateFormat(docxFile == null ? version : docxFile.getFileType());
			elementStructure = new java.util.ArrayList();
			tocRelatedBookmarkIndicators = new java.util.HashSet();
			// Word's hidden bookmarks (tables of contents, cross references, hyperlinks).
			tocRelatedBookmarkIndicators.add("_Toc");
			tocRelatedBookmarkIndicators.add("_Ref");
			tocRelatedBookmarkIndicators.add("_Hlk");
			listOverideOn = -1;
			tocHyperLinksInUse = new java.util.ArrayList();
			embedFontMap = new java.util.HashMap();
			skipLevel = -1;
			defaultDPI = properties.getInt("default.image.dpi");
			parseEmbeddedFonts = properties.getBoolean("use.embedded-fonts");
			// The first paragraph state writes into the document body.
			ParaStatus status = new ParaStatus(null);
			ParaStatus.setBodyOn(status, doc.getBody());
			paraStatusStack.add(status);
			// The bottom field state is no field; each field pushes its own above it.
			fieldStatusStack.add(new FieldStatus());
			// Likewise the bottom content-control state is no content control.
			sdtStatusStack.add(new SdtStatus(null));
			chartParser = new net.obteren.chart.chartml.parse.ChartParser(this);
		}

		/// <summary>
		/// The root element of each part (by its content type) and the control that reads it.
		/// </summary>
		private static void initContentTypeMap()
		{
			contentTypeMap = new java.util.HashMap();
			WordMLControl main = new MainDocumentControl();
			putRoot("application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml", "w:document", main);
			putRoot("application/vnd.openxmlformats-officedocument.wordprocessingml.template.main+xml", "w:document", main);
			putRoot("application/vnd.ms-word.document.macroEnabled.main+xml", "w:document", main);
			putRoot("application/vnd.ms-word.template.macroEnabledTemplate.main+xml", "w:document", main);
			putRoot("application/vnd.openxmlformats-officedocument.wordprocessingml.styles+xml", "w:styles", new stylesControl(null));
			putRoot("application/vnd.openxmlformats-officedocument.wordprocessingml.numbering+xml", "w:numbering", new NumberingDefinitionsControl(null));
			putRoot("application/vnd.openxmlformats-officedocument.wordprocessingml.settings+xml", "w:settings", new DocumentSettingsControl());
			putRoot("application/vnd.openxmlformats-officedocument.wordprocessingml.fontTable+xml", "w:fonts", new FontTableControl());
			putRoot("application/vnd.openxmlformats-officedocument.wordprocessingml.footnotes+xml", "w:footnotes", new FootnotesControl(null));
			putRoot("application/vnd.openxmlformats-officedocument.wordprocessingml.header+xml", "w:hdr", new HeaderControl(null));
			putRoot("application/vnd.openxmlformats-officedocument.wordprocessingml.footer+xml", "w:ftr", new FooterControl());
			putRoot("application/vnd.openxmlformats-package.core-properties+xml", "cp:coreProperties", new CoreFilePropertiesControl());
			putRoot("application/vnd.openxmlformats-officedocument.extended-properties+xml", "prop:Properties", new ExtendedFilePropertiesControl(null));
		}

		private static void putRoot(string contentType, string rootName, WordMLControl control)
		{
			java.util.Map map = new java.util.HashMap();
			map.put(rootName, control);
			contentTypeMap.put(contentType, map);
		}

		// IOfficeML / TemplateParser

		public override net.obteren.xmlreport.ProcessReport getProc()
		{
			return proc;
		}

		public override void setProc(net.obteren.xmlreport.ProcessReport proc)
		{
			this.proc = proc;
		}

		public override net.obteren.format.OfficeZipParser getZipParser()
		{
			return docxFile;
		}

		public override net.obteren.document.Document getDocument()
		{
			return doc;
		}

		public override net.obteren.document.Theme getTheme()
		{
			return doc.getHeader().getTheme();
		}

		public override int getNumElements()
		{
			return numElements;
		}

		/// <summary>
		/// Adds an image of the package to the document's pictures, once per name.
		/// </summary>
		/// <param name="imagePath"> path of the image in the package ("word/media/image2.png"). </param>
		/// <param name="type"> the bitmap type. </param>
		/// <param name="bytes"> the image; null to read it from the package. </param>
		/// <param name="deleteOriginal"> true if the image is a link rather than embedded. </param>
		/// <returns> the index of the picture in the document header. </returns>
		public override int addPicture(string imagePath, int type, byte[] bytes, bool deleteOriginal)
		{
			java.lang.Integer cached = (java.lang.Integer)pictCacheNames.get(imagePath);
			if (cached != null)
				return cached.intValue();
			if (bytes == null)
				bytes = docxFile.getFile(imagePath);
			int index = doc.getHeader().addPicture(imagePath, type, bytes, deleteOriginal);
			pictCacheNames.put(imagePath, java.lang.Integer.valueOf(index));
			return index;
		}

		/// <summary>
		/// Reads a whole package from the stream into this parser's document.
		/// </summary>
		public override void parse(java.io.InputStream @in)
		{
			net.obteren.format.OfficeZipParser old = docxFile;
			try
			{
				net.obteren.format.OfficeZipParser zip = new net.obteren.format.OfficeZipParser(version, @in, getProperties());
				docxFile = zip;
				zip.parse(this);
				zip.close();
				doc.normalize();
			}
			catch (net.obteren.env.xml.TinyException te)
			{
				if (te.getCause() is TemplateParseException)
					throw (TemplateParseException)te.getCause();
				throw new TemplateParseException(te, TemplateParseException.TYPE_PARSE_ERROR, getStackPath(), numElements);
			}
			finally
			{
				docxFile = old;
			}
		}

		public override void close()
		{
			nodeStack.clear();
		}

		/// <summary>
		/// A font embedded in the package (word/fonts/...): kept by its relationship id until the font
		/// table names it.
		/// </summary>
		public virtual void addEmbedFont(string rId, byte[] content, string target)
		{
			embedFontMap.put(rId, new net.obteren.document.EmbeddedFont(content, target, rId));
		}

		/// <returns> the embedded font of the relationship id, or null. </returns>
		internal virtual net.obteren.document.EmbeddedFont getEmbedFont(string rId)
		{
			return (net.obteren.document.EmbeddedFont)embedFontMap.get(rId);
		}

		// The SAX handler

		/// <summary>
		/// A part starts: its root element is looked up in the map for the part's content type.
		/// </summary>
		public override void startDocument(net.obteren.env.xml.TinyReadDocument reader)
		{
			this.reader = reader;
			skipLevel = -1;
			ctrlOn = null;
			nodeStack.add(new OfficeMLParserBase.StackVars(""));
			java.util.Map map = (java.util.Map)contentTypeMap.get(getContentType());
			if (map != null)
				setProcessControl(map);
		}

		public override void endDocument()
		{
			nodeStack.removeLast();
			ctrlOn = null;
		}

		public override void startPrefixMapping(string prefix, string uri)
		{
		}

		public override void endPrefixMapping(string prefix)
		{
		}

		/// <summary>
		/// An element starts: it goes on the node stack, then the control found in the map of the
		/// nearest element above it that set one handles it (and may set the map of its children). An
		/// unknown VML or Office element is skipped with everything it holds.
		/// </summary>
		public override void startElement(string namespaceURI, string lName, string qName, net.obteren.env.xml.TinyReadAttributes attrs)
		{
			try
			{
				string eName = getElementName(namespaceURI, lName);
				numElements++;
				nodeStack.add(new OfficeMLParserBase.StackVars(eName));
				ctrlOn = null;
				if (skipLevel != -1 && nodeStack.size() >= skipLevel)
					return;
				OfficeMLParserBase.OfficeMLAttributes attributes = new OfficeMLParserBase.OfficeMLAttributes(attrs);
				if (shouldCheckUnsupportedFeature(qName))
					checkUnsupportedFeature(qName, attrs.toMap(), createParentNodeList());
				for (java.util.ListIterator it = nodeStack.listIterator(nodeStack.size() - 1); it.hasPrevious(); )
				{
					OfficeMLParserBase.StackVars st = (OfficeMLParserBase.StackVars)it.previous();
					if (st.map == null)
						continue;
					ctrlOn = (WordMLControl)st.map.get(eName);
					if (ctrlOn == null)
					{
						int ind = eName.IndexOf(':');
						if (ind > 0)
						{
							string ns = eName.Substring(0, ind);
							if (ns.Equals("v") || ns.Equals("o"))
								skipLevel = nodeStack.size();
						}
						return;
					}
					nameOn = eName;
					ctrlOn.startElement(this, eName, attributes);
					return;
				}
			}
			catch (TemplateParseException ex)
			{
				throw new net.obteren.env.xml.TinyException(ex);
			}
		}

		/// <summary>
		/// An element ends: its control (found as in startElement) handles the end, then it leaves the
		/// node stack.
		/// </summary>
		public override void endElement(string namespaceURI, string lName, string qName)
		{
			try
			{
				string eName = getElementName(namespaceURI, lName);
				if (skipLevel == -1)
				{
					for (java.util.ListIterator it = nodeStack.listIterator(nodeStack.size() - 1); it.hasPrevious(); )
					{
						OfficeMLParserBase.StackVars st = (OfficeMLParserBase.StackVars)it.previous();
						if (st.map == null)
							continue;
						WordMLControl control = (WordMLControl)st.map.get(eName);
						if (control != null)
							control.endElement(this, eName);
						break;
					}
				}
				nodeStack.removeLast();
				ctrlOn = null;
				if (nodeStack.size() < skipLevel)
					skipLevel = -1;
			}
			catch (TemplateParseException ex)
			{
				throw new net.obteren.env.xml.TinyException(ex);
			}
		}

		/// <summary>
		/// Text goes to the control of the element that started last.
		/// </summary>
		public override void characters(char[] buf, int offset, int len)
		{
			try
			{
				if (ctrlOn != null)
					ctrlOn.addText(this, nameOn, new string(buf, offset, len));
			}
			catch (TemplateParseException ex)
			{
				throw new net.obteren.env.xml.TinyException(ex);
			}
		}

		/// <summary>
		/// Sets the controls for the children of the element being started.
		/// </summary>
		internal virtual void setProcessControl(java.util.Map map)
		{
			((OfficeMLParserBase.StackVars)nodeStack.getLast()).map = map;
		}

		/// <returns> the path of the current element, for error messages. </returns>
		public override string getStackPath()
		{
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			for (java.util.Iterator it = nodeStack.iterator(); it.hasNext(); )
				sb.append(((OfficeMLParserBase.StackVars)it.next()).name).append('/');
			return sb.toString();
		}

		// The accessors the controls use (the names they call them by).

		/// <summary>Sets the controls of the children of the element being started.</summary>
		internal static java.util.Map setChildControls(WordMLParser parser, java.util.Map map)
		{
			parser.setProcessControl(map);
			return map;
		}

		internal static void setControls(WordMLParser parser, java.util.Map map)
		{
			parser.setProcessControl(map);
		}

		/// <returns> the paragraph state in effect (the top of the stack). </returns>
		internal static ParaStatus getParaStatus(WordMLParser parser)
		{
			return parser.paraStatusOn(0);
		}

		/// <returns> the reader of the part, which captures fragments of its XML. </returns>
		internal static net.obteren.env.xml.TinyReadDocument getFragment(WordMLParser parser)
		{
			return parser.reader;
		}

		/// <returns> the number of elements read (the position reported in errors). </returns>
		internal static int getLineNumber(WordMLParser parser)
		{
			return parser.numElements;
		}

		internal static net.obteren.env.Logger getLogger()
		{
			return log;
		}

		/// <returns> true unless the value is an off value (false, off, 0); a missing value is on. </returns>
		internal static bool isOnValue(string val)
		{
			return val == null || !(val.Equals("false") || val.Equals("off") || val.Equals("0"));
		}

		// The borders collected from a border element (pBdr, tcBorders, pgBorders...) until it ends.
		internal static net.obteren.document.Border setBrdrLeft(WordMLParser p, net.obteren.document.Border b) { p.brdrLeft = b; return b; }
		internal static net.obteren.document.Border setBrdrTop(WordMLParser p, net.obteren.document.Border b) { p.brdrTop = b; return b; }
		internal static net.obteren.document.Border setBrdrRight(WordMLParser p, net.obteren.document.Border b) { p.brdrRight = b; return b; }
		internal static net.obteren.document.Border setBrdrBottom(WordMLParser p, net.obteren.document.Border b) { p.brdrBottom = b; return b; }
		internal static net.obteren.document.Border setBrdrHorizontal(WordMLParser p, net.obteren.document.Border b) { p.brdrHorizontal = b; return b; }
		internal static net.obteren.document.Border setBrdrVertical(WordMLParser p, net.obteren.document.Border b) { p.brdrVertical = b; return b; }
		internal static net.obteren.document.Border setBrdrBetween(WordMLParser p, net.obteren.document.Border b) { p.brdrBetween = b; return b; }
		internal static net.obteren.document.Border getBrdrLeft(WordMLParser p) { return p.brdrLeft; }
		internal static net.obteren.document.Border getBrdrTop(WordMLParser p) { return p.brdrTop; }
		internal static net.obteren.document.Border getBrdrRight(WordMLParser p) { return p.brdrRight; }
		internal static net.obteren.document.Border getBrdrBottom(WordMLParser p) { return p.brdrBottom; }
		internal static net.obteren.document.Border getBrdrHorizontal(WordMLParser p) { return p.brdrHorizontal; }
		internal static net.obteren.document.Border getBrdrVertical(WordMLParser p) { return p.brdrVertical; }
		internal static net.obteren.document.Border getBrdrBetween(WordMLParser p) { return p.brdrBetween; }
		internal static string setBrdrDisplay(WordMLParser p, string display) { p.brdrDisplay = display; return display; }
		internal static string setBrdrOffsetFrom(WordMLParser p, string offsetFrom) { p.brdrOffsetFrom = offsetFrom; return offsetFrom; }
		internal static string getBrdrDisplay(WordMLParser p) { return p.brdrDisplay; }
		internal static string getBrdrOffsetFrom(WordMLParser p) { return p.brdrOffsetFrom; }

		/// <summary>Reads a border side (w:top, w:left...): style, width (eighths of a point), colour, space, shadow and frame.</summary>
		internal static net.obteren.document.Border readBorder(WordMLParser parser, OfficeMLParserBase.OfficeMLAttributes attrs)
		{
			string val = attrs.getValue("w:val");
			string sz = attrs.getValue("w:sz");
			string color = attrs.getValue("w:color");
			string space = attrs.getValue("w:space");
			net.obteren.document.ColorProperty colorProp = new net.obteren.document.ColorProperty(color == null || color.Equals("auto") ? "000000" : color, attrs.getValue("w:themeColor"),
					net.obteren.document.ColorProperty.convertDocxThemeTint(attrs.getValue("w:themeTint")), net.obteren.document.ColorProperty.convertDocxThemeShade(attrs.getValue("w:themeShade")));
			java.lang.Boolean frame = attrs.getValue("w:frame") == null ? null : java.lang.Boolean.valueOf(isOnValue(attrs.getValue("w:frame")));
			java.lang.Boolean shadow = attrs.getValue("w:shadow") == null ? null : java.lang.Boolean.valueOf(isOnValue(attrs.getValue("w:shadow")));
			java.lang.Integer spaceVal = space == null ? null : java.lang.Integer.valueOf(java.lang.Integer.parseInt(space));
			return net.obteren.document.Border.fromDocx(val == null ? "none" : val, sz == null ? 0 : java.lang.Integer.parseInt(sz), colorProp, frame, shadow, spaceVal);
		}

		// The static control maps, by the names the controls call them.
		internal static java.util.Map getHdrMap() { return hdrMap; }
		internal static java.util.Map getNumberingMap() { return numberingMap; }
		internal static java.util.Map getListMap() { return listMap; }
		internal static java.util.Map getNumMap() { return numMap; }
		internal static java.util.Map getInlineMap() { return inlineMap; }
		internal static java.util.Map getLatentStylesMap() { return latentStylesMap; }
		internal static java.util.Map getNumPrMap() { return numPrMap; }
		internal static java.util.Map getNvPicPrMap() { return nvPicPrMap; }
		internal static java.util.Map getObjectMap() { return objectMap; }
		internal static java.util.Map getPathMap() { return pathMap; }
		internal static java.util.Map getPathLstMap() { return pathLstMap; }
		internal static java.util.Map getPBdrMap() { return pBdrMap; }
		internal static java.util.Map getPMap() { return pMap; }
		internal static java.util.Map getPicMap() { return picMap; }
		internal static java.util.Map getPictMap() { return pictMap; }
		internal static java.util.Map getRMap() { return rMap; }
		internal static java.util.Map getRPrMap() { return rPrMap; }
		internal static java.util.Map getDefaultPrMap() { return defaultPrMap; }
		internal static java.util.Map getTcprTbStyleMap() { return tcprTbStyleMap; }
		internal static java.util.Map getTcMap() { return tcMap; }
		internal static java.util.Map getTcMarMap() { return tcMarMap; }
		internal static java.util.Map getTcPrMap() { return tcPrMap; }
		internal static java.util.Map getXfrmMap() { return xfrmMap; }
		internal static java.util.Map getAExtMap() { return aExtMap; }
		internal static java.util.Map getAExtLstMap() { return aExtLstMap; }
		internal static java.util.Map getWpDocPrMap() { return wpDocPrMap; }
		internal static java.util.Map getAppPropertiesMap() { return appPropertiesMap; }
		internal static java.util.Map getPtMap() { return ptMap; }

		// The parser state the controls read, by the names they call it.

		/// <summary>The section whose properties are being read (the document's section until a sectPr starts a new one).</summary>
		private net.obteren.document.element.ElementSection sectOn;

		internal static net.obteren.document.element.ElementSection getCurrentSection(WordMLParser p) { return p.sectOn != null ? p.sectOn : p.doc.getHeader().getSection(); }
		internal net.obteren.document.element.ElementSection currentSection { get { return getCurrentSection(this); } }

		internal static net.obteren.document.FontAttributes getFontOn(WordMLParser p) { return p.fontOn; }
		internal static bool isParseEmbeddedFonts(WordMLParser p) { return p.parseEmbeddedFonts; }
		internal static bool setEmbedFonts(WordMLParser p, bool v) { p.parseEmbeddedFonts = v; return v; }

		internal static net.obteren.document.ParaSubList getSubListOn(WordMLParser p) { return p.subListOn; }
		internal static net.obteren.document.ParaListIndex setListIndexOn(WordMLParser p, net.obteren.document.ParaListIndex v) { p.listIndexOn = v; return v; }
		internal static net.obteren.document.ParaListIndex getListIndexOn(WordMLParser p) { return p.listIndexOn; }
		internal static java.util.Map getListIdMap(WordMLParser p) { return p.listIdMap; }
		internal static java.util.Map getListIlfoMap(WordMLParser p) { return p.listIlfoMap; }
		internal static net.obteren.document.ParaList getListOn(WordMLParser p) { return p.listOn; }
		internal virtual net.obteren.document.ParaList getParaList() { return listOn; }
		internal virtual void setParaList(net.obteren.document.ParaList list) { listOn = list; }

		internal static net.obteren.document.ParaStyle getCurrentStyle(WordMLParser p) { return p.styleOn; }
		internal static net.obteren.document.ParaStyle setCurrentStyle(WordMLParser p, net.obteren.document.ParaStyle v) { p.styleOn = v; return v; }
		internal static net.obteren.document.TableStyle getTableStyleOn(WordMLParser p) { return p.tableStyleOn; }
		internal static bool isInDocDefaults(WordMLParser p) { return p.inDocDefaults; }
		internal static bool setInDocDefaults(WordMLParser p, bool v) { p.inDocDefaults = v; return v; }
		internal static net.obteren.document.element.word.FootnoteProperty getFootnoteProperty(WordMLParser p) { return p.footnotePropOn; }

		/// <returns> the field being read (the top of the field stack), or null. </returns>
		internal static FieldStatus getFieldStatusOn(WordMLParser p) { return p.fieldStatusStack.size() == 0 ? null : (FieldStatus)p.fieldStatusStack.getLast(); }
		internal FieldStatus fieldStatus { get { return getFieldStatusOn(this); } }
		internal virtual void pushFieldStatus(FieldStatus status) { fieldStatusStack.add(status == null ? new FieldStatus() : new FieldStatus(status)); }
		internal static java.util.LinkedList getParaStatusStack(WordMLParser p) { return p.paraStatusStack; }
		internal virtual void pushParaStatus(ParaStatus status) { paraStatusStack.add(new ParaStatus(status, null)); }
		internal virtual void popParaStatus() { paraStatusStack.removeLast(); }
		/// <returns> the content control being read (the top of the stack), or null. </returns>
		internal static SdtStatus getSdtStatusOn(WordMLParser p) { return p.sdtStatusStack.size() == 0 ? null : (SdtStatus)p.sdtStatusStack.getLast(); }
		internal SdtStatus sdtStatus { get { return getSdtStatusOn(this); } }
		internal virtual void pushSdtStatus(SdtStatus status) { sdtStatusStack.add(status == null ? new SdtStatus(null) : new SdtStatus(status, null)); }

		/// <summary>A header, footer or footnote starts: the paragraph state is saved and a copy of it used.</summary>
		internal static void saveParaStatus(WordMLParser p) { p.paraStatusStack.add(new ParaStatus(p.paraStatusOn(0), null)); }
		/// <summary>The saved paragraph state is put back.</summary>
		internal static void restoreParaStatus(WordMLParser p) { p.paraStatusStack.removeLast(); }
		/// <summary>The table level is saved with the paragraph state; a story starts outside tables.</summary>
		internal static void saveTableLevel(WordMLParser p) { p.tableLevelSaved.push(java.lang.Integer.valueOf(p.tableLevel)); p.tableLevel = 0; }
		internal static void restoreTableLevel(WordMLParser p) { p.tableLevel = ((java.lang.Integer)p.tableLevelSaved.pop()).intValue(); }
		/// <summary>The open marks are saved with the paragraph state; a story starts with none.</summary>
		internal static void saveMarks(WordMLParser p) { p.marksSaved.push(new java.util.ArrayList(p.marksOn)); }
		internal static void restoreMarks(WordMLParser p) { p.marksOn = (java.util.ArrayList)p.marksSaved.pop(); }
		private readonly java.util.Stack tableLevelSaved = new java.util.Stack();
		private readonly java.util.Stack marksSaved = new java.util.Stack();
		internal int getTableLevel() { return tableLevel; }

		/// <returns> the block (picture, shape, chart...) being read, or null. </returns>
		internal virtual BlockItem getTopBlock() { return blocks.size() == 0 ? null : (BlockItem)blocks.get(blocks.size() - 1); }
		internal virtual net.obteren.document.element.drawing.ElementShape getTopShape() { BlockItem b = getTopBlock(); return b == null ? null : b.shapeOn; }
		internal static BlockItem getBlockItem(WordMLParser p) { return p.getTopBlock(); }
		/// <summary>A block starts: it is pushed and returned.</summary>
		internal static BlockItem pushBlock(WordMLParser p) { BlockItem b = new BlockItem(); p.blocks.add(b); return b; }
		/// <summary>The block ends.</summary>
		internal static void popBlock(WordMLParser p) { p.blocks.remove(p.blocks.size() - 1); }
		internal static net.obteren.document.element.drawing.ElementShape getShape(WordMLParser p) { return p.getTopShape(); }
		internal static net.obteren.document.element.drawing.ElementGroupShape getGroupShapeOn(WordMLParser p) { BlockItem b = p.getTopBlock(); return b == null ? null : b.groupShapeOn; }
		internal static net.obteren.document.element.ElementBlock getElementBlockOn(WordMLParser p) { return p.getElementBlock(); }
		internal static java.util.Stack getColorables(WordMLParser p) { return p.colorables; }

		// The picture being read from binary data (w:binData) or a blip.
		internal static string setPictName(WordMLParser p, string name) { p.pictName = name; return name; }
		internal static string getPictName(WordMLParser p) { return p.pictName; }
		internal static java.io.ByteArrayOutputStream setPictData(WordMLParser p, java.io.ByteArrayOutputStream v) { p.pictData = v; return v; }
		internal static java.io.ByteArrayOutputStream getPictData(WordMLParser p) { return p.pictData; }
		internal static java.util.Map getPictCacheNames(WordMLParser p) { return p.pictCacheNames; }

		/// <summary>The children of rPrDefault and pPrDefault (their w:rPr and w:pPr).</summary>
		private static java.util.Map defaultPrMap;

		internal java.util.Map curControl { set { setProcessControl(value); } }

		// The paragraph state in the other forms the controls read it.
		internal virtual ParaStatus getCurParaStatus() { return paraStatusOn(0); }
		internal static void pushParaStatus(WordMLParser p, ParaStatus status) { p.pushParaStatus(status); }

		/// <summary>
		/// The elements read before their paragraph exists (a permission start at the top of a story):
		/// they go into the next paragraph that starts.
		/// </summary>
		private static void addPendingElements(ParaStatus status, net.obteren.document.ListBody body)
		{
			java.util.ArrayList pending = ParaStatus.getListAddToPara(status);
			if (pending.size() == 0)
				return;
			for (java.util.Iterator it = pending.iterator(); it.hasNext(); )
				body.add((net.obteren.document.element.Element)it.next());
			pending.clear();
		}

		/// <summary>The paragraph read last (finishPara finishes it after its state is popped).</summary>
		private net.obteren.document.element.ElementPara paraEnded;
		/// <summary>A page break that stood at the very start of a paragraph: it becomes a break before the paragraph.</summary>
		private bool pendingPageBreak;
		/// <summary>Set when a section's properties have been read (sectPr end); a paragraph holding them ends its section.</summary>
		internal bool isMainSecPr;

		/// <summary>
		/// A paragraph starts: it goes into the body being read and a copy of the paragraph state is
		/// pushed that reads into the paragraph's own body, starting from fresh paragraph-mark run
		/// properties.
		/// </summary>
		internal static void startPara(WordMLParser p)
		{
			ParaStatus outer = p.paraStatusOn(0);
			net.obteren.document.element.ElementPara para = new net.obteren.document.element.ElementPara();
			outer.bodyOn.add(para);
			ParaStatus status = new ParaStatus(outer, null);
			status.paraOn = para;
			ParaStatus.setBodyOn(status, para.getElementBody());
			ParaStatus.setCharPara(status, new net.obteren.document.element.ElementChar());
			ParaStatus.setCharOn(status, null);
			ParaStatus.setCharLast(status, null);
			ParaStatus.setHaveRunChar(status, false);
			p.paraStatusStack.add(status);
			addPendingElements(status, para.getElementBody());
			p.paraEnded = para;
			p.isMainSecPr = false;
		}

		/// <summary>
		/// The paragraph read last is finished (its state is already popped): a paragraph with no run
		/// gets its paragraph-mark run, a page break at its start becomes a break before it, and when a
		/// section's properties were read in it, the next section starts after it.
		/// </summary>
		internal static void finishPara(WordMLParser p)
		{
			net.obteren.document.element.ElementPara para = p.paraEnded;
			if (para == null)
				return;
			p.paraEnded = null;
			if (para.getElementBody().size() == 0)
				para.getElementBody().add(new net.obteren.document.element.ElementChar());
			if (p.pendingPageBreak)
			{
				para.getProps().setPageBreakBefore(java.lang.Boolean.valueOf(true));
				p.pendingPageBreak = false;
			}
			ParaStatus status = p.paraStatusOn(0);
			if (p.isMainSecPr && ParaStatus.getMode(status) == 0)
			{
				p.sectOn = new net.obteren.document.element.ElementSection(p.doc.getHeader());
				status.bodyOn.add(p.sectOn);
			}
			p.isMainSecPr = false;
		}

		/// <summary>The paragraph style is applied once: the paragraph takes the default style when it names none.</summary>
		internal static void applyParaStyle(WordMLParser p)
		{
			net.obteren.document.element.ElementPara para = p.paraStatusOn(0).paraOn;
			if (para == null || para.isStyleApplied())
				return;
			if (para.getProps().getStyle() == null)
			{
				net.obteren.document.ParaStyle def = p.doc.getHeader().getDefStyle(1);
				if (def != null)
					para.getProps().setStyle(def.getId());
			}
			para.setStyleApplied(true);
		}

		/// <returns> true when the paragraph read last is to be collapsed (it only carries the properties of a section that ends with it). </returns>
		internal static bool isCollapsedPara(WordMLParser p)
		{
			if (!p.isMainSecPr)
				return false;
			net.obteren.document.ListBody body = p.paraStatusOn(0).bodyOn;
			for (java.util.Iterator it = body.iterator(); it.hasNext(); )
				if (!(it.next() is net.obteren.document.element.ElementChar))
					return false;
			return true;
		}

		/// <summary>A run starts: its properties start as a copy of the paragraph-mark run properties.</summary>
		internal static void startRun(WordMLParser p)
		{
			ParaStatus status = p.paraStatusOn(0);
			net.obteren.document.element.ElementChar charPara = ParaStatus.getCharPara(status);
			ParaStatus.setCharOn(status, charPara == null ? new net.obteren.document.element.ElementChar() : new net.obteren.document.element.ElementChar(charPara));
			p.inText = false;
		}

		/// <summary>
		/// Content of a run is about to be added: the run's properties go into the body before it,
		/// once per run.
		/// </summary>
		internal static void addRunProps(WordMLParser p)
		{
			ParaStatus status = p.paraStatusOn(0);
			net.obteren.document.element.ElementChar ch = ParaStatus.getCharOn(status);
			if (ch == null)
			{
				net.obteren.document.element.ElementChar charPara = ParaStatus.getCharPara(status);
				ch = charPara == null ? new net.obteren.document.element.ElementChar() : new net.obteren.document.element.ElementChar(charPara);
				ParaStatus.setCharOn(status, ch);
			}
			if (ParaStatus.getCharLast(status) != ch)
			{
				status.bodyOn.add(ch);
				ParaStatus.setCharLast(status, ch);
				p.inText = false;
			}
		}

		/// <returns> the element text joins: the last one of the body, or null when text starts anew (after a symbol or a new run). </returns>
		internal static net.obteren.document.element.Element getTextJoinElement(WordMLParser p)
		{
			net.obteren.document.ListBody body = p.paraStatusOn(0).bodyOn;
			net.obteren.document.element.Element last = body.size() == 0 ? null : body.getLast();
			bool join = p.inText || !(last is net.obteren.document.element.ElementText);
			p.inText = true;
			return join ? last : null;
		}

		/// <summary>False after a symbol or a run's properties: the next text does not join the text before it.</summary>
		private bool inText;
		internal static bool setInText(WordMLParser p, bool v) { p.inText = v; return v; }

		/// <summary>A run asks for the theme's major font (a heading theme font): the next text takes it, once.</summary>
		private bool majorThemeFont;
		internal static bool takeMajorThemeFont(WordMLParser p)
		{
			bool major = p.majorThemeFont;
			p.majorThemeFont = false;
			return major;
		}

		/// <summary>
		/// The theme fonts of a run (w:rFonts): explicit font names are set on the run, theme names
		/// kept; a major theme font with no explicit ASCII font is taken from the theme at the text.
		/// An explicit font the font table does not hold is added to it, as w:sym and wx:font do.
		/// </summary>
		internal static void readRunFonts(WordMLParser p, OfficeMLParserBase.OfficeMLAttributes attrs)
		{
			net.obteren.document.element.ElementChar ch = ParaStatus.getCharOn(p.paraStatusOn(0));
			if (ch == null)
				return;
			foreach (string name in new string[] { attrs.getValue("w:ascii"), attrs.getValue("w:hAnsi"), attrs.getValue("w:cs"), attrs.getValue("w:eastAsia") })
				if (name != null && name.Length > 0 && p.doc.getHeader().getFont(name) == null)
					p.createFont(name);
			string hint = attrs.getValue("w:hint");
			java.lang.Integer hintVal = hint == null ? null : java.lang.Integer.valueOf("eastAsia".Equals(hint) ? 3 : "cs".Equals(hint) ? 2 : 0);
			ch.setFont(attrs.getValue("w:ascii"), attrs.getValue("w:hAnsi"), attrs.getValue("w:cs"), attrs.getValue("w:eastAsia"),
				attrs.getValue("w:asciiTheme"), attrs.getValue("w:hAnsiTheme"), attrs.getValue("w:cstheme"), attrs.getValue("w:eastAsiaTheme"), hintVal);
			string asciiTheme = attrs.getValue("w:asciiTheme");
			if (attrs.getValue("w:ascii") == null && asciiTheme != null && asciiTheme.StartsWith("major"))
				p.majorThemeFont = true;
		}

		/// <summary>
		/// The script region (ascii 0, hAnsi 1, cs 2, eastAsia 3) whose font shows the text best: the
		/// region of the text, or the ASCII/hAnsi region when the text's region has no font.
		/// </summary>
		internal static int calculateFontRegion(string text, net.obteren.document.element.ElementChar charOn)
		{
			net.obteren.document.FontProperty fontProps = charOn.getFullyPopulatedFont();
			bool ltr = charOn.ltr == null || charOn.ltr.booleanValue();
			int region;
			if (ltr && "Times New Roman".Equals(fontProps.getEastAsia()) && fontProps.getAscii() != null && fontProps.getAscii().Equals(fontProps.gethAnsi()))
				region = 0;
			else
				region = net.obteren.util.CharsetTranslate.getRegion(text, ltr, fontProps.getHint(), "EN-US", "CP1252");
			string name = charOn.getFontNameByRegion(region);
			if (name != null && name.Length > 0)
				return region;
			if (fontProps.getAscii() != null && fontProps.getAscii().Length > 0)
				return 0;
			if (fontProps.gethAnsi() != null && fontProps.gethAnsi().Length > 0)
				return 1;
			return region;
		}

		/// <summary>A font the font table does not hold is added to it under its name.</summary>
		internal virtual net.obteren.document.FontAttributes createFont(string name)
		{
			net.obteren.document.FontAttributes fa = new net.obteren.document.FontAttributes();
			fa.setName(name);
			return doc.getHeader().addImportFont(fa);
		}

		internal static net.obteren.document.FontAttributes createFont(WordMLParser p, string name) { return p.createFont(name); }

		/// <summary>A cell starts: the paragraph state is copied so the cell's content reads into the cell.</summary>

		// The picture of the block being read (w:pict, v:imagedata, a:blip).

		/// <summary>The picture of the relationship is read from the package into the block's picture.</summary>
		internal static void readPicture(WordMLParser p, string rId)
		{
			BlockItem block = p.getTopBlock();
			net.obteren.document.element.ElementPict pict = block == null ? null : block.pictOn;
			Relationship rel = p.docxFile.getPartRelationship(rId);
			if (pict == null || rel == null || rel.getTarget() == null)
			{
				if (pict != null)
					pict.setLegit(false);
				return;
			}
			string path = partPath(p.docxFile.getEntryFilename(), rel.getTarget());
			byte[] data = p.docxFile.getFile(path);
			if (data == null)
			{
				pict.setLegit(false);
				return;
			}
			pict.setImageIndex(p.addPicture(path, net.obteren.format.htm.HtmlImage.stringToTypeNoError(path), data, false));
			pict.setId(rId);
			pict.setLegit(true);
		}

		/// <summary>A linked picture (r:link) is outside the package: it is kept by its target and read nothing from.</summary>
		internal static void readLinkedPicture(WordMLParser p, string rId)
		{
			BlockItem block = p.getTopBlock();
			if (block == null || block.pictOn == null)
				return;
			Relationship rel = p.docxFile.getPartRelationship(rId);
			block.pictOn.setId(rId);
			if (rel != null && rel.getTarget() != null)
				block.pictOn.setName(rel.getTarget());
			block.pictOn.setLegit(false);
		}

		/// <returns> the package path of a relationship target of a part ("media/image1.png" of "word/document.xml" is "word/media/image1.png"). </returns>
		private static string partPath(string partName, string target)
		{
			if (target.StartsWith("/"))
				return target.Substring(1);
			string folder = partName == null ? "word/" : partName.Replace('\\', '/');
			int slash = folder.LastIndexOf('/');
			folder = slash < 0 ? "" : folder.Substring(0, slash + 1);
			while (target.StartsWith("../"))
			{
				target = target.Substring(3);
				int up = folder.Length < 2 ? -1 : folder.LastIndexOf('/', folder.Length - 2);
				folder = up < 0 ? "" : folder.Substring(0, up + 1);
			}
			return folder + target;
		}

		/// <summary>
		/// The images a drawing's XML refers to (r:embed of a:blip, r:id of v:imagedata): each is read
		/// into the document's pictures and returned with its relationship id.
		/// </summary>
		internal virtual java.util.List parseDrawings(string xml)
		{
			java.util.List images = new java.util.ArrayList();
			net.obteren.env.xml.TinyDocument xmlDoc = net.obteren.env.xml.TinyDocument.load(new java.io.ByteArrayInputStream(System.Text.Encoding.UTF8.GetBytes(xml)));
			addDrawingImages(images, xmlDoc.selectNodes("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "//a:blip"), "embed");
			addDrawingImages(images, xmlDoc.selectNodes("v", "urn:schemas-microsoft-com:vml", "//v:imagedata"), "id");
			return images;
		}

		private void addDrawingImages(java.util.List images, net.obteren.env.xml.TinyList nodes, string attr)
		{
			for (java.util.Iterator it = nodes.iterator(); it.hasNext(); )
			{
				net.obteren.env.xml.TinyElement elem = (net.obteren.env.xml.TinyElement)it.next();
				string rId = elem.getAttribute(attr, "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
				if (rId == null || rId.Length == 0)
					continue;
				Relationship rel = docxFile.getPartRelationship(rId);
				if (rel == null || rel.getTarget() == null || rel.isExternal())
					continue;
				string path = partPath(docxFile.getEntryFilename(), rel.getTarget());
				byte[] data = docxFile.getFile(path);
				if (data == null)
					continue;
				int index = addPicture(path, net.obteren.format.htm.HtmlImage.stringToTypeNoError(path), data, false);
				images.add(new net.obteren.document.element.drawing.ElementDrawing.DrawingImage(rId, index));
			}
		}

		internal static java.util.List getDrawingImages(WordMLParser p, string xml) { return p.parseDrawings(xml); }

		/// <returns> a VML crop value ("0.25" or "16384f", a fraction of 65536) in thousandths of a percent. </returns>
		internal static int parseCrop(string value)
		{
			value = value.Trim();
			if (value.EndsWith("f"))
				return (int)global::System.Math.Round(java.lang.Double.parseDouble(value.Substring(0, value.Length - 1)) * 100000d / 65536d);
			return (int)global::System.Math.Round(java.lang.Double.parseDouble(value) * 100000d);
		}

		/// <summary>
		/// Crop edges given in thousandths of a percent of the picture become twips of the block (the
		/// block's extent is what is left after cropping). An edge not given stays unset.
		/// </summary>
		internal static net.obteren.document.element.drawing.EdgeProperty cropToTwips(net.obteren.document.element.ElementBlock block, java.lang.Integer left, java.lang.Integer top, java.lang.Integer right, java.lang.Integer bottom)
		{
			double l = left == null ? 0 : left.intValue() / 100000d;
			double r = right == null ? 0 : right.intValue() / 100000d;
			double t = top == null ? 0 : top.intValue() / 100000d;
			double b = bottom == null ? 0 : bottom.intValue() / 100000d;
			double fullWidth = 1 - l - r <= 0 ? 0 : block.getWidth() / (1 - l - r);
			double fullHeight = 1 - t - b <= 0 ? 0 : block.getHeight() / (1 - t - b);
			return new net.obteren.document.element.drawing.EdgeProperty(
				left == null ? null : java.lang.Integer.valueOf((int)global::System.Math.Round(fullWidth * l)),
				top == null ? null : java.lang.Integer.valueOf((int)global::System.Math.Round(fullHeight * t)),
				right == null ? null : java.lang.Integer.valueOf((int)global::System.Math.Round(fullWidth * r)),
				bottom == null ? null : java.lang.Integer.valueOf((int)global::System.Math.Round(fullHeight * b)));
		}

		private static java.lang.Integer edgeAttr(OfficeMLParserBase.OfficeMLAttributes atts, string name)
		{
			string val = atts.getValue(name);
			return val == null || val.Length == 0 ? null : java.lang.Integer.valueOf(java.lang.Integer.parseInt(val));
		}

		/// <returns> the crop of a:srcRect (l, t, r, b in thousandths of a percent) in twips of the block. </returns>
		internal static net.obteren.document.element.drawing.EdgeProperty readSourceRect(net.obteren.document.element.ElementBlock block, OfficeMLParserBase.OfficeMLAttributes atts)
		{
			return cropToTwips(block, edgeAttr(atts, "l"), edgeAttr(atts, "t"), edgeAttr(atts, "r"), edgeAttr(atts, "b"));
		}

		/// <returns> the fill rectangle of a:fillRect (l, t, r, b in thousandths of a percent) in twips of the block. </returns>
		internal static net.obteren.document.element.drawing.EdgeProperty stretchFromAtts(net.obteren.document.element.ElementBlock block, OfficeMLParserBase.OfficeMLAttributes atts)
		{
			java.lang.Integer l = edgeAttr(atts, "l"), t = edgeAttr(atts, "t"), r = edgeAttr(atts, "r"), b = edgeAttr(atts, "b");
			return new net.obteren.document.element.drawing.EdgeProperty(
				l == null ? null : java.lang.Integer.valueOf((int)((long)block.getWidth() * l.intValue() / 100000)),
				t == null ? null : java.lang.Integer.valueOf((int)((long)block.getHeight() * t.intValue() / 100000)),
				r == null ? null : java.lang.Integer.valueOf((int)((long)block.getWidth() * r.intValue() / 100000)),
				b == null ? null : java.lang.Integer.valueOf((int)((long)block.getHeight() * b.intValue() / 100000)));
		}

		// The picture state of w:pict.

		/// <returns> true when the picture is not for the document (a list's picture bullet). </returns>
		internal static bool isPictIgnored(WordMLParser p) { return p.processingLists; }
		/// <returns> the template format (8 for docx): a VML picture that is neither a picture nor a block is kept as a drawing in docx. </returns>
		internal static int getPictMode(WordMLParser p) { return p.version; }
		/// <summary>The name and bytes of the picture read from binary data are set (null clears them).</summary>
		internal static void setPictContext(WordMLParser p, string name) { p.pictName = name; p.pictData = null; }

		// The block the drawing and VML controls read.
		/// <summary>A block (a group) ends: it leaves the stack and the block it was in is returned.</summary>
		internal virtual BlockItem getOldBlockItem(BlockItem block)
		{
			blocks.remove(block);
			return getTopBlock();
		}
		/// <summary>A text box's content starts: the paragraphs read go into the text box until popParaStatus.</summary>
		internal virtual void pushBlocks(net.obteren.document.element.word.ElementTextbox textbox)
		{
			ParaStatus status = new ParaStatus(paraStatusOn(0), null);
			ParaStatus.setBodyOn(status, textbox.getElementBody());
			status.paraOn = null;
			paraStatusStack.add(status);
		}
		internal virtual net.obteren.document.element.word.ElementTextbox getCurTextbox() { BlockItem b = getTopBlock(); return b == null ? null : b.textboxOn; }
		/// <summary>The group (wpg:wgp) being read.</summary>
		internal net.obteren.document.element.drawing.ElementGroupShape curDrawing { get { BlockItem b = getTopBlock(); return b == null ? null : b.groupShapeOn; } }

		/// <summary>The alternate content (mc:AlternateContent) being read.</summary>
		private net.obteren.document.element.word.ElementAlternateContent alternateContentOn;
		internal static net.obteren.document.element.word.ElementAlternateContent getAlternateContent(WordMLParser p) { return p.alternateContentOn; }
		internal virtual void warnUnrecognizedChoice()
		{
			log.warn("Alternate content has no choice this reader knows; its fallback is used.");
		}

		// Fields.

		/// <summary>
		/// A field ends (its end character, or the end of a simple field): its instruction and result
		/// become the field's elements in the body the field began in.
		/// </summary>
		internal virtual void readField(bool isSimple, net.obteren.document.element.ElementChar charFormatting, net.obteren.document.LangProperty lang, string ffData)
		{
			FieldStatus field = getFieldStatusOn(this);
			ParaStatus status = paraStatusOn(0);
			// A field that began in an earlier paragraph: the state it pushed is below the paragraph's.
			while (paraStatusStack.size() > 1 && status.fieldStatus != field)
			{
				paraStatusStack.removeLast();
				status = paraStatusOn(0);
			}
			net.obteren.document.ListBody result = status.bodyOn;
			string instr = field.fieldInstr == null ? "" : field.fieldInstr.toString();
			if (paraStatusStack.size() > 1)
				paraStatusStack.removeLast();
			if (fieldStatusStack.size() > 1)
				fieldStatusStack.removeLast();
			net.obteren.document.ListBody body = paraStatusOn(0).bodyOn;
			if (instr.Trim().Length == 0)
			{
				body.addAll(result);
				return;
			}
			net.obteren.document.element.Element[] elements = net.obteren.document.element.field.ElementField.factory(doc.getHeader(),
				charFormatting != null ? charFormatting : new net.obteren.document.element.ElementChar(), lang, isSimple, ffData, instr, result);
			for (int i = 0; i < elements.Length; i++)
				body.add(elements[i]);
		}

		/// <summary>A page break: tables, stories below the body and blocks keep none.</summary>
		internal static int getNestedDepth(WordMLParser p) { return p.tableLevel + (ParaStatus.getMode(p.paraStatusOn(0)) == 0 ? 0 : 1); }
		/// <returns> true while the paragraph holds no content yet (only run properties). </returns>
		internal static bool isAtParagraphStart(WordMLParser p)
		{
			for (java.util.Iterator it = p.paraStatusOn(0).bodyOn.iterator(); it.hasNext(); )
				if (!(it.next() is net.obteren.document.element.ElementChar))
					return false;
			return true;
		}
		internal static bool setPendingPageBreak(WordMLParser p, bool v) { p.pendingPageBreak = v; return v; }

		/// <summary>Shading (w:shd): pattern, pattern colour and fill, with their theme colours.</summary>
		internal static net.obteren.document.Background parseShading(WordMLParser p, OfficeMLParserBase.OfficeMLAttributes attrs)
		{
			string color = attrs.getValue("w:color");
			string themeColor = attrs.getValue("w:themeColor");
			net.obteren.document.ColorProperty pattern = null;
			if ((color != null && !color.Equals("auto")) || themeColor != null)
				pattern = new net.obteren.document.ColorProperty(color == null || color.Equals("auto") ? "000000" : color, themeColor,
					net.obteren.document.ColorProperty.convertDocxThemeTint(attrs.getValue("w:themeTint")), net.obteren.document.ColorProperty.convertDocxThemeShade(attrs.getValue("w:themeShade")));
			string fill = attrs.getValue("w:fill");
			string themeFill = attrs.getValue("w:themeFill");
			net.obteren.document.ColorProperty background = null;
			if ((fill != null && !fill.Equals("auto")) || themeFill != null)
				background = new net.obteren.document.ColorProperty(fill == null || fill.Equals("auto") ? "FFFFFF" : fill, themeFill,
					net.obteren.document.ColorProperty.convertDocxThemeTint(attrs.getValue("w:themeFillTint")), net.obteren.document.ColorProperty.convertDocxThemeShade(attrs.getValue("w:themeFillShade")));
			string val = attrs.getValue("w:val");
			return new net.obteren.document.Background(val == null ? "clear" : val, pattern, background);
		}

		// Tables.
		internal virtual void beginTable() { tableLevel++; }
		internal virtual void endTable() { tableLevel--; }
		/// <summary>The style being read when it is a table style, else null.</summary>
		internal net.obteren.document.TableStyle TableStyleNormal { get { return styleOn as net.obteren.document.TableStyle; } }
		/// <summary>The kind of properties a table style part is reading (table, table style, cell).</summary>
		internal int ParaStyleName;
		internal const int PARA_STYLE_NORMAL_TABLE = 1;
		internal const int PARA_STYLE_TABLE_STYLE = 2;
		internal const int PARA_STYLE_TABLE_CELL = 3;
		/// <summary>The attributes of the row properties being read.</summary>
		internal OfficeMLParserBase.OfficeMLAttributes mAttributes;


		// Content-control tags.
		internal java.util.List sdtPrText { get { if (sdtPr == null) sdtPr = new java.util.ArrayList(); return sdtPr; } }
		internal java.util.List sdtEndPrText { get { if (sdtEndPr == null) sdtEndPr = new java.util.ArrayList(); return sdtEndPr; } }
		/// <summary>Joins the WR_DATA blocks of the document variables, in their order, into the document's AutoTag data.</summary>
		internal virtual void completeAutoTagData()
		{
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			for (java.util.Iterator it = dataBlocks.iterator(); it.hasNext(); )
				sb.append((string)it.next());
			doc.getHeader().setAutoTagData(sb.toString());
		}
		/// <returns> the tags of the document variables WR_TAGS0, WR_TAGS1... by their number. </returns>
		internal static java.util.ArrayList getTags(WordMLParser p)
		{
			if (p.tagBlocks == null)
				p.tagBlocks = new java.util.ArrayList();
			return p.tagBlocks;
		}
		/// <summary>A content control's tag (w:tag) names a tag of the document variables by its number.</summary>
		internal java.util.Map tagValues
		{
			get
			{
				if (tagContentControl == null)
					tagContentControl = new java.util.HashMap();
				java.util.ArrayList tags = getTags(this);
				for (int i = 0; i < tags.size(); i++)
					tagContentControl.put(java.lang.String.valueOf(i), tags.get(i));
				return tagContentControl;
			}
		}
		internal virtual bool isIgnoreTags() { return proc != null && proc.isIgnoreTags(); }
		/// <summary>A content control ends: its state is popped.</summary>
		internal virtual void endRun() { sdtStatusStack.removeLast(); }

		// Bookmarks: hidden bookmarks (_Toc, _Ref, _Hlk...) and the names links refer to.
		internal static java.util.Set getTocRelatedBookmarkIndicators(WordMLParser p) { return p.tocRelatedBookmarkIndicators; }
		internal static java.util.List getTocHyperLinksInUse(WordMLParser p) { return p.tocHyperLinksInUse; }

		// Lists.
		internal static int getOverrideLevel(WordMLParser p) { return p.listOverideOn; }
		internal static void setOverrideLevel(WordMLParser p, java.lang.Integer level) { p.listOverideOn = level == null ? -1 : level.intValue(); }
		internal static java.util.Map styleListLinks(WordMLParser p) { return p.listStyle; }
		/// <summary>The level (w:lvl) being read: of the list override open, else of the list definition.</summary>
		internal virtual void setCurrentLevel(int level)
		{
			net.obteren.document.ParaSubCollection owner = listOverideOn >= 0 && listIndexOn != null ? listIndexOn : listOn;
			net.obteren.document.ParaSubList sub = owner.getSublist(level);
			if (sub == null)
			{
				sub = new net.obteren.document.ParaSubList(listOn, level);
				owner.addSublist(sub);
			}
			subListOn = sub;
		}
		/// <summary>The list properties of a paragraph (WordML w:listPr) end: the paragraph's list is in use.</summary>
		internal virtual void endListPr()
		{
			net.obteren.document.element.ElementPara para = paraStatusOn(0).paraOn;
			if (para == null || para.getProps().getListIndex() == null)
				return;
			net.obteren.document.ParaListIndex index = doc.getHeader().getListIndex(para.getProps().getListIndex().getIndex());
			if (index != null)
				index.setUsed(true);
		}

		// Styles.
		private net.obteren.document.ParaStyle subStyleOn;
		internal static net.obteren.document.ParaStyle getSubStyleOn(WordMLParser p) { return p.subStyleOn; }
		internal static net.obteren.document.ParaStyle setBasedOnStyle(WordMLParser p, net.obteren.document.ParaStyle style) { p.subStyleOn = style; return style; }

		// Documents.
		/// <summary>The main document starts: its stories read from the top state with no marks or tables open.</summary>
		internal virtual void beginDocument()
		{
			marksOn.clear();
			tableLevel = 0;
			sectOn = null;
			while (paraStatusStack.size() > 1)
				paraStatusStack.removeLast();
		}
		internal net.obteren.document.element.word.FootnoteProperty currentFootnotes { set { footnotePropOn = value; } }
		internal static void setGlobalFootnotes(WordMLParser p, net.obteren.document.element.word.FootnoteProperty footnotes) { p.footnotePropOn = footnotes; }

		// Text boxes (VML).
		private static readonly string[] knownTextboxStyles = new string[] { "mso-fit-shape-to-text", "mso-next-textbox", "v-text-anchor", "layout-flow", "mso-layout-flow-alt", "mso-direction-alt", "mso-rotate" };
		internal static string[] getKnownTextboxStyles() { return knownTextboxStyles; }

		/// <returns> a VML length ("7.2pt", "0.1in", "2mm", "5px"; EMUs when it has no unit) in twips. </returns>
		internal static int TrimUnits(string val)
		{
			val = val.Trim();
			if (val.Length == 0)
				return 0;
			double factor = -1;
			string num = val;
			if (val.EndsWith("pt")) factor = 20;
			else if (val.EndsWith("in")) factor = 1440;
			else if (val.EndsWith("cm")) factor = 1440 / 2.54;
			else if (val.EndsWith("mm")) factor = 144 / 2.54;
			else if (val.EndsWith("px")) factor = 15;
			else if (val.EndsWith("pc")) factor = 240;
			if (factor > 0)
				num = val.Substring(0, val.Length - 2);
			else
				return net.obteren.util.Convert.emuToTwips(val);
			return (int)global::System.Math.Round(java.lang.Double.parseDouble(num) * factor);
		}
		internal static int twipsFromPoints(string val) { return TrimUnits(val.EndsWith("pt") ? val : val + "pt"); }

		/// <summary>
		/// The VML style of a shape (position, margins, size, z-order, wrap distances and the
		/// mso-position values) set on its block. Unknown properties are left alone.
		/// </summary>
		internal virtual void vmlStyle(net.obteren.document.element.ElementBlock block, string style)
		{
			if (block == null || style == null)
				return;
			java.lang.Integer width = null, height = null;
			string[] entries = style.Split(';');
			for (int i = 0; i < entries.Length; i++)
			{
				int colon = entries[i].IndexOf(':');
				if (colon <= 0)
					continue;
				string name = entries[i].Substring(0, colon).Trim();
				string val = entries[i].Substring(colon + 1).Trim();
				if (global::System.Array.IndexOf(ignoredStyles, name) >= 0 || global::System.Array.IndexOf(ignoredStyles2, name) >= 0)
					continue;
				switch (name)
				{
					case "position": block.getPosition().setDocxPosition(val); break;
					case "margin-left": block.setMargin(java.lang.Integer.valueOf(TrimUnits(val)), null, null, null); break;
					case "margin-top": block.setMargin(null, java.lang.Integer.valueOf(TrimUnits(val)), null, null); break;
					case "margin-right": block.setMargin(null, null, java.lang.Integer.valueOf(TrimUnits(val)), null); break;
					case "margin-bottom": block.setMargin(null, null, null, java.lang.Integer.valueOf(TrimUnits(val))); break;
					case "left": block.setMargin(java.lang.Integer.valueOf(TrimUnits(val)), null, null, null); break;
					case "top": block.setMargin(null, java.lang.Integer.valueOf(TrimUnits(val)), null, null); break;
					case "width": width = java.lang.Integer.valueOf(TrimUnits(val)); break;
					case "height": height = java.lang.Integer.valueOf(TrimUnits(val)); break;
					case "z-index": block.setZIndex(java.lang.Long.parseLong(val)); break;
					case "mso-wrap-distance-left": block.setPadding(java.lang.Integer.valueOf(TrimUnits(val)), null, null, null); break;
					case "mso-wrap-distance-top": block.setPadding(null, java.lang.Integer.valueOf(TrimUnits(val)), null, null); break;
					case "mso-wrap-distance-right": block.setPadding(null, null, java.lang.Integer.valueOf(TrimUnits(val)), null); break;
					case "mso-wrap-distance-bottom": block.setPadding(null, null, null, java.lang.Integer.valueOf(TrimUnits(val))); break;
					case "mso-position-horizontal": block.positionHorizontal = new net.obteren.document.HorzAlignProperty(net.obteren.document.HorzAlignProperty.parseDocxJustify(val)); break;
					case "mso-position-horizontal-relative": block.positionHorizontalRelative = net.obteren.document.element.drawing.HorzPositionRelativeProperty.createDocxPositionRelative(val); break;
					case "mso-position-vertical-relative": block.positionVerticalRelative = net.obteren.document.element.drawing.VertPositionRelativeProperty.createDocxPositionRelative(val); break;
					case "mso-width-percent": block.getWidthPercent().setValue(java.lang.Integer.parseInt(val)); break;
					case "mso-height-percent": block.getHeightPercent().setValue(java.lang.Integer.parseInt(val)); break;
					case "visibility": block.getVisible().setValue(!"hidden".Equals(val)); break;
				}
			}
			if (width != null || height != null)
				block.setExtent(block.getExtent().dupWithOverrides(width, height));
		}

		/// <summary>The border and shading of a VML text box's style (border-*, background-color) are set on it.</summary>
		internal static void Add_ElementBorder_ElementShading(WordMLParser p, net.obteren.document.element.word.ElementTextbox textbox, string style)
		{
			string[] entries = style.Split(';');
			for (int i = 0; i < entries.Length; i++)
			{
				int colon = entries[i].IndexOf(':');
				if (colon <= 0)
					continue;
				string name = entries[i].Substring(0, colon).Trim();
				string val = entries[i].Substring(colon + 1).Trim();
				if (name.Equals("background-color") && val.Length > 0)
				{
					try
					{
						textbox.background = new net.obteren.document.Background("solid", null, new net.obteren.document.ColorProperty(new net.obteren.document.RgbProperty(val)));
					}
					catch (java.lang.NumberFormatException)
					{
					}
				}
			}
		}

		/// <summary>The images the theme part relates to (its fill and background blips) go into the document's pictures.</summary>
		internal virtual void saveThemeImages(net.obteren.document.Theme theme)
		{
			if (theme == null || docxFile == null || theme.getRelationshipsPart() == null)
				return;
			string themePart = theme.getFilename() == null ? "word/theme/theme1.xml" : theme.getFilename();
			for (java.util.Iterator it = theme.getRelationshipsPart().iterator(); it.hasNext(); )
			{
				Relationship rel = (Relationship)it.next();
				if (rel.getType() == null || !rel.getType().EndsWith("/image") || rel.getTarget() == null || rel.isExternal())
					continue;
				string path = partPath(themePart, rel.getTarget());
				byte[] data = docxFile.getFile(path);
				if (data != null)
					addPicture(path, net.obteren.format.htm.HtmlImage.stringToTypeNoError(path), data, false);
			}
		}
	
		/// <summary>The paragraph's numbering (w:numPr) ends: its list is in use.</summary>
		internal static void endNumPr(WordMLParser p) { p.endListPr(); }
		/// <returns> the template format an embedded object is read for. </returns>
		internal static int getDocTemplateFormat(WordMLParser p) { return p.doc.getHeader().getTemplateFormat(); }
		/// <summary>The embedded file of an OLE object is read into the document once per file.</summary>
		internal static void readEmbeddedFile(WordMLParser p, string rId)
		{
			BlockItem block = p.getTopBlock();
			Relationship rel = p.docxFile.getPartRelationship(rId);
			if (block == null || block.oleObject == null || rel == null || rel.getTarget() == null)
				return;
			string path = partPath(p.docxFile.getEntryFilename(), rel.getTarget());
			java.lang.Integer cached = (java.lang.Integer)p.embedCacheNames.get(path);
			if (cached == null)
			{
				byte[] data = p.docxFile.getFile(path);
				if (data == null)
					return;
				cached = java.lang.Integer.valueOf(p.doc.getHeader().addEmbed(path, data, rel));
				p.embedCacheNames.put(path, cached);
			}
			block.oleObject.setEmbedIndex(cached.intValue());
		}
	}
}
