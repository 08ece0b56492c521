using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.env;

namespace net.obteren.format.xlsx
{
	/// <summary>
	/// The controls of a sheet's drawing part (xl/drawings/drawingN.xml): the anchors, their
	/// from/to markers and extents, pictures (pic, blipFill, blip) and charts (graphicFrame).
	/// A drawing read becomes an ExcelDrawing of the parser; the drawings are put in their anchor
	/// cells when the sheet is read.
	/// </summary>
	public partial class XlsxParser
	{
		/// <summary>A drawing part: its anchors.</summary>
		internal class wsDrControl : XlsxControl
		{
			internal wsDrControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(parser.excel_xdr_wsDr);
			}
		}

		/// <summary>
		/// Nothing in the alternate content of a drawing was read into the model: its XML is kept
		/// as a drawing at the cell its anchor starts at.
		/// </summary>
		internal virtual void addFloater(string xml)
		{
			if (xml == null || drawings.size() != drawingsAtAnchor || lastCellFrom == null)
				return;
			ExcelDrawing drawing = new ExcelDrawing(this);
			drawing.pict = null;
			drawing.cellFrom = new PointInt(lastCellFrom);
			drawing.drawingXml_FileName = xlsxFile.getEntryFilename();
			ElementDrawing raw = new ElementDrawing();
			raw.setXmlDrawing(xml);
			drawing.drawing = raw;
			drawings.add(drawing);
		}

