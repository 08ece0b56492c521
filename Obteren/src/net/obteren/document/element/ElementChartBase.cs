using System.Runtime.Serialization;
using IKVM.Attributes;
using java.lang;
using java.util;
using net.obteren.chart.datasource;
using net.obteren.document.element.table;
using net.obteren.format;
using net.obteren.util;

namespace net.obteren.document.element
{
	/// <summary>
	/// A chart placed like a picture: the chart part's XML and its relationships, the files the
	/// part refers to (pictures, styles, colours), the workbook that holds its data (a file
	/// name with its bytes, or a parsed Document) and the data set it is drawn from.
	/// </summary>
	[System.Serializable]
	public abstract class ElementChartBase : ElementPict, net.obteren.chart.chartml.IChartMLCarrier
	{
		// Column data types of the chart's data (as the chart data columns number them).
		private const int COLUMN_TYPE_NOT_SET = -1;
		private const int COLUMN_TYPE_GENERIC = 0;
		private const int COLUMN_TYPE_NUMERIC = 1;
		private const int COLUMN_TYPE_STRING = 2;
		private const int COLUMN_TYPE_DATE = 3;

		protected internal string excelFileName;
		protected internal bool excelFileInOpenXmlZipFile;
		protected internal byte[] excelFileBytes;
		protected internal Document excelDocument;
		protected internal string excelDataSheetName;
		protected internal string chartXml;
		protected internal string chartXmlFilename;
		protected internal string chartRelsFilename;
		protected internal string chartRelsXmlString;
		// The drawing element (docx, xlsx or pptx) that places the chart.
		protected internal string ooxmlDrawingElement;
		protected internal ArrayList referencedChartFiles;
		// Relationship id in the chart's rels to the index of the picture in the header.
		protected internal HashMap referencedPictures;
		protected internal IChartDataSet chartData;
		protected internal ElementTable dataTable;
		protected internal ArrayList filesToRemove;

		/// <summary>Class initialisation (the IKVM static-init hook callers trigger).</summary>
		public static void __clinit()
		{
		}

		/// <summary>A chart in the place of the picture src (a chart's placeholder or fallback picture).</summary>
		protected internal ElementChartBase(ElementPict src) : base(src, false)
		{
			referencedChartFiles = new ArrayList();
			referencedPictures = new HashMap();
			filesToRemove = new ArrayList();
		}

		protected internal ElementChartBase(ElementChartBase src) : base(src, false)
		{
			referencedChartFiles = new ArrayList();
			referencedPictures = new HashMap();
			filesToRemove = new ArrayList();
			assign(src);
		}

		protected internal ElementChartBase(atweb.ElementChartBaseFields fields) : base(fields)
		{
			excelFileName = fields.excelFileName;
			if (fields.excelFileInOpenXmlZipFile != null)
				excelFileInOpenXmlZipFile = fields.excelFileInOpenXmlZipFile.booleanValue();
			excelFileBytes = fields.excelFileBytes;
			excelDocument = fields.excelDocument;
			chartXml = fields.chartOriginalOpenXmlString;
			chartRelsFilename = fields.chartRelsFilename;
			chartRelsXmlString = fields.chartRelsXmlString;
			ooxmlDrawingElement = fields.docxDrawingElement;
			referencedChartFiles = fields.referencedChartFiles ?? new ArrayList();
			referencedPictures = fields.referencedPictures ?? new HashMap();
			chartData = fields.chartData;
			filesToRemove = new ArrayList();
		}

		/// <summary>Takes the chart state of src; the files and pictures it refers to are copied into new lists.</summary>
		public virtual void assign(ElementChartBase src)
		{
			base.assign(src);
			excelFileName = src.excelFileName;
			excelFileInOpenXmlZipFile = src.excelFileInOpenXmlZipFile;
			excelFileBytes = src.excelFileBytes;
			excelDocument = src.excelDocument;
			excelDataSheetName = src.excelDataSheetName;
			chartXml = src.chartXml;
			chartXmlFilename = src.chartXmlFilename;
			chartRelsFilename = src.chartRelsFilename;
			chartRelsXmlString = src.chartRelsXmlString;
			ooxmlDrawingElement = src.ooxmlDrawingElement;
			referencedChartFiles = new ArrayList(src.referencedChartFiles);
			referencedPictures = new HashMap(src.referencedPictures);
			chartData = src.chartData;
			dataTable = src.dataTable;
		}

