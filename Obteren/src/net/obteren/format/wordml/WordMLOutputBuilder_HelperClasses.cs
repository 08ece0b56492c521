using java.lang;
using java.util;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.format.drawingml;
using net.obteren.util.xml;

namespace net.obteren.format.wordml
{
	public partial class WordMLOutputBuilder
	{
		private partial class DocState : Object
		{
			private ITinyWriteElement _bodyElem;
			private ITinyWriteElement _sectElem;
			private ITinyWriteElement _paraElem;
			private ITinyWriteElement _paraPropElem;
			private bool _restartLink;			// restart any link just copied (set before call addLinkPart)
			private bool _paraChar; // true if char states apply to para, not next text
			private bool _emptyPara; // true if the paragraph is empty and we need to stick in a blank char
			private bool _forceParaNext;
			private StringBuffer _textRun;
			private List _blockElem; // List<ITinyWriteElement>
			private ElementSection _sectState;
			private ElementPara _paraState;
			private ElementChar _charState;
			private ElementChar _charOut;
			private ElementLink _linkOn;
			internal WordMLOutputBuilder builder;

			/// <summary>
			/// Puts the saved writing state back onto the builder, including the link flags.
			/// </summary>
			public virtual void restore() {
				builder.bodyElem = _bodyElem;
				builder.sectElem = _sectElem;
				builder.paraElem = _paraElem;
				builder.paraPropElem = _paraPropElem;
				builder.sectState = _sectState;
				builder.paraState = _paraState;
				builder.charState = _charState;
				builder.charOut = _charOut;
				builder.paraChar = _paraChar;
				builder.emptyPara = _emptyPara;
				builder.forceParaNext = _forceParaNext;
				builder.linkOn = _linkOn;
				builder.restartLink = _restartLink;
				builder.textRun = _textRun;
				builder.blockElem = _blockElem;
			}

			public DocState(WordMLOutputBuilder builder) {
				this.builder = builder;
				_bodyElem = builder.bodyElem;
				_sectElem = builder.sectElem;
				_paraElem = builder.paraElem;
				_paraPropElem = builder.paraPropElem;
				_sectState = builder.sectState;
				_paraState = builder.paraState;
				// The char states are built anew, while the other fields keep the builder's
				// references, so the text run buffer and block list stay shared with the builder.
				_charState = new ElementChar(builder.charState);
				_charOut = new ElementChar(builder.charOut);
				_paraChar = builder.paraChar;
				_emptyPara = builder.emptyPara;
				_forceParaNext = builder.forceParaNext;
				_linkOn = builder.linkOn;
				_restartLink = builder.restartLink;
				_textRun = builder.textRun;
				_blockElem = builder.blockElem;
			}
		}

		//*********************************

		private partial class MarkPair : Object
		{
			internal WordMLOutputBuilder builder;
			public MarkPair(WordMLOutputBuilder builder, ElementMark mark) {
				this.builder = builder;
				this.mark = mark;
				// Each pair takes the builder's next mark id, so no two pairs share one.
				id = builder.nextMarkId++;
				markStart = true;
				markEnd = false;
			}

			public ElementMark mark;
			public int id;
			public bool markStart;
			public bool markEnd;
		}

		//*********************************

		private class TablePosition : Object
		{
			private ITinyWriteElement table;
			private ITinyWriteElement row;
			private ITinyWriteElement cell;
			private bool hasParaInCell;

			internal TablePosition(ITinyWriteElement parent) {
				this.table = parent.addElement("w:tbl");
				cell = null;
				row = null;
				hasParaInCell = false;
			}

			public virtual ITinyWriteElement getTable() {
				return table;
			}

			public virtual void setHasParaInCell(bool v) {
				hasParaInCell = v;
			}

			public virtual ITinyWriteElement addRow() {
				row = table.addElement("w:tr");
				return row;
			}

			/// <summary>
			/// addRow must have been called first, otherwise row is null. A new cell starts with no
			/// paragraph.
			/// </summary>
			public virtual ITinyWriteElement addCell() {
				hasParaInCell = false;
				cell = row.addElement("w:tc");
				return cell;
			}

			public virtual bool isHasParaInCell() {
				return hasParaInCell;
			}

			public virtual ITinyWriteElement getCell() {
				return cell;
			}

			public virtual ITinyWriteElement getRow() {
				return row;
			}
		}

		//*********************************


		// used to hold all the information about unique references within a story, such as number of
		// drawings and pictures, and used image/vector files
		private class StoryInfo : Object, OpenXmlOutputBuilder.IReferenceId
		{
			private int ridNum = 1; // starting index into rId's	

			private Map used_rIds = new HashMap(); // list of any rIds that are already used (will leave these alone and make sure never to use them)

			internal List listDrawings = new ArrayList(); // list of ElementDrawing
			internal List listCharts = new ArrayList(); // list of ElementChartBase
			internal List listPictures = new ArrayList(); // list of ElementPict
			internal List listObjects = new ArrayList();// list of ElementObject
			internal List listChoices = new ArrayList(); //list of ElementChoice
			internal List listFallbacks = new ArrayList(); //list of ElementFallback
			internal List listHyperlinks = new ArrayList(); // list of ElementLink
			internal List listShiftedElements = new ArrayList(); // used when header/footer split doesnt align inline elements nicely
			internal WordMLOutputBuilder builder;

			internal StoryInfo(WordMLOutputBuilder builder) {
				this.builder = builder;
			}

