/*
 * Imports a child template into the master document that the data processor is building, at the
 * current tag position in the master. process loads the child, then prepare strips empty
 * paragraphs, applies section-break and header rules, adds import markers and maps the child's
 * pictures, embeds, footnotes, fonts, lists, styles, themes and spreadsheet formats to the
 * master's indexes. importTemplate then passes each child element to the processor's visit method,
 * and finish closes the master paragraph that the import split. The startingMasterPara field
 * carries the split paragraph from prepareMaster to finishMaster, so the steps have to run in that
 * order. mergePodDocument is a shorter path that strips and visits without any index mapping.
 */
using System;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.table;
using net.obteren.document.element.excel;
using net.obteren.document.element.word;
using net.obteren.document.element.content_control;
using net.obteren.format;
using net.obteren.tags;
using net.obteren.xmlreport.xsnv;
namespace net.obteren.xmlreport.xsnv.processor
{
	public partial class DocumentImporter : Object
	{
		/// <summary>
		/// The data processor that every step reads and writes through: destination document and
		/// body stack, import stack, nest level, current tag and the visit method that inserts
		/// elements.
		/// </summary>
		private net.obteren.report.data.DataProcessor xsnv;
		/// <summary>
		/// Static, so it is shared by every importer instance. It collects the part names of chart
		/// reference files that have already been added. makeChartColorsAndStylesUnique checks it
		/// to rename clashing style and colour files, and the shown code only ever adds to it.
		/// </summary>
		private static java.util.ArrayList addedChartRefferenceFiles = new java.util.ArrayList();
		/// <summary>
		/// When true, importTemplate logs warnings for theme and conditional table style mismatches
		/// between child and master. It has no other effect.
		/// </summary>
		private bool logParentFormatIssues;
		/// <summary>The paragraph of the master document the import starts in (its text before the import tag).</summary>
		private net.obteren.document.element.ElementPara startingMasterPara;
		private static net.obteren.env.Logger log = net.obteren.env.Logger.getLogger(typeof(DocumentImporter));
		public DocumentImporter(net.obteren.report.data.DataProcessor xsnv)
		{
			// The property is read once here, so a later change to it does not affect an importer
			// that already exists.
			this.logParentFormatIssues = net.obteren.env.ObterenWrapper.getBooleanProperty("log.parent.format.issues");
			this.xsnv = xsnv;
		}

		/// <summary>
		/// Imports the template in data at the master position held by si and returns si, which may
		/// have moved past one paragraph end. When the loaded child body is empty, nothing is
		/// inserted and si comes back unchanged. Equation and table-expansion failures are rethrown
		/// as DataSourceException.
		/// </summary>
		public virtual net.obteren.document.DocIterator process(net.obteren.document.DocIterator si, java.io.InputStream data, string encoding, net.obteren.tags.ImportTag.StripMode stripMode, string sectionWhere, string filename, bool useChildStyles, bool useParentFormat, bool fromTag, bool inline, TemplateImportUtils templateImportUtils, string maintainParentHeaders, bool restoreStateAfterImport)
		{
			try
			{
				// Raised before loading and lowered in the finally block, so the depth is restored
				// even when loading, mapping or visiting throws.
				this.xsnv.incrementImportDepth();
				// The child is parsed against the master's header and current body, so loading
				// already sees the master's context.
				net.obteren.document.Document doc = loadTemplate(data, encoding, fromTag, useChildStyles);
				if (doc.getBody().size() > 0)
				{
					bool xlsxTemplate = isXlsxTemplate(doc);
					net.obteren.document.DocBody destOriginalInsertBody = null;
					net.obteren.document.element.table.ElementTable srcTable = null;
					net.obteren.report.data.CellMerger currentCellMerger = null;
					// Only for an xlsx or xlsm child imported inside a master table with
					// restoreStateAfterImport set. The body stack is copied first, popped out of
					// the table, and restored after the import.
					if (restoreStateAfterImport && xlsxTemplate && this.xsnv.getDestBody().isInsideTable())
					{
						net.obteren.document.DocBody srcOrigBody = this.xsnv.getDestBody();
						// The copy must be taken before popping, because restoreStack later puts
						// this copy back as the destination stack.
						destOriginalInsertBody = srcOrigBody.dup();
						// Pops until the table element is on top. The extra pop below then leaves
						// the table as well.
						while (!srcOrigBody.isTable())
						{
							srcOrigBody.pop();
						}
						//should pop one more, because we are entering this in a tagvisitor, not a ElementBodyVisitorNodes
						srcOrigBody.pop();

						// The processor is also used as a Context. The cell merger of the table
						// currently being expanded is detached for the import and reattached
						// afterwards under the same source table.
						net.obteren.report.data.Context context = (net.obteren.report.data.Context) this.xsnv;
						net.obteren.report.data.expansion.TableForEachExpansionHandler expansionHandler = context.getCurrentTableForEachExpansionHandler();
						if (expansionHandler != null)
						{
							srcTable = expansionHandler.getSrcTable();
							currentCellMerger = context.removeCellMerger(srcTable);
						}
					}

					// The returned map is the child-to-master list index map built by
					// adjustDocuments. It is null when stripping left the child body empty.
					java.util.Map childParentStyleMap = prepare(si, doc, stripMode, sectionWhere, filename, useChildStyles, useParentFormat, templateImportUtils, maintainParentHeaders);

					importTemplate(this.xsnv.getDestDoc(), doc, si, childParentStyleMap, useChildStyles, useParentFormat, inline);
					// finish must run after importTemplate, because it closes the master paragraph
					// that prepare recorded and split.
					finish(stripMode, si);

					if (destOriginalInsertBody != null)
					{
						this.xsnv.getDestBody().restoreStack(destOriginalInsertBody);
						if (srcTable != null)
						{
							((net.obteren.report.data.Context) this.xsnv).restoreCellMerger(srcTable, currentCellMerger);
						}
						// After the stack is restored, a cell can be the last destination element.
						// In that case the master's pending paragraph end is consumed here so that
						// it is not applied to the cell.
						if ((this.xsnv.getDestBody().getLast() is ElementCell) && (si.peek() is ElementParaEnd))
						{
							si.next();
						}
					}

					// A child made of one empty or single-line paragraph returns early, after only
					// verifying the body. It skips the table index recalculation below.
					if (doc.bodySize() == 1)
					{
						net.obteren.document.element.Element single = doc.getBody().getFirst();
						if ((single.getType() == Element.TYPE_PARA) && (((net.obteren.document.element.ElementPara) single).isEmpty() || ((net.obteren.document.element.ElementPara) single).isSingleLine()))
						{
							//for a single, empty or some HTML so the template author doesn't have to worry so much
							net.obteren.document.AssertDocBody.verify(this.xsnv.getDestDoc());
							return si;
						}
					}

					// Row and cell indexes are recalculated across the whole master, because the
					// import may have added tables or rows anywhere in it.
					this.xsnv.getDestDoc().calculateTableRowCellIndexes();
					//FORMAT has no cell XNSVs on the master document, so it shouldn't have been used on a child document
					net.obteren.document.AssertDocBody.verify(this.xsnv.getDestDoc());
				}
				return si;
			}
			catch (net.obteren.env.EquationException xee)
			{
				// Both failure types are wrapped the same way, with the same message and code 1.
				throw new net.obteren.env.DataSourceException("process imported template", xee, 1);
			}
			catch (net.obteren.report.data.exception.TableForEachExpansionHandlerException ext)
			{
				throw new net.obteren.env.DataSourceException("process imported template", ext, 1);
			}
			finally
			{
				this.xsnv.decrementImportDepth();
			}
		}

		/// <summary>
		/// Generate a document by merging a parent document with the data from a POD file (only XSNVs).
		/// </summary>
		/// <param name="docParent">the parent document to merge into</param>
		/// <param name="data">POD Stream </param>
		/// <param name="stripMode">stripMode applied to data</param>
		/// <param name="useChildStyles">true if the styles (fonts and paras) in the data should replace the parents or not.</param>
		/// <param name="useParentFormat">true if the formatting of inserted child document will be aligned with data of a document</param>
		/// <returns>Merged document</returns>
		public virtual Document mergePodDocument(Document docParent, java.io.InputStream data, ImportTag.StripMode stripMode, bool useChildStyles, bool useParentFormat)
		{
			// Loaded with no encoding and with fromTag false. Unlike process, there is no prepare
			// step, so child picture, embed, style and list indexes are not remapped.
			net.obteren.document.Document doc = loadTemplate(data, null, false, useChildStyles);

			strip(doc, stripMode);

			// The destination body is read once before the loop. The ParaCopy check and the style
			// diff both use this same stack object.
			net.obteren.document.DocBody destBody = this.xsnv.getDestBody();
			net.obteren.document.DocIterator srcIt = new net.obteren.document.DocIterator(doc.getBody());
			// visit returns the iterator to continue with, which can differ from the one passed
			// in. The loop re-checks it for null on every pass.
			while ((srcIt != null) && srcIt.hasNext())
			{
				net.obteren.document.element.Element elem = srcIt.next();


				// An import start is pushed before it is visited, and the matching end is popped
				// after it is visited. This keeps the position's import stack in step with marker
				// nesting.
				if (elem is net.obteren.document.element.ElementImportStart)
				{
					this.xsnv.getDocumentPosition().pushImportStack((net.obteren.document.element.ElementImportStart) elem);
				}


				// An exact type comparison, so only ElementParaCopy itself is dropped, not its
				// subclasses. It is dropped only while the destination is inside a paragraph.
				if (elem.GetType() == typeof(net.obteren.document.element.ElementParaCopy) && destBody.isParagraph())
				{ //if para copy into a spot where a para is already, should trash it (cannot have para in para)
					continue;
				}


				// Unlike importTemplate, the break check here uses the child iterator and applies
				// to any target format.
				if (elem is net.obteren.document.element.ElementSection)
				{
					checkBreakSafety(srcIt, this.xsnv.getTagOn());
				}


				//process the element

				srcIt = this.xsnv.visit(elem, srcIt, 0);

				// The diff compares the visited element with what landed in the destination body,
				// using both the master and child themes.
				if (useChildStyles)
				{
					net.obteren.document.element.Element justInsertedElem = elem;
					XmlSubNodeVisitor.diffInsertedElement(justInsertedElem, destBody, this.xsnv.getDestHeader().getTheme(), doc.getHeader().getTheme());
				}


				if (elem is net.obteren.document.element.ElementImportEnd)
				{
					this.xsnv.getDocumentPosition().popImportStack();
				}
			}

			return this.xsnv.getDestDoc();
		}

