/*
 * Element is the abstract base of the document node tree. Each node has a type code from getType,
 * a status byte, a reference id drawn from a shared counter, prev/next sibling links, a parent
 * link and an optional DocHeader. Upward searches (getParentOfType, getNumParents, findDocHeader)
 * follow parent links. recurseResetLayout walks down through bodies, tables and cells to reset
 * layout and merge adjacent text. Static helpers scale coordinates relative to a section's
 * margins, and copyBody and duplicate apply the copy modes.
 */
using System;
using System.Runtime.Serialization;
using System.Security;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.format;
using net.obteren.report.data.exception;
using net.obteren.tags;
using net.obteren.xmlreport;
using Object = java.lang.Object;

namespace net.obteren.document.element
{

	[System.Serializable]
	[Implements(new string[] { "java.io.Serializable" })]
	public abstract class Element : Object, java.io.Serializable.__Interface, ISerializable
	{
		// Type codes returned by getType. getParentOfType compares ancestors against these, and
		// findDocHeader asks for TYPE_DOCUMENT by its value 0.
		public const int TYPE_DOCUMENT = 0;
		public const int TYPE_BREAK = 1;
		public const int TYPE_CELL = 2;
		public const int TYPE_CHAR = 3;
		public const int TYPE_EOLN = 4;
		public const int TYPE_FIELD = 5;
		public const int TYPE_PARA = 6;
		public const int TYPE_PICT = 7;
		public const int TYPE_TAB = 8;
		public const int TYPE_TEXT = 9;
		public const int TYPE_EXT = 11;
		public const int TYPE_LINK = 12;
		public const int TYPE_LINK_END = 13;
		public const int TYPE_TABLE = 15;
		public const int TYPE_ROW = 16;
		public const int TYPE_TABLE_END = 17;
		public const int TYPE_ROW_END = 18;
		public const int TYPE_CELL_END = 19;
		public const int TYPE_SECTION = 20;
		public const int TYPE_HEADER = 21;
		public const int TYPE_HEADER_END = 22;
		public const int TYPE_MARK = 23;
		public const int TYPE_MARK_END = 24;
		public const int TYPE_FIELD_END = 25;
		public const int TYPE_PDF = 26;
		public const int TYPE_WORKBOOK = 27;
		public const int TYPE_WORKSHEET = 28;
		public const int TYPE_TEXTBOX = 29;
		public const int TYPE_TEXTBOX_END = 30;
		public const int TYPE_CONTENT_CONTROL = 31;
		public const int TYPE_CHART = 32;
		public const int TYPE_CONTENT_CONTROL_END = 33;
		public const int TYPE_CONTENT_CONTROL_TAG = 34;
		public const int TYPE_PARA_END = 35;
		public const int TYPE_IMPORT_START = 36;
		public const int TYPE_IMPORT_END = 37;
		public const int TYPE_CHART_NATIVE = 38;
		public const int TYPE_ALTERNATE_CONTENT = 39;
		public const int TYPE_ALTERNATE_CONTENT_END = 40;
		public const int TYPE_CHOICE = 41;
		public const int TYPE_CHOICE_END = 42;
		public const int TYPE_FALLBACK = 43;
		public const int TYPE_FALLBACK_END = 44;
		public const int TYPE_OBJECT = 45;
		public const int TYPE_DRAWING = 46;
		public const int TYPE_FOOTNOTE_REFERENCE = 47;
		public const int TYPE_FOOTNOTE = 48;
		public const int TYPE_FOOTNOTE_REF = 49;
		public const int TYPE_FOOTNOTE_END = 50;
		public const int TYPE_FOOTNOTES_DOC = 51;
		public const int TYPE_FOOTNOTES_DOC_END = 52;
		public const int TYPE_PERM_START = 53;
		public const int TYPE_PERM_END = 54;
		public const int TYPE_SYMBOL = 55;
		public const int TYPE_FOOTNOTES_BLOCK = 56;
		public const int TYPE_FOOTNOTES_BLOCK_END = 57;
		public const int TYPE_PAGE_HEADER = 58;
		public const int TYPE_SHAPE = 59;
		public const int TYPE_SHAPE_END = 60;
		public const int TYPE_GROUP_SHAPE = 61;
		public const int TYPE_GROUP_SHAPE_END = 62;
		public const int TYPE_SECTION_END = 63;
		public const int TYPE_PPTX_CONNECTOR_SHAPE = 64;

		// Values for the status byte. A new element starts at 0, which is none of these.
		public const byte FF_STATUS_NEXT_PAGE = 1;
		public const byte FF_STATUS_PARTIAL = 2;
		public const byte FF_STATUS_ON_PAGE = 3;
		public const byte FF_STATUS_MAYBE = 4;

		// Counter shared by every element. The default and copy constructors each take its current
		// value and then increment it, so ids handed out this way start at 1.
		private static int nextReferenceId = 1;

