/*
 * Builds a chart element from a chart part inside a Word, Excel or PowerPoint package. parseChart
 * is the entry point. It chooses a tagged ElementChart when the picture description holds a
 * parsable wr:chart tag, and otherwise an ElementChartNative. It then resolves the relationship id
 * to the chart part path, loads the chart XML and walks the chart's .rels file. Workbook targets
 * are first read as bytes by copyEmbeddedXlsx and then parsed by parseEmbeddedXlsx, so that order
 * must hold; images and other targets are registered with the parser. A tagged chart in a docx
 * template with no rels file gets a blank one-worksheet workbook attached instead.
 */
using System;
using System.IO;
using System.Text;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using net.obteren.chart;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.env;
using net.obteren.env.image;
using net.obteren.env.xml;
using net.obteren.format.htm;
using net.obteren.format.pptx;
using net.obteren.format.wordml;
using net.obteren.format.xlsx;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.xmlreport;
using net.obteren.xmlreport.office.extract;
using org.apache.commons.io;
using FileUtils = net.obteren.util.FileUtils;
using StringReader = java.io.StringReader;
using URL = java.net.URL;
using URLEncoder = java.net.URLEncoder;
using System.Runtime.CompilerServices;

namespace net.obteren.format.chart
{
	/// <summary>
	/// Holds the package context (parser, mode, root folder, report properties) that is set once in
	/// the constructor and read by every chart method.
	/// </summary>
	public class ChartParser : java.lang.Object
	{
		[LineNumberTable(new byte[]{15, 234, 69, 234, 84})]
		static ChartParser()
		{
			// Prefix of the workbook name made for a tagged chart with no data; a chart id of 5
			// gives "Obteren_ChartPreview_5.xlsx" in convertLiteralChartToWorksheetBacked.
			ChartParser.CHART_TAG_WORKSHEET_NAME_PREFIX = "Obteren_ChartPreview_";
			ChartParser.CHART_GENERATED_WORKSHEET_NAME_PREFIX = "Obteren_ChartData_";
			ChartParser.log = net.obteren.env.Logger.getLogger(ClassLiteral<ChartParser>.Value);
		}

		public static string CHART_TAG_WORKSHEET_NAME_PREFIX;
		
		public static string CHART_GENERATED_WORKSHEET_NAME_PREFIX;
		
		/// <summary>
		/// Mode values passed to the constructor; in the code here only MODE_XL (2) changes
		/// behaviour, switching chart lookup to drawing relationships.
		/// </summary>
		public const int MODE_WORD = 1;
		
		public const int MODE_XL = 2;
		
		public const int MODE_PPT = 3;
		
