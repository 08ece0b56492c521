/*
 * Nested element handlers that the XlsxParser calls as it walks spreadsheet XML. Each one
 * overrides startElement, addText or endElement to copy attribute values or text into the document
 * model, or to switch the parser to another element map through setProcessControl. They share all
 * state through the parser: posOn() gives the current cell and character properties, sheetOn and
 * refCellOn give the current sheet and cell reference, and doc holds the header and body. Some
 * handlers need their calls in order. vControl gathers text between its start and end, and the
 * workbook protection handler opens a reader fragment at start and completes it at end.
 */
using System;
using System.Runtime.CompilerServices;
using net.obteren.document;
using net.obteren.document.element.excel;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.format;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.format.xlsx
{
	public partial class XlsxParser
	{
		internal partial class ThreadedCommentControl : XlsxParser.XlsxControl
		{
			/// <summary>
			/// Runs the base handling first, then switches to the outer parser's comment map, so
			/// that the child elements of one threaded comment are dispatched by that map.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[ThrowsAttribute(new string[]
			{
				"net.obteren.format.TemplateParseException",
				"net.obteren.env.xml.TinyException"
			})]
			[LineNumberTableAttribute(new byte[]
			{
				181,
				167,
				105,
				115
			})]
			internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				base.startElement(parser, name, attributes);
				parser.setProcessControl(this.outer.excel_threadedComments_commentMap);
			}
		}

		[InnerClassAttribute(null, Modifiers.Private)]
		internal class ThreadedCommentsControl : XlsxParser.XlsxControl
		{
			/// <summary>
			/// The parser this control was built for. startElement reads the map to switch to from
			/// here rather than from its parser argument.
			/// </summary>
			[ModifiersAttribute(Modifiers.Synthetic | Modifiers.Final)]
			internal XlsxParser owner;

			/// <summary>
			/// Forwards to the private constructor. The marker only selects this overload and is
			/// not stored.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[ModifiersAttribute(Modifiers.Synthetic)]
			[LineNumberTableAttribute(5645)]
			internal ThreadedCommentsControl(XlsxParser parser, XlsxParser.AccessMarker marker) : this(parser)
			{
			}

			/// <summary>
			/// Passes null as the base class's second argument and keeps the parser for later map
			/// lookups.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTableAttribute(5645)]
			private ThreadedCommentsControl(XlsxParser parser)
				: base(parser, null)
			{
				this.owner = parser;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[ThrowsAttribute(new string[]
			{
				"net.obteren.format.TemplateParseException",
				"net.obteren.env.xml.TinyException"
			})]
			[LineNumberTableAttribute(new byte[]
			{
				181,
				158,
				105,
				115
			})]
			internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				base.startElement(parser, name, attributes);
				// Everything nested inside the threaded comments element is dispatched through
				// excel_threadedCommentsMap from here on.
				parser.setProcessControl(this.owner.excel_threadedCommentsMap);
			}
		}

		[InnerClassAttribute(null, Modifiers.Private)]
		internal class ThreadedCommentTextControl : XlsxParser.XlsxControl
		{
			[ModifiersAttribute(Modifiers.Synthetic | Modifiers.Final)]
			internal XlsxParser owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[ModifiersAttribute(Modifiers.Synthetic)]
			[LineNumberTableAttribute(5663)]
			internal ThreadedCommentTextControl(XlsxParser parser, XlsxParser.AccessMarker marker) : this(parser)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTableAttribute(5663)]
			private ThreadedCommentTextControl(XlsxParser parser)
				: base(parser, null)
			{
				this.owner = parser;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[ThrowsAttribute(new string[]
			{
				"net.obteren.format.TemplateParseException",
				"net.obteren.env.xml.TinyException"
			})]
			[LineNumberTableAttribute(new byte[]
			{
				181,
				176,
				107
			})]
			internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// Only the base handling runs. Unlike its sibling controls this one switches no
				// map, so child elements keep being dispatched by the current one.
				base.startElement(parser, name, attributes);
			}
		}

		[InnerClassAttribute(null, Modifiers.Private)]
		internal class TitleControl : XlsxParser.XlsxControl
		{
			[ModifiersAttribute(Modifiers.Synthetic | Modifiers.Final)]
			internal XlsxParser owner;

			[LineNumberTableAttribute(1617)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[ModifiersAttribute(Modifiers.Synthetic)]
			internal TitleControl(XlsxParser parser, XlsxParser.AccessMarker marker) : this(parser)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTableAttribute(1617)]
			private TitleControl(XlsxParser parser)
				: base(parser, null)
			{
				this.owner = parser;
			}

			[LineNumberTableAttribute(new byte[]
			{
				165,
				226,
				127,
				24
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void addText(XlsxParser parser, string name, string text)
			{
				// Appends rather than replaces, so text that arrives in several chunks is joined.
				// For example, chunks "Q1 " then "Report" give the title "Q1 Report". Any title
				// already in the header is kept as the prefix.
				parser.doc.getHeader().setTitle(new global::java.lang.StringBuilder().append(parser.doc.getHeader().getTitle()).append(text).toString());
			}
		}

		[InnerClassAttribute(null, Modifiers.Private)]
		internal class uControl : XlsxParser.XlsxControl
		{
			[ModifiersAttribute(Modifiers.Synthetic | Modifiers.Final)]
			internal XlsxParser owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[ModifiersAttribute(Modifiers.Synthetic)]
			[LineNumberTableAttribute(1801)]
			internal uControl(XlsxParser parser, XlsxParser.AccessMarker marker) : this(parser)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTableAttribute(1801)]
			private uControl(XlsxParser parser)
				: base(parser, null)
			{
				this.owner = parser;
			}

			[LineNumberTableAttribute(new byte[]
			{
				166,
				154,
				121
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// Applies one fixed underline setting to the current character properties. No
				// attribute of the element is read, so every underline element gets the same
				// value.
				parser.posOn().charOn.setUnderline(new UnderlineProperty(12));
			}
		}

		[InnerClassAttribute(null, Modifiers.Private)]
		internal class vControl : XlsxParser.XlsxControl
		{
			/// <summary>
			/// Text of the value element being read. It is created on the first start and reused
			/// afterwards.
			/// </summary>
			private global::java.lang.StringBuffer buf;

			[ModifiersAttribute(Modifiers.Synthetic | Modifiers.Final)]
			internal XlsxParser owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[ModifiersAttribute(Modifiers.Synthetic)]
			[LineNumberTableAttribute(5483)]
			internal vControl(XlsxParser parser, XlsxParser.AccessMarker marker) : this(parser)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTableAttribute(5483)]
			private vControl(XlsxParser parser)
				: base(parser, null)
			{
				this.owner = parser;
			}

			[LineNumberTableAttribute(new byte[]
			{
				180,
				254,
				104,
				141,
				120
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// Creating the buffer once and then clearing it on each later start lets one
				// instance serve every value element without text from the previous cell leaking
				// in.
				if (this.buf == null)
				{
					this.buf = new global::java.lang.StringBuffer();
				}
				else
				{
					this.buf.delete(0, this.buf.length());
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTableAttribute(new byte[]
			{
				181,
				5,
				109
			})]
			internal override void addText(XlsxParser parser, string name, string text)
			{
				// Assumes startElement has already run; before any start the buffer is still null.
				this.buf.append(text);
			}

			[ThrowsAttribute(new string[]
			{
				"net.obteren.env.xml.TinyException",
				"net.obteren.format.TemplateParseException"
			})]
			[LineNumberTableAttribute(new byte[]
			{
				181,
				12,
				127,
				19,
				145,
				177,
				112,
				218,
				191,
				16,
				108,
				104,
				99,
				147,
				113,
				145,
				161,
				193,
				113,
				115,
				223,
				8,
				226,
				61,
				129,
				165
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void endElement(XlsxParser parser, string name)
			{
				// The cell at x 2, y 0 of the sheet named WR_DATA carries the tag processor
				// version as an integer. It is checked before the cell-type switch below, so the
				// same text is also stored as the cell's value.
				if (global::java.lang.String.instancehelper_equals(parser.sheetOn.getName(), "WR_DATA") && parser.refCellOn.getX() == 2 && parser.refCellOn.getY() == 0)
				{
					// parseInt throws on non-numeric or empty text. Nothing catches that here, so
					// it leaves endElement.
					int version = global::java.lang.Integer.parseInt(this.buf.toString());
					parser.doc.getHeader().setTagProcessorVersion(version);
					// A data.processor property that is already set takes precedence. Only version
					// 2 with no such property installs the default visitor class.
					if (!ObterenWrapper.containsProperty("data.processor") && version == 2)
					{
						parser.getProc().getProperties().set("data.processor", "net.obteren.report.data.DataNodeVisitor");
					}
				}
				switch (parser.posOn().cellOn.getCellType())
				{
				// Type 0 means the text is an index into sharedStrings. For example, "4" fetches
				// the fifth shared entry, which is cast to ListBody and appended to the cell's
				// last paragraph.
				case 0:
					try
					{
						int index = global::java.lang.Integer.parseInt(this.buf.toString());
						ListBody listBody = (ListBody)parser.sharedStrings.get(index);
						parser.posOn().cellOn.addToLastPara(listBody);
					}
					catch (global::System.Exception ex)
					{
						// Java exceptions, such as a bad number, an out-of-range index or a failed
						// cast, are passed to TRAP.trap and leave the cell unchanged. Any
						// exception that does not map to a Java exception is rethrown.
						if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
						{
							throw;
						}
						TRAP.trap();
					}
					break;
				// Type 1 means numeric. Text that parses, such as "3.5", is stored as a Number.
				// Text that does not, such as "abc", changes the cell to type 0 and is kept as the
				// raw string.
				case 1:
				{
					string value = this.buf.toString();
					global::java.lang.Number number = global::net.obteren.util.number.NumberUtils.tryParse(value, null);
					if (number != null)
					{
						parser.posOn().cellOn.setValue(number);
					}
					else
					{
						parser.posOn().cellOn.setCellType(0);
						parser.posOn().cellOn.setValue(value);
					}
					break;
				}
				// Types 3 and 4, like any type not listed, take no action, so the collected text
				// is discarded.
				case 3:
				case 4:
					break;
				}
			}
		}

		[InnerClassAttribute(null, Modifiers.Private)]
		internal class vertAlignControl : XlsxParser.XlsxControl
		{
			[ModifiersAttribute(Modifiers.Synthetic | Modifiers.Final)]
			internal XlsxParser owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[ModifiersAttribute(Modifiers.Synthetic)]
			[LineNumberTableAttribute(1820)]
			internal vertAlignControl(XlsxParser parser, XlsxParser.AccessMarker marker) : this(parser)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTableAttribute(1820)]
			private vertAlignControl(XlsxParser parser)
				: base(parser, null)
			{
				this.owner = parser;
			}

			[LineNumberTableAttribute(new byte[]
			{
				166,
				172,
				108,
				109,
				120,
				109,
				120,
				103
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// A missing val attribute matches neither literal because the constant is the
				// receiver of equals, so it reaches the trap branch.
				string value = attributes.getValue("val");
				if (global::java.lang.String.instancehelper_equals("superscript", value))
				{
					// 1 marks superscript and 2 marks subscript in the character properties.
					parser.posOn().charOn.setVertAlign(global::java.lang.Integer.valueOf(1));
				}
				else if (global::java.lang.String.instancehelper_equals("subscript", value))
				{
					parser.posOn().charOn.setVertAlign(global::java.lang.Integer.valueOf(2));
				}
				else
				{
					// Any other value is reported to TRAP and leaves the vertical alignment as it
					// was.
					TRAP.trap();
				}
			}
		}

		[InnerClassAttribute(null, Modifiers.Private)]
		internal class WorkbookControl : XlsxParser.XlsxControl
		{
			[ModifiersAttribute(Modifiers.Synthetic | Modifiers.Final)]
			internal XlsxParser owner;

			[LineNumberTableAttribute(5577)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[ModifiersAttribute(Modifiers.Synthetic)]
			internal WorkbookControl(XlsxParser parser, XlsxParser.AccessMarker marker) : this(parser)
			{
			}

			[LineNumberTableAttribute(5577)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private WorkbookControl(XlsxParser parser)
				: base(parser, null)
			{
				this.owner = parser;
			}

			[LineNumberTableAttribute(new byte[]
			{
				181,
				91,
				150,
				115
			})]
			[ThrowsAttribute(new string[]
			{
				"net.obteren.format.TemplateParseException",
				"net.obteren.env.xml.TinyException"
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// The maximum digit width is computed once, when the workbook element opens,
				// before any child is dispatched through excel_workbookMap.
				parser.getWorkbook().calculateMaxDigitWidthTwips(this.owner.doc);
				parser.setProcessControl(this.owner.excel_workbookMap);
			}
		}

		[InnerClassAttribute(null, Modifiers.Private)]
		internal class workbookPivotCachesControl : XlsxParser.XlsxControl
		{
			[ModifiersAttribute(Modifiers.Synthetic | Modifiers.Final)]
			internal XlsxParser owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTableAttribute(2295)]
			[ModifiersAttribute(Modifiers.Synthetic)]
			internal workbookPivotCachesControl(XlsxParser parser, XlsxParser.AccessMarker marker) : this(parser)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTableAttribute(2295)]
			private workbookPivotCachesControl(XlsxParser parser)
				: base(parser, null)
			{
				this.owner = parser;
			}

			[LineNumberTableAttribute(new byte[]
			{
				168,
				135,
				115
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// Does not call the base startElement, and only redirects the children to the
				// pivot cache map.
				parser.setProcessControl(this.owner.excel_pivotCachesMap);
			}
		}

		[InnerClassAttribute(null, Modifiers.Private)]
		internal class workbookPrControl : XlsxParser.XlsxControl
		{
			[ModifiersAttribute(Modifiers.Synthetic | Modifiers.Final)]
			internal XlsxParser owner;

			[ModifiersAttribute(Modifiers.Synthetic)]
			[LineNumberTableAttribute(2148)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal workbookPrControl(XlsxParser parser, XlsxParser.AccessMarker marker) : this(parser)
			{
			}

			[LineNumberTableAttribute(2148)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private workbookPrControl(XlsxParser parser)
				: base(parser, null)
			{
				this.owner = parser;
			}

			[LineNumberTableAttribute(new byte[]
			{
				167,
				245,
				108,
				108,
				115
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string value = attributes.getValue("codeName");
				// An absent or empty codeName leaves the workbook's existing code name untouched.
				if (value != null && global::java.lang.String.instancehelper_length(value) > 0)
				{
					parser.getWorkbook().getCodeName().setValue(value);
				}
			}
		}

		[InnerClassAttribute(null, Modifiers.Private)]
		internal class workbookProtectionControl : XlsxParser.XlsxControl
		{
			[ModifiersAttribute(Modifiers.Synthetic | Modifiers.Final)]
			internal XlsxParser owner;

			[ModifiersAttribute(Modifiers.Synthetic)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTableAttribute(2274)]
			internal workbookProtectionControl(XlsxParser parser, XlsxParser.AccessMarker marker) : this(parser)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTableAttribute(2274)]
			private workbookProtectionControl(XlsxParser parser)
				: base(parser, null)
			{
				this.owner = parser;
			}

			[ThrowsAttribute(new string[]
			{
				"net.obteren.format.TemplateParseException"
			})]
			[LineNumberTableAttribute(new byte[]
			{
				168,
				116,
				189,
				2,
				97,
				153
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				try
				{
					// Starts capturing the raw markup of this element. endElement completes the
					// same fragment, so the two calls must stay paired.
					parser.reader.startFragment();
				}
				catch (global::java.io.IOException ex)
				{
					// I/O failures are wrapped as parse errors that carry the element stack path
					// and the number of elements read, so they can be traced to a position.
					throw new TemplateParseException(ex, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), parser.numElements);
				}
			}

			[LineNumberTableAttribute(new byte[]
			{
				168,
				124,
				191,
				14,
				2,
				97,
				153
			})]
			[ThrowsAttribute(new string[]
			{
				"net.obteren.env.xml.TinyException",
				"net.obteren.format.TemplateParseException"
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void endElement(XlsxParser parser, string name)
			{
				try
				{
					// The completed fragment, which is the element's markup as read, is stored
					// whole as the workbook protection value rather than parsed into fields.
					parser.getWorkbook().getWorkbookProtection().setValue(parser.reader.completeFragment());
				}
				catch (global::java.io.IOException ex)
				{
					throw new TemplateParseException(ex, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), parser.numElements);
				}
			}
		}

		[InnerClassAttribute(null, Modifiers.Private)]
		internal class workbookViewControl : XlsxParser.XlsxControl
		{
			[ModifiersAttribute(Modifiers.Synthetic | Modifiers.Final)]
			internal XlsxParser owner;

			[ModifiersAttribute(Modifiers.Synthetic)]
			[LineNumberTableAttribute(2170)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal workbookViewControl(XlsxParser parser, XlsxParser.AccessMarker marker) : this(parser)
			{
			}

			[LineNumberTableAttribute(2170)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private workbookViewControl(XlsxParser parser)
				: base(parser, null)
			{
				this.owner = parser;
			}

			[LineNumberTableAttribute(new byte[]
			{
				168,
				12,
				103,
				105,
				97,
				108,
				109,
				97,
				143,
				108,
				108,
				109,
				108,
				108,
				109
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// The view is counted before any early return, so hidden views and views after the
				// chosen one still count.
				XlsxParser.countWorkbookViewRead(parser);
				// Once a view has been chosen, workbookViewUsed is no longer -1, and later views
				// are only counted.
				if (parser.workbookViewUsed != -1)
				{
					return;
				}
				string value = attributes.getValue("visibility");
				if (global::java.lang.String.instancehelper_equals("hidden", value))
				{
					// A hidden view is never chosen. The next visible one gets the chance.
					return;
				}
				// Records this view's position as the count minus one, a zero-based index once the
				// count includes this view. For example, a count of 2 stores 1.
				parser.workbookViewUsed = parser.workbookViewsRead - 1;
				value = attributes.getValue("firstSheet");
				if (value != null && global::java.lang.String.instancehelper_length(value) > 0)
				{
					// firstSheet and activeTab are set only when present and non-empty. parseInt
					// throws on non-numeric text.
					parser.firstSheet = global::java.lang.Integer.parseInt(value);
				}
				value = attributes.getValue("activeTab");
				if (value != null && global::java.lang.String.instancehelper_length(value) > 0)
				{
					parser.activeTab = global::java.lang.Integer.parseInt(value);
				}
			}
		}

		[InnerClassAttribute(null, Modifiers.Private)]
		internal class WorksheetControl : XlsxParser.XlsxControl
		{
			[ModifiersAttribute(Modifiers.Synthetic | Modifiers.Final)]
			internal XlsxParser owner;

			[ModifiersAttribute(Modifiers.Synthetic)]
			[LineNumberTableAttribute(5732)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal WorksheetControl(XlsxParser parser, XlsxParser.AccessMarker marker) : this(parser)
			{
			}

			[LineNumberTableAttribute(5732)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private WorksheetControl(XlsxParser parser)
				: base(parser, null)
			{
				this.owner = parser;
			}

			[LineNumberTableAttribute(new byte[]
			{
				181,
				245,
				137,
				104,
				102,
				136,
				118,
				124,
				125,
				113,
				119,
				150,
				115
			})]
			[ThrowsAttribute(new string[]
			{
				"net.obteren.format.TemplateParseException",
				"net.obteren.env.xml.TinyException"
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				base.startElement(parser, name, attributes);
				// headerNodesComplete runs once, before the first worksheet. The flag keeps later
				// worksheets from repeating it.
				if (parser.firstTime)
				{
					parser.headerNodesComplete();
					parser.firstTime = false;
				}
				parser.posOn().bodyOn = parser.doc.getBody();
				int index = parser.sheetNumber;
				// sheetNumber selects the sheet entry declared in the workbook, and the new
				// worksheet takes its name and hidden flag.
				net.obteren.document.element.excel.ElementWorkbook.Sheet sheet = parser.doc.getHeader().getWorkbook().getSheet(index);
				parser.sheetOn = new ElementWorksheet(parser.doc.getHeader(), sheet.getName());
				parser.sheetOn.setHidden(sheet.isHidden());
				// The worksheet is added both to the body content and to the header's sheet list.
				parser.posOn().bodyOn.add(parser.sheetOn);
				parser.doc.getHeader().addSheet(parser.sheetOn);
				// sheetOn is set before the map switch, so the handlers for this sheet's children,
				// such as vControl's WR_DATA check, see the new sheet.
				parser.setProcessControl(this.owner.excel_worksheetMap);
			}

			[LineNumberTableAttribute(new byte[]
			{
				182,
				7,
				115
			})]
			[ThrowsAttribute(new string[]
			{
				"net.obteren.env.xml.TinyException",
				"net.obteren.format.TemplateParseException"
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void endElement(XlsxParser parser, string name)
			{
				// Runs at the end of the sheet so that every cell in sheetTable has been parsed
				// before the conditional formatting rules are applied.
				parser.sheetOn.applyParsedConditionalFormattingRulesToCells(parser.sheetTable);
			}
		}

		[InnerClassAttribute(null, Modifiers.Private)]
		internal partial class wsDr_AlternateContentControl : XlsxParser.XlsxControl
		{
			[ModifiersAttribute(Modifiers.Synthetic | Modifiers.Final)]
			internal XlsxParser owner;

			[ModifiersAttribute(Modifiers.Synthetic)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTableAttribute(2316)]
			internal wsDr_AlternateContentControl(XlsxParser parser, XlsxParser.AccessMarker marker) : this(parser)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTableAttribute(2316)]
			private wsDr_AlternateContentControl(XlsxParser parser)
				: base(parser, null)
			{
				this.owner = parser;
			}

			[LineNumberTableAttribute(new byte[]
			{
				168,
				157,
				145,
				189,
				2,
				97,
				153
			})]
			[ThrowsAttribute(new string[]
			{
				"net.obteren.format.TemplateParseException"
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// The map is switched before the fragment is started, so if startFragment fails
				// the parser is already on xdr_wsDrAlternateContent when the exception leaves.
				parser.setProcessControl(this.owner.xdr_wsDrAlternateContent);
				try
				{
					// Opens a raw capture of the alternate content element's markup. Read failures
					// are rethrown as TemplateParseException with the stack path and element
					// count.
					parser.reader.startFragment();
				}
				catch (global::java.io.IOException ex)
				{
					throw new TemplateParseException(ex, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), parser.numElements);
				}
			}
		}
	}
}
