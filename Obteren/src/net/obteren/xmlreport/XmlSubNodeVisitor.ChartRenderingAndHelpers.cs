/*
 * Helpers for the report node visitor that replay deferred imports, prune switch sections that
 * ended up empty, restart list numbering on each pass of a for-each, drop table rows marked empty,
 * render charts and emit out-tag text. Output reaches the destination through processElement on
 * the DocIterator that is passed in and returned. Several fields carry state between calls:
 * pendingImports and inlineImportSheets for imports; prevListIndex, previousListIndexProp and
 * listForEachIterationOn for numbering; hasSomeEmptyRows between row marking and row removal.
 * Chart data comes from retrieveChartData and then goes through one of the two rendering paths,
 * both checking the report timeout between steps.
 */
using System;
using net.obteren.env;
using net.obteren.datasource;
using net.obteren.tags;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.excel;
using net.obteren.document.element.table;
using net.obteren.format;
using net.obteren.util;
using net.obteren.chart;
using net.obteren.chart.datasource;
using net.obteren.xmlreport.xsnv;
namespace net.obteren.xmlreport {
    /// <summary>
    ///The main reporting engine node visitor class.
    /// </summary>
    public partial class XmlSubNodeVisitor {
        
        /// <summary>
        /// Replays every pending import whose recorded section is this same section object, then
        /// hides the worksheets gathered for inline imports. Imports recorded for other sections
        /// stay pending.
        /// </summary>
        private void handlePendingImports(global::net.obteren.document.DocIterator docIterator, global::net.obteren.document.element.ElementSection section) {
            if (pendingImports.isEmpty()) {
                return;
            }
            global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
            global::java.util.HashMap varNameToImport = new global::java.util.HashMap();
            // Each value in pendingImports is a TwoTuple holding the import tag first and the
            // section it was recorded in second.
            for (global::java.util.Iterator enumerator = pendingImports.keySet().iterator(); enumerator.hasNext(); ) {
                string varName = (string)enumerator.next();
                global::net.obteren.util.TwoTuple twoTuple = (global::net.obteren.util.TwoTuple)pendingImports.get(varName);
                global::net.obteren.tags.ImportTag importTag = (global::net.obteren.tags.ImportTag)twoTuple.first;
                global::net.obteren.document.element.ElementSection sectionImport = (global::net.obteren.document.element.ElementSection)twoTuple.second;
                // Sections are compared by reference, so an equal but distinct section does not
                // match.
                if ((sectionImport == section)) {
                    // A duplicate is processed rather than the stored tag, and its select
                    // attribute is rewritten to use this key's variable name.
                    global::net.obteren.tags.ImportTag dupeImportTag = importTag.duplicate(3, 3);
                    dupeImportTag.setAttribute("select", createNewSelectForImport(dupeImportTag, varName));
                    arrayList.add(dupeImportTag);
                    varNameToImport.put(dupeImportTag, varName);
                    // The sheet is collected only when the inline attribute is exactly "true" and
                    // the section is a worksheet. A missing attribute or any other value leaves
                    // the sheet visible.
                    int inline = ((dupeImportTag.containsAttribute("inline")) && (global::java.lang.String.instancehelper_equals(dupeImportTag.getAttribute("inline"), "true")) ? 1 : 0);
                    if ((sectionImport is global::net.obteren.document.element.excel.ElementWorksheet) && (inline != 0)) {
                        inlineImportSheets.add((global::net.obteren.document.element.excel.ElementWorksheet)sectionImport);
                    }
                }
            }
            // Entries leave pendingImports only in this second loop, so the key iteration above
            // never sees the map change while it runs. varNameToImport maps each duplicate tag
            // back to its key for that removal.
            for (global::java.util.Iterator enumerator = arrayList.iterator(); enumerator.hasNext(); ) {
                global::net.obteren.tags.ImportTag importTag = (global::net.obteren.tags.ImportTag)enumerator.next();
                processImport(docIterator, importTag, true);
                pendingImports.remove((string)varNameToImport.get(importTag));
            }
            // Every sheet in the field list is hidden, including any added before this call. The
            // list is then emptied so no sheet is handled twice.
            for (global::java.util.Iterator enumerator = inlineImportSheets.iterator(); enumerator.hasNext(); ) {
                global::net.obteren.document.element.excel.ElementWorksheet worksheet = (global::net.obteren.document.element.excel.ElementWorksheet)enumerator.next();
                worksheet.setHidden(true);
            }
            inlineImportSheets.clear();
        }
        
