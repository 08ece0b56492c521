/*
 * Writes the drawing parts of an XLSX worksheet and builds header text. Charts, pictures and
 * stored drawing XML become xdr anchor elements under a parent the caller supplies, and each takes
 * the docPropId the caller passes as its cNvPr id. Stored drawing or OLE XML is reparsed, and its
 * from/to cells are moved to the output cell while keeping its span. buildChartBase records a
 * chart's top-left from the builder's current cell indexes and adds the chart to arrCharts;
 * writeExcelChart reads that position back through getTopLeft. Pivot table relationship ids come
 * from a shared counter and map, writePivotTableRels drains arrPivotTableRelInfo into one rels
 * part, and MakeExcelHeader with writeRunProps turns a page header body into an Excel
 * header/footer code string.
 */
using System.Runtime.CompilerServices;
using java.io;
using java.lang;
using java.util;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.env;
using net.obteren.util;
using net.obteren.util.xml;

namespace net.obteren.format.xlsx
{
	public partial class XlsxOutputBuilder
	{
		/// <summary>
		/// Writes a chart as a one-cell anchor. The from cell comes from the chart's top-left cell,
		/// with its left/top offsets converted by twipsToEmu, and the size goes into xdr:ext. If
		/// the chart carries stored drawing XML, that XML is reused after its cNvPr is updated;
		/// otherwise a graphicFrame is built that points at the chart part through the chart's
		/// relationship id.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"net.windward.env.xml.TinyException"
		})]
		private void writeExcelChart(ElementChartBase chart, ITinyWriteElement parent, int docPropId)
		{
			ITinyWriteElement anchor = parent.addElement("xdr:oneCellAnchor");
			ITinyWriteElement xdrFrom = anchor.addElement("xdr:from");
			xdrFrom.addElement("xdr:col").setText(Integer.toString(chart.getTopLeft().getX()));
			xdrFrom.addElement("xdr:colOff").setText(new StringBuilder().append("").append(Convert.twipsToEmu(chart.getLeft())).ToString());
			xdrFrom.addElement("xdr:row").setText(Integer.toString(chart.getTopLeft().getY()));
			xdrFrom.addElement("xdr:rowOff").setText(new StringBuilder().append("").append(Convert.twipsToEmu(chart.getTop())).ToString());
			anchor.addElement("xdr:ext").addAttribute("cx", new StringBuilder().append("").append(Convert.twipsToEmu(chart.getWidth())).ToString()).addAttribute("cy", new StringBuilder().append("").append(Convert.twipsToEmu(chart.getHeight())).ToString());
			// Stored drawing XML is parsed so its xdr:cNvPr can take this drawing's id; otherwise
			// the reused XML would keep whatever id it was stored with.
			if (chart.getOoxmlDrawingElement() != null)
			{
				env.xml.TinyDocument tinyDocument = env.xml.TinyDocument.load(new ByteArrayInputStream(util.StringUtils.getUTF8Bytes(chart.getOoxmlDrawingElement())));
				env.xml.TinyElement tinyElement = (env.xml.TinyElement)tinyDocument.selectSingleNode("xdr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing", "//xdr:cNvPr");
				if (tinyElement != null)
				{
					tinyElement.addAttribute("id", Integer.toString(docPropId));
					// A chart that is not populated but still has a tag keeps the tag's full text
					// in descr. In every other case any descr left in the stored XML is removed.
					if (!chart.isPopulated() && chart.getTag() != null)
					{
						tinyElement.addAttribute("descr", chart.getTag().getFullTag());
					}
					else if (tinyElement.containsAttribute("descr"))
					{
						tinyElement.removeAttribute("descr");
					}
				}
				// The reparsed XML goes in after from and ext, and clientData is appended last as
				// the closing child of the anchor.
				anchor.addInnerXml(tinyDocument.buildString(true));
				anchor.addElement("xdr:clientData");
			}
			else
			{
				TRAP.trap();
				// Builds the graphic frame by hand. The name is a fixed prefix plus the chart id,
				// and the same tag rule as above decides descr.
				ITinyWriteElement graphicFrame = anchor.addElement("xdr:graphicFrame");
				ITinyWriteElement nvGraphicFramePr = graphicFrame.addElement("xdr:nvGraphicFramePr");
				ITinyWriteElement cNvPr = nvGraphicFramePr.addElement("xdr:cNvPr").addAttribute("id", Integer.toString(docPropId)).addAttribute("name", new StringBuilder().append("Fabrikam Chart ").append(chart.getChartId()).ToString());
				if (!chart.isPopulated() && chart.getTag() != null)
				{
					TRAP.trap();
					cNvPr.addAttribute("descr", chart.getTag().getFullTag());
				}
				else
				{
					TRAP.trap();
				}
				nvGraphicFramePr.addElement("xdr:cNvGraphicFramePr");
				graphicFrame.addElement("xdr:xfrm");
				// The c:chart element declares the relationships namespace itself, so its r:id
				// resolves to the chart part named by getOoxmlChartRelID.
				ITinyWriteElement chartElement = graphicFrame.addElement("a:graphic").addElement("a:graphicData").addAttribute("uri", "http://schemas.openxmlformats.org/drawingml/2006/chart").addElement("c:chart", "http://schemas.openxmlformats.org/drawingml/2006/chart");
				chartElement.addNamespace("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
				chartElement.addAttribute("r:id", chart.getOoxmlChartRelID());
				anchor.addElement("xdr:clientData");
			}
		}

		/// <summary>
		/// Writes one picture as an anchor under parent. pict.cellFrom is the output cell, while
		/// elementPict holds the source geometry (offsets in twips) and the description, crop,
		/// stretch and transform that follow.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"net.windward.env.xml.TinyException"
		})]
		private void writeExcelPicture(ExcelPict pict, ITinyWriteElement parent, int docPropId)
		{
			ElementPict elementPict = pict.pict;
			// Set to 1 when the tag asks for image-size specified-height or specified-width.
			int sizeSpecified = elementPict.getTag() != null && elementPict.getTag().containsAttribute("image-size") && (object.Equals(elementPict.getTag().getAttribute("image-size"), "specified-height") || object.Equals(elementPict.getTag().getAttribute("image-size"), "specified-width")) ? 1 : 0;
			// A two-cell anchor is used only when the picture has an end cell and no specified
			// size. Every other picture gets a one-cell anchor with an explicit extent.
			int useOneCellAnchor = elementPict.cellTo != null && sizeSpecified == 0 ? 0 : 1;
			ITinyWriteElement anchor = (useOneCellAnchor != 0) ? parent.addElement("xdr:oneCellAnchor") : parent.addElement("xdr:twoCellAnchor");
			ITinyWriteElement xdrFrom = anchor.addElement("xdr:from");
			xdrFrom.addElement("xdr:col").setText(new StringBuilder().append("").append(pict.cellFrom.getX()).ToString());
			xdrFrom.addElement("xdr:colOff").setText(new StringBuilder().append("").append(Convert.twipsToEmu(elementPict.getLeft())).ToString());
			xdrFrom.addElement("xdr:row").setText(new StringBuilder().append("").append(pict.cellFrom.getY()).ToString());
			xdrFrom.addElement("xdr:rowOff").setText(new StringBuilder().append("").append(Convert.twipsToEmu(elementPict.getTop())).ToString());
			ITinyWriteElement tinyWriteElement2;
			if (useOneCellAnchor == 0)
			{
				tinyWriteElement2 = anchor.addElement("xdr:to");
				// The end cell keeps the source span: output start plus (source end minus source
				// start). Example: a picture spanning column 2 to column 5, placed at column 10,
				// ends at column 13; rows work the same way.
				tinyWriteElement2.addElement("xdr:col").setText(new StringBuilder().append("").append(pict.cellFrom.getX() + (elementPict.cellTo.getX() - elementPict.cellFrom.getX())).ToString());
				tinyWriteElement2.addElement("xdr:colOff").setText(new StringBuilder().append("").append(Convert.twipsToEmu(elementPict.offsetTo.getX())).ToString());
				tinyWriteElement2.addElement("xdr:row").setText(new StringBuilder().append("").append(pict.cellFrom.getY() + (elementPict.cellTo.getY() - elementPict.cellFrom.getY())).ToString());
				tinyWriteElement2.addElement("xdr:rowOff").setText(new StringBuilder().append("").append(Convert.twipsToEmu(elementPict.offsetTo.getY())).ToString());
			}
			// Only one-cell anchors carry xdr:ext; two-cell anchors get their size from the to
			// cell.
			if (useOneCellAnchor != 0)
			{
				anchor.addElement("xdr:ext").addAttribute("cx", new StringBuilder().append("").append(Convert.twipsToEmu(elementPict.getWidth())).ToString()).addAttribute("cy", new StringBuilder().append("").append(Convert.twipsToEmu(elementPict.getHeight())).ToString());
			}
			ITinyWriteElement xdrPic = anchor.addElement("xdr:pic");
			ITinyWriteElement nvPicPr = xdrPic.addElement("xdr:nvPicPr");
			ITinyWriteElement cNvPr = nvPicPr.addElement("xdr:cNvPr").addAttribute("id", Integer.toString(docPropId)).addAttribute("name", elementPict.getName());
			// descr holds the tag's full text for a tagged picture that is not populated, or the
			// picture description when there is no tag. It is omitted for a populated tagged
			// picture.
			string text = null;
			if (elementPict.getTag() != null && !elementPict.isPopulated())
			{
				TRAP.trap();
				text = elementPict.getTag().getFullTag();
			}
			else if (elementPict.getTag() == null)
			{
				text = elementPict.getDescription();
			}
			if (text != null)
			{
				cNvPr.addAttribute("descr", text);
			}
			ITinyWriteElement cNvPicPr = nvPicPr.addElement("xdr:cNvPicPr");
			ITinyWriteElement blipFill = xdrPic.addElement("xdr:blipFill");
			ITinyWriteElement blip = blipFill.addElement("a:blip");
			blip.addNamespace("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
			// r:embed is the relationship id from getId, and the SVG extension below reuses the
			// same id.
			blip.addAttribute("r:embed", elementPict.getId());
			// When the picture has SVG, the blip gets an extension list with a useLocalDpi entry
			// set to 0 and an svgBlip entry.
			if (elementPict.getSvg() != null)
			{
				tinyWriteElement2 = blip.addElement("a:extLst");
				ITinyWriteElement useLocalDpiExt = tinyWriteElement2.addElement("a:ext");
				useLocalDpiExt.addAttribute("uri", "{28A0092B-C50C-407E-A947-70E740481C1C}");
				ITinyWriteElement useLocalDpi = useLocalDpiExt.addElement("a14:useLocalDpi");
				useLocalDpi.addAttribute("xmlns:a14", "http://schemas.microsoft.com/office/drawing/2010/main");
				useLocalDpi.addAttribute("val", "0");
				ITinyWriteElement svgBlipExt = tinyWriteElement2.addElement("a:ext");
				svgBlipExt.addAttribute("uri", "{96DAC541-7B7A-43D3-8B79-37D633B846F1}");
				ITinyWriteElement svgBlip = svgBlipExt.addElement("asvg:svgBlip");
				svgBlip.addAttribute("xmlns:asvg", "http://schemas.microsoft.com/office/drawing/2016/SVG/main");
				svgBlip.addAttribute("r:embed", elementPict.getId());
			}
			// Crop values become srcRect fractions of the uncropped size, where 100000 is the
			// whole image. Example: left 100, extent width 800 and right 100 give an uncropped
			// width of 1000, so l = 100 * 100000 / 1000 = 10000. Only edges marked as set are
			// written, and the results are truncated to int.
			if (elementPict.getCrop() != null && elementPict.getCrop().isSet())
			{
				ExtentProperty extent = elementPict.getExtent();
				EdgeProperty crop = elementPict.getCrop();
				float uncroppedWidth = (float)((float)(crop.getLeft() + (float)extent.getWidth()) + crop.getRight());
				float uncroppedHeight = (float)((float)(crop.getTop() + (float)extent.getHeight()) + crop.getBottom());
				tinyWriteElement2 = blipFill.addElement("a:srcRect");
				if (crop.isLeftSet())
				{
					tinyWriteElement2.addAttribute("l", new StringBuilder().append("").append((int)((float)(crop.getLeft() * 100000f) / uncroppedWidth)).ToString());
				}
				if (crop.isTopSet())
				{
					tinyWriteElement2.addAttribute("t", new StringBuilder().append("").append((int)((float)(crop.getTop() * 100000f) / uncroppedHeight)).ToString());
				}
				if (crop.isRightSet())
				{
					tinyWriteElement2.addAttribute("r", new StringBuilder().append("").append((int)((float)(crop.getRight() * 100000f) / uncroppedWidth)).ToString());
				}
				if (crop.isBottomSet())
				{
					tinyWriteElement2.addAttribute("b", new StringBuilder().append("").append((int)((float)(crop.getBottom() * 100000f) / uncroppedHeight)).ToString());
				}
			}
			// A stretch always writes a:stretch. Its fillRect is scaled like the crop, against
			// width plus left and right crop, or written empty when no edge is set.
			if (elementPict.getStretch() != null)
			{
				tinyWriteElement2 = blipFill.addElement("a:stretch");
				if (elementPict.getStretch().getFillRect() != null)
				{
					EdgeProperty fillRect = elementPict.getStretch().getFillRect();
					if (fillRect.isSet())
					{
						TRAP.trap();
						// This reads getCrop directly, so a set fillRect expects a crop object to
						// be present as well.
						float fillBaseWidth = elementPict.getWidth() + elementPict.getCrop().getLeft() + elementPict.getCrop().getRight();
						float fillBaseHeight = elementPict.getHeight() + elementPict.getCrop().getTop() + elementPict.getCrop().getBottom();
						ITinyWriteElement fillRectElement = tinyWriteElement2.addElement("a:fillRect");
						if (fillRect.isLeftSet())
						{
							fillRectElement.addAttribute("l", new StringBuilder().append("").append((int)((float)(fillRect.getLeft() * 100000f) / fillBaseWidth)).ToString());
						}
						if (fillRect.isTopSet())
						{
							fillRectElement.addAttribute("t", new StringBuilder().append("").append((int)((float)(fillRect.getTop() * 100000f) / fillBaseHeight)).ToString());
						}
						if (fillRect.isRightSet())
						{
							fillRectElement.addAttribute("r", new StringBuilder().append("").append((int)((float)(fillRect.getRight() * 100000f) / fillBaseWidth)).ToString());
						}
						if (fillRect.isBottomSet())
						{
							fillRectElement.addAttribute("b", new StringBuilder().append("").append((int)((float)(fillRect.getBottom() * 100000f) / fillBaseHeight)).ToString());
						}
					}
					else
					{
						tinyWriteElement2.addElement("a:fillRect");
					}
				}
			}
			ITinyWriteElement spPr = xdrPic.addElement("xdr:spPr");
			// xfrm is written only when rotation or a flip is present. Each of rot, flipH and
			// flipV is emitted only when its value exists, and flips are written as 1 or 0.
			if (elementPict.getRotation() != null || elementPict.getFlipH() != null || elementPict.getFlipV() != null)
			{
				ITinyWriteElement xfrm = spPr.addElement("a:xfrm");
				if (elementPict.getRotation() != null)
				{
					xfrm.addAttribute("rot", Integer.toString(elementPict.getRotation().intValue()));
				}
				if (elementPict.getFlipH() != null)
				{
					xfrm.addAttribute("flipH", (!elementPict.getFlipH().booleanValue()) ? "0" : "1");
				}
				if (elementPict.getFlipV() != null)
				{
					xfrm.addAttribute("flipV", (!elementPict.getFlipV().booleanValue()) ? "0" : "1");
				}
			}
			// The shape is always a preset rectangle, and clientData closes the anchor.
			spPr.addElement("a:prstGeom").addAttribute("prst", "rect");
			ITinyWriteElement clientData = anchor.addElement("xdr:clientData");
		}

		/// <summary>
		/// Inserts a stored drawing's XML into parent after moving its anchor to drawing.CellFrom.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"net.windward.env.OutputLimitationException",
			"net.windward.env.xml.TinyException"
		})]
		private void writeExcelDrawing(ExcelDrawing drawing, ITinyWriteElement parent, int docPropId)
		{
			string xml = adjustAnchorPosition(drawing.Drawing.getXmlDrawing(), drawing.CellFrom, docPropId);
			parent.addInnerXml(xml);
		}

		/// <summary>
		/// Records the chart's top-left as the builder's current column and row (cellIndOn,
		/// rowIndOn), so it must be called while those point at the chart's cell. The chart is then
		/// added to arrCharts.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void buildChartBase(ElementChartBase chart)
		{
			chart.setTopLeft(new PointInt(cellIndOn, rowIndOn));
			arrCharts.add(chart);
		}

		/// <summary>
		/// Moves the xdr:from cell to position and shifts xdr:to by the same row and column deltas,
		/// so a two-cell drawing keeps its size. Example: moving a from row of 3 to row 10 gives a
		/// shift of 7, so a to row of 5 becomes 12. A drawing without xdr:to only has its from cell
		/// moved, and parse errors become OutputLimitationException with code -1.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"net.windward.env.OutputLimitationException"
		})]
		private string adjustAnchorPosition(string xml, PointInt position, int chartId)
		{
			try
			{
				env.xml.TinyDocument tinyDocument = env.xml.TinyDocument.load(new ByteArrayInputStream(util.StringUtils.getUTF8Bytes(xml)));
				env.xml.TinyElement tinyElement = (env.xml.TinyElement)tinyDocument.selectSingleNode("xdr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing", "//xdr:from/xdr:row");
				// The shift is computed before the from row is overwritten, because it needs the
				// old value.
				int rowShift = position.getY() - Integer.parseInt(tinyElement.getText());
				tinyElement.setText(Integer.toString(position.getY()));
				tinyElement = (env.xml.TinyElement)tinyDocument.selectSingleNode("xdr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing", "//xdr:from/xdr:col");
				int colShift = position.getX() - Integer.parseInt(tinyElement.getText());
				tinyElement.setText(Integer.toString(position.getX()));
				tinyElement = (env.xml.TinyElement)tinyDocument.selectSingleNode("xdr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing", "//xdr:to/xdr:row");
				// The to column is looked up only when a to row exists.
				if (tinyElement != null)
				{
					tinyElement.setText(Integer.toString(Integer.parseInt(tinyElement.getText()) + rowShift));
					tinyElement = (env.xml.TinyElement)tinyDocument.selectSingleNode("xdr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing", "//xdr:to/xdr:col");
					tinyElement.setText(Integer.toString(Integer.parseInt(tinyElement.getText()) + colShift));
				}
				return tinyDocument.buildString(false);
			}
			catch (env.xml.TinyException ex)
			{
				throw new OutputLimitationException(-1, ex.getMessage(), ex);
			}
		}

		/// <summary>
		/// Does the same relocation as adjustAnchorPosition for OLE object XML. Here from and to
		/// are found in the spreadsheetml namespace, with their row and col children in the drawing
		/// namespace. Both from and to must exist, and the result is appended straight into parent.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"java.io.UnsupportedEncodingException",
			"net.windward.env.OutputLimitationException"
		})]
		private void adjustOleObjectPosition(ExcelPict pict, string xml, ITinyWriteElement parent)
		{
			try
			{
				env.xml.TinyDocument tinyDocument = env.xml.TinyDocument.load(new ByteArrayInputStream(util.StringUtils.getUTF8Bytes(xml)));
				env.xml.TinyElement fromElement = (env.xml.TinyElement)tinyDocument.selectSingleNode("x", "http://schemas.openxmlformats.org/spreadsheetml/2006/main", "//x:from");
				env.xml.TinyElement cellElement = (env.xml.TinyElement)fromElement.selectSingleNode("xdr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing", "xdr:row");
				int rowShift = pict.cellFrom.getY() - Integer.parseInt(cellElement.getText());
				cellElement.setText(Integer.toString(pict.cellFrom.getY()));
				cellElement = (env.xml.TinyElement)fromElement.selectSingleNode("xdr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing", "xdr:col");
				int colShift = pict.cellFrom.getX() - Integer.parseInt(cellElement.getText());
				cellElement.setText(Integer.toString(pict.cellFrom.getX()));
				env.xml.TinyElement toElement = (env.xml.TinyElement)tinyDocument.selectSingleNode("x", "http://schemas.openxmlformats.org/spreadsheetml/2006/main", "//x:to");
				cellElement = (env.xml.TinyElement)toElement.selectSingleNode("xdr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing", "xdr:row");
				cellElement.setText(Integer.toString(Integer.parseInt(cellElement.getText()) + rowShift));
				cellElement = (env.xml.TinyElement)toElement.selectSingleNode("xdr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing", "xdr:col");
				cellElement.setText(Integer.toString(Integer.parseInt(cellElement.getText()) + colShift));
				parent.addInnerXml(tinyDocument.buildString(false));
			}
			catch (env.xml.TinyException ex)
			{
				throw new OutputLimitationException(-1, ex.getMessage(), ex);
			}
		}

		/// <summary>
		/// Returns the next rId not yet in rIdPivotTableMap and reserves it with an empty value.
		/// The counter is post-incremented, so if it stands at 1 and rId1 is taken, the call
		/// returns rId2 and leaves the counter at 3.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string nextPivotTable_rId()
		{
			while (true)
			{
				string text = new StringBuilder().append("rId").append(rIdPivotTableNum++).ToString();
				if (!rIdPivotTableMap.containsKey(text))
				{
					rIdPivotTableMap.put(text, "");
					return text;
				}
			}
		}

		[Throws(new string[] {
			"java.io.IOException",
			"net.windward.env.xml.TinyException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void writePivotTableRels(document.element.excel.PivotTable pTbl)
		{
			zipWriter.createEntry(new StringBuilder().append("xl\\pivotTables\\_rels\\").append(pTbl.getFilename()).append(".rels").ToString());
			ITinyWriteDocument tinyWriteDocument = env.xml.TinyWriteDocument.createDocument(zipWriter, false);
			ITinyWriteElement tinyWriteElement = tinyWriteDocument.addElement("Relationships", "http://schemas.openxmlformats.org/package/2006/relationships");
			for (int i = 0; i < arrPivotTableRelInfo.size(); i++)
			{
				Relationship relationship = (Relationship)arrPivotTableRelInfo.get(i);
				tinyWriteElement.addElement("Relationship").addAttribute("Id", relationship.getId()).addAttribute("Type", relationship.getType())
					.addAttribute("Target", relationship.getTarget());
			}
			tinyWriteDocument.complete();
			zipWriter.closeEntry();
			arrPivotTableRelInfo.clear();
		}

		/// <summary>
		/// Builds an Excel header/footer code string from a page header body. Text starts in the
		/// left section (&amp;L), tabs switch sections, fields become &amp;P, &amp;N, &amp;T or
		/// &amp;D, and run properties become format codes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string MakeExcelHeader(document.PageHeader hdr)
		{
			// False between a page, page-count or date field and its field end, so text inside the
			// field is skipped and only the code is written.
			bool outsideField = true;
			java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer("&L");
			document.element.ElementChar elementChar = null;
			document.DocIterator.__clinit();
			DocIterator docIterator = new DocIterator(hdr.getBody());
			while (docIterator.hasNext())
			{
				document.element.Element element = docIterator.next();
				if (element is document.element.ElementText && outsideField)
				{
					stringBuffer.append(((document.element.ElementText)element).getText());
				}
				else if (element is document.element.ElementTab)
				{
					int tabStop = ((document.element.ElementTab)element).getAttributes().getTabStop();
					// A tab stop of 99 starts the center section and 114 the right section; other
					// values add nothing. After a switch, the current run's properties are written
					// again in full by passing null as the previous run.
					if (tabStop == 99)
					{
						stringBuffer.append("&C");
						writeRunProps(stringBuffer, null, elementChar);
					}
					else if (tabStop == 114)
					{
						stringBuffer.append("&R");
						writeRunProps(stringBuffer, null, elementChar);
					}
				}
				else if (element is document.element.@field.ElementFieldPage)
				{
					stringBuffer.append("&P");
					outsideField = false;
				}
				else if (element is document.element.@field.ElementFieldNumPages)
				{
					stringBuffer.append("&N");
					outsideField = false;
				}
				else if (element is document.element.@field.ElementFieldPrintDate)
				{
					// Date fields whose instruction text contains h:mm:ss become the time code &T;
					// all others become the date code &D.
					if (((document.element.@field.ElementFieldPrintDate)element).getInstrText().IndexOf("h:mm:ss") != -1)
					{
						stringBuffer.append("&T");
					}
					else
					{
						stringBuffer.append("&D");
					}
					outsideField = false;
				}
				else if (element is document.element.@field.ElementFieldEnd)
				{
					outsideField = true;
				}
				else if (element is document.element.ElementChar)
				{
					// The current run is compared with the previous one, then becomes the previous
					// run for the next comparison.
					document.element.ElementChar currentChar = (document.element.ElementChar)element;
					writeRunProps(stringBuffer, elementChar, currentChar);
					elementChar = currentChar;
				}
				else if (element is document.element.ElementEoln)
				{
					stringBuffer.append("\n");
				}
			}
			// The buffer always starts with &L, so it is never empty here. A header that ends in a
			// line break gets a non-breaking space appended, so it does not end on the break.
			if (stringBuffer.charAt(stringBuffer.length() - 1) == '\n')
			{
				stringBuffer.append('\u00A0');
			}
			// The result is cut to 255 characters. If the last kept character is '&', it is
			// dropped too, so no code is left without its letter; for example, a 300-character
			// string with '&' at index 254 ends up 254 long.
			if (stringBuffer.length() > 255)
			{
				stringBuffer.delete(255, stringBuffer.length());
				if (stringBuffer.charAt(254) == '&')
				{
					stringBuffer.deleteCharAt(254);
				}
			}
			return stringBuffer.ToString();
		}

		/// <summary>
		/// Appends Excel format codes for run t to rsb, comparing against last so that some
		/// settings are written only when they change.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void writeRunProps(java.lang.StringBuffer rsb, document.element.ElementChar last, document.element.ElementChar t)
		{
			// Font name, size and colour are written when there is no previous run, or when both
			// runs name an ASCII font and the names differ. A change in size or colour alone does
			// not trigger them.
			if (last == null || (t.getFont() != null && t.getFont().getAscii() != null && last.getFont() != null && !object.Equals(t.getFont().getAscii(), last.getFont().getAscii())))
			{
				if (t.getFont() != null && t.getFont().getAscii() != null)
				{
					rsb.append("&\"").append(t.getFont().getAscii()).append(",Regular\"");
				}
				if (t.getFontSize() != null)
				{
					// The calculated size is halved before it is written; for example, 24 is
					// written as &12.
					rsb.append("&").append(Integer.toString(t.getCalculatedFontSize() / 2));
				}
				if (t.getForeColor() != null)
				{
					// The colour is resolved to RGB with the document theme and written after &K.
					rsb.append("&K").append(t.getForeColor().getRgbColor(docHdr.getTheme(), null).getValue());
				}
			}
			// Bold and italic are written whenever either is set on the run, without comparing to
			// last. Italic comes from isItalicByCharset, and a run that is neither bold nor italic
			// writes nothing.
			if (t.getBold() != null || t.getItalic() != null)
			{
				if (t.isBold() && !t.isItalicByCharset())
				{
					rsb.append("&\"-,Bold\"");
				}
				else if (!t.isBold() && t.isItalicByCharset())
				{
					rsb.append("&\"-,Italic\"");
				}
				else if (t.isBold() && t.isItalicByCharset())
				{
					rsb.append("&\"-,Bold Italic\"");
				}
			}
			// Vertical alignment 1 writes &X and 2 writes &Y, but only when the value differs from
			// the previous run's.
			if (t.getVertAlign() != null && (last == null || !t.getVertAlign().equals(last.getVertAlign())))
			{
				if (t.getVertAlign().intValue() == 1)
				{
					rsb.append("&X");
				}
				if (t.getVertAlign().intValue() == 2)
				{
					rsb.append("&Y");
				}
			}
			// &S is written whenever strike-through is set and its value differs from the previous
			// run's, whether the new value is on or off.
			if (t.getStrikeThrough() != null && (last == null || !t.getStrikeThrough().equals(last.getStrikeThrough())))
			{
				rsb.append("&S");
			}
			// Underline is written for each run whose type is not NONE: &E for double, &U for
			// every other type.
			if (t.getUnderline() != null && t.getUnderline().getType() != UnderlineProperty.UNDER_NONE)
			{
				if (t.getUnderline().getType() == UnderlineProperty.UNDER_DOUBLE)
				{
					rsb.append("&E");
				}
				else
				{
					rsb.append("&U");
				}
			}
		}
	}
}
