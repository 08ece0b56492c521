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
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"net.windward.env.xml.TinyException"
		})]
		private void writeExcelChart(ElementChartBase chart, ITinyWriteElement parent, int docPropId)
		{
			ITinyWriteElement element = parent.addElement("xdr:oneCellAnchor");
			ITinyWriteElement element2 = element.addElement("xdr:from");
			element2.addElement("xdr:col").setText(Integer.toString(chart.getTopLeft().getX()));
			element2.addElement("xdr:colOff").setText(new StringBuilder().append("").append(Convert.twipsToEmu(chart.getLeft())).ToString());
			element2.addElement("xdr:row").setText(Integer.toString(chart.getTopLeft().getY()));
			element2.addElement("xdr:rowOff").setText(new StringBuilder().append("").append(Convert.twipsToEmu(chart.getTop())).ToString());
			element.addElement("xdr:ext").addAttribute("cx", new StringBuilder().append("").append(Convert.twipsToEmu(chart.getWidth())).ToString()).addAttribute("cy", new StringBuilder().append("").append(Convert.twipsToEmu(chart.getHeight())).ToString());
			if (chart.getOoxmlDrawingElement() != null)
			{
				env.xml.TinyDocument tinyDocument = env.xml.TinyDocument.load(new ByteArrayInputStream(util.StringUtils.getUTF8Bytes(chart.getOoxmlDrawingElement())));
				env.xml.TinyElement tinyElement = (env.xml.TinyElement)tinyDocument.selectSingleNode("xdr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing", "//xdr:cNvPr");
				if (tinyElement != null)
				{
					// The id attribute is set to docPropId, which replaces any id in the embedded
					// drawing XML so ids stay distinct across the sheet's drawings.
					tinyElement.addAttribute("id", Integer.toString(docPropId));
					// Unpopulated tagged charts keep their tag in descr. Otherwise any descr
					// copied from the source drawing is removed so that no stale tag text reaches
					// the output.
					if (!chart.isPopulated() && chart.getTag() != null)
					{
						tinyElement.addAttribute("descr", chart.getTag().getFullTag());
					}
					else if (tinyElement.containsAttribute("descr"))
					{
						tinyElement.removeAttribute("descr");
					}
				}
				// The edited drawing XML is inserted inside the anchor, and then xdr:clientData
				// closes it, as the anchor requires.
				element.addInnerXml(tinyDocument.buildString(true));
				element.addElement("xdr:clientData");
			}
			else
			{
				TRAP.trap();
				ITinyWriteElement element3 = element.addElement("xdr:graphicFrame");
				ITinyWriteElement element4 = element3.addElement("xdr:nvGraphicFramePr");
				ITinyWriteElement element5 = element4.addElement("xdr:cNvPr").addAttribute("id", Integer.toString(docPropId)).addAttribute("name", new StringBuilder().append("Fabrikam Chart ").append(chart.getChartId()).ToString());
				if (!chart.isPopulated() && chart.getTag() != null)
				{
					TRAP.trap();
					element5.addAttribute("descr", chart.getTag().getFullTag());
				}
				else
				{
					TRAP.trap();
				}
				element4.addElement("xdr:cNvGraphicFramePr");
				element3.addElement("xdr:xfrm");
				ITinyWriteElement element6 = element3.addElement("a:graphic").addElement("a:graphicData").addAttribute("uri", "http://schemas.openxmlformats.org/drawingml/2006/chart").addElement("c:chart", "http://schemas.openxmlformats.org/drawingml/2006/chart");
				element6.addNamespace("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
				element6.addAttribute("r:id", chart.getOoxmlChartRelID());
				element.addElement("xdr:clientData");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"net.windward.env.xml.TinyException"
		})]
		private void writeExcelPicture(ExcelPict pict, ITinyWriteElement parent, int docPropId)
		{
			ElementPict pict2 = pict.pict;
			// Pictures sized by a specified height or width keep their own extent. For them, and
			// for pictures without an end cell, a one-cell anchor with an explicit ext is used.
			int sizeSpecified = pict2.getTag() != null && pict2.getTag().containsAttribute("image-size") && (object.Equals(pict2.getTag().getAttribute("image-size"), "specified-height") || object.Equals(pict2.getTag().getAttribute("image-size"), "specified-width")) ? 1 : 0;
			int useOneCellAnchor = pict2.cellTo != null && sizeSpecified == 0 ? 0 : 1;
			ITinyWriteElement tinyWriteElement = (useOneCellAnchor != 0) ? parent.addElement("xdr:oneCellAnchor") : parent.addElement("xdr:twoCellAnchor");
			ITinyWriteElement element = tinyWriteElement.addElement("xdr:from");
			element.addElement("xdr:col").setText(new StringBuilder().append("").append(pict.cellFrom.getX()).ToString());
			element.addElement("xdr:colOff").setText(new StringBuilder().append("").append(Convert.twipsToEmu(pict2.getLeft())).ToString());
			element.addElement("xdr:row").setText(new StringBuilder().append("").append(pict.cellFrom.getY()).ToString());
			element.addElement("xdr:rowOff").setText(new StringBuilder().append("").append(Convert.twipsToEmu(pict2.getTop())).ToString());
			ITinyWriteElement tinyWriteElement2;
			if (useOneCellAnchor == 0)
			{
				tinyWriteElement2 = tinyWriteElement.addElement("xdr:to");
				// The end cell is the start cell plus the picture's original span in cells. For
				// example, a picture spanning 2 to 5 and placed at 10 ends at 13.
				tinyWriteElement2.addElement("xdr:col").setText(new StringBuilder().append("").append(pict.cellFrom.getX() + (pict2.cellTo.getX() - pict2.cellFrom.getX())).ToString());
				tinyWriteElement2.addElement("xdr:colOff").setText(new StringBuilder().append("").append(Convert.twipsToEmu(pict2.offsetTo.getX())).ToString());
				tinyWriteElement2.addElement("xdr:row").setText(new StringBuilder().append("").append(pict.cellFrom.getY() + (pict2.cellTo.getY() - pict2.cellFrom.getY())).ToString());
				tinyWriteElement2.addElement("xdr:rowOff").setText(new StringBuilder().append("").append(Convert.twipsToEmu(pict2.offsetTo.getY())).ToString());
			}
			if (useOneCellAnchor != 0)
			{
				tinyWriteElement.addElement("xdr:ext").addAttribute("cx", new StringBuilder().append("").append(Convert.twipsToEmu(pict2.getWidth())).ToString()).addAttribute("cy", new StringBuilder().append("").append(Convert.twipsToEmu(pict2.getHeight())).ToString());
			}
			ITinyWriteElement tinyWriteElement3 = tinyWriteElement.addElement("xdr:pic");
			ITinyWriteElement element2 = tinyWriteElement3.addElement("xdr:nvPicPr");
			ITinyWriteElement tinyWriteElement4 = element2.addElement("xdr:cNvPr").addAttribute("id", Integer.toString(docPropId)).addAttribute("name", pict2.getName());
			string text = null;
			// The description holds the tag text only while the tag is unpopulated. Untagged
			// pictures use their own description. A populated tagged picture gets no descr.
			if (pict2.getTag() != null && !pict2.isPopulated())
			{
				TRAP.trap();
				text = pict2.getTag().getFullTag();
			}
			else if (pict2.getTag() == null)
			{
				text = pict2.getDescription();
			}
			if (text != null)
			{
				tinyWriteElement4.addAttribute("descr", text);
			}
			ITinyWriteElement element3 = element2.addElement("xdr:cNvPicPr");
			ITinyWriteElement element4 = tinyWriteElement3.addElement("xdr:blipFill");
			ITinyWriteElement element5 = element4.addElement("a:blip");
			element5.addNamespace("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
			element5.addAttribute("r:embed", pict2.getId());
			// SVG images are written with the same relationship id in both a:blip and the svgBlip
			// extension. Readers without SVG support fall back to the blip.
			if (pict2.getSvg() != null)
			{
				tinyWriteElement2 = element5.addElement("a:extLst");
				ITinyWriteElement tinyWriteElement5 = tinyWriteElement2.addElement("a:ext");
				tinyWriteElement5.addAttribute("uri", "{28A0092B-C50C-407E-A947-70E740481C1C}");
				ITinyWriteElement tinyWriteElement6 = tinyWriteElement5.addElement("a14:useLocalDpi");
				tinyWriteElement6.addAttribute("xmlns:a14", "http://schemas.microsoft.com/office/drawing/2010/main");
				tinyWriteElement6.addAttribute("val", "0");
				ITinyWriteElement tinyWriteElement7 = tinyWriteElement2.addElement("a:ext");
				tinyWriteElement7.addAttribute("uri", "{96DAC541-7B7A-43D3-8B79-37D633B846F1}");
				ITinyWriteElement tinyWriteElement8 = tinyWriteElement7.addElement("asvg:svgBlip");
				tinyWriteElement8.addAttribute("xmlns:asvg", "http://schemas.microsoft.com/office/drawing/2016/SVG/main");
				tinyWriteElement8.addAttribute("r:embed", pict2.getId());
			}
			if (pict2.getCrop() != null && pict2.getCrop().isSet())
			{
				ExtentProperty extent = pict2.getExtent();
				EdgeProperty crop = pict2.getCrop();
				// Crop percentages are measured against the uncropped size, which is the visible
				// extent plus both crop edges. For example, left 100, width 800 and right 100 give
				// 1000, so a left crop of 100 becomes 100*100000/1000 = 10000, or 10% in
				// thousandths of a percent.
				float uncroppedWidth = (float)((float)(crop.getLeft() + (float)extent.getWidth()) + crop.getRight());
				float uncroppedHeight = (float)((float)(crop.getTop() + (float)extent.getHeight()) + crop.getBottom());
				tinyWriteElement2 = element4.addElement("a:srcRect");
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
			if (pict2.getStretch() != null)
			{
				tinyWriteElement2 = element4.addElement("a:stretch");
				if (pict2.getStretch().getFillRect() != null)
				{
					EdgeProperty fillRect = pict2.getStretch().getFillRect();
					if (fillRect.isSet())
					{
						TRAP.trap();
						// The fill rectangle uses the same uncropped base as the crop. This reads
						// getCrop() without a null check, so it expects a crop to be present
						// whenever a fill rectangle is set.
						float fillBaseWidth = pict2.getWidth() + pict2.getCrop().getLeft() + pict2.getCrop().getRight();
						float fillBaseHeight = pict2.getHeight() + pict2.getCrop().getTop() + pict2.getCrop().getBottom();
						ITinyWriteElement tinyWriteElement9 = tinyWriteElement2.addElement("a:fillRect");
						if (fillRect.isLeftSet())
						{
							tinyWriteElement9.addAttribute("l", new StringBuilder().append("").append((int)((float)(fillRect.getLeft() * 100000f) / fillBaseWidth)).ToString());
						}
						if (fillRect.isTopSet())
						{
							tinyWriteElement9.addAttribute("t", new StringBuilder().append("").append((int)((float)(fillRect.getTop() * 100000f) / fillBaseHeight)).ToString());
						}
						if (fillRect.isRightSet())
						{
							tinyWriteElement9.addAttribute("r", new StringBuilder().append("").append((int)((float)(fillRect.getRight() * 100000f) / fillBaseWidth)).ToString());
						}
						if (fillRect.isBottomSet())
						{
							tinyWriteElement9.addAttribute("b", new StringBuilder().append("").append((int)((float)(fillRect.getBottom() * 100000f) / fillBaseHeight)).ToString());
						}
					}
					else
					{
						tinyWriteElement2.addElement("a:fillRect");
					}
				}
			}
			ITinyWriteElement element6 = tinyWriteElement3.addElement("xdr:spPr");
			if (pict2.getRotation() != null || pict2.getFlipH() != null || pict2.getFlipV() != null)
			{
				ITinyWriteElement tinyWriteElement6 = element6.addElement("a:xfrm");
				if (pict2.getRotation() != null)
				{
					tinyWriteElement6.addAttribute("rot", Integer.toString(pict2.getRotation().intValue()));
				}
				if (pict2.getFlipH() != null)
				{
					tinyWriteElement6.addAttribute("flipH", (!pict2.getFlipH().booleanValue()) ? "0" : "1");
				}
				if (pict2.getFlipV() != null)
				{
					tinyWriteElement6.addAttribute("flipV", (!pict2.getFlipV().booleanValue()) ? "0" : "1");
				}
			}
			element6.addElement("a:prstGeom").addAttribute("prst", "rect");
			ITinyWriteElement element7 = tinyWriteElement.addElement("xdr:clientData");
		}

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

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void buildChartBase(ElementChartBase chart)
		{
			// The chart is anchored at the current cell and row position of the builder and queued
			// to be written later with the sheet's drawings.
			chart.setTopLeft(new PointInt(cellIndOn, rowIndOn));
			arrCharts.add(chart);
		}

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
				// The difference between the new and the stored start row is kept so the "to"
				// corner can be moved by the same amount. This keeps the drawing's size in cells
				// unchanged.
				int rowShift = position.getY() - Integer.parseInt(tinyElement.getText());
				tinyElement.setText(Integer.toString(position.getY()));
				tinyElement = (env.xml.TinyElement)tinyDocument.selectSingleNode("xdr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing", "//xdr:from/xdr:col");
				int colShift = position.getX() - Integer.parseInt(tinyElement.getText());
				tinyElement.setText(Integer.toString(position.getX()));
				tinyElement = (env.xml.TinyElement)tinyDocument.selectSingleNode("xdr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing", "//xdr:to/xdr:row");
				// One-cell anchors have no "to" element, so only the start is moved. When a "to"
				// row exists, a "to" column is expected alongside it.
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
				env.xml.TinyElement tinyElement = (env.xml.TinyElement)tinyDocument.selectSingleNode("x", "http://schemas.openxmlformats.org/spreadsheetml/2006/main", "//x:from");
				env.xml.TinyElement tinyElement2 = (env.xml.TinyElement)tinyElement.selectSingleNode("xdr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing", "xdr:row");
				// This works like adjustAnchorPosition, but the start and end are read from x:from
				// and x:to in the spreadsheet namespace. Both corners must be present here,
				// because a missing one fails on null.
				int rowShift = pict.cellFrom.getY() - Integer.parseInt(tinyElement2.getText());
				tinyElement2.setText(Integer.toString(pict.cellFrom.getY()));
				tinyElement2 = (env.xml.TinyElement)tinyElement.selectSingleNode("xdr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing", "xdr:col");
				int colShift = pict.cellFrom.getX() - Integer.parseInt(tinyElement2.getText());
				tinyElement2.setText(Integer.toString(pict.cellFrom.getX()));
				env.xml.TinyElement tinyElement3 = (env.xml.TinyElement)tinyDocument.selectSingleNode("x", "http://schemas.openxmlformats.org/spreadsheetml/2006/main", "//x:to");
				tinyElement2 = (env.xml.TinyElement)tinyElement3.selectSingleNode("xdr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing", "xdr:row");
				tinyElement2.setText(Integer.toString(Integer.parseInt(tinyElement2.getText()) + rowShift));
				tinyElement2 = (env.xml.TinyElement)tinyElement3.selectSingleNode("xdr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing", "xdr:col");
				tinyElement2.setText(Integer.toString(Integer.parseInt(tinyElement2.getText()) + colShift));
				parent.addInnerXml(tinyDocument.buildString(false));
			}
			catch (env.xml.TinyException ex)
			{
				throw new OutputLimitationException(-1, ex.getMessage(), ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string nextPivotTable_rId()
		{
			// rId values are handed out in increasing order, skipping any already in the map, so
			// each id is used only once. The empty value only marks the id as taken.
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
			// The rels part is named after the pivot table file. The collected relationships are
			// cleared afterwards, so each table's list must be filled just before this call.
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

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string MakeExcelHeader(document.PageHeader hdr)
		{
			bool outsideField = true;
			java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer("&L");
			document.element.ElementChar elementChar = null;
			document.DocIterator.barg();
			DocIterator docIterator = new DocIterator(hdr.getBody());
			while (docIterator.hasNext())
			{
				document.element.Element element = docIterator.next();
				// While a field is open, its result text is skipped because the field itself is
				// written as a code. Text appears again after the field end.
				if (element is document.element.ElementText && outsideField)
				{
					stringBuffer.append(((document.element.ElementText)element).getText());
				}
				else if (element is document.element.ElementTab)
				{
					int tabStop = ((document.element.ElementTab)element).getAttributes().getTabStop();
					if (tabStop == 99)
					{
						stringBuffer.append("&C");
						// After a section switch, the last character formatting is written again
						// with no previous run, so the new section starts with the same font
						// state.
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
					// A print date whose format includes "h:mm:ss" becomes the time code &T. Any
					// other format becomes the date code &D.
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
					document.element.ElementChar elementChar2 = (document.element.ElementChar)element;
					writeRunProps(stringBuffer, elementChar, elementChar2);
					elementChar = elementChar2;
				}
				else if (element is document.element.ElementEoln)
				{
					stringBuffer.append("\n");
				}
			}
			// A header ending in a line break gets a trailing no-break space so the final empty
			// line is kept rather than dropped.
			if (stringBuffer.charAt(stringBuffer.length() - 1) == '\n')
			{
				stringBuffer.append('\u00A0');
			}
			// Header text is cut to 255 characters. If the cut leaves a lone '&' as the last
			// character, it is removed so that no half-written code remains, for example "&" left
			// over from "&P".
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

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void writeRunProps(java.lang.StringBuffer rsb, document.element.ElementChar last, document.element.ElementChar t)
		{
			if (last == null || (t.getFont() != null && t.getFont().getAscii() != null && last.getFont() != null && !object.Equals(t.getFont().getAscii(), last.getFont().getAscii())))
			{
				if (t.getFont() != null && t.getFont().getAscii() != null)
				{
					rsb.append("&\"").append(t.getFont().getAscii()).append(",Regular\"");
				}
				if (t.getFontSize() != null)
				{
					// The calculated font size is halved, so a value of 24 is written as &12.
					rsb.append("&").append(Integer.toString(t.getCalculatedFontSize() / 2));
				}
				if (t.getForeColor() != null)
				{
					rsb.append("&K").append(t.getForeColor().getRgbColor(docHdr.getTheme(), null).getValue());
				}
			}
			// Bold and italic are written as a font-style code only when either one is set on the
			// run. A run that is set to neither writes nothing.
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
			// Code 1 gives superscript (&X) and code 2 gives subscript (&Y). The code is written
			// only when the value differs from the previous run.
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
			if (t.getStrikeThrough() != null && (last == null || !t.getStrikeThrough().equals(last.getStrikeThrough())))
			{
				rsb.append("&S");
			}
			// Underline type 0 means none. Type 11 is written as the double underline code &E, and
			// every other type as a single underline &U.
			if (t.getUnderline() != null && t.getUnderline().getType() != 0)
			{
				if (t.getUnderline().getType() == 11)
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