        /// <summary>
        /// Removes the sections of the switch that ended last when every element up to each
        /// section's end marker is an empty paragraph or an empty textbox.
        /// </summary>
        private void removeEmptySectionsFromSwitch() {
            global::java.util.ArrayList sectionsThisSwitch = (global::java.util.ArrayList)this.switchSections.get(previouslyEndedSwitch);
            global::java.util.LinkedHashMap sectionsToRemove = new global::java.util.LinkedHashMap();
            // Each section starts out as a removal candidate and is dropped on the first child
            // that is not known to be empty. A section whose next element is null or its end
            // marker stays a candidate.
            for (global::java.util.Iterator enumerator = sectionsThisSwitch.iterator(); enumerator.hasNext(); ) {
                global::net.obteren.document.element.ElementSection section = (global::net.obteren.document.element.ElementSection)enumerator.next();
                sectionsToRemove.put(section, new global::java.util.ArrayList());
                global::net.obteren.document.element.Element child = section.getNext();
                while ((((child == null) || (child is global::net.obteren.document.element.ElementSectionEnd))) == false) {
                    // Only paragraphs and textboxes can count as empty. Any other element type
                    // leaves this at 0, which keeps the section.
                    int empty = 0;
                    switch (child.getType()) {
                        case Element.TYPE_PARA:
                            empty = (((global::net.obteren.document.element.ElementPara)child).isEmpty() ? 1 : 0);
                            break;
                        case Element.TYPE_TEXTBOX:
                            empty = (((global::net.obteren.document.element.word.ElementTextbox)child).isEmpty() ? 1 : 0);
                            break;
                    }
                    if (empty == 0) {
                        sectionsToRemove.remove(section);
                        break;
                    }
                    child = child.getNext();
                }
            }
            // The LinkedHashMap keeps insertion order, so reversing it handles the sections from
            // last to first.
            global::java.util.ArrayList newOrder = new global::java.util.ArrayList(sectionsToRemove.keySet());
            global::java.util.Collections.reverse(newOrder);
            for (global::java.util.Iterator enumerator = newOrder.iterator(); enumerator.hasNext(); ) {
                global::net.obteren.document.element.ElementSection current = (global::net.obteren.document.element.ElementSection)enumerator.next();
                int start = this.destDoc.bodyGetIndex(current);
                // Each stored list is still empty when read here, so end equals start and one body
                // entry is removed: the one at the section's current index.
                int end = start + ((global::java.util.ArrayList)sectionsToRemove.get(current)).size();
                // Indexes run downward, so removing one entry does not shift the entries still to
                // be removed.
                for (int j = end; (j >= start); j += -1) {
                    this.destDoc.bodyRemove(j);
                }
            }
        }
        
        public virtual int getNestLevel() {
            return this.nestLevel;
        }
        
