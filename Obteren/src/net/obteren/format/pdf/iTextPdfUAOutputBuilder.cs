/*
 * Turns a document's laid-out lines into iText content for PDF/UA output, collecting all lines of
 * one paragraph into a single iText Paragraph rather than drawing each line on its own.
 * writeLineBuffer converts each line's elements into styled chunks appended to currentItextPara
 * and passes the line's bounding box to processLine. processLine keeps the alignment, run
 * direction, first baseline and a column rectangle in shared fields, or draws a rotated line at
 * once. When writeLineBuffer sees a new paragraph, addRemainingPagePara lays the buffered
 * paragraph into that rectangle with a ColumnText and resets every shared field.
 */
using com.itextpdf.text;
using com.itextpdf.text.pdf;
using ikvm.@internal;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.env;
using net.obteren.util;
using net.obteren.xmlreport;
using Document = net.obteren.document.Document;
using Element = net.obteren.document.element.Element;
using Exception = System.Exception;
using Rectangle = com.itextpdf.text.Rectangle;
namespace net.obteren.format.pdf
{
    public class iTextPdfUAOutputBuilder : iTextOutputBuilder
    {
        /// <summary>
        /// Created in the static constructor, so it is set before any instance constructor writes
        /// to it.
        /// </summary>
        protected internal static Logger log;
        /// <summary>
        /// The fields below hold the state of the paragraph being buffered; processLine fills them
        /// and addRemainingPagePara reads and resets them.
        /// </summary>
        private int currentParaAlignment;
        private int currentParaRunDir;
        private RectangleInt currentTextExtent;
        private Rectangle currentRect;
        /// <summary>
        /// -1 means no line of the current paragraph has recorded a baseline yet; processLine keeps
        /// only the first value.
        /// </summary>
        private int currentParaBaseline;
        private Paragraph currentItextPara;

        public static void __clinit()
        {
        }

        /// <summary>
        /// Flushes the buffered paragraph, if one is pending, and then always clears the
        /// per-paragraph state so the next paragraph starts empty.
        /// </summary>
        public override void addRemainingPagePara()
        {
            if (currentPara != null)
                try
                {
                    ColumnText columnText = itextDocument.createColumnText();
                    columnText.setRunDirection(currentParaRunDir);
                    // Leading is the paragraph's calculated line spacing scaled down by 20, and
                    // the same value is applied to both the column and the paragraph.
                    columnText.setLeading((float)(currentPara.getProps().getCalculatedSpacing().getLine().intValue() / 20f));
                    currentItextPara.setLeading((float)(currentPara.getProps().getCalculatedSpacing().getLine().intValue() / 20f));
                    currentItextPara.setAlignment(currentParaAlignment);
                    if (currentPara.getProps().getCalculatedAlignment().isAlignmentJustified())
                        columnText.setSpaceCharRatio(1E+07f);
                    // ColumnText places the first baseline one leading below the column top, so
                    // raising the top by one leading puts that baseline on the recorded one.
                    currentRect.setTop((float)(currentRect.getTop() + currentItextPara.getLeading()));
                    columnText.setSimpleColumn(currentRect);
                    columnText.addElement(currentItextPara);
                    columnText.go();
                }
                catch (Exception ex)
                {
                    // Only exceptions that map to java.lang.Exception are printed and swallowed,
                    // which drops the paragraph; any other exception is rethrown unchanged.
                    java.lang.Exception exception = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                    if (exception == null)
                        throw;
                    java.lang.System.@out.println(Throwable.instancehelper_getMessage(exception));
                }
            currentPara = null;
            currentItextPara = new Paragraph();
            currentTextExtent = null;
            currentParaBaseline = -1;
            currentParaAlignment = -1;
            currentRect = null;
        }