		// Modes accepted by copyBody. Any other value, 2 included, makes copyBody throw.
		public const int COPY_MODE_NEW = 0;
		public const int COPY_MODE_SHALLOW_ASSIGN = 1;
		public const int COPY_MODE_DEEP_DUPLICATE = 3;

		private byte status = 0;
		// Sibling links change only through _setPrev/_setNext or the stored-state constructor. The
		// copy constructor leaves them null, so a copy starts unlinked.
		private Element prev;
		private Element next;
		private int referenceId;
		// Followed by every upward search. The copy constructor copies it, so a copy reports the
		// same parent as its source.
		private Element parent;
		private DocHeader docHeader;

		public abstract int getType();

		// Java declares duplicate abstract here and each class returns its own type; the converted
		// classes hold that narrower duplicate beside an IKVM bridge under a hashed name, which is
		// the override of this one. A class may instead override duplicate itself.
		public virtual Element duplicate(int copyMode, int copyFlags)
		{
			return __nc300ce21ddeb9bdf232e1829(copyMode, copyFlags);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
		public virtual Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Reached when a class overrides neither duplicate nor this method. The error names
			// the concrete class.
			throw new IncompatibleClassChangeError(new StringBuilder().append(getClass().getName()).append(".duplicate is abstract").toString());
		}

		public virtual Element getParent()
		{
			return this.parent;
		}

		// Lookup order: the element's own header first, then the nearest Document ancestor's
		// header, then the root's getHdr. A Document that is found returns its header as is, even
		// null, with no fallback to the root.
		public virtual DocHeader findDocHeader()
		{
			if (this.docHeader != null)
			{
				return this.docHeader;
			}
			Document localDocument = (Document) getParentOfType(0);
			if (localDocument != null)
			{
				return localDocument.getHeader();
			}
			if (this.parent != null)
			{
				Element localElement = this.parent;
				// Climbs until getParent returns null; that element is the root.
				while (localElement.getParent() != null)
				{
					localElement = localElement.getParent();
				}
				return localElement.getHdr();
			}
			return null;
		}

		public virtual int getReferenceId()
		{
			return this.referenceId;
		}

		// The search starts at the parent, so the element itself never matches. Returns null when
		// no ancestor has the type.
		public virtual Element getParentOfType(int type)
		{
			Element localElement = this.parent;
			while (localElement != null)
			{
				if (localElement.getType() == type)
				{
					return localElement;
				}
				localElement = localElement.getParent();
			}
			return null;
		}

		public static int scaleWidth(int width, double scale)
		{
			// Adding 0.5 before the truncating conversion rounds halves up for positive values.
			// Example: width 10 at scale 1.25 gives 12.5, then 13.0, then 13.
			return ByteCodeHelper.d2i(width * scale + 0.5D);
		}

		public virtual Element getPrev()
		{
			return this.prev;
		}

		public virtual Element getNext()
		{
			return this.next;
		}

		public virtual DocHeader getHdr()
		{
			return this.docHeader;
		}

		// Looks only at the paragraph's direct body, not inside nested elements. Returns null when
		// that body has no ElementChar.
		public static ElementChar getFirstChar(ElementPara paragraph)
		{
			Iterator localIterator = paragraph.getElementBody().iterator();
			while (localIterator.hasNext())
			{
				Element localElement = (Element) localIterator.next();
				if ((localElement is ElementChar))
				{
					return (ElementChar) localElement;
				}
			}
			return null;
		}

		public virtual void resetLayout()
		{

		}
	