        /// <summary>
        /// The given paragraph only decides whether any work is done. All later reads and writes
        /// act on the previous paragraph of the top run stack.
        /// </summary>
        private void restartNumbering(global::net.obteren.document.element.ElementPara para) {
            if (!para.getProps().isList()) {
                return ;
            }
            global::net.obteren.xmlreport.xsnv.TagState tagsstate = this.documentStack.getTopTagState();
            global::net.obteren.document.ListIndexProperty newListIndexProp = this.documentStack.getTopRunStack().getPrevPara().getProps().getCalculatedListIndex();
            // Outline lists are left alone and keep their numbering across iterations.
            if ((((newListIndexProp != null) && (newListIndexProp.isOff() == false))) && (((this.destHdr.getListByIndex(newListIndexProp.getIndex()) != null) && (this.destHdr.getListByIndex(newListIndexProp.getIndex()).getOutline())))) {
                return ;
            }
            // checkForEachListIteration is called only when the tag state asks for lists to be
            // reset, and it updates listForEachIterationOn as a side effect.
            if ((((tagsstate != null) && (tagsstate.isResetLists())) && (this.checkForEachListIteration(newListIndexProp)))) {
                // The original list index is stored, not the new one. Later paragraphs of the same
                // iteration that carry this original index are matched against it in the else
                // branch.
                this.prevListIndex = newListIndexProp.getIndex();
                if ((((newListIndexProp != null) && (newListIndexProp.isOff() == false))) && (this.destHdr.getListByIndex(newListIndexProp.getIndex()).isNumbered())) {
                    // A fresh list is taken from the tag state only for numbered lists. Bulleted
                    // lists keep their index.
                    int newList = tagsstate.getNewListIndex(this.destHdr, newListIndexProp.getIndex());
                    global::net.obteren.document.ListIndexProperty newLip = new global::net.obteren.document.ListIndexProperty(newList);
                    this.documentStack.getTopRunStack().getPrevPara().getProps().setListIndex(newLip);
                    this.previousListIndexProp = newLip;
                }
            } else {
                // Within the same iteration, a paragraph whose list index matches the stored
                // original gets the restarted list again. For example, with the original list 4
                // remapped to new list 9, a second paragraph on list 4 is also set to 9.
                if (((this.prevListIndex != -1) && (global::java.lang.Object.ReferenceEquals(this.previousListIndexProp, null) == false)) && (this.prevListIndex == newListIndexProp.getIndex())) {
                    this.documentStack.getTopRunStack().getPrevPara().getProps().setListIndex(this.previousListIndexProp);
                }
            }
        }
        
        /// <summary>
        /// Deletes rows that markRowForRemovalIfEmpty flagged earlier. Rows are only marked there,
        /// so the table is not altered while it is still being filled.
        /// </summary>
        private void removeMarkedRows(global::net.obteren.document.element.table.ElementTable table) {
            if ((this.hasSomeEmptyRows == false) || (table == null)) {
                return ;
            }
            for (global::java.util.Iterator enumerator = table.iterator(); enumerator.hasNext(); ) {
                global::net.obteren.document.element.table.ElementRow row = (global::net.obteren.document.element.table.ElementRow)enumerator.next();
                if (row.isRemovePending()) {
                    // Removal goes through the iterator so the table's row collection is not
                    // modified under a running loop.
                    enumerator.remove();
                }
            }
            // Row indexes are renumbered after the gaps close, and the flag is cleared so later
            // calls return at once until another row is marked.
            table.updateRowIndexes();
            this.hasSomeEmptyRows = false;
        }
        
        private void markRowForRemovalIfEmpty(global::net.obteren.document.element.table.ElementRow rowOn) {
            // A null row is ignored. Marking sets the shared flag that lets removeMarkedRows do
            // its work.
            if (((rowOn != null) && (rowOn.isEmpty(true)))) {
                rowOn.markForRemoval();
                this.hasSomeEmptyRows = true;
            }
        }
        
        /// <summary>
        /// Replaces the first ${...} placeholder in the select attribute with the given variable
        /// name and prefixes a single quote. A select without "${" is returned unchanged.
        /// </summary>
        private string createNewSelectForImport(global::net.obteren.tags.ImportTag importTag, string nextVarName) {
            string origSelect = importTag.getAttribute("select");
            if (global::java.lang.String.instancehelper_contains(origSelect, "${")) {
                // The span runs from the first "${" to the first "}" in the string, inclusive. For
                // example, "${data}/row" with "v2" gives the span "${data}" and the result
                // "'v2/row".
                string innerVariable = global::java.lang.String.instancehelper_substring(origSelect, global::java.lang.String.instancehelper_indexOf(origSelect, "${"), ((global::java.lang.String.instancehelper_indexOf(origSelect, "}") + 1)));
                // The replace affects every occurrence of that span, not just the first.
                return "\'" + global::java.lang.String.instancehelper_replace(origSelect, innerVariable, nextVarName);
            }
            return origSelect;
        }
        
