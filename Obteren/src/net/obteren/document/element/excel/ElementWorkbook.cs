using System.ComponentModel;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.lang;
using java.util;
using net.obteren.document.element.table;
using net.obteren.env.xml;

namespace net.obteren.document.element.excel
{
	/// <summary>
	/// The workbook of a spreadsheet document: its styles (number formats, fonts, fills,
	/// borders, cell formats, cell styles, differential formats, palette), its sheets, defined
	/// names, pivot caches and connections. Styles are referred to by their index in these
	/// lists, number formats by their id.
	/// </summary>
	[System.Serializable]
	public class ElementWorkbook : Element
	{
		// The first id of a number format the workbook defines (lower ids are built in).
		private const int FIRST_CUSTOM_NUMBER_FORMAT = 164;

		// The digit width of the default font (Calibri 11) in twips.
		private const double DEFAULT_MAX_DIGIT_WIDTH_TWIPS = 120.0;

		private static readonly Map builtInNumberFormats;

		protected internal List numFormats;
		protected internal List fonts;
		protected internal List fills;
		protected internal List borders;
		protected internal List cellStyleFormats;
		protected internal List cellFormats;
		protected internal List cellStyles;
		protected internal List sheets;
		protected internal List palette;
		protected internal List definedNames;
		protected internal List dxfStyles;
		protected internal IntProperty firstSheet;
		protected internal IntProperty activeTab;
		protected internal StringProperty workbookProtection;
		protected internal StringProperty codeName;
		protected internal List pivotCaches;
		protected internal Map tables;
		protected internal TinyDocument connectionsXml;
		// The width of a digit of the workbook's default font (twips): column widths are counted in it.
		protected internal double maxDigitWidthTwips;

		public ElementWorkbook()
		{
			numFormats = new ArrayList();
			fonts = new ArrayList();
			fills = new ArrayList();
			borders = new ArrayList();
			cellStyleFormats = new ArrayList();
			cellFormats = new ArrayList();
			cellStyles = new ArrayList();
			sheets = new ArrayList();
			palette = new ArrayList();
			definedNames = new ArrayList();
			dxfStyles = new ArrayList();
			firstSheet = new IntProperty();
			activeTab = new IntProperty();
			workbookProtection = new StringProperty();
			codeName = new StringProperty();
			pivotCaches = new ArrayList();
			tables = new HashMap();
			maxDigitWidthTwips = DEFAULT_MAX_DIGIT_WIDTH_TWIPS;
		}

		public ElementWorkbook(ElementWorkbook src) : base(src)
		{
			numFormats = new ArrayList(src.numFormats);
			fonts = new ArrayList(src.fonts);
			fills = new ArrayList(src.fills);
			borders = new ArrayList(src.borders);
			cellStyleFormats = new ArrayList(src.cellStyleFormats);
			cellFormats = new ArrayList(src.cellFormats);
			cellStyles = new ArrayList(src.cellStyles);
			sheets = new ArrayList(src.sheets);
			palette = new ArrayList(src.palette);
			definedNames = new ArrayList(src.definedNames);
			dxfStyles = new ArrayList(src.dxfStyles);
			firstSheet = new IntProperty(src.firstSheet);
			activeTab = new IntProperty(src.activeTab);
			workbookProtection = new StringProperty(src.workbookProtection);
			codeName = new StringProperty(src.codeName);
			pivotCaches = new ArrayList(src.pivotCaches);
			tables = new HashMap(src.tables);
			connectionsXml = src.connectionsXml;
			maxDigitWidthTwips = src.maxDigitWidthTwips;
		}

