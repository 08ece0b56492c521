/*
 * Nested handler classes that react to the start and end of spreadsheet XML elements while
 * XlsxParser reads a workbook and its shared strings. Each handler receives the parser in its
 * constructor and keeps it in outer. Its startElement reads attributes into workbook, sheet, row
 * or text-run objects reached through parser.getWorkbook() and parser.posOn(), and many handlers
 * then call setProcessControl with a map from outer, which decides which handlers see the child
 * elements. State is shared on the parser: processingSharedStrings changes how runs are stored,
 * and siControl must build the paragraph, run and body that rPrControl later fills.
 */
#pragma warning disable 1591
using System;
namespace net.obteren.format.xlsx
{
	public partial class XlsxParser
	{
		internal partial class protectionControl : net.obteren.format.xlsx.XlsxParser.XlsxControl
		{
			/// <summary>
			/// Keeps the owning parser; the base receives null as its second argument.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(3613)]
			private protectionControl(net.obteren.format.xlsx.XlsxParser parser) : 
					base(parser, null)
			{
				this.outer = parser;
			}
			
			/// <summary>
			/// Applies the hidden and locked attributes to the protection record of the most
			/// recently added xf entry, so it relies on that entry already existing.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
				{
					173, 174, 104, 147, 145, 108, 99, 113, 108, 99, 
					113
				})]
			internal override void startElement(net.obteren.format.xlsx.XlsxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				net.obteren.document.element.excel.CellProtectionProperty protection;
				// inCellStyleXfs decides which xf list is open: the cell style list or the cell
				// format list. Only the last entry of that list is updated.
				if (parser.inCellStyleXfs)
				{
					protection = parser.getWorkbook().getLastCellStyleXfs().getProtection();
				}
				else
				{
					protection = parser.getWorkbook().getLastCellXfs().getProtection();
				}
				// A missing attribute leaves any value already held in the protection record
				// unchanged. The values are stored boxed, so an attribute that never appears can
				// be told apart from an explicit false.
				string value = attributes.getValue("hidden");
				if (value != null)
				{
					protection.hidden = global::java.lang.Boolean.valueOf(net.obteren.format.OfficeMLParserBase.isTrueAttribute(value));
				}
				value = attributes.getValue("locked");
				if (value != null)
				{
					protection.locked = global::java.lang.Boolean.valueOf(net.obteren.format.OfficeMLParserBase.isTrueAttribute(value));
				}
			}
		}
		
		/// <summary>
		/// Handles a rich-text run element. It passes its children to the run map and marks the
		/// current position as holding run text.
		/// </summary>
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private)]
		internal class rControl : net.obteren.format.xlsx.XlsxParser.XlsxControl
		{
			/// <summary>
			/// The parser that created this handler; startElement reads the run map from it.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
			internal net.obteren.format.xlsx.XlsxParser outer;
			
			/// <summary>
			/// The AccessMarker argument is not read; it only selects this overload, which forwards
			/// to the private constructor.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(1860)]
			internal rControl(net.obteren.format.xlsx.XlsxParser parser, net.obteren.format.xlsx.XlsxParser.AccessMarker unused) : 
					this(parser)
			{
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(1860)]
			private rControl(net.obteren.format.xlsx.XlsxParser parser) : 
					base(parser, null)
			{
				this.outer = parser;
			}
			
			/// <summary>
			/// Makes excel_rMap handle the run's children and sets haveRunChar on the current
			/// position. It reads no attributes.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
				{
					166, 213, 113, 108
				})]
			internal override void startElement(net.obteren.format.xlsx.XlsxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(this.outer.excel_rMap);
				parser.posOn().haveRunChar = true;
			}
		}
		
		/// <summary>
		/// Handles a rich value structure element by switching to the structure map after the base
		/// handling.
		/// </summary>
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private)]
		internal class RichValueStructureControl : net.obteren.format.xlsx.XlsxParser.XlsxControl
		{
			/// <summary>
			/// The parser whose excel_richValueStructureMap is installed on start.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
			internal net.obteren.format.xlsx.XlsxParser outer;
			
			/// <summary>
			/// Forwards to the private constructor; the marker value is ignored.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(5635)]
			internal RichValueStructureControl(net.obteren.format.xlsx.XlsxParser parser, net.obteren.format.xlsx.XlsxParser.AccessMarker unused) : 
					this(parser)
			{
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(5635)]
			private RichValueStructureControl(net.obteren.format.xlsx.XlsxParser parser) : 
					base(parser, null)
			{
				this.outer = parser;
			}
			
			/// <summary>
			/// May throw TemplateParseException or TinyException, both from the base startElement.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[]
				{
					"net.obteren.format.TemplateParseException", 
					"net.obteren.env.xml.TinyException"
				})]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
				{
					181, 148, 137, 115
				})]
			internal override void startElement(net.obteren.format.xlsx.XlsxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				base.startElement(parser, name, attributes);
				// The map is set after the base call, so it is the last setting made before
				// children are read.
				parser.setProcessControl(this.outer.excel_richValueStructureMap);
			}
		}
		
		/// <summary>
		/// Builds one table row for each row element of a worksheet: it sets the row's height,
		/// style and hidden flag, then passes the row's cells to the row map.
		/// </summary>
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private)]
		internal class rowControl : net.obteren.format.xlsx.XlsxParser.XlsxControl
		{
			/// <summary>
			/// The parser that supplies excel_rowMap.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
			internal net.obteren.format.xlsx.XlsxParser outer;
			
			/// <summary>
			/// Forwards to the private constructor; the marker is only an overload selector.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(5071)]
			internal rowControl(net.obteren.format.xlsx.XlsxParser parser, net.obteren.format.xlsx.XlsxParser.AccessMarker unused) : 
					this(parser)
			{
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(5071)]
			private rowControl(net.obteren.format.xlsx.XlsxParser parser) : 
					base(parser, null)
			{
				this.outer = parser;
			}
			
			/// <summary>
			/// Returns true only when customHeight is exactly "1". Other spellings such as "true"
			/// or "on" return false here, while customFormat further down also accepts "on".
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
				{
					179, 143, 127, 5, 226, 73
				})]
			private bool isCustomHeight(net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				if (attributes.contains("customHeight") && global::java.lang.String.instancehelper_equals(attributes.getValue("customHeight"), "1"))
				{
					return true;
				}
				return false;
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
				{
					179, 97, 115, 135, 127, 1, 187, 140, 108, 149, 
					209, 105, 158, 187, 108, 125, 109, 110, 105, 220, 
					109, 110, 151, 115
				})]
			internal override void startElement(net.obteren.format.xlsx.XlsxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// The r attribute is 1-based and the table is 0-based, so r="5" gives rowIndex 4.
				// A missing or non-numeric r makes parseInt throw.
				int rowIndex = global::java.lang.Integer.parseInt(attributes.getValue("r")) - 1;
				// buildRowsTo is called with the 0-based index before this row is created and
				// appended to the current table.
				parser.buildRowsTo(rowIndex);
				// posOn().tableOn must already hold a table. The row is sized to that table's true
				// column count.
				parser.posOn().rowOn = new net.obteren.document.element.table.ElementRow(parser.posOn().tableOn.getTrueNumColumns());
				parser.posOn().tableOn.addRow(parser.posOn().rowOn);
				string heightText = attributes.getValue("ht");
				int height;
				// An empty or missing ht falls back to the sheet's default height below.
				if (heightText != null && global::java.lang.String.instancehelper_length(heightText) > 0)
				{
					// ht is given in points and is stored in twentieths of a point, with the
					// fraction cut off. For example, ht="15" gives 300, and ht="12.76" gives
					// 255.2, which becomes 255.
					height = global::IKVM.Runtime.ByteCodeHelper.f2i(global::java.lang.Float.parseFloat(heightText) * 20f);
				}
				else
				{
					// The default height is used as it is, with no multiplication by 20.
					height = parser.sheetOn.getHeight().getValue();
				}
				// A custom height is stored negated, so ht="15" with customHeight="1" is stored as
				// -300. The sign carries the custom flag, and this also applies when the height
				// came from the sheet default.
				if (this.isCustomHeight(attributes))
				{
					parser.posOn().rowOn.getProps().setHeight(global::java.lang.Integer.valueOf(-height));
				}
				else
				{
					parser.posOn().rowOn.getProps().setHeight(global::java.lang.Integer.valueOf(height));
				}
				string customFormat = attributes.getValue("customFormat");
				string value;
				// The s style index is used only when customFormat is "1" or "on". With any other
				// value, or with no customFormat, s is ignored even if it is present.
				if (customFormat != null)
				{
					if (global::java.lang.String.instancehelper_equals(customFormat, "1") || global::java.lang.String.instancehelper_equals(customFormat, "on"))
					{
						value = attributes.getValue("s");
						if (value != null && global::java.lang.String.instancehelper_length(value) > 0)
						{
							int style = global::java.lang.Integer.parseInt(value);
							parser.posOn().rowOn.getProps().setRowStyle(global::java.lang.Integer.valueOf(style));
						}
					}
				}
				value = attributes.getValue("hidden");
				// An empty hidden attribute is treated like a missing one and leaves the row's
				// hidden state unchanged.
				if (value != null && global::java.lang.String.instancehelper_length(value) > 0)
				{
					parser.posOn().rowOn.setHidden(net.obteren.format.OfficeMLParserBase.isTrueAttribute(value));
				}
				// The cells inside this row are handled through excel_rowMap while rowOn points at
				// the new row.
				parser.setProcessControl(this.outer.excel_rowMap);
			}
			
			/// <summary>
			/// Clears the current row when the row element closes, so cells outside any row element
			/// cannot be attached to a finished row.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
				{
					179, 158, 108
				})]
			internal override void endElement(net.obteren.format.xlsx.XlsxParser parser, string name)
			{
				parser.posOn().rowOn = null;
			}
		}
		
		/// <summary>
		/// Sets a break after the row named by a row break element, but only when that row has
		/// already been built in sheetTable.
		/// </summary>
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private)]
		internal class row_brkControl : net.obteren.format.xlsx.XlsxParser.XlsxControl
		{
			/// <summary>
			/// The parser that created this handler; the break code reads the parser passed to
			/// startElement instead.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
			internal net.obteren.format.xlsx.XlsxParser outer;
			
			/// <summary>
			/// Forwards to the private constructor; the marker is not used.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(4556)]
			internal row_brkControl(net.obteren.format.xlsx.XlsxParser parser, net.obteren.format.xlsx.XlsxParser.AccessMarker unused) : 
					this(parser)
			{
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(4556)]
			private row_brkControl(net.obteren.format.xlsx.XlsxParser parser) : 
					base(parser, null)
			{
				this.outer = parser;
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
				{
					177, 92, 140, 103, 132, 110, 100, 109, 233, 69
				})]
			internal override void startElement(net.obteren.format.xlsx.XlsxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string id = attributes.getValue("id");
				// id is 1-based, so id="10" refers to row index 9. A missing id makes parseInt
				// throw.
				int rowIndex = global::java.lang.Integer.parseInt(id);
				rowIndex += -1;
				// With no rows, lastRow is -1, so any positive id is skipped. Breaks that point
				// past the last built row are dropped without any error.
				int lastRow = parser.sheetTable.getNumRows() - 1;
				if (rowIndex <= lastRow)
				{
					net.obteren.document.element.table.ElementRow row = parser.sheetTable.getRow(rowIndex);
					// Passes 1 to setBreakAfter on the row at that index.
					row.setBreakAfter(1);
				}
			}
		}
		
		/// <summary>
		/// Creates a text run for each run-properties element and, when the element closes, either
		/// merges it with the previous run or appends it to the current body.
		/// </summary>
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private)]
		internal class rPrControl : net.obteren.format.xlsx.XlsxParser.XlsxControl
		{
			/// <summary>
			/// The parser that supplies excel_rPrMap.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
			internal net.obteren.format.xlsx.XlsxParser outer;
			
			/// <summary>
			/// Forwards to the private constructor; the marker is ignored.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(1686)]
			internal rPrControl(net.obteren.format.xlsx.XlsxParser parser, net.obteren.format.xlsx.XlsxParser.AccessMarker unused) : 
					this(parser)
			{
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(1686)]
			private rPrControl(net.obteren.format.xlsx.XlsxParser parser) : 
					base(parser, null)
			{
				this.outer = parser;
			}
			
			/// <summary>
			/// Starts a fresh run built from posOn().charPara, which siControl sets up, so the run
			/// begins with the paragraph's default character settings.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
				{
					166, 40, 127, 1, 150, 104, 140, 115
				})]
			internal override void startElement(net.obteren.format.xlsx.XlsxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				net.obteren.format.xlsx.XlsxParser.DocPos pos = parser.posOn();
				net.obteren.document.element.ElementChar.__clinit();
				pos.charOn = new net.obteren.document.element.ElementChar(parser.posOn().charPara);
				// Every run is marked left-to-right.
				parser.posOn().charOn.ltr = global::java.lang.Boolean.valueOf(true);
				// Inside the shared string table, haveRunChar is set here as well, because those
				// runs are collected into a shared string body instead of a cell.
				if (parser.processingSharedStrings)
				{
					parser.posOn().haveRunChar = true;
				}
				// The run's property children, such as the font, are handled through excel_rPrMap
				// and write into charOn or parser.fontOn.
				parser.setProcessControl(this.outer.excel_rPrMap);
			}

			/// <summary>
			/// Finishes the run: it applies any pending font, then decides whether the run reuses
			/// charLast or is added to bodyOn as a new element.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
				{
					166, 51, 116, 104, 127, 1, 200, 127, 6, 118, 
					193, 103, 108, 123, 118, 193, 124, 118
				})]
			internal override void endElement(net.obteren.format.xlsx.XlsxParser parser, string name)
			{
				// Only XLSX and XLSM templates take the font name from parser.fontOn, and fontOn
				// is reset to null so the next run does not inherit it. Other versions leave
				// fontOn as it is.
				if (parser.version == net.obteren.xmlreport.ProcessReport.TEMPLATE_TYPE_XLSX || parser.version == net.obteren.xmlreport.ProcessReport.TEMPLATE_TYPE_XLSM)
				{
					if (parser.fontOn != null)
					{
						parser.posOn().charOn.setFont(new net.obteren.document.FontProperty(parser.fontOn.getName()));
					}
					parser.fontOn = null;
				}
				// Outside the shared string table, a run equal to the previous one is dropped and
				// charLast is kept, so repeated formatting adds no new element. In shared string
				// mode this step is skipped, and every run reaches the branch below.
				if (!parser.processingSharedStrings && parser.posOn().charOn.equals(parser.posOn().charLast))
				{
					parser.posOn().charOn = parser.posOn().charLast;
				}
				else
				{
					net.obteren.document.element.Element lastElement = parser.getLastElement();
					// When the last element produced is already a character element, its object
					// charLast is overwritten with the new settings and kept as current. Nothing
					// is appended, so consecutive runs share one element whose formatting becomes
					// that of the newest run.
					if (lastElement != null && lastElement.getType() == net.obteren.document.element.Element.TYPE_CHAR)
					{
						parser.posOn().charLast.assign(parser.posOn().charOn);
						parser.posOn().charOn = parser.posOn().charLast;
					}
					else
					{
						// Otherwise the new run is appended to the current body and becomes
						// charLast for the next comparison.
						parser.posOn().bodyOn.add(parser.posOn().charOn);
						parser.posOn().charLast = parser.posOn().charOn;
					}
				}
			}
		}
		
		/// <summary>
		/// Handles the s element only by passing it to the base XlsxControl handling. It adds no
		/// behaviour of its own.
		/// </summary>
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private)]
		internal class sControl : net.obteren.format.xlsx.XlsxParser.XlsxControl
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
			internal net.obteren.format.xlsx.XlsxParser outer;
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(5542)]
			internal sControl(net.obteren.format.xlsx.XlsxParser parser, net.obteren.format.xlsx.XlsxParser.AccessMarker unused) : 
					this(parser)
			{
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(5542)]
			private sControl(net.obteren.format.xlsx.XlsxParser parser) : 
					base(parser, null)
			{
				this.outer = parser;
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[]
				{
					"net.obteren.format.TemplateParseException", 
					"net.obteren.env.xml.TinyException"
				})]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
				{
					181, 55, 107
				})]
			internal override void startElement(net.obteren.format.xlsx.XlsxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				base.startElement(parser, name, attributes);
			}
		}
		
		/// <summary>
		/// Opens and closes the shared string table. It turns on shared string mode and starts a
		/// new list that siControl fills with one body per string item.
		/// </summary>
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private)]
		internal class SharedStringTableControl : net.obteren.format.xlsx.XlsxParser.XlsxControl
		{
			/// <summary>
			/// The parser that supplies excel_sstMap.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
			internal net.obteren.format.xlsx.XlsxParser outer;
			
			/// <summary>
			/// Forwards to the private constructor; the marker is only an overload selector.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(5587)]
			internal SharedStringTableControl(net.obteren.format.xlsx.XlsxParser parser, net.obteren.format.xlsx.XlsxParser.AccessMarker unused) : 
					this(parser)
			{
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(5587)]
			private SharedStringTableControl(net.obteren.format.xlsx.XlsxParser parser) : 
					base(parser, null)
			{
				this.outer = parser;
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[]
				{
					"net.obteren.format.TemplateParseException", 
					"net.obteren.env.xml.TinyException"
				})]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
				{
					181, 100, 137, 104, 108, 115
				})]
			internal override void startElement(net.obteren.format.xlsx.XlsxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// The base handling runs first, then the flag, the list and the map are set for
				// the children.
				base.startElement(parser, name, attributes);
				parser.processingSharedStrings = true;
				// Each table element starts a new list, so a second table would replace any bodies
				// collected before it.
				parser.sharedStrings = new global::java.util.ArrayList();
				parser.setProcessControl(this.outer.excel_sstMap);
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[]
				{
					"net.obteren.env.xml.TinyException", 
					"net.obteren.format.TemplateParseException"
				})]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
				{
					181, 109, 136, 104
				})]
			internal override void endElement(net.obteren.format.xlsx.XlsxParser parser, string name)
			{
				// The flag is cleared after the base end handling, so that handling still runs in
				// shared string mode.
				base.endElement(parser, name);
				parser.processingSharedStrings = false;
			}
		}
		
		/// <summary>
		/// Records each sheet entry of the workbook's sheet list, or sets aside a sheet named
		/// WR_DATA and shifts the first-sheet and active-tab indexes past it.
		/// </summary>
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private)]
		internal class sheetControl : net.obteren.format.xlsx.XlsxParser.XlsxControl
		{
			/// <summary>
			/// The parser that created this handler; the logic below uses the parser passed to
			/// startElement.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
			internal net.obteren.format.xlsx.XlsxParser outer;
			
			/// <summary>
			/// Forwards to the private constructor; the marker is ignored.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(2206)]
			internal sheetControl(net.obteren.format.xlsx.XlsxParser parser, net.obteren.format.xlsx.XlsxParser.AccessMarker unused) : 
					this(parser)
			{
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(2206)]
			private sheetControl(net.obteren.format.xlsx.XlsxParser parser) : 
					base(parser, null)
			{
				this.outer = parser;
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
				{
					168, 48, 108, 119, 141, 110, 103, 110, 103, 161, 
					127, 10, 109, 54, 135
				})]
			internal override void startElement(net.obteren.format.xlsx.XlsxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string sheetName = attributes.getValue("name");
				// WR_DATA is set aside only while bit 0 of parseFlags is clear. With that bit set,
				// it is added like any other sheet.
				if (global::java.lang.String.instancehelper_equals(sheetName, "WR_DATA") && (parser.parseFlags & 1) == 0)
				{
					// WR_DATA is not added to the workbook. Its position is remembered as the
					// parser's current sheetNumber.
					parser.sheetWrData = parser.sheetNumber;
					// Indexes at or after the removed sheet move down by one. For example, with
					// sheetWrData 2, an active tab of 3 becomes 2 and an active tab of 1 stays 1.
					if (parser.firstSheet >= parser.sheetWrData)
					{
						net.obteren.format.xlsx.XlsxParser.decrementFirstSheet(parser);
					}
					if (parser.activeTab >= parser.sheetWrData)
					{
						net.obteren.format.xlsx.XlsxParser.decrementActiveTab(parser);
					}
				}
				else
				{
					// Only state="hidden" marks a sheet as hidden. Any other state, such as
					// veryHidden, or no state at all, counts as visible.
					int hidden = (attributes.getValue("state") != null && global::java.lang.String.instancehelper_equals(attributes.getValue("state"), "hidden")) ? 1 : 0;
					// sheetId must be a number, or parseInt throws. The relationship id is passed
					// as the r:id attribute text, which may be null.
					parser.getWorkbook().addSheet(sheetName, global::java.lang.Integer.parseInt(attributes.getValue("sheetId")), attributes.getValue("r:id"), hidden != 0);
				}
			}
		}
		
		/// <summary>
		/// Captures the raw XML of a sheet protection element and stores it as text on the current
		/// sheet.
		/// </summary>
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private)]
		internal class sheetProtectionControl : net.obteren.format.xlsx.XlsxParser.XlsxControl
		{
			/// <summary>
			/// The parser that created this handler; the reader is taken from the parser argument.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
			internal net.obteren.format.xlsx.XlsxParser outer;
			
			/// <summary>
			/// Forwards to the private constructor; the marker is not used.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(4884)]
			internal sheetProtectionControl(net.obteren.format.xlsx.XlsxParser parser, net.obteren.format.xlsx.XlsxParser.AccessMarker unused) : 
					this(parser)
			{
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(4884)]
			private sheetProtectionControl(net.obteren.format.xlsx.XlsxParser parser) : 
					base(parser, null)
			{
				this.outer = parser;
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[]
				{
					"net.obteren.format.TemplateParseException"
				})]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
				{
					178, 166, 189, 2, 97, 153
				})]
			internal override void startElement(net.obteren.format.xlsx.XlsxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// startFragment begins capturing the element on the reader. It must be paired with
				// completeFragment in endElement, or the capture stays open.
				try
				{
					parser.reader.startFragment();
				}
				catch (global::java.io.IOException ex)
				{
					// I/O failures are turned into a parse error that carries the element stack
					// path and the count of elements read so far.
					throw new net.obteren.format.TemplateParseException(ex, net.obteren.format.TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), parser.numElements);
				}
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[]
				{
					"net.obteren.env.xml.TinyException", 
					"net.obteren.format.TemplateParseException"
				})]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
				{
					178, 174, 191, 14, 2, 97, 153
				})]
			internal override void endElement(net.obteren.format.xlsx.XlsxParser parser, string name)
			{
				// completeFragment returns the captured markup, which becomes the sheet protection
				// value of parser.sheetOn.
				try
				{
					parser.sheetOn.getSheetProtection().setValue(parser.reader.completeFragment());
				}
				catch (global::java.io.IOException ex)
				{
					throw new net.obteren.format.TemplateParseException(ex, net.obteren.format.TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), parser.numElements);
				}
			}
		}
		
		/// <summary>
		/// Handles the workbook's sheet list: its children go to the sheets map, and when the list
		/// closes, the theme's images are saved.
		/// </summary>
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private)]
		internal class sheetsControl : net.obteren.format.xlsx.XlsxParser.XlsxControl
		{
			/// <summary>
			/// The parser that supplies excel_sheetsMap.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
			internal net.obteren.format.xlsx.XlsxParser outer;
			
			/// <summary>
			/// Forwards to the private constructor; the marker is ignored.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(2192)]
			internal sheetsControl(net.obteren.format.xlsx.XlsxParser parser, net.obteren.format.xlsx.XlsxParser.AccessMarker unused) : 
					this(parser)
			{
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(2192)]
			private sheetsControl(net.obteren.format.xlsx.XlsxParser parser) : 
					base(parser, null)
			{
				this.outer = parser;
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
				{
					168, 33, 115
				})]
			internal override void startElement(net.obteren.format.xlsx.XlsxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(this.outer.excel_sheetsMap);
			}
			
			/// <summary>
			/// Runs once the sheet list closes, after every sheet entry has been recorded. It needs
			/// the document header to already hold a theme.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
				{
					168, 37, 184
				})]
			internal override void endElement(net.obteren.format.xlsx.XlsxParser parser, string name)
			{
				parser.saveThemeImages(parser.doc.getHeader().getTheme());
			}
		}
		
		/// <summary>
		/// Starts one shared string item by building a fresh paragraph, default run and body, and
		/// adding that body to parser.sharedStrings.
		/// </summary>
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private)]
		internal class siControl : net.obteren.format.xlsx.XlsxParser.XlsxControl
		{
			/// <summary>
			/// The parser that supplies excel_siMap.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
			internal net.obteren.format.xlsx.XlsxParser outer;
			
			/// <summary>
			/// Forwards to the private constructor; the marker is only an overload selector.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(3756)]
			internal siControl(net.obteren.format.xlsx.XlsxParser parser, net.obteren.format.xlsx.XlsxParser.AccessMarker unused) : 
					this(parser)
			{
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(3756)]
			private siControl(net.obteren.format.xlsx.XlsxParser parser) : 
					base(parser, null)
			{
				this.outer = parser;
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
				{
					174, 61, 145, 112, 112, 114, 127, 1, 150, 112, 
					119, 108
				})]
			internal override void startElement(net.obteren.format.xlsx.XlsxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(this.outer.excel_siMap);
				parser.posOn().paraOn = new net.obteren.document.element.ElementPara();
				parser.posOn().charPara = new net.obteren.document.element.ElementChar();
				// charPara takes the workbook font at index 0, and every run of this item is then
				// built from it.
				parser.applyWorkbookFont(parser.posOn().charPara, 0);
				net.obteren.format.xlsx.XlsxParser.DocPos pos = parser.posOn();
				net.obteren.document.element.ElementChar.__clinit();
				// charLast starts as this default run, so rPrControl's end-of-run comparison has a
				// previous run even for the first run of the item.
				pos.charOn = new net.obteren.document.element.ElementChar(parser.posOn().charPara);
				parser.posOn().charLast = parser.posOn().charOn;
				parser.posOn().bodyOn = new net.obteren.document.ListBody();
				// sharedStrings must already exist, since SharedStringTableControl creates it.
				// Positions in the list follow the order of the si elements: the first item is at
				// 0, the second at 1.
				parser.sharedStrings.add(parser.posOn().bodyOn);
				parser.posOn().haveRunChar = true;
			}
		}
		
		/// <summary>
		/// Handles shape properties by passing the element's children to the spPr map.
		/// </summary>
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private)]
		internal class spPrControl : net.obteren.format.xlsx.XlsxParser.XlsxControl
		{
			/// <summary>
			/// The parser that supplies the spPr map.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
			internal net.obteren.format.xlsx.XlsxParser outer;
			
			/// <summary>
			/// Forwards to the private constructor; the marker is ignored.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(2660)]
			internal spPrControl(net.obteren.format.xlsx.XlsxParser parser, net.obteren.format.xlsx.XlsxParser.AccessMarker unused) : 
					this(parser)
			{
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(2660)]
			private spPrControl(net.obteren.format.xlsx.XlsxParser parser) : 
					base(parser, null)
			{
				this.outer = parser;
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
				{
					169, 244, 115
				})]
			internal override void startElement(net.obteren.format.xlsx.XlsxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(this.outer.spPr);
			}
		}
		
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private)]
		internal partial class srcRectControl : net.obteren.format.xlsx.XlsxParser.XlsxControl
		{
			/// <summary>
			/// The parser that created this handler.
			/// </summary>
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
			internal net.obteren.format.xlsx.XlsxParser outer;
			
			/// <summary>
			/// Forwards to the one-argument constructor; the AccessMarker is not read.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(2652)]
			internal srcRectControl(net.obteren.format.xlsx.XlsxParser parser, net.obteren.format.xlsx.XlsxParser.AccessMarker unused) : 
					this(parser)
			{
			}
		}
	}
}