		/// <summary>
		/// The column data type for the kind of values a chart series holds ("number",
		/// "date", "category"); not set for none.
		/// </summary>
		public static int getChartColumnMetaDataType(string valueType)
		{
			if (valueType == null)
			{
				return COLUMN_TYPE_NOT_SET;
			}
			if (String.instancehelper_equals("number", valueType))
			{
				return COLUMN_TYPE_NUMERIC;
			}
			if (String.instancehelper_equals("date", valueType))
			{
				return COLUMN_TYPE_DATE;
			}
			if (String.instancehelper_equals("category", valueType))
			{
				return COLUMN_TYPE_STRING;
			}
			return COLUMN_TYPE_GENERIC;
		}

		public virtual string getChartXml()
		{
			return chartXml;
		}

		public virtual string getChartXmlFilename()
		{
			return chartXmlFilename;
		}

		/// <summary>Sets the chart part: its file name (as chart3.xml) and its XML.</summary>
		public virtual void setChartXml(string filename, string xml)
		{
			chartXmlFilename = filename;
			chartXml = xml;
		}

		public virtual void updateChartXml(string xml)
		{
			chartXml = xml;
		}

		/// <summary>The number in the chart part's file name (3 for chart3.xml), or "" when it has none.</summary>
		public virtual string getChartId()
		{
			if (chartXmlFilename == null)
			{
				return "";
			}
			string name = FileUtils.filename(chartXmlFilename);
			int start = -1;
			int end = -1;
			for (int i = 0; i < name.Length; i++)
			{
				if (Character.isDigit(name[i]))
				{
					if (start < 0)
					{
						start = i;
					}
					end = i + 1;
				}
				else if (start >= 0)
				{
					break;
				}
			}
			return start < 0 ? "" : name.Substring(start, end - start);
		}

		/// <summary>The number of the relationship to the chart part (the chart's own number).</summary>
		public virtual string getRelId()
		{
			return getChartId();
		}

		public virtual string getChartRelsFilename()
		{
			return chartRelsFilename;
		}

		public virtual string getChartRelsXmlString()
		{
			return chartRelsXmlString;
		}

		/// <summary>Sets the chart part's relationships: their file name and their XML.</summary>
		public virtual void setChartRels(string filename, string xml)
		{
			chartRelsFilename = filename;
			chartRelsXmlString = xml;
		}

		public virtual string getOoxmlDrawingElement()
		{
			return ooxmlDrawingElement;
		}

		public virtual void setOoxmlDrawingElement(string xml)
		{
			ooxmlDrawingElement = xml;
		}

		// Where the value of the r:id attribute of the c:chart element starts in the drawing
		// element, or -1.
		private int findChartRelIdValue()
		{
			if (ooxmlDrawingElement == null)
			{
				return -1;
			}
			int chart = ooxmlDrawingElement.IndexOf("c:chart", System.StringComparison.Ordinal);
			if (chart < 0)
			{
				return -1;
			}
			int attr = ooxmlDrawingElement.IndexOf("r:id=\"", chart, System.StringComparison.Ordinal);
			return attr < 0 ? -1 : attr + 6;
		}

		/// <summary>The relationship id the drawing element uses for the chart, or null.</summary>
		public virtual string getOoxmlChartRelID()
		{
			int start = findChartRelIdValue();
			if (start < 0)
			{
				return null;
			}
			return ooxmlDrawingElement.Substring(start, ooxmlDrawingElement.IndexOf('"', start) - start);
		}

		/// <summary>Points the drawing element's chart reference at the relationship id.</summary>
		public virtual void updateOoxmlDrawingChartRelID(string relId)
		{
			int start = findChartRelIdValue();
			if (start < 0)
			{
				return;
			}
			int end = ooxmlDrawingElement.IndexOf('"', start);
			ooxmlDrawingElement = ooxmlDrawingElement.Substring(0, start) + relId + ooxmlDrawingElement.Substring(end);
		}

		public virtual ArrayList getReferencedFiles()
		{
			return referencedChartFiles;
		}

		java.util.List net.obteren.chart.chartml.IChartMLCarrier.getReferencedFiles()
		{
			return getReferencedFiles();
		}

		public virtual void setReferencedFiles(ArrayList files)
		{
			referencedChartFiles = files;
		}

		/// <summary>Adds a part the chart refers to (by its relationships), as a style or colours part.</summary>
		public virtual void addReferencedFile(string partName, string contentType, byte[] data)
		{
			referencedChartFiles.add(new ContentTypeAndFileContents(partName, contentType, data));
		}

		/// <summary>Records that the relationship relId of the chart is the picture picIndex of the header.</summary>
		public virtual void addReferencedPic(int picIndex, string relId)
		{
			referencedPictures.put(relId, Integer.valueOf(picIndex));
		}

		public virtual Map getReferencedPics()
		{
			return referencedPictures;
		}