		/// <summary>
		/// Send the file to the template author. This will load the template, merge it with this stream, and return the output.
		/// </summary>
		/// <param name="data">template</param>
		/// <returns>merged document</returns>
		private net.obteren.document.Document loadTemplate(java.io.InputStream data, string encoding, bool fromTag, bool useChildStyles)
		{
			try
			{
				// An import stack is built only when a debug handler is present. Otherwise null is
				// passed to the report loader.
				string[] stack = null;
				net.obteren.report.data.DataProcessor xsnvStack = this.xsnv;
				if (xsnvStack.getReport().getDebugHandler() != null)
				{
					stack = xsnvStack.getImportStack(true);
				}

				// Master header and body are passed so the child loads in the master's context.
				// The useChildStyles flag is handed on unchanged.
				net.obteren.document.Document childDoc = xsnv.getReport().loadTemplate(data, 0, this.xsnv.getDestHeader(), this.xsnv.getDestBody(), true, encoding, stack, useChildStyles);
				return childDoc;
			}
			catch (java.io.IOException ioe)
			{
				// Read failures become a BAD_FILE TagException tied to the tag being processed.
				throw new net.obteren.tags.TagException(net.obteren.tags.TagException.BAD_FILE, ioe.getMessage(), this.xsnv.getTagOn(), ioe);
			}
		}



		private bool isXlsxTemplate(net.obteren.document.Document doc)
		{
			// True for both the XLSX and the XLSM template format.
			return ((doc.getHeader().getTemplateFormat() == ProcessReport.TEMPLATE_TYPE_XLSX) || (doc.getHeader().getTemplateFormat() == ProcessReport.TEMPLATE_TYPE_XLSM));
		}

		/// <param name="si">DocIterator that we are clipping from (and moving through)</param>
		/// <param name="doc">document we are importing</param>
		/// <param name="stripMode">importing has been done from where</param>
		/// <param name="sectionWhere">clip or not paragraph of import mark</param>
		/// <param name="useChildStyles">keep parent or child styles</param>
		/// <param name="templateImportUtils">methods for save fillings</param>
		/// <param name="maintainParentHeaders">whether the parent's headers should be used or not</param>
		/// <returns>map&lt;childList, parentList&gt;</returns>
		private java.util.Map prepare(net.obteren.document.DocIterator si, net.obteren.document.Document doc, net.obteren.tags.ImportTag.StripMode stripMode, string sectionWhere, string filename, bool useChildStyles, bool useParentFormat, TemplateImportUtils templateImportUtils, string maintainParentHeaders)
		{
			// Cells are updated with the processor's locale before anything is stripped.
			doc.updateCells(this.xsnv.getLocale(), false);
			// In FULL mode, strip can empty the body. For example, a body of two empty paragraphs
			// loses both, because the size check runs only once before the removal loop.
			strip(doc, stripMode);
			java.util.Map childParentStyleMap = null;
			// Everything below is skipped for an empty body, and null is returned.
			if (doc.getBody().size() > 0)
			{
				handleSections(si, this.xsnv.getDestDoc(), doc, sectionWhere, maintainParentHeaders);
				// For an OpenXML child with child styles, each cache-holding element computes and
				// saves its property values before styles are remapped. The isCacheValuesSaved
				// checks in importTemplate and adjustDocuments then leave those elements'
				// formatting alone.
				if (useChildStyles && doc.getHeader().isOpenXmlTemplate())
				{
					net.obteren.document.DocIterator dui = new net.obteren.document.DocIterator(doc.getBody());
					while ((dui != null) && (dui.hasNext()))
					{
						net.obteren.document.element.Element element = dui.next();
						if (element is net.obteren.document.ICachePropParent)
						{
							((net.obteren.document.ICachePropParent) element).setAllCacheValues();
							((net.obteren.document.ICachePropParent) element).saveCacheValues();
						}
					}
				}
				// Markers are added only when a filename is given. adjustDocuments reads the
				// filename back from the leading start marker.
				if (null != filename)
				{
					insertMarkers(doc, filename, stripMode);
				}
				// adjustDocuments must run after insertMarkers, because it takes the filename from
				// the first body element.
				childParentStyleMap = adjustDocuments(this.xsnv.getDestDoc(), doc, useChildStyles, useParentFormat, templateImportUtils);
				// Runs last, because it inspects the child's first element after stripping and
				// marker insertion, and it records startingMasterPara for finish.
				prepareMaster(doc, useParentFormat);
			}

			return childParentStyleMap;
		}

		/// <summary>
		/// Take the data in doc and merge it with the XML file in source and write the output to (ultimately) dest. doc and source could be the same object or doc could be ignored but right now it is set up as doc is the template file, which is merged back into source.
		/// </summary>
		/// <param name="docDest">The source XmlSubNode to modify. It is used as a template to modifiy the doc.</param>
		/// <param name="doc">the template</param>
		/// <param name="childParentStyleMap">map of reindexed styles, childStyle - parentStlyle</param>
		/// <param name="useChildStyles">use the fonts/styles from the child or the source&gt;</param>
		/// <param name="useParentFormat">whether child should override parent styles</param>
		private void importTemplate(Document docDest, Document doc, DocIterator si, java.util.Map childParentStyleMap, bool useChildStyles, bool useParentFormat, bool inline)
		{
			// True only for the first loop iteration, because it is reset after the first element
			// is handled. Together with pendingCharElement, it lets the child's leading chars pick
			// up the master's current character formatting.
			bool clearPendingCharElement = useParentFormat;

			if (this.logParentFormatIssues)
			{
				// Only equality is tested, so the count is either 0 or 1.
				int numDefferences = this.xsnv.getDestDoc().getHeader().getTheme().equals(doc.getHeader().getTheme()) ? 0 : 1;
				if (numDefferences != 0)
				{
					log.warn("You are importing a child template with a different theme than that in the parent template");
				}

				// Only child table styles that share a name with a master table style are
				// compared, and only when both have conditional styles.
				java.util.Iterator styleIt = doc.getHeader().styleValues().iterator();
				while (styleIt.hasNext())
				{
					ParaStyle styleChild = (ParaStyle) styleIt.next();
					if (styleChild is net.obteren.document.TableStyle)
					{
						ParaStyle styleDest = this.xsnv.getDestDoc().getHeader().getStyle(styleChild.getName());
						if (styleDest is net.obteren.document.TableStyle)
						{
							net.obteren.document.TableStyle childTableStyle = (net.obteren.document.TableStyle) styleChild;
							net.obteren.document.TableStyle destTableStyle = (net.obteren.document.TableStyle) styleDest;
							if ((childTableStyle.getTblStyles() != null) && (destTableStyle.getTblStyles() != null))
							{
								net.obteren.env.TRAP.trap();
								if (!childTableStyle.getTblStyles().equals(destTableStyle.getTblStyles()))
								{
									log.warn("You are importing a child template with different conditional table styles for the style " + styleChild.getName());
								}
							}
						}
					}
				}
			}

			// Pushed before the loop and popped after it, so the visitor sees one stack run for
			// the whole import.
			this.xsnv.getDocumentStack().pushStackRun(true); //for TagVisitor

			net.obteren.document.DocBody docDestBody = this.xsnv.getDestBody();
			net.obteren.document.element.ElementChar pendingCharElement = null;
			// With useParentFormat, the master's current char is captured. Child chars before the
			// first child paragraph receive its formatting differences.
			if (clearPendingCharElement)
			{
				pendingCharElement = docDestBody.getCharOn();
			}
			net.obteren.document.DocIterator dui = new net.obteren.document.DocIterator(doc.getBody());
			bool destSafeChange = false;
			// Counts as a PowerPoint import only when both master and child are PowerPoint
			// templates.
			bool isPowerPointImport = docDest.getHeader().isPowerPointTemplate() && doc.getHeader().isPowerPointTemplate();

			// If the master cursor is inside a textbox, that textbox is closed first. The iterator
			// returned by that call replaces the child iterator.
			if (isPowerPointImport && (docDestBody.getElementBody() is ElementTextbox))
			{
				dui = handleSlideImportToPptx(docDest, docDestBody, si, dui);
			}


			// The first child element is a paragraph copy going into an open master paragraph, and
			// the import is not inline. If the paragraph properties differ and the copy has no
			// saved cache values, a paragraph end for the master paragraph is added before the
			// loop.
			Element firstElem = dui.peek();
			if ((firstElem != null) && (firstElem.GetType() == typeof(net.obteren.document.element.ElementParaCopy) && (docDestBody.isParagraph()) && (!inline)))
			{ //if para copy into a spot where a para is already, should trash it (cannot have para in para)

				ElementParaCopy parafirstElem = (ElementParaCopy) firstElem;

				//added check for whether docBody stack last element has same attritutes, because it can be a child containing <w:p></w:p> metatag inside an not empty parent para
				if (!((ElementPara) docDestBody.getElementBody()).getProps().equals(parafirstElem.getProps()))
				{
					if (!parafirstElem.isCacheValuesSaved())
					{
						ElementParaEnd paraEnd = new ElementParaEnd((ElementPara) docDestBody.getElementBody());
						docDestBody.add(paraEnd);
					}
				}
			}

			// While true, every element is skipped until the next worksheet element is seen.
			bool inDataSheet = false;
			while ((dui != null) && dui.hasNext())
			{
				net.obteren.document.element.Element elem = dui.next();

				// destSafeChange is set while the destination is a non-block content control. The
				// next child paragraph end is then dropped and the flag is cleared. It is also
				// cleared at a content control end.
				if ((elem is net.obteren.document.element.ElementParaEnd) && destSafeChange)
				{
					destSafeChange = false;
					continue;
				}

				// Each worksheet other than WR_DATA is registered in the master workbook as the
				// next sheet. For example, with 3 existing sheets it becomes sheet 4 with
				// relationship id rId4.
				if (elem is net.obteren.document.element.excel.ElementWorksheet)
				{
					net.obteren.document.element.excel.ElementWorksheet worksheet = (net.obteren.document.element.excel.ElementWorksheet) elem;
					inDataSheet = worksheet.getName().Equals("WR_DATA");
					if (!inDataSheet)
					{
						int sheetNum = docDest.getHeader().getWorkbook().getNumSheets() + 1;
						string relId = "rId" + sheetNum;
						docDest.getHeader().getWorkbook().addSheet(worksheet.getName(), sheetNum, relId, worksheet.isHidden());
					}
				}

				if (elem is net.obteren.document.element.ElementImportStart)
				{
					this.xsnv.getDocumentPosition().pushImportStack((net.obteren.document.element.ElementImportStart) elem);
				}


				// A paragraph copy is also dropped when the destination is any content control,
				// not only a paragraph.
				if (elem.GetType() == typeof(net.obteren.document.element.ElementParaCopy) && (docDestBody.isParagraph() || (docDestBody.getElementBody() is net.obteren.document.element.content_control.ElementContentControl)))
				{ //if para copy into a spot where a para is already, should trash it (cannot have para in para)
					continue;
				}

				// Checked on every element, so the flag is raised again as long as the destination
				// stays inside a non-block content control.
				if ((docDestBody.getElementBody() is net.obteren.document.element.content_control.ElementContentControl) && (((ElementContentControl) docDestBody.getElementBody()).getMode() != ElementContentControlBase.MODE_BLOCK))
				{
					destSafeChange = true;
				}
				// Section breaks are checked against the master iterator, and only for a docx
				// master.
				if ((elem is net.obteren.document.element.ElementSection) && (docDest.getHeader().isDocxTemplate()))
				{
					checkBreakSafety(si, this.xsnv.getTagOn());
				}
				// Elements are skipped inside the data sheet. On the first iteration only, a child
				// char is also skipped when the master already has a char in scope.
				bool skipElement = inDataSheet || (clearPendingCharElement && (elem.getType() == Element.TYPE_CHAR) && docDestBody.hasElementInScope(Element.TYPE_CHAR));
				// The duplicate, not the child's element, receives the pending char's differences
				// and is visited.
				if (!skipElement && (pendingCharElement != null) && (elem is net.obteren.document.element.ElementChar))
				{
					elem = elem.duplicate(3, 3);
					elem.setDiffAsExplicit(pendingCharElement);
				}

				// The first child paragraph ends the carry-over, so only chars before it inherit
				// the master char's formatting.
				if (elem is net.obteren.document.element.ElementPara)
				{
					pendingCharElement = null;
				}

				//process the element
				if (!skipElement)
				{
					// visit may hand back a different iterator, which the loop continues with.
					dui = this.xsnv.visit(elem, dui, 0);
				}

				clearPendingCharElement = false;

				// Elements whose cache values were saved during prepare keep their formatting and
				// are not diffed.
				if (useChildStyles && !isSkipDiff(elem))
				{
					net.obteren.document.element.Element justInsertedElem = elem;
					XmlSubNodeVisitor.diffInsertedElement(justInsertedElem, docDestBody, this.xsnv.getDestHeader().getTheme(), doc.getHeader().getTheme());
				}


				// The pop follows the visit of the end marker, matching the push made before the
				// start marker's visit.
				if (elem is net.obteren.document.element.ElementImportEnd)
				{
					this.xsnv.getDocumentPosition().popImportStack();
				}
				if (elem is net.obteren.document.element.content_control.ElementContentControlEnd)
				{
					destSafeChange = false;
				}
			}

			// Closes the stack run pushed before the loop.
			this.xsnv.getDocumentStack().popStackRun(); //for TagVisitor
		}

