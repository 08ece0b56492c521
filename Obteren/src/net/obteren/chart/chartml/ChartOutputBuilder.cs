using System;
using Logger = net.obteren.env.Logger;
using FileUtils = net.obteren.util.FileUtils;
using StringUtils = net.obteren.util.StringUtils;
using ElementPict = net.obteren.document.element.ElementPict;
using ElementChartBase = net.obteren.document.element.ElementChartBase;
using ElementTable = net.obteren.document.element.table.ElementTable;
using BaseXmlProperty = net.obteren.document.xml.BaseXmlProperty;
using TinyDocument = net.obteren.env.xml.TinyDocument;
using TinyElement = net.obteren.env.xml.TinyElement;
using ProcessReport = net.obteren.xmlreport.ProcessReport;
using ProcessXlsx = net.obteren.xmlreport.ProcessXlsx;
using SetupException = net.obteren.xmlreport.SetupException;
using ContentTypeAndFileContents = net.obteren.format.ContentTypeAndFileContents;
using RelationshipsPart = net.obteren.format.RelationshipsPart;
using Document = net.obteren.document.Document;

namespace net.obteren.chart.chartml
{

	/// <summary>
	/// Called on a second pass to do the ChartML->pict conversion when they do PDF or RTF. This is a complex
	/// conversion since we need to generate the pict directly from a stream.
	/// </summary>

	public class ChartOutputBuilder
	{

		/// <summary>
		/// target for all relationships back to the root.
		/// </summary>
		private string rootFilename;

		/// <summary>
		/// root directory for all files.
		/// </summary>
		private string rootTarget;

		/// <summary>
		/// document we get the chart and the arguments from.
		/// </summary>
		private ProcessReport report;

		/// <summary>
		/// document we get the chart and the arguments from.
		/// </summary>
		private Document document;

		/// <summary>
		/// namespace prefixes used when reading and writing the chart xml.
		/// </summary>
		private static java.util.HashMap mapNamespaces;

		private static Logger log;

