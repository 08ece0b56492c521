/*
 * Writes parts of an .xlsx package through the shared zipWriter: the style sheet, the theme part,
 * and embedded objects with their preview images. writeStyles is the main path. It opens the
 * xl\styles.xml entry, walks the workbook's collections in a fixed order, and hands each font,
 * fill, border and alignment to a helper that appends child elements. It then completes the XML
 * before closing the entry. Other helpers use shared maps (drawingFiles, rIdWorkbookMap,
 * filesWritten) as sets of names already used, so repeated file names and relationship ids are
 * only emitted or handed out once.
 */
namespace net.obteren.format.xlsx
{
	using System;

	using ListBody = net.obteren.document.ListBody;
	using DocHeader = net.obteren.document.DocHeader;
	using Background = net.obteren.document.Background;
	using Border = net.obteren.document.Border;
	using RgbColor = net.obteren.document.RgbColor;
	using Theme = net.obteren.document.Theme;
	using Section = net.obteren.document.element.ElementSection;
	using ElementDrawing = net.obteren.document.element.drawing.ElementDrawing;
	using ElementObject = net.obteren.document.element.ElementObject;
	using CellAlignmentProperty = net.obteren.document.element.excel.CellAlignmentProperty;
	using ElementWorkbook = net.obteren.document.element.excel.ElementWorkbook;
	using ElementWorksheet = net.obteren.document.element.excel.ElementWorksheet;
	using XlsBorder = net.obteren.document.element.excel.XlsBorder;
	using XlsCellFormat = net.obteren.document.element.excel.XlsCellFormat;
	using XlsCellStyle = net.obteren.document.element.excel.XlsCellStyle;
	using XlsFont = net.obteren.document.element.excel.XlsFont;
	using XlsNumberFormat = net.obteren.document.element.excel.XlsNumberFormat;
	using ElementTable = net.obteren.document.element.table.ElementTable;
	using TinyException = net.obteren.env.xml.TinyException;
	using ITinyWriteDocument = net.obteren.util.xml.ITinyWriteDocument;
	using ITinyWriteElement = net.obteren.util.xml.ITinyWriteElement;
	using ProcessReportAPI = net.obteren.xmlreport.ProcessReportAPI;

	/// <summary>
	/// Convert a Obteren Intermediate Document into a .xlsx (Excel 2007,  2010, and 2013) report. </summary>
	public partial class XlsxOutputBuilder
	{
		/// <summary>
		/// Walks the drawing's files in order and returns true at the first file name already
		/// present in drawingFiles. Until then it records each new name, so for files A then B,
		/// where B was seen before, A is recorded and the method returns true without touching any
		/// later names.
		/// </summary>
		private bool isUsedDrawingAndMark(ElementDrawing drawing)
		{
			bool ret = false;
			for (java.util.Iterator it = drawing.getDrawingFiles().iterator(); it.hasNext();)
			{
				ElementDrawing.DrawingFile df = (ElementDrawing.DrawingFile)it.next();
				string name = df.getFilename();
				// The map serves only as a set; the stored value is always an empty string.
				if (drawingFiles.containsKey(name))
				{
					ret = true;
					break;
				}
				drawingFiles.put(name, "");
			}
			return ret;
		}

		/// <summary>
		/// Return the next name for an rId for the workbook </summary>
		/// <returns> next rId for workbook </returns>
		private string nextWorkbook_rId()
		{
			// Each attempt consumes a counter value, and the loop skips ids already taken in
			// rIdWorkbookMap. For example, with the counter at 3 and rId3 already registered, the
			// method returns rId4 and leaves the counter at 5.
			while (true)
			{
				string ret = "rId" + rIdWorkbookNum++;
				if (!rIdWorkbookMap.containsKey(ret))
				{
					rIdWorkbookMap.put(ret, "");
					return ret;
				}
			}
		}



