/*
 * Writes the differential formats ("dxfs") and the table styles ("tableStyles") that go under the
 * given Excel styles element, along with helpers for font families, gradient fills and background
 * colors. Table style elements point to dxf entries by position in the workbook's dxf list, and
 * findDxfIndex finds that position. The dxfs are written in the same index order, so each written
 * dxfId matches the dxf at that position. endNonTablePara is a separate step: when nonTable is
 * set, it advances the row index and writes cell text.
 */
using System.Collections;

using net.obteren.document;
using net.obteren.document.element.excel;
using net.obteren.util.xml;
using System.Collections.Generic;
using net.obteren.env;
using net.obteren.util;
using ikvm.runtime;

namespace net.obteren.format.xlsx
{
	public partial class XlsxOutputBuilder
	{
		/// <summary>
		/// Writes one dxf per workbook dxf style, in index order, and writes nothing at all when
		/// the count is zero or negative. Inside each dxf, every part is optional: font, number
		/// format, fill and border appear only when the style supplies them, and alignment appears
		/// only when isSet reports a value.
		/// </summary>
		private void writeStyleDxfs(ITinyWriteElement xmlExcel)
		{
			ElementWorkbook wb = wrSrcDoc.getHeader().getWorkbook();
			int dxfCount = wb.getNumDxfStyles();
			if (dxfCount <= 0)
				return;
			// One dxf child is added for each index below, so the count attribute equals the
			// number of children written.
			ITinyWriteElement xmlDxfs = xmlExcel.addElement("dxfs").addAttribute("count", "" + dxfCount);
			for (int ind = 0; ind < dxfCount; ind++)
			{
				TableStyle dxfStyle = wb.getDxfStyle(ind);
				ITinyWriteElement xmlDxf = xmlDxfs.addElement("dxf");
				XlsFont xlsFont = dxfStyle.getFont();
				if (xlsFont != null)
					writeStyleFont(wrSrcDoc, xmlDxf, xlsFont, xlsFont.font.getRealName());
				XlsNumberFormat xlsNum = dxfStyle.getNumberFormat();
				if (xlsNum != null)
				{
					ITinyWriteElement xmlNum = xmlDxf.addElement("numFmt");
					xmlNum.addAttribute("numFmtId", "" + xlsNum.getId());
					xmlNum.addAttribute("formatCode", xlsNum.getFormat());
				}
				Background bkgrnd = dxfStyle.getCalculatedBackground();
				if (bkgrnd != null)
					writeStyleFill(bkgrnd, xmlDxf);
				CellAlignmentProperty calign = dxfStyle.getAlignment();
				if (calign.isSet())
					writeStyleAlignment(calign, xmlDxf);
				BorderProperty bp = dxfStyle.getCalculatedBorder();
				// The border element is written whenever a calculated border exists, even when all
				// four sides are null and it ends up empty; each side is written only when
				// present.
				if (bp != null)
				{
					ITinyWriteElement xmlBorder = xmlDxf.addElement("border");
					if (bp.getLeft() != null)
						writeBorder(xmlBorder, "left", bp.getLeft(), proc);
					if (bp.getRight() != null)
						writeBorder(xmlBorder, "right", bp.getRight(), proc);
					if (bp.getTop() != null)
						writeBorder(xmlBorder, "top", bp.getTop(), proc);
					if (bp.getBottom() != null)
						writeBorder(xmlBorder, "bottom", bp.getBottom(), proc);
				}
			}
		}

		/// <summary>
		/// Walks every style in the header and keeps only TableStyle instances whose TableStyles
		/// object has a style, skipping all others. Collecting them first gives the count attribute
		/// before any child is written.
		/// </summary>
		private void writeTableStyles(ITinyWriteElement xmlExcel)
		{
			DocHeader dh = wrSrcDoc.getHeader();
			java.util.Iterator styles = dh.styleCollection().iterator();
			List<TableStyles> all = new List<TableStyles>();
			while (styles.hasNext())
			{
				ParaStyle ps = (ParaStyle)styles.next();
				if (!(ps is TableStyle))
					continue;
				TableStyles tbls = ((TableStyle)ps).getTblStyles();
				if (tbls != null && tbls.getStyle() != null)
					all.Add(tbls);
			}

			int styleCount = all.Count;
			if (styleCount <= 0)
				return;

			ITinyWriteElement xmlTableStyles = xmlExcel.addElement("tableStyles").addAttribute("count", "" + styleCount);
			foreach (TableStyles tblS in all)
				writeTableStyle(tblS, xmlTableStyles);
		}