        /// <summary>
        /// Applies one character run's formatting to an iText Chunk and wraps it in a Phrase; all
        /// offsets and widths in the model are scaled down by 20 before iText sees them.
        /// </summary>
        protected internal virtual Phrase processChunkFormatting1(ElementChar chr, bool renderBold, bool renderItalic, Chunk chnk, ElementLine line, ElementLink link)
        {
            int num = renderItalic ? 1 : 0;
            int num2 = renderBold ? 1 : 0;
            int verticalShift = chr.getVerticalShift(chr.getCharset());
            if (verticalShift != 0)
                chnk.setTextRise((float)(verticalShift / 20f));
            if (num != 0)
                chnk.setSkew(0f, 25f);
            if (num2 != 0)
                chnk.setTextRenderMode(2, 0.5f, null);
            if (chr.hasBackgroundOrHighlight())
            {
                RgbColor calculatedBackColor = chr.getCalculatedBackColor();
                // No background is painted when the calculated colour is null or equals
                // RgbColor.akzh.
                if (calculatedBackColor != null && !calculatedBackColor.equals(RgbColor.akzh))
                {
                    BaseColor iTextColor = calculatedBackColor.getITextColor();
                    chnk.setBackground(iTextColor, 0f, 0f, 0f, 1f);
                }
            }
            if (chr.getCalculatedStrikeThrough() != 0)
            {
                // Strike lines are drawn with setUnderline at a positive offset above the
                // baseline, derived from the line's text ascent; with an ascent of 230, num3 is
                // about 60, giving one line at about 3.
                float num3 = (float)(line.getTextAscent() / 3.83f);
                float lineThickness = 0.75f;
                float lineOffset = 0f;
                BaseColor iTextColor2 = chr.getCalculatedForeColor().getITextColor();
                switch (chr.getCalculatedStrikeThrough())
                {
                    case 1:
                        chnk.setUnderline(iTextColor2, lineThickness, lineOffset, (float)(num3 / 20f), lineOffset, 0);
                        break;
                    case 2:
                        // Type 2 draws two strike lines, 20 below and 18 above the single-line
                        // position; with an ascent of 230 they fall at about 2.0 and 3.9.
                        chnk.setUnderline(iTextColor2, lineThickness, lineOffset, (float)((num3 - 20f) / 20f), lineOffset, 0);
                        chnk.setUnderline(iTextColor2, lineThickness, lineOffset, (float)((num3 + 18f) / 20f), lineOffset, 0);
                        break;
                }
            }
            UnderlineProperty calculatedUnderline = chr.getCalculatedUnderline();
            if (calculatedUnderline.getType() != 0)
            {
                BaseColor iTextColor = calculatedUnderline.getColor().getRgbColor(itextDocument.wrDoc.getHeader().getTheme(), null).getITextColor();
                float num4;
                // Line thickness grows with font size relative to 24, and a missing size counts as
                // 1; at size 48 the scale is 2, so type 13 becomes 3.1 thick.
                if (chr.getFontSize() == null)
                    num4 = 1f;
                else
                    num4 = (float)(chr.getFontSize().intValue() / 24f);
                float num5 = 9f * num4;
                float num6 = 31f * num4;
                float num7 = 17f * num4;
                float lineOffset2 = 0f;
                // Types 11, 12 and 13 draw fixed-offset lines below the baseline, and type 14
                // returns underlineAllWords' Phrase at once, skipping the role reset below. Any
                // other non-zero type draws no underline.
                switch (calculatedUnderline.getType())
                {
                    case 11:
                        chnk.setUnderline(iTextColor, (float)(num5 / 20f), lineOffset2, -2.75f, lineOffset2, 0);
                        chnk.setUnderline(iTextColor, (float)(num5 / 20f), lineOffset2, -1f, lineOffset2, 0);
                        break;
                    case 13:
                        chnk.setUnderline(iTextColor, (float)(num6 / 20f), lineOffset2, -1.25f, lineOffset2, 0);
                        break;
                    case 12:
                        chnk.setUnderline(iTextColor, (float)(num7 / 20f), lineOffset2, -1.75f, lineOffset2, 0);
                        break;
                    case 14:
                        return iTextOutputBuilder.underlineAllWords(chnk, num7, lineOffset2, iTextColor);
                }
            }
            // Clears the chunk's accessibility role before it is wrapped.
            chnk.setRole(null);
            return new Phrase(chnk);
        }