			/// <summary>
			/// Gives every picture, object, hyperlink and drawing file a fresh rId, in that order,
			/// replacing any id it already had.
			/// </summary>
			public virtual void normalize_rIdValues() {
				Iterator it = listPictures.iterator();
				while (it.hasNext()) {
					ElementPict ep = (ElementPict)it.next();
					ep.setId(getRId());
				}
				it = listObjects.iterator();
				while (it.hasNext()) {
					ElementObject eo = (ElementObject)it.next();
					eo.setOleId(getRId());
				}
				it = listHyperlinks.iterator();
				while (it.hasNext()) {
					ElementLink el = (ElementLink)it.next();
					el.set_rId(getRId());
				}
				it = listDrawings.iterator();
				while (it.hasNext()) {
					normalizeDrawing((ElementDrawing)it.next());
				}
			}

			/// <summary>
			/// Gives the content controls kept as XML (in the choices and fallbacks of the story) fresh
			/// w:id values, so copies of one control do not share an id.
			/// </summary>
			internal void createSdtIds() {
				Iterator it = listChoices.iterator();
				while (it.hasNext()) {
					net.obteren.document.element.word.ElementChoice choice = (net.obteren.document.element.word.ElementChoice)it.next();
					choice.setXml(newSdtIds(choice.getXml()));
				}
				it = listFallbacks.iterator();
				while (it.hasNext()) {
					net.obteren.document.element.word.ElementFallback fallback = (net.obteren.document.element.word.ElementFallback)it.next();
					fallback.setXml(newSdtIds(fallback.getXml()));
				}
			}

			private static string newSdtIds(string xml) {
				if (xml == null)
					return null;
				return global::System.Text.RegularExpressions.Regex.Replace(xml, "(<w:sdtPr\\b[^>]*>\\s*(?:<[^>]*>\\s*)*?<w:id\\s+w:val=\")(-?\\d+)(\")",
					m => m.Groups[1].Value + WordMLOutputBuilder.rnd.nextInt() + m.Groups[3].Value);
			}

			/// <summary>
			/// Gives the drawings of the story fresh wp:docPr ids, so a drawing repeated by the report
			/// keeps ids unique in the document.
			/// </summary>
			internal void createShapeIds() {
				Iterator it = listDrawings.iterator();
				while (it.hasNext()) {
					ElementDrawing drawing = (ElementDrawing)it.next();
					drawing.setXmlDrawing(WordMLOutputBuilder.ensureUniqueDocPrId(drawing.getXmlDrawing()));
				}
			}

			// make sure this rId for this type is not used
			public virtual void rId_InUse(string rId) {
				if (rId == null || rId.Length == 0) {
					return;
				}
				used_rIds.put(rId, "");
			}

			// create relationship IDs
			public virtual string getRId() {
				while (true) {
					string rId = "rId" + ridNum++;
					if (!used_rIds.containsKey(rId)) {
						used_rIds.put(rId, "");
						return rId;
					}
				}
			}

			/// <summary>
			/// The first object keeps its shape id; each later object with the same id gets a new
			/// one, which is recorded so it cannot clash with later ones.
			/// </summary>
			internal void normalizeOleShapeIds() {
				HashMap idMap = new HashMap();
				Iterator it = listObjects.iterator();
				while (it.hasNext()) {
					ElementObject eo = (ElementObject)it.next();
					if (!idMap.containsKey(eo.getShapeId())) {
						idMap.put(eo.getShapeId(), eo.getShapeId());
					}
					else {
						string uniqueId = ElementObject.createUniqueID(idMap, eo.getShapeId());
						eo.setShapeId(uniqueId);
						idMap.put(uniqueId, uniqueId);
					}
				}
			}

			internal void normalizeOleObjectIds() {
				HashMap idMap = new HashMap();
				Iterator it = listObjects.iterator();
				while (it.hasNext()) {
					ElementObject eo = (ElementObject)it.next();
					// Objects without an object id are left alone and are not counted as
					// duplicates.
					if (eo.getObjectID() == null) {
						continue;
					}
					if (!idMap.containsKey(eo.getObjectID())) {
						idMap.put(eo.getObjectID(), eo.getObjectID());
					}
					else {
						string uniqueId = ElementObject.createUniqueID(idMap, eo.getObjectID());
						eo.setObjectID(uniqueId);
						idMap.put(uniqueId, uniqueId);
					}
				}
			}

			private void normalizeDrawing(ElementDrawing ed) {
				// Both match collections start empty for each drawing.
				HashMap matchListPicturesDrawings = new HashMap(); // list of ids that are files and where used
				ArrayList matchPictureDrawings = new ArrayList();

				ArrayList newId = new ArrayList();

				// One new rId is reserved for each drawing file before the update, so the drawing
				// receives exactly as many ids as it has files.
				for (int cnt = 0; cnt < ed.getDrawingFiles().size(); cnt++) {
					newId.add(getRId());
				}

				// update the drawing and remove duplicates
				DrawingMLOutput.update(ed, matchListPicturesDrawings, matchPictureDrawings, newId, "wp", "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing", "//wp:docPr");
			}
		}

		//*********************************

		private class HeaderInfo : Object
		{
			private PageHeader hdr;
			private int type;
			private string id;

			public virtual string getId() {
				return id;
			}

			public virtual int getType() {
				return type;
			}

			public virtual PageHeader getHdr() {
				return hdr;
			}

			public HeaderInfo(PageHeader hdr, int type, string id) {
				this.hdr = hdr;
				this.type = type;
				this.id = id;
			}
		}
	}
}
