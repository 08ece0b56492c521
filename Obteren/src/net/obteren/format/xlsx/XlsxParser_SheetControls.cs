using System.Text.RegularExpressions;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.excel;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.util;

namespace net.obteren.format.xlsx
{
	/// <summary>
	/// The controls of the workbook part (book views, defined names) and of the worksheet parts:
	/// the sheet's properties, views, format, columns, cells (c, f, is), merged cells, page setup,
	/// headers and footers, breaks, drawings, conditional formats and validations.
	/// </summary>
	public partial class XlsxParser
	{
		// ---- workbook ----

		internal class bookViewsControl : XlsxControl
		{
			internal bookViewsControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(parser.excel_bookViewsMap);
			}
		}

		internal class definedNamesControl : XlsxControl
		{
			internal definedNamesControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(parser.definedNamesMap);
			}
		}

		/// <summary>
		/// A defined name: its name, the sheet it is local to and what it refers to (its text); it
		/// is written back as read, all its attributes kept.
		/// </summary>
		internal class definedNameControl : XlsxControl
		{
			private java.util.Map attrs;

			internal definedNameControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				attrs = new java.util.LinkedHashMap();
				for (int i = 0; i < attributes.getCount(); i++)
					attrs.put(attributes.getQName(i), attributes.getValue(i));
				parser.definedNameText = new java.lang.StringBuilder();
			}

			internal override void addText(XlsxParser parser, string localName, string text)
			{
				parser.definedNameText.append(text);
			}

			internal override void endElement(XlsxParser parser, string nodeName)
			{
				parser.getWorkbook().addDefinedName(new ElementWorkbook.DefinedName(attrs, parser.definedNameText.toString()));
				parser.definedNameText = null;
			}
		}

		// ---- worksheet properties and views ----

		internal class excel_sheetPrControl : XlsxControl
		{
			internal excel_sheetPrControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(parser.excel_sheetPrMap);
			}
		}

		/// <summary>Fit to page (the page setup gives how many pages wide and high).</summary>
		internal class excel_pageSetUpPrControl : XlsxControl
		{
			internal excel_pageSetUpPrControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string val = attributes.getValue("fitToPage");
				if (val != null && val.Length > 0)
					parser.sheetOn.getFitToPage().setValue(isTrueAttribute(val));
			}
		}

		internal class excel_sheetViewsControl : XlsxControl
		{
			internal excel_sheetViewsControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(parser.excel_sheetViewsMap);
			}
		}

		/// <summary>How the sheet is shown: grid lines, headers, zeros, zoom, the top left cell. The first view is kept.</summary>
		internal class excel_sheetViewControl : XlsxControl
		{
			internal excel_sheetViewControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.sheetViewOn++;
				if (parser.sheetViewOn > 1)
					return;
				ElementWorksheet.SheetView view = new ElementWorksheet.SheetView();
				view.showFormulas = readBool(attributes, "showFormulas");
				view.showGridLines = readBool(attributes, "showGridLines");
				view.showOutlineSymbols = readBool(attributes, "showOutlineSymbols");
				view.showRowColHeaders = readBool(attributes, "showRowColHeaders");
				view.showRuler = readBool(attributes, "showRuler");
				view.showWhiteSpace = readBool(attributes, "showWhiteSpace");
				view.showZeros = readBool(attributes, "showZeros");
				view.zoomScale = readInt(attributes, "zoomScale");
				string cell = attributes.getValue("topLeftCell");
				if (cell != null && cell.Length > 0)
					view.topLeftCell = new ExcelReference.Cell(cell);
				parser.sheetOn.setSheetView(view);
				parser.setProcessControl(parser.excel_sheetViewMap);
			}
		}

		/// <summary>The frozen or split pane of the sheet's view.</summary>
		internal class excel_paneControl : XlsxControl
		{
			internal excel_paneControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				ElementWorksheet.SheetView view = parser.sheetOn.getSheetView();
				if (view == null)
					return;
				ElementWorksheet.SheetView.Pane pane = new ElementWorksheet.SheetView.Pane();
				pane.activePane = attributes.getValue("activePane");
				pane.state = attributes.getValue("state");
				string cell = attributes.getValue("topLeftCell");
				if (cell != null && cell.Length > 0)
					pane.topLeftCell = new ExcelReference.Cell(cell);
				string val = attributes.getValue("xSplit");
				if (val != null && val.Length > 0)
					pane.xSplit = java.lang.Float.valueOf(java.lang.Float.parseFloat(val));
				val = attributes.getValue("ySplit");
				if (val != null && val.Length > 0)
					pane.ySplit = java.lang.Float.valueOf(java.lang.Float.parseFloat(val));
				view.pane = pane;
			}
		}

		/// <summary>The sheet's default row height (points) and column widths (characters).</summary>
		internal class excel_sheetFormatPrControl : XlsxControl
		{
			internal excel_sheetFormatPrControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string val = attributes.getValue("defaultRowHeight");
				if (val != null && val.Length > 0)
					parser.sheetOn.getHeight().setValue((int)(java.lang.Double.parseDouble(val) * 20 + 0.5));
				val = attributes.getValue("defaultColWidth");
				if (val != null && val.Length > 0)
					parser.sheetOn.setDefaultColWidth(java.lang.Double.parseDouble(val));
				val = attributes.getValue("baseColWidth");
				if (val != null && val.Length > 0)
					parser.sheetOn.setBaseColWidth(java.lang.Integer.parseInt(val));
			}
		}

		internal class excel_colsControl : XlsxControl
		{
			internal excel_colsControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(parser.excel_colsMap);
			}
		}

		/// <summary>A column definition (min to max, 1-based): width, style, hidden, outline.</summary>
		internal class excel_colControl : XlsxControl
		{
			internal excel_colControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				Column.Builder builder = new Column.Builder().setMin(attributes.getValue("min")).setMax(attributes.getValue("max"));
				if (attributes.getValue("width") != null)
					builder.setWidth(attributes.getValue("width"));
				if (attributes.getValue("style") != null)
					builder.setStyle(attributes.getValue("style"));
				if (attributes.getValue("hidden") != null)
					builder.setHidden(attributes.getValue("hidden"));
				if (attributes.getValue("bestFit") != null)
					builder.setBestFit(attributes.getValue("bestFit"));
				if (attributes.getValue("customWidth") != null)
					builder.setCustomWidth(attributes.getValue("customWidth"));
				if (attributes.getValue("phonetic") != null)
					builder.setPhonetic(attributes.getValue("phonetic"));
				if (attributes.getValue("outlineLevel") != null)
					builder.setOutlineLevel(attributes.getValue("outlineLevel"));
				if (attributes.getValue("collapsed") != null)
					builder.setCollapsed(attributes.getValue("collapsed"));
				parser.sheetOn.getTableGrid().addColumn(builder.build());
			}
		}

		/// <summary>The used range of the sheet (A1:D20): its lower right cell.</summary>
		internal class dimensionControl : XlsxControl
		{
			internal dimensionControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string reference = attributes.getValue("ref");
				if (reference == null || reference.Length == 0)
					return;
				int pos = reference.IndexOf(':');
				parser.sheetOn.setLowerRight(new ExcelReference.Cell(pos == -1 ? reference : reference.Substring(pos + 1)).getPoint());
			}
		}

		// ---- cells ----

		/// <summary>
		/// The cells of the sheet: a table that follows the worksheet in the body, one row per row
		/// element (rows and cells the sheet leaves out are added empty).
		/// </summary>
		internal class excel_sheetDataControl : XlsxControl
		{
			internal excel_sheetDataControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.sheetTable = new ElementTable();
				parser.posOn().bodyOn.add(parser.sheetTable);
				parser.posOn().tableOn = parser.sheetTable;
				parser.setProcessControl(parser.excel_sheetDataMap);
			}

			internal override void endElement(XlsxParser parser, string nodeName)
			{
				// every row as wide as the widest (the cells added are empty), as a table's rows are
				parser.buildColsTo(parser.getMaxCells(parser.sheetTable));
				parser.posOn().rowOn = null;
				parser.posOn().cellOn = null;
			}
		}

		/// <summary>
		/// A cell: its reference, style and type. Cells the row leaves out before it are added
		/// empty; its value (v), formula (f) or inline string (is) are its children.
		/// </summary>
		internal class cControl : XlsxControl
		{
			internal cControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				DocPos pos = parser.posOn();
				string reference = attributes.getValue("r");
				int col = pos.rowOn.getTrueNumCells();
				if (reference != null && reference.Length > 0)
					col = new ExcelReference.Cell(reference).getX().getDimen();
				while (pos.rowOn.getTrueNumCells() < col)
					parser.addEmptyCell();
				parser.refCellOn = new PointInt(col, parser.sheetTable.getNumRows() - 1);

				string type = attributes.getValue("t");
				sbyte cellType;
				if ("s".Equals(type))
					cellType = 0;
				else if ("inlineStr".Equals(type))
					cellType = 0;
				else if ("str".Equals(type))
					cellType = 3;
				else if ("e".Equals(type))
					cellType = 4;
				else
					// numbers, booleans (1 and 0) and dates (serial numbers)
					cellType = 1;
				ElementCell cell = parser._addCell(new ElementCell(), cellType);
				string style = attributes.getValue("s");
				if (style != null && style.Length > 0)
					cell.getProps().setCellStyle(0, java.lang.Integer.valueOf(java.lang.Integer.parseInt(style)));
				// The cell's paragraph, begun with the run format of the workbook's font: a shared
				// string's runs go in it (its value is the string's index), a value's text when the
				// report is not a spreadsheet (an inline string has its own, isControl).
				if (!"inlineStr".Equals(type))
				{
					ElementPara para = new ElementPara();
					cell.addBody(para);
					ElementChar ch = new ElementChar();
					parser.applyWorkbookFont(ch, 0);
					para.getElementBody().add(ch);
				}
				pos.cellOn = cell;
				parser.setProcessControl(parser.excel_cMap);
			}

			internal override void endElement(XlsxParser parser, string nodeName)
			{
				parser.posOn().cellOn = null;
			}
		}

		/// <summary>
		/// A formula. A shared formula (t="shared") gives its text once, at the first cell of its
		/// range; the other cells name it by its index and get it moved to their own position.
		/// </summary>
		internal class fControl : XlsxControl
		{
			private java.lang.StringBuffer buf;
			private string sharedIndex;
			private string arrayRef;

			internal fControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				buf = new java.lang.StringBuffer();
				string type = attributes.getValue("t");
				sharedIndex = "shared".Equals(type) ? attributes.getValue("si") : null;
				arrayRef = "array".Equals(type) ? attributes.getValue("ref") : null;
			}

			internal override void addText(XlsxParser parser, string localName, string text)
			{
				buf.append(text);
			}

			internal override void endElement(XlsxParser parser, string nodeName)
			{
				ElementCell cell = parser.posOn().cellOn;
				string formula = buf.toString();
				if (sharedIndex != null)
				{
					if (formula.Length > 0)
						parser.sharedFormulas.put(sharedIndex, new PointFormula(parser, parser.refCellOn, formula, null));
					else
					{
						PointFormula shared = (PointFormula)parser.sharedFormulas.get(sharedIndex);
						if (shared == null)
							return;
						formula = shiftFormula(shared.formula, parser.refCellOn.getX() - shared.refCell.getX(), parser.refCellOn.getY() - shared.refCell.getY());
					}
				}
				if (formula.Length == 0)
					return;
				cell.setFormula(formula);
				if (arrayRef != null)
					cell.setRange(new ExcelReference.Range(arrayRef.IndexOf(':') == -1 ? arrayRef + ":" + arrayRef : arrayRef));
				cell.setCellType(2);
			}
		}

		private static readonly Regex CELL_REF = new Regex("(\\$?)([A-Za-z]{1,3})(\\$?)([0-9]+)");

		/// <summary>
		/// A formula moved by (dx, dy) cells: its relative references move, the absolute parts ($)
		/// stay. Text in quotes and sheet names are left as they are.
		/// </summary>
		internal static string shiftFormula(string formula, int dx, int dy)
		{
			if (dx == 0 && dy == 0)
				return formula;
			FormulaEvaluator.FormulaItem[] items = FormulaEvaluator.FormulaItem.getAllElements(formula, true);
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			foreach (FormulaEvaluator.FormulaItem item in items)
			{
				string val = item.getValue();
				if (item.getType() == FormulaEvaluator.FormulaItem.TYPE_TEXT || item.getType() == FormulaEvaluator.FormulaItem.TYPE_SINGLE_STATIC)
				{
					sb.append(val);
					continue;
				}
				int bang = val.LastIndexOf('!');
				string sheet = bang == -1 ? "" : val.Substring(0, bang + 1);
				string refs = bang == -1 ? val : val.Substring(bang + 1);
				refs = CELL_REF.Replace(refs, m =>
				{
					string colText = m.Groups[2].Value.ToUpperInvariant();
					int row = int.Parse(m.Groups[4].Value);
					if (m.Groups[1].Value.Length == 0)
					{
						int col = new ExcelReference.Cell(colText + "1").getX().getDimen() + dx;
						colText = ExcelReference.Cell.createRefCol(System.Math.Max(col, 0));
					}
					if (m.Groups[3].Value.Length == 0)
						row = System.Math.Max(row + dy, 1);
					return m.Groups[1].Value + colText + m.Groups[3].Value + row;
				});
				sb.append(sheet).append(refs);
			}
			return sb.toString();
		}

		/// <summary>
		/// An inline string: its runs (r, rPr, t) are read as a shared string is, into the cell's
		/// paragraph.
		/// </summary>
		internal class isControl : XlsxControl
		{
			internal isControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				ElementCell cell = parser.posOn().cellOn;
				parser.pushPos();
				DocPos pos = parser.posOn();
				pos.paraOn = new ElementPara();
				cell.addBody(pos.paraOn);
				pos.charPara = new ElementChar();
				parser.applyWorkbookFont(pos.charPara, 0);
				pos.charOn = new ElementChar(pos.charPara);
				pos.charLast = pos.charOn;
				pos.bodyOn = pos.paraOn.getElementBody();
				pos.bodyOn.add(pos.charOn);
				pos.haveRunChar = true;
				parser.setProcessControl(parser.excel_siMap);
			}

			internal override void endElement(XlsxParser parser, string nodeName)
			{
				parser.popPos();
			}
		}

		// ---- merged cells, links ----

		/// <summary>A merged range: its first cell spans the columns and rows of the range.</summary>
		internal class mergeCellControl : XlsxControl
		{
			internal mergeCellControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string reference = attributes.getValue("ref");
				if (reference == null || reference.IndexOf(':') == -1)
					return;
				ExcelReference.Range range = new ExcelReference.Range(reference);
				int x1 = range.getStart().getX().getDimen();
				int y1 = range.getStart().getY().getDimen();
				int x2 = range.getEnd().getX().getDimen();
				int y2 = range.getEnd().getY().getDimen();
				ElementTable table = parser.sheetTable;
				parser.posOn().tableOn = table;
				parser.buildRowsTo(y2 + 1);
				for (int y = y1; y <= y2; y++)
				{
					ElementRow row = table.getRow(y);
					parser.posOn().rowOn = row;
					while (row.getTrueNumCells() <= x2)
						parser.addEmptyCell();
				}
				ElementRow first = table.getRow(y1);
				ElementCell cell = first.getTrueCell(x1);
				// the cells the first one covers in its row leave the row; it spans their columns
				if (x2 > x1)
					first.deleteCells(cellIndex(first, x1) + 1, x2 - x1);
				cell.setNumHorzMerge(x2 - x1 + 1);
				// the first cell is as wide as the columns it spans
				int width = 0;
				for (int x = x1; x <= x2; x++)
					width += parser.getColWidthTwips(x);
				cell.getProps().setWidth(java.lang.Character.valueOf('d'), java.lang.Integer.valueOf(width));
				if (y2 > y1)
				{
					cell.setFirstVertMerged();
					cell.setNumVertMerged(y2 - y1 + 1);
					for (int y = y1 + 1; y <= y2; y++)
					{
						ElementRow row = table.getRow(y);
						if (x2 > x1)
							row.deleteCells(cellIndex(row, x1) + 1, x2 - x1);
						ElementCell child = row.getTrueCell(x1);
						child.setNumHorzMerge(x2 - x1 + 1);
						child.getProps().setWidth(java.lang.Character.valueOf('d'), java.lang.Integer.valueOf(width));
						child.setVertMergeParent(cell);
						if (y == y2)
							child.setLastVertMerged(true);
					}
				}
				parser.posOn().rowOn = null;
			}
		}

		/// <returns> the index in the row of the cell at the column (cells of merges count for their width). </returns>
		private static int cellIndex(ElementRow row, int col)
		{
			int pos = 0;
			for (int i = 0; i < row.getNumCells(); i++)
			{
				if (pos >= col)
					return i;
				pos += row.getCell(i).getNumHorzMerge();
			}
			return row.getNumCells();
		}

		// ---- page setup, headers and footers, breaks ----

		/// <summary>The page margins (inches) in twips.</summary>
		internal class excel_pageMarginsControl : XlsxControl
		{
			internal excel_pageMarginsControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				ElementWorksheet sheet = parser.sheetOn;
				int val;
				if ((val = inchesToTwips(attributes.getValue("left"))) >= 0)
					sheet.setMarginLeft(val);
				if ((val = inchesToTwips(attributes.getValue("right"))) >= 0)
					sheet.setMarginRight(val);
				if ((val = inchesToTwips(attributes.getValue("top"))) >= 0)
					sheet.setMarginTop(val);
				if ((val = inchesToTwips(attributes.getValue("bottom"))) >= 0)
					sheet.setMarginBottom(val);
				if ((val = inchesToTwips(attributes.getValue("header"))) >= 0)
					sheet.setMarginHeader(val);
				if ((val = inchesToTwips(attributes.getValue("footer"))) >= 0)
					sheet.setMarginFooter(val);
			}

			private static int inchesToTwips(string val)
			{
				if (val == null || val.Length == 0)
					return -1;
				return (int)(java.lang.Double.parseDouble(val) * 1440 + 0.5);
			}
		}

		/// <summary>The page setup: the paper (by Excel's paper number), orientation, scale, fit, page order.</summary>
		internal class excel_pageSetupControl : XlsxControl
		{
			internal excel_pageSetupControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				ElementWorksheet sheet = parser.sheetOn;
				bool landscape = "landscape".Equals(attributes.getValue("orientation"));
				java.lang.Integer paper = readInt(attributes, "paperSize");
				if (paper != null && paper.intValue() >= 1 && paper.intValue() <= EXCEL_PAPER_WIDTH.Length && EXCEL_PAPER_WIDTH[paper.intValue() - 1] > 0)
				{
					// the tables are in points
					int width = EXCEL_PAPER_WIDTH[paper.intValue() - 1] * 20;
					int height = EXCEL_PAPER_HEIGHT[paper.intValue() - 1] * 20;
					sheet.getPaperWidth().setValue(landscape ? height : width);
					sheet.getPaperHeight().setValue(landscape ? width : height);
				}
				sheet.getLandscape().setValue(landscape);
				java.lang.Integer val = readInt(attributes, "scale");
				if (val != null)
					sheet.getScale().setValue(val.intValue());
				val = readInt(attributes, "fitToWidth");
				if (val != null)
					sheet.getFitToWidth().setValue(val.intValue());
				val = readInt(attributes, "fitToHeight");
				if (val != null)
					sheet.getFitToHeight().setValue(val.intValue());
				string order = attributes.getValue("pageOrder");
				if (order != null)
					sheet.getDownThenOver().setValue(order.Equals("downThenOver"));
			}
		}

		/// <summary>
		/// The header and footer controls keep their text in headerText (it comes in pieces) and set
		/// the header of the sheet at its slot at their end.
		/// </summary>
		internal class headerTextControl : XlsxControl
		{
			private readonly int slot;

			internal headerTextControl(XlsxParser parser, int slot) : base(parser)
			{
				this.slot = slot;
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.headerText = "";
			}

			internal override void addText(XlsxParser parser, string localName, string text)
			{
				parser.headerText = parser.headerText + text;
			}

			internal override void endElement(XlsxParser parser, string nodeName)
			{
				parser.sheetOn.setHeader(slot, parser.convertHeaderText(parser.headerText));
				parser.headerText = "";
			}
		}

		/// <summary>The header of even pages (slot 3).</summary>
		internal class evenHeaderControl : headerTextControl
		{
			internal evenHeaderControl(XlsxParser parser) : base(parser, 3)
			{
			}
		}

		/// <summary>The footer of even pages (slot 7).</summary>
		internal class evenFooterControl : headerTextControl
		{
			internal evenFooterControl(XlsxParser parser) : base(parser, 7)
			{
			}
		}

		/// <summary>The header of the first page (slot 1).</summary>
		internal class firstHeaderControl : headerTextControl
		{
			internal firstHeaderControl(XlsxParser parser) : base(parser, 1)
			{
			}
		}

		/// <summary>The footer of the first page (slot 5).</summary>
		internal class firstFooterControl : headerTextControl
		{
			internal firstFooterControl(XlsxParser parser) : base(parser, 5)
			{
			}
		}

		internal class excel_rowBreaksControl : XlsxControl
		{
			internal excel_rowBreaksControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(parser.excel_rowBreaksMap);
			}
		}

		internal class excel_colBreaksControl : XlsxControl
		{
			internal excel_colBreaksControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(parser.excel_colBreaksMap);
			}
		}

		/// <summary>A page break after a column (the id is 1-based); set on the column's cells when the sheet is read.</summary>
		internal class col_brkControl : XlsxControl
		{
			internal col_brkControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string id = attributes.getValue("id");
				if (id != null && id.Length > 0)
					parser.colBreaks.add(java.lang.Integer.valueOf(java.lang.Integer.parseInt(id) - 1));
			}
		}

		// ---- drawings ----

		/// <summary>The drawing of the sheet (read from the sheet's relationships before the sheet).</summary>
		internal class excel_drawingControl : XlsxControl
		{
			internal excel_drawingControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.drawingRId = attributes.getValue("r:id");
			}
		}

		/// <summary>
		/// The legacy (VML) drawing of the sheet: the VML part and its relationships are kept to be
		/// written back.
		/// </summary>
		internal class legacyDrawingControl : XlsxControl
		{
			internal legacyDrawingControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string rId = attributes.getValue("r:id");
				Relationship rel = rId == null ? null : parser.xlsxFile.getPartRelationship(rId);
				if (rel == null)
					return;
				string path = FileUtils.combine("xl/worksheets/", rel.getTarget());
				byte[] bytes = parser.xlsxFile.getFile(path);
				if (bytes == null)
					return;
				TinyDocument vml;
				try
				{
					vml = TinyDocument.load(new java.io.ByteArrayInputStream(bytes));
				}
				catch (TinyException)
				{
					// VML written as HTML (unclosed elements) is not XML: the sheet has no legacy drawing then
					return;
				}
				RelationshipsPart rels = parser.xlsxFile.getAllRelationships(makeFullRelsFilename(path));
				parser.sheetOn.addLegacyDrawing(new ExcelLegacyDrawing(rId, path, vml, rels));
			}
		}

		// ---- conditional formats, validations, extensions ----

		/// <summary>
		/// A conditional format: kept as its XML, one rule per range of its sqref; the rules are
		/// set on the cells they cover when the sheet is read.
		/// </summary>
		internal class conditionalFormattingControl : XlsxControl
		{
			internal conditionalFormattingControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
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
				string xml;
				try
				{
					xml = parser.reader.completeFragment();
				}
				catch (java.io.IOException e)
				{
					throw new TemplateParseException(e, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), parser.numElements);
				}
				string sqref = TinyDocument.loadFromUtf8String(xml).getRootElement().getAttribute("sqref");
				if (sqref == null || sqref.Trim().Length == 0)
					return;
				int rangeCount = sqref.Trim().Split(' ').Length;
				for (int i = 0; i < rangeCount; i++)
					parser.sheetOn.addConditionalFormattingRule(new ConditionalFormattingRule(xml, i));
				parser.hasNativeCondForm = true;
			}
		}

		/// <summary>Reads the element as XML kept whole (data validations, extensions).</summary>
		internal abstract class keptXmlControl : XlsxControl
		{
			internal keptXmlControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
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
					keep(parser, TinyDocument.loadFromUtf8String(parser.reader.completeFragment()).getRootElement());
				}
				catch (java.io.IOException e)
				{
					throw new TemplateParseException(e, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), parser.numElements);
				}
			}

			internal abstract void keep(XlsxParser parser, TinyElement element);
		}

		internal class dataValidationsControl : keptXmlControl
		{
			internal dataValidationsControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void keep(XlsxParser parser, TinyElement element)
			{
				parser.sheetOn.setDataValidations(element);
			}
		}

		internal class extLstControl : keptXmlControl
		{
			internal extLstControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void keep(XlsxParser parser, TinyElement element)
			{
				parser.sheetOn.setExtLst(element);
			}
		}

		/// <summary>The filter of a table part: the table part is written back whole, so nothing of it is read.</summary>
		internal class autoFilterControl : XlsxControl
		{
			internal autoFilterControl(XlsxParser parser) : base(parser)
			{
			}

		}
	}
}