		/// <summary>
		/// An anchor from one cell to another. As for a one cell anchor: the picture or chart read
		/// in it is the drawing; else an anchor of other content is kept as its XML.
		/// </summary>
		internal class excel_twoCellAnchorControl : XlsxControl
		{
			internal excel_twoCellAnchorControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(parser.excel_xdr_twoCellAnchor);
				parser.drawingOn = new ExcelDrawing(parser);
				parser.drawingOn.drawingXml_FileName = parser.xlsxFile.getEntryFilename();
				parser.blockOn = parser.pictOn = parser.drawingOn.pict;
				parser.blockOn.setZIndex(1L);
				parser.blockOn.msoWrap = new WrapProperty(WrapProperty.TYPE_NONE);
				parser.drawingsAtAnchor = parser.drawings.size();
				if (parser.modeAlternateContent != 0)
					return;
				try
				{
					parser.reader.startFragment();
				}
				catch (java.io.IOException e)
				{
					throw new TemplateParseException(e, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), parser.numElements);
				}
			}

			internal override void endElement(XlsxParser parser, string nodeName)
			{
				try
				{
					if (parser.chartOn != null || parser.pictOn.isLegit())
					{
						if (parser.modeAlternateContent == 0)
							parser.reader.closeFragment();
						if (parser.chartOn != null)
							parser.drawingOn.pict = parser.chartOn;
						parser.drawings.add(parser.drawingOn);
					}
					else if (parser.modeAlternateContent == 0)
						parser.addRawDrawing(parser.reader.completeFragment());
					if (parser.modeAlternateContent == 0)
					{
						parser.drawingOn = null;
						parser.blockOn = parser.pictOn = null;
						parser.chartOn = null;
					}
				}
				catch (java.io.IOException e)
				{
					throw new TemplateParseException(e, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), parser.numElements);
				}
			}
		}

		/// <summary>The cell (and offset in it) the anchor starts at.</summary>
		internal class excel_fromControl : XlsxControl
		{
			internal excel_fromControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.anchorFrom = true;
				parser.setProcessControl(parser.excel_xdr_from);
			}

			internal override void endElement(XlsxParser parser, string nodeName)
			{
				if (parser.drawingOn != null)
					parser.lastCellFrom = parser.drawingOn.cellFrom;
			}
		}

		/// <summary>The cell (and offset in it) the anchor ends at.</summary>
		internal class excel_toControl : XlsxControl
		{
			internal excel_toControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.anchorFrom = false;
				parser.setProcessControl(parser.excel_xdr_to);
			}
		}

		/// <summary>Reads the text of a marker's part (col, colOff, row, rowOff) as a number.</summary>
		internal abstract class markerControl : XlsxControl
		{
			private java.lang.StringBuffer buf;

			internal markerControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				buf = new java.lang.StringBuffer();
			}

			internal override void addText(XlsxParser parser, string localName, string text)
			{
				buf.append(text);
			}

			internal override void endElement(XlsxParser parser, string nodeName)
			{
				string text = buf.toString().Trim();
				if (text.Length == 0 || parser.drawingOn == null)
					return;
				set(parser, parser.drawingOn, java.lang.Long.parseLong(text));
			}

			internal abstract void set(XlsxParser parser, ExcelDrawing drawing, long value);

			/// <summary>EMUs (914400 an inch) in twips (1440 an inch).</summary>
			internal static int emuToTwips(long emu)
			{
				return (int)(emu / 635);
			}
		}

		internal class excel_xdr_colControl : markerControl
		{
			internal excel_xdr_colControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void set(XlsxParser parser, ExcelDrawing drawing, long value)
			{
				if (parser.anchorFrom)
					drawing.cellFrom = new PointInt((int)value, drawing.cellFrom.getY());
				else
					drawing.cellTo = new PointInt((int)value, drawing.cellTo.getY());
			}
		}

		internal class excel_xdr_rowControl : markerControl
		{
			internal excel_xdr_rowControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void set(XlsxParser parser, ExcelDrawing drawing, long value)
			{
				if (parser.anchorFrom)
					drawing.cellFrom = new PointInt(drawing.cellFrom.getX(), (int)value);
				else
					drawing.cellTo = new PointInt(drawing.cellTo.getX(), (int)value);
			}
		}

		/// <summary>The offset in the cell; the start offset is the picture's left in its cell.</summary>
		internal class excel_xdr_colOffControl : markerControl
		{
			internal excel_xdr_colOffControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void set(XlsxParser parser, ExcelDrawing drawing, long value)
			{
				int twips = emuToTwips(value);
				if (parser.anchorFrom)
				{
					drawing.offsetFrom = new PointInt(twips, drawing.offsetFrom.getY());
					if (drawing.pict != null)
						drawing.pict.setTopLeft(new PointInt(twips, drawing.pict.getTop()));
				}
				else
					drawing.offsetTo = new PointInt(twips, drawing.offsetTo.getY());
			}
		}

		internal class excel_xdr_rowOffControl : markerControl
		{
			internal excel_xdr_rowOffControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void set(XlsxParser parser, ExcelDrawing drawing, long value)
			{
				int twips = emuToTwips(value);
				if (parser.anchorFrom)
				{
					drawing.offsetFrom = new PointInt(drawing.offsetFrom.getX(), twips);
					if (drawing.pict != null)
						drawing.pict.setTopLeft(new PointInt(drawing.pict.getLeft(), twips));
				}
				else
					drawing.offsetTo = new PointInt(drawing.offsetTo.getX(), twips);
			}
		}

		/// <summary>The size of the drawing (cx, cy in EMUs): the picture's extent.</summary>
		internal class extControl : XlsxControl
		{
			internal extControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string cx = attributes.getValue("cx");
				string cy = attributes.getValue("cy");
				if (parser.blockOn == null || cx == null || cy == null)
					return;
				parser.blockOn.setExtent(new ExtentProperty(java.lang.Integer.valueOf(markerControl.emuToTwips(java.lang.Long.parseLong(cx))),
						java.lang.Integer.valueOf(markerControl.emuToTwips(java.lang.Long.parseLong(cy)))));
			}
		}

		/// <summary>A picture: its properties, its image (blipFill) and its shape properties.</summary>
		internal class excel_picControl : XlsxControl
		{
			internal excel_picControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				if (parser.drawingOn != null)
					parser.blockOn = parser.pictOn = parser.drawingOn.pict;
				parser.setProcessControl(parser.excel_xdr_pic);
			}
		}

		internal partial class excel_nvPicPrControl
		{
			internal excel_nvPicPrControl(XlsxParser parser, AccessMarker unused) : base(parser, unused)
			{
				outerParser = parser;
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(outerParser.excel_xdr_nvPicPr);
			}
		}

		/// <summary>The name, description and id of a picture or graphic frame.</summary>
		internal class excel_cNvPrControl : XlsxControl
		{
			internal excel_cNvPrControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				if (parser.pictOn == null)
					return;
				string val = attributes.getValue("name");
				if (val != null)
					parser.pictOn.setName(val);
				val = attributes.getValue("descr");
				if (val != null)
					parser.pictOn.setDescription(val);
				val = attributes.getValue("id");
				if (val != null && val.Length > 0)
					parser.pictOn.setNum(java.lang.Integer.parseInt(val));
			}
		}

		internal class excel_blipFillControl : XlsxControl
		{
			internal excel_blipFillControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(parser.blipFill);
			}
		}

		/// <summary>The image of a picture: embedded (r:embed) or linked (r:link) through the drawing's relationships.</summary>
		internal class excel_blipControl : XlsxControl
		{
			internal excel_blipControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				if (parser.pictOn == null)
					return;
				string rId = attributes.getValue("r:embed");
				bool isLink = false;
				if (rId == null || rId.Length == 0)
				{
					rId = attributes.getValue("r:link");
					isLink = true;
				}
				if (rId == null || rId.Length == 0)
					return;
				int index = parser.addPicture(rId, true, isLink);
				if (index < 0)
					return;
				parser.pictOn.setImageIndex(index);
				parser.pictOn.setId(rId);
				parser.pictOn.setLegit(true);
			}
		}

		/// <summary>The part of the frame the stretched image fills.</summary>
		internal class fillRectControl : XlsxControl
		{
			internal fillRectControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				if (parser.pictOn != null)
					parser.pictOn.setStretch(new ElementPict.ElementStretch(parser.readSrcRect(parser.pictOn, attributes)));
			}
		}

		/// <summary>A chart of a graphic frame: the chart part it names is read into a chart element.</summary>
		internal class excel_chartControl : XlsxControl
		{
			internal excel_chartControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.chartOn = parser.chartParser.parseChart(parser.pictOn, attributes);
				if (parser.chartOn != null)
					parser.blockOn = parser.chartOn;
			}
		}
	}
}
