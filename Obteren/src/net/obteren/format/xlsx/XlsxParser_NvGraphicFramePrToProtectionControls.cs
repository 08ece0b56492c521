/*
 * Handles start, text and end events for single spreadsheet XML elements. Each handler class
 * reacts to one kind of element by reading its attributes into workbook, sheet, drawing or
 * embedded-object state held on the parser. Handlers share that state through the XlsxParser
 * passed in: the current drawing, picture, chart, OLE object and accumulated header text. A later
 * handler therefore sees what an earlier one set. Many handlers only call setProcessControl to
 * switch the parser to the control set for the element's children, and the one-cell anchor handler
 * opens a reader fragment at start that its end handler closes or completes.
 */
using java.lang;
using java.io;
using net.obteren.document;
using net.obteren.document.element.drawing;
using net.obteren.document.element.excel;
using net.obteren.format;

namespace net.obteren.format.xlsx
{
	public partial class XlsxParser
	{
		internal class pivotCacheControl : XlsxParser.XlsxControl
		{
			internal XlsxParser outer;

			/// <summary>
			/// Every control here pairs an internal constructor, whose AccessMarker argument is
			/// ignored, with a private one that passes null as the base's second argument and keeps
			/// the parser in outer.
			/// </summary>
			internal pivotCacheControl(XlsxParser parser, XlsxParser.AccessMarker unused)
				: this(parser)
			{
			}

			private pivotCacheControl(XlsxParser parser)
				: base(parser, null)
			{
				outer = parser;
			}

			internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// Integer.parseInt throws NumberFormatException when cacheId is missing or not a
				// decimal integer, so a malformed attribute ends the call before any cache is
				// added.
				int cacheId = Integer.parseInt(attributes.getValue("cacheId"));
				string relId = attributes.getValue("r:id");
				ElementWorkbook elementworkbook = parser.getWorkbook();
				elementworkbook.addPivotCache(new PivotCache(cacheId, relId));
			}
		}

		internal class palette_rgbColorControl : XlsxParser.XlsxControl
		{
			internal XlsxParser outer;

			internal palette_rgbColorControl(XlsxParser parser, XlsxParser.AccessMarker unused)
				: this(parser)
			{
			}

			private palette_rgbColorControl(XlsxParser parser)
				: base(parser, null)
			{
				outer = parser;
			}

			internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string rgb = attributes.getValue("rgb");
				if (rgb == null)
				{
					// With no rgb attribute, no palette entry is added for this element.
					return;
				}
				// Only the last six hex digits are kept, so an eight-digit value such as FF00FF80
				// becomes 00FF80; shorter strings are parsed unchanged, so FF yields 255, which
				// lands entirely in blue.
				if (rgb.Length > 6)
				{
					rgb = rgb.Substring(rgb.Length - 6);
				}
				int color = Integer.parseInt(rgb, 16);
				// Splits the 24-bit value into bytes: 0x00FF80 gives red 0, green 255, blue 128.
				parser.getWorkbook().addPalette(new RgbColor(((color >> 16) & 255), ((color >> 8) & 255), (color & 255)));
			}
		}

		internal partial class protectionControl : XlsxParser.XlsxControl
		{
			internal XlsxParser outer;

			internal protectionControl(XlsxParser parser, XlsxParser.AccessMarker unused)
				: this(parser)
			{
			}
		}

		internal class objectPrControl : XlsxParser.XlsxControl
		{
			internal XlsxParser outer;

			internal objectPrControl(XlsxParser parser, XlsxParser.AccessMarker unused)
				: this(parser)
			{
			}

			private objectPrControl(XlsxParser parser)
				: base(parser, null)
			{
				outer = parser;
			}

			internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// Writes into the OLE object already current on the parser, so an enclosing
				// handler must have set parser.oleObject before this element starts.
				parser.oleObject.setId(attributes.getValue("r:id"));
				parser.setProcessControl(outer.worksheetObjectPrMap);
			}
		}

		internal class oneCellAnchorControl : XlsxParser.XlsxControl
		{
			internal XlsxParser outer;

			internal oneCellAnchorControl(XlsxParser parser, XlsxParser.AccessMarker unused)
				: this(parser)
			{
			}

			private oneCellAnchorControl(XlsxParser parser)
				: base(parser, null)
			{
				outer = parser;
			}

			/// <summary>
			/// Chooses how the finished anchor is kept. A chart takes precedence and is stored as
			/// the drawing's picture. Failing that, a picture that passes isLegit is stored as it
			/// is. Otherwise, outside alternate content only, the buffered XML fragment is
			/// completed and handed to addRawDrawing.
			/// </summary>
			internal override void endElement(XlsxParser parser, string name)
			{
				try
				{
					if (parser.chartOn != null)
					{
						if (parser.modeAlternateContent == 0)
						{
							parser.reader.closeFragment();
						}
						parser.drawingOn.pict = parser.chartOn;
						parser.drawings.add(parser.drawingOn);
					}
					else if (parser.pictOn.isLegit())
					{
						if (parser.modeAlternateContent == 0)
						{
							parser.reader.closeFragment();
						}
						parser.drawings.add(parser.drawingOn);
					}
					else if (parser.modeAlternateContent == 0)
					{
						parser.addRawDrawing(parser.reader.completeFragment());
					}
					// Per-anchor state is cleared only outside alternate content, so inside it the
					// drawing, block, picture and chart stay set after this end.
					if (parser.modeAlternateContent == 0)
					{
						parser.drawingOn = null;
						parser.blockOn = parser.pictOn = null;
						parser.chartOn = null;
					}
				}
				catch (IOException e)
				{
					// Reader IO failures are rethrown as parse errors carrying the element stack
					// path and the element count reached so far.
					throw new TemplateParseException(e, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), parser.numElements);
				}
			}

			internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(outer.oneCellAnchor);
				parser.drawingOn = new XlsxParser.ExcelDrawing(outer);
				parser.drawingOn.drawingXml_FileName = parser.xlsxFile.getEntryFilename();
				// blockOn and pictOn both point at the new drawing's picture, so whichever one
				// later handlers fill, they fill the same object.
				parser.blockOn = parser.pictOn = parser.drawingOn.pict;
				parser.blockOn.setZIndex(1L);
				parser.blockOn.msoWrap = new WrapProperty(110);
				// Inside alternate content no fragment is started, which matches endElement
				// skipping the close or complete step in that mode.
				if (parser.modeAlternateContent != 0)
				{
					return;
				}

				try
				{
					parser.reader.startFragment();
				}
				catch (IOException e)
				{
					throw new TemplateParseException(e, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), parser.numElements);
				}
			}
		}

		internal class protectedRangesControl : XlsxParser.XlsxControl
		{
			internal XlsxParser outer;

			internal protectedRangesControl(XlsxParser parser, XlsxParser.AccessMarker unused)
				: this(parser)
			{
			}

			private protectedRangesControl(XlsxParser parser)
				: base(parser, null)
			{
				outer = parser;
			}

			internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// Calls TRAP.trap and nothing else; the element's attributes are not read and no
				// parser state changes here.
				net.obteren.env.TRAP.trap();
			}
		}

		internal class nvGraphicFramePrControl : XlsxParser.XlsxControl
		{
			internal XlsxParser outer;

			internal nvGraphicFramePrControl(XlsxParser parser, XlsxParser.AccessMarker unused)
				: this(parser)
			{
			}

			private nvGraphicFramePrControl(XlsxParser parser)
				: base(parser, null)
			{
				outer = parser;
			}

			internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(outer.excel_xdr_nvGraphicFrame);
			}
		}

		internal class oleObject_anchorControl : XlsxParser.XlsxControl
		{
			internal XlsxParser outer;

			internal oleObject_anchorControl(XlsxParser parser, XlsxParser.AccessMarker unused)
				: this(parser)
			{
			}

			private oleObject_anchorControl(XlsxParser parser)
				: base(parser, null)
			{
				outer = parser;
			}

			internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(outer.worksheetOleObject_Anchor);
			}
		}

		internal class oddHeaderControl : XlsxParser.XlsxControl
		{
			internal XlsxParser outer;

			internal oddHeaderControl(XlsxParser parser, XlsxParser.AccessMarker unused)
				: this(parser)
			{
			}

			private oddHeaderControl(XlsxParser parser)
				: base(parser, null)
			{
				outer = parser;
			}

			internal override void addText(XlsxParser parser, string name, string text)
			{
				// Text may arrive in several pieces, so each piece is appended to headerText until
				// endElement converts and stores the whole.
				string current = parser.headerText;
				parser.headerText = new StringBuilder().append(current).append(text).toString();
			}

			internal override void endElement(XlsxParser parser, string name)
			{
				var sheet = parser.sheetOn;
				int index;
				// The header goes into slot 2 when the document header reports facing pages, else
				// into slot 0.
				if (XlsxParser.getDocHeader(parser).isFacingPages())
				{
					index = 2;
				}
				else
				{
					index = 0;
				}
				PageHeader s = parser.convertHeaderText(parser.headerText);
				sheet.setHeader(index, s);
				// Resetting the shared buffer keeps this header's text out of the next header or
				// footer, since oddFooterControl appends to the same field.
				parser.headerText = "";
			}
		}

		internal class oleObject2007Control : XlsxParser.XlsxControl
		{
			internal XlsxParser outer;

			internal oleObject2007Control(XlsxParser parser, XlsxParser.AccessMarker unused)
				: this(parser)
			{
			}

			private oleObject2007Control(XlsxParser parser)
				: base(parser, null)
			{
				outer = parser;
			}

			internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// oleObjectStart runs before the attribute setters, so progId, shapeId and r:id go
				// into the object it prepares; endElement then calls oleObjectEnd to finish it.
				outer.oleObjectStart(parser);
				parser.oleObject.setProgID(attributes.getValue("progId"));
				parser.oleObject.setShapeId(attributes.getValue("shapeId"));
				parser.oleObject.setOleId(attributes.getValue("r:id"));
				parser.setProcessControl(outer.worksheetOleObjectMap);
			}

			internal override void endElement(XlsxParser parser, string name)
			{
				outer.oleObjectEnd(parser);
			}
		}

		internal class oleObjects_AlternateContent_ChoiceControl : XlsxParser.XlsxControl
		{
			internal XlsxParser outer;

			internal oleObjects_AlternateContent_ChoiceControl(XlsxParser parser, XlsxParser.AccessMarker unused)
				: this(parser)
			{
			}

			private oleObjects_AlternateContent_ChoiceControl(XlsxParser parser)
				: base(parser, null)
			{
				outer = parser;
			}

			internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(outer.worksheetOleObjects_AlternateContent_ChoiceMap);
			}
		}

		internal class oleObjectControl : XlsxParser.XlsxControl
		{
			internal XlsxParser outer;

			internal oleObjectControl(XlsxParser parser, XlsxParser.AccessMarker unused)
				: this(parser)
			{
			}

			private oleObjectControl(XlsxParser parser)
				: base(parser, null)
			{
				outer = parser;
			}

			internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// Unlike oleObject2007Control, this handler calls neither oleObjectStart nor
				// oleObjectEnd, so it fills whichever OLE object is already current on the parser.
				parser.oleObject.setProgID(attributes.getValue("progId"));
				parser.oleObject.setShapeId(attributes.getValue("shapeId"));
				parser.oleObject.setOleId(attributes.getValue("r:id"));
				parser.setProcessControl(outer.worksheetOleObjectMap);
			}
		}

		internal class oleObjectsControl : XlsxParser.XlsxControl
		{
			internal XlsxParser outer;

			internal oleObjectsControl(XlsxParser parser, XlsxParser.AccessMarker unused)
				: this(parser)
			{
			}

			private oleObjectsControl(XlsxParser parser)
				: base(parser, null)
			{
				outer = parser;
			}

			internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(outer.worksheetOleObjectsMap);
			}
		}

		internal class oleObjects_AlternateContentControl : XlsxParser.XlsxControl
		{
			internal XlsxParser outer;

			internal oleObjects_AlternateContentControl(XlsxParser parser, XlsxParser.AccessMarker unused)
				: this(parser)
			{
			}

			private oleObjects_AlternateContentControl(XlsxParser parser)
				: base(parser, null)
			{
				outer = parser;
			}

			internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// The object is started at the alternate-content wrapper, so handlers for nested
				// elements that write to parser.oleObject fill the object begun here, and
				// oleObjectEnd finishes it when the wrapper ends.
				outer.oleObjectStart(parser);
				parser.setProcessControl(outer.worksheetOleObjects_AlternateContentMap);
			}

			internal override void endElement(XlsxParser parser, string name)
			{
				outer.oleObjectEnd(parser);
			}
		}

		/// <summary>
		/// Pairs a reference cell with its formula text; both public fields are set once by the
		/// private constructor.
		/// </summary>
		internal class PointFormula : Object
		{
			public PointInt refCell;

			public string formula;

			internal XlsxParser outer;

			internal PointFormula(XlsxParser parser, PointInt cell, string text, XlsxParser.AccessMarker unused)
				: this(parser, cell, text)
			{
			}

			private PointFormula(XlsxParser parser, PointInt cell, string text)
			{
				outer = parser;
				refCell = cell;
				formula = text;
			}
		}

		internal class oddFooterControl : XlsxParser.XlsxControl
		{
			internal XlsxParser outer;

			internal oddFooterControl(XlsxParser parser, XlsxParser.AccessMarker unused)
				: this(parser)
			{
			}

			private oddFooterControl(XlsxParser parser)
				: base(parser, null)
			{
				outer = parser;
			}

			internal override void addText(XlsxParser parser, string name, string text)
			{
				string current = parser.headerText;
				// Appends to headerText, the same buffer oddHeaderControl uses, so header and
				// footer text must not interleave.
				parser.headerText = new StringBuilder().append(current).append(text).toString();
			}

			internal override void endElement(XlsxParser parser, string name)
			{
				var sheet = parser.sheetOn;
				int footerSlot;
				// The footer slot is 6 with facing pages, else 4, which is four above the matching
				// odd-header slot.
				if (XlsxParser.getDocHeader(parser).isFacingPages())
				{
					footerSlot = 6;
				}
				else
				{
					footerSlot = 4;
				}
				PageHeader s = parser.convertHeaderText(parser.headerText);
				sheet.setHeader(footerSlot, s);
				parser.headerText = "";
			}
		}
	}
}