        /// <summary>
        /// Returns true when the for-each iteration enclosing the current position differs from the
        /// one recorded at the last restart, or when the list index has changed, and records the
        /// new iteration index.
        /// </summary>
        private bool checkForEachListIteration(global::net.obteren.document.ListIndexProperty lip) {
            global::net.obteren.datasource.DataSourceNode[] nodes = this.nodeStack.getArray();
            int nodeCount = nodes.Length;
            for (int i = 0; (i < nodeCount); ++i) {
                global::net.obteren.datasource.DataSourceNode node = nodes[i];
				if (node.getIterator() != null) {
                // For each data node with an iterator, the tag stack is searched from its top down
                // for a ForEachTag that is the very tag that iterator belongs to.
                for (int j = docPosBody.getTagStack().Length - 1; (j >= 0); j -= 1) {
                    if (docPosBody.getTagStack()[j].getTagOn() is global::net.obteren.tags.ForEachTag) {
                        global::net.obteren.tags.ForEachTag feTag = (global::net.obteren.tags.ForEachTag)(docPosBody.getTagStack()[j].getTagOn());
                        if ((node.getIterator().getTag() == feTag)) {
                            // For example, if iteration 2 was recorded and the node is now on
                            // iteration 3, the result is true. A second paragraph in iteration 3
                            // on the same list gives false, so restartNumbering reuses the stored
                            // property instead.
                            if (((this.listForEachIterationOn == -1) || (this.listForEachIterationOn != node.getIterator().getIndex()) || (lip.getIndex() != this.prevListIndex))) {
                                // The stored iteration index is taken from the node that matched.
                                this.listForEachIterationOn = node.getIterator().getIndex();
                                return true;
                            }
                        }
                    }
                }
				}
            }
            return false;
        }
        
        /// <summary>
        /// Fetches the chart data set from the current node of the tag's data source, using the
        /// whole node stack and the locale. It then attaches titles built from the same node.
        /// </summary>
        private global::net.obteren.chart.datasource.IChartDataSet retrieveChartData(global::net.obteren.tags.ChartTag tag, global::java.util.Locale locale) {
            this.procReport.checkTimeout();
            global::net.obteren.chart.datasource.IChartDataSet data = this.nodeStack.getTopNode(tag.getDatasource()).getData(tag, nodeStack.getArray(), locale);
            this.procReport.checkTimeout();
            data.setTitles(new global::net.obteren.chart.chartml.parse.ChartTitles(nodeStack.getTopNode(tag.getDatasource()), nodeStack.getArray(), tag, locale));
            return data;
        }
        
        /// <summary>
        /// Fills a copy of the template chart with the data and emits it, leaving the template
        /// element unchanged.
        /// </summary>
        private global::net.obteren.document.DocIterator processChartUsingOpenXmlRendering(global::net.obteren.document.element.ElementChart element, global::net.obteren.chart.datasource.IChartDataSet data, global::net.obteren.document.DocIterator docIterator) {
            this.procReport.checkTimeout();
            element = element.duplicate(1, 0);
            element.setChartData(data);
            this.pcx.populate(element);
            this.procReport.checkTimeout();
            return this.processElement(docIterator, element, true);
        }

