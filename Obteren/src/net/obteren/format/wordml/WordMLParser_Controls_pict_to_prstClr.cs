/*
 * Handlers, each a WordMLControl driven by the parser's element and text callbacks, that turn
 * WordprocessingML elements from pict through prstClr into changes to the document model. They
 * share parser state through static accessors: the current block item with its pictOn and blockOn
 * elements, the paragraph status holding the current paragraph, run properties and border stack,
 * the current font and list, and the active control map. Several start handlers swap the control
 * map with setControls so that the following child elements are dispatched through a narrower map.
 * Those child handlers then write into the same blockOn that their parent prepared. The
 * paragraph-properties handler pairs its start and end callbacks to save and restore run state.
 */
namespace net.obteren.format.wordml
{
    public partial class WordMLParser
    {

        internal partial class pictControl : WordMLParser.WordMLControl
        {
            /// <summary>
            /// Finishes a picture by picking one result from the current block item, then pops the
            /// block and clears the pict context. The finally block closes the fragment on every
            /// path except the drawing path, which calls completeFragment instead.
            /// </summary>
            internal override void endElement(WordMLParser parser, string element)
            {
                // Cleared only on the drawing path, so the finally block does not also close the
                // fragment there.
                bool needClose = true;
                try
                {
                    // For an ignored picture the block is popped early and the return skips
                    // setPictContext, but the finally block still closes the fragment because
                    // needClose is still true.
                    if (WordMLParser.isPictIgnored(parser))
                    {
                        WordMLParser.popBlock(parser);
                        return;
                    }
                    // A legitimate pictOn takes priority over blockOn, and its msoWrap is dropped
                    // before it is added to the current body.
                    if (WordMLParser.getBlockItem(parser).pictOn != null && WordMLParser.getBlockItem(parser).pictOn.isLegit())
                    {
                        WordMLParser.getBlockItem(parser).pictOn.msoWrap = null;
                        WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser)).add(WordMLParser.getBlockItem(parser).pictOn);
                    }
                    else if (WordMLParser.getBlockItem(parser).blockOn != null && !(WordMLParser.getBlockItem(parser).blockOn is net.obteren.document.element.ElementPict))
                    {
                        // A blockOn that is itself an ElementPict does not go through this branch
                        // and falls through to the pict mode check.
                        WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser)).add(WordMLParser.getBlockItem(parser).blockOn);
                    }
                    else if (WordMLParser.getPictMode(parser) == 8)
                    {
                        // In pict mode 8 the buffered XML fragment is completed and wrapped in an
                        // ElementDrawing, together with the media that getDrawingImages returns
                        // for that XML. If none of the three cases match, nothing is added, but
                        // the block is still popped below.
                        try
                        {
                            // Set before completeFragment runs, so the finally block skips closing
                            // the fragment even if completing throws.
                            needClose = false;
                            string xml = WordMLParser.getFragment(parser).completeFragment();
                            java.util.List media = WordMLParser.getDrawingImages(parser, xml);
                            net.obteren.document.element.drawing.ElementDrawing drawing = new net.obteren.document.element.drawing.ElementDrawing();
                            drawing.setXmlDrawing(xml);
                            drawing.addAllMedia(media);
                            WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser)).add(drawing);
                        }
                        catch (net.obteren.env.xml.TinyException tinye)
                        {
                            // XML and I/O failures are both rethrown as parse errors that carry
                            // the parser's stack path and line number.
                            throw new TemplateParseException(tinye, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), WordMLParser.getLineNumber(parser));
                        }
                        catch (global::java.io.IOException io)
                        {
                            throw new TemplateParseException(io, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), WordMLParser.getLineNumber(parser));
                        }
                    }
                    // Reached by each non-ignored case, including the one that adds nothing, so
                    // the current block item is popped whichever branch ran.
                    WordMLParser.popBlock(parser);
                    WordMLParser.setPictContext(parser, null);
                }
                finally
                {
                    try
                    {
                        if (needClose)
                        {
                            // An IOException from closing is also wrapped as a
                            // TemplateParseException. If it is raised after the try block has
                            // already thrown, it replaces that earlier exception.
                            WordMLParser.getFragment(parser).closeFragment();
                        }
                    }
                    catch (global::java.io.IOException io)
                    {
                        throw new TemplateParseException(io, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), WordMLParser.getLineNumber(parser));
                    }
                }
            }
        }

        internal class pitchControl : WordMLParser.WordMLControl
        {
            /// <summary>
            /// The tag-taking constructor only forwards to the private one, which passes null to
            /// the WordMLControl base; every handler here follows the same pattern.
            /// </summary>
            internal pitchControl(SyntheticAccess tag) : this()
            {
            }

            private pitchControl() : base(null)
            {
            }

            /// <summary>
            /// Maps w:val to a font pitch code: fixed gives 1, variable gives 2 and default gives
            /// 0. Any other value, including a missing attribute, reaches the assertion.
            /// </summary>
            internal override void startElement(WordMLParser parser, string element, OfficeMLParserBase.OfficeMLAttributes attributes)
            {
                string val = attributes.getValue("w:val");
                switch (val)
                {
                    case "fixed":
                        WordMLParser.getFontOn(parser).setPitch(1);
                        break;
                    case "variable":
                        WordMLParser.getFontOn(parser).setPitch(2);
                        break;
                    case "default":
                        WordMLParser.getFontOn(parser).setPitch(0);
                        break;
                    default:
                        net.obteren.util.AssertException._assert(false);
                        break;
                }
            }
        }

        internal class pltControl : WordMLParser.WordMLControl
        {
            internal pltControl(SyntheticAccess tag) : this()
            {
            }

            private pltControl() : base(null)
            {
            }

            /// <summary>
            /// Both capitalised and lower-case spellings are accepted. SingleLevel gives list type
            /// 0, Multilevel gives 1 and HybridMultilevel gives 2. Any other value leaves the
            /// list's type unchanged.
            /// </summary>
            internal override void startElement(WordMLParser parser, string element, OfficeMLParserBase.OfficeMLAttributes attributes)
            {
                string val = attributes.getValue("w:val");
                switch (val)
                {
                    case "SingleLevel":
                    case "singleLevel":
                        WordMLParser.getListOn(parser).setListType(0);
                        break;
                    case "Multilevel":
                    case "multilevel":
                        WordMLParser.getListOn(parser).setListType(1);
                        break;
                    case "HybridMultilevel":
                    case "hybridMultilevel":
                        WordMLParser.getListOn(parser).setListType(2);
                        break;
                }
            }
        }

        internal class positionControl : WordMLParser.WordMLControl
        {
            internal positionControl(SyntheticAccess tag) : this()
            {
            }

            private positionControl() : base(null)
            {
            }

            /// <summary>
            /// w:val is parsed as an integer and stored boxed on the current run properties. A
            /// missing or non-numeric value makes Java's parseInt throw NumberFormatException.
            /// </summary>
            internal override void startElement(WordMLParser parser, string element, OfficeMLParserBase.OfficeMLAttributes attributes)
            {
                int position = global::java.lang.Integer.parseInt(attributes.getValue("w:val"));
                WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(parser)).setPosition(global::java.lang.Integer.valueOf(position));
            }
        }

        internal class positionHControl : WordMLParser.WordMLControl
        {
            internal positionHControl(SyntheticAccess tag) : this()
            {
            }

            private positionHControl() : base(null)
            {
            }

            /// <summary>
            /// Sets the horizontal reference from relativeFrom and rebuilds w10Wrap with that
            /// reference as its X anchor. It then switches to positionHMap for the child elements.
            /// blockOn must already exist, or the first assignment fails.
            /// </summary>
            internal override void startElement(WordMLParser parser, string element, OfficeMLParserBase.OfficeMLAttributes attributes)
            {
                net.obteren.document.element.ElementBlock blockOn = WordMLParser.getBlockItem(parser).blockOn;
                blockOn.positionHorizontalRelative = net.obteren.document.element.drawing.HorzPositionRelativeProperty.createDocxPositionH(attributes.getValue("relativeFrom"));
                blockOn.w10Wrap = net.obteren.document.element.drawing.WrapProperty.dupWithAnchorX(blockOn.w10Wrap, blockOn.positionHorizontalRelative.getValue());
                WordMLParser.setControls(parser, WordMLParser.positionHMap);
            }
        }

        internal class positionH_alignControl : WordMLParser.WordMLControl
        {
            internal positionH_alignControl(SyntheticAccess tag) : this()
            {
            }

            private positionH_alignControl() : base(null)
            {
            }

            /// <summary>
            /// The element's text is parsed with parseDocxJustify into a new HorzAlignProperty on
            /// the same blockOn whose reference positionHControl set.
            /// </summary>
            internal override void addText(WordMLParser parser, string text, string chars)
            {
                net.obteren.document.element.ElementBlock blockOn = WordMLParser.getBlockItem(parser).blockOn;
                blockOn.positionHorizontal = new net.obteren.document.HorzAlignProperty(net.obteren.document.HorzAlignProperty.parseDocxJustify(chars));
            }
        }

        internal class positionH_posOffsetControl : WordMLParser.WordMLControl
        {
            internal positionH_posOffsetControl(SyntheticAccess tag) : this()
            {
            }

            private positionH_posOffsetControl() : base(null)
            {
            }

            /// <summary>
            /// The text is an EMU count, converted to twips and stored boxed as the block's left
            /// offset. As a unit example, one inch is 914400 EMU and 1440 twips.
            /// </summary>
            internal override void addText(WordMLParser parser, string text, string chars)
            {
                WordMLParser.getBlockItem(parser).blockOn.left = global::java.lang.Integer.valueOf(net.obteren.util.Convert.emuToTwips(chars));
            }
        }

        internal class positionVControl : WordMLParser.WordMLControl
        {
            internal positionVControl(SyntheticAccess tag) : this()
            {
            }

            private positionVControl() : base(null)
            {
            }

            /// <summary>
            /// Vertical counterpart of positionHControl: the reference comes from relativeFrom, the
            /// Y anchor of w10Wrap is rebuilt from it, and then positionVMap handles the children.
            /// </summary>
            internal override void startElement(WordMLParser parser, string element, OfficeMLParserBase.OfficeMLAttributes attributes)
            {
                net.obteren.document.element.ElementBlock blockOn = WordMLParser.getBlockItem(parser).blockOn;
                blockOn.positionVerticalRelative = net.obteren.document.element.drawing.VertPositionRelativeProperty.createDocxPositionV(attributes.getValue("relativeFrom"));
                blockOn.w10Wrap = net.obteren.document.element.drawing.WrapProperty.dupWithAnchorY(blockOn.w10Wrap, blockOn.positionVerticalRelative.getValue());
                WordMLParser.setControls(parser, WordMLParser.positionVMap);
            }
        }

        internal class positionV_alignControl : WordMLParser.WordMLControl
        {
            internal positionV_alignControl(SyntheticAccess tag) : this()
            {
            }

            private positionV_alignControl() : base(null)
            {
            }

            /// <summary>
            /// Parses the text with parseDocxVertAlign and stores it on the current block's
            /// vertical position.
            /// </summary>
            internal override void addText(WordMLParser parser, string text, string chars)
            {
                WordMLParser.getBlockItem(parser).blockOn.positionVertical = new net.obteren.document.VertAlignProperty(net.obteren.document.VertAlignProperty.parseDocxVertAlign(chars));
            }
        }

        internal class positionV_posOffsetControl : WordMLParser.WordMLControl
        {
            internal positionV_posOffsetControl(SyntheticAccess tag) : this()
            {
            }

            private positionV_posOffsetControl() : base(null)
            {
            }

            /// <summary>
            /// Same EMU-to-twips conversion as the horizontal offset, stored as the block's top.
            /// </summary>
            internal override void addText(WordMLParser parser, string text, string chars)
            {
                WordMLParser.getBlockItem(parser).blockOn.top = global::java.lang.Integer.valueOf(net.obteren.util.Convert.emuToTwips(chars));
            }
        }

        internal class pPrControl : WordMLParser.WordMLControl
        {
            internal pPrControl(SyntheticAccess tag) : this()
            {
            }

            private pPrControl() : base(null)
            {
            }

            /// <summary>
            /// Inside a style or docDefaults, a fresh ElementPara collects the properties;
            /// elsewhere the current paragraph's props are written directly. While pPr is open,
            /// charOn points at the paragraph's bullet run properties, so handlers that write to
            /// charOn, such as positionControl, fill those instead. The previous charOn is held in
            /// charSave, and the paragraph props are pushed onto the front of the border stack.
            /// </summary>
            internal override void startElement(WordMLParser parser, string element, OfficeMLParserBase.OfficeMLAttributes attributes)
            {
                if (WordMLParser.getCurrentStyle(parser) != null || WordMLParser.isInDocDefaults(parser))
                {
                    WordMLParser.ParaStatus.setParaOn(WordMLParser.getParaStatus(parser), new net.obteren.document.element.ElementPara());
                }
                WordMLParser.setControls(parser, WordMLParser.pPrMap);
                WordMLParser.ParaStatus.setInParaProps(WordMLParser.getParaStatus(parser), true);
                WordMLParser.ParaStatus.setCharSave(WordMLParser.getParaStatus(parser), WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(parser)));
                WordMLParser.ParaStatus.setCharOn(WordMLParser.getParaStatus(parser), WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().getBulletRunProps());
                WordMLParser.ParaStatus.getBorderStack(WordMLParser.getParaStatus(parser)).addFirst(WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps());
            }

            /// <summary>
            /// Undoes startElement. The collected props are copied into the open sub-style if there
            /// is one, otherwise into the current style, or into the document header for
            /// docDefaults. After that, charOn is restored from charSave and the border stack entry
            /// is removed. paraOn is reset to null only in the style case. charSave holds a single
            /// value, so the start and end calls must pair up.
            /// </summary>
            internal override void endElement(WordMLParser parser, string element)
            {
                if (WordMLParser.getCurrentStyle(parser) != null)
                {
                    if (WordMLParser.getSubStyleOn(parser) != null)
                    {
                        WordMLParser.getSubStyleOn(parser).getParaProps().assign(WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps());
                    }
                    else
                    {
                        WordMLParser.getCurrentStyle(parser).getParaProps().assign(WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps());
                    }
                    WordMLParser.ParaStatus.setParaOn(WordMLParser.getParaStatus(parser), null);
                }
                else if (WordMLParser.isInDocDefaults(parser))
                {
                    parser.getDocument().getHeader().getParaProps().assign(WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps());
                }
                WordMLParser.ParaStatus.setInParaProps(WordMLParser.getParaStatus(parser), false);
                WordMLParser.ParaStatus.setCharOn(WordMLParser.getParaStatus(parser), WordMLParser.ParaStatus.getCharSave(WordMLParser.getParaStatus(parser)));
                WordMLParser.ParaStatus.getBorderStack(WordMLParser.getParaStatus(parser)).removeFirst();
            }
        }

        internal class pPrDefaultControl : WordMLParser.WordMLControl
        {
            internal pPrDefaultControl(SyntheticAccess tag) : this()
            {
            }

            private pPrDefaultControl() : base(null)
            {
            }

            /// <summary>
            /// Only swaps the active control map for the one returned by getDefaultPrMap; it
            /// changes no other state.
            /// </summary>
            internal override void startElement(WordMLParser parser, string element, OfficeMLParserBase.OfficeMLAttributes attributes)
            {
                WordMLParser.setControls(parser, WordMLParser.getDefaultPrMap());
            }
        }

        internal partial class prstClrControl : WordMLParser.WordMLControl
        {
            internal prstClrControl(SyntheticAccess tag) : this()
            {
            }

            private prstClrControl() : base(null)
            {
            }
        }
    }
}
