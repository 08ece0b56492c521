/*
 * Chart data on top of picture fields: the linked Excel workbook as name, bytes and parsed
 * Document, display size, stored XML strings for each output format, referenced files and
 * pictures, relationship IDs, a chart data set, and PPTX part names and bytes.
 */
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class ElementChartBaseFields : ElementPictFields
	{
		public string excelFileName;
		public Boolean excelFileInOpenXmlZipFile;
		/// <summary>
		/// These bytes sit beside excelFileName and excelFileInOpenXmlZipFile; nothing in this
		/// class keeps the three in step.
		/// </summary>
		public byte[] excelFileBytes;

		public Document excelDocument;

		public Integer xDisplay;
		public Integer yDisplay;

		public string chartOriginalOpenXmlString;

		public string xlsxAnchorXmlString;
		public string docxDrawingElement;
		public string pptxGraphicFrameXmlString;

		public ArrayList referencedChartFiles;
		public HashMap referencedPictures;
		public Integer referencedDrawingId;

		public string chartRelsPart;

		public string docxChartRelID;
		public string xlsxChartRelID;

		public net.obteren.chart.datasource.literal.StandardChartDataSet chartData;

		public Document parentDoc;

		public string pptxChartPartFileName;
		public byte[] pptxChartPartBytes;
		public string pptxChartRelsFileName;
		public byte[] pptxChartRelsBytes;

		public string[] axisTitles;
		public string chartRelsFilename;
		public string chartRelsXmlString;
	}
}
