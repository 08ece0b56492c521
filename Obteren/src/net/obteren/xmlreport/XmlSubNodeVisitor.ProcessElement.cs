/*
 * Takes one template element at a time, picks a branch by its type constant, and usually adds a
 * copy of it to the output body destBody. Some branches change the output instead or return early,
 * and in those cases the element is not added. After the add, paragraphs, table ends and row ends
 * get extra fixups. The branches keep shared state between calls: the run stack on documentStack,
 * tocMarkEnd, canDeleteLastRow, prevForm, sectOn and sheetOn, priorToImportBody and
 * ifRemoveEmptyRow. So the result depends on the order of earlier calls, for example the start and
 * end elements of a table, section or bookmark. The constructor builds a child visitor that shares
 * providers, node stack and error handler with its parent and pushes the run stack that
 * processElement reads.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using java.awt;
using java.awt.image;
using java.io;
using java.lang;
using java.lang.reflect;
using java.net;
using java.util;
using IKVM.Attributes;
using javax.imageio;
using org.apache.commons.io;
using Console = System.Console;
using Math = System.Math;
using Object = java.lang.Object;
using ArrayList = java.util.ArrayList;

using net.obteren.chart;
using net.obteren.chart.chartml;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.excel;
using net.obteren.document.element.table;
using net.obteren.document.element.word;
using net.obteren.env;
using net.obteren.format;
using net.obteren.report;
using net.obteren.report.data;
using net.obteren.report.data.exception;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.util.AccessProviders;
using net.obteren.util.macro;
using net.obteren.xmlreport.xsnv;
using net.obteren.xmlreport.errorhandling;

namespace net.obteren.xmlreport
{
    public partial class XmlSubNodeVisitor
    {
        /// <summary>
        /// Copies one template element into the output body and returns the iterator to continue
        /// from; a few branches return early, leaving the element out of the output. Types are
        /// identified by the Element type constants tested below.
        /// </summary>
        private DocIterator processElement(DocIterator I, Element o, bool inTable)
        {
            // t is 1 when called for a table and is used only to flush the collected cell text
            // through addAllCellText before the element is handled.
            int t = inTable ? 1 : 0;
            Element lastE;
            // The start-of-loop flag is consumed here, so only the first element after a loop
            // starts can take this path. If that element is a table equal to the last element
            // already in the output, the output is pointed back into that table and nothing new is
            // added.
            if (documentStack.getTopTagState() != null && documentStack.getTopTagState().isStartLoop())
            {
                documentStack.getTopTagState().setStartLoop(false);
                if (o.getType() == Element.TYPE_TABLE)
                {
                    lastE = destBody.getLast();
                    if (lastE is ElementTable && Object.instancehelper_equals(o, lastE))
                    {
                        destBody.setTable((ElementTable) lastE);
                        return I;
                    }
                }
            }

            if (t != 0)
                addAllCellText();

            switch (o.getType())
            {
                case Element.TYPE_PARA:
                    // Paragraph text is gathered for this log line only while debug logging is on,
                    // because the TYPE_TEXT branch appends under the same check.
                    if (log.isDebugEnabled())
                    {
                        log.debug("Completed paragraph " + documentStack.getTopRunStack().getParaText());
                        documentStack.getTopRunStack().clearParaText();
                    }

                    // The copy, not the template paragraph, becomes the run stack's previous
                    // paragraph and is what gets added below.
                    o = o.duplicate(1, 0);
                    documentStack.getTopRunStack().setPrevPara((ElementPara) o);

                    // Character elements at the end of the body are trimmed before the new
                    // paragraph, but one element always stays. Example: [X, C1, C2] becomes [X],
                    // while [C1] stays as it is.
                    ListBody body = destBody.getBody();
                    while (body.size() > 1 && body.getLast().getType() == Element.TYPE_CHAR)
                        body.removeLast();

                    // The copy is recorded as the document's most recent paragraph. It is also
                    // recorded as the most recent list paragraph when its properties mark it as a
                    // list.
                    ElementPara para = (ElementPara) o;
                    if (para.getProps().isList())
                        destDoc.setMostRecentListPara(para);
                    destDoc.setMostRecentPara(para);
                    break;
                case Element.TYPE_TEXT:
                    if (log.isDebugEnabled())
                    {
                        this.documentStack.getTopRunStack().appendParaText(((ElementText) o).getText());
                    }

                    // Neighbouring text runs merge. When the output already ends in text, the
                    // template text is appended to that element and no new element is added.
                    lastE = destBody.getLast();
                    if (lastE is ElementText)
                    {
                        ((ElementText) lastE).append(((ElementText) o).getText());
                        return I;
                    }
                    // Text going into a table cell whose content is neither empty nor just text
                    // first clears the cell's value and resets its cell type to 0.
                    if (destBody.isTable())
                    {
                        var cell = destBody.getCell();

                        TRAP.trap();

                        if (!cell.isEmpty(true) && !cell.isJustText())
                        {
                            cell.setValue(null);
                            cell.setCellType(0);
                        }
                    }

                    o = o.duplicate(1, 0);
                    break;

                case Element.TYPE_CHAR:
                    // Scans the current paragraph's children backwards, passing over character and
                    // TYPE_PDF elements. If a character element equal to o turns up before any
                    // other type of element, o adds nothing new and is dropped.
                    var elementBody = destBody.getElementBody();
                    if (elementBody is ElementPara)
                    {
                        var parentPara = (ElementPara) elementBody;
                        var arrayList = parentPara.getElementBody();
                        var checkLastEle = true;
                        var arrayListIterator = arrayList.listIterator(arrayList.size());
                        while (checkLastEle && arrayListIterator.hasPrevious())
                        {
                            var lastElementInPara = (Element) arrayListIterator.previous();
                            var lasteType = lastElementInPara.getType();

                            if (lasteType == Element.TYPE_CHAR)
                            {
                                if (Object.instancehelper_equals(lastElementInPara, o))
                                {
                                    return I;
                                }
                            }
                            else if (lasteType != Element.TYPE_PDF)
                            {
                                checkLastEle = false;
                            }
                        }
                    }

                    // A hidden character element is dropped when paraContainsMultipleChars is true
                    // for the paragraph it belongs to.
                    if (((ElementChar) o).isHidden() && this.paraContainsMultipleChars(((ElementChar) o).getPara()))
                    {
                        return I;
                    }

                    // An equal trailing character element makes o redundant. A different one is
                    // removed and o's copy takes its place, so at most one character element ends
                    // the body.
                    lastE = destBody.getLast();
                    if (lastE is ElementChar)
                    {
                        if (Object.instancehelper_equals(lastE, o))
                        {
                            return I;
                        }
                        destBody.removeLast();
                    }

                    // If the iterator has no element body and the output is less than two levels
                    // deep, the character element is skipped.
                    if (I.getElemBody() == null && destBody.getDepth() < 2)
                    {
                        TRAP.trap();
                        return I;
                    }

                    o = o.duplicate(1, 0);
                    // The copy becomes the run stack's previous character element, which later
                    // elements compare against.
                    documentStack.getTopRunStack().setPrevChar((ElementChar) o);
                    break;
                case Element.TYPE_MARK:
                    o = o.duplicate(1, 0);
                    var mark = (ElementMark) o;
                    // A bookmark whose name starts with "_Toc" gets a name from
                    // ElementMark.newName(). If it has no original name, a matching end element is
                    // built now and held in tocMarkEnd.
                    if (mark.getName().StartsWith("_Toc"))
                    {
                        mark.setName(ElementMark.newName());
                        if(mark.getOriginalName() == null)
                            this.tocMarkEnd = new ElementMarkEnd(mark);
                    }
                    break;
                case Element.TYPE_MARK_END:
                    // The held end element replaces the next "_Toc" bookmark end so that start and
                    // end carry the same new name. It is then cleared, so any later "_Toc" end is
                    // copied as usual.
                    if (this.tocMarkEnd != null && ((ElementMarkEnd)o).getMark().getName().StartsWith("_Toc"))
                    {
                        o = tocMarkEnd;
                        this.tocMarkEnd = null;
                    }
                    else
                    {
                        o = o.duplicate(1, 0);
                    }
                    break;
                case Element.TYPE_TABLE:
                    // The flag is reset for every table. It is set only for Excel or PowerPoint
                    // templates whose last source row closes a loop. That means the row has no
                    // cells, or its first cell holds exactly three elements with an EndForEachTag
                    // third. For PowerPoint it also counts if the first cell starts with a
                    // paragraph of exactly two children whose second is an EndForEachTag.
                    // TYPE_TABLE_END checks the output again before deleting the row.
                    this.canDeleteLastRow = false;
                    if (this.destHdr.isExcelTemplate() || this.destHdr.isPowerPointTemplate())
                    {
                        var srcTable = (ElementTable) o;
                        if (srcTable.getNumRows() > 0)
                        {
                            var srcLastRow = srcTable.getLastRow();
                            if (srcLastRow.getNumCells() == 0)
                            {
                                this.canDeleteLastRow = true;
                            }
                            else
                            {
                                var srcCellBody = srcLastRow.getCell(0).getBody();
                                if (srcCellBody.size() == 3 && srcCellBody.get(2) is EndForEachTag)
                                {
                                    this.canDeleteLastRow = true;
                                }
                                else if (this.destHdr.isPowerPointTemplate() && srcCellBody.size() > 0 && srcCellBody.get(0) is ElementPara)
                                {
                                    var firstPara = (ElementPara) srcCellBody.get(0);
                                    if (firstPara.getElementBody().size() == 2
                                        && firstPara.getElementBody().get(1) is EndForEachTag)
                                    {
                                        this.canDeleteLastRow = true;
                                    }
                                }
                            }
                        }
                    }
                    o = o.duplicate(1, 0);
                    break;
                case Element.TYPE_FIELD:
                case Element.TYPE_ROW:
                case Element.TYPE_TEXTBOX:
                case Element.TYPE_CONTENT_CONTROL:
                    o = o.duplicate(1, 0);
                    // Form elements are remembered in prevForm only when they have a non-empty
                    // name. A nameless form clears prevForm, and elements that are not forms leave
                    // it unchanged.
                    if (o is IElementForm)
                    {
                        this.prevForm = (IElementForm) o;
                        if (this.prevForm.getName() == null || this.prevForm.getName().Length == 0)
                        {
                            this.prevForm = null;
                        }
                    }
                    break;
                case Element.TYPE_DRAWING:
                    o = o.duplicate(1, 0);
                    break;
                case Element.TYPE_CELL:
                    // This flag is only computed on a worksheet. It is true when the template cell
                    // index differs from the number of cells already in the output row.
                    var isNotLastColumn = false;
                    if (this.sheetOn != null)
                    {
                        isNotLastColumn = I.getCellInd() != this.destBody.getRow().getNumCells();
                    }
                    // checkCell sees the source cell before dupCell runs. When a new merge begins
                    // at a vertically merged source cell, the merge is started from the source and
                    // the copy is marked not merged. Child cells register under their parent's
                    // reference ID.
                    var ecVertMergInfo = getVertMergInfo(I);
                    ecVertMergInfo.checkCell((ElementCell) o);
                    var ecSource = (ElementCell) o;
                    o = this.dupCell(I, o, isNotLastColumn);
                    var ecDest = (ElementCell) o;
                    if (ecVertMergInfo.isNewMerge() && ecSource.isVertMerged())
                    {
                        ecVertMergInfo.startMerge(ecSource);
                        ecDest.setNotVertMerged();
                    }
                    if (ecDest.isChildVertMerged())
                    {
                        var parentID = ecSource.getVertMergeParent().getReferenceId();
                        ecVertMergInfo.addChild(parentID, ecDest);
                    }
                    // A merged cell's width is the sum of the column widths it spans. Example:
                    // columnIdx 2 with a horizontal merge of 3 gives nextColumnIdx 5. If 5 is
                    // below the sheet's last defined column, the widths of columns 2, 3 and 4 are
                    // added and the total is set both as width and through setWidthAndTwips.
                    if (isNotLastColumn)
                    {
                        var columnIdx = this.destBody.getRow().getColumn(this.destBody.getRow().getNumCells());
                        var nextColumnIdx = columnIdx + ecDest.getNumHorzMerge();
                        if (nextColumnIdx < this.sheetOn.getMaxDefinedColumn())
                        {
                            var totalWidthForMergedCells = 0;
                            for (var index = columnIdx; index < nextColumnIdx; ++index)
                            {
                                if (index >= this.sheetOn.getMaxDefinedColumn())
                                {
                                    TRAP.trap();
                                    break;
                                }
                                totalWidthForMergedCells = (int)(totalWidthForMergedCells + this.sheetOn.getColWidth(index));
                            }
                            ecDest.getProps().setWidth(null, Integer.valueOf(totalWidthForMergedCells));
                            ecDest.getProps().setWidthAndTwips(totalWidthForMergedCells);
                        }
                    }
                    // The run stack's cell text is cleared at both cell start and cell end, so
                    // each cell collects its own text.
                    this.documentStack.getTopRunStack().clearCellText();
                    break;
                case Element.TYPE_CELL_END:
                    // In Excel templates, a cell holding only text with tags whose last text
                    // starts with '=' and is longer than one character becomes a formula. The raw
                    // text is stored as the formula and the shown text becomes the MacroEvaluator
                    // result. A lone "=" is left as text.
                    if (this.destHdr.isExcelTemplate())
                    {
                        var cell = this.destBody.getCell();
                        if (cell.isJustText() && cell.isContainsTags())
                        {
                            var text = (ElementText) ((ElementPara) cell.getBody().getFirst()).getElementBody().getLast();
                            var buffer = text.getBuffer();
                            if (buffer.length() > 1 && buffer.charAt(0) == '=')
                            {
                                cell.setFormula(text.getText());
                                try
                                {
                                    text.setText(Object.instancehelper_toString(MacroEvaluator.evaluate(buffer.toString(), null, null, this.properties)));
                                }
                                catch (DataSourceException)
                                {
                                    // If evaluation fails with DataSourceException, the last
                                    // element of the cell body is removed instead of getting a
                                    // value.
                                    cell.getBody().removeLast();
                                }
                            }
                        }
                    }
                    this.documentStack.getTopRunStack().clearCellText();
                    break;
                case Element.TYPE_OBJECT:
                    // Mode 0 leaves embedded objects out entirely. Mode 1 copies the embed's bytes
                    // into the destination header under a new index and points a new ElementObject
                    // at it, or makes a plain copy if the embed or its data is missing. Any other
                    // mode goes through processObject.
                    if (this.proc.getModeProcessEmbedded() == 0)
                    {
                        return I;
                    }
                    var obj = (ElementObject) o;
                    if (this.proc.getModeProcessEmbedded() == 1)
                    {
                        var embed = this.destHdr.getEmbed(obj.getEmbedIndex());
                        if (embed == null || embed.getData() == null)
                        {
                            TRAP.trap();
                            o = o.duplicate(1, 0);
                            break;
                        }
                        var newIndex = this.destHdr.addCopiedEmbed(embed.getFilename(), embed.getData(), embed.getRelationship());
                        var copy = new ElementObject(obj);
                        copy.setEmbedIndex(newIndex);
                        o = copy;
                    }
                    else
                    {
                        if (obj.isWordObject() && this.destHdr.isDocxTemplate())
                        {
                            var embed = this.destHdr.getEmbed(obj.getEmbedIndex());
                            var data = embed.getData();
                            var hasData = (data == null || data.Length <= 0)
                                ? 0
                                : 1;
                            if (hasData == 0)
                            {
                                BaseAccessProvider.Response response = null;
                                var fileName = embed.getFilename();
                                // Only Word objects in docx templates whose embed has no bytes
                                // reach here. Since hasData is 0, the include depends only on a
                                // non-empty file name. With no file name the object falls through
                                // to processObject.
                                if (hasData != 0 || !StringUtils.isNullOrEmpty(embed.getFilename()))
                                {
                                    if (hasData == 0)
                                    {
                                        if (fileName.StartsWith("file://"))
                                            fileName = fileName.Substring(8);
                                        // The linked file is read through an access provider found
                                        // from the connection string. The password is scrubbed
                                        // before the string is logged. No provider means a
                                        // DataSourceException with UNSUPPORTED_TAG_PROPERTY.
                                        var connStr = buildConnectionString(new ImportTag(new HashMap(), true, true), fileName,
                                            this.procReport.getBaseDirectory());
                                        if (log.isDebugEnabled())
                                            log.debug("read linked embedded file. connection string = " + StringUtils.scrubPassword(connStr));
                                        var provider = this.getAccessProvider(connStr, this.procReport.getBaseDirectory());
                                        if (provider == null)
                                            throw new DataSourceException("Embedded file uses unsupported connection string " + StringUtils.scrubPassword(connStr), DataSourceException.UNSUPPORTED_TAG_PROPERTY);
                                        response = provider.readImport(connStr, this.procReport.getBaseDirectory());
                                        data = IOUtils.toByteArray(response.getStream());
                                    }
                                    var stream = new ByteArrayInputStream(data);
                                    // The file's content is included in place, and the iterator
                                    // returned by processRtfInclude is handed back without adding
                                    // the object element.
                                    I = processRtfInclude(I, fileName, stream, ImportTag.StripMode.NOTHING, null, null, net.obteren.tags.BaseTag.useChildStyles(null, properties),
                                        false, false, false, this.templateImportUtils, "first");
                                    stream.close();
                                    if (response != null)
                                        response.close();
                                    return I;
                                }
                            }
                        }

                        o = this.processObject(obj);
                        o = o.duplicate(1, 0);
                    }
                    break;
                case Element.TYPE_WORKSHEET:
                    // The worksheet copy becomes both sectOn and sheetOn, so later cells use its
                    // column widths and last defined column.
                    o = new net.obteren.document.element.excel.ElementWorksheet((net.obteren.document.element.excel.ElementWorksheet) o, false);
                    this.sectOn = this.sheetOn = (net.obteren.document.element.excel.ElementWorksheet) o;
                    break;
                case Element.TYPE_SECTION:
                    // A section copy becomes sectOn and the iterator is snapshotted into
                    // sectionSnapshot. sheetOn is left as it was.
                    o = new ElementSection((ElementSection) o, false);
                    this.sectOn = (ElementSection) o;

                    this.sectionSnapshot = I.snapshot();
                    break;
                case Element.TYPE_SECTION_END:
                    // A section end is never added. Imports waiting for the current section are
                    // handled first. For PowerPoint, sections gathered for a switch are pruned
                    // when a switch has already ended.
                    this.handlePendingImports(I, this.sectOn);

                    if (destDoc.getHeader().isPowerPointTemplate())
                    {
                        documentStack.getTagStateOfType(BaseTag.SWITCH);

                        if (!switchSections.isEmpty() && previouslyEndedSwitch != null)
                        {
                            removeEmptySectionsFromSwitch();
                        }
                    }

                    return I;
                case Element.TYPE_HEADER:
                    var header = (ElementHeader) o;
                    // Header metadata is assigned to the current section's header at the same
                    // index. The template header element itself is then added without a copy.
                    this.sectOn.getHeader(header.getHeaderInd()).assignMeta(header.getHeader());
                    break;
                case Element.TYPE_CHOICE:
                case Element.TYPE_ALTERNATE_CONTENT:
                case Element.TYPE_FALLBACK:
                case Element.TYPE_FOOTNOTE:
                case Element.TYPE_SHAPE:
                case Element.TYPE_GROUP_SHAPE:
                    o = o.duplicate(1, 0);
                    break;
                case Element.TYPE_CHART:
                case Element.TYPE_CHART_NATIVE:
                case Element.TYPE_PICT:
                    o = o.duplicate(1, 0);
                    break;
                case Element.TYPE_FOOTNOTE_REFERENCE:
                    // The copied footnote reference is given the ID returned by useOrCloneFooter
                    // rather than the template's ID.
                    var footnoteId = this.destHdr.useOrCloneFooter(((ElementFootnoteReference) o).getId());
                    o = o.duplicate(1, 0);
                    ((ElementFootnoteReference) o).setId(footnoteId);
                    break;
                case Element.TYPE_TABLE_END:
                    // When both the template iterator and the output are inside a table, output
                    // levels are popped until the body is positioned at a table.
                    if (I.getTable() != null && this.destBody.getInnermostTable() != null)
                        while (this.destBody.getTable() == null)
                            this.destBody.pop();
                    var table = this.destBody.getTable();
                    // The last row is deleted only if every cell in it is empty or holds exactly
                    // two elements with a paragraph first. The flag is then reset so only one row
                    // goes.
                    if (this.canDeleteLastRow && table.getNumRows() > 0)
                    {
                        var lastRow = table.getLastRow();
                        for (var index = 0; index < lastRow.getNumCells(); ++index)
                        {
                            var cellBody = lastRow.getCell(index).getBody();
                            if (cellBody.size() != 0 && (cellBody.size() != 2 || !(cellBody.getFirst() is ElementPara)))
                            {
                                this.canDeleteLastRow = false;
                                break;
                            }
                        }
                        if (this.canDeleteLastRow)
                        {
                            table.deleteRows(table.getNumRows() - 1, 1);
                            this.canDeleteLastRow = false;
                        }
                    }
                    break;
                case Element.TYPE_TEXTBOX_END:
                    var textbox = ((ElementTextboxEnd) o).getTextbox();
                    // A textbox end is skipped when its textbox already handled the end element
                    // early.
                    if (textbox.isProcessedEndElementEarly())
                    {
                        return I;
                    }
                    break;
                case Element.TYPE_EOLN:
                    // Line ends are copied only while nodeStack is non-empty; otherwise the
                    // template element itself is added. The default branch likewise copies only
                    // above nest level 1.
                    if (this.nodeStack.getLength() > 0)
                    {
                        o = o.duplicate(1, 0);
                    }
                    break;
                default:
                    if (this.getNestLevel() > 1)
                    {
                        o = o.duplicate(1, 0);
                    }
                    break;
            }

            // Block elements inside a table record their position as a point of (cell index, row
            // index) at the current table depth.
            if (this.destBody.isInsideTable() && o is ElementBlock)
            {
                var block = (ElementBlock) o;
                var tableDepth = this.destBody.getTableDepth();
                block.setTopLeft(new PointInt(this.destBody.getCellInd(tableDepth), this.destBody.getRowInd(tableDepth)));
            }

            // An import start followed by a worksheet inside a table saves a duplicate of the body
            // in priorToImportBody. It then pops one level of both the body and the table stack,
            // so the worksheet is placed outside the table.
            if (o is ElementImportStart && o.getNext() is net.obteren.document.element.excel.ElementWorksheet && this.docPosOn.getTableDepth() > 0)
            {
                this.priorToImportBody = this.destBody.dup();
                this.destBody.pop();
                this.docPosOn.popTableStack();
            }

            // Once the output ends with an import end, the saved body is restored. A paragraph end
            // arriving while that body ends in a cell is dropped.
            if (this.destBody.getLast() is ElementImportEnd && this.priorToImportBody != null)
            {
                this.destBody = this.priorToImportBody;
                if (this.priorToImportBody.getLast() is ElementCell && o is ElementParaEnd)
                    return I;
            }

            // A PowerPoint section inside a switch tag is listed under that SwitchTag in
            // switchSections, which the section-end branch uses to remove empty sections. sectOn
            // was set to this section above.
            if (o is ElementSection && destDoc.getHeader().isPowerPointTemplate())
            {
                var pptxTagSectionState = documentStack.getTagStateOfType(BaseTag.SWITCH);

                if (pptxTagSectionState != null)
                {
                    ((ArrayList) switchSections.get((SwitchTag) pptxTagSectionState.getTag())).add(this.sectOn);
                }
            }

            // This is the only place the element reaches the output. Every earlier return leaves
            // it out.
            this.destBody.add(o);
            switch (o.getType())
            {
                case Element.TYPE_PARA:
                    // Numbering restarts are applied after the paragraph is in the body.
                    restartNumbering((ElementPara) o);
                    break;
                case Element.TYPE_TABLE_END:
                    if (this.destBody.getLast() == null)
                        break;
                    // The ended table is the last element, or the one just before a trailing
                    // ImportEnd.
                    ElementTable endedTable;
                    if (this.destBody.getLast() is ElementImportEnd)
                        endedTable = (ElementTable) this.destBody.getLast().getPrev();
                    else
                        endedTable = (ElementTable) this.destBody.getLast();

                    removeMarkedRows(endedTable);

                    // An ended table with no rows left after removeMarkedRows is dropped, except
                    // in Excel reports. Any ImportEnd is put back so it stays last: [T, IE]
                    // becomes [IE] and [T] becomes [].
                    if (endedTable.getNumRows() == 0 && !this.proc.isReportTypeExcel())
                    {
                        Element importEnd = this.destBody.getLast() is ElementImportEnd ? this.destBody.getLast() : null;
                        this.destBody.removeLast();
                        if (importEnd != null)
                        {
                            this.destBody.removeLast();
                            this.destBody.add(importEnd);
                        }
                    }
                    break;
                case Element.TYPE_ROW_END:
                    // A pending empty-row check marks the last row of the innermost table for
                    // removal if it is empty, then clears the request.
                    if (this.ifRemoveEmptyRow)
                    {
                        this.markRowForRemovalIfEmpty(this.destBody.getInnermostTable().getLastRow());
                        this.ifRemoveEmptyRow = false;
                    }

                    var templateRow = I.getRow();
                    var innerMostTable = this.destBody.getInnermostTable();
                    var lastTableRow = innerMostTable.getLastRow();
                    if (templateRow != null && lastTableRow != null)
                    {
                        var rowCells = templateRow.getNumCells();
                        var cellsInLastRow = lastTableRow.getNumCells();
                        var realCellsInLastRow = lastTableRow.getTrueNumCells();
                        var colsInTable = innerMostTable.getTrueNumColumns();
                        // Both row counts must match. Example: a template row of 3 cells that
                        // yields an output row of 2 sets needsFix. A row closing a for-each loop
                        // on a worksheet clears it again.
                        if (rowCells != cellsInLastRow || realCellsInLastRow != colsInTable)
                        {
                            innerMostTable.needsFix = true;
                        }
                    }
                    if (this.tagOn is EndForEachTag && this.sheetOn != null)
                        innerMostTable.needsFix = false;
                    break;
            }
            return I;
        }

        /// <summary>
        /// Builds a child visitor for doc. It casts report to ProcessReport and parent to
        /// XmlSubNodeVisitor, so both must have those types. The data providers, stats, node stack
        /// and error handler are the parent's own objects, not copies.
        /// </summary>
        private XmlSubNodeVisitor(DataProcessor parent, Document doc, ProcessReportAPI report)
        {
            providers = null;
            proc = report;
            properties = report.getProperties();
            destDoc = doc;

            expandOutSetting = getExpandOutText();
            useParentFormat = isUseParentFormat();

            // The default image DPI is read from the report properties under "default.image.dpi".
            dpiImages = properties.getInt("default.image.dpi");
            destHdr = doc.getHeader();
            destBody = new DocBody(doc);

            procReport = (ProcessReport) report;
            var parentAsXmlSubNodeVisitor = (XmlSubNodeVisitor)parent;


            dataProviders = parentAsXmlSubNodeVisitor.dataProviders;
            phoneHomeStats = parentAsXmlSubNodeVisitor.phoneHomeStats;
            nodeStack = parentAsXmlSubNodeVisitor.nodeStack;
            errorHandler = parentAsXmlSubNodeVisitor.errorHandler;

            removePara = RemoveParaSetting.REMOVE_NO;
            initLocale(report, doc);

            // The list of import details exists only when import tracking is on or a debug handler
            // is set.
            if (report.isTrackImports() || procReport.getDebugHandler() != null)
            {
                importInfo = new ArrayList();
            }

            // A run frame is pushed because processElement reads the top run stack for every
            // paragraph, text, character and cell element.
            documentStack.pushStackRun(false);
            // Output starts in the header's section until a section or worksheet element replaces
            // sectOn.
            sectOn = doc.getHeader().getSection();
        }
    }
}
