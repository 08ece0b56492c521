/*
 * Handles parse events for several WordprocessingML elements, one control class per element, each
 * receiving startElement and endElement calls with the parser as shared state. The blip control
 * sizes the top block's picture in pixels and sets its scale factors from the block's extent. The
 * bodyPr control copies anchor, inset, vertical flow and wrap attributes into the top shape's text
 * box and captures the element's XML between its start and end. The bookmark controls pair start
 * and end marks by numeric id through the parser's marksOn list, and the permission controls
 * attach or queue permission marks. Several controls switch the parser's process map so that child
 * elements go to a different set of controls.
 */
using ListBody = net.obteren.document.ListBody;
using PictData = net.obteren.document.DocHeader.PictData;
using EdgeProperty = net.obteren.document.element.drawing.EdgeProperty;
using ElementBlock = net.obteren.document.element.ElementBlock;
using ElementMark = net.obteren.document.element.ElementMark;
using ElementMarkEnd = net.obteren.document.element.ElementMarkEnd;
using ElementPara = net.obteren.document.element.ElementPara;
using ElementShape = net.obteren.document.element.drawing.ElementShape;
using BodyProperties = net.obteren.document.element.drawing.BodyProperties;
using TextAnchorProperty = net.obteren.document.element.word.TextAnchorProperty;
using ElementPermEnd = net.obteren.document.element.word.ElementPermEnd;
using ElementPermStart = net.obteren.document.element.word.ElementPermStart;
using ElementTextbox = net.obteren.document.element.word.ElementTextbox;
using LayoutFlowProperty = net.obteren.document.element.word.LayoutFlowProperty;
using WrapProperty = net.obteren.document.element.drawing.WrapProperty;
using TRAP = net.obteren.env.TRAP;
using Convert = net.obteren.util.Convert;
using AssertException = net.obteren.util.AssertException;
using ImageInfo = net.obteren.util.ImageInfo;
using IOException = java.io.IOException;
using java.lang;