		private void finish(ImportTag.StripMode stripMode, DocIterator si)
		{
			// startingMasterPara is set only by prepareMaster, when the import began inside a
			// master paragraph.
			if (startingMasterPara != null)
			{
				finishMaster(stripMode, si);
			}
		}



		/// <summary>
		/// Necessary prep after XmlNode is completely read for body processing.
		/// </summary>
		private void strip(net.obteren.document.Document doc, ImportTag.StripMode stripMode)
		{
			ListBody body = doc.getBody();

			// A leading empty paragraph is stripped only when the body has more than one element.
			// In SINGLE_LEADING_PARA mode at most one is removed. Note that isInline is true only for FULL, so
			// this loop runs only in FULL mode.
			if (isInline(stripMode) && (body.size() > 1))
			{
				while ((body.size() > 0) && (body.getFirst() is ElementPara) && (((ElementPara) body.getFirst()).isEmpty()))
				{
					body.removeFirst();
					if (stripMode == ImportTag.StripMode.SINGLE_LEADING_PARA)
					{
						break;
					}
				}
			}

			// Trailing empty paragraphs are removed in FULL mode for non-HTML children, keeping at
			// least one element. For example, [text para, empty, empty] becomes [text para].
			if (isInline(stripMode) && !isHtml(doc))
			{
				while ((body.size() > 1) && (body.getLast() is ElementPara) && (((ElementPara) body.getLast()).isEmpty()))
				{
					body.removeLast();
				}
			}

			net.obteren.document.DocBody destBody = this.xsnv.getDestBody();
			// When the destination is an open paragraph or content control, a leading plain
			// ElementPara (exact type) is wrapped as an ElementParaCopy. importTemplate can then
			// drop it instead of nesting a paragraph inside a paragraph.
			if (isInline(stripMode) && (destBody.isParagraph() || (destBody.getElementBody() is net.obteren.document.element.content_control.ElementContentControl)) && (body.size() > 0) && body.getFirst().GetType() == typeof(net.obteren.document.element.ElementPara))
			{
				body.set(0, new net.obteren.document.element.ElementParaCopy((net.obteren.document.element.ElementPara) body.getFirst()));
			}

		}

		private static bool isInline(ImportTag.StripMode stripMode)
		{
			// Only FULL counts as inline. Every other strip mode returns false.
			return (stripMode == ImportTag.StripMode.FULL);
		}

		private static bool isHtml(net.obteren.document.Document doc)
		{
			// Trailing empty paragraphs of HTML children are kept by strip.
			return (doc.getHeader().getTemplateFormat() == ProcessReport.TEMPLATE_TYPE_HTML);
		}

		private static void checkBreakSafety(net.obteren.document.DocIterator si, net.obteren.tags.BaseTag tagOn)
		{
			// Throws WRONG_ATTRIBUTES with the current tag when the iterator's position does not
			// allow a section break.
			if (!si.isSafeForSectionBreak())
			{
				throw new net.obteren.tags.TagException(net.obteren.tags.TagException.WRONG_ATTRIBUTES, "You can only place breaks before/after an import in the base paragraphs", tagOn);
			}
		}

		private void handleSections(net.obteren.document.DocIterator si, net.obteren.document.Document destDoc, net.obteren.document.Document doc, string sectinWhere, string maintainParentHeaders)
		{
			// Tokens are separated by semicolons, and a later token overwrites earlier page-break
			// values. For example, "before-inline;after-page" adds BEFORE with before 0 and AFTER
			// with after still 1. "even" adds BEFORE and sets both values to 2.
			java.util.EnumSet breakLocations = java.util.EnumSet.noneOf(typeof(BreakLocation));

			// Both values stay 1 unless a token changes them.
			int pageBreakBefore = 1;
			int pageBreakAfter = 1;
			bool removedEmptyParas = false;
			// With no break string, only the header rules apply. With one, the break check happens
			// first and can throw.
			if (sectinWhere != null && sectinWhere.Length != 0)
			{
				checkBreakSafety(si, this.xsnv.getTagOn());
				java.util.StringTokenizer st = new java.util.StringTokenizer(sectinWhere, ";", false);
				while (st.hasMoreTokens())
				{
					String nextToken = st.nextToken();
					// "page" and "before-page" behave the same: BEFORE, with both values set to 1.
					if (nextToken.Equals("page"))
					{
						breakLocations.add(BreakLocation.BEFORE);
						pageBreakBefore = pageBreakAfter = 1;
					}
					else if (nextToken.Equals("even"))
					{
						breakLocations.add(BreakLocation.BEFORE);
						pageBreakBefore = pageBreakAfter = 2;
					}
					else if (nextToken.Equals("odd"))
					{
						breakLocations.add(BreakLocation.BEFORE);
						pageBreakBefore = pageBreakAfter = 3;
					}
					else if (nextToken.Equals("continuous"))
					{
						// "continuous" adds no location. It only sets both values to 0 for
						// whichever locations other tokens add.
						pageBreakBefore = pageBreakAfter = 0;
					}
					else if (nextToken.Equals("before-inline"))
					{
						breakLocations.add(BreakLocation.BEFORE);
						pageBreakBefore = 0;
					}
					else if (nextToken.Equals("before-page"))
					{
						breakLocations.add(BreakLocation.BEFORE);
						pageBreakBefore = pageBreakAfter = 1;
					}
					else if (nextToken.Equals("after-inline"))
					{
						breakLocations.add(BreakLocation.AFTER);
						pageBreakAfter = 0;
					}
					else if (nextToken.Equals("after-page"))
					{
						// "after-page" adds AFTER without touching the values, so it uses whatever
						// the earlier tokens left, 1 by default.
						breakLocations.add(BreakLocation.AFTER);
					}
					else if (nextToken.Equals("distinct"))
					{ //as before-page and after-page but also perform prev_para and next_para
						// "distinct" also triggers removal of the master's empty paragraphs before
						// and after the import.
						removedEmptyParas = true;
						breakLocations.add(BreakLocation.BEFORE);
						breakLocations.add(BreakLocation.AFTER);
						pageBreakBefore = pageBreakAfter = 1;
					}
					else
					{
						// Any unrecognised token aborts the import. Empty tokens do not occur,
						// because the tokenizer does not return delimiters.
						throw new java.lang.IllegalArgumentException("Unknown break property: " + nextToken);
					}
				}

				if (removedEmptyParas)
				{
					// Runs before the sections are added and inspects the master body.
					removePrevEmptyParas(si);
				}

				addSections(destDoc, doc, breakLocations, pageBreakBefore, pageBreakAfter, maintainParentHeaders);

				if (removedEmptyParas)
				{
					// Runs after the sections are added and advances the master iterator past
					// empty paragraphs that follow.
					removeNextEmptyParas(si);
				}
			}
			else
			{
				// The maintainParentHeaders value selects the header rule.
				adjustSectionHeaders(destDoc, doc, maintainParentHeaders);
			}
		}


		private void insertMarkers(net.obteren.document.Document doc, string url, ImportTag.StripMode stripMode)
		{
			// The body must be non-empty, which prepare ensures before calling this.
			net.obteren.document.ListBody body = doc.getBody();

			net.obteren.document.element.ElementImportStart start = new net.obteren.document.element.ElementImportStart(url);
			// When the first element is a paragraph copy, the start marker goes inside it, so the
			// marker stays within the paragraph that merges into the master.
			if (body.getFirst().GetType() == typeof(net.obteren.document.element.ElementParaCopy))
			{
				((net.obteren.document.element.ElementParaCopy) body.getFirst()).getElementBody().addFirst(start);
			}
			else
			{
				body.addFirst(start);
			}

			net.obteren.document.element.ElementImportEnd end = new net.obteren.document.element.ElementImportEnd();
			// In FULL mode the end marker goes inside a trailing paragraph. Otherwise it follows
			// the last element.
			if ((body.getLast() is net.obteren.document.element.ElementPara) && (isInline(stripMode)))
			{
				((net.obteren.document.element.ElementPara) body.getLast()).getElementBody().addLast(end);
			}
			else
			{
				body.addLast(end);
			}
		}

