/*
 * Writes pictures and floating blocks into a WordprocessingML body built from ITinyWriteElement
 * nodes. buildPict2007 emits a DrawingML w:drawing: it picks where the run goes and asks
 * addInlineOrAnchorElem for a wp:inline or wp:anchor wrapper. It then writes the document
 * properties, the blip with any SVG extension, the crop and stretch rectangles, and the shape
 * properties. The static helpers writeExtent, writeInlineAttributes and writeInlineExtents turn
 * twip measures into EMU attributes, and writeRelativePosition fills an anchor's horizontal and
 * vertical placement. buildBlockShape instead emits a VML v:shape whose style string carries
 * position, size, wrap and z-order, plus fill and stroke attributes. These methods share the
 * builder's paragraph, run, alternate-content and shape state and its maps of used pictures and
 * shape names, so that state must be current when they are called.
 */
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.document.element.word;
using net.obteren.tags;
using net.obteren.util.xml;
using net.obteren.util;

namespace net.obteren.format.wordml
{
    public partial class WordMLOutputBuilder
    {

        /// <summary>
        /// Emits one picture as a DrawingML drawing into the current body. The picture's image
        /// index must resolve in docHdr, and the blip refers to the image through the relationship
        /// id returned by pict.getId().
        /// </summary>
        private void buildPict2007(ElementPict pict)
        {
            DocHeader.PictData pictData = this.docHdr.getPicture(pict.getImageIndex());
            // Records the picture data keyed by its filename; a second picture with the same
            // filename replaces that entry rather than adding a new one.
            this.mapPicturesUsed.put(pictData.getFilename(), pictData);

            ITinyWriteElement drawingElem;
            // When alternate content is open and no VML shape is being built, the drawing goes
            // into the last run already collected in runElem instead of a new run; the cast
            // requires that entry to be an ITinyWriteElement.
            if (this.altContElem.size() > 0 && this.shapeElem == null)
            {
                drawingElem = ((ITinyWriteElement)this.runElem.getLast()).addElement("w:drawing");
            }
            else
            {
                // Otherwise a paragraph is created on the body if none is open, and the drawing
                // gets its own new w:r inside that paragraph.
                if (this.paraElem == null)
                {
                    this.paraElem = this.bodyElem.addElement("w:p");
                }
                drawingElem = this.paraElem.addElement("w:r").addElement("w:drawing");
            }
            // The wrapper is inline or anchored according to the picture's wrap type, and every
            // later child of the drawing is written under it.
            ITinyWriteElement inlineElem = this.addInlineOrAnchorElem(pict, drawingElem);
            string docPrId;
            ITinyWriteElement propsElem;
            string descr;
            try
            {
                // Each picture takes the next value of the shared counter as its wp:docPr id,
                // turned into a string by concatenation with an empty string.
                docPrId = "" + genDocPrId();
                propsElem = inlineElem.addElement("wp:docPr").addAttribute("id", docPrId).addAttribute("name", pict.getName());
                descr = null;
                // The description comes from the tag's text when the picture has a tag that is not
                // yet populated. Otherwise it comes from the description, but only if that does
                // not contain "wr:" in any letter case. Example: a description "WR:chart" is
                // dropped and "logo" is kept.
                if (pict.getTag() != null && !pict.isPopulated())
                {
                    descr = pict.getTag().toText();
                }
                else if (pict.getDescription() != null && !pict.getDescription().ToLower().Contains("wr:"))
                {
                    descr = pict.getDescription();
                }

                // A null or empty description adds no descr attribute at all.
                if (!StringUtils.isNullOrEmpty(descr))
                {
                    propsElem.addAttribute("descr", descr);
                }
            }
            catch (TagException ex)
            {
                // A failure while evaluating the tag is rethrown as an OutputLimitationException
                // that names the picture and keeps the TagException as its cause.
                throw new OutputLimitationException(0, "tag " + pict.ToString(), ex); 
            }

            // The graphic is built as a chain: a:graphic, then a:graphicData with the picture URI,
            // then pic:pic. graphicElem is reassigned to each deeper node, so the rest of the
            // method writes inside pic:pic.
            ITinyWriteElement graphicElem = inlineElem.addElement("a:graphic", "http://schemas.openxmlformats.org/drawingml/2006/main");
            graphicElem = graphicElem.addElement("a:graphicData").addAttribute("uri", "http://schemas.openxmlformats.org/drawingml/2006/picture");
            graphicElem = graphicElem.addElement("pic:pic", "http://schemas.openxmlformats.org/drawingml/2006/picture");
            propsElem = graphicElem.addElement("pic:nvPicPr");
            // The non-visual id comes from pict.getNum() and differs from the docPr id above.
            // string.Concat over a one-element int array yields just that number's digits.
            propsElem.addElement("pic:cNvPr").addAttribute("id", string.Concat(new int[]
            {
                pict.getNum()
            })).addAttribute("name", pict.getName());
            propsElem.addElement("pic:cNvPicPr");
            ITinyWriteElement blipFillElem = graphicElem.addElement("pic:blipFill");
            ITinyWriteElement blipElem;
            // A linked picture uses r:link and an embedded one uses r:embed. Both carry the same
            // id value; only the attribute name changes.
            if (pictData.isLink())
            {
                blipElem = blipFillElem.addElement("a:blip").addAttribute("r:link", pict.getId());
            }
            else
            {
                blipElem = blipFillElem.addElement("a:blip").addAttribute("r:embed", pict.getId());
            }

            ITinyWriteElement containerElem;
            ITinyWriteElement childElem;
            ITinyWriteElement dpiElem;
            ITinyWriteElement rectElem;
            // For SVG images the blip gets an extension list with two a:ext entries. The first
            // holds a14:useLocalDpi with val 0, and the second holds an asvg:svgBlip that points
            // at the same relationship id as the blip itself. Each extension declares its
            // namespace prefix on its own a:ext element, so the prefix is in scope only inside it.
            if (pictData.getBitmapType() == net.obteren.format.htm.HtmlImage.RENDER_SVG)
            {
                containerElem = blipElem.addElement("a:extLst");
                childElem = containerElem.addElement("a:ext");
                childElem.addAttribute("uri", "{28A0092B-C50C-407E-A947-70E740481C1C}");
                childElem.addNamespace("a14", "http://schemas.microsoft.com/office/drawing/2010/main");
                dpiElem = childElem.addElement("a14:useLocalDpi");
                dpiElem.addAttribute("val", "0");
                rectElem = containerElem.addElement("a:ext");
                rectElem.addAttribute("uri", "{96DAC541-7B7A-43D3-8B79-37D633B846F1}");
                rectElem.addNamespace("asvg", "http://schemas.microsoft.com/office/drawing/2016/SVG/main");
                rectElem.addElement("asvg:svgBlip").addAttribute("r:embed", pict.getId());
            }
            // Cropping is written as a:srcRect, with each set edge given as a fraction of the
            // uncropped size in units of 1/100000. The full size adds both crop edges back to the
            // visible extent. Example: left 100, width 800 and right 100 give fullWidth 1000 and l
            // = 100 * 100000 / 1000 = 10000. Edges that are not set are left out, and the int cast
            // truncates toward zero.
            if (pict.getCrop() != null && pict.getCrop().isSet())
            {
                ExtentProperty extent = pict.getExtent();
                EdgeProperty crop = pict.getCrop();
                float fullWidth = crop.getLeft() + extent.getWidth() + crop.getRight();
                float fullHeight = crop.getTop() + extent.getHeight() + crop.getBottom();
                rectElem = blipFillElem.addElement("a:srcRect");
                if (crop.isLeftSet())
                {
                    rectElem.addAttribute("l", string.Concat(new int[]
                    {
                        (int)(crop.getLeft() * 100000f / fullWidth)
                    }));
                }
                if (crop.isTopSet())
                {
                    rectElem.addAttribute("t", string.Concat(new int[]
                    {
                        (int)(crop.getTop() * 100000f / fullHeight)
                    }));
                }
                if (crop.isRightSet())
                {
                    rectElem.addAttribute("r", string.Concat(new int[]
                    {
                        (int)(crop.getRight() * 100000f / fullWidth)
                    }));
                }
                if (crop.isBottomSet())
                {
                    rectElem.addAttribute("b", string.Concat(new int[]
                    {
                        (int)(crop.getBottom() * 100000f / fullHeight)
                    }));
                }
            }
            // A stretch element is written whenever a stretch is present. The fill rectangle
            // inside it carries offsets when its edges are set and is written empty otherwise.
            if (pict.getStretch() != null)
            {
                containerElem = blipFillElem.addElement("a:stretch");
                if (pict.getStretch().getFillRect() != null)
                {
                    EdgeProperty fillRect = pict.getStretch().getFillRect();
                    if (fillRect.isSet())
                    {
                        TRAP.trap();
                        // Offsets are scaled against the picture size plus the crop edges, in the
                        // same 1/100000 units as srcRect. This reads pict.getCrop(), so a stretch
                        // with a set fill rectangle expects a crop object to exist. Example: width
                        // 600, crops of 200 on each side and a fill left of 100 give l = 100 *
                        // 100000 / 1000 = 10000.
                        float stretchWidth = pict.getWidth() + pict.getCrop().getLeft() + pict.getCrop().getRight();
                        float stretchHeight = pict.getHeight() + pict.getCrop().getTop() + pict.getCrop().getBottom();
                        rectElem = containerElem.addElement("a:fillRect");
                        if (fillRect.isLeftSet())
                        {
                            rectElem.addAttribute("l", string.Concat(new int[]
                            {
                                (int)(fillRect.getLeft() * 100000f / stretchWidth)
                            }));
                        }
                        if (fillRect.isTopSet())
                        {
                            rectElem.addAttribute("t", string.Concat(new int[]
                            {
                                (int)(fillRect.getTop() * 100000f / stretchHeight)
                            }));
                        }
                        if (fillRect.isRightSet())
                        {
                            rectElem.addAttribute("r", string.Concat(new int[]
                            {
                                (int)(fillRect.getRight() * 100000f / stretchWidth)
                            }));
                        }
                        if (fillRect.isBottomSet())
                        {
                            rectElem.addAttribute("b", string.Concat(new int[]
                            {
                                (int)(fillRect.getBottom() * 100000f / stretchHeight)
                            }));
                        }
                    }
                    else
                    {
                        containerElem.addElement("a:fillRect");
                    }
                }
            }
            // When the shape properties were kept as raw XML, they are parsed first. The transform
            // offset is then forced to 0,0, the transform extent is rewritten from the block's
            // current extent, and the XML is appended under pic:pic. Either node may be absent,
            // and only the nodes that are found get changed.
            if (pict.getSpPr().isSet())
            {
                try
                {
                    TinyDocument xmldoc = TinyDocument.load(new java.io.ByteArrayInputStream(StringUtils.getUTF8Bytes(pict.getSpPr().getValue())));
                    TinyElement el = (TinyElement)xmldoc.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "//a:xfrm/a:off");
                    if (el != null)
                    {
                        el.addAttribute("x", "0");
                        el.addAttribute("y", "0");
                    }
                    el = (TinyElement)xmldoc.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "//a:xfrm/a:ext");
                    if (el != null)
                    {
                        writeExtent(el, pict);
                    }
                    graphicElem.addInnerXml(xmldoc.asXML());
                }
                catch (TinyException ex)
                {
                    // Parse or query failures are rethrown as an OutputLimitationException with
                    // the TinyException as its cause.
                    throw new OutputLimitationException(0, "write pic:spPr", ex);
                }
            }
            else
            {
                // Without stored properties, a minimal pic:spPr is built: a transform, then a
                // preset rect geometry with an empty adjust list. Rotation and flips are written
                // only when present, with flips as 1 or 0.
                containerElem = graphicElem.addElement("pic:spPr");
                childElem = containerElem.addElement("a:xfrm");
                TRAP.trap(pict.getRotation() != null || pict.getFlipH() != null || pict.getFlipV() != null);
                if (pict.getRotation() != null)
                {
                    // Rotation is written as its integer value, with no further scaling.
                    childElem.addAttribute("rot", "" + pict.getRotation().intValue());
                }
                if (pict.getFlipH() != null)
                {
                    childElem.addAttribute("flipH", !pict.getFlipH().booleanValue() ? "0" : "1");
                }
                if (pict.getFlipV() != null)
                {
                    childElem.addAttribute("flipV", !pict.getFlipV().booleanValue() ? "0" : "1");
                }
                // The offset is always 0,0 here, because the drawing's placement is carried by the
                // inline or anchor wrapper instead.
                childElem.addElement("a:off").addAttribute("x", "0").addAttribute("y", "0");
                writeExtent(childElem.addElement("a:ext"), pict);
                containerElem.addElement("a:prstGeom").addAttribute("prst", "rect").addElement("a:avLst");
            }
        }

        /// <summary>
        /// Creates the wrapper under parentElem that decides how the drawing sits in the text, and
        /// returns it for the caller to fill. An inline wrap gives wp:inline with only distances
        /// and extents. Any other wrap type gives wp:anchor with the full set of anchor attributes,
        /// the position, the extents and a wrap element.
        /// </summary>
        private ITinyWriteElement addInlineOrAnchorElem(ElementBlock block, ITinyWriteElement parentElem)
        {
            ITinyWriteElement result;
            if ((sbyte)block.getWrap().getType() == WrapProperty.TYPE_INLINE)
            {
                ITinyWriteElement elem = parentElem.addElement("wp:inline");
                // Distance attributes are written only when a padding object exists, and then only
                // for the edges it has set.
                if (block.padding != null)
                {
                    WordMLOutputBuilder.writeInlineAttributes(block, elem);
                }
                WordMLOutputBuilder.writeInlineExtents(block, elem);
                result = elem;
            }
            else
            {
                ITinyWriteElement elem = parentElem.addElement("wp:anchor");
                if (block.padding != null)
                {
                    WordMLOutputBuilder.writeInlineAttributes(block, elem);
                }
                // On the anchor, simplePos is off and locked is always 0. relativeHeight comes
                // from the document header's z-order mapping of the block's z-index and
                // behind-text flag.
                elem.addAttribute("simplePos", "0");
                elem.addAttribute("relativeHeight", "" + this.docHdr.getZorder(block.getZIndex(), block.getBehindDoc().getValue(), 8));
                elem.addAttribute("behindDoc", (!block.getBehindDoc().getValue()) ? "0" : "1");
                elem.addAttribute("layoutInCell", (!block.getLayoutInCell().getValue()) ? "0" : "1");
                // allowOverlap falls back to 0 when the block leaves it unset.
                if (block.allowOverlap != null)
                {
                    elem.addAttribute("allowOverlap", (!block.allowOverlap.booleanValue()) ? "0" : "1");
                }
                else
                {
                    elem.addAttribute("allowOverlap", "0");
                }
                elem.addAttribute("locked", "0");
                // hidden is the inverse of visibility and is written only when visibility was set
                // explicitly; an unset visibility leaves the attribute out.
                if (block.getVisible().isSet())
                {
                    elem.addAttribute("hidden", (!block.getVisible().getValue()) ? "1" : "0");
                }
                // These children follow the anchor schema's sequence: simplePos, positionH and
                // positionV, extent and effectExtent, then the wrap element. The caller then adds
                // docPr and the graphic after them, so reordering these calls would break that
                // sequence.
                elem.addElement("wp:simplePos").addAttribute("x", "0").addAttribute("y", "0");
                this.writeRelativePosition(block, elem);
                WordMLOutputBuilder.writeInlineExtents(block, elem);
                if (block.getWrap() != null)
                {
                    // Top-and-bottom and none map to their own elements. Square and every other
                    // wrap type fall back to wp:wrapSquare, with text wrapping on both sides.
                    sbyte wrapType = (sbyte)block.getWrap().getType();
                    switch (wrapType)
                    {
                        case (sbyte)WrapProperty.TYPE_TOP_AND_BOTTOM:
                            elem.addElement("wp:wrapTopAndBottom");
                            break;
                        case (sbyte)WrapProperty.TYPE_NONE:
                            elem.addElement("wp:wrapNone");
                            break;
                        case (sbyte)WrapProperty.TYPE_SQUARE:
                        default:
                            elem.addElement("wp:wrapSquare").addAttribute("wrapText", "bothSides");
                            break;
                    }
                }
                result = elem;
            }
            return result;
        }

        /// <summary>
        /// Returns the current value of the static counter and then advances it. Ids therefore keep
        /// rising across every call, including calls from different builder instances.
        /// </summary>
        private static int genDocPrId()
        {
            return nextDocPrId++;
        }

        /// <summary>
        /// Writes cx and cy from the block's extent width and height after passing them through
        /// Convert.twipsToEmu. This overload takes a TinyElement from a parsed document; the next
        /// overload takes an element being written and uses the same logic.
        /// </summary>
        private static void writeExtent(TinyElement elem, ElementBlock block)
        {
            long width = Convert.twipsToEmu(block.getExtent().getWidth());
            long height = Convert.twipsToEmu(block.getExtent().getHeight());
            elem.addAttribute("cx", "" + width);
            elem.addAttribute("cy", "" + height);
        }

        private static void writeExtent(ITinyWriteElement elem, ElementBlock block)
        {
            long width = Convert.twipsToEmu(block.getExtent().getWidth());
            long height = Convert.twipsToEmu(block.getExtent().getHeight());
            elem.addAttribute("cx", "" + width);
            elem.addAttribute("cy", "" + height);
        }

        /// <summary>
        /// Writes the wrap distances distT, distB, distL and distR for the padding edges that are
        /// set, each converted with Convert.twipsToEmu. Unset edges produce no attribute, and
        /// callers check padding for null first.
        /// </summary>
        private static void writeInlineAttributes(ElementBlock block, ITinyWriteElement elem)
        {
            if (block.getPadding().isTopSet())        elem.addAttribute("distT", System.String.Empty + Convert.twipsToEmu(block.padding.getTop()));
            if (block.getPadding().isBottomSet())     elem.addAttribute("distB", System.String.Empty + Convert.twipsToEmu(block.padding.getBottom()));
            if (block.getPadding().isLeftSet())       elem.addAttribute("distL", System.String.Empty + Convert.twipsToEmu(block.padding.getLeft()));
            if (block.getPadding().isRightSet())      elem.addAttribute("distR", System.String.Empty + Convert.twipsToEmu(block.padding.getRight()));
        }

        /// <summary>
        /// Always writes wp:extent. wp:effectExtent follows only when the effect extent is set, and
        /// it carries only the edges that are set.
        /// </summary>
        private static void writeInlineExtents(ElementBlock block, ITinyWriteElement elem)
        {
            writeExtent(elem.addElement("wp:extent"), block);
            if (block.getEffectExtent().isSet())
            {
                ITinyWriteElement effectElem = elem.addElement("wp:effectExtent");
                if (block.getEffectExtent().isLeftSet())
                {
                    effectElem.addAttribute("l", "" + Convert.twipsToEmu(block.getEffectExtent().getLeft()));
                }
                if (block.getEffectExtent().isTopSet())
                {
                    effectElem.addAttribute("t", "" + Convert.twipsToEmu(block.getEffectExtent().getTop()));
                }
                if (block.getEffectExtent().isRightSet())
                {
                    effectElem.addAttribute("r", "" + Convert.twipsToEmu(block.getEffectExtent().getRight()));
                }
                if (block.getEffectExtent().isBottomSet())
                {
                    effectElem.addAttribute("b", "" + Convert.twipsToEmu(block.getEffectExtent().getBottom()));
                }
            }
        }

        /// <summary>
        /// Builds a VML v:shape for a floating block under bodyElem and returns it so the caller
        /// can add its content. The shape id and type come first, then a CSS-like style string and
        /// optional gfxdata, then the fill and stroke attributes.
        /// </summary>
        private ITinyWriteElement buildBlockShape(ITinyWriteElement bodyElem, ElementBlock block, int zOrder, string shapeType)
        {
            ITinyWriteElement shape = bodyElem.addElement("v:shape");
            // The default id is "_wr_" plus the z-order, for example "_wr_3". A textbox with an
            // explicit id uses that id instead.
            string shapeId = "_wr_" + zOrder;
            if (block is ElementTextbox) 
            {
                ElementTextbox elementTextbox = (ElementTextbox)block;
                if (elementTextbox.getId().isSet()) 
                {
                    shapeId = elementTextbox.getId().getValue();
                }
            }
            // Ids are made unique by appending "_" and a random number from 0 to 98 until the name
            // is not in mapShapeNames, so "_wr_3" might become "_wr_3_42". The chosen id is then
            // recorded so later shapes avoid it.
            while (this.mapShapeNames.containsKey(shapeId))
            {
                shapeId = shapeId + "_" + new java.util.Random().nextInt(99);
            }
            this.mapShapeNames.put(shapeId, shapeId);
            shape.addAttribute("id", shapeId);
            shape.addAttribute("type", shapeType);
            // Each style property is appended with a leading semicolon, and the first one is
            // stripped once the string is complete.
            java.lang.StringBuffer style = new java.lang.StringBuffer();
            if (block.getPosition().isSet())
            {
                style.append(";position:").append(block.getPosition().getDocxPosition());
            }
            if (block.getMargin().isLeftSet())
            {
                // Margins are converted with TwipsToPoints, while width and height below divide by
                // 20 directly. Example: a width of 1440 twips gives 72.0pt.
                style.append(";margin-left:").append(TwipsToPoints(block.getMargin().getLeft())).append("pt");
            }
            if (block.getMargin().isTopSet())
            {
                style.append(";margin-top:").append(TwipsToPoints(block.getMargin().getTop())).append("pt");
            }
            if (block.getMargin().isRightSet())
            {
                style.append(";margin-right:").append(TwipsToPoints(block.getMargin().getRight())).append("pt");
            }
            if (block.getMargin().isBottomSet())
            {
                style.append(";margin-bottom:").append(TwipsToPoints(block.getMargin().getBottom())).append("pt");
            }
            if (block.getExtent().isWidthSet())
            {
                style.append(";width:").append(java.lang.Float.toString(block.getWidth() / 20f)).append("pt");
            }
            if (block.getExtent().isHeightSet())
            {
                style.append(";height:").append(java.lang.Float.toString(block.getHeight() / 20f)).append("pt");
            }
            if (block is ElementTextbox)
            {
                ElementTextbox elementTextbox = (ElementTextbox)block;
                if (elementTextbox.msoWrap != null)
                {
                    style.append(";mso-wrap-style:").append(elementTextbox.msoWrap.getDocxType());
                }
            }
            // For pictures, the z-order mapping receives the picture's behind-document flag; every
            // other kind of block passes false.
            if (block.isZIndexSet())
            {
                long zIndex;
                if (block is ElementPict)
                {
                    zIndex = this.docHdr.getZorder(block.getZIndex(), block.getBehindDoc().getValue(), this.reportType);
                }
                else
                {
                    zIndex = this.docHdr.getZorder(block.getZIndex(), false, this.reportType);
                }
                style.append(";z-index:").append(zIndex);
            }
            if (block.padding != null)
            {
                if (block.padding.isTopSet())
                {
                    style.append(";mso-wrap-distance-top:").append(TwipsToPoints(block.padding.getTop())).append("pt");
                }
                if (block.padding.isLeftSet())
                {
                    style.append(";mso-wrap-distance-left:").append(TwipsToPoints(block.padding.getLeft())).append("pt");
                }
                if (block.padding.isRightSet())
                {
                    style.append(";mso-wrap-distance-right:").append(TwipsToPoints(block.padding.getRight())).append("pt");
                }
                if (block.padding.isBottomSet())
                {
                    style.append(";mso-wrap-distance-bottom:").append(TwipsToPoints(block.padding.getBottom())).append("pt");
                }
            }
            if (block.positionHorizontal != null)
            {
                style.append(";mso-position-horizontal:").append(block.positionHorizontal.getDocxJustify());
            }
            if (block.positionHorizontalRelative != null)
            {
                style.append(";mso-position-horizontal-relative:").append(block.positionHorizontalRelative.getDocxPositionRelative());
            }
            if (block.positionVertical != null)
            {
                style.append(";mso-position-vertical:").append(block.positionVertical.getDocxJustify());
            }
            if (block.positionVerticalRelative != null)
            {
                style.append(";mso-position-vertical-relative:").append(block.positionVerticalRelative.getDocxPositionRelative());
            }
            // visibility:visible is appended for every shape, so the style is never empty by the
            // time it is written.
            style.append(";visibility:visible");
            if (block.getWidthPercent().isSet())
            {
                style.append(";mso-width-percent:").append("" + block.getWidthPercent().getValue());
            }
            if (block.getHeightPercent().isSet())
            {
                style.append(";mso-height-percent:").append("" + block.getHeightPercent().getValue());
            }
            if (block.getWidthRelative().isSet())
            {
                style.append(";mso-width-relative:").append(block.getWidthRelative().getDocxWidthRelative());
            }
            if (block.getHeightRelative().isSet())
            {
                style.append(";mso-height-relative:").append(block.getHeightRelative().getDocxHeightRelative());
            }
            if (block.getLeftPercent().isSet())
            {
                style.append(";mso-left-percent:").append("" + block.getLeftPercent().getValue());
            }
            if (block.getTopPercent().isSet())
            {
                style.append(";mso-top-percent:").append("" + block.getTopPercent().getValue());
            }
            // Removes the leading semicolon before the style is written, so
            // ";width:72.0pt;visibility:visible" becomes "width:72.0pt;visibility:visible".
            if (style.length() > 0)
            {
                style.deleteCharAt(0);
                shape.addAttribute("style", style.ToString());
            }
            if (block.getGfxdata().isSet())
            {
                shape.addAttribute("o:gfxdata", block.getGfxdata().getValue());
            }

            // A missing or null background turns filling off, and a background with a color gives
            // a hex fillcolor. A background without a color adds neither attribute.
            if (block.background == null || block.background.isNull())
            {
                shape.addAttribute("filled", "f");
            }
            else if (!block.background.isNull() && block.background.getColorBackground() != null)
            {
                shape.addAttribute("fillcolor", "#" + block.background.getColorBackground().getRgbProperty().getValue());
            }
            // A nil border turns the stroke off. Otherwise the color is written only when it has a
            // value, and the weight only for a positive twip width, in points.
            if (block.border != null)
            {
                if (block.border.isNil())
                {
                    shape.addAttribute("stroked", "f");
                }
                else
                {
                    if (block.border.getColor().hasValue())
                    {
                        shape.addAttribute("strokecolor", "#" + block.border.getColor().getRgbProperty().getValue());
                    }
                    if (block.border.getWidthTwips() > 0)
                    {
                        shape.addAttribute("strokeweight", java.lang.String.valueOf(TwipsToPoints(block.border.getWidthTwips())) + "pt");
                    }
                }
            }
            return shape;
        }

        /// <summary>
        /// Writes wp:positionH and wp:positionV for an anchor. With a relative-position property,
        /// relativeFrom comes from it and the block gets either an explicit offset or an alignment.
        /// Without one, the position is 0 from the column horizontally and 0 from the paragraph
        /// vertically.
        /// </summary>
        private void writeRelativePosition(ElementBlock block, ITinyWriteElement elem)
        {
            ITinyWriteElement posElem = elem.addElement("wp:positionH");
            HorzPositionRelativeProperty positionHorizontalRelative = block.positionHorizontalRelative;
            if (positionHorizontalRelative != null)
            {
                posElem.addAttribute("relativeFrom", positionHorizontalRelative.getDocxPositionH());
                if (block.positionHorizontal != null)
                {
                    // A horizontal position value of '*' means an explicit offset, taken from the
                    // block's left converted with Convert.twipsToEmu. Any other value is written
                    // as a wp:align keyword, and a missing horizontal position also uses the
                    // offset.
                    if (block.positionHorizontal.getValue() == '*')
                    {
                        posElem.addElement("wp:posOffset").setText("" + Convert.twipsToEmu(block.getLeft()));
                    }
                    else
                    {
                        posElem.addElement("wp:align").setText(block.getPositionHorizontal().getDocxJustifyBasic());
                    }
                }
                else
                {
                    posElem.addElement("wp:posOffset").setText("" + Convert.twipsToEmu(block.getLeft()));
                }
            }
            else
            {
                posElem.addAttribute("relativeFrom", "column");
                posElem.addElement("wp:posOffset").setText("0");
            }
            posElem = elem.addElement("wp:positionV");
            VertPositionRelativeProperty positionVerticalRelative = block.positionVerticalRelative;
            if (positionVerticalRelative != null)
            {
                posElem.addAttribute("relativeFrom", positionVerticalRelative.getDocxPositionV());
                if (block.positionVertical != null)
                {
                    // The vertical side mirrors the horizontal one: '*' or a missing position
                    // gives an offset from the block's top, and anything else gives an alignment.
                    if (block.positionVertical.getValue() == '*')
                    {
                        posElem.addElement("wp:posOffset").setText("" + Convert.twipsToEmu(block.getTop()));
                    }
                    else
                    {
                        posElem.addElement("wp:align").setText(block.getPositionVertical().getDocxJustifyBasic());
                    }
                }
                else
                {
                    posElem.addElement("wp:posOffset").setText("" + Convert.twipsToEmu(block.getTop()));
                }
            }
            else
            {
                posElem.addAttribute("relativeFrom", "paragraph");
                posElem.addElement("wp:posOffset").setText("0");
            }
        }

        /// <summary>
        /// Returns the last run collected in runElem, or adds a new w:r to the current paragraph
        /// when no run has been collected; in that case paraElem must already be open. The new run
        /// is not pushed onto runElem here.
        /// </summary>
        private ITinyWriteElement getRunElement()
        {
            ITinyWriteElement result;
            if (this.runElem.size() == 0)
            {
                result = this.paraElem.addElement("w:r");
            }
            else
            {
                result = (ITinyWriteElement)this.runElem.getLast();
            }
            return result;
        }

    }
}
