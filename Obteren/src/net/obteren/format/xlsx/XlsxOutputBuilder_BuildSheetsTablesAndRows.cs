/*
 * Turns document elements into SpreadsheetML worksheet XML written into a zip archive.
 * buildWorksheet finishes any open sheet, resets the per-sheet collections, registers the new
 * sheet in the workbook relationships and sheet list, and writes the sheet header up to an open
 * sheetData element. buildTable and buildTableEnd track nesting depth in tableDepth; buildRow and
 * buildRowEnd emit row elements and advance rowIndOn only for top-level tables, while pictures
 * take their anchor from rowIndOn, cellIndOn and cellOrig. build filters elements before they
 * reach these methods, and close finishes the current sheet before writing the workbook-level
 * parts and finishing the zip.
 */
using System;
using System.Text;
using IKVM.Attributes;
using net.obteren.util;
using net.obteren.util.xml;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.env.xml;
using net.obteren.document.element.excel;
using net.obteren.document.element.table;
using net.obteren.format;
using ikvm.@internal;
namespace net.obteren.format.xlsx
{
	public partial class XlsxOutputBuilder
	{
		/// <summary>
		/// Calculates the integer height of a row.
		/// </summary>
		/// <param name="row">the row</param>
		/// <param name="sheetHeight">height of the sheet</param>
		/// <returns>int height</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {169, 183, 110, 174})]
		public static int calculateRowHeight(net.obteren.document.element.table.ElementRow row, int sheetHeight, bool xlsTemplate)
		{
			// A negative calculated height is passed back unchanged; buildRow reads the sign as a
			// custom height and writes its magnitude with customHeight set.
			if (row.getProps().getCalculatedHeight() < 0)
				return row.getProps().getCalculatedHeight();
			// Otherwise the larger of the calculated and laid-out heights wins, e.g. calculated
			// 240 and rectangle height 300 gives 300, which buildRow writes as 15 points.
			return java.lang.Math.max(row.getProps().getCalculatedHeight(), row.getRect().height);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {170, 64, 112, 130})]
		private static bool isValidNumber(java.lang.Double a)
		{
			// NaN and both infinities are rejected; every finite value, including zero and
			// negatives, counts as valid.
			if (a.isNaN() || a.isInfinite())
				return false;
			
			return true;
		}

		/// <summary>
		/// Determines if the cell is an inline string cell.
		/// </summary>
		/// <param name="cell">the cell (null means it's an implied empty cell and we return false).</param>
		/// <returns>true if it's an inline string cell</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {170, 80, 127, 4, 162, 108, 104, 98, 108, 123, 98})]
		public static bool isInlineString(net.obteren.document.element.table.ElementCell cell)
		{
			// Because && binds tighter than ||, this rejects a null cell, any cell type other than
			// 0 or 7, and any cell whose body is empty.
			if (cell == null || ((sbyte) cell.getCellType() != 0 && (sbyte) cell.getCellType() != 7 || cell.getBody().isEmpty()))
				return false;
			
			net.obteren.document.element.Element ele = cell.getBody().getFirst();
			// Only a cell whose first body element is a paragraph can be an inline string.
			if (!(ele is net.obteren.document.element.ElementPara))
				return false;
			
			net.obteren.document.ListBody body = ((net.obteren.document.element.ElementPara)ele).getElementBody();
			if (cell != null)
			{
				// A formula, or a stored value that is not marked as just text, means the cell is
				// not an inline string.
				if (cell.getFormula() != null || cell.getValue() != null && !cell.isJustText())
					return false;
			}
			
			// The paragraph must hold several elements, or one that is not a single ElementChar;
			// an empty paragraph or a lone character gives false.
			return body.size() > 1 || body.size() == 1 && !(body.getFirst() is net.obteren.document.element.ElementChar) ;
		}

		/// <summary>
		/// Converts the value to an integer if it has no decimal.
		/// </summary>
		/// <param name="a">the value</param>
		/// <returns>the value</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {170, 72, 127, 10, 130})]
		private static java.lang.Number toNumber(java.lang.Double a)
		{
			// Values with a fractional part, or above the largest long, stay Double; e.g. 42.0
			// becomes Long 42, 42.5 stays 42.5 and 1e19 stays a Double.
			if (java.lang.Math.abs(a.doubleValue() % 1f) > 0 || a.doubleValue() > 9.223372036854776E+18)
				return a;
			
			return java.lang.Long.valueOf(a.longValue());
		}

