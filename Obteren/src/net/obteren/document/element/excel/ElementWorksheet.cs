using System.ComponentModel;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.lang;
using java.util;
using net.obteren.env.xml;
using net.obteren.util;

namespace net.obteren.document.element.excel
{
	/// <summary>
	/// A worksheet: a section (its page setup) with the sheet's name and settings, its column
	/// definitions, the view, the ranges filled by forEach loops, its table parts, pivot tables
	/// and legacy drawings. The table of its cells follows it in the body.
	/// </summary>
	[System.Serializable]
	public class ElementWorksheet : ElementSection
	{
		protected internal IntProperty height;
		protected internal BoolProperty fitToPage;
		protected internal BoolProperty downThenOver;
		protected internal IntProperty fitToWidth;
		protected internal IntProperty fitToHeight;
		protected internal IntProperty scale;
		protected internal IntProperty zoom;
		protected internal bool isHidden_;
		protected internal PointInt upperLeft;
		protected internal PointInt lowerRight;
		protected internal TableGrid tableGrid;
		protected internal TreeSet forEaches;
		protected internal ArrayList tbParts;
		protected internal BoolProperty printPage;
		protected internal StringProperty sheetProtection;
		protected internal ArrayList pivotTables;
		protected internal ArrayList legacyDrawings;
		protected internal string name;
		protected internal SheetView sheetView;
		protected internal Double defaultColWidth;
		protected internal Integer baseColWidth;
		protected internal TinyElement dataValidations;
		protected internal TinyElement extLst;
		protected internal ArrayList conditionalFormattingRules;

		/// <summary>A worksheet named name with the page setup of the section src.</summary>
		public ElementWorksheet(ElementSection src, string name) : base(src, false)
		{
			height = new IntProperty();
			fitToPage = new BoolProperty();
			downThenOver = new BoolProperty();
			fitToWidth = new IntProperty();
			fitToHeight = new IntProperty();
			scale = new IntProperty();
			zoom = new IntProperty();
			upperLeft = new PointInt();
			lowerRight = new PointInt();
			tableGrid = new TableGrid();
			forEaches = new TreeSet();
			tbParts = new ArrayList();
			printPage = new BoolProperty(true);
			sheetProtection = new StringProperty();
			pivotTables = new ArrayList();
			legacyDrawings = new ArrayList();
			conditionalFormattingRules = new ArrayList();
			this.name = name;
		}

		/// <summary>A worksheet named name with the document's default page setup.</summary>
		public ElementWorksheet(DocHeader hdr, string name) : this(new ElementSection(hdr), name)
		{
		}

		/// <summary>A copy of src; with copyHeaders its headers and footers are copied too.</summary>
		public ElementWorksheet(ElementWorksheet src, bool copyHeaders) : base(src, copyHeaders)
		{
			height = new IntProperty(src.height);
			fitToPage = new BoolProperty(src.fitToPage);
			downThenOver = new BoolProperty(src.downThenOver);
			fitToWidth = new IntProperty(src.fitToWidth);
			fitToHeight = new IntProperty(src.fitToHeight);
			scale = new IntProperty(src.scale);
			zoom = new IntProperty(src.zoom);
			isHidden_ = src.isHidden_;
			upperLeft = new PointInt(src.upperLeft);
			lowerRight = new PointInt(src.lowerRight);
			tableGrid = new TableGrid(src.tableGrid);
			forEaches = new TreeSet(src.forEaches);
			tbParts = new ArrayList(src.tbParts);
			printPage = new BoolProperty(src.printPage);
			sheetProtection = new StringProperty(src.sheetProtection);
			pivotTables = new ArrayList(src.pivotTables);
			legacyDrawings = new ArrayList(src.legacyDrawings);
			conditionalFormattingRules = new ArrayList(src.conditionalFormattingRules);
			name = src.name;
			sheetView = src.sheetView;
			defaultColWidth = src.defaultColWidth;
			baseColWidth = src.baseColWidth;
			dataValidations = src.dataValidations;
			extLst = src.extLst;
		}