namespace net.obteren.format.wordml
{
    public partial class WordMLParser
    {
        internal partial class blipControl : WordMLParser.WordMLControl
        {
            /// <summary>
            /// Returns early unless the top block's picture is legit; the picture is looked up by
            /// its image index in the document header.
            /// </summary>
            internal override void endElement(WordMLParser parser, string elementName)
            {
                if (!parser.getTopBlock().pictOn.isLegit())
                {
                    return;
                }
                PictData pictData;
                ImageInfo imageinfo;
                int extentWidth;
                float scale;
                int extentHeight;
                try
                {
                    pictData = parser.doc.getHeader().getPicture(parser.getTopBlock().pictOn.getImageIndex());
                    if (pictData.getBitmapType() == net.obteren.format.htm.HtmlImage.BITMAP_EMZ || pictData.getBitmapType() == net.obteren.format.htm.HtmlImage.BITMAP_WMZ)
                    {
                        // EMZ and WMZ pictures take their pixel size from the block size in twips
                        // (1440 per inch); adding 720 before dividing rounds to the nearest pixel
                        // when the operands are integers, e.g. 1000 twips at 96 DPI gives (96000 +
                        // 720) / 1440 = 67 rather than 66.
                        parser.getTopBlock().pictOn.setPixelWidth((parser.getTopBlock().blockOn.getWidth() * parser.defaultDPI + 720) / 1440);
                        parser.getTopBlock().pictOn.setPixelHeight((parser.getTopBlock().blockOn.getHeight() * parser.defaultDPI + 720) / 1440);
                    }
                    else
                    {
                        // Other bitmap types are sized from their own header; empty or null data
                        // leaves pixel size and scale unset.
                        byte[] data = parser.doc.getHeader().getPicture(parser.getTopBlock().pictOn.getImageIndex()).getData();
                        if (data != null && data.Length > 0)
                        {
                            // The parser's default DPI is passed for both axes.
                            imageinfo = net.obteren.env.image.ImageHandler.readBitmapHeader(data, pictData.getBitmapType(), parser.defaultDPI, parser.defaultDPI);
                            parser.getTopBlock().pictOn.setPixelWidth(imageinfo.getSizeX());
                            parser.getTopBlock().pictOn.setPixelHeight(imageinfo.getSizeY());
                            // Scaling applies only when the picture has no tag, its tag has no
                            // image-size attribute, or image-size is "bitmap".
                            if (parser.getTopBlock().pictOn.getTag() == null || !parser.getTopBlock().pictOn.getTag().containsAttribute("image-size") || String.instancehelper_equals(parser.getTopBlock().pictOn.getTag().getAttribute("image-size"), "bitmap"))
                            {
                                // A tag carrying image-crop skips scaling, leaving the scale
                                // factors untouched.
                                if (parser.getTopBlock().pictOn.getTag() == null || !parser.getTopBlock().pictOn.getTag().containsAttribute("image-crop"))
                                {
                                    extentWidth = parser.getTopBlock().blockOn.getExtent().getWidth();
                                    // Scale is the pixel width the extent needs divided by the
                                    // image's pixel width; a DPI of -1 falls back to the default.
                                    // For a 2880-twip extent at 96 DPI: 2880 / 1440 * 96 = 192
                                    // pixels, so a 96-pixel-wide image gets 2.0. The 1440f literal
                                    // keeps the division in floating point.
                                    scale = extentWidth / 1440f * (imageinfo.getDpiX() != -1 ? imageinfo.getDpiX() : parser.defaultDPI) / imageinfo.getSizeX();
                                    parser.getTopBlock().pictOn.setxScale(scale);
                                    extentHeight = parser.getTopBlock().blockOn.getExtent().getHeight();
                                    scale = extentHeight / 1440f * (imageinfo.getDpiY() != -1 ? imageinfo.getDpiY() : parser.defaultDPI) / imageinfo.getSizeY();
                                    parser.getTopBlock().pictOn.setyScale(scale);
                                }
                            }
                        }
                    }
                }
                catch (IOException ioexception)
                {
                    // An IOException is rethrown as a parse error that carries the parser's stack
                    // path and element count.
                    TemplateParseException templateParseException = new TemplateParseException(ioexception, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), parser.numElements);
                    throw templateParseException;
                }
            }
        }

        internal class blipFillControl : WordMLParser.WordMLControl
        {
            internal override void startElement(WordMLParser parser, string elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
            {
                // From here, child elements of blipFill are dispatched through blipFillMap.
                parser.setProcessControl(WordMLParser.blipFillMap);
            }
        }

        internal partial class BlockItem
        {
            /// <summary>
            /// The block element whose width, height and extent the blip control reads when sizing
            /// the picture.
            /// </summary>
            public ElementBlock blockOn;

            /// <summary>The picture (or the picture holding a shape, chart or object) of the block.</summary>
            public net.obteren.document.element.ElementPict pictOn;

            /// <summary>The shape of the block, or null.</summary>
            public ElementShape shapeOn;

            /// <summary>The group shape of the block, or null.</summary>
            public net.obteren.document.element.drawing.ElementGroupShape groupShapeOn;

            /// <summary>The chart of the block, or null.</summary>
            public net.obteren.document.element.ElementChartBase chartOn;

            /// <summary>The embedded object of the block, or null.</summary>
            public net.obteren.document.element.ElementObject oleObject;

            /// <summary>
            /// The drawing of the block, or null; isDrawing tests it.
            /// </summary>
            public net.obteren.document.element.drawing.ElementDrawing drawingOn;

            /// <summary>The text box of the block (a VML text box shape, or a shape's wps:txbx), or null.</summary>
            public net.obteren.document.element.word.ElementTextbox textboxOn;

            /// <summary>
            /// True only when a chart has been set on the block.
            /// </summary>
            public virtual bool isChart()
            {
                return this.chartOn != null;
            }

            public virtual bool isDrawing()
            {
                return this.drawingOn != null;
            }
        }

