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
		internal class dkt : java.lang.Object
		{
			internal dkt()
			{
			}
		}

		/// <summary>
		/// The synthetic parameter of the package-access constructors of the later nested classes (always
		/// null).
		/// </summary>
		internal sealed class AccessMarker : dkt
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
				return new net.obteren.document.TextDirection(net.obteren.document.TextDirection.UPWARDS);
			else if (orientValue.Equals("lrTb"))
				return new net.obteren.document.TextDirection(net.obteren.document.TextDirection.LEFT_RIGHT);
			else if (orientValue.Equals("lrTbV"))
				return new net.obteren.document.TextDirection(net.obteren.document.TextDirection.LEFT_RIGHT_VERT);
			else if (orientValue.Equals("tbLrV"))
				return new net.obteren.document.TextDirection(net.obteren.document.TextDirection.TOP_BOTTOM_LEFT_RIGHT_VERT);
			else if (orientValue.Equals("tbRl"))
				return new net.obteren.document.TextDirection(net.obteren.document.TextDirection.TOP_BOTTOM);
			else if (orientValue.Equals("tbRlV"))
				return new net.obteren.document.TextDirection(net.obteren.document.TextDirection.TOP_BOTTOM_VERT);
			// Any orientation string not listed above trips the assertion. If assertions do not
			// throw, the fallback is top-to-bottom, the same as "tbRl".
			net.obteren.util.AssertException._assert(false);
			return new net.obteren.document.TextDirection(net.obteren.document.TextDirection.TOP_BOTTOM);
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
			tocHyperLinksInUse = new java.util.ArrayList();
			embedFontMap = new java.util.HashMap();
			skipLevel = -1;
			defaultDPI = properties.getInt("default.image.dpi");
			parseEmbeddedFonts = properties.getBoolean("use.embedded-fonts");
			// The first paragraph state writes into the document body.
			ParaStatus status = new ParaStatus((dkt)null);
			ParaStatus.setBodyOn(status, doc.getBody());
			paraStatusStack.add(status);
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
			putRoot("application/vnd.openxmlformats-officedocument.wordprocessingml.settings+xml", "w:settings", new DocumentSettingsControl(null));
			putRoot("application/vnd.openxmlformats-officedocument.wordprocessingml.fontTable+xml", "w:fonts", new FontTableControl());
			putRoot("application/vnd.openxmlformats-officedocument.wordprocessingml.footnotes+xml", "w:footnotes", new FootnotesControl(null));
			putRoot("application/vnd.openxmlformats-officedocument.wordprocessingml.header+xml", "w:hdr", new hdrControl(null));
			putRoot("application/vnd.openxmlformats-officedocument.wordprocessingml.footer+xml", "w:ftr", new ftrControl(null));
			putRoot("application/vnd.openxmlformats-package.core-properties+xml", "cp:coreProperties", new CoreFilePropertiesControl(null));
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
				throw new TemplateParseException(te, 2, getStackPath(), numElements);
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
		internal static java.util.Map bclw(WordMLParser parser, java.util.Map map)
		{
			parser.setProcessControl(map);
			return map;
		}

		internal virtual void pushControl(java.util.Map map)
		{
			setProcessControl(map);
		}

		internal virtual void pushControls(java.util.Map map)
		{
			setProcessControl(map);
		}

		internal virtual void updateControl(java.util.Map map)
		{
			setProcessControl(map);
		}

		internal static void setControls(WordMLParser parser, java.util.Map map)
		{
			parser.setProcessControl(map);
		}

		/// <returns> the paragraph state in effect (the top of the stack). </returns>
		internal static ParaStatus bcme(WordMLParser parser)
		{
			return parser.paraStatusOn(0);
		}

		internal static ParaStatus getParaStatus(WordMLParser parser)
		{
			return parser.paraStatusOn(0);
		}

		/// <returns> the reader of the part, which captures fragments of its XML. </returns>
		internal static net.obteren.env.xml.TinyReadDocument bclu(WordMLParser parser)
		{
			return parser.reader;
		}

		internal net.obteren.env.xml.TinyReadDocument buffer
		{
			get { return reader; }
		}

		internal net.obteren.env.xml.TinyReadDocument fragment
		{
			get { return reader; }
		}

		internal net.obteren.env.xml.TinyReadDocument fragments
		{
			get { return reader; }
		}

		internal net.obteren.env.xml.TinyReadDocument output
		{
			get { return reader; }
		}

		internal net.obteren.env.xml.TinyReadDocument xmlContentParser
		{
			get { return reader; }
		}

		internal static net.obteren.env.xml.TinyReadDocument getFragment(WordMLParser parser)
		{
			return parser.reader;
		}

		internal static net.obteren.env.xml.TinyReadDocument getFragmentBuilder(WordMLParser parser)
		{
			return parser.reader;
		}

		internal static net.obteren.env.xml.TinyReadDocument getFragmentWriter(WordMLParser parser)
		{
			return parser.reader;
		}

		/// <returns> the number of elements read (the position reported in errors). </returns>
		internal static int bcpa(WordMLParser parser)
		{
			return parser.numElements;
		}

		internal static int getLineNumber(WordMLParser parser)
		{
			return parser.numElements;
		}

		internal int lineNbr
		{
			get { return numElements; }
		}

		internal int lineNumber
		{
			get { return numElements; }
		}

		internal int sdtPrPosition
		{
			get { return numElements; }
		}

		internal static net.obteren.env.Logger bcms()
		{
			return log;
		}

		internal static net.obteren.env.Logger getLogger()
		{
			return log;
		}

		/// <returns> true unless the value is an off value (false, off, 0); a missing value is on. </returns>
		internal static bool bcnm(string val)
		{
			return val == null || !(val.Equals("false") || val.Equals("off") || val.Equals("0"));
		}

		internal static bool isOn(string val)
		{
			return bcnm(val);
		}

		internal static bool isTrue(string val)
		{
			return bcnm(val);
		}

		internal static bool parseOnOff(string val)
		{
			return bcnm(val);
		}

		internal static bool parseBoolean(string val)
		{
			return bcnm(val);
		}

		internal static bool convWordmlBool(string val)
		{
			return bcnm(val);
		}

		internal static bool val(string val)
		{
			return bcnm(val);
		}

		// The borders collected from a border element (pBdr, tcBorders, pgBorders...) until it ends.
		internal static net.obteren.document.Border bcoc(WordMLParser p, net.obteren.document.Border b) { p.brdrLeft = b; return b; }
		internal static net.obteren.document.Border bcod(WordMLParser p, net.obteren.document.Border b) { p.brdrTop = b; return b; }
		internal static net.obteren.document.Border bcoe(WordMLParser p, net.obteren.document.Border b) { p.brdrRight = b; return b; }
		internal static net.obteren.document.Border bcof(WordMLParser p, net.obteren.document.Border b) { p.brdrBottom = b; return b; }
		internal static net.obteren.document.Border bcog(WordMLParser p, net.obteren.document.Border b) { p.brdrHorizontal = b; return b; }
		internal static net.obteren.document.Border bcoh(WordMLParser p, net.obteren.document.Border b) { p.brdrVertical = b; return b; }
		internal static net.obteren.document.Border bcoi(WordMLParser p, net.obteren.document.Border b) { p.brdrBetween = b; return b; }
		internal static net.obteren.document.Border bcoj(WordMLParser p) { return p.brdrLeft; }
		internal static net.obteren.document.Border bcok(WordMLParser p) { return p.brdrTop; }
		internal static net.obteren.document.Border bcol(WordMLParser p) { return p.brdrRight; }
		internal static net.obteren.document.Border bcom(WordMLParser p) { return p.brdrBottom; }
		internal static net.obteren.document.Border bcon(WordMLParser p) { return p.brdrHorizontal; }
		internal static net.obteren.document.Border bcoo(WordMLParser p) { return p.brdrVertical; }
		internal static net.obteren.document.Border bcop(WordMLParser p) { return p.brdrBetween; }
		internal static string bctd(WordMLParser p, string display) { p.brdrDisplay = display; return display; }
		internal static string bcte(WordMLParser p, string offsetFrom) { p.brdrOffsetFrom = offsetFrom; return offsetFrom; }
		internal static string bctf(WordMLParser p) { return p.brdrDisplay; }
		internal static string bctg(WordMLParser p) { return p.brdrOffsetFrom; }

		/// <summary>Reads a border side (w:top, w:left...): style, width (eighths of a point), colour, space, shadow and frame.</summary>
		internal static net.obteren.document.Border bcoq(WordMLParser parser, OfficeMLParserBase.OfficeMLAttributes attrs)
		{
			string val = attrs.getValue("w:val");
			string sz = attrs.getValue("w:sz");
			string color = attrs.getValue("w:color");
			string space = attrs.getValue("w:space");
			net.obteren.document.ColorProperty colorProp = null;
			if (color != null || attrs.getValue("w:themeColor") != null)
				colorProp = new net.obteren.document.ColorProperty(color == null || color.Equals("auto") ? "000000" : color, attrs.getValue("w:themeColor"),
					net.obteren.document.ColorProperty.convertDocxThemeTint(attrs.getValue("w:themeTint")), net.obteren.document.ColorProperty.convertDocxThemeShade(attrs.getValue("w:themeShade")));
			java.lang.Boolean frame = attrs.getValue("w:frame") == null ? null : java.lang.Boolean.valueOf(bcnm(attrs.getValue("w:frame")));
			java.lang.Boolean shadow = attrs.getValue("w:shadow") == null ? null : java.lang.Boolean.valueOf(bcnm(attrs.getValue("w:shadow")));
			java.lang.Integer spaceVal = space == null ? null : java.lang.Integer.valueOf(java.lang.Integer.parseInt(space));
			return net.obteren.document.Border.fromDocx(val == null ? "none" : val, sz == null ? 0 : java.lang.Integer.parseInt(sz), colorProp, frame, shadow, spaceVal);
		}

		// The static control maps, by the names the controls call them.
		internal static java.util.Map bcmf() { return hdrMap; }
		internal static java.util.Map bclz() { return numberingMap; }
		internal static java.util.Map bcmx() { return listMap; }
		internal static java.util.Map bcnb() { return numMap; }
		internal static java.util.Map bcqn() { return inlineMap; }
		internal static java.util.Map bcnq() { return latentStylesMap; }
		internal static java.util.Map bcny() { return numPrMap; }
		internal static java.util.Map bcqy() { return nvPicPrMap; }
		internal static java.util.Map bcrk() { return objectMap; }
		internal static java.util.Map bcts() { return pathMap; }
		internal static java.util.Map bctr() { return pathLstMap; }
		internal static java.util.Map bcob() { return pBdrMap; }
		internal static java.util.Map bcpp() { return pMap; }
		internal static java.util.Map bcqx() { return picMap; }
		internal static java.util.Map bcrm() { return pictMap; }
		internal static java.util.Map bcoz() { return rMap; }
		internal static java.util.Map bcpc() { return rPrMap; }
		internal static java.util.Map bcnp() { return rPrMap; }
		internal static java.util.Map bcst() { return tcprTbStyleMap; }
		internal static java.util.Map bcsr() { return tcMap; }
		internal static java.util.Map bcsu() { return tcMarMap; }
		internal static java.util.Map bcss() { return tcPrMap; }
		internal static java.util.Map bctj() { return xfrmMap; }
		internal static java.util.Map bcqu() { return aExtMap; }
		internal static java.util.Map bcqt() { return aExtLstMap; }
		internal static java.util.Map bcqr() { return wpDocPrMap; }
		internal static java.util.Map bclv() { return appPropertiesMap; }
		internal static java.util.Map bctt() { return ptMap; }

		// The parser state the controls read, by the names they call it.

		/// <summary>The section whose properties are being read (the document's section until a sectPr starts a new one).</summary>
		private net.obteren.document.element.ElementSection sectOn;

		internal static net.obteren.document.element.ElementSection bcsx(WordMLParser p) { return p.sectOn != null ? p.sectOn : p.doc.getHeader().getSection(); }
		internal static net.obteren.document.element.ElementSection getCurrentSection(WordMLParser p) { return bcsx(p); }
		internal static net.obteren.document.element.ElementSection getSectionCursor(WordMLParser p) { return bcsx(p); }
		internal net.obteren.document.element.ElementSection mSection { get { return bcsx(this); } }
		internal net.obteren.document.element.ElementSection curSection { get { return bcsx(this); } }
		internal net.obteren.document.element.ElementSection currentSection { get { return bcsx(this); } }

		internal static net.obteren.document.FontAttributes bcmq(WordMLParser p) { return p.fontOn; }
		internal static net.obteren.document.FontAttributes getFont(WordMLParser p) { return p.fontOn; }
		internal static net.obteren.document.FontAttributes getFontOn(WordMLParser p) { return p.fontOn; }
		internal net.obteren.document.FontAttributes curFont { get { return fontOn; } set { fontOn = value; } }
		internal static bool bcmr(WordMLParser p) { return p.parseEmbeddedFonts; }
		internal static bool setEmbedFonts(WordMLParser p, bool v) { p.parseEmbeddedFonts = v; return v; }

		internal static net.obteren.document.ParaSubList bcnj(WordMLParser p) { return p.subListOn; }
		internal static net.obteren.document.ParaSubList currentLevel(WordMLParser p) { return p.subListOn; }
		internal net.obteren.document.ParaSubList currentListLvl { get { return subListOn; } set { subListOn = value; } }
		internal static net.obteren.document.ParaListIndex bcmy(WordMLParser p, net.obteren.document.ParaListIndex v) { p.listIndexOn = v; return v; }
		internal static net.obteren.document.ParaListIndex bcmz(WordMLParser p) { return p.listIndexOn; }
		internal net.obteren.document.ParaListIndex currentListIndex { get { return listIndexOn; } set { listIndexOn = value; } }
		internal static net.obteren.document.ParaListIndex currentListOverride(WordMLParser p) { return p.listIndexOn; }
		internal static java.util.Map bcmw(WordMLParser p) { return p.listIdMap; }
		internal static java.util.Map bcna(WordMLParser p) { return p.listIlfoMap; }
		internal static net.obteren.document.ParaList getListOn(WordMLParser p) { return p.listOn; }
		internal static net.obteren.document.ParaList currentAbstractList(WordMLParser p) { return p.listOn; }
		internal net.obteren.document.ParaList currentList { get { return listOn; } set { listOn = value; } }
		internal virtual net.obteren.document.ParaList getParaList() { return listOn; }
		internal virtual void setParaList(net.obteren.document.ParaList list) { listOn = list; }

		internal static net.obteren.document.ParaStyle bcnt(WordMLParser p) { return p.styleOn; }
		internal static net.obteren.document.ParaStyle getStyleOn(WordMLParser p) { return p.styleOn; }
		internal static net.obteren.document.ParaStyle getCurrentStyle(WordMLParser p) { return p.styleOn; }
		internal static net.obteren.document.ParaStyle setCurrentStyle(WordMLParser p, net.obteren.document.ParaStyle v) { p.styleOn = v; return v; }
		internal net.obteren.document.ParaStyle currentStyle { get { return styleOn; } }
		internal net.obteren.document.ParaStyle mCurStyle { get { return styleOn; } }
		internal static net.obteren.document.TableStyle bcnw(WordMLParser p) { return p.tableStyleOn; }
		internal static bool bcnu(WordMLParser p) { return p.inDocDefaults; }
		internal static bool isInDocDefaults(WordMLParser p) { return p.inDocDefaults; }
		internal static bool setInDocDefaults(WordMLParser p, bool v) { p.inDocDefaults = v; return v; }
		internal static net.obteren.document.element.word.FootnoteProperty getFootnoteProperty(WordMLParser p) { return p.footnotePropOn; }

		/// <returns> the field being read (the top of the field stack), or null. </returns>
		internal static FieldStatus bcpf(WordMLParser p) { return p.fieldStatusStack.size() == 0 ? null : (FieldStatus)p.fieldStatusStack.getLast(); }
		internal FieldStatus fieldStatus { get { return bcpf(this); } }
		internal virtual void pushFieldStatus(FieldStatus status) { fieldStatusStack.add(new FieldStatus(status)); }
		internal static java.util.LinkedList bcpr(WordMLParser p) { return p.paraStatusStack; }
		internal ParaStatus paraStatus { get { return paraStatusOn(0); } }
		internal virtual void pushParaStatus(ParaStatus status) { paraStatusStack.add(new ParaStatus(status, (dkt)null)); }
		internal virtual void popStatus() { paraStatusStack.removeLast(); }
		internal static void popParaStatus(WordMLParser p) { p.paraStatusStack.removeLast(); }
		internal virtual void popParaStatus() { paraStatusStack.removeLast(); }
		/// <returns> the content control being read (the top of the stack), or null. </returns>
		internal static SdtStatus bcpt(WordMLParser p) { return p.sdtStatusStack.size() == 0 ? null : (SdtStatus)p.sdtStatusStack.getLast(); }
		internal SdtStatus sdtStatus { get { return bcpt(this); } }
		internal virtual void pushSdtStatus(SdtStatus status) { sdtStatusStack.add(status == null ? new SdtStatus((dkt)null) : new SdtStatus(status, (dkt)null)); }

		/// <summary>A header, footer or footnote starts: the paragraph state is saved and a copy of it used.</summary>
		internal static void bcmb(WordMLParser p) { p.paraStatusStack.add(new ParaStatus(p.paraStatusOn(0), (dkt)null)); }
		internal static void pushParagraphState(WordMLParser p) { bcmb(p); }
		/// <summary>The saved paragraph state is put back.</summary>
		internal static void bcmi(WordMLParser p) { p.paraStatusStack.removeLast(); }
		internal static void popParagraphState(WordMLParser p) { bcmi(p); }
		/// <summary>The table level is saved with the paragraph state; a story starts outside tables.</summary>
		internal static void bcmc(WordMLParser p) { p.tableLevelSaved.push(java.lang.Integer.valueOf(p.tableLevel)); p.tableLevel = 0; }
		internal static void pushTableState(WordMLParser p) { bcmc(p); }
		internal static void bcmh(WordMLParser p) { p.tableLevel = ((java.lang.Integer)p.tableLevelSaved.pop()).intValue(); }
		internal static void popTableState(WordMLParser p) { bcmh(p); }
		/// <summary>The open marks are saved with the paragraph state; a story starts with none.</summary>
		internal static void bcmd(WordMLParser p) { p.marksSaved.push(new java.util.ArrayList(p.marksOn)); }
		internal static void pushRunState(WordMLParser p) { bcmd(p); }
		internal static void bcmg(WordMLParser p) { p.marksOn = (java.util.ArrayList)p.marksSaved.pop(); }
		internal static void popRunState(WordMLParser p) { bcmg(p); }
		private readonly java.util.Stack tableLevelSaved = new java.util.Stack();
		private readonly java.util.Stack marksSaved = new java.util.Stack();
		internal int getTableLevel() { return tableLevel; }

		/// <returns> the block (picture, shape, chart...) being read, or null. </returns>
		internal virtual BlockItem getTopBlock() { return blocks.size() == 0 ? null : (BlockItem)blocks.get(blocks.size() - 1); }
		internal virtual net.obteren.document.element.drawing.ElementShape getTopShape() { BlockItem b = getTopBlock(); return b == null ? null : b.shapeOn; }
		internal static BlockItem bcqf(WordMLParser p) { return p.getTopBlock(); }
		internal static BlockItem getBlockItem(WordMLParser p) { return p.getTopBlock(); }
		internal static BlockItem getPictStatus(WordMLParser p) { return p.getTopBlock(); }
		internal static BlockItem shapeState(WordMLParser p) { return p.getTopBlock(); }
		internal BlockItem blockItem { get { return getTopBlock(); } }
		internal BlockItem blockItemOn { get { return getTopBlock(); } }
		internal BlockItem shaping { get { return getTopBlock(); } }
		internal BlockItem pic { get { return getTopBlock(); } }
		internal BlockItem pictStatus { get { return getTopBlock(); } }
		/// <summary>A block starts: it is pushed and returned.</summary>
		internal static BlockItem bcqk(WordMLParser p) { BlockItem b = new BlockItem(); p.blocks.add(b); return b; }
		/// <summary>The block ends.</summary>
		internal static void bcqm(WordMLParser p) { p.blocks.remove(p.blocks.size() - 1); }
		internal static net.obteren.document.element.drawing.ElementShape bcqz(WordMLParser p) { return p.getTopShape(); }
		internal static net.obteren.document.element.drawing.ElementShape getShape(WordMLParser p) { return p.getTopShape(); }
		internal net.obteren.document.element.drawing.ElementShape shape { get { return getTopShape(); } }
		internal net.obteren.document.element.drawing.ElementShape curShape { get { return getTopShape(); } }
		internal net.obteren.document.element.drawing.ElementShape shapeOn { get { return getTopShape(); } }
		internal static net.obteren.document.element.drawing.ElementGroupShape bcra(WordMLParser p) { BlockItem b = p.getTopBlock(); return b == null ? null : b.groupShapeOn; }
		internal static net.obteren.document.element.ElementBlock bcti(WordMLParser p) { return p.getElementBlock(); }
		internal static java.util.Stack bctl(WordMLParser p) { return p.colorables; }
		internal java.util.Stack currControl { get { return colorables; } }
		internal java.util.Stack colorableProps { get { return colorables; } }
		internal java.util.Stack propStack { get { return colorables; } }
		internal java.util.Stack fillStack { get { return fillables; } }
		internal int dpi { get { return defaultDPI; } }
		internal int unitConversion { get { return defaultDPI; } }

		// The picture being read from binary data (w:binData) or a blip.
		internal static string bcqs(WordMLParser p, string name) { p.pictName = name; return name; }
		internal static string bcrp(WordMLParser p) { return p.pictName; }
		internal static java.io.ByteArrayOutputStream bcro(WordMLParser p, java.io.ByteArrayOutputStream v) { p.pictData = v; return v; }
		internal static java.io.ByteArrayOutputStream bcrq(WordMLParser p) { return p.pictData; }
		internal static java.util.Map bcrr(WordMLParser p) { return p.pictCacheNames; }

		/// <returns> the permission start or end read from the attributes (recalc tells where it is). </returns>
		internal static net.obteren.document.element.word.ElementPermStart bcsd(OfficeMLParserBase.OfficeMLAttributes atts, int recalc) { return buildPermStart(atts, recalc); }
		internal static net.obteren.document.element.word.ElementPermEnd bcse(OfficeMLParserBase.OfficeMLAttributes atts, int recalc) { return buildPermEnd(atts, recalc); }
		internal static net.obteren.document.element.word.ElementPermStart parsePermStart(OfficeMLParserBase.OfficeMLAttributes atts, int recalc) { return buildPermStart(atts, recalc); }
		internal static net.obteren.document.element.word.ElementPermEnd parsePermEnd(OfficeMLParserBase.OfficeMLAttributes atts, int recalc) { return buildPermEnd(atts, recalc); }
		internal static net.obteren.document.element.word.ElementPermStart ToPermStart(OfficeMLParserBase.OfficeMLAttributes atts, int recalc) { return buildPermStart(atts, recalc); }
		internal static net.obteren.document.element.word.ElementPermEnd ToPermEnd(OfficeMLParserBase.OfficeMLAttributes atts, int recalc) { return buildPermEnd(atts, recalc); }
}
}