		/// <summary>
		/// Returns the formula surrounded with an autotag macro.
		/// </summary>
		/// <param name="formula"> to fix</param>
		/// <returns>surrounded formula</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {170, 247, 125, 191, 21, 107, 112, 112, 125, 165, 127, 0, 113, 106, 127, 3, 100, 133, 108})]
		public static string surroundWithMacro(string formula)
		{
			// Up to 255 chars per block and need entire macro surrounded by addition.
			if (formula.Contains("\""))
				formula = formula.Replace("\"", "\"\"");
			
			// Quotes were doubled above so the text can sit inside the quoted string literals
			// built here.
			java.lang.StringBuilder fixed_formula = new java.lang.StringBuilder("=autotag(");
			
			// Each pass emits one quoted block of at most 255 characters, joined by " & ", e.g.
			// 600 characters with no spaces give blocks of 255, 255 and 90. An empty formula skips
			// the loop and yields =autotag().
			for (int ch = 0; ch < formula.Length; )
			{
				// hit end - all done
				if (formula.Length - ch <= 255)
				{
					fixed_formula.append('"').append(formula.Substring(ch)).append('"');
					break;
				}
				else
				{
					// put in at first conserved point (e.g. space) before 255 chars.
					int end = formula.LastIndexOf(' ', java.lang.Math.min(formula.Length - 1, ch + 255));
					// The break goes at the last space found backward from ch + 255, but only if
					// it leaves a block of at least 200 characters; otherwise the cut is made at
					// exactly 255. The space itself starts the next block, so no text is lost.
					if (end == - (1) || end < ch + 200)
						end = ch + 255;
					
					fixed_formula.append('"').append(formula.Substring(ch, end - ch)).append("\" & ");
					ch = end;
				}
			  
			}
			fixed_formula.append(")");
			
			return fixed_formula.toString();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort) 3013)]
		private static int closestPosition(int a, int b)
		{
			// -1 means not found; the result is the smaller found position, or the only one found,
			// or -1 if neither is, e.g. (5, 3) gives 3 and (5, -1) gives 5.
			return a != - (1)?b != - (1)?java.lang.Math.min(a, b):a:b;
		}
		
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {171, 158, 114, 114, 120, 106, 109, 109})]
		public override void buildPict(net.obteren.document.element.ElementPict elem)
		{
			// Watermarks anchor at cell 0, row 0 with origin (0, 0); other pictures anchor at the
			// current cell, row and row origin set by buildRow.
			int ind = !(elem.isWatermark())?cellIndOn:0;
			int row = !(elem.isWatermark())?rowIndOn:0;
			net.obteren.document.PointInt pt = !(elem.isWatermark())?cellOrig:new net.obteren.document.PointInt(0, 0);
			net.obteren.format.xlsx.XlsxOutputBuilder.ExcelPicture exPict = new net.obteren.format.xlsx.XlsxOutputBuilder.ExcelPicture(elem, ind, row, pt);
			
			// The picture goes into both per-sheet lists, which buildWorksheet replaces for each
			// new sheet.
			arrPictures.add(exPict);
			allDrawings.add(exPict);
		}
		

		/// <summary>
		/// Determines if the specified rel info array contains a relation with this ID.
		/// </summary>
		/// <param name="arr">rel info array</param>
		/// <param name="id">Id to check for</param>
		/// <returns>true if the array contains the id</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {171, 223, 111, 108, 110, 98, 130})]
		private bool containsId(java.util.ArrayList arr, string id)
		{
			// Linear scan comparing ids with Equals; every element is cast to RelInfo, and an
			// empty list gives false.
			java.util.Iterator iter = arr.iterator();
			while (iter.hasNext())
			{
				net.obteren.format.xlsx.XlsxOutputBuilder.RelInfo info = (net.obteren.format.xlsx.XlsxOutputBuilder.RelInfo) iter.next();
				if (info.getId().Equals(id))
					return true;
			}
			
			return false;
		}
		
		
		/// <summary>
		/// Closes all open files and streams.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {164, 169, 166, 134, 134, 102, 166, 134, 166, 109})]
		public override void close()
		{
			// Any pending non-table paragraph is ended before the sheet is closed, and sheet-level
			// output comes before the workbook-level parts; the zip is finished only after all
			// entries are written.
			endNonTablePara();
			closeSheet();
			writeLegacyDrawings();
			writeWorkbook();
			writeWorkbookRels();
			writeBinaryFiles();
			writeContentType();
			zipWriter.finish();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {166, 16, 109, 162, 104, 104, 103, 162, 104, 130, 223, 33, 162})]
		public override bool build(net.obteren.document.element.Element elem)
		{
			// Elements outside the body story are rejected.
			if (getDocIterator().getStory() != net.obteren.document.DocIterator.STORY_BODY)
				return false;
			
			// inMetaData is set when a WR_DATA sheet starts; the next worksheet element clears it
			// and is accepted.
			if (inMetaData)
			{
				if (elem is net.obteren.document.element.excel.ElementWorksheet)
				{
					inMetaData = false;
					return true;
				}
				
				// With metadata output off, everything inside the metadata sheet is rejected.
				if (!writeMetaData)
					return false;
				
				// With metadata output on, only table, row and cell structure and text elements
				// pass.
				if (!(elem is net.obteren.document.element.table.ElementTable) && !(elem is net.obteren.document.element.table.ElementTableEnd) && !(elem is net.obteren.document.element.table.ElementRow) && !(elem is net.obteren.document.element.table.ElementRowEnd) && !(elem is net.obteren.document.element.table.ElementCell) && !(elem is net.obteren.document.element.table.ElementCellEnd) && !(elem is net.obteren.document.element.ElementText) && !(elem is net.obteren.document.element.table.ElementTableEnd))
					return false;
			}
			
			return true;
		}

		public override void buildSection(net.obteren.document.element.ElementSection elem)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void buildWorksheet(net.obteren.document.element.excel.ElementWorksheet elem)
		{
			// Pending cell text is flushed before a new sheet replaces the buffer.
			if (this.cellText != null)
				writeCellText(true);
			
			// Sheet numbers are 1-based and come from the count of sheets already added.
			int index = arrSheets.size() + (1);
			
			if (elem.getName().Equals("WR_DATA"))
			{
				inMetaData = true;
				if (!writeMetaData)
				{
					// A skipped WR_DATA sheet is never added, so sheet-local defined names at or
					// beyond its index move down by one, e.g. with index 3 a local sheet id of 4
					// becomes 3.
					java.util.Iterator defIter = this.wrSrcDoc.getHeader().getWorkbook().definedNamesIterator();
					
					while (defIter.hasNext())
					{
						net.obteren.document.element.excel.ElementWorkbook.DefinedName def = (net.obteren.document.element.excel.ElementWorkbook.DefinedName) defIter.next();
						if (def.getLocalSheetId().isSet() && index <= def.getLocalSheetId().getValue())
							def.getLocalSheetId().setValue(def.getLocalSheetId().getValue() - 1);
					}
					// Returning before arrSheets is updated lets the next sheet take this index.
					return ;
				}
			}
			
			// The previous sheet is closed before its per-sheet state is replaced below.
			if (this.docSheet != null)
				closeSheet();
			this.sheetOn = elem;
			tableDepth = 0;
			
			// Pictures, OLE objects, drawings, charts, conditional formats, relationships, row
			// breaks and merge cells are all gathered per sheet, so each starts empty here.
			this.arrOleObjects = new java.util.ArrayList();
			this.arrPictures = new java.util.ArrayList();
			this.arrDrawings = new java.util.ArrayList();
			
			this.arrCharts.clear();
			this.allDrawings = new java.util.ArrayList();
			this.allConditionalFormattingRules = new java.util.ArrayList();
			
			this.arrWorksheetRelInfo.clear();
			
			this.rowBreaks = new java.util.ArrayList();
			
			this.cellText = new java.lang.StringBuffer();
			
			// excel needs list of merge cells - we'll build as we go and deal with it
			this.mergeCells = new java.util.ArrayList();
			
			cellOrig = new net.obteren.document.PointInt();
			// The sheet is registered twice: as a workbook relationship pointing at
			// worksheets/sheetN.xml, and in arrSheets with its name, index, rId and hidden flag.
			string rId = nextWorkbook_rId();
			
			string sheetFileName = "sheet" + index + ".xml";
			arrWorkbookRelInfo.add(new net.obteren.format.Relationship(rId, "http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet", "worksheets/" + sheetFileName));
			
			arrSheets.add(new net.obteren.document.element.excel.ElementWorkbook.Sheet(elem.getName(), index, rId, elem.isHidden()));
			
			// The entry is created first so that the XML document built next is written through
			// zipWriter into this sheet's file.
			this.zipWriter.createEntry("xl\\worksheets\\" + sheetFileName);
			this.docSheet = TinyWriteDocument.createDocument(zipWriter, false);
			this.elemWorksheet = docSheet.addElement("worksheet", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
			this.elemWorksheet.addNamespace("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
			this.elemWorksheet.addNamespace("xdr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing");
			this.elemWorksheet.addNamespace("x14", "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main");
			this.elemWorksheet.addNamespace("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
			this.elemWorksheet.addNamespace("x14ac", "http://schemas.microsoft.com/office/spreadsheetml/2009/9/ac");
			// Marks the x14ac namespace as ignorable under markup compatibility.
			this.elemWorksheet.addAttribute("mc:Ignorable", "http://schemas.openxmlformats.org/markup-compatibility/2006", "x14ac");
			
			// Fit-to-page is written only when set to true.
			if (elem.getFitToPage().getValue() == true)
			{
				ITinyWriteElement elemPr = this.elemWorksheet.addElement("sheetPr");
				ITinyWriteElement elemPageProp = elemPr.addElement("pageSetUpPr");
				elemPageProp.addAttribute("fitToPage", "1");
			}
			
			// add <dimension>
			this.elemWorksheet.addElement("dimension").addAttribute("ref", net.obteren.util.ExcelReference.Cell.createRef(elem.getLowerRight()));
			// Each view option is written only when set, with booleans as "1" or "0".
			if (elem.getSheetView() != null)
			{
				// add <sheetview>
				ITinyWriteElement elemView = this.elemWorksheet.addElement("sheetViews").addElement("sheetView").addAttribute("workbookViewId", "0");
				if (elem.getSheetView().showFormulas != null)
					elemView.addAttribute("showFormulas", (!elem.getSheetView().showFormulas.booleanValue())?"0":"1");
				if (elem.getSheetView().showGridLines != null)
					elemView.addAttribute("showGridLines", (!elem.getSheetView().showGridLines.booleanValue())?"0":"1");
				if (elem.getSheetView().showOutlineSymbols != null)
					elemView.addAttribute("showOutlineSymbols", (!elem.getSheetView().showOutlineSymbols.booleanValue())?"0":"1");
				if (elem.getSheetView().showRowColHeaders != null)
					elemView.addAttribute("showRowColHeaders", (!elem.getSheetView().showRowColHeaders.booleanValue())?"0":"1");
				if (elem.getSheetView().showRuler != null)
					elemView.addAttribute("showRuler", (!elem.getSheetView().showRuler.booleanValue())?"0":"1");
				if (elem.getSheetView().showWhiteSpace != null)
					elemView.addAttribute("showWhiteSpace", (!elem.getSheetView().showWhiteSpace.booleanValue())?"0":"1");
				if (elem.getSheetView().showZeros != null)
					elemView.addAttribute("showZeros", (!elem.getSheetView().showZeros.booleanValue())?"0":"1");
				if (elem.getSheetView().topLeftCell != null)
					elemView.addAttribute("topLeftCell", elem.getSheetView().topLeftCell.toExcelString());
				if (elem.getSheetView().zoomScale != null)
					elemView.addAttribute("zoomScale", java.lang.Integer.toString(elem.getSheetView().zoomScale.intValue()));
				
				// Pane split positions and cells are likewise written only when present.
				net.obteren.document.element.excel.ElementWorksheet.SheetView.Pane pane = elem.getSheetView().pane;
				if (pane != null)
				{
					// add <pane>
					ITinyWriteElement elemPane = elemView.addElement("pane");
					if (pane.activePane != null)
						elemPane.addAttribute("activePane", pane.activePane);
					if (pane.state != null)
						elemPane.addAttribute("state", pane.state);
					if (pane.topLeftCell != null)
						elemPane.addAttribute("topLeftCell", pane.topLeftCell.toExcelString());
					if (pane.xSplit != null)
						elemPane.addAttribute("xSplit", java.lang.Float.toString(pane.xSplit.floatValue()));
					if (pane.ySplit != null)
						elemPane.addAttribute("ySplit", java.lang.Float.toString(pane.ySplit.floatValue()));
				}
			}
			
			// Heights are stored in twentieths of a point, e.g. 300 is written as 15.0.
			if (elem.getHeight().isSet() || elem.hasDefaultColWidth() || elem.hasBaseColWidth())
			{
				// add <sheetFormatPr>
				ITinyWriteElement elemFormat = elemWorksheet.addElement("sheetFormatPr");
				elemFormat.addAttribute("defaultRowHeight", java.lang.String.valueOf(elem.getHeight().getValue() / 20.0));
				
				if (elem.hasDefaultColWidth())
					elemFormat.addAttribute("defaultColWidth", java.lang.String.valueOf(elem.getDefaultColWidth()));
				if (elem.hasBaseColWidth())
					elemFormat.addAttribute("baseColWidth", java.lang.String.valueOf(elem.getBaseColWidth()));
			}
			
			// When a table follows immediately, its automatic column widths are copied before the
			// column grid is written below.
			if (elem.getNext() is net.obteren.document.element.table.ElementTable)
			{
				net.obteren.document.element.table.ElementTable tableOn = (net.obteren.document.element.table.ElementTable) elem.getNext();
				copyColAutoWidth(elem, tableOn);
			}
			
			// add <cols> (if any)
			elem.getTableGrid().writeTo(this.elemWorksheet);
			
			// sheetData is opened last so buildRow can append rows to it; row numbering restarts
			// for each sheet.
			elemSheetData = elemWorksheet.addElement("sheetData");
			rowIndOn = 0;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {168, 42, 109, 101, 105, 161, 105})]
		public override void buildChart(net.obteren.document.element.ElementChart elem)
		{
			// Outside an Excel template the TRAP hook is called and the base implementation
			// handles the chart; templates use buildChartBase.
			if (!docHdr.isExcelTemplate())
			{
				net.obteren.env.TRAP.trap();
				base.buildChart(elem);
				return ;
			}
			buildChartBase(elem);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {168, 54, 109, 101, 105, 161, 105})]
		public override void buildChartNative(net.obteren.document.element.ElementChartNative elem)
		{
			// Same split as buildChart: non-templates go to the base implementation after the TRAP
			// hook, templates to buildChartBase.
			if (!docHdr.isExcelTemplate())
			{
				net.obteren.env.TRAP.trap();
				base.buildChartNative(elem);
				return ;
			}
			buildChartBase(elem);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {169, 129, 102, 103, 104, 103, 110})]
		public override void buildTable(net.obteren.document.element.table.ElementTable table)
		{
			// Any open non-table paragraph is ended first, and only the outermost table is kept as
			// tableOn.
			endNonTablePara();
			nonTable = false;
			
			if (tableDepth == 0)
				tableOn = table;
			
			tableDepth++;
		}

		[LineNumberTable(new byte[] {169, 137, 110})]
		public override void buildTableEnd(net.obteren.document.element.table.ElementTableEnd elem)
		{
			// Every table end undoes one buildTable increment.
			tableDepth--;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {169, 142, 105, 129, 105, 183, 104, 129, 127, 75, 103, 151, 127, 8, 100, 159, 2, 159, 16, 109, 159, 37, 104, 150, 103})]
		public override void buildRow(net.obteren.document.element.table.ElementRow row)
		{
			// Rows of nested tables produce no row elements; their row ends add line breaks to the
			// cell text instead.
			if (tableDepth > 1)
				return ;
			
			// The break is recorded with the zero-based row index even when the row turns out
			// empty below.
			if (row.getBreakAfter() == 1)
				rowBreaks.add(java.lang.Integer.valueOf(rowIndOn));
			
			// if no cells, ignore row (weird but Excel can't handle empty rows).
			if (row.getNumCells() == 0)
				return ;
			
			// The r attribute is 1-based, and spans runs from column 1 to the row's cell count.
			elemRow = elemSheetData.addElement("row").addAttribute("r", "" + (rowIndOn + 1)).addAttribute("spans", "1:" + row.getNumCells());
			net.obteren.document.RectangleInt rect = row.getRect();
			// The row's top-left corner becomes the origin later used to anchor pictures.
			cellOrig = new net.obteren.document.PointInt(rect.x, rect.y);
			
			// need row and cell for report
			int calcHeight = net.obteren.format.xlsx.XlsxOutputBuilder.calculateRowHeight(row, sheetOn.getHeight().getValue(), wrSrcDoc.getHeader().isExcelTemplate());
			// Heights are in twentieths of a point, e.g. 300 writes 15.0; a negative result such
			// as -300 writes 15.0 and adds customHeight.
			if (calcHeight >= 0)
				elemRow.addAttribute("ht", java.lang.Float.toString((calcHeight / 20f)));
			else
				elemRow.addAttribute("ht", java.lang.Float.toString((-(calcHeight) / 20f))).addAttribute("customHeight", "1");
			
			// A row style is written with customFormat so it applies to the row.
			if (row.getProps().getRowStyle() != null)
				elemRow.addAttribute("s", "" + (row.getProps().getRowStyle())).addAttribute("customFormat", "1");
			
			if (row.isHidden())
				elemRow.addAttribute("hidden", "1");
			
			// Cell numbering restarts for each written row.
			cellIndOn = 0;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {169, 192, 105, 113, 129, 110})]
		public override void buildRowEnd(net.obteren.document.element.table.ElementRowEnd elem)
		{
			// if nested, then we are merging data (e.g. a cell may have tables in it) that cannot be done.
			if (tableDepth > 1)
			{
				// Nested rows are flattened into the outer cell's text, one line per row.
				cellText.append("\r\n");
				return ;
			}
			// Advances even for rows skipped as empty, keeping row numbers matched to source rows.
			rowIndOn++;
		}
	}
}