		// Bodies and cells reach the shared loop below. Tables handle their rows here and return,
		// and any other element resets only itself.
		public virtual void recurseResetLayout()
		{
			DocIterator localDocIterator;
			if ((this is IElementBody))
			{
				IElementBody localIElementBody = (IElementBody) this;
				resetLayout();
				localDocIterator = new DocIterator(localIElementBody.getElementBody());
			}
			else if ((this is ElementTable))
			{
				resetLayout();
				ElementTable localElementTable = (ElementTable) this;
				// Set to 1 once a row of zero width is met. That row is still reset together with
				// its cells, but the loop stops before the next row. Example: row widths 100, 0,
				// 80 reset rows 0 and 1 only.
				int i = 0;
				for (int l = 0; l < localElementTable.getNumRows(); l++)
				{
					if (i != 0)
					{
						break;
					}
					ElementRow localElementRow = localElementTable.getRow(l);
					if (localElementRow.getRect().width == 0)
					{
						i = 1;
					}
					localElementRow.resetLayout();
					Iterator localIterator = localElementRow.getCellTableIterator();
					while (localIterator.hasNext())
					{
						((ElementCell) localIterator.next()).recurseResetLayout();
					}
				}
				return;
			}
			else if ((this is ElementCell))
			{
				resetLayout();
				ElementCell localElementCell = (ElementCell) this;
				localDocIterator = new DocIterator(localElementCell.getBody());
			}
			else
			{
				resetLayout();
				return;
			}
			// Holds the text element that later plain text may merge into. Any non-text element
			// clears it, and so does a position the iterator reports as just added.
			ElementText localElementText = null;
			while (localDocIterator.hasNext())
			{
				Element localElement = localDocIterator.next();
				if (localDocIterator.isJustAdded())
				{
					localElementText = null;
				}
				int j;
				switch (localElement.getType())
				{
					case TYPE_BREAK: 
						j = ((ElementBreak) localElement).getBreakType();
						// Breaks of type 2, 3 or 5 are removed from the body. continue skips
						// resetLayout for them and leaves the merge target unchanged.
						if ((j == 2) || (j == 5) || (j == 3))
						{
							localDocIterator.remove();
							continue;
						}
						localElementText = null;
						break;
					case TYPE_EOLN: 
						// An eoln whose break value is 2 is removed in the same way.
						if (((ElementEoln) localElement).getBreak() == 2)
						{
							localDocIterator.remove();
							continue;
						}
						localElementText = null;
						break;
					case TYPE_TEXT: 
						ElementText localElementText1 = (ElementText) localElement;
						// Text merges into the previous text only when neither is volatile.
						// Example: non-volatile "ab" then non-volatile "cd" leave one element
						// holding "abcd", and the second is removed. A volatile text starts a new
						// run, and so does the text after it.
						if ((localElementText1.isVolatile()) || (localElementText == null) || (localElementText.isVolatile()))
						{
							localElementText = localElementText1;
						}
						else
						{
							localElementText.getBuffer().append(localElementText1.getText());
							localDocIterator.remove();
							continue;
						}
						break;
					default: 
						localElementText = null;
						break;
				}
				// Only kept elements reach this point. Nested elements get resetLayout, not
				// recurseResetLayout, so their own bodies are not walked.
				localElement.resetLayout();
			}
		}

		public virtual void clearCache()
		{

		}

		protected internal static int scaleX(ElementSection section, int x, double scale)
		{
			if (section == null)
			{
				TRAP.trap();
				return ByteCodeHelper.d2i(x * scale + 0.5D);
			}
			// Values at or before the left margin, or past paper width minus the right margin,
			// stay unchanged. Inside, only the offset from the left margin is scaled. Example:
			// margin 100, x 300, scale 0.5 gives 100 + d2i(100.5) = 200.
			if ((x <= section.getMarginLeft()) || (section.getPaperWidth().getValue() - section.getMarginRight() < x))
			{
				return x;
			}
			return section.getMarginLeft() + ByteCodeHelper.d2i((x - section.getMarginLeft()) * scale + 0.5D);
		}

		protected internal static int scaleY(ElementSection section, int y, double scale)
		{
			if (section == null)
			{
				TRAP.trap();
				return ByteCodeHelper.d2i(y * scale + 0.5D);
			}
			// Vertical counterpart of scaleX, using the top and bottom margins and the paper
			// height.
			if ((y <= section.getMarginTop()) || (section.getPaperHeight().getValue() - section.getMarginBottom() < y))
			{
				return y;
			}
			return section.getMarginTop() + ByteCodeHelper.d2i((y - section.getMarginTop()) * scale + 0.5D);
		}

		protected internal Element()
		{
			this.referenceId = (nextReferenceId++);
		}

		// The copy gets a new id and shares status, parent and header with its source. Its sibling
		// links stay null.
		protected internal Element(Element src)
		{
			this.referenceId = (nextReferenceId++);
			this.status = src.status;
			this.parent = src.parent;
			this.docHeader = src.docHeader;
		}

		// Builds an element from its stored state. A null field keeps the default, except that an
		// element stored with no id gets a fresh one.
		protected internal Element(net.obteren.document.atweb.ElementFields fields)
		{
			// The header is not restored from fields and stays null until setHdr.
			this.referenceId = fields.referenceId != null ? fields.referenceId.intValue() : (nextReferenceId++);
			if (fields.status != null)
			{
				this.status = fields.status.byteValue();
			}
			this.prev = fields.prev;
			this.next = fields.next;
			this.parent = fields.parent;
		}

		internal virtual void assign(Element a)
		{
			// Only the status byte is carried over here.
			this.status = a.status;
		}

		public virtual void stripSoftElements()
		{
		}

		public virtual byte getStatus()
		{
			return this.status;
		}

		public virtual void setStatus(byte status)
		{
			this.status = status;
		}

		public virtual void _setPrev(Element prev)
		{
			this.prev = prev;
		}

		public virtual void _setNext(Element next)
		{
			this.next = next;
		}

		public virtual void setDiffAsExplicit(Element desiredProperties)
		{
		}

