/*
 * Reads one chart part from an Office package and turns it into a chart element for the document
 * being parsed. parseChart first picks a tagged ElementChart or a native ElementChartNative,
 * depending on whether a chart tag is found for the picture. It then resolves the chart's
 * relationship id to a part path under the root folder and hands both to parseChartPart. That
 * method loads and adjusts the chart XML and reads the chart's own relationships to attach an
 * embedded workbook, images and other files. For a tagged chart in a docx template that has no
 * relationships, it builds a generated workbook and data set instead. The mode and root folder
 * both come from the kind of Office parser given to the constructor, and the path-building steps
 * share them.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
namespace net.obteren.chart.chartml.parse
{
	
	
	public class ChartParser : java.lang.Object
	{
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static net.obteren.env.Logger log;
		/// <summary>
		/// Prefix of the generated workbook name built in convertLiteralChartToWorksheetBacked; a
		/// chart id of 7 gives "Obteren_ChartPreview_7.xlsx".
		/// </summary>
		public const string CHART_TAG_WORKSHEET_NAME_PREFIX = "Obteren_ChartPreview_";
		public const string CHART_GENERATED_WORKSHEET_NAME_PREFIX = "Obteren_ChartData_";
		/// <summary>
		/// inferModeFrom returns these same values as literals, and getChartPartFilename compares
		/// the mode with the literal 2 to tell spreadsheets apart.
		/// </summary>
		internal const int MODE_WORD = 1;
		internal const int MODE_XL = 2;
		internal const int MODE_PPT = 3;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int mode;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string rootFolder;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private net.obteren.format.OfficeMLParserBase parser;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private net.obteren.xmlreport.ReportProperties properties;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{66, 104, 98, 104, 98, 104, 130})]
		private int inferModeFrom(net.obteren.format.OfficeMLParserBase officeParser)
		{
			// Maps the parser type to a mode: 1 for DocxParser, 2 for XlsxParser, 3 for
			// PptxParser. Any other parser throws IllegalArgumentException, so the constructor
			// fails before the remaining fields are set.
			if (officeParser is net.obteren.format.docx.DocxParser)
			{
				return 1;
			}
			if (officeParser is net.obteren.format.xlsx.XlsxParser)
			{
				return 2;
			}

			if (officeParser is net.obteren.format.pptx.PptxParser)
			{
				return 3;
			}

			string message = new java.lang.StringBuilder().append("Unknown parser: ").append(java.lang.Object.instancehelper_getClass(officeParser).getName()).toString();

			throw new java.lang.IllegalArgumentException(message);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{77, 104, 102, 104, 102, 104, 134})]
		private string inferRootFolderFrom(net.obteren.format.OfficeMLParserBase officeParser)
		{
			// Gives the top folder of the package that chart parts live under. It must match
			// inferModeFrom case for case, because both are set together in the constructor.
			if (officeParser is net.obteren.format.docx.DocxParser)
			{
				return "word";
			}
			if (officeParser is net.obteren.format.xlsx.XlsxParser)
			{
				return "xl";
			}
			
			if (officeParser is net.obteren.format.pptx.PptxParser)
			{
				return "ppt";
			}

			string message = new java.lang.StringBuilder().append("Unknown parser: ").append(java.lang.Object.instancehelper_getClass(officeParser).getName()).toString();

			throw new java.lang.IllegalArgumentException(message);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{
			125, 136, 99, 103, 102, 108, 152, 135
		})]
		private net.obteren.document.element.ElementChartBase createElementChart(net.obteren.document.element.ElementPict pict)
		{
			// A chart tag makes a tagged ElementChart whose alt text comes from the tag's
			// chart-alt-text attribute. Without a tag, the chart is kept as a native chart.
			net.obteren.tags.ChartTag chartTag = retrieveChartTag(pict);
			net.obteren.document.element.ElementChartBase chart;
			if (chartTag != null)
			{
				chart = net.obteren.document.element.ElementChart.factory(pict);
				chartTag.reduceToObjectAttributes();
				((net.obteren.document.element.ElementChart) chart).setTag(chartTag);
				((net.obteren.document.element.ElementChart) chart).setDescription(chartTag.getAttribute("chart-alt-text"));
			}
			else
			{
				chart = net.obteren.document.element.ElementChartNative.factory(pict);
			}
			return chart;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{
			160, 228, 127, 13, 118, 127, 11, 106
		})]
		private string getChartPartFilename(string relationshipId)
		{
			// Spreadsheets resolve the id through the drawing relationships, while word and
			// presentation documents use the part relationships.
			java.lang.StringBuilder target = mode != 2 ? new java.lang.StringBuilder(parser.getZipParser().getPartRelationship(relationshipId).getTarget()) : new java.lang.StringBuilder(parser.getZipParser().getDrawRelationships(relationshipId).getTarget());

			while (true)
			{
				
				// Strips every leading '.', '/' or '\' so that relative targets join cleanly; for
				// example, "../charts/chart1.xml" in a docx becomes "charts/chart1.xml" and then
				// "word/charts/chart1.xml".
				if (target.length() <= 0 || target.charAt(0) != '.' && target.charAt(0) != '/' && target.charAt(0) != '\\')
				{
					break;
				}
				
				target.deleteCharAt(0);
			}

			return new java.lang.StringBuilder().append(rootFolder).append('/').append(target.toString()).toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		    {
			    "net.obteren.format.TemplateParseException"
		    })]
		[LineNumberTable(new byte[]{
			160, 116, 130, 114, 103, 101, 146, 108,
			146, 104, 104, 199, 211, 104, 191, 34,
			31, 28, 98, 223, 26, 104, 106, 127,
			28, 116, 103, 190, 110, 120, 99, 99,
			117, 110, 112, 110, 145, 149, 149, 102,
			104, 105, 100, 135, 99, 108, 127, 11,
			180, 110, 127, 22, 121, 116, 162, 116,
			172, 101, 100, 108, 111, 100, 114, 187,
			159, 11, 191, 68, 31, 42, 98, 255,
			19, 72, 229, 60, 98, 113, 127, 19,
			159, 5
		})]
		private net.obteren.document.element.ElementChartBase parseChartPart(string partName, net.obteren.document.element.ElementChartBase chart)
		{
			// Holds the last relationship target seen, so a missing linked file can be named in
			// the error thrown at the end.
			string linkedFile = null;
			
			try
			{
				byte[] chartBytes = parser.getZipParser().getFile(partName);
				
				// A missing or empty part still records the file name, with null XML, and returns
				// early without reading relationships.
				if (chartBytes == null || chartBytes.Length == 0)
				{
					net.obteren.env.TRAP.trap();
					chart.setChartXml(net.obteren.util.FileUtils.filename(partName), null);
					return chart;
				}

				net.obteren.env.xml.TinyDocument chartDoc = net.obteren.env.xml.TinyDocument.load(new java.io.ByteArrayInputStream(chartBytes));
				// Separators are fixed on the loaded document, but the check reads the raw UTF-8
				// text, because the loaded tree does not show the newline inside the element.
				fixDocSeparator(chartDoc, java.lang.String.newhelper(chartBytes, java.nio.charset.StandardCharsets.UTF_8));
				string sheetName = findWorksheetName(chartDoc);
				
				if (!net.obteren.util.StringUtils.isNullOrEmpty(sheetName))
				{
					chart.setExcelDataSheetName(sheetName);
				}
				
				// The chart XML is stored after the separator fix and sheet-name lookup, so the
				// stored string includes the marker text.
				chart.setChartXml(net.obteren.util.FileUtils.filename(partName), chartDoc.buildString(false));
				
				try
				{
					string chartXml = chart.getChartXml();
					// This second parse runs a ChartXmlHandler over the stored XML. A failure that
					// maps to a java.lang.Exception is only logged, and any other exception is
					// rethrown.
					net.obteren.env.xml.TinyReadDocument.parse(new java.io.ByteArrayInputStream(java.lang.String.instancehelper_getBytes(chartXml)), new ChartXmlHandler(parser.getDocument(), parser.getProc()));
				}
				catch (System.Exception ex)
				{
					java.lang.Exception mapped = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					if (mapped == null)
					{
						throw;
					}
					log.error("Failed to parse chart xml to verify features.", mapped);
				}

				partName = net.obteren.util.FileUtils.standardize(partName);
				
				// The relationships part sits beside the chart in a _rels folder; for example, if
				// the standardized name is "word\charts\chart1.xml", the lookup uses
				// "word\charts\_rels\chart1.xml.rels". The split uses the last backslash (char
				// 92).
				int separatorIndex = java.lang.String.instancehelper_lastIndexOf(partName, 92);
				string relsName = new java.lang.StringBuilder().append(java.lang.String.instancehelper_substring(partName, 0, separatorIndex)).append("\\_rels").append(java.lang.String.instancehelper_substring(partName, separatorIndex)).append(".rels").toString();
				
				byte[] relsBytes = parser.getZipParser().getFile(relsName);
				
				if (relsBytes != null)
				{
					chart.setChartRels(new java.io.File(relsName).getName(), java.lang.String.newhelper(relsBytes, java.nio.charset.StandardCharsets.UTF_8));
					net.obteren.env.xml.TinyDocument relsDoc = net.obteren.env.xml.TinyDocument.load(new java.io.ByteArrayInputStream(relsBytes));
					net.obteren.env.xml.TinyList relationships = relsDoc.selectNodes("ns", "http://schemas.openxmlformats.org/package/2006/relationships", "//ns:Relationship");
					bool xlsxFound = false;
					java.util.Iterator iterator = relationships.iterator();

					while (true)
					{
						
						if (!iterator.hasNext())
						{
							break;
						}
						
						net.obteren.env.xml.TinyElement relationship = (net.obteren.env.xml.TinyElement) iterator.next();
						// Every target, including .xlsx ones, overwrites linkedFile, so an error
						// message names the most recent relationship.
						string target = linkedFile = relationship.getAttribute("Target");
						string type = relationship.getAttribute("Type");

						// Any target containing ".xlsx" is treated as the chart's data workbook.
						// It is copied first and then parsed, because parseEmbeddedXlsx reads the
						// bytes that copyEmbeddedXlsx stores on the chart.
						if (net.obteren.util.StringUtils.strContains(target, ".xlsx"))
						{
							copyEmbeddedXlsx(target, chart);
							parseEmbeddedXlsx(chart);
							
							xlsxFound = true;
						}
						else if (target != null)
						{
							string path = linkedFile = net.obteren.util.FileUtils.combine(new java.lang.StringBuilder().append(rootFolder).append("/charts/").toString(), target);
							byte[] data = parser.getZipParser().getFile(path);

							if (java.lang.String.instancehelper_equals("http://schemas.openxmlformats.org/officeDocument/2006/relationships/image", type))
							{
								// Drops the first rootFolder length plus one characters of the
								// extension-corrected path and prefixes rootFolder and "/". This
								// assumes the path starts with the root folder and one separator.
								string picName = new java.lang.StringBuilder().append(rootFolder).append("/").append(java.lang.String.instancehelper_substring(net.obteren.env.image.ImageHandler.ensureCorrectExtension(path, data), java.lang.String.instancehelper_length(rootFolder) + 1)).toString();
								int picIndex = parser.addPicture(
									picName, net.obteren.format.htm.HtmlImage.stringToTypeNoError(path), data,
									false);
								// The picture index from the parser is linked to the relationship
								// Id, so the chart can map its image references to document
								// pictures.
								chart.addReferencedPic(picIndex, relationship.getAttribute("Id"));
							}
							else
							{
								// Files that are neither workbooks nor images are kept with their
								// content type and raw bytes.
								string contentType = parser.getZipParser().getContentTypeFromPartialName(target);
								chart.addReferencedFile(path, contentType, data);
							}
						}
					}
					
					// A missing workbook is not an error. It is only logged at debug level.
					if (!xlsxFound)
					{
						if (log.isDebugEnabled())
						{
							log.debug("Embedded XLSX data not found for native chart.");
						}
					}
				}
				else if (parser.getDocument().getHeader().isDocxTemplate() && chart is net.obteren.document.element.ElementChart)
				{
					try
					{
						// Only a tagged chart in a docx template, with no relationships part, gets
						// a generated workbook. The listed setup, tag and data exceptions are
						// rewrapped as TemplateParseException of the parse-error type.
						convertLiteralChartToWorksheetBacked((net.obteren.document.element.ElementChart) chart, relsName);
					}
					catch (System.Exception ex) when (ex is net.obteren.xmlreport.SetupException
						|| ex is net.obteren.env.OutputLimitationException
						|| ex is net.obteren.xmlreport.AlreadyProcessedException
						|| ex is net.obteren.format.TemplateParseException
						|| ex is net.obteren.env.DataSourceException
						|| ex is net.obteren.tags.TagException
						|| ex is java.lang.IllegalArgumentException)
					{
						throw new net.obteren.format.TemplateParseException(ex, net.obteren.format.TemplateParseException.TYPE_PARSE_ERROR, java.lang.Throwable.instancehelper_getMessage(ex), 0);
					}
				}
			}
			catch (System.Exception ex) when (ex is net.obteren.env.xml.TinyException || ex is java.io.IOException)
			{
				// A FileNotFoundException becomes a file-not-found error naming the linked file,
				// but only once some relationship target has been seen. Other XML and IO failures
				// become parse errors carrying the parser's stack path and element count.
				if (ex is java.io.FileNotFoundException && !net.obteren.util.StringUtils.isNullOrEmpty(linkedFile))
				{
					string message = new java.lang.StringBuilder().append("Linked file: ").append(linkedFile).append(" not found").toString();
					throw new net.obteren.format.TemplateParseException(message, ex, net.obteren.format.TemplateParseException.TYPE_FILE_NOT_FOUND);
				}
				
				throw new net.obteren.format.TemplateParseException(ex, net.obteren.format.TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), parser.getNumElements());
			}
			
			return chart;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{
			160, 75, 109, 140
		})]
		private net.obteren.tags.ChartTag retrieveChartTag(net.obteren.document.element.ElementPict pict)
		{
			// A tag already attached to the picture wins. Otherwise the picture description is
			// tried as tag text.
			if (pict.getTag() is net.obteren.tags.ChartTag)
			{
				return (net.obteren.tags.ChartTag) pict.getTag();
			}

			return buildChartTag(pict.getDescription());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		                 {
			                 160, 83, 117, 191, 1, 34, 129
		                 })]
		private net.obteren.tags.ChartTag buildChartTag(string description)
		{
			try
			{
				// Only descriptions beginning with "<wr:chart" are parsed. A TagException is
				// swallowed, so bad tag text yields null and the chart is treated as native.
				if (!net.obteren.util.StringUtils.isNullOrEmpty(description) && java.lang.String.instancehelper_startsWith(description, "<wr:chart"))
				{
					return (net.obteren.tags.ChartTag) net.obteren.tags.BaseTag.factory(description, 0, true);
				}
			}

			catch (net.obteren.tags.TagException)
			{
			}

			return null;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		                 {
			                 160, 97, 118, 98, 102, 114, 109, 106, 113, 101,
			                 111, 130, 110, 140, 101
		                 })]
		private void fixDocSeparator(net.obteren.env.xml.TinyDocument doc, string xml)
		{
			net.obteren.env.xml.TinyList nodes = doc.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "//c:separator");
			int fromIndex = 0;
			// The elements and the raw text occurrences are paired in order, with each search
			// starting one character past the previous start tag.
			string tag = "<c:separator>";
			java.util.Iterator iterator = nodes.iterator();

			while (true)
			{
				
				if (!iterator.hasNext())
				{
					break;
				}
				
				net.obteren.env.xml.TinyElement tinyElement = (net.obteren.env.xml.TinyElement) iterator.next();
				int tagPos = java.lang.String.instancehelper_indexOf(xml, tag, fromIndex);
				int separatorEnd = java.lang.String.instancehelper_indexOf(xml, "</c:separator>", tagPos + 1);
				fromIndex = tagPos + 1;
				
				// Only short bodies qualify. The limit is the tag length, 13, plus 5, so the
				// closing tag may start at most 18 characters after the opening tag.
				if (separatorEnd - tagPos > java.lang.String.instancehelper_length(tag) + 5)
				{
					continue;
				}
				
				// For example, "<c:separator>\n</c:separator>" gives a gap of 14 and a newline
				// just before the closing tag, so the element text becomes "%WR_NEW_LINE%".
				if (java.lang.String.instancehelper_charAt(xml, separatorEnd - 1) == '\n')
				{
					tinyElement.setText("%WR_NEW_LINE%");
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		                 {
			                 160, 214, 118, 111, 108, 115, 104, 130, 98
		                 })]
		private string findWorksheetName(net.obteren.env.xml.TinyDocument doc)
		{
			net.obteren.env.xml.TinyList nodes = doc.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "//c:f");
			java.util.Iterator iterator = nodes.iterator();

			while (true)
			{
				
				if (!iterator.hasNext())
				{
					break;
				}
				
				net.obteren.env.xml.TinyElement tinyElement = (net.obteren.env.xml.TinyElement) iterator.next();
				// Only the first reference of each c:f formula is checked. The first non-empty
				// sheet name in document order is returned, or "" when none is found.
				string sheetName = net.obteren.util.ExcelReference.parseFormula(tinyElement.getText())[0].getSheetName();
				
				if (!net.obteren.util.StringUtils.isNullOrEmpty(sheetName))
				{
					return sheetName;
				}
			}

			return "";
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		                 {
			                 109, 109, 116, 109, 116, 109, 116, 101
		                 })]
		public virtual bool isSameOpenXml()
		{
			// True when the processor writing the output matches the kind of input parser. An
			// unmatched parser hits the trap and returns false.
			if (parser is net.obteren.format.wordml.WordMLParser)
			{
				return parser.getProc() is net.obteren.xmlreport.ProcessDocx;
			}

			if (parser is net.obteren.format.xlsx.XlsxParser)
			{
				return parser.getProc() is net.obteren.xmlreport.ProcessXlsx;
			}

			if (parser is net.obteren.format.pptx.PptxParser)
			{
				return parser.getProc() is net.obteren.xmlreport.ProcessPptx;
			}
			
			net.obteren.env.TRAP.trap();
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		        {
			        "java.io.IOException"
		        })]
		[LineNumberTable(new byte[]
		                 {
			                 160, 240, 150, 98, 127, 8, 148, 118, 98, 103,
			                 103, 166, 107
		                 })]
		private void copyEmbeddedXlsx(string target, net.obteren.document.element.ElementChartBase chart)
		{
			bool inOpenXmlZipFile;
			byte[] stream;

			// A drive-style path that does not exist on disk is read as a part inside the package,
			// relative to the charts folder. Anything else is opened as an external file.
			if (net.obteren.util.FileUtils.getFileType(target) == net.obteren.util.FileUtils.DRIVE && !new java.io.File(target).exists())
			{
				inOpenXmlZipFile = true;
				target = net.obteren.util.FileUtils.combine(new java.lang.StringBuilder().append(rootFolder).append("/charts/").toString(), target);
				stream = parser.getZipParser().getFile(target);
			}
			else
			{
				net.obteren.env.TRAP.trap((java.lang.String.instancehelper_startsWith(target, "file") ? 0 : 1) != 0);
				inOpenXmlZipFile = false;
				java.io.InputStream inputStream = net.obteren.util.FileUtils.openInputStream(target);
				stream = net.obteren.util.FileUtils.readStream(inputStream);
				inputStream.close();
			}

			// The flag records whether the bytes came from inside the package or from an outside
			// file.
			chart.setExcelDataFile(target, stream, inOpenXmlZipFile);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		        {
			        "java.io.IOException", "net.obteren.env.xml.TinyException"
		        })]
		[LineNumberTable(new byte[]
		                 {
			                 161, 7, 126, 115, 103, 103, 111
		                 })]
		private void parseEmbeddedXlsx(net.obteren.document.element.ElementChartBase chart)
		{
			// Reads the stored workbook bytes as a separate spreadsheet package and stores the
			// parsed document back on the chart under the same file name.
			net.obteren.format.OfficeZipParser officeZipParser = new net.obteren.format.OfficeZipParser(9,  new java.io.ByteArrayInputStream(chart.getExcelDataFileBytes()), properties);
			net.obteren.format.xlsx.XlsxParser xlsxParser = new net.obteren.format.xlsx.XlsxParser(officeZipParser, 0, properties);
			officeZipParser.parse(xlsxParser);
			net.obteren.document.Document document = xlsxParser.getDocument();
			chart.setExcelDataFile(chart.getExcelDataFileName(), document);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		        {
			        "java.io.IOException", "net.obteren.xmlreport.SetupException", "net.obteren.tags.TagException", "net.obteren.env.DataSourceException", "net.obteren.format.TemplateParseException", "net.obteren.xmlreport.AlreadyProcessedException", "net.obteren.env.OutputLimitationException", "java.lang.IllegalArgumentException"
		        })]
		[LineNumberTable(new byte[]
		                 {
			                 161, 16, 127, 11, 127, 11, 255, 11, 75, 109,
			                 113, 102, 127, 20, 242, 81, 109, 127, 24, 198, 121,
			                 105, 103, 127, 5, 136, 167, 109, 127, 6, 103, 127,
			                 3, 142, 167, 106
		                 })]
		private void convertLiteralChartToWorksheetBacked(net.obteren.document.element.ElementChart a, string fileToRewrite)
		{
			string str = new java.lang.StringBuilder().append(CHART_TAG_WORKSHEET_NAME_PREFIX).append(a.getChartId()).append(".xlsx")
			                                           .toString();
			// The relationships template is loaded as a resource, and its placeholder workbook
			// name is replaced with the generated name before being set as the chart's rels.
			net.obteren.xmlreport.LoadStream loadStream = net.obteren.env.SystemWrapper.loadResource("chart1_onlyXlsx.xml.rels", 31);
			string text = org.apache.commons.io.IOUtils.toString(loadStream.getStream(), "UTF8");
			loadStream.close();
			text = text.Replace("EmptyOneWorksheet.xlsx", str);
			a.setChartRels(new java.io.File(fileToRewrite).getName(), text);
			loadStream = net.obteren.env.SystemWrapper.loadResource("EmptyOneWorksheet.xlsx", 31);
			// The empty workbook resource is stored under rootFolder\embeddings\ with the
			// generated name and marked as inside the package.
			a.setExcelDataFile(new java.lang.StringBuilder().append(rootFolder).append("\\embeddings\\")
				                   .append(str).toString(),
				org.apache.commons.io.IOUtils.toByteArray(loadStream.getStream()), true);
			loadStream.close();
			// The data type is read from the tag's first graph and first data entry, and an empty
			// value falls back to "cat".
			string dataType = a.getTag().getAttribute(net.obteren.tags.BaseTag.indexProperty("graph{0}-data{1}-type", 0, 0));
			if (net.obteren.util.StringUtils.isNullOrEmpty(dataType))
			{
				dataType = "cat";
			}

			net.obteren.chart.datasource.thumbnail.ThumbnailDataSet dataSet = new net.obteren.chart.datasource.thumbnail.ThumbnailDataSet(a.getTag().getAttribute(net.obteren.tags.BaseTag.indexProperty("graph{0}-type", 0)), dataType);
			a.setChartData(dataSet);
			PopulateChartXml populateChartXml = new PopulateChartXml();
			net.obteren.env.xml.TinyDocument tinyDocument = net.obteren.env.xml.TinyDocument.loadFromUtf8String(a.getChartXml());
			// Adds c:externalData with r:id "rId3" and a c:autoUpdate child whose val is 0 to the
			// chart root, then writes the result back before population.
			net.obteren.env.xml.TinyElement addAttribute = tinyDocument.getRootElement().addElement(ChartConvert.mapNamespaces, "c:externalData").addAttribute(ChartConvert.mapNamespaces, "r:id", "rId3");
			addAttribute.addElement(ChartConvert.mapNamespaces, "c:autoUpdate").addAttribute("val", java.lang.Integer.toString(0));
			a.updateChartXml(tinyDocument.buildString(false));
			a.setPopulated(true);
			// Population runs last, once the data set, rels, workbook and updated XML are on the
			// element.
			populateChartXml.populate(a);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		                 {
			                 58, 104, 103, 109, 109, 108
		                 })]
		public ChartParser(net.obteren.format.OfficeMLParserBase parser)
		{
			// The parser is stored first. Mode and root folder both derive from its type, and the
			// report properties come from the same parser.
			this.parser = parser;
			mode = inferModeFrom(parser);
			rootFolder = inferRootFolderFrom(parser);
			properties = parser.getProperties();
		}

		internal virtual int getMode()
		{
			return mode;
		}

		internal virtual net.obteren.xmlreport.ReportProperties getProperties()
		{
			return properties;
		}

		internal virtual string getRootFolder()
		{
			return rootFolder;
		}

		public virtual net.obteren.format.OfficeMLParserBase getOfficeMLParser()
		{
			return parser;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		        {
			        "net.obteren.format.TemplateParseException"
		        })]
		[LineNumberTable(new byte[]
		                 {
			                 120, 104
		                 })]
		public virtual net.obteren.document.element.ElementChartBase parseChart(net.obteren.document.element.ElementPict pictOn, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attrs)
		{
			// The element kind must be chosen before the part is parsed, because parseChartPart
			// converts only tagged ElementChart instances. The part path comes from the r:id
			// attribute.
			net.obteren.document.element.ElementChartBase elementChartBase = createElementChart(pictOn);
			return parseChartPart(getChartPartFilename(attrs.getValue("r:id")), elementChartBase);
		}

		[LineNumberTable(52)]
		static ChartParser()
		{
			// One logger is shared by all instances and is used for verify-parse failures and the
			// missing-workbook debug note.
			log = net.obteren.env.Logger.getLogger(ClassLiteral<ChartParser>.@Value);
		}
	}
}