		/// <summary>
		/// Write all the embedded binary objects in the document to the package. </summary>
		/// <exception cref="IOException"> </exception>
		private void writeEmbeddedObjects()
		{
			// A mode of zero disables embedded-object output entirely, so no embedding or media
			// entries are written.
			if (proc.getModeProcessEmbedded() == 0)
			{
				return;
			}
			for (java.util.Iterator iterator = rIdSheets.entrySet().iterator(); iterator.hasNext();)
			{
				java.util.Map.Entry pair = (java.util.Map.Entry)iterator.next();
				SheetRidMaps srm = (SheetRidMaps)pair.getValue();
				for (java.util.Iterator it = srm.listOleObjects.iterator(); it.hasNext();)
				{
					object ob = it.next();
					ElementObject eo = (ElementObject)ob;
					DocHeader.EmbedData ed = wrSrcDoc.getHeader().getEmbed(eo.getEmbedIndex());
					// filesWritten is checked across every sheet, so an embed shared by several
					// sheets is written once, at the first sheet the map iteration reaches.
					if (filesWritten.containsKey(ed.getFilename()))
					{
						continue;
					}
					filesWritten.put(ed.getFilename(), "");
					string fn = "xl\\embeddings\\" + ed.getFilename();
					zipWriter.writeFileUncompressed(fn, ed.getData());
					// An image index below zero means the object has no preview picture; otherwise
					// the picture is written under xl\media and checked against the same
					// filesWritten map.
					int imageIndex = eo.getImageIndex();
					if (imageIndex > -1)
					{
						DocHeader.PictData pd = wrSrcDoc.getHeader().getPicture(imageIndex);
						if (!filesWritten.containsKey(pd.getFilename()))
						{
							filesWritten.put(pd.getFilename(), "");
							// The media entry name passes through correctJPGExtension, while the
							// map keeps the stored file name.
							fn = "xl\\media\\" + correctJPGExtension(pd.getFilename());
							zipWriter.writeFileUncompressed(fn, pd.getData());
						}
					}
				}
			}
		}