		///
		/// <param name="docDest"> the current </param>
		/// <param name="docChild">The template to be imported. </param>
		/// <param name="useChildStyles">true to retain style of child when imported</param>
		/// <param name="useParentFormat">true for formatted of parent will be apply for child, false -for child formatting will be applied on parent</param>
		/// <param name="templateImportUtils"> methods for save fillings </param>
		/// <returns> map&lt;childList,parentList&gt;</returns>
		private java.util.Map adjustDocuments(net.obteren.document.Document docDest, net.obteren.document.Document docChild, bool useChildStyles, bool useParentFormat, TemplateImportUtils templateImportUtils)
		{
			bool holdReplaceMasterStyles = useChildStyles;
			bool holdSetFormat = useParentFormat;

			// Returns child picture index to master picture index. The embed offset from
			// copyEmbedded is added to every object's embed index below.
			java.util.HashMap childParentPicIndexMap = copyPictures(docDest, docChild);
			int masterOffset = copyEmbedded(docDest, docChild);
			copyFootnotes(docDest, docChild);
			copyFonts(docDest, docChild, templateImportUtils);
			// Lists are mapped before styles, because mapStyles takes this list map.
			java.util.Map childParentListMap = templateImportUtils.cleanupAndMapLists(docChild.getHeader(), docDest.getHeader());

			// Every child style has its default flag cleared before styles are mapped.
			java.util.Iterator childStyles = docChild.getHeader().styleValues().iterator();
			while (childStyles.hasNext())
			{
				ParaStyle style = (ParaStyle) childStyles.next();
				style.setDefaultStyle(false);
			}

			Theme parentTheme = docDest.getHeader().getTheme();
			// The resolved colours are added to both themes, so remapped colour references resolve
			// in either document.
			ThemeConflictResolver themeConflictResolver = new ThemeConflictResolver(docChild.getHeader().getTheme(), parentTheme);
			parentTheme.addColorsToTheme(themeConflictResolver.getResolvedColors());
			docChild.getHeader().getTheme().addColorsToTheme(themeConflictResolver.getResolvedColors());

			//move document styles to parent or reload the templateImportUtils if already imported document with same name
			string filename = null;
			// The filename comes from the start marker added by insertMarkers. Without one, it
			// stays null and is used as the key as it is.
			if (docChild.getElementBody().getFirst() is net.obteren.document.element.ElementImportStart)
			{
				filename = ((net.obteren.document.element.ElementImportStart) docChild.getElementBody().getFirst()).getFilename();
			}
			// Styles are mapped in full only the first time a filename is imported. Repeat imports
			// reuse the stored mapping through mapExistingStyles.
			if (!templateImportUtils.hasProcessedChild(filename))
			{
				templateImportUtils.beginImport();
				templateImportUtils.mapStyles(docChild.getHeader(), childParentListMap, docDest.getHeader(), holdReplaceMasterStyles, themeConflictResolver);
				templateImportUtils.mapBasedOnStyles(docDest.getHeader());
				templateImportUtils.mapBasedOnStyles(docChild.getHeader());
				templateImportUtils.markChildProcessed(filename);
			}
			else
			{
				templateImportUtils.mapExistingStyles(filename, docChild.getHeader(), docDest.getHeader());
			}

			// For spreadsheet children, fonts, fills, borders, cell styles and number formats are
			// mapped before the child cells are remapped below.
			bool isXlsx = isXlsxTemplate(docChild);
			if (isXlsx)
			{
				net.obteren.document.element.excel.ElementWorkbook xlsxElementChild = docChild.getHeader().getWorkbook();
				net.obteren.document.element.excel.ElementWorkbook xlsxElementParent = docDest.getHeader().getWorkbook();
				templateImportUtils.mapCellXlsFonts(xlsxElementChild, xlsxElementParent);
				templateImportUtils.mapCellXlsFills(xlsxElementChild, xlsxElementParent);
				templateImportUtils.mapCellXlsBorders(xlsxElementChild, xlsxElementParent);
				templateImportUtils.mapCellXlsStyles(xlsxElementChild, xlsxElementParent);
				templateImportUtils.mapCellXfsFormats(xlsxElementChild, xlsxElementParent);

			}

			// Child tables are nested below the master table at the cursor. For example, inside a
			// level-2 master table, a child table at level 1 becomes level 3.
			int masterLevelOffset = !this.xsnv.getDestBody().isInsideTable() ? 0 : this.xsnv.getDestBody().getInnermostTable().getLevel();

			// For two template format codes, theme keys lose their first two characters.
			bool trimThemeKeys = (docDest.getHeader().getTemplateFormat() == 8) || (docDest.getHeader().getTemplateFormat() == 12);
			updateParentThemesWithChildThemes(parentTheme, trimThemeKeys);

			java.lang.Integer parentBulletsIndex = null;
			java.lang.Integer parentNumberedIndex = null;

			// With useParentFormat, the list index of the master's most recent list paragraph is
			// kept as either the numbered or the bullet target, for child list paragraphs to
			// continue.
			if (holdSetFormat)
			{
				net.obteren.document.element.ElementPara lastListPara = docDest.getMostRecentListPara();
				if ((lastListPara != null) && (lastListPara.getProps().getCalculatedListIndex() != null))
				{
					if (lastListPara.getProps().getList().isNumbered())
					{
						parentNumberedIndex = java.lang.Integer.valueOf(lastListPara.getProps().getCalculatedListIndex().getIndex());
					}
					else
					{
						parentBulletsIndex = java.lang.Integer.valueOf(lastListPara.getProps().getCalculatedListIndex().getIndex());
					}
				}
			}

			// True when the master cursor is in a paragraph that is not empty. In that case, child
			// paragraphs without a style are left unstyled below.
			bool childHasEmptyPara = ((this.xsnv.getDestBody().isParagraph() && !((ElementPara) this.xsnv.getDestBody().getElementBody()).isEmpty()));
			java.lang.Integer pLevel = null;

			net.obteren.document.DocIterator childDocIter = new net.obteren.document.DocIterator(docChild.getBody());
			// True between a duplicated page header and its end. Pictures and objects there are
			// skipped rather than reindexed.
			bool isFirstElem = false;

			bool hasTableOfContents = checkForTableOfContents(docDest, docChild);
			while (childDocIter.hasNext())
			{
				net.obteren.document.element.Element elem = childDocIter.next();
				adjustTagLevel(elem);

				if (elem is net.obteren.document.element.ElementHeader)
				{
					isFirstElem = ((net.obteren.document.element.ElementHeader) elem).getHeader().isDuplicate();

				}
				else if (elem is net.obteren.document.element.ElementHeaderEnd)
				{
					isFirstElem = false;

				}
				else if (elem is net.obteren.document.element.table.ElementTable)
				{
					net.obteren.document.element.table.ElementTable elementTable = (net.obteren.document.element.table.ElementTable) elem;
					// The level offset applies to every table in the child, nested or not.
					elementTable.setLevel(elementTable.getLevel() + masterLevelOffset);

					// A table style is renamed only when the style mapping knows the child's name.
					if (holdReplaceMasterStyles && (elementTable.getProps().getStyle() != null))
					{
						string chlStyle = elementTable.getProps().getStyle();
						if (templateImportUtils.containsStyle(chlStyle))
						{
							elementTable.getProps().setStyle(templateImportUtils.getNewStyleName(chlStyle));
						}
					}


				}
				else if (elem is net.obteren.document.element.table.ElementCell)
				{
					net.obteren.document.element.table.ElementCell cell = (net.obteren.document.element.table.ElementCell) elem;
					// Cell backgrounds are remapped only with child styles. Spreadsheet cells also
					// have each style index replaced through the child-to-master cell format map,
					// and unmapped indexes are kept.
					if (holdReplaceMasterStyles)
					{
						themeConflictResolver.remapElementBackground(cell);
						if (isXlsx)
						{
							java.util.List cellStyles = cell.getProps().getListCellStyles();
							if ((cellStyles != null) && (!cellStyles.isEmpty()))
							{
								for (int i = 0; i < cellStyles.size(); i++)
								{
									int xlsStyleIndex = ((java.lang.Integer) cellStyles.get(i)).intValue();//reindex child to parent
									if (templateImportUtils.getChildXlsCellFormatMap().containsKey(java.lang.Integer.valueOf(xlsStyleIndex)))
									{
										cell.getProps().setCellStyle(i, (java.lang.Integer) templateImportUtils.getChildXlsCellFormatMap().get(java.lang.Integer.valueOf(xlsStyleIndex)));
									}
								}
							}
						}
					}
				}
				else if (elem is net.obteren.document.element.ElementPict)
				{
					net.obteren.document.element.ElementPict elemPict = (net.obteren.document.element.ElementPict) elem;
					// A picture is skipped when it sits in a duplicated header or its index is not
					// a key in the map. The keys run from 0 to the child picture count minus one.
					if (skipIndexCopy(isFirstElem, childParentPicIndexMap, elemPict.getImageIndex()))
					{
						continue;
					}

					if (elemPict.getImageIndex() > -1)
					{
						int masterIndex = ((java.lang.Integer) childParentPicIndexMap.get(java.lang.Integer.valueOf(elemPict.getImageIndex()))).intValue();
						elemPict.setImageIndex(masterIndex);
					}
					else
					{
						elemPict.setImageIndex(0);
					}
					// Each picture gets the master's next picture number, and its id is cleared.
					elemPict.setNum(docDest.getHeader().nextPictNum());
					elemPict.setId(null);
				}
				else if (elem is net.obteren.document.element.ElementChart)
				{
					net.obteren.document.element.ElementChart elemChart = (net.obteren.document.element.ElementChart) elem;
					// Charts get their picture indexes remapped, and their style and colour files
					// renamed against the shared static list.
					elemChart.offsetReferencedPicInds(childParentPicIndexMap);
					makeChartColorsAndStylesUnique((ElementChart) elem, docChild, addedChartRefferenceFiles);
				}
				else if (elem is net.obteren.document.element.ElementChartNative)
				{
					net.obteren.document.element.ElementChartNative elemChart = (net.obteren.document.element.ElementChartNative) elem;
					elemChart.offsetReferencedPicInds(childParentPicIndexMap);
				}
				else if (elem is net.obteren.document.element.ElementObject)
				{
					net.obteren.document.element.ElementObject elemObject = (net.obteren.document.element.ElementObject) elem;

					//obj list is pictures too as picture fallback
					if (skipIndexCopy(isFirstElem, childParentPicIndexMap, elemObject.getImageIndex()))
					{
						continue;
					}

					// For example, a master with 3 embeds and a child object with embed 0 gives
					// embed 3.
					elemObject.setEmbedIndex(elemObject.getEmbedIndex() + masterOffset);

					int masterIndex = -1;
					// The image index becomes the mapped master index, or -1 when the object had
					// none.
					if (elemObject.getImageIndex() > -1)
					{
						masterIndex = ((java.lang.Integer) childParentPicIndexMap.get(java.lang.Integer.valueOf(elemObject.getImageIndex()))).intValue();
					}
					elemObject.setImageIndex(masterIndex);
					elemObject.setId(null);
					elemObject.setOleId(null);
				}
				else if (elem is net.obteren.document.element.ElementPara)
				{
					net.obteren.document.element.ElementPara elemPara = (net.obteren.document.element.ElementPara) elem;


					// Computed per paragraph. It is true when the master's most recent paragraph
					// is its most recent list paragraph.
					bool isMostRecentListPara = (docDest.getMostRecentPara() == docDest.getMostRecentListPara());

					if (elemPara.getProps().isList())
					{
						java.lang.Integer listValue;
						int listIndex = elemPara.getProps().getCalculatedListIndex().getIndex();
						// A child list paragraph is normally mapped through the list map. With
						// useParentFormat, when the master last ended in a list or has a TOC and
						// no different child list has yet taken over, it continues the master's
						// numbered or bullet list instead.
						if (!holdSetFormat || (!isMostRecentListPara && !hasTableOfContents) || ((pLevel != null) && (pLevel.intValue() != listIndex)))
						{
							listValue = (java.lang.Integer) childParentListMap.get(java.lang.Integer.valueOf(listIndex));
						}
						else
						{
							net.obteren.document.ParaSubList subList = docChild.getHeader().getSubListByIndex(listIndex, elemPara.getProps().getCalculatedListLevel());
							if (subList.isNumbers())
							{
								listValue = parentNumberedIndex;
							}
							else
							{
								listValue = parentBulletsIndex;
							}
							if (listValue == null)
							{ //this child subLIst did not exist in the master
								listValue = (java.lang.Integer) childParentListMap.get(java.lang.Integer.valueOf(listIndex));
							}
							// Records which child list continues the master's list. For example,
							// if child list 2 continues master list 5, a later paragraph in child
							// list 3 falls back to the list map.
							pLevel = java.lang.Integer.valueOf(listIndex);
						}
						if (listValue != null)
						{
							elemPara.getProps().setListIndex(new net.obteren.document.ListIndexProperty(listValue.intValue()));
						}
					}

					// Background and theme references are remapped before the style name is
					// resolved.
					if (holdReplaceMasterStyles)
					{
						themeConflictResolver.remapElementBackground(elemPara);

						elemPara.getProps().resolveThemes(themeConflictResolver);
						// An unstyled child paragraph receives its default style explicitly,
						// unless the master paragraph is non-empty, it is the first child element
						// under useParentFormat, or its cache values were saved.
						if (elemPara.getProps().getStyle() == null)
						{
							bool isFirstParaonChildDocBody = docChild.getElementBody().getFirst().equals(elemPara);

							// isFirstParaonChildDocBody compares this paragraph with the child
							// body's first element.
							bool useDestStyle = childHasEmptyPara || (isFirstParaonChildDocBody && holdSetFormat);
							if ((!useDestStyle) && (!elemPara.isCacheValuesSaved()))
							{
								elemPara.getProps().setStyle(elemPara.getProps().getStyleOrDefault());
								elemPara.setStyleSetFromImport(true);
							}
						}
						else
						{
							string chlStyle = elemPara.getProps().getStyle();
							elemPara.setStyleSetFromImport(true);
							if (templateImportUtils.containsStyle(chlStyle))
							{
								elemPara.getProps().setStyle(templateImportUtils.getNewStyleName(chlStyle));
							}
						}
					}
				}
				else if (elem is net.obteren.document.element.ElementChar)
				{
					net.obteren.document.element.ElementChar charElem = (net.obteren.document.element.ElementChar) elem;

					// The master font with the same ASCII name is marked as used, when the master
					// has one.
					if (charElem.getFont() != null)
					{
						FontAttributes doctFont = docDest.getHeader().getFont(charElem.getFont().getAscii());
						if (doctFont != null)
						{
							doctFont.setBothUsed(true);
						}
					}

					if (holdReplaceMasterStyles)
					{
						themeConflictResolver.remapElementColors(charElem);
						// A char in a paragraph restyled by the import has its cache cleared, so
						// it takes values from the new style. Saved caches are kept.
						if (charElem.getPara().isStyleSetFromImport() && !charElem.isCacheValuesSaved())
						{
							charElem.clearCache();
						}
					}
				}
			}
			// List indexes in the child header are converted with the same map used for the
			// paragraphs.
			docChild.getHeader().convertListIndex(childParentListMap);
			// set for the case when child document contains only bullets/pragraphs
			if (parentBulletsIndex != null)
			{
				// The master's list definitions are copied for the continued lists, so paragraphs
				// now pointing at them resolve.
				docChild.getHeader().copyParentList(docDest, parentBulletsIndex);
			}
			if (parentNumberedIndex != null)
			{
				docChild.getHeader().copyParentList(docDest, parentNumberedIndex);
			}

			// process names this map childParentStyleMap, but it holds the list index map.
			return childParentListMap;
		}