        /// <summary>
        /// Tries to emit the chart natively by rewriting its chart XML. If the limits are exceeded
        /// or the update fails, it renders a picture of the chart through the chart provider
        /// instead.
        /// </summary>
        private global::net.obteren.document.DocIterator processChartUsingClassicRendering(global::net.obteren.document.element.ElementChart element, global::net.obteren.tags.ChartTag tag, global::net.obteren.chart.datasource.IChartDataSet data, global::net.obteren.document.DocIterator docIterator, global::java.util.Locale locale) {
            ChartProvider p = null;
            this.procReport.checkTimeout();
            global::net.obteren.util.TwoTuple dimensions = calculateChartDimensions(element);
            // ChartML is built before any rendering is attempted, so a failure here throws before
            // either path runs.
            global::net.obteren.chart.chartml.IChartMLCarrier mlCarrier = generateChartMl(tag, data, ((global::java.lang.Integer)dimensions.first).intValue(), ((global::java.lang.Integer)dimensions.second).intValue());
            this.procReport.checkTimeout();
            element = element.duplicate(1, 0);
            try {
                // When the data exceeds the limits this block is skipped and the picture path
                // runs.
                if (!this.exceedsChartLimits(tag, data)) {
                    this.procReport.checkTimeout();
                    string updatedChartXml = net.obteren.chart.ChartUtils.updateChart(element.getChartXml(), (net.obteren.tags.ChartTag)element.getTag(), data, this.destHdr.getTemplateOfficeVersion());
                    element.updateChartXml(updatedChartXml);
                    // data is handed to the element here and returns without reaching the finally
                    // below, which closes data only on the picture path.
                    string drawingElement = net.obteren.chart.ChartUtils.updateTag(element.getOoxmlDrawingElement(), null);
                    element.setOoxmlDrawingElement(drawingElement);
                    element.setPopulated(true);
                    element.setChartData(data);
                    this.procReport.checkTimeout();
                    return this.processElement(docIterator, element, true);
                }
            } catch (global::net.obteren.report.data.exception.TableForEachExpansionHandlerException tfeEx) {
                throw new global::java.lang.RuntimeException(tfeEx);
            } catch (global::net.obteren.env.xml.TinyException ex) {
                // After these failures the chart XML is cleared and control continues to the
                // picture rendering below.
                TRAP.trap();
                log.warn("processChart", ex);
                element.updateChartXml(null);
            } catch (global::com.itextpdf.text.BadElementException ex) {
                TRAP.trap();
                log.warn("processChart", ex);
                element.updateChartXml(null);
            }
            try {
                p = this.procReport.getChartProvider();
                if ((p == null)) {
                    // A missing provider stops the chart with a TagException. The finally still
                    // closes data.
                    throw new TagException(28, "ChartProvider is not loaded. Check for mismatched assembly versions.", null);
                }
                int renderType = this.procReport.getChartRenderType();
                this.procReport.checkTimeout();
                // The provider's image stream becomes a picture element sized to the template
                // chart's extent, with the report's render type.
                global::net.obteren.document.element.ElementPict replace = new global::net.obteren.document.element.ElementPict(this.destHdr, p.buildChart(mlCarrier, data, ((global::java.lang.Integer)dimensions.first).intValue(), ((global::java.lang.Integer)dimensions.second).intValue(), locale, this.destHdr.getTheme(), renderType, this.destHdr).getStream(), tag, renderType);
                this.procReport.checkTimeout();
                replace.setExtent(new global::net.obteren.document.element.drawing.ExtentProperty(((global::java.lang.Integer)dimensions.first), ((global::java.lang.Integer)dimensions.second)));
                // Excel templates get a fixed wrap setting and a z-index of 1. Other templates
                // keep the template chart's z-index.
                if (this.destHdr.isExcelTemplate()) {
                    replace.msoWrap = new global::net.obteren.document.element.drawing.WrapProperty(110);
                    replace.setZIndex(1L);
                }
                else {
                    replace.setZIndex((element != null ? element.getZIndex() : 0L));
                }
                replace.setPopulated(true);
                return this.processElement(docIterator, replace, true);
            } finally {
                // Runs whether the picture is built or an exception escapes.
                data.close();
            }
        }
        
        /// <summary>
        /// Returns the chart extent's width first and height second, boxed as Integer. Both chart
        /// paths unbox them in that order.
        /// </summary>
        private global::net.obteren.util.TwoTuple calculateChartDimensions(global::net.obteren.document.element.ElementChart element) {
            return new global::net.obteren.util.TwoTuple(global::java.lang.Integer.valueOf(element.getExtent().getWidth())
			, global::java.lang.Integer.valueOf(element.getExtent().getHeight()))
			;
        }
        