		public virtual ElementWorkbook duplicate(int copyProps, int copyBody)
		{
			return new ElementWorkbook(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		public override int getType()
		{
			return TYPE_WORKBOOK;
		}

		// ---- number formats ----

		public virtual int getNumNumberFormats()
		{
			return numFormats.size();
		}

		public virtual XlsNumberFormat getNumberFormat(int ind)
		{
			return (XlsNumberFormat)numFormats.get(ind);
		}

		/// <summary>The format code of the number format id (built in or the workbook's); "" for General or an unknown id.</summary>
		public virtual string findNumberFormat(int id)
		{
			Iterator it = numFormats.iterator();
			while (it.hasNext())
			{
				XlsNumberFormat fmt = (XlsNumberFormat)it.next();
				if (fmt.getId() == id)
				{
					return fmt.getFormat();
				}
			}
			string builtIn = (string)builtInNumberFormats.get(Integer.valueOf(id));
			return builtIn ?? "";
		}

		/// <summary>
		/// The id of the number format with the format code: a built-in or defined one with that
		/// code, else a new one the workbook defines.
		/// </summary>
		public virtual int addNumberFormat(string format)
		{
			int nextId = FIRST_CUSTOM_NUMBER_FORMAT;
			Iterator it = numFormats.iterator();
			while (it.hasNext())
			{
				XlsNumberFormat fmt = (XlsNumberFormat)it.next();
				if (String.instancehelper_equals(fmt.getFormat(), format))
				{
					return fmt.getId();
				}
				nextId = Math.max(nextId, fmt.getId() + 1);
			}
			it = builtInNumberFormats.entrySet().iterator();
			while (it.hasNext())
			{
				Map.Entry entry = (Map.Entry)it.next();
				if (String.instancehelper_equals((string)entry.getValue(), format))
				{
					return ((Integer)entry.getKey()).intValue();
				}
			}
			numFormats.add(new XlsNumberFormat(nextId, format));
			return nextId;
		}

		/// <summary>A number format the workbook defines, by its id.</summary>
		public virtual void addNumberFormat(int id, string format)
		{
			numFormats.add(new XlsNumberFormat(id, format));
		}

		// ---- fonts, fills, borders ----

		public virtual int getNumFonts()
		{
			return fonts.size();
		}

		public virtual XlsFont getFont(int ind)
		{
			return (XlsFont)fonts.get(ind);
		}

		public virtual void addFont(XlsFont font)
		{
			fonts.add(font);
		}

		public virtual void setFont(int ind, XlsFont font)
		{
			fonts.set(ind, font);
		}

		public virtual int getNumFills()
		{
			return fills.size();
		}

		public virtual Background getFill(int ind)
		{
			return (Background)fills.get(ind);
		}

		public virtual void addFill(Background fill)
		{
			fills.add(fill);
		}

		public virtual void setFill(int ind, Background fill)
		{
			fills.set(ind, fill);
		}

		public virtual int getNumBorders()
		{
			return borders.size();
		}

		public virtual XlsBorder getBorder(int ind)
		{
			return (XlsBorder)borders.get(ind);
		}

		public virtual void addBorder(XlsBorder border)
		{
			borders.add(border);
		}

		public virtual void setBorder(int ind, XlsBorder border)
		{
			borders.set(ind, border);
		}

		// ---- cell formats and styles ----

		public virtual int getNumCellStyleXfs()
		{
			return cellStyleFormats.size();
		}

		public virtual XlsCellFormat getCellStyleXfs(int ind)
		{
			return (XlsCellFormat)cellStyleFormats.get(ind);
		}

		public virtual void addCellStyleXfs(XlsCellFormat format)
		{
			cellStyleFormats.add(format);
		}

		/// <summary>The cell style format read last, or null.</summary>
		public virtual XlsCellFormat getLastCellStyleXfs()
		{
			return cellStyleFormats.isEmpty() ? null : (XlsCellFormat)cellStyleFormats.get(cellStyleFormats.size() - 1);
		}

		public virtual int getNumCellXfs()
		{
			return cellFormats.size();
		}

		public virtual XlsCellFormat getCellXfs(int ind)
		{
			return (XlsCellFormat)cellFormats.get(ind);
		}

		public virtual void addCellXfs(XlsCellFormat format)
		{
			cellFormats.add(format);
		}

		/// <summary>The cell format read last, or null.</summary>
		public virtual XlsCellFormat getLastCellXfs()
		{
			return cellFormats.isEmpty() ? null : (XlsCellFormat)cellFormats.get(cellFormats.size() - 1);
		}

		/// <summary>Whether ind is the index of a cell style format (a cellStyleXfs entry).</summary>
		public virtual bool cellStyleExists(int ind)
		{
			return ind >= 0 && ind < cellStyleFormats.size();
		}

		public virtual int getNumCellStyles()
		{
			return cellStyles.size();
		}

		public virtual XlsCellStyle getCellStyle(int ind)
		{
			return (XlsCellStyle)cellStyles.get(ind);
		}

		public virtual void addCellStyle(XlsCellStyle style)
		{
			cellStyles.add(style);
		}

		public virtual void addDxfStyle(TableStyle style)
		{
			dxfStyles.add(style);
		}

		public virtual int getNumDxfStyles()
		{
			return dxfStyles.size();
		}

		public virtual TableStyle getDxfStyle(int ind)
		{
			return ind < dxfStyles.size() ? (TableStyle)dxfStyles.get(ind) : null;
		}

		public virtual int getNumPalettes()
		{
			return palette.size();
		}

		public virtual object getPalette(int ind)
		{
			return palette.get(ind);
		}

		/// <summary>The next colour of the palette (its position is its colour index).</summary>
		public virtual void addPalette(RgbColor color)
		{
			palette.add(color);
		}

		/// <summary>
		/// The width of a digit of the default font (the workbook's first font; 11 points gives
		/// 120 twips), in which column widths are counted.
		/// </summary>
		public virtual void calculateMaxDigitWidthTwips(Document doc)
		{
			if (fonts.isEmpty())
			{
				maxDigitWidthTwips = DEFAULT_MAX_DIGIT_WIDTH_TWIPS;
				return;
			}
			// the size is in half points
			maxDigitWidthTwips = Math.round(getFont(0).getSize() * DEFAULT_MAX_DIGIT_WIDTH_TWIPS / 22.0);
		}

		public virtual double getMaxDigitWidthTwips()
		{
			return maxDigitWidthTwips;
		}

		/// <summary>
		/// Before the workbook is written: a cell whose number format was set after it was read
		/// (by a tag) gets a cell format that is its own with that number format, reusing an
		/// equal one when the workbook has it.
		/// </summary>
		public virtual void rebuildStyles(Document doc)
		{
			Iterator it = doc.getBody().iterator();
			while (it.hasNext())
			{
				object elem = it.next();
				if (!(elem is ElementTable))
				{
					continue;
				}
				ElementTable table = (ElementTable)elem;
				for (int r = 0; r < table.getNumRows(); r++)
				{
					ElementRow row = table.getRow(r);
					for (int c = 0; c < row.getNumCells(); c++)
					{
						rebuildCellStyle(row.getCell(c));
					}
				}
			}
		}

		private void rebuildCellStyle(ElementCell cell)
		{
			Integer numFormat = cell.getProps().getNumFormat();
			// a cell the sheet gives no style has the first cell format
			Integer style = cell.getProps().getCellStyle(0);
			int styleInd = style == null ? 0 : style.intValue();
			if (numFormat == null || styleInd < 0 || styleInd >= cellFormats.size())
			{
				return;
			}
			XlsCellFormat old = getCellXfs(styleInd);
			if (old.getNumFormat().isSet() && old.getNumFormat().getValue() == numFormat.intValue())
			{
				return;
			}
			XlsCellFormat format = new XlsCellFormat();
			copyIfSet(old.getFont(), format.getFont());
			copyIfSet(old.getFill(), format.getFill());
			copyIfSet(old.getBorder(), format.getBorder());
			copyIfSet(old.getStyleId(), format.getStyleId());
			format.getApplyAlignment().assign(old.getApplyAlignment());
			format.getApplyProtection().assign(old.getApplyProtection());
			format.getQuotePrefix().assign(old.getQuotePrefix());
			format.alignment = old.alignment;
			format.getNumFormat().setValue(numFormat.intValue());
			int ind = cellFormats.indexOf(format);
			if (ind < 0)
			{
				cellFormats.add(format);
				ind = cellFormats.size() - 1;
			}
			cell.getProps().setCellStyle(0, Integer.valueOf(ind));
		}

		private static void copyIfSet(IntProperty src, IntProperty dest)
		{
			if (src.isSet())
			{
				dest.setValue(src.getValue());
			}
		}

		// ---- sheets ----

		public virtual void addSheet(string name, int sheetId, string rId, bool hidden)
		{
			sheets.add(new Sheet(name, sheetId, rId, hidden));
		}

		public virtual int getNumSheets()
		{
			return sheets.size();
		}

		public virtual Sheet getSheet(int ind)
		{
			return (Sheet)sheets.get(ind);
		}

		private string getSheetName(IntProperty index)
		{
			int ind = index.isSet() ? index.getValue() : 0;
			return ind < sheets.size() ? getSheet(ind).getName() : null;
		}

		private int indexOfSheet(string name)
		{
			for (int i = 0; i < sheets.size(); i++)
			{
				if (String.instancehelper_equals(getSheet(i).getName(), name))
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>Sets the first sheet shown in the tab bar by its name.</summary>
		public virtual void setFirstSheetName(string name)
		{
			int ind = indexOfSheet(name);
			if (ind >= 0)
			{
				firstSheet.setValue(ind);
			}
		}

		/// <summary>Sets the sheet active when the workbook opens by its name.</summary>
		public virtual void setActiveTabName(string name)
		{
			int ind = indexOfSheet(name);
			if (ind >= 0)
			{
				activeTab.setValue(ind);
			}
		}

		/// <summary>The name of the first sheet shown in the tab bar, or null.</summary>
		public virtual string getFirstSheetName()
		{
			return getSheetName(firstSheet);
		}

		/// <summary>The name of the sheet active when the workbook opens, or null.</summary>
		public virtual string getActiveTabName()
		{
			return getSheetName(activeTab);
		}

		public virtual bool hasDefinedNames()
		{
			return !definedNames.isEmpty();
		}

		public virtual Iterator definedNamesIterator()
		{
			return definedNames.iterator();
		}

		public virtual void addDefinedName(DefinedName name)
		{
			definedNames.add(name);
		}

		/// <summary>A table of a sheet, by its name: the sheet it is on and its range.</summary>
		public virtual void addTable(string name, string sheetName, string location)
		{
			tables.put(name, new string[] { sheetName, location });
		}

		public virtual StringProperty getWorkbookProtection()
		{
			return workbookProtection;
		}

		public virtual StringProperty getCodeName()
		{
			return codeName;
		}

		// ---- pivot caches and connections ----

		public virtual void addPivotCache(PivotCache cache)
		{
			pivotCaches.add(cache);
		}

		public virtual object[] getPivotCaches()
		{
			return pivotCaches.toArray();
		}

		/// <summary>The pivot cache the relationship rId points to, or null.</summary>
		public virtual PivotCache getPivotCacheByRId(string rId)
		{
			Iterator it = pivotCaches.iterator();
			while (it.hasNext())
			{
				PivotCache cache = (PivotCache)it.next();
				if (String.instancehelper_equals(rId, cache.getRId()))
				{
					return cache;
				}
			}
			return null;
		}

		public virtual void storeConnections(TinyDocument xml)
		{
			connectionsXml = xml;
		}

		public virtual TinyDocument getConnectionsXml()
		{
			return connectionsXml;
		}

		[HideFromJava]
		protected ElementWorkbook(SerializationInfo a, StreamingContext b) : base(a, b)
		{
		}

		static ElementWorkbook()
		{
			builtInNumberFormats = new HashMap();
			builtInNumberFormats.put(Integer.valueOf(1), "0");
			builtInNumberFormats.put(Integer.valueOf(2), "0.00");
			builtInNumberFormats.put(Integer.valueOf(3), "#,##0");
			builtInNumberFormats.put(Integer.valueOf(4), "#,##0.00");
			builtInNumberFormats.put(Integer.valueOf(9), "0%");
			builtInNumberFormats.put(Integer.valueOf(10), "0.00%");
			builtInNumberFormats.put(Integer.valueOf(11), "0.00E+00");
			builtInNumberFormats.put(Integer.valueOf(12), "# ?/?");
			builtInNumberFormats.put(Integer.valueOf(13), "# ??/??");
			builtInNumberFormats.put(Integer.valueOf(14), "m/d/yyyy");
			builtInNumberFormats.put(Integer.valueOf(15), "d-mmm-yy");
			builtInNumberFormats.put(Integer.valueOf(16), "d-mmm");
			builtInNumberFormats.put(Integer.valueOf(17), "mmm-yy");
			builtInNumberFormats.put(Integer.valueOf(18), "h:mm AM/PM");
			builtInNumberFormats.put(Integer.valueOf(19), "h:mm:ss AM/PM");
			builtInNumberFormats.put(Integer.valueOf(20), "h:mm");
			builtInNumberFormats.put(Integer.valueOf(21), "h:mm:ss");
			builtInNumberFormats.put(Integer.valueOf(22), "m/d/yyyy h:mm");
			builtInNumberFormats.put(Integer.valueOf(37), "#,##0 ;(#,##0)");
			builtInNumberFormats.put(Integer.valueOf(38), "#,##0 ;[Red](#,##0)");
			builtInNumberFormats.put(Integer.valueOf(39), "#,##0.00;(#,##0.00)");
			builtInNumberFormats.put(Integer.valueOf(40), "#,##0.00;[Red](#,##0.00)");
			builtInNumberFormats.put(Integer.valueOf(45), "mm:ss");
			builtInNumberFormats.put(Integer.valueOf(46), "[h]:mm:ss");
			builtInNumberFormats.put(Integer.valueOf(47), "mmss.0");
			builtInNumberFormats.put(Integer.valueOf(48), "##0.0E+0");
			builtInNumberFormats.put(Integer.valueOf(49), "@");
		}

		/// <summary>
		/// A defined name of the workbook: its attributes as read (name, localSheetId, hidden...) and
		/// what it refers to. It is written back as read, with the sheet it is local to as set.
		/// </summary>
		[System.Serializable]
		public class DefinedName : Object, java.io.Serializable.__Interface, ISerializable
		{
			private Map attributes;
			private string value;
			private IntProperty localSheetId;

			public DefinedName(Map attributes, string value)
			{
				this.attributes = new LinkedHashMap();
				this.attributes.putAll(attributes);
				this.value = value;
				localSheetId = new IntProperty();
				string local = (string)this.attributes.get("localSheetId");
				if (local != null && local.Length > 0)
				{
					localSheetId.setValue(Integer.parseInt(local));
				}
			}

			/// <summary>The index of the sheet the name is local to (unset for a workbook name).</summary>
			public virtual IntProperty getLocalSheetId()
			{
				return localSheetId;
			}

			public virtual void writeXml(net.obteren.util.xml.ITinyWriteElement parent)
			{
				net.obteren.util.xml.ITinyWriteElement el = parent.addElement("definedName");
				Iterator it = attributes.entrySet().iterator();
				while (it.hasNext())
				{
					Map.Entry entry = (Map.Entry)it.next();
					string key = (string)entry.getKey();
					if (String.instancehelper_equals(key, "localSheetId"))
					{
						continue;
					}
					el.addAttribute(key, (string)entry.getValue());
				}
				if (localSheetId.isSet())
				{
					el.addAttribute("localSheetId", String.valueOf(localSheetId.getValue()));
				}
				el.setText(value);
			}

			void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
			{
				ikvm.@internal.Serialization.writeObject(this, info);
			}

			[HideFromJava]
			protected DefinedName(SerializationInfo info, StreamingContext context)
			{
				ikvm.@internal.Serialization.readObject(this, info);
			}
		}

		/// <summary>A sheet as the workbook lists it: its name, id, relationship and whether it is hidden.</summary>
		[System.Serializable]
		public class Sheet : Object, java.io.Serializable.__Interface, ISerializable
		{
			private string name;
			private int sheetId;
			private string rId;
			private bool hidden;

			public Sheet(string name, int sheetId, string rId, bool hidden)
			{
				this.name = name;
				this.sheetId = sheetId;
				this.rId = rId;
				this.hidden = hidden;
			}

			public virtual string getName()
			{
				return name;
			}

			/// <summary>
			/// The name as a workbook may hold it: at most 31 characters, none of : \ / ? * [ ].
			/// </summary>
			public virtual string getWorkbookValidName()
			{
				StringBuilder sb = new StringBuilder();
				for (int i = 0; i < name.Length && sb.length() < 31; i++)
				{
					char ch = name[i];
					if ("\\/?*[]:".IndexOf(ch) < 0)
					{
						sb.append(ch);
					}
				}
				return sb.toString();
			}

			public virtual int getSheetId()
			{
				return sheetId;
			}

			public virtual string getId()
			{
				return rId;
			}

			public virtual bool isHidden()
			{
				return hidden;
			}

			void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
			{
				ikvm.@internal.Serialization.writeObject(this, info);
			}

			[HideFromJava]
			protected Sheet(SerializationInfo info, StreamingContext context)
			{
				ikvm.@internal.Serialization.readObject(this, info);
			}
		}
	}
}