		/// <returns> map&lt;childPicInd,parentPicInd&gt; </returns>
		private java.util.HashMap copyPictures(net.obteren.document.Document destDoc, net.obteren.document.Document childDoc)
		{
			java.util.HashMap childToParentMap = new java.util.HashMap();
			// Every child picture is added, and the index returned by addPicture is recorded. The
			// map is keyed by child position 0 to n-1.
			int masterOffset = destDoc.getHeader().getNumPictures();

			for (int i = 0; i < childDoc.getHeader().getNumPictures(); i++)
			{
				net.obteren.document.DocHeader.PictData pictData = new net.obteren.document.DocHeader.PictData(childDoc.getHeader().getPicture(i));
				int ind = destDoc.getHeader().addPicture(pictData);
				childToParentMap.put(java.lang.Integer.valueOf(i), java.lang.Integer.valueOf(ind));
			}
			// The picture cache is normalised once, after all pictures are added.
			destDoc.getHeader().normalizePictureCache();
			return childToParentMap;
		}

		///
		/// <param name="destDoc">parent document</param>
		/// <param name="childDoc">imported document</param>
		/// <returns> embed id offset
		///  </returns>
		private int copyEmbedded(net.obteren.document.Document destDoc, net.obteren.document.Document childDoc)
		{
			// The master embed count is taken before the child embeds are appended, and callers
			// add it to each child embed index.
			int embedOffset = destDoc.getHeader().getNumEmbeds();

			java.util.Iterator childEmbeds = childDoc.getHeader().iteratorEmbed();
			while (childEmbeds.hasNext())
			{
				net.obteren.document.DocHeader.EmbedData embedData = (net.obteren.document.DocHeader.EmbedData) childEmbeds.next();
				destDoc.getHeader().addEmbed(embedData);
			}
			destDoc.getHeader().normalizeEmbedCache();
			return embedOffset;
		}