        /// <summary>
        /// Builds the ChartML carrier for the tag and data, stamps the chart size on it and lets
        /// the data set apply itself to it.
        /// </summary>
        private global::net.obteren.chart.chartml.IChartMLCarrier generateChartMl(global::net.obteren.tags.ChartTag tag, global::net.obteren.chart.datasource.IChartDataSet data, int width, int height) {
            try {
                this.procReport.checkTimeout();
                global::net.obteren.chart.chartml.IChartMLCarrier mlCarrier = net.obteren.chart.ChartUtils.toChartML(tag, data, this.destHdr.getTemplateOfficeVersion());
                ((global::net.obteren.format.ChartMLCarrier)mlCarrier).setWidth(width);
                ((global::net.obteren.format.ChartMLCarrier)mlCarrier).setHeight(height);
                // The carrier is cast to ChartMLCarrier to set the size, so any other carrier type
                // makes the casts fail.
                data.applyChartML(mlCarrier, this.destHdr);
                this.procReport.checkTimeout();
                return mlCarrier;
            } catch (global::net.obteren.env.xml.TinyException) {
            } catch (global::com.itextpdf.text.BadElementException) {
            } catch (global::net.obteren.tags.TagException) {
            }
            // Any of the three caught exceptions ends here. The thrown RuntimeException carries
            // only the tag text, not the caught exception.
            string text = "Error processing ChartML for classic chart tag: " + tag.safeToText();
            throw new global::java.lang.RuntimeException(text);
        }
        
        /// <summary>
        /// Returns true when the data set is over the graph count, per-graph plot point or total
        /// plot point limits used to choose picture rendering.
        /// </summary>
        private bool exceedsChartLimits(global::net.obteren.tags.ChartTag tag, global::net.obteren.chart.datasource.IChartDataSet data) {
            int ok = 1;
            // More than 255 graphs exceeds the limit without counting any points.
            if ((data.graphs().size() > 255)) {
                TRAP.trap();
                ok = 0;
            }
            else
            {
                int markers = 0;
                // The condition is equivalent to i < size. Each graph's plot points are summed
                // across all its series.
                for (int i = 0; ((i >= data.graphs().size()) == false); i += 1) {
                    bool is3D = tag.is3D(i);
                    int plots = 0;
                    for (global::java.util.Iterator enumerator = ((global::net.obteren.chart.datasource.IGraphDataSet)data.graphs().get(i)).getSeries().iterator(); enumerator.hasNext(); ) {
                        global::net.obteren.chart.IChartSeries series = (global::net.obteren.chart.IChartSeries)enumerator.next();
                        plots += series.getPlotPoints().Length;
                    }
                    // The per-graph limit depends on whether the tag draws that graph in 3D. For
                    // example, three 3D series of 1500 points give 4500, which exceeds 4000, while
                    // the same data in 2D passes.
                    if ((((is3D && (plots > 4000))) || (((!is3D) && (plots > 32000))))) {
                        ok = 0;
                        break;
                    }
                    markers += plots;
                    // The running total spans all graphs. For example, nine 2D graphs of 30000
                    // points each pass singly, but their total of 270000 exceeds 256000.
                    if ((markers > 256000)) {
                        ok = 0;
                        break;
                    }
                }
            }
            return ok == 0;
        }
        