		private void writeFontFamily(int family, ITinyWriteElement xmlFont)
		{
			// Maps the font family to Excel's family number (1 roman, 2 swiss, 3 modern, 4 script,
			// 5 decorative); any other value writes no family element.
			switch (family)
			{
				case FontAttributes.FAMILY_DECORATIVE:
					xmlFont.addElement("family").addAttribute("val", "5");
					break;
				case FontAttributes.FAMILY_MONOSPACE:
					xmlFont.addElement("family").addAttribute("val", "3");
					break;
				case FontAttributes.FAMILY_ROMAN_SERIF:
					xmlFont.addElement("family").addAttribute("val", "1");
					break;
				case FontAttributes.FAMILY_SCRIPT:
					xmlFont.addElement("family").addAttribute("val", "4");
					break;
				case FontAttributes.FAMILY_SWISS_SANSERIF:
					xmlFont.addElement("family").addAttribute("val", "2");
					break;
			}
		}

		/// <summary>
		/// Each gradient attribute is added only when the background supplies a value. Stops are
		/// written in the order the collection enumerates them.
		/// </summary>
		private void writeStyleGradientFill(Background background, ITinyWriteElement xmlFill)
		{
			//cite: 21.3.2.22
			ITinyWriteElement xmlGradient = xmlFill.addElement("fill").addElement("gradientFill"); //cite: 21.3.2.21

			if (background.getGradientType() != null)
				xmlGradient.addAttribute("type", background.getGradientType());
			if (background.getGradientDegree() != null)
				xmlGradient.addAttribute("degree", "" + background.getGradientDegree());
			if (background.getGradientLeft() != null)
				xmlGradient.addAttribute("left", "" + background.getGradientLeft());
			if (background.getGradientTop() != null)
				xmlGradient.addAttribute("top", "" + background.getGradientTop());
			if (background.getGradientRight() != null)
				xmlGradient.addAttribute("right", "" + background.getGradientRight());
			if (background.getGradientBottom() != null)
				xmlGradient.addAttribute("bottom", "" + background.getGradientBottom());

			IEnumerator rs = background.getGradientStops().GetEnumerator();
			while (rs.MoveNext())
			{
				Background.GradientStop stop = (Background.GradientStop)rs.Current;
				ITinyWriteElement xmlStop = xmlGradient.addElement("stop").addAttribute("position", "" + stop.getPosition());
				ITinyWriteElement xmlClr = xmlStop.addElement("color");
				ColorProperty clr = stop.getColor();
				// An automatic color writes only auto="1". Otherwise the RGB value gets an "FF"
				// alpha prefix, for example "336699" becomes "FF336699", and a theme tint or shade
				// is written as the single tint attribute.
				if (clr.getRgbProperty().isAuto())
					xmlClr.addAttribute("auto", "1");
				else
				{
					xmlClr.addAttribute("rgb", "FF" + clr.getRgbProperty().getValue());
					if (clr.getThemeColor() != null)
						xmlClr.addAttribute("theme", clr.getThemeColor());
					if (clr.getThemeTint() != null || clr.getThemeShade() != null)
						xmlClr.addAttribute("tint", clr.getXlsxThemeTint());
				}
			}
		}

		/// <summary>
		/// The pattern color goes into fgColor and the background color into bgColor, in that
		/// order.
		/// </summary>
		private void writeBackgroundColors(Background back, ITinyWriteElement xmlPat)
		{
			writeBackgroundColor(back.getColorPattern(), xmlPat.addElement("fgColor"));
			writeBackgroundColor(back.getColorBackground(), xmlPat.addElement("bgColor"));
		}