		/// <summary>
		/// Merges child footnotes into the master header and records each id change in
		/// movedEntities, so references in the child body can be renumbered at the end. Footnotes
		/// of type 3 are shifted past the master's highest id. Other types are matched to a master
		/// footnote of the same type.
		/// </summary>
		private void copyFootnotes(net.obteren.document.Document destDoc, net.obteren.document.Document childDoc)
		{
			//return early if the child document has not footnotes or end notes
			if (childDoc.getHeader().getFootnoteList().size() == 0)
			{
				return;
			}

			// Maps old child footnote id to new id. References are rewritten only when it is
			// non-empty.
			java.util.HashMap movedEntities = new java.util.HashMap();
			bool destHadNoFootnotes = false;
			int addedHeaderFootnoteIdOffset = 0;
			// With an empty master, every child footnote is copied with offset 0, in the loop
			// further down.
			if (0 == destDoc.getHeader().getFootnoteList().size())
			{
				addedHeaderFootnoteIdOffset = 0;
				destHadNoFootnotes = true;
			}
			else
			{
				// The offset is found from the lowest type-3 id in the child.
				int lowestHeaderFootnoteId = int.MaxValue;
				java.util.Iterator childIt = childDoc.getHeader().getFootnoteList().iterator();
				while (childIt.hasNext())
				{
					net.obteren.document.element.word.ElementFootnote childFootnote = (net.obteren.document.element.word.ElementFootnote) childIt.next();
					if (childFootnote.getFootnoteType().intValue() == 3)
					{
						lowestHeaderFootnoteId = System.Math.Min(lowestHeaderFootnoteId, childFootnote.getId());
					}
				}
				//get the highest index from the master for make a space beetwen footnote indecies
				int highestMasterFootnoteId = 0;
				java.util.Iterator masterIt = destDoc.getHeader().getFootnoteList().iterator();
				while (masterIt.hasNext())
				{
					net.obteren.document.element.word.ElementFootnote masterFootnote = (net.obteren.document.element.word.ElementFootnote) masterIt.next();
					highestMasterFootnoteId = System.Math.Max(highestMasterFootnoteId, masterFootnote.getId());
				}
				// For example, with child type-3 ids {2,3} and a master maximum of 5, the offset
				// is 5-2+1=4, so the ids become 6 and 7. If the lowest id is above the maximum, or
				// there are no type-3 notes, the offset is 0.
				addedHeaderFootnoteIdOffset = lowestHeaderFootnoteId != int.MaxValue ? lowestHeaderFootnoteId <= highestMasterFootnoteId ? highestMasterFootnoteId - lowestHeaderFootnoteId + 1 : 0 : 0;

				childIt = childDoc.getHeader().getFootnoteList().iterator();
				while (childIt.hasNext())
				{
					net.obteren.document.element.word.ElementFootnote childFootnote = (net.obteren.document.element.word.ElementFootnote) childIt.next();
					//process copy face: skip separator
					if (childFootnote.getFootnoteType().intValue() == 3)
					{
						continue;
					}
					//check if this footnote type already exists in the master
					bool foundExistingFootnote = false;
					// The first master footnote of the same type counts as a match. A differing id
					// is recorded so child references point at the master's footnote.
					masterIt = destDoc.getHeader().getFootnoteList().iterator();
					while (masterIt.hasNext())
					{
						net.obteren.document.element.word.ElementFootnote masterFootnote = (net.obteren.document.element.word.ElementFootnote) masterIt.next();
						if (masterFootnote.getFootnoteType() != childFootnote.getFootnoteType())
						{
							continue;
						}
						foundExistingFootnote = true;
						if (masterFootnote.getId() != childFootnote.getId())
						{
							net.obteren.env.TRAP.trap();
							movedEntities.put(java.lang.Integer.valueOf(childFootnote.getId()), java.lang.Integer.valueOf(masterFootnote.getId()));
						}
						break;
					}

					// A type missing from the master is added. When its id is already taken, it
					// gets the current offset value as its id, and the offset then goes up by one.
					if (!foundExistingFootnote)
					{
						net.obteren.env.TRAP.trap();
						bool foundSameId = false;
						masterIt = destDoc.getHeader().getFootnoteList().iterator();
						while (masterIt.hasNext())
						{
							net.obteren.document.element.word.ElementFootnote masterFootnote = (net.obteren.document.element.word.ElementFootnote) masterIt.next();
							if (masterFootnote.getId() != childFootnote.getId())
							{
								continue;
							}
							foundSameId = true;
							break;
						}
						if (!foundSameId)
						{
							net.obteren.env.TRAP.trap();
							destDoc.getHeader().addFootnote(new net.obteren.document.element.word.ElementFootnote(childFootnote, 3));
						}
						else
						{
							net.obteren.env.TRAP.trap();
							net.obteren.document.element.word.ElementFootnote changedEndNote = new net.obteren.document.element.word.ElementFootnote(childFootnote, 3);
							changedEndNote.setId(addedHeaderFootnoteIdOffset);
							movedEntities.put(java.lang.Integer.valueOf(childFootnote.getId()), java.lang.Integer.valueOf(changedEndNote.getId()));
							addedHeaderFootnoteIdOffset ++;
							destDoc.getHeader().addFootnote(changedEndNote);
						}
					}
				}
			}




			//last section footnotes:=(wr_header#, all footnotes)
			ElementSection lastMasterSectionContainer = destDoc.getHeader().getSection();
			ListBody masterBody = destDoc.getBody();
			//the simplest way to find section bounds for footnote without tracking
			java.util.ListIterator ir = masterBody.listIterator(masterBody.size());

			// The last section element in the master body is used. If there is none, the header's
			// section is kept.
			while (ir.hasPrevious())
			{
				Element masterElem = (Element) ir.previous();
				if (masterElem is net.obteren.document.element.ElementSection)
				{
					lastMasterSectionContainer = (net.obteren.document.element.ElementSection) masterElem;
					break;
				}
			}

			//merge the footnotes into the last section
			java.util.Iterator footnoteIt = childDoc.getHeader().getFootnoteList().iterator();
			while (footnoteIt.hasNext())
			{
				net.obteren.document.element.word.ElementFootnote childFootnote = (net.obteren.document.element.word.ElementFootnote) footnoteIt.next();
				// Only type-3 footnotes reach this step when the master already had footnotes.
				// With an empty master, all of them do.
				if (destHadNoFootnotes || (childFootnote.getFootnoteType().intValue() == 3))
				{
					//creating new footnote to reassign indicies
					net.obteren.document.element.word.ElementFootnote changedFootnote = new net.obteren.document.element.word.ElementFootnote(childFootnote, 3);
					// When the offset is non-zero, the id changes, and the change is recorded for
					// reference rewriting.
					changedFootnote.setId(childFootnote.getId() + addedHeaderFootnoteIdOffset);
					if (changedFootnote.getId() != childFootnote.getId())
					{
						movedEntities.put(java.lang.Integer.valueOf(childFootnote.getId()), java.lang.Integer.valueOf(changedFootnote.getId()));
					}
					destDoc.getHeader().addFootnote(changedFootnote);
					// The section records the shifted id given to the footnote in the parent.
					lastMasterSectionContainer.getFootnotes().addFootnote(changedFootnote.getId());
				}
			}

			//adjust footnote references from the child (now in the master)
			if (movedEntities.size() > 0)
			{
				// Walks the child document, and every reference whose id was moved gets the new
				// id.
				net.obteren.document.DocIterator childIr = new net.obteren.document.DocIterator(childDoc);
				while (childIr.hasNext())
				{
					net.obteren.document.element.Element thisElem = childIr.next();
					if (thisElem is net.obteren.document.element.word.ElementFootnoteReference)
					{
						net.obteren.document.element.word.ElementFootnoteReference footnoteRef = (net.obteren.document.element.word.ElementFootnoteReference) thisElem;
						if (movedEntities.containsKey(java.lang.Integer.valueOf(footnoteRef.getId())))
						{
							footnoteRef.setId(((java.lang.Integer) movedEntities.get(java.lang.Integer.valueOf(footnoteRef.getId()))).intValue());
						}
					}
				}
			}
		}

		//Include fonts from the child doc that are missing from the parent document. This includes applying specific font attributes and setting used font attributes
		private void copyFonts(net.obteren.document.Document destDoc, net.obteren.document.Document childDoc, TemplateImportUtils templateImportUtils)
		{
			// Child fonts missing from the master are added before the default fonts are marked
			// for each of the given codes.
			templateImportUtils.addFonts(childDoc.getHeader(), destDoc.getHeader());
			templateImportUtils.markDefaultFonts(childDoc, 0, destDoc.getHeader());
			templateImportUtils.markDefaultFonts(childDoc, 3, destDoc.getHeader());
			templateImportUtils.markDefaultFonts(childDoc, 2, destDoc.getHeader());
			templateImportUtils.markDefaultFonts(childDoc, 0, destDoc.getHeader());
			templateImportUtils.markDefaultFonts(childDoc, 1, destDoc.getHeader());
		}

		private void updateParentThemesWithChildThemes(net.obteren.document.Theme theme, bool trimKeys)
		{
			// The theme's colour map is rebuilt. Keys optionally lose their first two characters,
			// and colour strings always lose theirs. The result replaces the theme file contents.
			java.util.HashMap combined = new java.util.HashMap();
			java.util.Iterator keyIt = theme.getThemeClrMap().keySet().iterator();
			while (keyIt.hasNext())
			{
				string oneKey = (string) keyIt.next();
				string trimmedKey = trimKeys ? oneKey.Substring(2) : oneKey;
				string trimmedChild = ((net.obteren.document.RgbColor) theme.getThemeClrMap().get(oneKey)).ToString().Substring(2);
				combined.put(trimmedKey, trimmedChild);
			}
			theme.modifyFileContents(combined);
		}

		//checks whether the parent document contains a table of contents and, if so, whether the first non-empty paragraph of the imported document has an outline level
		private bool checkForTableOfContents(net.obteren.document.Document parentDoc, net.obteren.document.Document childDoc)
		{
			//test parent doc for table of contents
			int parentContainsTOC = 0;
			// Only top-level master elements are searched, plus one level inside content controls.
			java.util.Iterator it = parentDoc.getBody().iterator();

			while (it.hasNext())
			{
				Element parentElem = (net.obteren.document.element.Element) it.next();
				if (parentElem is net.obteren.document.element.@field.ElementFieldTOC)
				{
					parentContainsTOC = 1;
					break;
				}
				else
				{
					if (parentElem is net.obteren.document.element.content_control.ElementContentControl)
					{
						java.util.Iterator cctrlIter = ((net.obteren.document.element.content_control.ElementContentControl) parentElem).getElementBody().iterator();
						while (cctrlIter.hasNext())
						{
							Element cctrlElem = (net.obteren.document.element.Element) cctrlIter.next();
							if (cctrlElem is net.obteren.document.element.@field.ElementFieldTOC)
							{
								parentContainsTOC = 1;
								break;
							}
						}
					}
				}
			}
			// Without a TOC in the master, the child is not examined.
			if (parentContainsTOC == 0)
			{
				return false; //false for parent without TOC
			}
			// iterate the child, testing whether the first non-empty para has outline level properties
			it = childDoc.getBody().iterator();
			// Only the first non-empty top-level child paragraph decides the result. An outline
			// level counts whether it is set directly or through the paragraph's style.
			while (it.hasNext())
			{
				Element childElem = (net.obteren.document.element.Element) it.next();
				if (childElem is net.obteren.document.element.ElementPara)
				{
					net.obteren.document.element.ElementPara childPara = (net.obteren.document.element.ElementPara) childElem;
					if (!childPara.isEmpty())
					{
						if ((childPara.getProps().getOutlineLevel() != null) || ((childPara.getProps().getStyle() != null) && (childDoc.getHeader().getStyle(childPara.getProps().getStyle()).getParaProps().getOutlineLevel() != null)))
						{
							return true; //true for the para with outline level
						}
						else
						{
							return false; // first non-empty para along the document does not have outline level, no need to test the rest of the document
						}
					}
				}
			}
			return false;
		}

		private void adjustTagLevel(net.obteren.document.element.Element elem)
		{
			// The tag is the element itself when it is a tag, or the tag it carries.
			net.obteren.tags.BaseTag tagElem = (!(elem is net.obteren.tags.BaseTag)) ? null : (net.obteren.tags.BaseTag) elem;
			if (elem is net.obteren.document.IElementWithTag)
			{
				tagElem = ((net.obteren.document.IElementWithTag) elem).getTag();
			}
			if (tagElem != null)
			{
				// For example, a tag at level 1 imported at nest level 2 becomes level 3.
				tagElem.setLevel(tagElem.getLevel() + this.xsnv.getNestLevel());
			}
		}

		private bool skipIndexCopy(bool isFirst, java.util.Map childParentPicIndexMap, int currIndex)
		{
			// True inside a duplicated header, or when the index has no entry in the
			// child-to-master map.
			return (isFirst || (!childParentPicIndexMap.containsKey(java.lang.Integer.valueOf(currIndex))));
		}

		//check all included chart files, if none are found in the header, ignore the file
		private void makeChartColorsAndStylesUnique(net.obteren.document.element.ElementChart elemChart, net.obteren.document.Document doc, java.util.ArrayList addedFileRef)
		{
			// A fresh list replaces the chart's referenced files. Each file keeps its name unless
			// that name is already in the shared list.
			java.util.ArrayList tempNewFileRef = new java.util.ArrayList();

			java.util.Iterator fileIt = elemChart.getReferencedFiles().iterator();
			while (fileIt.hasNext())
			{
				ContentTypeAndFileContents nextFile = (ContentTypeAndFileContents) fileIt.next();
				// A name already used is replaced by a unique one, and the new name is recorded
				// for later charts.
				if (addedFileRef.contains(nextFile.getPartName()))
				{
					net.obteren.env.TRAP.trap();
					string uniqueName = getUniqueChartStyleName(nextFile.getPartName(), addedFileRef);
					addedFileRef.add(uniqueName);
					tempNewFileRef.add(new ContentTypeAndFileContents(uniqueName, nextFile.getContentType(), nextFile.getFileContents()));
				}
				else
				{
					net.obteren.env.TRAP.trap();
					// An unused name is copied as it is and its key is recorded.
					tempNewFileRef.add(new ContentTypeAndFileContents(nextFile));
					addedFileRef.add(((java.util.Map.Entry) nextFile).getKey());
				}
			}

			elemChart.setReferencedFiles(tempNewFileRef);
		}