        /// <summary>
        /// For a rotated line this draws the phrase immediately; otherwise it only records where
        /// the buffered paragraph will later be laid out. A crop rectangle clips drawing between
        /// saveState and the matching restoreState in finally, including on early return.
        /// </summary>
        protected internal override void processLine(ElementSection sect, ElementMark markOn, RectangleInt crop, ElementPara para, int runDirection, int mode, bool someSpacing, Phrase phrase, int baseline, float rotation, RectangleInt textExtent, int algn)
        {
            try
            {
                if (crop != null)
                {
                    itextDocument.pdfContByte.saveState();
                    // The crop's y is flipped against the paper height because PDF coordinates
                    // grow upward from the page bottom.
                    itextDocument.pdfContByte.rectangle((float)(crop.x / 20f), (float)((sect.getPaperHeight().getValue() - crop.getBottom()) / 20f), (float)(crop.width / 20f), (float)(crop.height / 20f));
                    itextDocument.pdfContByte.clip();
                    itextDocument.pdfContByte.newPath();
                }
                // -1 means the caller forced no alignment, so it is taken from the paragraph and
                // mode.
                if (algn == -1)
                {
                    algn = getAlignment(para, mode);
                }
                if ((double)rotation != 0.0)
                {
                    algn = 0;
                }
                // The extent is widened vertically, by 360 with a crop and 120 without, so that y
                // 1000 and bottom 1240 without a crop become 880 and 1360. With a crop, left,
                // centre and right alignment also stretch the horizontal edges to the crop.
                if ((double)rotation == 0.0 && (mode == 1 || !para.getProps().getCalculatedAlignment().isAlignmentJustified()))
                {
                    int num = (crop != null) ? 360 : 120;
                    textExtent.setTop(textExtent.y - num);
                    textExtent.setBottom(textExtent.getBottom() + num);
                    switch (algn)
                    {
                        case 0:
                            if (crop != null)
                                textExtent.setRight(crop.getRight());
                            break;
                        case 1:
                            if (crop != null)
                            {
                                textExtent.setLeft(crop.x);
                                textExtent.setRight(crop.getRight());
                            }
                            break;
                        default:
                            if (algn == 2 && crop != null)
                                textExtent.setLeft(crop.x);
                            break;
                    }
                }
                algn = adjustAlignmentForDirection(algn, runDirection);
                if ((double)rotation != 0.0)
                {
                    float x = (float)(textExtent.x / 20f);
                    // Rotations of 180 or more anchor at the extent's top, smaller ones at its
                    // bottom.
                    float num2 = (float)((sect.getPaperHeight().getValue() - ((!((double)rotation < 180.0)) ? textExtent.y : textExtent.getBottom())) / 20f);
                    itextDocument.showTextAligned(x, num2, phrase, runDirection, rotation, algn);
                    return;
                }
                // Extent and baseline are kept from the paragraph's first line only, while
                // alignment and run direction follow the latest line.
                if (currentTextExtent == null)
                    currentTextExtent = textExtent;
                currentParaAlignment = algn;
                currentParaRunDir = runDirection;
                if (currentParaBaseline == -1)
                    currentParaBaseline = baseline;
                float num3 = 0f;
                float num4 = 0f;
                // Chooses the column's horizontal span by alignment. Case 0 spans from the text's
                // left edge to the paper width, case 1 pads 100 on each side with the left clamped
                // at 0, case 2 runs from 0 to the text's right edge, and cases 3 and 8 keep the
                // text's own edges.
                switch (algn)
                {
                    case 0:
                        num3 = textExtent.x;
                        num4 = sect.getPaperWidth().getValue();
                        break;
                    default:
                        switch (algn)
                        {
                            case 3:
                            case 8:
                                num3 = textExtent.x;
                                num4 = textExtent.getRight();
                                break;
                        }
                        break;
                    case 1:
                        num3 = Math.max(0, textExtent.x - 100);
                        num4 = textExtent.getRight() + 100;
                        break;
                    case 2:
                        num3 = 0f;
                        num4 = textExtent.getRight();
                        break;
                }
                // The column rectangle is built once per paragraph from the first non-rotated
                // line: bottom 0 and top at the paper height minus that baseline. For example, a
                // paper height of 15840 and a baseline of 1000 give a top of 742.
                if (currentRect == null)
                    currentRect = new Rectangle((float)(num3 / 20f), 0f, (float)(num4 / 20f), (float)((sect.getPaperHeight().getValue() - baseline) / 20f));
            }
            finally
            {
                if (crop != null)
                    itextDocument.pdfContByte.restoreState();
            }
        }

