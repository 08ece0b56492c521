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
			private dkt()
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
	}
}