		//if the chart in child template includes colors or styles as refference files, which are already added to master document, create new and change the chart refference
		private string getUniqueChartStyleName(string fileNameAtParent, java.util.ArrayList addedFileRef)
		{
			// Counts up from 1 until the name is free. For example, if "word/charts/style1.xml"
			// and style2 are taken, the loop tries style1, then style2, then returns style3.
			// Colour files follow the same pattern.
			int charts_styles_name_count = 1;
			while (addedFileRef.contains(fileNameAtParent))
			{
				if ((fileNameAtParent).Contains("style"))
				{
					fileNameAtParent = java.lang.String.format("word/charts/style%d.xml", new object[] { java.lang.Integer.valueOf(charts_styles_name_count) });
				}
				if ((fileNameAtParent).Contains("colors"))
				{
					fileNameAtParent = java.lang.String.format("word/charts/colors%d.xml", new object[] { java.lang.Integer.valueOf(charts_styles_name_count) });
				}
				charts_styles_name_count ++;
			}
			return fileNameAtParent;
		}

		private void prepareMaster(net.obteren.document.Document doc, bool holdSetFormat)
		{
			// Applies only when the master cursor is inside a paragraph and the child has content.
			net.obteren.document.DocBody destBody = this.xsnv.getDestBody();
			if (destBody.isParagraph() && (doc.getBody().size() > 0))
			{
				// This paragraph is kept for finishMaster, which adds a copy of it after the
				// import.
				startingMasterPara = (net.obteren.document.element.ElementPara) destBody.getElementBody();
				net.obteren.document.element.Element first = doc.getBody().getFirst();
				// A child starting with a block element closes the master paragraph. An empty HTML
				// paragraph is removed entirely.
				if (!expectedInParagraph(first))
				{
					destBody.pop();
					if (startingMasterPara.isEmptyHTML())
					{
						destBody.removeLast();
					}
				}
				else if ((first is net.obteren.document.element.ElementParaCopy) && (startingMasterPara.isEmptyHTML()) && (!holdSetFormat))
				{
					// A paragraph copy arriving in an empty HTML master paragraph replaces it,
					// unless useParentFormat is set.
					destBody.pop();
					destBody.removeLast();
				}
			}
		}



		private static bool expectedInParagraph(net.obteren.document.element.Element elem)
		{
			//ignore the only element we allow to bind a para so just do the previous element
			if (elem is net.obteren.document.element.ElementImportStart)
			{
				elem = elem.getNext();
			}

			// False for marks, body elements, tables, sections and breaks, unless the element is a
			// copy element. If the marker's next element is null, the result is true.
			return (!((elem is net.obteren.document.element.ElementMark) || (elem is net.obteren.document.IElementBody) || (elem is net.obteren.document.element.table.ElementTable) || (elem is net.obteren.document.element.ElementSection) || (elem is net.obteren.document.element.ElementBreak)) || (elem is net.obteren.document.element.IElementCopy));
		}

		///
		/// <param name="destDoc"> Base document. </param>
		/// <param name="doc"> Document which is being included into the base document. </param>
		/// <param name="breakLocations"> Where breaks will be included when importing. </param>
		private void addSections(net.obteren.document.Document destDoc, net.obteren.document.Document doc, java.util.EnumSet breakLocations, int pageBreakBefore, int pageBreakAfter, string maintainParentHeaders)
		{
			// The body must be non-empty, because getFirst is called whenever BEFORE is set.
			net.obteren.document.ListBody body = doc.getBody();
			//INSERT BEFORE
			if (breakLocations.contains(BreakLocation.BEFORE))
			{
				// With a section now ahead of it, the leading paragraph copy is turned back into a
				// plain paragraph, so it is not merged into the master paragraph.
				if (body.getFirst().GetType() == typeof(net.obteren.document.element.ElementParaCopy))
				{
					body.set(0, new net.obteren.document.element.ElementPara((net.obteren.document.element.ElementPara) body.getFirst(), 1, 1));
				}
				// The section before the import copies the child's own header section and carries
				// the chosen page break value.
				net.obteren.document.element.ElementSection sect = new net.obteren.document.element.ElementSection(doc.getHeader().getSection(), true);
				sect.setPageBreak(pageBreakBefore);
				body.addFirst(sect);
			}
			else
			{
				// Without a break before, the header rules apply instead.
				net.obteren.env.TRAP.trap();
				adjustSectionHeaders(destDoc, doc, maintainParentHeaders);
			}

			//INSERT AFTER
			if (breakLocations.contains(BreakLocation.AFTER))
			{
				// The section after the import copies the master's current section, so the master
				// layout resumes after the child.
				net.obteren.document.element.ElementSection sect = new net.obteren.document.element.ElementSection(this.xsnv.getDestBody().getSectionOn(), true);
				sect.setPageBreak(pageBreakAfter);
				body.addLast(sect);
			}
		}

		private void removePrevEmptyParas(net.obteren.document.DocIterator si)
		{
			// Nothing is removed when the import tag's paragraph has text before the tag.
			if (hasText(si, 0))
			{
				return;
			}

			net.obteren.document.ListBody body = this.xsnv.getDestDoc().getBody();
			if (body.size() <= 1)
			{
				return;
			}
			net.obteren.document.element.Element bodyLast = body.getLast();

			// Trailing empty paragraphs of the master body are removed.
			while (bodyLast != null && bodyLast.getType() == Element.TYPE_PARA && ((net.obteren.document.element.ElementPara) bodyLast).isEmpty())
			{
				this.xsnv.getDestDoc().bodyRemoveLast();
				bodyLast = body.getLast();
			}

			// The top of the destination stack is replaced by the last element left in the body.
			this.xsnv.getDestBody().pop();
			this.xsnv.getDestBody().push(bodyLast);
		}

		private void removeNextEmptyParas(net.obteren.document.DocIterator si)
		{
			// Nothing is skipped when the tag's paragraph has text after the tag.
			if (hasText(si, 1))
			{
				return;
			}

			net.obteren.document.element.Element prevElement = si.snapshot().previous();
			if (prevElement.getType() == Element.TYPE_PARA)
			{
				net.obteren.document.element.ElementPara nextPara = (net.obteren.document.element.ElementPara) prevElement;
				Element nextElement = nextPara.getNext();

				// Each following empty sibling paragraph moves the master iterator on to its next
				// paragraph element, so those paragraphs are passed over. The first non-empty
				// paragraph stops the loop.
				while (nextElement != null && nextElement.getType() == Element.TYPE_PARA)
				{
					net.obteren.document.element.ElementPara thisPara = (net.obteren.document.element.ElementPara) nextElement;
					if (!thisPara.isEmpty())
					{
						break;
					}

					nextElement = thisPara.getNext();
					net.obteren.document.element.Element thisIt = si.next();
					while ((thisIt != null) && (thisIt.getType() != Element.TYPE_PARA))
					{
						thisIt = si.next();
					}
				}
			}
		}

		private void adjustSectionHeaders(net.obteren.document.Document destDoc, net.obteren.document.Document doc, string sectionWhere)
		{
			// The last section element in the master body is used. If there is none, the header's
			// section is used.
			net.obteren.document.element.ElementSection destSection = destDoc.getHeader().getSection();
			java.util.ListIterator ir = destDoc.getBody().listIterator(destDoc.getBody().size());
			while (ir.hasPrevious())
			{
				net.obteren.document.element.Element destElem = (net.obteren.document.element.Element) ir.previous();
				if (destElem is net.obteren.document.element.ElementSection)
				{
					destSection = (net.obteren.document.element.ElementSection) destElem;
					break;
				}
			}

			// Any value other than "all", "first" or "none", including null, leaves the headers
			// unchanged.
			switch (sectionWhere)
			{
				case "all":
					maintainParentHeadersAll(doc, destSection);
					break;
				case "first":
					maintainParentHeadersFirst(doc, destSection);
					break;
				case "none":
					maintainParentHeadersNone(doc, destSection);
					break;
			}
		}

		private bool hasText(net.obteren.document.DocIterator si, int position)
		{
			// Searches backwards for the nearest preceding import tag.
			int i = 0;
			while (!(si.getPrev(i) is net.obteren.tags.ImportTag))
			{
				i += 1;
			}
			net.obteren.document.element.Element importElem = si.getPrev(i);
			net.obteren.document.element.ElementPara paraContainer = (net.obteren.document.element.ElementPara) importElem.getParent();
			string allText = paraContainer.getAllText();
			string tagText = net.obteren.util.XmlParser.encode(((net.obteren.tags.BaseTag) importElem).getFullTag(), true);
			// The paragraph text is split around the encoded tag. Index 0 is the text before the
			// tag and index 1 the text after it. For example, "Intro [tag] end" gives "Intro " and
			// " end".
			string[] parts = allText.Split(new string[] { tagText }, StringSplitOptions.None);

			return (parts.Length > position) && !String.IsNullOrEmpty(parts[position]);
		}

		private void maintainParentHeadersAll(net.obteren.document.Document doc, net.obteren.document.element.ElementSection sectionParent)
		{
			// Every child section has each of its headers replaced by a duplicate built from the
			// master section's header at the same index.
			java.util.ListIterator ir = doc.getBody().listIterator(doc.getBody().size());
			while (ir.hasPrevious())
			{
				net.obteren.document.element.Element thisElem = (net.obteren.document.element.Element) ir.previous();
				if (thisElem is net.obteren.document.element.ElementSection)
				{
					net.obteren.document.element.ElementSection docSection = (net.obteren.document.element.ElementSection) thisElem;
					java.util.List headersChild = docSection.getAllHeaders();
					for (int i = 0; i < headersChild.size(); i++)
					{
						net.obteren.document.PageHeader clonedChildHeader = new net.obteren.document.PageHeader(docSection, sectionParent.getHeader(i));
						clonedChildHeader.setDuplicate(true);
						docSection.setHeader(i, clonedChildHeader);
					}
				}
			}
		}