		private int mode;
		
		
		/// <summary>
		/// Package folder that chart paths are built under: joined with '/' for chart parts and
		/// with "/charts/" for targets named in a chart's rels file.
		/// </summary>
		private string rootFolder;
		
		
		/// <summary>
		/// Source of the zip package, document header, picture registry and error position used
		/// while parsing charts.
		/// </summary>
		private OfficeMLParserBase parser;
		
		
		private static net.obteren.env.Logger log;
		
		
		/// <summary>
		/// Passed to the XlsxParser that reads embedded workbooks.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private net.obteren.xmlreport.ReportProperties properties;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void __clinit()
        {
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
						 	{
								160, 138, 127, 13, 118, 127, 11, 
								106
							})]
		private string getChartPartFilename(string relationshipId)
		{
			// In Excel mode the id is looked up in the drawing relationships, because charts hang
			// off a drawing part there; other modes use the part relationships.
			java.lang.StringBuilder target = ((this.mode == 2
							  	? new java.lang.StringBuilder(this.parser.getZipParser().getDrawRelationships(relationshipId).getTarget())
							  	: new java.lang.StringBuilder(this.parser.getZipParser().getPartRelationship(relationshipId).getTarget())));
			// Strips every leading '.', '/' or '\' so the target is always rooted at rootFolder:
			// "../charts/chart1.xml" becomes "charts/chart1.xml", and with a root of "xl" the
			// result is "xl/charts/chart1.xml".
			while (target.length() > 0 && (target.charAt(0) == '.' || target.charAt(0) == '/' || target.charAt(0) == '\\'))
			{
				target.deleteCharAt(0);
			}
			return new java.lang.StringBuilder().append(this.rootFolder).append('/').append(target.ToString()).ToString();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
						 	{
								62, 109, 116, 109, 116, 109, 116, 
								101
							})]
		public virtual bool isSameOpenXml()
		{
			// Checks that the parser's processor belongs to the same format as the parser itself;
			// any other parser type yields false.
			if ((this.parser) is WordMLParser)
			{
				return (this.parser.getProc()) is ProcessDocx;
			}
			if ((this.parser) is XlsxParser)
			{
				return (this.parser.getProc()) is ProcessXlsx;
			}
			if ((this.parser) is PptxParser)
			{
				return (this.parser.getProc()) is ProcessPptx;
			}
			TRAP.trap();
			return false;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
						 	{
								160, 150, 150, 98, 127, 8, 148, 
								118, 98, 103, 103, 166, 107
							})]
		[Throws(new string[]
					{
						"java.io.IOException"
					})]
		private void copyEmbeddedXlsx(string fileName, ElementChartBase chart)
		{
			bool embedded;
			byte[] xlsxBytes;
			// A target that passes the file-type check (result 1) but does not exist on disk is
			// taken as a part of the package and resolved under rootFolder/charts/.
			if (FileUtils.getFileType(fileName) == 1 && !new java.io.File(fileName).exists())
			{
				embedded = true;
				fileName = FileUtils.combine(new java.lang.StringBuilder().append(this.rootFolder).append("/charts/").ToString(), fileName);
				xlsxBytes = this.parser.getZipParser().getFile(fileName);
			}
			else
			{
				// Otherwise the target is read through FileUtils.openInputStream as an external
				// file, and the stream is closed after reading.
				TRAP.trap(!fileName.StartsWith("file"));
				embedded = false;
				java.io.InputStream @in = FileUtils.openInputStream(fileName);
				xlsxBytes = FileUtils.readStream(@in);
				@in.close();
			}
			// The embedded flag records whether the bytes came from inside the package or from an
			// external file.
			chart.setExcelDataFile(fileName, xlsxBytes, embedded);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
						 	{
								160, 172, 115, 115, 103, 103, 111
							})]
		[Throws(new string[]
					{
						"net.obteren.env.xml.TinyException",
						"java.io.IOException"
					})]
		private void parseEmbeddedXlsx(ElementChartBase chart)
		{
			// Opens the bytes stored by copyEmbeddedXlsx as a package of their own, so
			// copyEmbeddedXlsx must have run first.
			OfficeZipParser par = new OfficeZipParser(9, new java.io.ByteArrayInputStream(chart.getExcelDataFileBytes()));
			XlsxParser.__clinit();
			XlsxParser xpar = new XlsxParser(par, 0, this.properties);
			par.parse(xpar);
			Document doc = xpar.getDocument();
			// Replaces the raw bytes with the parsed workbook document while keeping the file name
			// already stored on the chart.
			chart.setExcelDataFile(chart.getExcelDataFileName(), doc);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
						 	{
								160, 181, 127, 11, 127, 11, 255, 
								11, 75, 109, 113, 102, 127, 20, 242, 
								81, 109, 127, 24, 198, 121, 105, 103, 
								127, 5, 136, 167, 109, 127, 6, 103, 
								127, 3, 142, 167, 106
							})]
		[Throws(new string[]
					{
						"net.obteren.xmlreport.AlreadyProcessedException",
						"net.obteren.format.TemplateParseException",
						"net.obteren.env.DataSourceException",
						"net.obteren.tags.TagException",
						"java.lang.IllegalArgumentException",
						"java.io.IOException",
						"net.obteren.xmlreport.SetupException",
						"net.obteren.env.OutputLimitationException"
					})]
		private void convertLiteralChartToWorksheetBacked(ElementChart chart, string refFile)
		{
			// Names the workbook after the chart id so that each chart in the document gets its
			// own data file.
			string xlsxFilename = ChartParser.CHART_TAG_WORKSHEET_NAME_PREFIX + chart.getChartId().ToString() + ".xlsx";
			LoadStream @is = SystemWrapper.loadResource("chart1_onlyXlsx.xml.rels", 31);
			string rels = IOUtils.toString(@is.getStream(), "UTF8");
			@is.close();
			// Swaps the placeholder workbook name in the template rels for the generated name, so
			// the rels point at the workbook stored below.
			rels = rels.Replace("EmptyOneWorksheet.xlsx", xlsxFilename);
			// The rels are keyed by the file name of refFile, which parseChart passes as the
			// computed rels path of this chart.
			chart.setChartRels(new java.io.File(refFile).getName(), rels);
			@is = SystemWrapper.loadResource("EmptyOneWorksheet.xlsx", 31);
			// Stores the blank workbook under rootFolder\embeddings\ with backslash separators,
			// flagged as embedded.
			chart.setExcelDataFile(new java.lang.StringBuilder().append(this.rootFolder).append('\\').append("embeddings").append('\\').append(xlsxFilename).ToString(), IOUtils.toByteArray(@is.getStream()), true);
			@is.close();
			// Takes the type of the first data series of the first graph and falls back to "cat"
			// when the attribute is missing or empty.
			string chartType = chart.getTag().getAttribute(BaseTag.indexProperty("graph{0}-data{1}-type", 0, 0));
			if (StringUtils.isNullOrEmpty(chartType))
			{
				chartType = "cat";
			}
			ThumbnailDataSet.__clinit();
			ThumbnailDataSet dataTh = new ThumbnailDataSet(chart.getTag().getAttribute(BaseTag.indexProperty("graph{0}-type", 0)), chartType);
			chart.setChartData(dataTh);
			PopulateChartXml pop = new PopulateChartXml();
			TinyDocument xmlDoc = TinyDocument.loadFromUtf8String(chart.getChartXml());
			// Adds a c:externalData element with relationship id rId3 and autoUpdate val 0 to the
			// chart root, which ties the chart XML to the attached data file.
			TinyElement eleData = xmlDoc.getRootElement().addElement(ChartConvert.mapNamespaces, "c:externalData").addAttribute(ChartConvert.mapNamespaces, "r:id", "rId3");
			TinyElement eleAut = eleData.addElement(ChartConvert.mapNamespaces, "c:autoUpdate");
			eleAut.addAttribute("val", java.lang.Integer.toString(0));
			// The rewritten XML is stored and the chart is marked populated before populate runs,
			// so populate works on the updated XML.
			chart.updateChartXml(xmlDoc.buildString(false));
			chart.setPopulated(true);
			pop.populate(chart);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
						 	{
								49, 104, 103, 103, 103, 104
							})]
		public ChartParser(OfficeMLParserBase parser, int mode, string rootFolder, ReportProperties properties)
		{
			this.parser = parser;
			this.mode = mode;
			this.rootFolder = rootFolder;
			this.properties = properties;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
                             {
                                 75, 130, 127, 0, 190, 2, 225, 
                                 69, 99, 103, 102, 142, 103, 172, 168, 
                                 131, 115, 105, 101, 210, 110, 120, 114, 
                                 110, 117, 105, 104, 130, 162, 180, 109, 
                                 127, 8, 199, 103, 106, 127, 28, 116, 
                                 103, 190, 110, 120, 99, 99, 117, 110, 
                                 113, 110, 145, 149, 149, 102, 104, 105, 
                                 100, 135, 99, 108, 127, 12, 180, 110, 
                                 127, 22, 121, 116, 130, 127, 2, 141, 
                                 116, 172, 101, 100, 108, 111, 100, 114, 
                                 187, 101, 159, 6, 191, 77, 31, 69, 
                                 98, 255, 33, 72, 229, 60, 98, 114, 
                                 127, 20, 191, 5
                             })]
        [Throws(new string[] {"net.obteren.format.TemplateParseException"})]
        public virtual ElementChartBase parseChart(ElementPict pictOn, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
            // A description that does not parse as a tag leaves tagSource null, and the chart
            // falls back to a native chart.
            ChartTag tagSource = null;
            try
            {
                if (!StringUtils.isNullOrEmpty(pictOn.getDescription()) &&
                    pictOn.getDescription().StartsWith("<wr:chart"))
                {
                    tagSource = (ChartTag)BaseTag.factory(pictOn.getDescription(), 0, true);
                }
            }
            catch (TagException)
            {
            }


            ElementChartBase chart;
            if (tagSource != null)
            {
                chart = ElementChart.factory(pictOn);
                // The tag is cut down to its object attributes before it is attached to the chart.
                tagSource.reduceToObjectAttributes();
                ((ElementChart)chart).setTag(tagSource);
            }
            else
            {
                chart = ElementChartNative.factory(pictOn);
            }
            string rid = attrs.getValue("r:id");
            string chartFile = getChartPartFilename(rid);
            string refFile = null;
            try
            {
                byte[] @in = parser.getZipParser().getFile(chartFile);
                // A missing or empty chart part still yields a chart, with its XML set to null
                // under the part's file name.
                if (@in == null || @in.Length == 0)
                {
                    TRAP.trap();
                    chart.setChartXml(FileUtils.filename(chartFile), null);
                }
                else
                {
                    TinyDocument x = TinyDocument.load(new java.io.ByteArrayInputStream(@in));
                    // Uses the first c:f formula that yields a sheet name as the data sheet name;
                    // the break keeps later formulas from overwriting it.
                    TinyList eles = x.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "//c:f");
                    for (java.util.Iterator it = eles.iterator(); it.hasNext();)
                    {
                        TinyElement el = (TinyElement)it.next();
                        string sheetName = ExcelReference.parseFormula(el.getText())[0].getSheetName();
                        if (!StringUtils.isNullOrEmpty(sheetName))
                        {
                            chart.setExcelDataSheetName(sheetName);
                            break;
                        }
                    }
                    chart.setChartXml(FileUtils.filename(chartFile), x.buildString(false));
                    // The tag is merged with the document header and the chart XML only after that
                    // XML has been stored on the chart.
                    if (chart.getTag() is ChartTag)
                    {
                        tagSource = ChartUtils.getCombinedTag(parser.getDocument().getHeader(), (ChartTag)chart.getTag(),
                                                              chart.getChartXml());
                        chart.setTag(tagSource);
                    }
                    // now the rels file
                    chartFile = FileUtils.standardize(chartFile);
                    int off = chartFile.LastIndexOf('\\');
                    string relsFile = chartFile.Substring(0, off) + "\\_rels" + chartFile.Substring(off) + ".rels";
                    byte[] relsBytes = parser.getZipParser().getFile(relsFile);
                    if (relsBytes != null)
                    {
                        chart.setChartRels(new java.io.File(relsFile).getName(),
                                           System.Text.Encoding.UTF8.GetString(relsBytes));
                        TinyDocument rels = TinyDocument.load(new java.io.ByteArrayInputStream(relsBytes));
                        eles = rels.selectNodes("ns", "http://schemas.openxmlformats.org/package/2006/relationships",
                                                "//ns:Relationship");
                        bool isNative = false;
                        for (java.util.Iterator it = eles.iterator(); it.hasNext();)
                        {
                            TinyElement el = (TinyElement)it.next();
                            // refFile follows each target so that a missing-file error can name
                            // the file that was being read.
                            string target = refFile = el.getAttribute("Target");
                            string type = el.getAttribute("Type");
                            // Any target containing ".xlsx" is loaded and parsed as the chart's
                            // data workbook and marks the chart as having its data.
                            if (StringUtils.strContains(target, ".xlsx"))
                            {
                                copyEmbeddedXlsx(target, chart);
                                parseEmbeddedXlsx(chart);
                                isNative = true;
                            }
                            else if (target != null)
                            {
                                // Targets other than workbooks are resolved under
                                // rootFolder/charts/ before they are read from the package.
                                string fullTargetName = refFile =
                                    FileUtils.combine(new java.lang.StringBuilder().append(rootFolder).append("/charts/").ToString(),
                                                      target);
                                byte[] fileBytes = parser.getZipParser().getFile(fullTargetName);
                                if ("http://schemas.openxmlformats.org/officeDocument/2006/relationships/image".Equals(type))
                                {
                                    // The image name gets an extension that matches its bytes and
                                    // is re-rooted under rootFolder; the picture index that the
                                    // parser returns is kept against the relationship Id.
                                    string imageFilename = new java.lang.StringBuilder().append(rootFolder).append('/').append(
                                        ImageHandler.ensureCorrectExtension(fullTargetName, fileBytes).Substring(rootFolder.Length + 1)).ToString();
                                    int iType = parser.addPicture(imageFilename,
                                                                  HtmlImage.stringToTypeNoError(fullTargetName), fileBytes, false);
                                    chart.addReferencedPic(iType, el.getAttribute("Id"));
                                }
                                else
                                {
                                    // Any other target is kept with its bytes and the content type
                                    // the package reports for it.
                                    string contentType = parser.getZipParser().getContentTypeFromPartialName(target);
                                    chart.addReferencedFile(fullTargetName, contentType, fileBytes);
                                }
                            }
                        }
                        // A chart with no workbook target is only logged at debug level; parsing
                        // goes on.
                        if (isNative == false)
                        {
                            if (ChartParser.log.isDebugEnabled())
                            {
                                ChartParser.log.debug("Embedded XLSX data not found for native chart.");
                            }
                        }
                    }
                    else if (parser.getDocument().getHeader().isDocxTemplate() && chart is ElementChart)
                    {
                        // Each failure raised by the conversion is rethrown as a
                        // TemplateParseException with code 2 and the original message.
                        try
                        {
                            convertLiteralChartToWorksheetBacked((ElementChart) chart, relsFile);
                        }
                        catch (SetupException e)
                        {
                            throw new TemplateParseException(e, 2, e.getMessage(), 0);
                        }
                        catch (OutputLimitationException e)
                        {
                            throw new TemplateParseException(e, 2, e.getMessage(), 0);
                        }
                        catch (AlreadyProcessedException e)
                        {
                            throw new TemplateParseException(e, 2, e.getMessage(), 0);
                        }
                        catch (TemplateParseException e)
                        {
                            throw new TemplateParseException(e, 2, e.getMessage(), 0);
                        }
                        catch (DataSourceException e)
                        {
                            throw new TemplateParseException(e, 2, e.getMessage(), 0);
                        }
                        catch (TagException e)
                        {
                            throw new TemplateParseException(e, 2, e.getMessage(), 0);
                        }
                        catch (java.lang.IllegalArgumentException e)
                        {
                            throw new TemplateParseException(e, 2, e.getMessage(), 0);
                        }
                    }
                }
            }
            catch (TinyException e)
            {
                // XML and tag errors are wrapped with the parser's current stack path and element
                // count, so the report points at the position in the document.
                throw new TemplateParseException(e, 2, parser.getStackPath(),
                                                 parser.getNumElements());
            }
            catch (java.io.IOException e)
            {
                // A missing linked file is reported by name with code 3; other I/O errors fall
                // through to the general code 2 wrapper.
                if (e is java.io.FileNotFoundException && !StringUtils.isNullOrEmpty(refFile))
                {
                    throw new TemplateParseException("Linked file: " + refFile + " not found",
                                                     e, 3);
                }
                throw new TemplateParseException(e, 2, parser.getStackPath(),
                                                 parser.getNumElements());
            }
            catch (TagException e)
            {
                throw new TemplateParseException(e, 2, parser.getStackPath(),
                                                 parser.getNumElements());
            }
            return chart;
        }
    }
}