		/// <summary>
		/// Renumbers the pictures the chart refers to when its document's pictures move into
		/// another header: map gives the new index for each old one.
		/// </summary>
		public virtual void offsetReferencedPicInds(HashMap map)
		{
			Iterator it = referencedPictures.entrySet().iterator();
			while (it.hasNext())
			{
				Map.Entry entry = (Map.Entry)it.next();
				object newIndex = map.get(entry.getValue());
				if (newIndex != null)
				{
					entry.setValue(newIndex);
				}
			}
		}

		/// <summary>
		/// Points the picture relationships of the chart part at the pictures as the header
		/// names them (in the media folder).
		/// </summary>
		public virtual void updateReferencedPicRels(DocHeader hdr)
		{
			if (StringUtils.isNullOrEmpty(chartRelsXmlString))
			{
				return;
			}
			Iterator it = referencedPictures.entrySet().iterator();
			while (it.hasNext())
			{
				Map.Entry entry = (Map.Entry)it.next();
				DocHeader.PictData pict = hdr.getPicture(((Integer)entry.getValue()).intValue());
				if (pict.getFilename() == null)
				{
					continue;
				}
				string idAttr = "Id=\"" + (string)entry.getKey() + "\"";
				int rel = chartRelsXmlString.IndexOf(idAttr, System.StringComparison.Ordinal);
				if (rel < 0)
				{
					continue;
				}
				int relStart = chartRelsXmlString.LastIndexOf('<', rel);
				int relEnd = chartRelsXmlString.IndexOf('>', rel);
				int target = chartRelsXmlString.IndexOf("Target=\"", relStart, System.StringComparison.Ordinal);
				if (target < 0 || target > relEnd)
				{
					continue;
				}
				target += 8;
				int targetEnd = chartRelsXmlString.IndexOf('"', target);
				chartRelsXmlString = chartRelsXmlString.Substring(0, target) + "../media/" + FileUtils.filename(pict.getFilename()) + chartRelsXmlString.Substring(targetEnd);
			}
		}

		public virtual IChartDataSet getChartData()
		{
			return chartData;
		}

		public virtual void setChartData(IChartDataSet data)
		{
			chartData = data;
		}

		/// <summary>The worksheet table the chart's data is read from.</summary>
		public virtual ElementTable getDataTable()
		{
			return dataTable;
		}

		public virtual void setChartWorksheet(ElementTable table)
		{
			dataTable = table;
		}

		/// <summary>Whether the chart's data comes from a workbook.</summary>
		public virtual bool isWorkbookData()
		{
			return excelFileName != null;
		}

		/// <summary>Whether the workbook is a part inside the document's package (else a linked file).</summary>
		public virtual bool isExcelWorkbookIsEmbeded()
		{
			return excelFileInOpenXmlZipFile;
		}

		public virtual string getExcelDataFileName()
		{
			return excelFileName;
		}

		public virtual void setExcelDataFileName(string name)
		{
			excelFileName = name;
		}

		public virtual byte[] getExcelDataFileBytes()
		{
			return excelFileBytes;
		}

		/// <summary>Sets the workbook: its name, its bytes and whether it is inside the package.</summary>
		public virtual void setExcelDataFile(string name, byte[] bytes, bool inOpenXmlZipFile)
		{
			excelFileName = name;
			excelFileBytes = bytes;
			excelFileInOpenXmlZipFile = inOpenXmlZipFile;
		}

		/// <summary>Sets the workbook as the document parsed from it.</summary>
		public virtual void setExcelDataFile(string name, Document document)
		{
			excelFileName = name;
			excelDocument = document;
		}

		public virtual string getExcelDataSheetName()
		{
			return excelDataSheetName;
		}

		public virtual void setExcelDataSheetName(string name)
		{
			excelDataSheetName = name;
		}

		/// <summary>Temporary files made while the chart was drawn, to delete once it is written.</summary>
		public virtual List getFilesToRemove()
		{
			return filesToRemove;
		}

		[HideFromJava]
		protected ElementChartBase(SerializationInfo a, StreamingContext b) : base(a, b)
		{
		}

		/// <summary>
		/// The cell references of a chart part's XML (its c:f formulas), to be changed where the
		/// chart's data cells have moved (FormulaEvaluator); getChartXml gives the XML with the
		/// changes.
		/// </summary>
		public class ChartFormulaUpdater : Object
		{
			private readonly net.obteren.env.xml.TinyDocument chartXml;

			/// <exception cref="net.obteren.env.xml.TinyException">the XML cannot be read</exception>
			public ChartFormulaUpdater(string chartXml)
			{
				this.chartXml = net.obteren.env.xml.TinyDocument.loadFromUtf8String(chartXml);
			}

			/// <summary>The c:f elements, in document order.</summary>
			public virtual net.obteren.env.xml.TinyList getFormulas()
			{
				return chartXml.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "//c:f");
			}

			public virtual string getChartXml()
			{
				return chartXml.buildString(false);
			}
		}
	}
}