		public virtual void setDiffAsExplicitNoCalculated(Element desiredProperties)
		{
		}

		public virtual void setThemeDiffAsExplicit(Theme selfTheme, Theme otherTheme)
		{
		}

		public virtual DocIterator accept(NodeVisitor nv, DocIterator li, int level)
		{
			// Gives the visitor the current iterator and depth, and returns whichever iterator the
			// visitor returns.
			return nv.visit(this, li, level);
		}

		public static ElementChar getFirstChar(ElementCell cell)
		{
			// Only the first paragraph in the cell is searched. If it holds no ElementChar, the
			// result is null even when a later paragraph has one.
			Iterator localIterator = cell.getBody().iterator();
			while (localIterator.hasNext())
			{
				Element localElement = (Element) localIterator.next();
				if ((localElement is ElementPara))
				{
					return getFirstChar((ElementPara) localElement);
				}
			}
			return null;
		}

		protected internal static ListBody copyBody(Element parent, ListBody src, int copyMode)
		{
			// Mode 0 gives an empty body owned by parent. Mode 1 builds a ListBody from src for
			// parent. Mode 3 asks src to duplicate itself under parent. Any other mode throws, for
			// example "illegal copy mode 2".
			switch (copyMode)
			{
				case COPY_MODE_NEW: 
        			return new ListBody(parent);
				case COPY_MODE_SHALLOW_ASSIGN: 
        			return new ListBody(src, parent);
				case COPY_MODE_DEEP_DUPLICATE: 
        			return src.duplicate(parent);
			}
			string str = new StringBuilder().append("illegal copy mode ").append(copyMode).toString();
			throw new IllegalArgumentException(str);
		}

		public virtual bool isAbsolutelyPositioned()
		{
			return false;
		}

		public virtual string queryableName()
		{
			return "";
		}

		public virtual void setParent(Element parent)
		{
			this.parent = parent;
		}

		public virtual void setHdr(DocHeader docHeader)
		{
			this.docHeader = docHeader;
		}

		// Counts ancestors: 0 for a root, 1 for its direct child.
		public virtual int getNumParents()
		{
			int i = 0;
			Element localElement = this.parent;
			while (localElement != null)
			{
				i++;
				localElement = localElement.getParent();
			}
			return i;
		}

		public virtual void scale(ElementSection section, double pct)
		{
			// The base version only drops cached data.
			clearCache();
		}

		// A null rect is ignored. When the origin lies outside the margin box, the whole rect,
		// size included, is left unchanged.
		protected internal static void scaleRect(ElementSection section, RectangleInt rect, double scale)
		{
			if (rect == null)
			{
				return;
			}
			if (section == null)
			{
				TRAP.trap();
				rect.set(scaleWidth(rect.x, scale), scaleWidth(rect.y, scale), scaleWidth(rect.width, scale), scaleWidth(rect.height, scale));
				return;
			}
			if ((rect.x < section.getMarginLeft()) || (section.getPaperWidth().getValue() - section.getMarginRight() < rect.x) || (rect.y < section.getMarginTop()) || (section.getPaperHeight().getValue() - section.getMarginBottom() < rect.y))
			{
				return;
			}
			// Example: margins 100 left and 100 top, rect (300, 200, 50, 40), scale 0.5 becomes
			// (200, 150, 25, 20). The origin moves through scaleX/scaleY and the size through
			// scaleWidth.
			rect.set(scaleX(section, rect.x, scale), scaleY(section, rect.y, scale), scaleWidth(rect.width, scale), scaleWidth(rect.height, scale));
		}
				
		public virtual bool isBreakFollowing()
		{
			if (getType() == TYPE_SECTION_END)
			{
				return true;
			}
			// The switch cases for chars and other types only leave the switch, not the loop. A
			// break anywhere in the body therefore makes the result true.
			if ((this is IElementBody))
			{
				DocIterator localDocIterator = new DocIterator(((IElementBody) this).getElementBody());
				while (localDocIterator.hasNext())
				{
					switch (localDocIterator.next().getType())
					{
						case TYPE_BREAK: 
							return true;
						case TYPE_CHAR: 
							break;
						default: 
							break;
					}
				}
			}
			return false;
		}

		public static Element dup(Element elem)
		{
			// Copies in mode 1 with flags 0.
			return elem.duplicate(1, 0);
		}

		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo param1, StreamingContext param2)
		{
			// Writes this element's state through the runtime Serialization helper. The
			// constructor below reads it back.
			Serialization.writeObject(this, param1);
		}

		void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
		{
			GetObjectData(p0, p1);
		}

		protected Element(SerializationInfo param1, StreamingContext param2)
		{
			// This constructor does not draw an id from the counter. State comes only from
			// readObject.
			Serialization.readObject(this, param1);
		}
	}
}