        internal class bodyControl : WordMLParser.WordMLControl
        {
            /// <summary>
            /// Children of body are dispatched through bodyMap.
            /// </summary>
            internal override void startElement(WordMLParser parser, string elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
            {
                parser.setProcessControl(WordMLParser.bodyMap);
            }

            internal override void endElement(WordMLParser parser, string elementName)
            {
                // On leaving body, images of the header's theme are saved.
                parser.saveThemeImages(parser.doc.getHeader().getTheme());
            }
        }

        /// <summary>
        /// Text box attributes are applied in startElement before the XML fragment starts;
        /// endElement closes the fragment on the same top shape, so both calls must see the same
        /// shape on top.
        /// </summary>
        internal class bodyPrControl : WordMLParser.WordMLControl
        {
            /// <summary>
            /// A shape with no text box is left unchanged. Anchor and vert are applied only when
            /// present, the inset is always rebuilt, and wrap is set only if the text box has none
            /// yet, so an existing msoWrap wins.
            /// </summary>
            private void updateTextbox(ElementShape elementShape, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
            {
                ElementTextbox textbox = elementShape.getTextbox();
                if (textbox == null)
                {
                    return;
                }
                if (officeMLAttributes.contains("anchor"))
                {
                    this.setTextAnchor(textbox, officeMLAttributes.getValue("anchor"));
                }
                this.setInset(textbox, officeMLAttributes);
                if (officeMLAttributes.contains("vert"))
                {
                    this.setLayoutFlow(textbox, officeMLAttributes.getValue("vert"));
                }
                if (officeMLAttributes.contains("wrap") && textbox.msoWrap == null)
                {
                    this.setWrap(textbox, officeMLAttributes.getValue("wrap"));
                }
            }

            private void startBodyProperties(WordMLParser parser, ElementShape elementShape)
            {
                // Fresh body properties replace any earlier ones before capture begins;
                // endBodyProperties writes the captured XML into this object.
                elementShape.setBodyProperties(new BodyProperties());
                this.startFragment(parser);
            }

            private void setTextAnchor(ElementTextbox elementTextbox, string text)
            {
                // "t", "ctr" and "b" map to anchors 0, 1 and 2; any other value leaves the current
                // anchor in place.
                if (String.instancehelper_equals("t", text))
                {
                    elementTextbox.textAnchor = new TextAnchorProperty(0);
                    return;
                }
                if (String.instancehelper_equals("ctr", text))
                {
                    elementTextbox.textAnchor = new TextAnchorProperty(1);
                    return;
                }
                if (String.instancehelper_equals("b", text))
                {
                    elementTextbox.textAnchor = new TextAnchorProperty(2);
                }
            }

            /// <summary>
            /// Each inset edge comes from its attribute, converted from EMU to twips, or else keeps
            /// the text box's current value. For example, only lIns present changes the left edge
            /// alone.
            /// </summary>
            private void setInset(ElementTextbox elementTextbox, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
            {
                EdgeProperty edgeProperty = elementTextbox.getInset();
                int left = (!officeMLAttributes.contains("lIns") ? edgeProperty.getLeft() : Convert.emuToTwips(officeMLAttributes.getValue("lIns")));
                int top = (!officeMLAttributes.contains("tIns") ? edgeProperty.getTop() : Convert.emuToTwips(officeMLAttributes.getValue("tIns")));
                int right = (!officeMLAttributes.contains("rIns") ? edgeProperty.getRight() : Convert.emuToTwips(officeMLAttributes.getValue("rIns")));
                int bottom = (!officeMLAttributes.contains("bIns") ? edgeProperty.getBottom() : Convert.emuToTwips(officeMLAttributes.getValue("bIns")));
                elementTextbox.inset = new EdgeProperty(Integer.valueOf(left), Integer.valueOf(top), Integer.valueOf(right), Integer.valueOf(bottom));
            }

            private void setLayoutFlow(ElementTextbox elementTextbox, string text)
            {
                elementTextbox.setLayoutFlow(new LayoutFlowProperty(text));
                // Rotation is set only when the parsed layout flow has value 1.
                if (elementTextbox.getLayoutFlow().getValue() == 1)
                {
                    this.setLayoutFlowRotation(elementTextbox, text);
                }
            }

            private void setWrap(ElementTextbox elementTextbox, string text)
            {
                elementTextbox.msoWrap = new WrapProperty(text);
            }

            private void setLayoutFlowRotation(ElementTextbox elementTextbox, string text)
            {
                // Only "vert" (90 degrees) and "vert270" (270 degrees) set a rotation; other
                // values are logged and trapped, and the rotation stays as it was.
                switch (text)
                {
                    case "vert":
                        elementTextbox.setRotationInDegrees(90);
                        break;
                    case "vert270":
                        elementTextbox.setRotationInDegrees(270);
                        break;
                    default:
                        WordMLParser.log.warn(String.format("unhandled vertical layout flow value: %s", new object[] { text }));
                        TRAP.trap();
                        break;
                }
            }

            private void endBodyProperties(WordMLParser parser, ElementShape elementShape)
            {
                // Stores the XML gathered since startFragment as the body properties' XML.
                elementShape.getBodyProperties().setXml(this.completeFragment(parser));
            }

            internal override void startElement(WordMLParser parser, string elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
            {
                this.updateTextbox(parser.getTopShape(), attrs);
                this.startBodyProperties(parser, parser.getTopShape());
                parser.setProcessControl(WordMLParser.bodyPrMap);
            }

            internal override void endElement(WordMLParser parser, string elementName)
            {
                this.endBodyProperties(parser, parser.getTopShape());
            }
        }

        internal class body_permEndControl : WordMLParser.WordMLControl
        {
            internal override void startElement(WordMLParser parser, string elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
            {
                // The permission end is built from the element's attributes with 0 as the second
                // argument.
                ElementPermEnd elementPermEnd = WordMLParser.buildPermEnd(attrs, 0);
                ListBody nullableListBodyOn = parser.getCurParaStatus().bodyOn;
                // A permission end is attached to the preceding paragraph; with none it waits in
                // listAddToPara for a later element.
                if (nullableListBodyOn != null && nullableListBodyOn.getLast() is ElementPara)
                {
                    ((ElementPara)nullableListBodyOn.getLast()).getElementBody().add(elementPermEnd);
                }
                else
                {
                    // Falling through here is expected only when there is no current body at all;
                    // a body whose last item is not a paragraph fails the assertion.
                    AssertException._assert(nullableListBodyOn == null);
                    parser.getCurParaStatus().listAddToPara.add(elementPermEnd);
                }
            }
        }

        internal class body_permStartControl : WordMLParser.WordMLControl
        {
            internal override void startElement(WordMLParser parser, string elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
            {
                TRAP.trap();
                // The permission start is built from the element's attributes with 0 as the second
                // argument.
                ElementPermStart instance = WordMLParser.buildPermStart(attrs, 0);
                ListBody nullableListBodyOn = parser.getCurParaStatus().bodyOn;
                // A permission start is expected before any body content and is queued in
                // listAddToPara.
                AssertException._assert(nullableListBodyOn == null || nullableListBodyOn.size() == 0);
                parser.getCurParaStatus().listAddToPara.add(instance);
            }
        }

        internal class bookmarkEndControl : WordMLParser.WordMLControl
        {
            internal override void startElement(WordMLParser parser, string elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
            {
                // The w:id attribute must parse as an integer; the mark is matched by this id, not
                // by name.
                int markId = Integer.parseInt(attrs.getValue("w:id"));
                // The first open mark with the same id is closed; with no match nothing is added
                // and marksOn stays unchanged.
                for (int i = 0; i < parser.marksOn.size(); i++)
                {
                    WordMLParser.MarkPair markPair = (WordMLParser.MarkPair)parser.marksOn.get(i);
                    if (markPair.id != markId)
                    {
                        continue;
                    }
                    ListBody listBodyOn = parser.getCurParaStatus().bodyOn;
                    // The end mark goes into the current body, or else into the last cell of the
                    // last row of the current table.
                    if (listBodyOn != null)
                    {
                        listBodyOn.add(new ElementMarkEnd(markPair.mark));
                    }
                    else if (parser.getCurParaStatus().tableOn == null)
                    {
                        TRAP.trap();
                    }
                    else
                    {
                        parser.getCurParaStatus().tableOn.getLastRow().getLastCell().getBody().add(new ElementMarkEnd(markPair.mark));
                    }
                    // The pair is removed even when neither a body nor a table was there, and the
                    // loop stops at once, so removing by index cannot skip an entry.
                    parser.marksOn.remove(i);
                    break;
                }
            }
        }

        internal class bookmarkStartControl : WordMLParser.WordMLControl
        {
            internal override void startElement(WordMLParser parser, string elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
            {
                ElementMark elementMark = new ElementMark(attrs.getValue("w:name"));
                // The name read from w:name is also kept as the original name.
                elementMark.setOriginalName(elementMark.getName());
                // A _GoBack bookmark is dropped without being recorded, so its matching end finds
                // no pair.
                if (String.instancehelper_equals(elementMark.getName(), "_GoBack"))
                {
                    return;
                }
                // The first four characters, or the whole name if it is shorter, are checked
                // against the TOC-related prefixes; e.g. "_Toc12345" yields "_Toc".
                string str = String.instancehelper_substring(elementMark.getName(), 0, Math.min(4, String.instancehelper_length(elementMark.getName())));
                if (parser.tocRelatedBookmarkIndicators.contains(str))
                {
                    // A _Toc bookmark outside a field that no TOC hyperlink uses is dropped.
                    if (String.instancehelper_equals(str, "_Toc") && parser.getCurParaStatus().fieldStatus == null && !parser.tocHyperLinksInUse.contains(elementMark.getName()))
                    {
                        return;
                    }
                    // When the body already ends with a mark, the new bookmark survives only if a
                    // TOC hyperlink uses it. It then replaces the previous mark, together with the
                    // last marksOn entry, if that mark is not used by a hyperlink; if both are
                    // used, both stay.
                    if ((parser.getCurParaStatus().bodyOn != null && !parser.getCurParaStatus().bodyOn.isEmpty() ? true : false) && parser.getCurParaStatus().bodyOn.getLast() is ElementMark)
                    {
                        if (parser.tocHyperLinksInUse.contains(elementMark.getName()))
                        {
                            ElementMark last = (ElementMark)parser.getCurParaStatus().bodyOn.getLast();
                            if (!parser.tocHyperLinksInUse.contains(last.getName()))
                            {
                                parser.getCurParaStatus().bodyOn.removeLast();
                                parser.marksOn.remove(parser.marksOn.size() - 1);
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                }
                ListBody listBodyOn = parser.getCurParaStatus().bodyOn;
                // With no current body the bookmark is not recorded, so a later end with its id
                // adds nothing.
                if (listBodyOn == null)
                {
                    return;
                }
                int markId = Integer.parseInt(attrs.getValue("w:id"));
                // Registering the id lets bookmarkEndControl find this mark and place its end
                // mark.
                parser.marksOn.add(new WordMLParser.MarkPair(elementMark, markId));
                listBodyOn.add(elementMark);
            }
        }

        internal class bordersDoNotSurroundFooter : WordMLParser.WordMLControl
        {
            internal override void startElement(WordMLParser parser, string elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
            {
                string value = attrs.getValue("w:val");
                // The w:val value is turned into a boolean with isOnValue and stored in the
                // document header.
                parser.doc.getHeader().setBordersDoNotSurroundFooter(Boolean.valueOf(WordMLParser.isOnValue(value)));
            }
        }

        internal class bordersDoNotSurroundHeader : WordMLParser.WordMLControl
        {
            internal override void startElement(WordMLParser parser, string elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
            {
                string value = attrs.getValue("w:val");
                // Same as the footer setting, but stored as the header flag.
                parser.doc.getHeader().setBordersDoNotSurroundHeader(Boolean.valueOf(WordMLParser.isOnValue(value)));
            }
        }

        internal partial class brControl : WordMLParser.WordMLControl
        {
        }
    }
}