		/// <summary>
		/// Write out the style sheet (returns ids of number formats, fonts, fills, borders, etc) </summary>
		/// <param name="doc"> document being written </param>
		/// <exception cref="IOException"> </exception>
		/// <exception cref="TinyException"> </exception>
		private void writeStyles(net.obteren.document.Document doc)
		{
			zipWriter.createEntry("xl\\styles.xml");
			ITinyWriteDocument w = net.obteren.env.xml.TinyWriteDocument.createDocument(zipWriter, false);
			ITinyWriteElement root = w.addElement("styleSheet", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
			ElementWorkbook wb = doc.getHeader().getWorkbook();

			// write all the number formats
			ITinyWriteElement el;
			int i;
			// Each collection is emitted only when non-empty, and its count attribute equals the
			// number of children the loop writes. The order of these blocks is the order the
			// elements appear in styles.xml.
			if (wb.getNumNumberFormats() > 0)
			{
				el = root.addElement("numFmts").addAttribute("count", "" + wb.getNumNumberFormats());
				for (i = 0; i < wb.getNumNumberFormats(); i++)
				{
					XlsNumberFormat nf = wb.getNumberFormat(i);
					el.addElement("numFmt").addAttribute("numFmtId", "" + nf.getId()).addAttribute("formatCode", nf.getFormat());
				}
			}
			if (wb.getNumFonts() > 0)
			{
				el = root.addElement("fonts").addAttribute("count", "" + wb.getNumFonts());
				for (i = 0; i < wb.getNumFonts(); i++)
				{
					XlsFont ft = wb.getFont(i);
					// The font's own name is passed as srcName; writeStyleFont omits the name
					// element when it is null or empty.
					writeStyleFont(doc, el, ft, ft.font.getName());
				}
			}
			if (wb.getNumFills() > 0)
			{
				el = root.addElement("fills").addAttribute("count", "" + wb.getNumFills());
				for (i = 0; i < wb.getNumFills(); i++)
				{
					Background bg = wb.getFill(i);
					writeStyleFill(bg, el);
				}
			}
			if (wb.getNumBorders() > 0)
			{
				el = root.addElement("borders").addAttribute("count", "" + wb.getNumBorders());
				for (i = 0; i < wb.getNumBorders(); i++)
				{
					XlsBorder border = wb.getBorder(i);
					// Every border entry gets left, right, top and bottom in that order, followed
					// by an empty diagonal element.
					ITinyWriteElement e2 = el.addElement("border");
					writeBorder(e2, "left", border.getLeft(), proc);
					writeBorder(e2, "right", border.getRight(), proc);
					writeBorder(e2, "top", border.getTop(), proc);
					writeBorder(e2, "bottom", border.getBottom(), proc);
					e2.addElement("diagonal");
				}
			}
			// Style-level formats carry only the four component ids, with no apply flags,
			// alignment or protection.
			if (wb.getNumCellStyleXfs() > 0)
			{
				el = root.addElement("cellStyleXfs").addAttribute("count", "" + wb.getNumCellStyleXfs());
				for (i = 0; i < wb.getNumCellStyleXfs(); i++)
				{
					XlsCellFormat cf = wb.getCellStyleXfs(i);
					ITinyWriteElement e2 = el.addElement("xf");
					e2.addAttribute("numFmtId", "" + cf.getNumFormat().getValue());
					e2.addAttribute("fontId", "" + cf.getFont().getValue());
					e2.addAttribute("fillId", "" + cf.getFill().getValue());
					e2.addAttribute("borderId", "" + cf.getBorder().getValue());
				}
			}
			if (wb.getNumCellXfs() > 0)
			{
				el = root.addElement("cellXfs").addAttribute("count", "" + wb.getNumCellXfs());
				for (i = 0; i < wb.getNumCellXfs(); i++)
				{
					XlsCellFormat cf = wb.getCellXfs(i);
					ITinyWriteElement e2 = el.addElement("xf");
					e2.addAttribute("numFmtId", "" + cf.getNumFormat().getValue());
					e2.addAttribute("fontId", "" + cf.getFont().getValue());
					e2.addAttribute("fillId", "" + cf.getFill().getValue());
					e2.addAttribute("borderId", "" + cf.getBorder().getValue());
					// xfId is written only when the referenced cell style exists, so a format
					// pointing at a missing style simply has no parent.
					if (wb.cellStyleExists(cf.getStyleId().getValue()))
					{
						e2.addAttribute("xfId", "" + cf.getStyleId().getValue());
					}
					// The four apply flags are written only as "1" when the matching component was
					// set. The Boolean-valued properties that follow are written as "1" or "0"
					// whenever they are set.
					if (cf.getNumFormat().isSet())
					{
						e2.addAttribute("applyNumberFormat", "1");
					}
					if (cf.getFont().isSet())
					{
						e2.addAttribute("applyFont", "1");
					}
					if (cf.getFill().isSet())
					{
						e2.addAttribute("applyFill", "1");
					}
					if (cf.getBorder().isSet())
					{
						e2.addAttribute("applyBorder", "1");
					}
					if (cf.getApplyProtection().isSet())
					{
						e2.addAttribute("applyProtection", cf.getApplyProtection().getValue() ? "1" : "0");
					}
					if (cf.getQuotePrefix().isSet())
					{
						e2.addAttribute("quotePrefix", cf.getQuotePrefix().getValue() ? "1" : "0");
					}
					if (cf.getApplyAlignment().isSet())
					{
						e2.addAttribute("applyAlignment", cf.getApplyAlignment().getValue() ? "1" : "0");
					}
					// The alignment field is tested for null before isSet is called on it, so
					// formats without alignment data skip the element.
					if (cf.alignment != null && cf.getAlignment().isSet())
					{
						writeStyleAlignment(cf.getAlignment(), e2);
					}
					if (cf.getProtection().isSet())
					{
						ITinyWriteElement e3 = e2.addElement("protection");
						// hidden and locked are each written only when their nullable field is
						// present, so a set protection may produce an element with one attribute.
						if (cf.getProtection().hidden != null)
						{
							e3.addAttribute("hidden", cf.getProtection().isHidden() ? "1" : "0");
						}
						if (cf.getProtection().locked != null)
						{
							e3.addAttribute("locked", cf.getProtection().isLocked() ? "1" : "0");
						}
					}
				}
			}
			if (wb.getNumCellStyles() > 0)
			{
				el = root.addElement("cellStyles").addAttribute("count", "" + wb.getNumCellStyles());
				for (i = 0; i < wb.getNumCellStyles(); i++)
				{
					XlsCellStyle cs = wb.getCellStyle(i);
					ITinyWriteElement e2 = el.addElement("cellStyle").addAttribute("name", cs.getName()).addAttribute("xfId", "" + cs.getId());
					// A built-in id of -1 means a user style, so builtinId is left out.
					if (cs.getBuiltInId() != -1)
					{
						e2.addAttribute("builtinId", "" + cs.getBuiltInId());
					}
				}
			}

			// Palette entries become colors/indexedColors children; makeColor pads each value to
			// six hex digits and prefixes the alpha "00".
			if (wb.getNumPalettes() > 0)
			{
				el = root.addElement("colors").addElement("indexedColors");
				for (i = 0; i < wb.getNumPalettes(); i++)
				{
					el.addElement("rgbColor").addAttribute("rgb", makeColor((RgbColor)wb.getPalette(i), "00"));
				}
			}
			// Differential formats and table styles follow the palette and must be added before
			// complete() finishes the document; the entry is closed only after that.
			writeStyleDxfs(root);
			writeTableStyles(root);

			w.complete();
			zipWriter.closeEntry();
		}

		/// <summary>
		/// Write out the Theme (or attempt to write it out). </summary>
		/// <exception cref="IOException"> </exception>
		private void writeTheme()
		{
			// if not a new for this report, don't do anything
			if (!hasTheme)
			{
				return;
			}
			// The theme text is stored verbatim and written as UTF-8 bytes, with no XML built
			// here.
			Theme theme = docHdr.getTheme();
			zipWriter.createEntry("xl/theme/theme1.xml");
			zipWriter.write(net.obteren.util.StringUtils.getUTF8Bytes(theme.getFileContents()));
			zipWriter.closeEntry();
		}

		/// <summary>
		/// Create a new Worksheet based on source (not from a file but to insert in the output).
		/// Also augment the rIdSheets Map. </summary>
		/// <param name="src"> source document </param>
		/// <param name="source"> section that generated this new sheet (null for workbook) </param>
		/// <returns> new worksheet </returns>
		private ElementWorksheet prepNewWks(ListBody src, Section source, string name)
		{
			// addFirst places the new sheet at the head of the body list, ahead of every element
			// already there.
			ElementWorksheet newWks = new ElementWorksheet(source, name);
			src.addFirst(newWks);
			return newWks;
		}

		/// <summary>
		/// Copy the colAutoWidth from the table into the worksheet.　Only raw data so no need to worry about editing. </summary>
		/// <param name="newWks"> new worksheet </param>
		/// <param name="table"> table we received rowAutoWidths from </param>
		private void copyColAutoWidth(ElementWorksheet newWks, ElementTable table)
		{
			for (int i = 0; i < table.getNumColumnAutoWidths(); i++)
			{
				// Widths of zero or less are skipped so the grid keeps whatever width it already
				// had for that column; column indexes map one to one.
				if (table.getColumnAutoWidth(i).getColumnWidth() <= 0)
				{
					continue;
				}
				newWks.getTableGrid().setColumnWithSplit(i, table.getColumnAutoWidth(i).getColumnWidth());
			}
		}

		/// <summary>
		/// Add a Font to the Xlsx being written. **IMPORTANT** do not let color be null-- has to have a fill. </summary>
		/// <param name="doc"> document being written </param>
		/// <param name="parent"> parent element </param>
		/// <param name="font"> Font to add </param>
		/// <exception cref="TinyException"> </exception>
		private void writeStyleFont(net.obteren.document.Document doc, ITinyWriteElement parent, XlsFont font, string srcName)
		{
			ITinyWriteElement el = parent.addElement("font");
			// A vertical alignment of 0 means normal text and is not written; 2 gives subscript and any other
			// non-zero value gives superscript.
			if (font.vertAlign != null && font.vertAlign.intValue() != 0)
			{
				el.addElement("vertAlign").addAttribute("val", font.vertAlign.intValue() == 2 ? "subscript" : "superscript");
			}
			// Bold, italic and strike are tri-state. Null writes nothing, true writes the bare
			// element, and false writes it with val="0" to switch the property off explicitly.
			if (font.bold != null)
			{
				if (font.isBold())
				{
					el.addElement("b");
				}
				else
				{
					el.addElement("b").addAttribute("val", "0");
				}
			}
			if (font.italic != null)
			{
				if (font.isItalic())
				{
					el.addElement("i");
				}
				else
				{
					el.addElement("i").addAttribute("val", "0");
				}
			}
			if (font.strike != null)
			{
				if (font.strike.booleanValue())
				{
					el.addElement("strike");
				}
				else
				{
					el.addElement("strike").addAttribute("val", "0");
				}
			}
			// Underline is only ever written when true; a false value produces nothing rather than
			// val="0".
			if (font.underline != null && font.underline.booleanValue())
			{
				el.addElement("u");
			}
			// The size is held in half-points, so it is halved for sz; for example 21 becomes
			// "10.5".
			if (font.size != null && font.size.intValue() != 0)
			{
				el.addElement("sz").addAttribute("val", java.lang.Float.toString((font.size.intValue()) / 2.0F));
			}
			if (font.color != null)
			{
				ITinyWriteElement el2 = el.addElement("color");
				// For Excel templates a theme color reference is preferred over RGB, and a tint is
				// added when either a tint or a shade is present. Otherwise the RGB value is
				// always written with an opaque "FF" alpha prefix.
				if (doc.getHeader().isExcelTemplate())
				{
					if (font.color.getThemeColor() != null)
					{
						el2.addAttribute("theme", font.color.getThemeColor());
					}
					else
					{
						el2.addAttribute("rgb", "FF" + font.color.getRgbColor(doc.getHeader().getTheme(), null).getValue());
					}
					if (font.color.getThemeTint() != null || font.color.getThemeShade() != null)
					{
						el2.addAttribute("tint", font.color.getXlsxThemeTint());
					}
				}
				else
				{
					el2.addAttribute("rgb", "FF" + font.color.getRgbColor(doc.getHeader().getTheme(), null).getValue());
				}
			}
			if (srcName != null && srcName.Length > 0)
			{
				el.addElement("name").addAttribute("val", srcName);
			}
			writeFontFamily(font.font.getFamily(), el);
			// Charset values of 0 and 1 are omitted; only values above 1 produce a charset
			// element.
			if (font.font.getCharset() > 1)
			{
				el.addElement("charset").addAttribute("val", "" + font.font.getCharset());
			}
			if (font.scheme != null)
			{
				el.addElement("scheme").addAttribute("val", font.scheme);
			}
		}

		/// <summary>
		/// Add a fill to the Xlsx Style Sheet. </summary>
		/// <param name="fill"> fill to add </param>
		/// <param name="parent"> parent element </param>
		/// <exception cref="TinyException"> </exception>
		private void writeStyleFill(Background fill, ITinyWriteElement parent)
		{
			// Pattern 15 is handed to the gradient writer and returns before any patternFill is
			// created.
			if (fill.getBackPattern().intValue() == 15)
			{
				// gradient needs different code
				writeStyleGradientFill(fill, parent);
				return;
			}
			ITinyWriteElement el = parent.addElement("fill").addElement("patternFill");
			// A pattern of -1 yields an explicit "none" pattern with no colors.
			if (fill == null || fill.getBackPattern().intValue() == -1)
			{
				el.addAttribute("patternType", "none");
			}
			else if (fill.getBackPattern().intValue() == 0)
			{
				// With pattern 0, the shading percent is in hundredths of a percent: 1250 maps to
				// gray125 (12.5%) and 5000 to mediumGray. Any other percent becomes a solid fill.
				// If the percent is null, the patternFill is left with no patternType and no
				// colors.
				if (fill.getShadingPercent() != null)
				{
					switch (fill.getShadingPercent().intValue())
					{
						case 625:
						case 1250:
						case 2500:
						case 5000:
						case 7500:
							switch (fill.getShadingPercent().intValue())
							{
								case 625:
									el.addAttribute("patternType", "gray0625");
									break;
								case 1250:
									el.addAttribute("patternType", "gray125");
									break;
								case 2500:
									el.addAttribute("patternType", "lightGray");
									break;
								case 5000:
									el.addAttribute("patternType", "mediumGray");
									break;
								case 7500:
									el.addAttribute("patternType", "darkGray");
									break;
							}
							writeBackgroundColors(fill, el);
							break;
						default:
							el.addAttribute("patternType", "solid");
							writeBackgroundColors(fill, el);
							break;
					}
				}
			}
			else
			{
				// Each remaining pattern number maps to one named Excel pattern, with 11/12 and
				// 5/6 sharing a name. A number not listed gets no patternType, but its colors are
				// still written.
				switch (fill.getBackPattern().intValue())
				{
					case 9:
						net.obteren.env.TRAP.trap();
						el.addAttribute("patternType", "darkDown");
						break;
					case 11:
					case 12:
						net.obteren.env.TRAP.trap();
						el.addAttribute("patternType", "darkGrid");
						break;
					case 7:
						el.addAttribute("patternType", "darkHorizontal");
						break;
					case 13:
						net.obteren.env.TRAP.trap();
						el.addAttribute("patternType", "darkTrellis");
						break;
					case 10:
						net.obteren.env.TRAP.trap();
						el.addAttribute("patternType", "darkUp");
						break;
					case 8:
						net.obteren.env.TRAP.trap();
						el.addAttribute("patternType", "darkVertical");
						break;
					case 3:
						net.obteren.env.TRAP.trap();
						el.addAttribute("patternType", "lightDown");
						break;
					case 5:
					case 6:
						el.addAttribute("patternType", "lightGrid");
						break;
					case 1:
						el.addAttribute("patternType", "lightHorizontal");
						break;
					case 14:
						net.obteren.env.TRAP.trap();
						el.addAttribute("patternType", "lightTrellis");
						break;
					case 4:
						el.addAttribute("patternType", "lightUp");
						break;
					case 2:
						el.addAttribute("patternType", "lightVertical");
						break;
				}
				writeBackgroundColors(fill, el);
			}
		}

		/// <summary>
		/// Add a border to the Xlsx Style Sheet. </summary>
		/// <param name="parent"> parent element </param>
		/// <param name="name"> border name </param>
		/// <param name="border"> border descriptor </param>
		/// <exception cref="TinyException"> </exception>
		private void writeBorder(ITinyWriteElement parent, string name, Border border, ProcessReportAPI proc)
		{
			// The side element is always added, even for a nil border, so every border entry has
			// all four sides, possibly empty.
			ITinyWriteElement el = parent.addElement(name);
			if (border.isNil())
			{
				return;
			}
			// For Excel templates written as XLSX, the style comes from the stored value or,
			// failing that, the XLSX border type. "single" is renamed "thin", and the color may be
			// a theme reference with an optional tint.
			if (docHdr.isExcelTemplate() && proc.getReportType() == net.obteren.xmlreport.ProcessReportAPI.TYP_XLSX)
			{
				// Excel (being consistent) yet another way to write out the same information in the .XLSX
				string val = border.getVal();
				if (val == null)
				{
					val = border.getXlsxBorderType();
				}
				if (val != null)
				{
					if (val == "single")
					{
						val = "thin";
					}
					el.addAttribute("style", val);
				}
				ITinyWriteElement el2 = el.addElement("color");
				if (border.getColor().getThemeColor() != null)
				{
					el2.addAttribute("theme", border.getColor().getThemeColor());
				}
				else
				{
					el2.addAttribute("rgb", "FF" + border.getColor().getRgbColor(docHdr.getTheme(), null).getValue());
				}
				if (border.getColor().getThemeTint() != null || border.getColor().getThemeShade() != null)
				{
					el2.addAttribute("tint", border.getColor().getXlsxThemeTint());
				}
			}
			else
			{
				// Non-template output always derives the style from the border width and writes an
				// opaque RGB color.
				el.addAttribute("style", border.getWidthXlsx());
				ITinyWriteElement el2 = el.addElement("color");
				el2.addAttribute("rgb", "FF" + border.getColor().getRgbColor(docHdr.getTheme(), null).getValue());
			}
		}

		/// <summary>
		/// Add a cell alignment to the Xlsx Style Sheet. </summary>
		/// <param name="align"> alignment to be written </param>
		/// <param name="parent"> parent element </param>
		/// <exception cref="TinyException"> </exception>
		private void writeStyleAlignment(CellAlignmentProperty align, ITinyWriteElement parent)
		{
			// Each attribute is written only when its property is non-null. Booleans become "1" or
			// "0", and numbers are written as their decimal text.
			ITinyWriteElement align2 = parent.addElement("alignment");
			if (align.getHorizontal() != null)
			{
				align2.addAttribute("horizontal", align.getHorizontal().getXlsxJustify());
			}
			if (align.getIndent() != null)
			{
				align2.addAttribute("indent", java.lang.String.valueOf(align.getIndent()));
			}
			if (align.getJustifyLastLine() != null)
			{
				align2.addAttribute("justifyLastLine", align.getJustifyLastLine().booleanValue() ? "1" : "0");
			}
			if (align.getReadingOrder() != null)
			{
				align2.addAttribute("readingOrder", java.lang.String.valueOf(align.getReadingOrder()));
			}
			if (align.getRelativeIndent() != null)
			{
				align2.addAttribute("relativeIndent", java.lang.String.valueOf(align.getRelativeIndent()));
			}
			if (align.getShrinkToFit() != null)
			{
				align2.addAttribute("shrinkToFit", align.getShrinkToFit().booleanValue() ? "1" : "0");
			}
			if (align.getTextRotation() != null)
			{
				align2.addAttribute("textRotation", java.lang.String.valueOf(align.getTextRotation()));
			}
			if (align.getVertical() != null)
			{
				align2.addAttribute("vertical", align.getVertical().getXlsxJustify());
			}
			if (align.getWrapText() != null)
			{
				align2.addAttribute("wrapText", align.getWrapText().booleanValue() ? "1" : "0");
			}
		}

		/// <summary>
		/// Hex text from toHexString has no leading zeros, so it is left-padded to six digits
		/// before the alpha is prefixed. For example, 0xFF gives "ff", then "0000ff", then
		/// "000000ff" with alpha "00". Longer strings are kept as they are.
		/// </summary>
		private static string makeColor(RgbColor color, string alpha)
		{
			java.lang.StringBuilder color2 = new java.lang.StringBuilder(java.lang.Long.toHexString(color.getColor()));
			while(color2.length() < 6)
			{
				color2.insert(0, "0");
			}
			return alpha + color2.toString();
		}
	}
}