        /// <summary>
        /// Writes out-tag text in the format of the previous character run. Uniform text goes out
        /// as one text element, and text needing complex script handling is split into region
        /// chunks.
        /// </summary>
        private global::net.obteren.document.DocIterator processText(global::net.obteren.document.DocIterator docIterator, string text) {
            if (global::java.lang.String.instancehelper_length(text) == 0) {
                return docIterator;
            }
            // Trimming happens after the empty check, so text that trims to nothing is still
            // emitted.
            if (expandOutSetting == util.enums.TextModeSetting.TRIM) {
                text = global::java.lang.String.instancehelper_trim(text);
            }
            try {
                global::net.obteren.document.element.ElementChar charOn = this.documentStack.getTopRunStack().getPrevChar();
                // With no previous character run, a fresh default run for the destination header
                // is used as the base format.
                if (charOn == null) {
                    TRAP.trap();
                    charOn = new global::net.obteren.document.element.ElementChar(this.getDestHeader());
                }
                if (!net.obteren.xmlreport.layout.TextRegionUtil.needsComplexScriptHandling(text)) {
                    global::net.obteren.document.element.ElementChar updatedChar = net.obteren.xmlreport.layout.TextRegionUtil.getUpdatedCharForUniformText(text, charOn);
                    // When the text needs a different run format, that run is emitted before the
                    // text so the text takes it on.
                    if (updatedChar != null) {
                        charOn = updatedChar;
                        docIterator = this.processElement(docIterator, charOn, false);
                    }
                    return this.processElement(docIterator, new global::net.obteren.document.element.ElementText(text), true);
                }
                global::java.util.List chunkList = net.obteren.xmlreport.layout.TextRegionUtil.splitByRegion(text, charOn.getCharset(), charOn.getLocale());
                global::net.obteren.util.enums.TextModeSetting expandOutSetting = this.expandOutSetting;
                // Inside a worksheet the chunk writer is forced to paragraph mode. The local copy
                // changes only this call, not the field.
                if (this.sheetOn != null) {
                    expandOutSetting = global::net.obteren.util.enums.TextModeSetting.PARAGRAPH;
                }
                return net.obteren.xmlreport.layout.TextRegionUtil.processChunkList(chunkList, docIterator, charOn, this.documentStack.getTopRunStack().getPrevPara(), expandOutSetting, new ProcessTextChunkWriter(this));
            } catch (global::System.Exception ex) {
                this.errorHandler.handleException("Error processing Out Tag text with complex script characters", this.tagOn, global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None));
            }
            return docIterator;
        }
        
        /// <summary>
        /// Bundles the current character run, cell, locale, destination header and this visitor
        /// into a new format state object for a single formatting call.
        /// </summary>
        private global::net.obteren.xmlreport.xsnv.XsnvProcessFormatState createXsnvState(global::net.obteren.document.element.ElementChar lastElementCharExpanded, global::net.obteren.document.element.table.ElementCell cellOn) {
            global::net.obteren.xmlreport.xsnv.XsnvProcessFormatState xsnv = new global::net.obteren.xmlreport.xsnv.XsnvProcessFormatState();
            xsnv.charOn = lastElementCharExpanded;
            xsnv.cellOn = cellOn;
            xsnv.locale = this.locale;
            xsnv.setXsnv(this);
            xsnv.destHdr = destHdr;
            return xsnv;
        }
        
        /// <summary>
        /// Walks back over character run elements from the if tag. It returns true only when the
        /// first element that is not a run is a for-each tag; running past the start gives null and
        /// so false.
        /// </summary>
        private bool isPreviousElemAForeach(global::net.obteren.tags.IfTag ifTag) {
            global::net.obteren.document.element.Element prev;
            for (prev = ifTag.getPrev(); (prev is global::net.obteren.document.element.ElementChar); prev = prev.getPrev()) {
            }
            return prev is global::net.obteren.tags.ForEachTag;
        }

        /// <summary>
        /// Consumes an index entry field that comes right after text added to the body, and records
        /// that text on a copy of it. Otherwise the iterator is not advanced.
        /// </summary>
        private void processFieldIndexEntryIfAny(global::net.obteren.document.DocBody docBody, global::net.obteren.document.DocIterator docIterator) {
            if (docIterator.peek() is global::net.obteren.document.element.field.ElementFieldIndexEntry && docBody.getLast() is global::net.obteren.document.element.ElementText) {
                global::net.obteren.document.element.field.ElementFieldIndexEntry entry = (global::net.obteren.document.element.field.ElementFieldIndexEntry)docIterator.next();
                // The copy gets a new body, as a field copied to the output does (the walk adds its children).
                entry = new global::net.obteren.document.element.field.ElementFieldIndexEntry(entry, global::net.obteren.document.element.Element.COPY_MODE_NEW);
                global::net.obteren.document.element.ElementText elementText = (global::net.obteren.document.element.ElementText)docBody.getLast();
                // The body's last text is what the tag expanded to, and it is stored on the entry
                // before the entry is added after it.
                entry.setTextAfterTagExpansion(elementText.getText());
                docBody.add(entry);
            }
        }
    }
}
