/*
 * Holds the controls the WordML parser calls on start elements for page-break-before, font panose,
 * paper source, paragraph justification and paragraph shading, together with the per-context state
 * they read and write. Each control's startElement reads its attributes, reaches the current
 * ParaStatus, font or section through static parser helpers, and writes the parsed value into the
 * document model. The paragraph controls dereference the open paragraph, so they must only run
 * while one is being read. ParaStatus holds the open paragraph, run properties, table, row, cell
 * and their properties, the body being filled, the header, the mode and a stack of property
 * owners, and its static accessors are how controls reach these fields. A status can be copied;
 * the copy shares most references but gets its own border stack.
 */
using System;
using net.obteren.document;
using net.obteren.document.element;

namespace net.obteren.format.wordml
{
	public partial class WordMLParser
	{
		/// <summary>
		/// Sets the open paragraph's page-break-before flag from the element's w:val attribute.
		/// </summary>
		internal class pageBreakBeforeControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// The marker-taking constructor is the way other code builds this control; it ignores
			/// the marker and chains to the private constructor. The other controls below follow
			/// the same pattern.
			/// </summary>
			internal pageBreakBeforeControl(WordMLParser.SyntheticAccess marker) : this()
			{
			}

			private pageBreakBeforeControl() : base(null)
			{
			}

			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				string value = attrs.getValue("w:val");
				// With no w:val the element alone switches the break on, so the flag is set to
				// true and the method returns before any string comparison.
				if (value == null)
				{
					WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().setPageBreakBefore(java.lang.Boolean.valueOf(true));
					return;
				}
				// A missing w:val means on. Only "off", "0" and "false" turn the break off; any other
				// value, including ones not listed here, turns it on.
				WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().setPageBreakBefore(java.lang.Boolean.valueOf(!(java.lang.String.instancehelper_equals(value, "off") || java.lang.String.instancehelper_equals(value, "0") || java.lang.String.instancehelper_equals(value, "false"))));
			}
		}

		internal class panoseControl : WordMLParser.WordMLControl
		{
			internal panoseControl(WordMLParser.SyntheticAccess marker) : this()
			{
			}

			private panoseControl() : base(null)
			{
			}

			/// <summary>
			/// Stores the w:val string on the font being read, as read and without parsing. If the
			/// attribute is absent, whatever getValue returns for it is passed on unchanged.
			/// </summary>
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				WordMLParser.getFontOn(parser).setPanose(attrs.getValue("w:val"));
			}
		}

		internal class paperSrcControl : WordMLParser.WordMLControl
		{
			internal paperSrcControl(WordMLParser.SyntheticAccess marker) : this()
			{
			}

			private paperSrcControl() : base(null)
			{
			}

			/// <summary>
			/// Reads the printer bin numbers for the current section: w:first for the first page
			/// and w:other for the remaining pages. Each attribute is optional and handled on its
			/// own, so a section can get one without the other.
			/// </summary>
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				string value = attrs.getValue("w:first");
				if (value != null)
				{
					// Integer.parseInt accepts only a decimal integer; a value such as "7" is
					// stored as 7, and a non-numeric value throws NumberFormatException out of
					// startElement.
					WordMLParser.getCurrentSection(parser).getPrintBinFirstPage().setValue(java.lang.Integer.parseInt(value));
				}
				value = attrs.getValue("w:other");
				if (value != null)
				{
					WordMLParser.getCurrentSection(parser).getPrintBinPages().setValue(java.lang.Integer.parseInt(value));
				}
			}
		}

		internal partial class ParaStatus : java.lang.Object
		{
			/// <summary>
			/// Copy constructor. It copies the paragraph, run, table, row and cell references, the
			/// body, header, mode and flags, so both statuses point at the same model objects.
			/// fieldStatus, charSave, hitRunInPara, fontThemeAttrs, rowIndex, lastPara and lastCell
			/// are not copied and start at their defaults, and secPropsQueue is a new empty list
			/// from its initializer.
			/// </summary>
			private ParaStatus(WordMLParser.ParaStatus other)
			{
				this.paraOn = other.paraOn;
				this.inParaProps = other.inParaProps;
				this.charPara = other.charPara;
				this.charLast = other.charLast;
				this.charOn = other.charOn;
				this.bodyOn = other.bodyOn;
				this.tableOn = other.tableOn;
				this.rowOn = other.rowOn;
				this.cellOn = other.cellOn;
				this.tablePropsOn = other.tablePropsOn;
				this.rowPropsOn = other.rowPropsOn;
				this.cellPropsOn = other.cellPropsOn;
				this.haveRunChar = other.haveRunChar;
				this.hdrType = other.hdrType;
				this.header = other.header;
				// The border stack is duplicated rather than shared, so a push or pop on the copy
				// leaves the original's stack as it was.
				this.borderStack = new net.obteren.document.ListWrapper();
				this.borderStack.addAll(other.borderStack);
				this.mode = other.mode;
				// listAddToPara is shared, not duplicated: an element added through either status
				// is seen by both.
				this.listAddToPara = other.listAddToPara;
			}

			/// <summary>
			/// A fresh status: nothing open, no flags set, hdrType -1, mode 0 (MODE_NONE), an empty
			/// border stack and an empty list of elements waiting for a paragraph.
			/// </summary>
			private ParaStatus()
			{
				this.paraOn = null;
				this.inParaProps = false;
				this.charOn = null;
				this.charLast = null;
				this.charPara = null;
				this.tableOn = null;
				this.rowOn = null;
				this.cellOn = null;
				this.tablePropsOn = null;
				this.rowPropsOn = null;
				this.cellPropsOn = null;
				this.haveRunChar = false;
				this.bodyOn = null;
				this.hdrType = -1;
				this.header = null;
				this.borderStack = new net.obteren.document.ListWrapper();
				this.mode = 0;
				this.fieldStatus = null;
				this.listAddToPara = new java.util.ArrayList();
			}

			internal ParaStatus(WordMLParser.SyntheticAccess marker) : this()
			{
			}

			internal ParaStatus(WordMLParser.ParaStatus other, WordMLParser.SyntheticAccess marker) : this(other)
			{
			}

			/// <summary>The run properties a simple field takes: those being read, else the paragraph mark's.</summary>
			internal net.obteren.document.element.ElementChar charFormatting { get { return charOn != null ? charOn : charPara; } }
			/// <summary>
			/// The table properties the table property elements write into: those at the head of the
			/// props stack (pushed by tblPr/tblPrEx), those of the conditional table style at its head
			/// while a tblStylePr is read, else the table properties being read.
			/// </summary>
			internal net.obteren.document.element.table.ElementTableProps last
			{
				get
				{
					// Only the head of the stack is looked at. Example: with a TableStyle on top,
					// its table properties are returned even if an ElementTableProps sits below
					// it. Any other head, or an empty stack, falls through to tablePropsOn, which
					// may be null.
					object head = borderStack.size() > 0 ? borderStack.getFirst() : null;
					if (head is net.obteren.document.TableStyle)
						return ((net.obteren.document.TableStyle)head).getTableProps();
					if (head is net.obteren.document.element.table.ElementTableProps)
						return (net.obteren.document.element.table.ElementTableProps)head;
					return tablePropsOn;
				}
			}
			/// <summary>The row being numbered in the table, the last paragraph and cell read in it.</summary>
			internal int rowIndex;
			/// <summary>The sections whose properties are being read (sectPr), the innermost first.</summary>
			internal java.util.LinkedList secPropsQueue = new java.util.LinkedList();
			/// <summary>
			/// lastPara and lastCell, like rowIndex, are not set by either constructor, so they
			/// start null (or zero) and a copy does not carry them over.
			/// </summary>
			internal net.obteren.document.element.ElementPara lastPara;
			internal net.obteren.document.element.table.ElementCell lastCell;

			/// <summary>
			/// Looks up the status the parser holds at index 0.
			/// </summary>
			internal static WordMLParser.ParaStatus getStatus(WordMLParser parser) { return parser.paraStatusOn(0); }
			internal virtual net.obteren.document.element.ElementChar getChar() { return charOn; }
			internal virtual net.obteren.document.element.ElementPara getPara() { return paraOn; }
			internal virtual net.obteren.document.ListBody getChildren() { return bodyOn; }
			internal virtual void setChars(net.obteren.document.element.ElementChar chars) { charOn = chars; }
			/// <summary>
			/// setHeight, setTwipsBefore and setTwipsAfter below all write through rowPropsOn, so
			/// row properties must have been set here before any of them is called.
			/// </summary>
			internal virtual void setRowProps(net.obteren.document.element.table.ElementRowProps props) { rowPropsOn = props; }
			/// <summary>The row height: 0 auto, positive at least, negative exact.</summary>
			internal virtual void setHeight(int? height) { rowPropsOn.setHeight(height == null ? null : java.lang.Integer.valueOf(height.Value)); }
			internal virtual void setTwipsBefore(int twips) { rowPropsOn.setTwipsBefore(twips); }
			internal virtual void setTwipsAfter(int twips) { rowPropsOn.setTwipsAfter(twips); }
			/// <summary>
			/// getNumCells and getLastCell read from rowOn, so they need a row to be open in this
			/// status.
			/// </summary>
			internal virtual int getNumCells() { return rowOn.getNumCells(); }
			internal virtual net.obteren.document.element.table.ElementCell getLastCell() { return rowOn.getLastCell(); }
			/// <summary>
			/// Returns the cell being read, the same field getCellOn returns.
			/// </summary>
			internal virtual net.obteren.document.element.table.ElementCell getColumn() { return cellOn; }
			internal virtual net.obteren.document.element.table.ElementCellProps getCellProps() { return cellPropsOn; }

			// The accessors by the names the controls call them (each setter returns what it stored).

			internal static WordMLParser.FieldStatus getFieldStatus(WordMLParser.ParaStatus status)
			{
				return status.fieldStatus;
			}

			internal static net.obteren.document.ListBody setBodyOn(WordMLParser.ParaStatus status, net.obteren.document.ListBody body)
			{
				status.bodyOn = body;
				return body;
			}

			internal static net.obteren.document.element.ElementPara getParaOn(WordMLParser.ParaStatus status)
			{
				return status.paraOn;
			}

			internal static net.obteren.document.element.ElementChar getCharOn(WordMLParser.ParaStatus status)
			{
				return status.charOn;
			}

			internal static net.obteren.document.element.ElementChar getCharLast(WordMLParser.ParaStatus status)
			{
				return status.charLast;
			}

			internal static net.obteren.document.element.ElementChar setCharOn(WordMLParser.ParaStatus status, net.obteren.document.element.ElementChar elementChar)
			{
				status.charOn = elementChar;
				return elementChar;
			}

			internal static net.obteren.document.ListBody getBodyOn(WordMLParser.ParaStatus status)
			{
				return status.bodyOn;
			}

			internal static net.obteren.document.element.ElementChar setCharLast(WordMLParser.ParaStatus status, net.obteren.document.element.ElementChar elementChar)
			{
				status.charLast = elementChar;
				return elementChar;
			}

			internal static int getMode(WordMLParser.ParaStatus status)
			{
				return status.mode;
			}

			internal static net.obteren.document.element.ElementPara setParaOn(WordMLParser.ParaStatus status, net.obteren.document.element.ElementPara elementPara)
			{
				status.paraOn = elementPara;
				return elementPara;
			}

			internal static net.obteren.document.element.ElementChar setCharPara(WordMLParser.ParaStatus status, net.obteren.document.element.ElementChar elementChar)
			{
				status.charPara = elementChar;
				return elementChar;
			}

			internal static net.obteren.document.element.ElementChar getCharPara(WordMLParser.ParaStatus status)
			{
				return status.charPara;
			}

			internal static java.util.ArrayList getListAddToPara(WordMLParser.ParaStatus status)
			{
				return status.listAddToPara;
			}

			internal static bool getHaveRunChar(WordMLParser.ParaStatus status)
			{
				return status.haveRunChar;
			}

			internal static bool setHaveRunChar(WordMLParser.ParaStatus status, bool flag)
			{
				status.haveRunChar = flag;
				return flag;
			}

			/// <summary>
			/// charSave and setCharSave pair up: the run properties are parked here while a nested
			/// property element is read and taken back afterwards.
			/// </summary>
			internal static net.obteren.document.element.ElementChar getCharSave(WordMLParser.ParaStatus status)
			{
				return status.charSave;
			}

			internal static bool setHitRunInPara(WordMLParser.ParaStatus status, bool flag)
			{
				status.hitRunInPara = flag;
				return flag;
			}

			/// <summary>
			/// Returns the live stack, not a copy; pushes and pops through it change this status
			/// directly.
			/// </summary>
			internal static net.obteren.document.ListWrapper getBorderStack(WordMLParser.ParaStatus status)
			{
				return status.borderStack;
			}

			internal static net.obteren.document.element.table.ElementTableProps getTablePropsOn(WordMLParser.ParaStatus status)
			{
				return status.tablePropsOn;
			}

			internal static net.obteren.document.element.table.ElementTable getTableOn(WordMLParser.ParaStatus status)
			{
				return status.tableOn;
			}

			internal static net.obteren.document.element.table.ElementRowProps getRowPropsOn(WordMLParser.ParaStatus status)
			{
				return status.rowPropsOn;
			}

			internal static net.obteren.document.element.table.ElementCellProps getCellPropsOn(WordMLParser.ParaStatus status)
			{
				return status.cellPropsOn;
			}

			internal static WordMLParser.FieldStatus setFieldStatus(WordMLParser.ParaStatus status, WordMLParser.FieldStatus fieldStatus)
			{
				status.fieldStatus = fieldStatus;
				return fieldStatus;
			}

			internal static net.obteren.document.PageHeader setHeader(WordMLParser.ParaStatus status, net.obteren.document.PageHeader pageHeader)
			{
				status.header = pageHeader;
				return pageHeader;
			}

			internal static net.obteren.document.PageHeader getHeader(WordMLParser.ParaStatus status)
			{
				return status.header;
			}

			internal static int setMode(WordMLParser.ParaStatus status, int val)
			{
				status.mode = val;
				return val;
			}

			internal static int setHdrType(WordMLParser.ParaStatus status, int i)
			{
				status.hdrType = i;
				return i;
			}

			internal static int getHdrType(WordMLParser.ParaStatus status)
			{
				return status.hdrType;
			}

			internal static net.obteren.document.element.table.ElementCell getCellOn(WordMLParser.ParaStatus status)
			{
				return status.cellOn;
			}

			internal static bool setInParaProps(WordMLParser.ParaStatus status, bool flag)
			{
				status.inParaProps = flag;
				return flag;
			}

			internal static net.obteren.document.element.ElementChar setCharSave(WordMLParser.ParaStatus status, net.obteren.document.element.ElementChar charPropsSave)
			{
				status.charSave = charPropsSave;
				return charPropsSave;
			}

			internal static bool getInParaProps(WordMLParser.ParaStatus status)
			{
				return status.inParaProps;
			}

			internal static OfficeMLParserBase.OfficeMLAttributes getFontThemeAttrs(WordMLParser.ParaStatus status)
			{
				return status.fontThemeAttrs;
			}

			internal static OfficeMLParserBase.OfficeMLAttributes setFontThemeAttrs(WordMLParser.ParaStatus status, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
			{
				status.fontThemeAttrs = officeMLAttributes;
				return officeMLAttributes;
			}

			internal static bool getHitRunInPara(WordMLParser.ParaStatus status)
			{
				return status.hitRunInPara;
			}

			internal static net.obteren.document.element.table.ElementRow getRowOn(WordMLParser.ParaStatus status)
			{
				return status.rowOn;
			}

			internal static net.obteren.document.element.table.ElementTable setTableOn(WordMLParser.ParaStatus status, net.obteren.document.element.table.ElementTable elementTable)
			{
				status.tableOn = elementTable;
				return elementTable;
			}

			internal static net.obteren.document.element.table.ElementTableProps setTablePropsOn(WordMLParser.ParaStatus status, net.obteren.document.element.table.ElementTableProps elementTableProps)
			{
				status.tablePropsOn = elementTableProps;
				return elementTableProps;
			}

			internal static net.obteren.document.element.table.ElementRow setRowOn(WordMLParser.ParaStatus status, net.obteren.document.element.table.ElementRow elementRow)
			{
				status.rowOn = elementRow;
				return elementRow;
			}

			internal static net.obteren.document.element.table.ElementRowProps setRowPropsOn(WordMLParser.ParaStatus status, net.obteren.document.element.table.ElementRowProps elementRowProps)
			{
				status.rowPropsOn = elementRowProps;
				return elementRowProps;
			}

			internal static net.obteren.document.element.table.ElementCell setCellOn(WordMLParser.ParaStatus status, net.obteren.document.element.table.ElementCell elementCell)
			{
				status.cellOn = elementCell;
				return elementCell;
			}

			internal static net.obteren.document.element.table.ElementCellProps setCellPropsOn(WordMLParser.ParaStatus status, net.obteren.document.element.table.ElementCellProps elementCellProps)
			{
				status.cellPropsOn = elementCellProps;
				return elementCellProps;
			}

			/// <summary>
			/// Set through setInParaProps while paragraph properties are read; copied by the copy
			/// constructor.
			/// </summary>
			private bool inParaProps;

			/// <summary>
			/// Not copied by the copy constructor, so a copy starts with false.
			/// </summary>
			private bool hitRunInPara;

			/// <summary>The paragraph being read, or null between paragraphs.</summary>
			internal net.obteren.document.element.ElementPara paraOn;

			/// <summary>The run properties of the paragraph mark, which each run starts from.</summary>
			internal net.obteren.document.element.ElementChar charPara;

			/// <summary>The run properties of the last run added.</summary>
			private net.obteren.document.element.ElementChar charLast;

			/// <summary>The run properties being read.</summary>
			internal net.obteren.document.element.ElementChar charOn;

			/// <summary>The run properties saved while a nested property element is read.</summary>
			private net.obteren.document.element.ElementChar charSave;

			/// <summary>
			/// tableOn, rowOn and cellOn are the table, row and cell currently open; each is null
			/// outside its element.
			/// </summary>
			internal net.obteren.document.element.table.ElementTable tableOn;

			internal net.obteren.document.element.table.ElementRow rowOn;

			internal net.obteren.document.element.table.ElementCell cellOn;

			/// <summary>
			/// The body that new paragraphs and tables are added to.
			/// </summary>
			internal net.obteren.document.ListBody bodyOn;

			/// <summary>
			/// tablePropsOn is the fallback used by the last property when the border stack's head
			/// is neither a table style nor table properties.
			/// </summary>
			internal net.obteren.document.element.table.ElementTableProps tablePropsOn;

			internal net.obteren.document.element.table.ElementRowProps rowPropsOn;

			internal net.obteren.document.element.table.ElementCellProps cellPropsOn;

			/// <summary>
			/// Values for the mode field; a fresh status starts in MODE_NONE.
			/// </summary>
			private const int MODE_NONE = 0;

			private const int MODE_HEADER = 1;

			private const int MODE_CELL = 2;

			private const int MODE_SDT = 3;

			private const int MODE_FOOTNOTE = 4;

			/// <summary>
			/// One of the MODE_ values; a copy keeps the mode of the status it came from.
			/// </summary>
			internal int mode;

			/// <summary>
			/// Not copied by the copy constructor, so a copy starts with no field status.
			/// </summary>
			internal WordMLParser.FieldStatus fieldStatus;

			/// <summary>The elements waiting for the next paragraph.</summary>
			internal java.util.ArrayList listAddToPara;

			/// <summary>
			/// Set by neither constructor; null until setFontThemeAttrs is called.
			/// </summary>
			private OfficeMLParserBase.OfficeMLAttributes fontThemeAttrs;

			/// <summary>
			/// The owners of the properties being read (paragraph, table, cell props, table style...), the innermost first.
			/// Owned by this status. The copy constructor gives each copy its own list.
			/// </summary>
			internal net.obteren.document.ListWrapper borderStack;

			/// <summary>
			/// Whether a run's own properties were read; false in a fresh status and copied by
			/// value.
			/// </summary>
			private bool haveRunChar;

			/// <summary>
			/// Starts at -1 in a fresh status and is copied by value.
			/// </summary>
			private int hdrType;

			private net.obteren.document.PageHeader header;
		}

		internal class para_jcControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// Sets the paragraph alignment from w:val, then mirrors it for a paragraph whose
			/// calculated bidi setting is on. Example: with bidi on, a calculated alignment of 'l'
			/// becomes 'r' and 'r' becomes 'l'; any other value is kept as parsed. The swap happens
			/// only here, when jc is read.
			/// </summary>
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				string text = attrs.getValue("w:val");
				ElementParaProps props = WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps();
				props.setAlignment(new HorzAlignProperty(HorzAlignProperty.parseDocxJustify(text)));
				// The alignment is set before this check so that getCalculatedAlignment below sees
				// the value just parsed.
				if (WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().getCalculatedBidi())
				{
					if (WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().getCalculatedAlignment().getValue() == 'l')
					{
						WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().setAlignment(new HorzAlignProperty('r'));
					}
					else
					{
						if (WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().getCalculatedAlignment().getValue() != 'r')
						{
							// Neither left nor right: the alignment already set stands, so nothing
							// is mirrored.
							return;
						}
						WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().setAlignment(new HorzAlignProperty('l'));
					}
				}
			}

			internal para_jcControl(WordMLParser.SyntheticAccess marker) : this()
			{
			}

			private para_jcControl() : base(null)
			{
			}
		}

		internal class para_shdControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// The first shading read for the paragraph wins: if a background is already set, this
			/// element is ignored and the earlier one is kept.
			/// </summary>
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				if (WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().getBackground() != null)
				{
					return;
				}
				// Whatever parseShading builds from the attributes is stored as is.
				WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().setBackground(WordMLParser.parseShading(parser, attrs));
			}

			internal para_shdControl(WordMLParser.SyntheticAccess marker) : this()
			{
			}

			private para_shdControl() : base(null)
			{
			}
		}

		internal partial class pathControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// Only the constructors are here; the control's element handling is elsewhere in the
			/// partial class.
			/// </summary>
			internal pathControl(WordMLParser.SyntheticAccess marker) : this()
			{
			}

			private pathControl() : base(null)
			{
			}
		}
	}
}
