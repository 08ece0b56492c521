/*
 * Inserts a new section, page, worksheet or slide into the output document when a forEach tag
 * carries a "break" attribute. forEachBreak reads the attribute and builds a section with
 * makeSheetBreak or makeSectionBreak. It then passes that section to breakWord, breakExcel or
 * breakPptx, chosen by the destination template type. Each of those closes what is open in the
 * context's destination body, appends the section and makes it the context's current section. It
 * then replays duplicates of the open containers and formatting so output carries on inside the
 * new section. The Context and BodyStateHandler given to the constructor are the state all these
 * steps read and change.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.excel;
using net.obteren.document.element.table;
using net.obteren.document.element.word;
using net.obteren.env;
using net.obteren.report.data.logic;
using net.obteren.tags;
using net.obteren.util;
namespace net.obteren.report.data.expansion;

public class ForEachBreakHandler : java.lang.Object
{
    /// <summary>
    /// Log for this class (or subclass).
    /// </summary>
    [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
    private static net.obteren.env.Logger log;

    /// <summary>
    /// Shared expansion context: it supplies the destination body, document and header, and holds
    /// the current section and the per-row table flags that this class changes.
    /// </summary>
    [Modifiers(Modifiers.Private | Modifiers.Final)]
    private Context ctx;

    /// <summary>
    /// Reports the destination table, row and cell that are currently open, and pops the
    /// destination body back to the table level; the Excel and PPTX table breaks both rely on it.
    /// </summary>
    [Modifiers(Modifiers.Private | Modifiers.Final)]
    private BodyStateHandler bodyStateHandler;

    [LineNumberTable(new byte[] { 1, 104, 103, 103 })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ForEachBreakHandler(Context ctx, BodyStateHandler bodyStateHandler)
        : base()
    {
        this.ctx = ctx;
        this.bodyStateHandler = bodyStateHandler;
    }

    [LineNumberTable(new byte[]
    {
        160, 84, 104, 104, 138,
        109, 103
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[]
    {
        "net.obteren.env.DataSourceException",
        "net.obteren.tags.TagException"
    })]
    private ElementWorksheet makeSheetBreak(ElementSection current, ForEachTag tag)
    {
        // The name is resolved on every break, so each record's sheet can get its own evaluated
        // name.
        string text = resolveSheetName(tag);
        // A worksheet is copied from the current one and renamed, keeping that sheet's settings.
        // Any other section becomes the base of a fresh worksheet built with the name.
        if (current is ElementWorksheet)
        {
            ElementWorksheet elementWorksheet = new ElementWorksheet((ElementWorksheet)(object)current, true);
            elementWorksheet.setName(text);
            return elementWorksheet;
        }

        return new ElementWorksheet(current, text);
    }

    [LineNumberTable(new byte[] { 66, 103, 104, 108, 105, 130, 103, 104, 98, 130 })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool hasContentBeforePageBreak(Document doc)
    {
        // Scans the body from the start and stops at the first sign of real content. If the body
        // is empty or holds only empty paragraphs the result is false, so a "page" break before
        // any output is skipped.
        ListIterator listIterator = doc.bodyListIterator();
        while (listIterator.hasNext())
        {
            Element element = (Element)listIterator.next();
            if (element.getType() != Element.TYPE_PARA) // not a paragraph
                return true;

            ElementPara elementPara = (ElementPara)(object)element;
            if (!elementPara.isEmpty())
                return true;
        }

        return false;
    }

    [LineNumberTable(new byte[]
    {
        160, 70, 109, 135, 102, 45,
        166
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    private ElementSection makeSectionBreak(int type, Context ctx)
    {
        // The new section is copied from the current one, and then given the page-break type
        // passed in by forEachBreak: 1 for "page" and numeric breaks, 2 for "even", 3 for "odd".
        ElementSection elementSection = new ElementSection(ctx.getSection(), true);
        elementSection.setPageBreak(type);
        // Clears the first-page flag on every header index from 0 through 7 of the copy.
        for (int i = 0; i < 8; i++)
        {
            // set 1st page header/footers to follow standard rules, not special 1st page
            // rules it inherited from being the 1st page
            elementSection.getHeader(i).setFirst(false);
        }

        return elementSection;
    }

    [LineNumberTable(new byte[]
    {
        89, 103, 100, 136, 127, 13,
        97
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static NumericBreakDecision shouldInsertNumericPptxBreak(string attribute, int numIterations)
    {
        try
        {
            // Worked example: with attribute "3", iterations 3 and 6 break, while 4 and 5 do not.
            // With 0 iterations nothing breaks, because of the numIterations > 0 test. "0", "-2"
            // or a non-numeric value such as "abc" all give an invalid decision.
            int i = java.lang.Integer.parseInt(attribute);
            if (i <= 0)
                return NumericBreakDecision.invalid();

            // We are writing the END OF A RECORD, so we break according to '%' allowing the 1st
            // records be
            // on the 1st PowerPoint slide, the 2nd record begins the 2nd PowerPoint slide, etc.
            return NumericBreakDecision.of(numIterations > 0 && numIterations % i == 0);
        }
        catch (java.lang.NumberFormatException)
        {
            return NumericBreakDecision.invalid();
        }
    }

    [LineNumberTable(new byte[]
    {
        160, 215, 106, 108, 139, 167,
        135, 140, 131, 108, 109, 110,
        115, 148
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[]
    {
        "net.obteren.env.OutputLimitationException",
        "net.obteren.format.TemplateParseException",
        "net.obteren.env.InvalidImportException",
        "net.obteren.env.DataSourceException",
        "net.obteren.tags.TagException",
        "java.io.IOException",
        "net.obteren.report.data.exception.TableForEachExpansionHandlerException"
    })]
    private void breakWord(ElementSection et, DocIterator si)
    {
        // Depth 1 means the break is not nested inside any open element, so there is nothing to
        // close or reopen.
        bool atTopLevel = si.getDepth() == 1;
        DocBody destBody = ctx.getDestBody();
        // When nested, one open level is closed so that the section is added beside the enclosing
        // content rather than inside it.
        if (!atTopLevel && destBody.getElementBody() != null)
            destBody.pop();

        destBody.add((Element)(object)et);
        ctx.setSection(et);
        if (!atTopLevel)
        {
            // The paragraph and character formatting in effect at the current end of the body are
            // handled again as copies, so nested text in the new section keeps the same
            // formatting.
            Document destDoc = ctx.getDestDoc();
            ElementPara paraFormatting = destDoc.getParaFormatting(destDoc.bodySize());
            ElementChar charFormatting = destDoc.getCharFormatting(destDoc.bodySize());
            ctx.handle((Element)(object)Element.dup((Element)(object)paraFormatting), si);
            ctx.handle((Element)(object)Element.dup((Element)(object)charFormatting), si);
        }
    }

    [Throws(new[]
    {
        "net.obteren.env.OutputLimitationException",
        "net.obteren.format.TemplateParseException",
        "net.obteren.env.InvalidImportException",
        "net.obteren.env.DataSourceException",
        "net.obteren.tags.TagException",
        "java.io.IOException",
        "net.obteren.report.data.exception.TableForEachExpansionHandlerException"
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[]
    {
        160, 114, 108, 108, 108, 108,
        205, 106, 106, 100, 110, 174,
        107, 135, 135, 140, 199, 109,
        136, 111, 115, 212, 109, 100,
        111
    })]
    private void breakExcel(ElementSection et, ForEachTag tag, DocIterator si)
    {
        DocBody destBody = ctx.getDestBody();
        Document destDoc = ctx.getDestDoc();
        // The open table, row and cell, plus the last paragraph and character run in that cell,
        // must be captured here, before the pops below close them.
        ElementTable elementTable = bodyStateHandler.currentDestTable();
        ElementRow elementRow = bodyStateHandler.currentDestRow();
        ElementCell elementCell = bodyStateHandler.currentDestCell();
        ElementPara elementPara = lastParaIn(elementCell);
        ElementChar elementChar = lastCharIn(elementPara);
        // If the cell has no paragraph, the document's formatting at the current end of the body
        // is used instead. The character run then comes from there as well.
        if (elementPara == null)
        {
            elementPara = destDoc.getParaFormatting(destDoc.bodySize());
            elementChar = destDoc.getCharFormatting(destDoc.bodySize());
        }

        // The body is popped back to the table and the table is then closed, so the new worksheet
        // is added at section level.
        bodyStateHandler.popDestOffToTable();
        destBody.pop();
        destBody.add((Element)(object)et);
        ctx.setSection(et);
        // The worksheet's state is reset before the copied table is handled, so the copy starts
        // expanding from the new sheet's first row.
        resetTableStateForNewSheet(tag);
        // The copied table is flagged as created from an adjustment before it is handled. The row
        // and cell then go through ctx.handle, so they are reopened as open containers. The
        // paragraph and character run are only appended to the body.
        ElementTable tableCopy = (ElementTable)(object)Element.dup((Element)(object)elementTable);
        tableCopy.setCreatedFromAdjustment(true);
        ctx.handle((Element)(object)tableCopy, si);
        ctx.handle((Element)(object)Element.dup((Element)(object)elementRow), si);
        ctx.handle((Element)(object)Element.dup((Element)(object)elementCell), si);
        destBody.add((Element)(object)Element.dup((Element)(object)elementPara));
        if (elementChar != null)
            destBody.add((Element)(object)Element.dup((Element)(object)elementChar));
    }

    [Throws(new string[]
    {
        "net.obteren.env.OutputLimitationException",
        "net.obteren.format.TemplateParseException",
        "net.obteren.env.InvalidImportException",
        "net.obteren.env.DataSourceException",
        "net.obteren.tags.TagException",
        "java.io.IOException",
        "net.obteren.report.data.exception.TableForEachExpansionHandlerException"
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[]
    {
        160, 246, 108, 108, 109, 109,
        113, 142, 105, 137, 103, 140,
        107, 111, 115, 115, 118, 109,
        109, 141, 107, 135, 103, 140,
        119, 105, 167, 110, 111, 116,
        116, 115, 147, 103, 130, 101,
        145
    })]
    private void breakPptx(ElementSection et, DocIterator si)
    {
        DocBody destBody = ctx.getDestBody();
        Document destDoc = ctx.getDestDoc();
        // Formatting is read before anything is popped, so it reflects the slide that is being
        // left.
        ElementPara paraFormatting = destDoc.getParaFormatting(destDoc.bodySize());
        ElementChar charFormatting = destDoc.getCharFormatting(destDoc.bodySize());
        // Only two layouts are handled: a textbox or a table at level 1 of the destination body.
        if (destBody.getElementBody(1) is ElementTextbox)
        {
            ElementTextbox elementTextbox = (ElementTextbox)(object)destBody.getElementBody(1);
            // Everything above level 1 is closed, then the textbox is duplicated and handled again
            // on the new slide. Its paragraph and character formatting are replayed inside the
            // copy.
            while (destBody.getDepth() > 1)
                destBody.pop();

            destBody.add((Element)(object)et);
            ctx.setSection(et);
            ElementTextbox textboxCopy = elementTextbox.duplicate(1, 0);
            ctx.handle((Element)(object)textboxCopy, si);
            ctx.handle((Element)(object)Element.dup((Element)(object)paraFormatting), si);
            ctx.handle((Element)(object)Element.dup((Element)(object)charFormatting), si);
        }
        else if (destBody.getTable(1) is ElementTable)
        {
            // As with Excel, the open table, row and cell are captured before popping to the table
            // level and closing it.
            ElementTable elementTable = bodyStateHandler.currentDestTable();
            ElementRow elementRow = bodyStateHandler.currentDestRow();
            ElementCell elementCell = bodyStateHandler.currentDestCell();
            bodyStateHandler.popDestOffToTable();
            destBody.pop();
            destBody.add((Element)(object)et);
            ctx.setSection(et);
            // The table's last row is queued for removal through the context. If the table then
            // has no rows, removeLast is called on the destination body.
            ctx.pendingRemoval(elementRow.getTable().getLastRow());
            if (elementTable.getNumRows() == 0)
                destBody.removeLast();

            ElementTable tableCopy = (ElementTable)(object)Element.dup((Element)(object)elementTable);
            ctx.handle((Element)(object)tableCopy, si);
            ctx.handle((Element)(object)Element.dup((Element)(object)elementRow), si);
            ctx.handle((Element)(object)Element.dup((Element)(object)elementCell), si);
            ctx.handle((Element)(object)Element.dup((Element)(object)paraFormatting), si);
            ctx.handle((Element)(object)Element.dup((Element)(object)charFormatting), si);
            // Row indexes of the copy are renumbered only after the row, cell and formatting have
            // been handled into it.
            tableCopy.updateRowIndexes();
        }
        else
        {
            // If neither a textbox nor a table is found, an error is logged and the section is
            // never added, so the output has no slide break here.
            TRAP.trap();
            log.error("Invalid state in slide-breaking ForEachTag.");
        }
    }

    [LineNumberTable(new byte[]
    {
        160, 98, 108, 104, 102
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[]
    {
        "net.obteren.env.DataSourceException",
        "net.obteren.tags.TagException"
    })]
    private string resolveSheetName(ForEachTag tag)
    {
        string attribute = tag.getAttribute("name");
        // Without a name attribute, or when the name gives no value, the sheet is called "Sheet1".
        // Otherwise the name is evaluated against the tag's data source, so it can change from
        // record to record.
        return StringUtils.isNullOrEmpty(attribute)
            ? "Sheet1"
            : ctx.pseudoOutValue(attribute, tag.getDatasource()) ?? "Sheet1";
    }

    [LineNumberTable(new byte[]
    {
        160, 182, 99, 98, 103, 117,
        108, 105, 103, 98
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    private ElementPara lastParaIn(ElementCell cell)
    {
        // Walks the cell body from its end back to its start, so the result is the last paragraph
        // in the cell. It returns null when the cell is null or holds no paragraph.
        if (cell == null)
            return null;

        ListBody body = cell.getBody();
        ListIterator listIterator = body.listIterator(body.size());
        while (listIterator.hasPrevious())
        {
            Element element = (Element)listIterator.previous();
            if (element.getType() == Element.TYPE_PARA)
                return (ElementPara)(object)element;
        }

        return null;
    }

    [LineNumberTable(new byte[]
    {
        160, 194, 99, 98, 103, 117,
        108, 105, 103, 98
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    private ElementChar lastCharIn(ElementPara para)
    {
        if (para == null)
            return null;

        // The same backward walk is used over the paragraph's children, giving its last character
        // run or null.
        ListBody elementBody = para.getElementBody();
        ListIterator listIterator = elementBody.listIterator(elementBody.size());
        while (listIterator.hasPrevious())
        {
            Element element = (Element)listIterator.previous();
            if (element.getType() == Element.TYPE_CHAR)
                return (ElementChar)(object)element;
        }

        return null;
    }

    [LineNumberTable(new byte[]
    {
        160, 159, 108, 99, 129, 104,
        136, 108, 102, 179, 107, 108,
        108, 108, 108, 108, 108, 111
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void resetTableStateForNewSheet(ForEachTag tag)
    {
        TableForEachExpansionHandler currentTableForEachExpansionHandler = ctx.getCurrentTableForEachExpansionHandler();
        // Without an active table-expansion handler there is no table state to reset, and the row
        // flags below also stay as they are.
        if (currentTableForEachExpansionHandler == null)
            return;

        // The group may be null if this tag belongs to no group. The expansion handler is reset
        // with an offset of 0 either way.
        ForEachGroup forEachGroup = currentTableForEachExpansionHandler.findGroupWithForeach(tag);
        currentTableForEachExpansionHandler.resetForNewSheet(forEachGroup, 0);
        LogicHandler currentLogicHandler = ctx.getCurrentLogicHandler();
        // The logic handler is shifted back by the group's initial start row. For example, a start
        // row of 4 gives an offset of -4, so rows count from 0 on the new sheet.
        if (currentLogicHandler != null && forEachGroup != null)
            currentLogicHandler.resetForNewSheet(forEachGroup, -forEachGroup.getInitialExpansionBounds().startRow);

        // These calls clear the skip, empty-expand and pending-pop flags of the current row, so
        // none of them carries over to the new sheet.
        ctx.clearRemovedRows();
        ctx.setSkipCell(null);
        ctx.setOnSkipRow(false);
        ctx.setAllExpandsInRowAreEmpty(false);
        ctx.setEmptyColumnExpandWithContentMode(false);
        ctx.setEndForEachColumnExpandCol(false);
        ctx.setEndForEachRowExpandRowGroup(null);
        ctx.setDelayTableExpansionHandlerPopTillRowEnd(false, -1);
    }

    [LineNumberTable(new byte[]
    {
        18, 113, 98, 159, 119, 115,
        229, 69, 117, 211, 110, 165,
        110, 133, 114, 106, 105, 112,
        105, 191, 5, 99, 114, 106,
        114, 107, 114, 138
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[]
    {
        "net.obteren.env.OutputLimitationException",
        "net.obteren.format.TemplateParseException",
        "net.obteren.env.InvalidImportException",
        "net.obteren.env.DataSourceException",
        "net.obteren.tags.TagException",
        "java.io.IOException",
        "net.obteren.report.data.exception.TableForEachExpansionHandlerException"
    })]
    public virtual void forEachBreak(ForEachTag tag, DocIterator si)
    {
        // The value is lower-cased, so "Page" and "PAGE" match the same case as "page".
        string breakValue = tag.getAttribute("break").ToLower();
        ElementSection elementSection = null;
        string value = breakValue;
        if (value != null && (value == "sheet" || value == "page" ||
                              value == "even" || value == "odd"))
        {
            switch (value)
            {
                case "sheet":
                    elementSection = makeSheetBreak(ctx.getSection(), tag);
                    break;
                case "page":
                    // A plain page break is made only when real content already comes before it.
                    // Otherwise elementSection stays null and nothing is inserted.
                    if (hasContentBeforePageBreak(ctx.getDestDoc()))
                        elementSection = makeSectionBreak(1, ctx);
                    break;
                case "even":
                    elementSection = makeSectionBreak(2, ctx);
                    break;
                case "odd":
                    elementSection = makeSectionBreak(3, ctx);
                    break;
            }
        }
        else
        {
            // Any value that is not one of the four words is taken as a PPTX break count. It is
            // checked against how many iterations the current scope has run.
            int numIterations = ctx.scope().getNumIterations();
            NumericBreakDecision breakDecision = shouldInsertNumericPptxBreak(breakValue, numIterations);
            if (breakDecision.shouldBreak)
                elementSection = makeSectionBreak(1, ctx);
            else if (breakDecision.invalidValue)
                log.warn("Invalid break property value in PPTX foreach: " + breakValue);
        }

        // A null section means no break for this record. A section whose template type is none of
        // the three is built but never added.
        if (elementSection != null)
        {
            if (ctx.getDestHeader().isDocxTemplate())
                breakWord(elementSection, si);
            else if (ctx.getDestHeader().isExcelTemplate())
                breakExcel(elementSection, tag, si);
            else if (ctx.getDestHeader().isPowerPointTemplate())
                breakPptx(elementSection, si);
        }
    }

    [LineNumberTable((ushort)46)]
    static ForEachBreakHandler()
    {
        // One logger serves the whole class.
        log = net.obteren.env.Logger.getLogger(ByteCodeHelper.GetClassLiteral<ForEachBreakHandler>());
    }

    /// <summary>
    /// Carries the result of parsing a numeric break value. The two factories never set both flags,
    /// so a value either triggers a break, is invalid, or is simply not due yet.
    /// </summary>
    internal sealed class NumericBreakDecision : java.lang.Object
    {
        [Modifiers(Modifiers.Final)]
        internal bool shouldBreak;

        [Modifiers(Modifiers.Final)]
        internal bool invalidValue;

        [LineNumberTable(new byte[]
        {
            159, 103, 68, 104, 103, 103
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private NumericBreakDecision(bool shouldBreak, bool invalidValue)
            : base()
        {
            this.shouldBreak = shouldBreak;
            this.invalidValue = invalidValue;
        }

        [LineNumberTable(168)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static NumericBreakDecision of(bool shouldBreak)
        {
            // A valid value is never marked invalid, whether or not it triggers a break.
            NumericBreakDecision result = new NumericBreakDecision(shouldBreak, false);
            return result;
        }

        [LineNumberTable(177)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static NumericBreakDecision invalid()
        {
            // An invalid value never triggers a break. forEachBreak only logs a warning for it.
            NumericBreakDecision result = new NumericBreakDecision(false, true);
            return result;
        }
    }
}