		/// <summary>
		/// The prefixes here are the ones used in the XPath and element names below; "r2" is the
		/// package relationships namespace, which has no prefix in .rels files.
		/// </summary>
		static ChartOutputBuilder()
		{
			log = Logger.getLogger(typeof(ChartOutputBuilder));
			mapNamespaces = new java.util.HashMap();
			mapNamespaces.put("r2", "http://schemas.openxmlformats.org/package/2006/relationships");
			mapNamespaces.put("a", "http://schemas.openxmlformats.org/drawingml/2006/main");
			mapNamespaces.put("c", "http://schemas.openxmlformats.org/drawingml/2006/chart");
			mapNamespaces.put("c16r2", "http://schemas.microsoft.com/office/drawing/2015/06/chart");
			mapNamespaces.put("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
		}

		/// <summary>
		/// constructor. all values must be valid.
		/// </summary>
		/// <param name="report">ProcessReport that is actually doing the processing. </param>
		/// <param name="document">the processed report document. </param>
		public ChartOutputBuilder(ProcessReport report, Document document)
		{
			this.report = report;
			this.document = document;

			// rootFilename is the top package folder for generated parts; rootTarget is the prefix
			// for relationship targets written from a chart's .rels.
			if (report.isReportTypePpt())
			{
				rootFilename = "ppt";
				rootTarget = "../";
			}
			else if (report.isReportTypeExcel())
			{
				this.rootTarget = this.rootFilename = "xl";
			}
			else
			{
				rootFilename = "word";
				rootTarget = "../";
			}
		}

		/// <summary>
		/// Makes the chart and all the graphics associated with it unique by giving the chart a new id.
		/// This is used by the running of the loop tag to create new copies of the chart on the fly.
		/// Note that the chart's contents are modified.
		/// </summary>
		/// <param name="chart">chart to make unique. Note that this is modified. </param>
		/// <param name="newId">new id of the chart (should be unique). </param>
		/// <param name="existingReferencedFiles">Array of referenced document filenames already in use. we don't want to overwrite them.</param>
		/// <param name="existingDataFiles">Array of Excel files in (Excel only) already in use. we don't want to overwrite them.</param>
		public virtual void makeChartUnique(ElementChartBase chart, int newId, java.util.List existingReferencedFiles, java.util.List existingDataFiles)
		{
			var oldId = chart.getChartId();
			if (oldId.Length == 0) 
				return;

			var idString = Convert.ToString(newId);

			// assign each referenced file a new name (could have been done when we imported it, but this can
			// be modified).
			java.util.ArrayList newReferencedList = new java.util.ArrayList();
			for (java.util.Iterator it = chart.getReferencedFiles().iterator(); it.hasNext(); )
			{
				ContentTypeAndFileContents cfc = (ContentTypeAndFileContents) it.next();
				var newName = makeUniqueFilename(cfc.getPartName(), oldId, idString, existingReferencedFiles);
				newReferencedList.add(new ContentTypeAndFileContents(newName, cfc.getContentType(), cfc.getFileContents()));

				// Relationship targets hold only the file name, not the part path, so the match is
				// done on the text after the last '/'.
				var oldTarget = cfc.getPartName().Substring(cfc.getPartName().LastIndexOf('/') + 1);
				var newTarget = newName.Substring(newName.LastIndexOf('/') + 1);
				updateRelationshipByTarget(chart, oldTarget, newTarget);
			}
			chart.setReferencedFiles(newReferencedList);

			// update .rels file for the chart.			
			var newChartRelsFile = $"chart{newId}.xml.rels";
			chart.setChartRels(newChartRelsFile, chart.getChartRelsXmlString());
			chart.setChartXml($"chart{newId}.xml", chart.getChartXml());

			// Only an embedded workbook travels with the chart; a linked external workbook keeps
			// its name and relationship.
			if (chart.isWorkbookData() && chart.isExcelWorkbookIsEmbeded())
			{
				var newFilename = makeUniqueFilename(chart.getExcelDataFileName(), oldId, idString, existingDataFiles);
				var oldTarget = FileUtils.filename(chart.getExcelDataFileName());
				chart.setExcelDataFileName(newFilename);
				// Found by relationship type, not target, because there is only one package link
				// per chart and its target may carry a path.
				updateRelationshipByType(chart, "http://schemas.openxmlformats.org/officeDocument/2006/relationships/package", oldTarget, FileUtils.filename(newFilename));
			}
		}

		/// <summary>
		/// called it we need to generate a worksheet to hold the chart data and, in the .rels, point the
		/// chart to it.
		/// </summary>
		/// <param name="chart">the chart that we are setting up the Excel workshet for.</param>
		public virtual void createExcelDataFile(ElementChartBase chart)
		{
			try
			{
				var oldFile = chart.getExcelDataFileName();

				// used to put data in Excel? get the worksheet xml to feed to the chart for it's data
				var importStream = net.obteren.env.SystemWrapper.loadResource("EmptyOneWorksheet.xlsx", 31);
				net.obteren.chart.chartml.ChartOutputBuilder.MyProcessXlsx subReport = new MyProcessXlsx(importStream.getStream());
				subReport.processSetup(16393);
				subReport.setDataTable(chart.getExcelDataSheetName(), chart.getDataTable());
				subReport.processComplete();
				var relFile = $@"embeddings\{chart.getExcelDataSheetName()}.xlsx";
				// The data file is stored under the root folder with '\' separators; the
				// relationship target below takes '/' instead when rootTarget ends in '/'.
				chart.setExcelDataFile(rootFilename + '\\' + relFile, ((java.io.ByteArrayOutputStream) subReport.getReport()).toByteArray(), true);
				importStream.close();

				// fix it's .rels file.
				if (!StringUtils.isNullOrEmpty(chart.getChartRelsXmlString()))
				{
					var rels = TinyDocument.loadFromUtf8String(chart.getChartRelsXmlString());
					// With no previous data file there is no relationship to repoint, so the .rels
					// is left as is and the fresh .rels below is not written.
					if (string.IsNullOrEmpty(oldFile))
						return;

					// Both '/' and '\' are stripped, since the old name may come in either form,
					// leaving only the bare file name for the contains() match.
					var fpos = oldFile.LastIndexOf('/');
					if (fpos >= 0)
						oldFile = oldFile.Substring(fpos + 1);
					fpos = oldFile.LastIndexOf('\\');
					if (fpos >= 0)
						oldFile = oldFile.Substring(fpos + 1);
					var xpath = $"r2:Relationship[contains(@Target, '{oldFile}')]";
					TinyElement rel = (TinyElement) rels.getRootElement().selectSingleNode(mapNamespaces, xpath);
					if (rel == null)
					{
						net.obteren.env.TRAP.trap();
					}
					else
					{
						// In Word and PowerPoint the target is relative ("../embeddings/x.xlsx");
						// for Excel rootTarget is "xl" with no slash, so the separator is left as
						// built.
						if (rootTarget.EndsWith("/", StringComparison.Ordinal))
						{
							relFile = relFile.Replace('\\', '/');
						}
						rel.addAttribute("Target", rootTarget + relFile);

						chart.setChartRels(chart.getChartRelsFilename(), rels.buildString(false));
					}
					// A chart that already had a .rels ends here; the block after the try only
					// runs for charts with no .rels, giving them a new one.
					return;
				}
			}
			catch (SetupException e)
			{
				net.obteren.env.ObterenException we = e;
				throw new java.io.IOException(we.getMessage(), we);
			}
			catch (net.obteren.xmlreport.AlreadyProcessedException e)
			{
				net.obteren.env.ObterenException we = e;
				throw new java.io.IOException(we.getMessage(), we);
			}
			catch (net.obteren.format.TemplateParseException e)
			{
				net.obteren.env.ObterenException we = e;
				throw new java.io.IOException(we.getMessage(), we);
			}
			catch (net.obteren.tags.TagException e)
			{
				net.obteren.env.ObterenException we = e;
				throw new java.io.IOException(we.getMessage(), we);
			}
			catch (net.obteren.env.OutputLimitationException e)
			{
				net.obteren.env.ObterenException we = e;
				throw new java.io.IOException(we.getMessage(), we);
			}
			catch (net.obteren.env.DataSourceException e)
			{
				net.obteren.env.ObterenException we = e;
				throw new java.io.IOException(we.getMessage(), we);
			}

			try
			{
				var id = chart.getChartId();
				// The fresh .rels holds a single relationship, rId1, and the c:externalData
				// element added below must use that same id.
				var rels = "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">\n" +
					"<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/package\" Target=\"../embeddings/" + chart.getExcelDataSheetName() + ".xlsx\"/>\n" +
					"</Relationships>";
				chart.setChartRels("chart" + id + ".xml.rels", rels);

				var xmlApp = TinyDocument.loadFromUtf8String(chart.getChartXml());
				// The externalData element is appended as the last child of the chart root.
				var rawExtData = xmlApp.getRootElement().addElement(mapNamespaces, "c:externalData");
				rawExtData.addAttribute(mapNamespaces, "r:id", "rId1");
				chart.updateChartXml(xmlApp.buildString(false));
			}
			catch (net.obteren.xmlreport.SetupException e)
			{
				net.obteren.env.ObterenException we = e;
				throw new java.io.IOException(we.getMessage(), we);
			}
			catch (net.obteren.xmlreport.AlreadyProcessedException e)
			{
				net.obteren.env.ObterenException we = e;
				throw new java.io.IOException(we.getMessage(), we);
			}
			catch (net.obteren.format.TemplateParseException e)
			{
				net.obteren.env.ObterenException we = e;
				throw new java.io.IOException(we.getMessage(), we);
			}
			catch (net.obteren.tags.TagException e)
			{
				net.obteren.env.ObterenException we = e;
				throw new java.io.IOException(we.getMessage(), we);
			}
			catch (net.obteren.env.OutputLimitationException e)
			{
				net.obteren.env.ObterenException we = e;
				throw new java.io.IOException(we.getMessage(), we);
			}
			catch (net.obteren.env.DataSourceException e)
			{
				net.obteren.env.ObterenException we = e;
				throw new java.io.IOException(we.getMessage(), we);
			}
		}

		/// <summary>
		/// converts a chart to a Pict that we can insert into a Word, RTF or PPT document. This is a complex
		/// conversion since we need to generate the pict directly from a stream.
		/// </summary>
		/// <param name="chart">the chart that we are converting to a pict.</param>
		/// <param name="width">width (in twips) of the chart. </param>
		/// <param name="height">height (in twips) of the chart. </param>
		/// <returns> the ElementPict object.</returns>
		/// <throws>DataSourceException if error with the data, IOException, TinyException or TemplateParseException if we can't run the chart.</throws>
		public virtual ElementPict convertToPict(ElementChartBase chart, int width, int height)
		{
			// Zero or negative sizes fall back to the chart's own size, so callers can pass 0 to
			// mean "as designed".
			if (width <= 0)
				width = chart.getWidth();
			if (height <= 0)
				height = chart.getHeight();

			var renderType = report.getChartRenderType();
			var source = report.getChartProvider().buildChart(chart, chart.getChartData(), width, height, report.getLocale(), document.getHeader().getTheme(), renderType, document.getHeader()).getStream();

			// Temporary files made for the chart are deleted only after the picture stream is
			// built, since the render may still read them. A failed delete is ignored.
			for (java.util.Iterator it = chart.getFilesToRemove().iterator(); it.hasNext(); )
			{
				java.io.File toDelete = (java.io.File) it.next();
				toDelete.delete();
			}

			return new ElementPict(document.getHeader(), source, chart, renderType);
		}

		/// <summary>
		/// Create a unique worksheet filename. We cannot have the same worksheet name twice in a book.
		/// </summary>
		/// <param name="sheetName">initial document filename.</param>
		/// <param name="oldId">base chart id.</param>
		/// <param name="idString">new id that need to be added.</param>
		/// <param name="existingFiles">list of names already on this report.</param>
		/// <returns> the new unique document filename.</returns>
		private static String makeUniqueFilename(String sheetName, String oldId, 
			String idString, java.util.List existingFiles)
		{
			// First try is the plain id swap, e.g. "sheet3.xlsx" with old id "3" and new id "7"
			// gives "sheet7.xlsx"; it is kept only if no other copy of the report has claimed it
			// yet.
			var uniqueName = sheetName.Replace(oldId, idString);
			if (!existingFiles.contains(uniqueName))
			{
				existingFiles.add(uniqueName);
				return uniqueName;
			}

			// The name had the old id and a clash, so count upward from the trailing digits before
			// the extension. Assumes the name has a '.'; without one Substring(-1) throws.
			var dotPos = sheetName.LastIndexOf('.');
			var ext = sheetName.Substring(dotPos);

			var pos = dotPos - 1;
			while ((pos >= 0) && java.lang.Character.isDigit(sheetName[pos]))
				pos--;
			var wsName = sheetName.Substring(0, pos + 1);
			// With trailing digits the count restarts from them, not from the new id.
			// "sheet3.xlsx" that clashes tries "sheet3.xlsx", then "sheet4.xlsx", and so on; with
			// no digits it starts from idString, which must then parse as an integer.
			if (pos < dotPos - 1)
				idString = sheetName.Substring(pos + 1, dotPos - (pos + 1));
			var id = java.lang.Integer.parseInt(idString);

			do 
			{
				uniqueName = wsName + (id++) + ext;
			} while (existingFiles.contains(uniqueName));
			// Every name handed out is added to the shared list, so later copies in the same loop
			// never pick it again.
			existingFiles.add(uniqueName);
			return uniqueName;

		}

		/// <summary>
		/// for a .rels file fix the target to match the new sheet name.
		/// </summary>
		/// <param name="chart">chart we are updating.</param>
		/// <param name="oldTarget">original target (without any path). we are replacing it.</param>
		/// <param name="newTarget">new target (without any path).</param>
		private static void updateRelationshipByTarget(ElementChartBase chart, string oldTarget, string newTarget)
		{
			if (chart.getChartRelsXmlString() == null)
				return;
			var rels = (RelationshipsPart) BaseXmlProperty.createFromXml(chart.getChartRelsXmlString(), typeof (RelationshipsPart));

			var rel = rels.getRelationshipByPartialTarget(oldTarget);
			if (rel == null)
				return;

			rel.setTarget(rel.getTarget().Replace(oldTarget, newTarget));
			updateRelationshipPartXml(chart, rels);
		}

		/// <summary>
		/// for a .rels file, find the relationship by type.
		/// </summary>
		/// <param name="chart">chart we are updating.</param>
		/// <param name="type">relationship type to match.</param>
		/// <param name="oldTarget">original target (without any path). we are replacing it.</param>
		/// <param name="newTarget">new target (without any path).</param>
		private static void updateRelationshipByType(ElementChartBase chart, string type, string oldTarget, string newTarget)
		{
			if (chart.getChartRelsXmlString() == null)
				return;
			var rels = (RelationshipsPart) BaseXmlProperty.createFromXml(chart.getChartRelsXmlString(), typeof (RelationshipsPart));

			var rel = rels.getRelationshipByType(type);
			if (rel == null)
				return;

			rel.setTarget(rel.getTarget().Replace(oldTarget, newTarget));
			updateRelationshipPartXml(chart, rels);
		}

		/// <summary>
		/// saves a relationship part back to a chart xml.
		/// </summary>
		/// <param name="chart">chart we are updating.</param>
		/// <param name="rels">relationship part object to save</param>
		private static void updateRelationshipPartXml(ElementChartBase chart, RelationshipsPart rels)
		{
			var relXml = rels.generateOpenXML().buildString(false);
			chart.setChartRels(chart.getChartRelsFilename(), relXml);
		}

		public class MyProcessXlsx : ProcessXlsx {
			internal MyProcessXlsx(java.io.InputStream inStream):base(inStream) {
			}
		
			/// <summary>
			/// Assumes the template body holds the worksheet first and a placeholder at index 1
			/// that can be replaced.
			/// </summary>
			internal virtual void setDataTable(String sheetName, ElementTable table) {
				((net.obteren.document.element.excel.ElementWorksheet)(object)docToken.getBody().getFirst()).setName(sheetName);
				docToken.getBody().set(1, table);
			}
		}

	}
}