        /// <summary>
        /// Mode 1 always yields 0. Justified text yields 0 in modes 5 and 6, 8 in modes 2 to 4 and
        /// 3 otherwise. Other alignments map by value: 99 to 1, 114 to 2, and anything else to 0.
        /// </summary>
        protected internal override int getAlignment(ElementPara para, int mode)
        {
            if (mode == 1)
                return 0;
            int value = para.getProps().getCalculatedAlignment().getValue();
            if (para.getProps().getCalculatedAlignment().isAlignmentJustified())
            {
                switch (mode)
                {
                    case 5:
                    case 6:
                        return 0;
                    case 2:
                    case 3:
                    case 4:
                        return 8;
                    default:
                        return 3;

                }
            }
            switch (value)
            {
                case 99:
                    return 1;
                case 108:
                    return 0;
                case 114:
                    return 2;
            }
            return 0;
        }

        public iTextPdfUAOutputBuilder(Document rtfDoc, OutputStream file, ProcessPdf process) : base(rtfDoc, file, process)
        {
            // -1 marks that no baseline is recorded, as processLine and addRemainingPagePara
            // expect.
            this.currentParaBaseline = -1;
            log.info("pdf.PDF_UA report property set to true. Creating output PDF as a PDF/UA document.");
        }

        /// <summary>
        /// Supplies the iTextPdfUADocumentWrapper as the document wrapper this builder works
        /// through.
        /// </summary>
        protected internal override iTextDocumentWrapper createItextDocumentWrapper(Document rtfDoc, OutputStream file, ProcessPdf process, bool rbgTransparencyBlend)
        {
            int num = rbgTransparencyBlend ? 1 : 0;
            return new iTextPdfUADocumentWrapper(rtfDoc, file, process, num != 0);
        }