		public virtual ElementWorksheet duplicate(int copyProps, int copyBody)
		{
			return new ElementWorksheet(this, copyBody != 0);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		public override int getType()
		{
			return TYPE_WORKSHEET;
		}

		public virtual string getName()
		{
			return name;
		}

		public virtual void setName(string name)
		{
			this.name = name;
		}

		public virtual bool isHidden()
		{
			return isHidden_;
		}

		public virtual void setHidden(bool hidden)
		{
			isHidden_ = hidden;
		}

		/// <summary>The default row height (in twentieths of a point).</summary>
		public virtual IntProperty getHeight()
		{
			return height;
		}

		public virtual BoolProperty getFitToPage()
		{
			return fitToPage;
		}

		public virtual BoolProperty getDownThenOver()
		{
			return downThenOver;
		}

		public virtual IntProperty getFitToWidth()
		{
			return fitToWidth;
		}

		public virtual IntProperty getFitToHeight()
		{
			return fitToHeight;
		}

		/// <summary>The print scale in percent.</summary>
		public virtual IntProperty getScale()
		{
			return scale;
		}

		public virtual BoolProperty getPrintPage()
		{
			return printPage;
		}

		public virtual StringProperty getSheetProtection()
		{
			return sheetProtection;
		}

		public virtual PointInt getLowerRight()
		{
			return lowerRight;
		}

		/// <summary>The lower right cell of the sheet's used range.</summary>
		public virtual void setLowerRight(PointInt lowerRight)
		{
			this.lowerRight = lowerRight;
		}

		public virtual SheetView getSheetView()
		{
			return sheetView;
		}

		public virtual void setSheetView(SheetView sheetView)
		{
			this.sheetView = sheetView;
		}

		public virtual TableGrid getTableGrid()
		{
			return tableGrid;
		}

		/// <summary>The definition of the column index (from 0), or null.</summary>
		public virtual Column getCol(int col)
		{
			return tableGrid.getColumn(col);
		}

		/// <summary>The highest column index (from 0) with a definition, or -1.</summary>
		public virtual int getMaxDefinedColumn()
		{
			return tableGrid.getMaxColumn();
		}

		/// <summary>The width (in characters) of the column index (from 0), the default width when it has no definition.</summary>
		public virtual double getColWidth(int col)
		{
			Column column = tableGrid.getColumn(col);
			if (column != null)
			{
				return column.getWidth();
			}
			return defaultColWidth != null ? defaultColWidth.doubleValue() : new Column.Builder().build().getWidth();
		}

		/// <summary>Sets the width (in characters) and flags of the column index (from 0).</summary>
		public virtual void setColWidth(int col, int flags, double width)
		{
			Column column = tableGrid.getColumn(col);
			Column.Builder builder = new Column.Builder().setMin(col + 1).setMax(col + 1).setWidth(width).setFlags(flags);
			if (column != null && column.hasStyle())
			{
				builder.setStyle(String.valueOf(column.getStyle()));
			}
			tableGrid.setColumn(col, builder.build());
		}

		public virtual bool hasDefaultColWidth()
		{
			return defaultColWidth != null;
		}

		public virtual double getDefaultColWidth()
		{
			return defaultColWidth.doubleValue();
		}

		/// <summary>The default column width (in characters).</summary>
		public virtual void setDefaultColWidth(double width)
		{
			defaultColWidth = Double.valueOf(width);
		}

		/// <summary>The base column width (in characters, without the padding).</summary>
		public virtual void setBaseColWidth(int width)
		{
			baseColWidth = Integer.valueOf(width);
		}

		public virtual bool hasBaseColWidth()
		{
			return baseColWidth != null;
		}

		public virtual int getBaseColWidth()
		{
			return baseColWidth.intValue();
		}

		/// <summary>The height between the top and bottom margins.</summary>
		public virtual int getTextHeight()
		{
			return getPaperHeight().getValue() - getMarginTop() - getMarginBottom();
		}

		/// <summary>Records the range of cells a forEach loop filled.</summary>
		public virtual void addForEach(CellRange range)
		{
			forEaches.add(range);
		}

		/// <summary>The range filled by a forEach loop that holds the cell (row, col), or null.</summary>
		public virtual CellRange getForEach(int row, int col)
		{
			Iterator it = forEaches.iterator();
			while (it.hasNext())
			{
				CellRange range = (CellRange)it.next();
				if (range.contains(row, col))
				{
					return range;
				}
			}
			return null;
		}

		public virtual void addTbPart(string rId)
		{
			tbParts.add(rId);
		}

		/// <summary>The relationship id of the table part ind, or null past the last.</summary>
		public virtual string getTbPart(int ind)
		{
			return ind < tbParts.size() ? (string)tbParts.get(ind) : null;
		}

		public virtual void addPivotTable(PivotTable table)
		{
			pivotTables.add(table);
		}

		public virtual object[] getPivotTables()
		{
			return pivotTables.toArray();
		}

		public virtual Iterator legacyDrawingIterator()
		{
			return legacyDrawings.iterator();
		}

		public virtual void addLegacyDrawing(object legacyDrawing)
		{
			legacyDrawings.add(legacyDrawing);
		}

		public virtual TinyElement getDataValidations()
		{
			return dataValidations;
		}

		public virtual void setDataValidations(TinyElement dataValidations)
		{
			this.dataValidations = dataValidations;
		}

		public virtual TinyElement getExtLst()
		{
			return extLst;
		}

		public virtual void setExtLst(TinyElement extLst)
		{
			this.extLst = extLst;
		}

		/// <summary>A conditional format rule read for the sheet (set on its cells once they are read).</summary>
		public virtual void addConditionalFormattingRule(ConditionalFormattingRule rule)
		{
			conditionalFormattingRules.add(rule);
		}

		/// <summary>
		/// Each conditional format rule read for the sheet goes on the cells of its range that the
		/// table of the sheet holds (a rule is written where its cells end up).
		/// </summary>
		public virtual void applyParsedConditionalFormattingRulesToCells(net.obteren.document.element.table.ElementTable table)
		{
			if (table == null)
			{
				return;
			}
			Iterator it = conditionalFormattingRules.iterator();
			while (it.hasNext())
			{
				ConditionalFormattingRule rule = (ConditionalFormattingRule)it.next();
				PointInt start = rule.sqref.getStart();
				PointInt end = rule.sqref.getEnd();
				for (int r = start.getY(); r <= end.getY() && r < table.getNumRows(); r++)
				{
					net.obteren.document.element.table.ElementRow row = table.getRow(r);
					for (int c = start.getX(); c <= end.getX() && c < row.getTrueNumCells(); c++)
					{
						net.obteren.document.element.table.ElementCell cell = row.getTrueCell(c);
						if (cell == null)
						{
							continue;
						}
						cell.addCfRule(rule);
						rule.addCell(cell);
					}
				}
			}
			conditionalFormattingRules.clear();
		}

		[HideFromJava]
		protected ElementWorksheet(SerializationInfo a, StreamingContext b) : base(a, b)
		{
		}

		/// <summary>
		/// A range of cells from start to end (x the column, y the row, both from 0). Ranges
		/// order by their start row, then column.
		/// </summary>
		[System.Serializable]
		public class CellRange : Object, Comparable, java.io.Serializable.__Interface, ISerializable
		{
			private PointInt start;
			private PointInt end;

			/// <summary>The one-cell range at (row, col).</summary>
			public CellRange(int row, int col)
			{
				start = new PointInt(col, row);
				end = new PointInt(col, row);
			}

			/// <summary>The range between two cell references (as B3).</summary>
			public CellRange(string startRef, string endRef)
			{
				ExcelReference.Cell first = new ExcelReference.Cell(startRef);
				ExcelReference.Cell last = new ExcelReference.Cell(endRef);
				start = new PointInt(first.getX().getDimen(), first.getY().getDimen());
				end = new PointInt(last.getX().getDimen(), last.getY().getDimen());
			}

			public virtual PointInt getStart()
			{
				return start;
			}

			public virtual PointInt getEnd()
			{
				return end;
			}

			public virtual void setEnd(int row, int col)
			{
				end = new PointInt(col, row);
			}

			/// <summary>Whether (row, col) lies in the range, read in rows: the first row from the start column, the last up to the end column.</summary>
			public virtual bool contains(int row, int col)
			{
				if (row < start.getY() || row > end.getY())
				{
					return false;
				}
				if (row == start.getY() && col < start.getX())
				{
					return false;
				}
				return row != end.getY() || col <= end.getX();
			}

			public virtual int compareTo(object o)
			{
				CellRange other = (CellRange)o;
				if (start.getY() != other.start.getY())
				{
					return start.getY() < other.start.getY() ? -1 : 1;
				}
				if (start.getX() != other.start.getX())
				{
					return start.getX() < other.start.getX() ? -1 : 1;
				}
				return 0;
			}

			int System.IComparable.CompareTo(object o)
			{
				return compareTo(o);
			}

			void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
			{
				ikvm.@internal.Serialization.writeObject(this, info);
			}

			[HideFromJava]
			protected CellRange(SerializationInfo info, StreamingContext context)
			{
				ikvm.@internal.Serialization.readObject(this, info);
			}
		}

		/// <summary>How the sheet is shown (the sheetView element); an unset attribute is null.</summary>
		[System.Serializable]
		public class SheetView : Object, java.io.Serializable.__Interface, ISerializable
		{
			public Boolean showFormulas;
			public Boolean showGridLines;
			public Boolean showOutlineSymbols;
			public Boolean showRowColHeaders;
			public Boolean showRuler;
			public Boolean showWhiteSpace;
			public Boolean showZeros;
			public ExcelReference.Cell topLeftCell;
			public Integer zoomScale;
			public Pane pane;

			public SheetView()
			{
			}

			void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
			{
				ikvm.@internal.Serialization.writeObject(this, info);
			}

			[HideFromJava]
			protected SheetView(SerializationInfo info, StreamingContext context)
			{
				ikvm.@internal.Serialization.readObject(this, info);
			}

			/// <summary>The frozen or split pane of the view.</summary>
			[System.Serializable]
			public class Pane : Object, java.io.Serializable.__Interface, ISerializable
			{
				public string activePane;
				public string state;
				public ExcelReference.Cell topLeftCell;
				public Float xSplit;
				public Float ySplit;

				public Pane()
				{
				}

				void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
				{
					ikvm.@internal.Serialization.writeObject(this, info);
				}

				[HideFromJava]
				protected Pane(SerializationInfo info, StreamingContext context)
				{
					ikvm.@internal.Serialization.readObject(this, info);
				}
			}
		}
	}
}
