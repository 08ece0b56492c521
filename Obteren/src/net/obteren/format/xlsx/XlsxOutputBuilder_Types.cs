/*
 * Turns document elements into SpreadsheetML worksheet XML through callbacks that run in document
 * order and share mutable builder state: the current row element, the column and row indexes, the
 * text buffered for the current cell, the open link URL and the table depth. buildCell writes a
 * cell's type, style, formula and value. Text from buildText, buildEoln and buildPara gathers in
 * cellText, and writeCellText flushes it on buildChar and buildCellEnd. Hyperlinks, OLE objects,
 * drawings and conditional formatting rules are collected into lists for writing later.
 * generateMacroValue separately rewrites template tag markup into bracketed names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.document.element.excel;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.util;
using net.obteren.util.datetime;
using net.obteren.util.macro;
using net.obteren.util.xml;
using net.obteren.xmlreport;

namespace net.obteren.format.xlsx
{
public partial class XlsxOutputBuilder {

	/// <summary>
	/// Creates the logger and the namespace attributes reused when writing parts: relationship
	/// links, DrawingML, default SpreadsheetML and package relationships.
	/// </summary>
	static XlsxOutputBuilder()
	{
		log = Logger.getLogger(typeof(XlsxOutputBuilder));
		relLinkerNamespace = new XmlAttribute("xmlns:r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
		dmlNamespace = new XmlAttribute("xmlns:a", "http://schemas.openxmlformats.org/drawingml/2006/main");
		smlNamespace = new XmlAttribute("xmlns", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
		relNs = new XmlAttribute("xmlns", "http://schemas.openxmlformats.org/package/2006/relationships");
	}

	public override void buildCell(ElementCell cell)
	{
		// Only cells of the outermost table become c elements; the contents of a nested table fall
		// into the outer cell's text, with tabs added by buildCellEnd.
		if (tableDepth > 1)
			return;

		// Reset the per-cell state so text and formatting from the previous cell do not carry
		// over.
		cellText.setLength(0);
		charOn = null;
		elemIs = null;
		cellOn = cell;
		cellStart = true;
		cellTextEmpty = true;
		cellTextInMacro = false;

		// Only the anchor cell records the merge range. For example, an anchor at column 2, row 5
		// that spans 3 columns and 2 rows gives extraRows 1 and convert(2, 5, 4, 6).
		if (!cell.isChildVertMerged() && (cell.isHorzMerged() || cell.isFirstVertMerged()))
		{
			int extraRows = cell.isFirstVertMerged() ? cell.getNumVertMerged() - 1 : 0;
			string range = ExcelReference.Range.convert(cellIndOn, rowIndOn, cellIndOn + cell.getNumHorzMerge() - 1, rowIndOn + extraRows);
			mergeCells.add(range);
		}
		// Vertical-merge children write no cell here, but buildCellEnd still writes styled empty
		// cells for their columns.
		if (cell.isChildVertMerged())
			return;

		string cellRef = ExcelReference.Cell.createRef(cellIndOn, rowIndOn);
		// The cell's own hyperlink takes precedence, and only type 1 gets a relationship. Without
		// one, a link opened by buildLink applies to this cell.
		if (cell.getHyperlink() != null)
		{
			if (cell.getHyperlink().getType() == 1)
				arrWorksheetRelInfo.add(new RelInfo(SheetRidMaps.nextSheetRid(getSheetRidMap()), "http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink", cell.getHyperlink().getUrl(), cellRef));
		}
		else if (linkOn != null)
			arrWorksheetRelInfo.add(new RelInfo(SheetRidMaps.nextSheetRid(getSheetRidMap()), "http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink", linkOn, cellRef));

		// A cell with no formula, value or body is dropped unless it has a column-0 style. Type 7
		// cells are dropped even when styled.
		if (cell.getFormula() == null && cell.getValue() == null && cell.getBody().size() == 0)
		{
			if (cell.getProps().getCellStyle(0) == null || cell.getCellType() == 7)
				return;
		}

		elemCell = elemRow.addElement("c").addAttribute("r", cellRef);

		// a formula that points at an external link the document does not hold loses the link prefix
		string formula = cell.getFormula();
		// Example: "[2]!Name" is kept when the header lists at least 2 external links and becomes
		// "Name" otherwise; "[x]!A1" always becomes "A1". Without "]!", the formula is unchanged.
		if (formula != null && formula.Trim().StartsWith("[", StringComparison.Ordinal))
		{
			int open = formula.IndexOf('[');
			int close = formula.IndexOf("]!", StringComparison.Ordinal);
			if (close != -1)
			{
				string num = formula.Substring(open + 1, close - open - 1).Trim();
				int linkNum;
				bool isExternal = int.TryParse(num, NumberStyles.Integer, CultureInfo.InvariantCulture, out linkNum)
						&& 1 <= linkNum && linkNum <= wrSrcDoc.getHeader().getExternalLinks().size();
				if (!isExternal)
					formula = formula.Substring(close + 2);
			}
		}

		// The type is chosen in order. Error strings or invalid doubles give "e", then inline
		// strings, then formulas with quoted, string or boolean results give "str". Otherwise no t
		// is written, so the value is numeric.
		if ((cell.getValue() != null && MacroEvaluator.isErrorString(cell.getValueAsString()))
				|| (cell.getValue() is java.lang.Double && !isValidNumber((java.lang.Double) cell.getValue())))
			elemCell.addAttribute("t", "e");
		else if (isInlineString(cell))
			elemCell.addAttribute("t", "inlineStr");
		else if (!string.IsNullOrEmpty(formula))
		{
			if (formula.Trim().StartsWith("\"", StringComparison.Ordinal) || cell.getValue() is string || cell.getValue() is java.lang.Boolean)
				elemCell.addAttribute("t", "str");
		}

		if (cell.getProps().getCellStyle(0) != null)
			elemCell.addAttribute("s", "" + cell.getProps().getCellStyle(0));

		// A cell carrying a range writes its formula as an array formula over that range.
		if (formula != null)
		{
			ITinyWriteElement elemFormula = elemCell.addElement("f");
			if (cell.getRange() != null)
			{
				elemFormula.addAttribute("t", "array");
				elemFormula.addAttribute("ref", cell.getRange().toExcelString());
			}
			elemFormula.setText(formula);
		}

		// Inline strings are skipped because their text is written later from cellText. Numbers go
		// through toNumber, and invalid ones become "#NUM!". Date values become Excel serials,
		// formatted with "R" in the invariant culture so they round-trip.
		if (cell.getValue() != null && !isInlineString(cell))
		{
			object value = cell.getValue();
			if (value is java.lang.Number)
			{
				java.lang.Double number = java.lang.Double.valueOf(((java.lang.Number) value).doubleValue());
				if (!isValidNumber(number))
					elemCell.addElement("v").setText("#NUM!");
				else
					elemCell.addElement("v").setText(java.lang.Object.instancehelper_toString(toNumber(number)));
			}
			else if (value is IxriZa)
			{
				double serial = ((IxriZa) value).getExcelDatetime(true);
				elemCell.addElement("v").setText(serial.ToString("R", CultureInfo.InvariantCulture));
			}
			else if (value is java.util.Calendar)
			{
				double serial = new IxriZa((java.util.Calendar) value).getExcelDatetime(true);
				elemCell.addElement("v").setText(serial.ToString("R", CultureInfo.InvariantCulture));
			}
			else
				elemCell.addElement("v").setText(cell.getValueAsString());
		}

		// Rules are gathered across all cells with contains-based deduplication, so a rule shared
		// by several cells is kept once.
		foreach (ConditionalFormattingRule rule in cell.getCfRules())
		{
			if (!allConditionalFormattingRules.contains(rule))
				allConditionalFormattingRules.add(rule);
		}
	}

	/// <summary>
	/// Moves the x origin past the cell's width in twips, flushes the text, fills the remaining
	/// merged columns and advances the column index by the merge width.
	/// </summary>
	public override void buildCellEnd(ElementCellEnd elem)
	{
		if (tableDepth > 1)
		{
			// Cells of a nested table are separated by tabs inside the outer cell's text.
			cellText.append('\t');
			return;
		}

		cellOrig = new PointInt(cellOrig.getX() + elem.getCell().getProps().getWidthTwips(), cellOrig.getY());
		writeCellText(true);

		// empty cells for the rest of a horizontal merge, so they carry their style
		ElementCell cell = elem.getCell();
		// Example: a cell at index 3 merging 2 columns writes column 4 with getCellStyle(1), and
		// cellIndOn becomes 5. For a vertical-merge child, the loop covers columns 3 and 4, since
		// buildCell wrote none.
		for (int col = cell.isChildVertMerged() ? cellIndOn : cellIndOn + 1; col < cellIndOn + cell.getNumHorzMerge(); col++)
		{
			string cellRef = new ExcelReference.Cell(col, rowIndOn).toExcelString();
			ITinyWriteElement elemMerged = elemRow.addElement("c").addAttribute("r", cellRef);
			java.lang.Integer style = cell.getProps().getCellStyle(col - cellIndOn);
			if (style != null)
				elemMerged.addAttribute("s", style.toString());
		}

		cellIndOn += cell.getNumHorzMerge();
		cellStart = false;
		cellOn = null;
	}

	/// <summary>
	/// Keeps the URL for cells that start before buildLinkEnd. Inside a cell with no hyperlink of
	/// its own, it also adds a relationship for the current cell at once.
	/// </summary>
	public override void buildLink(ElementLink elem)
	{
		linkOn = elem.getUrl();
		if (cellOn != null && cellOn.getHyperlink() == null)
		{
			string rid = SheetRidMaps.nextSheetRid(getSheetRidMap());
			string cellRef = ExcelReference.Cell.createRef(cellIndOn, rowIndOn);
			arrWorksheetRelInfo.add(new RelInfo(rid, "http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink", linkOn, cellRef));
		}
	}

	public override void buildLinkEnd(ElementLinkEnd elem)
	{
		linkOn = null;
	}

	/// <summary>
	/// Flushes the text gathered under the previous character run before this run's formatting
	/// takes over.
	/// </summary>
	public override void buildChar(ElementChar elem)
	{
		writeCellText(false);
		charOn = elem;
	}

	/// <summary>
	/// Strips an autotag("...") wrapper and its " &amp; " joins, then copies the text outside wr
	/// tags unchanged. Each tag with a nickname attribute is replaced by the nickname's quoted
	/// value. Other tags become their name in brackets, with closing tags prefixed "end" and the
	/// first letter capitalised. For example, "&lt;wr:forEach select='x'&gt;" gives "[forEach]" and
	/// "&lt;/wr:forEach&gt;" gives "[endForEach]", when closestPosition yields the nearer of its
	/// two found positions.
	/// </summary>
	public static string generateMacroValue(string formula)
	{
		int pos = formula.IndexOf("autotag(\"", StringComparison.Ordinal);
		if (pos != -1)
		{
			formula = formula.Substring(pos + 9);
			pos = formula.LastIndexOf("\")", StringComparison.Ordinal);
			if (pos != -1)
				formula = formula.Substring(0, pos);
			TRAP.trap(formula.Contains("&"));
			formula = formula.Replace("\" & \"", "");
		}

		StringBuilder buf = new StringBuilder();
		int start = 0;
		while (start < formula.Length)
		{
			pos = closestPosition(formula.IndexOf("<wr:", start, StringComparison.Ordinal), formula.IndexOf("</wr:", start, StringComparison.Ordinal));
			if (pos == -1)
			{
				buf.Append(formula.Substring(start));
				break;
			}
			if (pos > start)
			{
				buf.Append(formula.Substring(start, pos - start));
				start = pos;
			}

			int end = formula.IndexOf('>', pos);
			if (end == -1)
			{
				TRAP.trap();
				buf.Append(formula.Substring(start));
				break;
			}
			start = end + 1;
			// A self-closing "/>" is excluded from the tag, so the name and nickname searches stop
			// before the slash.
			if (formula[end - 1] == '/')
				end--;

			int nickname = formula.IndexOf("nickname=", pos, StringComparison.Ordinal);
			if (nickname == -1 || nickname > end)
			{
				int nameEnd = closestPosition(formula.IndexOf(' ', pos), end);
				int nameStart = formula.IndexOf(':', pos) + 1;
				buf.Append('[');
				if (formula[pos + 1] != '/')
					buf.Append(formula.Substring(nameStart, nameEnd - nameStart));
				else
				{
					string tag = formula.Substring(nameStart, nameEnd - nameStart);
					buf.Append("end").Append(char.ToUpperInvariant(tag[0]));
					buf.Append(tag.Substring(1));
				}
				buf.Append(']');
			}
			else
			{
				// The character after "nickname=" is taken as the quote, and the value runs to the
				// next such quote or to the end of the string.
				int quoteEnd = closestPosition(formula.IndexOf(formula[nickname + 9], nickname + 10), formula.Length);
				buf.Append(formula.Substring(nickname + 10, quoteEnd - (nickname + 10)));
			}
		}
		return buf.ToString();
	}

	/// <summary>
	/// Returns the smaller of two IndexOf results while ignoring -1. For example, (5, -1) gives 5,
	/// and -1 results only when both are -1.
	/// </summary>
	private int minNotNegOne(int first, int second)
	{
		if (first == -1)
			return second;
		return second == -1 ? first : Math.Min(first, second);
	}

	public override void buildEoln(ElementEoln elem)
	{
		// Only break type 1 adds a line feed to the cell text.
		if (elem.getBreak() == 1)
			cellText.append("\n");
	}

	public override void buildPara(ElementPara elem, ElementChar nextChar)
	{
		// A cell that already wrote a formula or value gets nothing from its paragraphs.
		if (cellOn != null)
		{
			if (cellOn.getFormula() != null || cellOn.getValue() != null)
				return;
		}

		if (tableDepth > 0)
		{
			// Paragraphs inside a table cell are separated by line feeds, with none before the
			// first.
			if (!cellStart)
				cellText.append("\n");
			cellStart = false;
			return;
		}

		// Outside tables, each paragraph closes the previous one and becomes its own row with one
		// inline-string cell in column 0. The r attribute is 1-based, hence rowIndOn + 1.
		endNonTablePara();
		elemRow = elemSheetData.addElement("row").addAttribute("r", (rowIndOn + 1).ToString(CultureInfo.InvariantCulture)).addAttribute("spans", "1:1");
		RectangleInt rect = elem.getRect();
		cellOrig = new PointInt(rect.x, rect.y);
		int height = elem.getRect().height;
		// Heights are in twips, so dividing by 20 gives points: 400 twips gives 20. A custom
		// height is set only when the paragraph is taller than the sheet's height.
		if (height > sheetOn.getHeight().getValue())
			elemRow.addAttribute("ht", (height / 20f).ToString(CultureInfo.InvariantCulture)).addAttribute("customHeight", "1");

		cellIndOn = 0;
		cellText.setLength(0);
		charOn = null;
		elemIs = null;
		elemCell = elemRow.addElement("c").addAttribute("r", ExcelReference.Cell.createRef(cellIndOn, rowIndOn));
		elemCell.addAttribute("t", "inlineStr");
		nonTable = true;
	}

	public override void buildText(ElementDisplay elem)
	{
		cellText.append(elem.getText());
	}

	public override void buildDrawing(ElementDrawing elem)
	{
		// Drawings are kept only for Excel template sources. Under ProcessOpenXmlAPI, drawings
		// with files follow the copy-drawings setting and shapes without files follow the
		// copy-shapes setting.
		if (!wrSrcDoc.getHeader().isExcelTemplate())
			return;

		bool hasFiles = elem.getDrawingFiles().size() > 0;
		if (hasFiles && proc is ProcessOpenXmlAPI && !((ProcessOpenXmlAPI) proc).isCopyDrawings())
			return;
		if (!hasFiles && proc is ProcessOpenXmlAPI && !((ProcessOpenXmlAPI) proc).isCopyShapes())
			return;

		ExcelDrawing drawing = new ExcelDrawing(elem, cellIndOn, rowIndOn);
		arrDrawings.add(drawing);
		allDrawings.add(drawing);
	}

	public override void buildObject(ElementObject elem)
	{
		// Mode 0 skips embedded objects. Non-template sources fall back to a picture through
		// buildPict.
		if (proc.getModeProcessEmbedded() == 0)
			return;

		if (!wrSrcDoc.getHeader().isExcelTemplate())
		{
			buildPict(elem);
			return;
		}

		DocHeader.EmbedData embed = wrSrcDoc.getHeader().getEmbed(elem.getEmbedIndex());
		// The package and image relationships are each added once per id, so repeated objects
		// reuse them.
		if (!containsId(arrWorksheetRelInfo, elem.getOleId()))
			arrWorksheetRelInfo.add(new RelInfo(elem.getOleId(), "http://schemas.openxmlformats.org/officeDocument/2006/relationships/package", "../embeddings/" + embed.getFilename()));

		DocHeader.PictData pict = wrSrcDoc.getHeader().getPicture(elem.getImageIndex());
		if (!containsId(arrWorksheetRelInfo, elem.getId()))
			arrWorksheetRelInfo.add(new RelInfo(elem.getId(), "http://schemas.openxmlformats.org/officeDocument/2006/relationships/image", "../media/" + pict.getFilename()));

		arrOleObjects.add(new ExcelPict(elem, cellIndOn, rowIndOn, cellOrig));
	}

	private int getNewChartID()
	{
		// Returns the current ID and then increments it, so successive calls yield consecutive
		// IDs.
		return chartID++;
	}

	internal class ExcelDrawingBase
	{
	}

	/// <summary>
	/// Pairs a drawing element with the anchor cell it was met in, with the column as x and the row
	/// as y.
	/// </summary>
	internal class ExcelDrawing : ExcelDrawingBase
	{
		private ElementDrawing _drawing;
		private PointInt _cellFrom;

		public ExcelDrawing(ElementDrawing drawing, int col, int row)
		{
			_drawing = drawing;
			_cellFrom = new PointInt(col, row);
		}

		internal ElementDrawing Drawing
		{
			get { return _drawing; }
		}

		internal PointInt CellFrom
		{
			get { return _cellFrom; }
		}
	}

	[Serializable]
	internal class RelInfo : Relationship
	{
		private string location;

		public virtual string getLocation()
		{
			return location;
		}

		public RelInfo(string id, string type, string target) : this(id, type, target, "") {}

		public RelInfo(string id, string type, string target, string location) : base(id, type, target, !String.IsNullOrEmpty(location) ? "External" : "Internal")
		{
			this.location = location;
		}
	}

	internal partial class SheetRidMaps : IReferenceId
	{
		private int rIdNumSheet;

		internal java.util.HashMap rIdMapSheet;

		private int rIdNumDrawing;

		internal java.util.HashMap rIdMapDrawing;

		internal readonly java.util.HashMap mapObjectIds;

		internal readonly java.util.ArrayList listDrawings;

		internal readonly java.util.ArrayList listPictures;

		internal readonly java.util.ArrayList listOleObjects;

		/// <summary>The builder the sheet belongs to.</summary>
		private XlsxOutputBuilder builder;

		/// <summary>
		/// Static entry point that delegates to the instance's nextSheet_rId.
		/// </summary>
		internal static string nextSheetRid(SheetRidMaps maps)
		{
			return maps.nextSheet_rId();
		}
	}
}
}	