        /// <summary>
        /// Converts one line's elements into chunks on currentItextPara and computes the line's
        /// bounding box for processLine. A change of paragraph first flushes the previous one, and
        /// this happens even when the new line is empty.
        /// </summary>
        public override void writeLineBuffer(ArrayList elements, ElementSection sect, ElementMark markOn, RectangleInt crop, ElementPara para, ElementLine line, ElementChar chrOn, int mode, float rotation)
        {
            if (currentPara == null || currentPara != para)
            {
                addRemainingPagePara();
                currentPara = para;
            }
            if (elements.isEmpty())
            {
                return;
            }
            ElementChar chrOn2 = chrOn;
            int num = line.getBaseline();
            // The horizontal bounds start at opposite extremes so the first element sets them.
            // With rotation the vertical bounds do too; otherwise they start from the line's
            // baseline, ascent and descent.
            int num2 = 2147483647;
            int num3 = -2147483648;
            int num4 = ((double)rotation != 0.0) ? 2147483647 : (line.getBaseline() - line.getTextAscent());
            int num5 = ((double)rotation != 0.0) ? -2147483648 : (line.getBaseline() + line.getDescent());
            bool flag = false;
            bool flag2 = false;
            // num6 stays -1, meaning no forced alignment, unless a right tab stop is met, which
            // forces 2.
            int num6 = -1;
            // Run direction starts at 2 and is taken from the first character whose
            // getRunDirection result differs from 2; mode 1 never changes it.
            int num7 = 2;
            Iterator enumerator = elements.iterator();
            while (enumerator.hasNext())
            {
                Element element = (Element)enumerator.next();
                if (element is ElementTab)
                {
                    ElementTab elementTab = (ElementTab)element;
                    // Zero-width tabs add nothing and do not widen the bounds.
                    if (elementTab.getWidth() > 0)
                    {
                        flag2 = true;
                        num2 = Math.min(num2, elementTab.getXPos());
                        num3 = Math.max(num3, elementTab.getXPos() + elementTab.getWidth());
                        iTextOutputBuilder.FontAndAttributes font = getFont(chrOn2, "", chrOn2.getDisplayedFontSize(), true);
                        Phrase x = createTabChunk(elementTab, font.getFont(), chrOn2);
                        currentItextPara.add(x);
                        if (elementTab.getAttributes().getTabStop() == 'r')
                        {
                            num6 = 2;
                        }
                    }
                }
                else if (element is ElementChar)
                {
                    chrOn2 = (ElementChar)element;
                    if (mode != 1 && num7 == 2)
                    {
                        num7 = getRunDirection(chrOn2);
                    }
                }
                else if (element is ElementLink)
                {
                    linkOn = (ElementLink)element;
                }
                else if (element is ElementLinkEnd)
                {
                    linkOn = null;
                }
                else
                {
                    if (!(element is ElementText))
                    {
                        TRAP.trap();
                        // Only tabs, characters, links, link ends and text are accepted; anything
                        // else throws.
                        throw new IllegalArgumentException("writeLineBuffer cannot process elements of type " + java.lang.Object.instancehelper_getClass(element).getName());
                    }
                    ElementText elementText = (ElementText)element;
                    num2 = Math.min(num2, elementText.getXPos());
                    int num8 = elementText.getXPos() + elementText.getWidth();
                    // Justified text without a wide tab extends the right bound to the element's
                    // right edge.
                    if (!flag2 && para.getProps().getCalculatedAlignment().isAlignmentJustified())
                    {
                        num8 = Math.max(num8, elementText.getRightEdge());
                    }
                    num3 = Math.max(num3, num8);
                    if ((double)rotation != 0.0 && para.getProps().getAlignment() != null && ((AlignProperty)para.getProps().getAlignment()).equals(HorzAlignProperty.akym))
                    {
                        num4 = Math.min(num4, elementText.getYPos());
                    }
                    else
                    {
                        num4 = Math.min(num4, elementText.getYPos() - line.getTextAscent());
                    }
                    num5 = Math.max(num5, elementText.getYPos() + line.getDescent());
                    string text = elementText.getText();
                    string @string = !chrOn2.isAllCaps() ? text : java.lang.String.instancehelper_toUpperCase(text);
                    StringBuilder stringBuilder = new StringBuilder();
                    // Characters below space become spaces and U+2011 becomes an ASCII hyphen.
                    for (int i = 0; i < @string.Length; i++)
                    {
                        if (@string[i] < ' ')
                        {
                            stringBuilder.append(' ');
                        }
                        else if (@string[i] == '\u2011')
                        {
                            stringBuilder.append('-');
                        }
                        else
                        {
                            stringBuilder.append(@string[i]);
                        }
                    }
                    @string = stringBuilder.toString();
                    iTextOutputBuilder.FontAndAttributes fontAndAttributes = getFont(chrOn2, @string, chrOn2.getDisplayedFontSize(), isCodePageOk(@string));
                    // For font-specific fonts, characters in U+F000 to U+FFFF are cut to their low
                    // byte, so U+F041 becomes U+0041.
                    if (fontAndAttributes.getFont().getBaseFont() != null && fontAndAttributes.getFont().getBaseFont().isFontSpecific())
                    {
                        stringBuilder.delete(0, stringBuilder.length());
                        for (int j = 0; j < @string.Length; j++)
                        {
                            if ((@string[j] & '\uf000') == 61440)
                            {
                                stringBuilder.append((char)(@string[j] & 0xFF));
                            }
                            else
                            {
                                stringBuilder.append(@string[j]);
                            }
                        }
                        @string = stringBuilder.toString();
                    }
                    float num9 = (float)(chrOn2.getCalculatedScaleChars() / 100f);
                    float charSpacing;
                    if ((charSpacing = (float)(chrOn2.getCalculatedSpacing() / 20f)) != 0f)
                    {
                        flag = true;
                    }
                    // The warning is logged once per run, because the shared flag stays set after
                    // the first time.
                    if (flag && para.getProps().getCalculatedAlignment().isAlignmentJustified() && !iTextOutputBuilder.warnedNoSpacingAndJustify)
                    {
                        log.warn("PDF output converts justify align to left align if character spacing (condensed or expanded) is set.");
                        iTextOutputBuilder.warnedNoSpacingAndJustify = true;
                    }
                    // The paragraph's last text element gets a line break unless the mode is 3.
                    if (elements.indexOf(element) == elements.size() - 1 && mode != 3)
                    {
                        @string = @string + "\n";
                    }
                    if (!chrOn2.isSmallCaps())
                    {
                        Chunk chunk = new Chunk(@string, fontAndAttributes.font);
                        chunk.setCharacterSpacing(charSpacing);
                        chunk.setHorizontalScaling(num9);
                        currentItextPara.add(processChunkFormatting1(chrOn2, fontAndAttributes.isRenderBold(), fontAndAttributes.isRenderItalic(), chunk, line, linkOn));
                    }
                    else
                    {
                        // Small caps splits the text into runs of like case: lowercase runs are
                        // uppercased in a reduced font and the others keep the full font. For
                        // "Hello", "H" is set full size and "ELLO" is set reduced.
                        iTextOutputBuilder.FontAndAttributes font2 = getFont(chrOn2, @string, ElementChar.reduceFontSizeForSmallCaps(chrOn2.getDisplayedFontSize()), isCodePageOk(@string));
                        bool flag3 = !StringUtils.isNullOrEmpty(@string) && Character.isLowerCase(@string[0]);
                        stringBuilder.delete(0, stringBuilder.length());
                        int j = 0;
                        while (j < @string.Length)
                        {
                            int num10 = @string[j];
                            if (Character.isLowerCase((char)num10) != flag3)
                            {
                                string text2 = stringBuilder.toString();
                                iTextOutputBuilder.FontAndAttributes font3 = flag3 ? font2 : fontAndAttributes;
                                float horzScaling = num9;
                                float spacing2 = charSpacing;
                                Chunk chunk2 = new Chunk(text2, font3.font);
                                chunk2.setCharacterSpacing(spacing2);
                                chunk2.setHorizontalScaling(horzScaling);
                                currentItextPara.add(processChunkFormatting1(chrOn2, fontAndAttributes.isRenderBold(), fontAndAttributes.isRenderItalic(), chunk2, line, linkOn));
                                stringBuilder.delete(0, stringBuilder.length());
                            }
                            stringBuilder.append(Character.toUpperCase((char)num10));
                            flag3 = Character.isLowerCase((char)num10);
                            j++;
                        }
                        string text3 = stringBuilder.toString();
                        iTextOutputBuilder.FontAndAttributes font4 = flag3 ? font2 : fontAndAttributes;
                        float horzScaling2 = num9;
                        float spacing3 = charSpacing;
                        Chunk chunk3 = new Chunk(text3, font4.font);
                        chunk3.setCharacterSpacing(spacing3);
                        chunk3.setHorizontalScaling(horzScaling2);
                        currentItextPara.add(processChunkFormatting1(chrOn2, fontAndAttributes.isRenderBold(), fontAndAttributes.isRenderItalic(), chunk3, line, linkOn));
                    }
                }
            }
            // A line ending in a tab in mode 0 or 2 is treated as mode 3.
            if (elements.get(elements.size() - 1) is ElementTab && (mode == 0 || mode == 2))
            {
                mode = 3;
            }
            // When no element set a horizontal bound, the paragraph rectangle's edges are used
            // instead.
            if (num2 == 2147483647)
            {
                TRAP.trap();
                num2 = para.getRect().x;
            }
            if (num3 == -2147483648)
            {
                TRAP.trap();
                num3 = para.getRect().getRight();
            }
            try
            {
                processLine(sect, markOn, crop, para, num7, mode, flag, currentItextPara, num, rotation, new RectangleInt(num2, num4, num3 - num2, num5 - num4), num6);
                if ((double)rotation != 0.0)
                {
                    // A rotated line has already been drawn, so the next line starts empty.
                    currentItextPara = new Paragraph();
                }
            }
            catch (DocumentException ex)
            {
                // iText's DocumentException is wrapped in an IOException.
                throw new IOException("writeLineBuffer()", ex);
            }
        }

        /// <summary>
        /// Runs the base class's static set-up before creating the logger.
        /// </summary>
        static iTextPdfUAOutputBuilder()
        {
            iTextOutputBuilder.__clinit();
            log = Logger.getLogger(ClassLiteral<iTextPdfUAOutputBuilder>.Value);
        }
    }
}