		private void writeBackgroundColor(ColorProperty clr, ITinyWriteElement xmlClr)
		{
			// For Excel templates, the color reference is kept with precedence theme, then
			// indexed, then rgb, and a tint is added whichever of these was chosen. Other
			// documents resolve the color to plain RGB against the document theme.
			if (wrSrcDoc.getHeader().isExcelTemplate())
			{
				if (clr.getThemeColor() != null)
					xmlClr.addAttribute("theme", clr.getThemeColor());
				else if (clr.isIndexed())
					xmlClr.addAttribute("indexed", "" + clr.getIndex());
				else
					xmlClr.addAttribute("rgb", "FF" + clr.getRgbProperty().getValue());
				if (clr.getThemeTint() != null || clr.getThemeShade() != null)
					xmlClr.addAttribute("tint", clr.getXlsxThemeTint());
			}
			else
			{
				TRAP.trap(); //cite: 21.2.2.34 sysClr val="windowText"  color="000000"
				xmlClr.addAttribute("rgb", "FF" + clr.getRgbColor(docHdr.getTheme(), null).getValue());
			}
		}

		/// <summary>
		/// Maps each element type of the table style to its dxf position, then drops the types
		/// whose style is not in the workbook's dxf list. For example, wholeTable at dxf 0 and
		/// headerRow not found (-1) leaves count 1. When no element remains, no tableStyle is
		/// written.
		/// </summary>
		private void writeTableStyle(TableStyles tblS, ITinyWriteElement xmlTblS)
		{
			ParaStyle ps = tblS.getStyle();
			TRAP.trap(ps == null);
			Dictionary<string, int?> elements = new Dictionary<string, int?>();
			ElementWorkbook wb = wrSrcDoc.getHeader().getWorkbook();
			for (java.util.Iterator it = tblS.getStyleElements().entrySet().iterator(); it.hasNext(); )
			{
				java.util.Map.Entry ent = (java.util.Map.Entry)it.next();
				elements.Add((string)ent.getKey(), findDxfIndex((TableStyle)ent.getValue(), wb));
			}

			// Keys are gathered first and removed afterwards because a Dictionary cannot be
			// changed while it is being enumerated.
			List<string> unused = new List<string>();
			Dictionary<string, int?>.Enumerator rs = elements.GetEnumerator();
			while (rs.MoveNext())
			{
				KeyValuePair<string, int?> ent = rs.Current;
				if (ent.Value == -1)
					unused.Add(ent.Key);
			}
			foreach (string key in unused)
				elements.Remove(key);
			int elementCount = elements.Count;
			if (elementCount <= 0)
				return;

			ITinyWriteElement xmlEntry = xmlTblS.addElement("tableStyle").addAttribute("name", ps.getName()).
					addAttribute("count", "" + elementCount);
			rs = elements.GetEnumerator();
			while (rs.MoveNext())
			{
				KeyValuePair<string, int?> ent = rs.Current;
				xmlEntry.addElement("tableStyleElement").addAttribute("type", ent.Key).addAttribute("dxfId", ent.Value.ToString());
			}
		}

		/// <summary>
		/// Compares ts against each workbook dxf with ==, returns the first matching position, and
		/// returns -1 when there is no match or the list is empty.
		/// </summary>
		private int findDxfIndex(TableStyle ts, ElementWorkbook wb)
		{
			int dxfCount = wb.getNumDxfStyles();
			for (int ind = 0; ind < dxfCount; ind++)
			{
				if (ts == wb.getDxfStyle(ind))
					return ind;
			}
			return -1;
		}

		/// <summary>
		/// Does nothing unless nonTable is set. Otherwise it increments rowIndOn before calling
		/// writeCellText(false), so the call sees the advanced row.
		/// </summary>
		private void endNonTablePara()
		{
			if (!nonTable)
				return;
			rowIndOn++;
			writeCellText(false);
		}
	}
}