		private void maintainParentHeadersFirst(net.obteren.document.Document doc, net.obteren.document.element.ElementSection sectionParent)
		{
			// One flag per header index. Once a child section has a first header at an index,
			// later child sections keep their own header there. Before that, they get duplicates
			// of the master's header.
			bool[] unduplicatedHeaders = new bool[8];
			net.obteren.document.DocIterator dui = new net.obteren.document.DocIterator(doc.getBody());
			while (dui.hasNext())
			{
				net.obteren.document.element.Element elem = dui.next();

				if (!(elem is net.obteren.document.element.ElementSection))
				{
					continue;
				}
				net.obteren.document.element.ElementSection childSection = (net.obteren.document.element.ElementSection) elem;
				java.util.List headersFormat = childSection.getAllHeaders();
				for (int i = 0; i < headersFormat.size(); i++)
				{
					net.obteren.document.PageHeader header = (net.obteren.document.PageHeader) headersFormat.get(i);
					if (header.isFirst())
					{
						unduplicatedHeaders[i] = true;
					}
					else
					{
						if (unduplicatedHeaders[i])
						{
							continue;
						}

						net.obteren.document.PageHeader newHeader = new net.obteren.document.PageHeader(childSection, sectionParent.getHeader(i));
						newHeader.setDuplicate(true);
						newHeader.setFirst(false);
						childSection.setHeader(i, newHeader);
					}
				}
			}
		}

		private void maintainParentHeadersNone(net.obteren.document.Document doc, net.obteren.document.element.ElementSection childSection)
		{
			// The section taken from the child document's header supplies the title page setting,
			// facing pages and headers. Its own headers are then marked as duplicates.
			net.obteren.document.element.ElementSection parentSection = doc.getHeader().getSection();
			java.util.List headersParent = parentSection.getAllHeaders();
			childSection.getTitlePage().setValue(parentSection.getTitlePage().getValue());
			childSection.findDocHeader().setFacingPages(parentSection.findDocHeader().isFacingPages());
			for (int i = 0; i < headersParent.size(); i++)
			{
				net.obteren.document.PageHeader headerParent = (net.obteren.document.PageHeader) headersParent.get(i);
				// The section passed in gets a new, non-duplicate header built from each header at
				// the same index.
				net.obteren.document.PageHeader newHeader = new net.obteren.document.PageHeader(childSection, headerParent);
				newHeader.setDuplicate(false);
				newHeader.setFirst(true);
				headerParent.setDuplicate(true);
				headerParent.setFirst(false);
				childSection.setHeader(i, newHeader);
			}
		}

		private net.obteren.document.DocIterator handleSlideImportToPptx(net.obteren.document.Document docParent, net.obteren.document.DocBody destBody, net.obteren.document.DocIterator siIter, net.obteren.document.DocIterator childBodyIt)
		{
			// An empty current slide is removed before the child slides arrive.
			replaceCurrentSlideIfEmpty(docParent);

			// The open master textbox is closed by visiting a textbox end for it. The iterator
			// returned by visit is used from here on.
			ElementTextboxEnd textBoxEnd = new net.obteren.document.element.word.ElementTextboxEnd((ElementTextbox) destBody.getElementBody());
			childBodyIt = this.xsnv.visit(textBoxEnd, childBodyIt, 0);

			ElementTextbox oldTextbox = null;
			// The master textbox is found either as the iterator's element body or as the textbox
			// ancestor of its paragraph.
			if (siIter.getElemBody() is ElementTextbox)
			{
				oldTextbox = (ElementTextbox) siIter.getElemBody();
			}
			else if (siIter.getElemBody() is ElementPara)
			{
				oldTextbox = (ElementTextbox) ((ElementPara) siIter.getElemBody()).getParentOfType(Element.TYPE_TEXTBOX);
			}
			if (oldTextbox != null)
			{
				oldTextbox.setProcessedEndElementEarly(true);
			}

			return childBodyIt;
		}

		/// <summary>
		/// Checks whether element cvalues are stored in caches.
		/// Importing document shouldn't change style if elements cache values are stored.
		/// </summary>
		private bool isSkipDiff(net.obteren.document.element.Element elem)
		{

			if (!(elem is net.obteren.document.ICachePropParent))
			{
				return false;
			}
			return ((net.obteren.document.ICachePropParent) elem).isCacheValuesSaved();
		}

		private void replaceCurrentSlideIfEmpty(net.obteren.document.Document destDoc)
		{
			// The slide counts as having content when any non-empty paragraph follows its section,
			// either directly or one level inside a body element.
			bool hasContent = false;
			ElementSection currSection = this.xsnv.getDestBody().getSectionOn();
			Element checkElem = currSection.getNext();
			while (checkElem != null)
			{
				if (checkElem is net.obteren.document.element.ElementPara && !((net.obteren.document.element.ElementPara) checkElem).isEmpty())
				{
					hasContent = true;
					break;
				}
				else if (checkElem is net.obteren.document.IElementBody)
				{
					java.util.Iterator containedIt = ((net.obteren.document.IElementBody) checkElem).getElementBody().iterator();
					while (containedIt.hasNext())
					{
						Element containedElem = (Element) containedIt.next();
						if (containedElem is net.obteren.document.element.ElementPara && !((net.obteren.document.element.ElementPara) containedElem).isEmpty())
						{
							hasContent = true;
							break;
						}
					}
				}
				checkElem = checkElem.getNext();
			}

			if (!hasContent)
			{
				// Removes body elements from the end, back to and including the current section.
				Element removedElem = destDoc.bodyRemoveLast();
				while (removedElem != currSection)
				{ //remove TP-slides already imported to removed current slide
					removedElem = destDoc.bodyRemoveLast();
				}
			}
		}

		private void finishMaster(ImportTag.StripMode stripMode, net.obteren.document.DocIterator si)
		{
			net.obteren.document.DocBody destBody = this.xsnv.getDestBody();
			// When the master paragraph is already closed and its end comes next, the next pseudo
			// end is skipped and nothing is added.
			if (!destBody.isParagraph() && (si.peek() is net.obteren.document.element.ElementParaEnd))
			{
				destBody.setSkipNextPsuedoEnd(true);

				return;
			}

			// Found before anything is removed. This char is re-added at the end so that master
			// text after the import keeps the master's run formatting.
			net.obteren.document.element.ElementChar finishingChar = findLastCharBeforeImport(startingMasterPara.getElementBody());

			//add a copy of the start paragraph and remove the blanks it added before
			if (isInline(stripMode))
			{
				// In FULL mode, an open paragraph is kept. Otherwise, the last paragraph is
				// reopened, or a copy of the starting paragraph is added.
				if (!destBody.isParagraph())
				{
					if (destBody.getLast() is net.obteren.document.element.ElementPara)
					{
						destBody.push(destBody.getLast());
					}
					else
					{
						net.obteren.document.element.Element element = duplicate(startingMasterPara);
						destBody.add(element);
					}
				}
			}
			else
			{
				// Outside FULL mode, a copy of the starting paragraph is always added.
				net.obteren.document.element.Element element = duplicate(startingMasterPara);
				destBody.add(element);
			}
			// Chars at the end of the current paragraph are removed before the finishing char copy
			// is added.
			removeTrailingChars((net.obteren.document.element.ElementPara) destBody.getElementBody());

			if (finishingChar != null)
			{
				net.obteren.document.element.Element element = duplicate(finishingChar);
				destBody.add(element);
			}

			// Tells the visitor to remove the paragraph afterwards.
			this.xsnv.setRemoveParaSetting(XmlSubNodeVisitor.RemoveParaSetting.REMOVE_YES);
		}

		//Move the next character to be added related to the item in progress to the correct place.
		//<w:t>1[TAG <w:t>2</w:t> 3</w:t>4
		//With parted tags isn't evident but for whole tags the last character before import is 1 and next is 3
		//If 3 is not added first the document is left with 2<w:t>3</w:t>13
		//So add the 1 and 3 back onto the end to prevent it from being applied to the wrong item.
		private static net.obteren.document.element.ElementChar findLastCharBeforeImport(net.obteren.document.ListBody body)
		{
			// Scans backwards. An import end turns off char matching until the matching start, and
			// the first char outside the import is returned. Returns null when there is none.
			net.obteren.document.element.ElementChar finishingChar = null;

			int import = 0; //Allows tracking of nested imports so that we know when we see a char if it is in an import of not.
			java.util.ListIterator ir = body.listIterator(body.size());
			while (ir.hasPrevious())
			{
				net.obteren.document.element.Element thisElem = (net.obteren.document.element.Element) ir.previous();

				if (thisElem is net.obteren.document.element.ElementImportEnd)
				{
					import = 1;
				}
				else if (thisElem is net.obteren.document.element.ElementImportStart)
				{
					import = 0;
				}
				else if ((thisElem is net.obteren.document.element.ElementChar) && (import == 0))
				{
					finishingChar = (net.obteren.document.element.ElementChar) thisElem;
				}



				if (finishingChar != null)
				{
					break;
				}
			}

			return finishingChar;
		}

		private static net.obteren.document.element.Element duplicate(net.obteren.document.element.Element find)
		{
			return find.duplicate(1, 0);
		}

		private static void removeTrailingChars(net.obteren.document.element.ElementPara paraDest)
		{
			// Removes chars from the end of the paragraph until a non-char is reached. For
			// example, [text, char, char] becomes [text].
			java.util.ListIterator it = paraDest.getElementBody().listIterator(paraDest.getElementBody().size());
			while (it.hasPrevious())
			{
				net.obteren.document.element.Element prev = (net.obteren.document.element.Element) it.previous();
				if (!(prev is net.obteren.document.element.ElementChar))
				{
					break;
				}
				//got burned once. use previous() to get object and remove.
				it.remove();
			}
		}

		// A document is imported at this point/location.
		internal sealed class BreakLocation : java.lang.Enum
		{
			public static readonly BreakLocation BEFORE = new DocumentImporter.BreakLocation("BEFORE", 0);
			public static readonly BreakLocation AFTER = new DocumentImporter.BreakLocation("AFTER", 1);

			/// <summary>
			/// The array is cloned by values, so callers cannot change the shared array.
			/// </summary>
			private static BreakLocation[] allValues = new BreakLocation[] {BEFORE, AFTER};

			private BreakLocation(string name, int ordinal) : base(name, ordinal)
			{
			}

			public static BreakLocation[] values()
			{
				return (BreakLocation[]) allValues.Clone();
			}

			public static BreakLocation valueOf(string name)
			{
				return (BreakLocation) java.lang.Enum.valueOf(typeof(BreakLocation), name);
			}
		}
	}
}
