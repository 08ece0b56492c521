/*
 * Turns a group of WordML elements into parser state. Each nested control class handles one
 * element name, and most override startElement to copy attribute values into whatever the parser
 * is currently building: paragraph or character properties, document header settings, list and
 * numbering definitions, drawing paths or embedded OLE objects. The controls keep no state of
 * their own. They reach the parser's current paragraph, block, list index and fragment through
 * static accessors on the instance passed as self. Several call setChildControls to choose the map
 * that handles the element's children. numControl, numPrControl and objectControl also override
 * endElement to undo or finish the work their start began.
 */
using java.lang;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.word;

namespace net.obteren.format.wordml
{
    public partial class WordMLParser
    {
        internal partial class MarkPair : java.lang.Object
        {
            /// <summary>
            /// Keeps the given element mark and integer id together in one pair object.
            /// </summary>
            public MarkPair(ElementMark mark, int id)
            {
                this.mark = mark;
                this.id = id;
            }
        }

        /// <summary>
        /// Writes the mirror-indents flag onto the properties of the paragraph currently being
        /// parsed.
        /// </summary>
        internal class mirrorIndentsControl : WordMLParser.WordMLControl
        {
            /// <summary>
            /// The constructor that takes a SyntheticAccess argument only chains to the private
            /// constructor. That constructor passes null to the WordMLControl base, and every
            /// control below follows the same pattern.
            /// </summary>
            internal mirrorIndentsControl(WordMLParser.SyntheticAccess access)
                : this()
            {
            }

            private mirrorIndentsControl()
                : base(null)
            {
            }

            /// <summary>
            /// The boolean from isOnValue is boxed into a java.lang.Boolean before it is stored, so
            /// the paragraph property holds an object rather than a primitive.
            /// </summary>
            internal override void startElement(
                WordMLParser self,
                string localName,
                OfficeMLParserBase.OfficeMLAttributes attrs)
            {
                // Unlike mirrorMargins, there is no default for a missing w:val here; the raw
                // value is passed to isOnValue as it is.
                WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(self)).getProps()
                    .setMirrorIndents(
                        java.lang.Boolean.valueOf(
                            WordMLParser.isOnValue(attrs.getValue("w:val"))));
            }
        }

        /// <summary>
        /// Sets the document-wide mirror-margins flag in the header, not a per-paragraph property.
        /// </summary>
        internal class mirrorMarginsControl : WordMLParser.WordMLControl
        {
            internal mirrorMarginsControl(WordMLParser.SyntheticAccess access)
                : this()
            {
            }

            private mirrorMarginsControl()
                : base(null)
            {
            }

            internal override void startElement(
                WordMLParser self,
                string localName,
                OfficeMLParserBase.OfficeMLAttributes attrs)
            {
                // If w:val is absent, the bare element turns the setting on. If w:val is present,
                // isOnValue decides, so <w:mirrorMargins/> gives true.
                string str = attrs.getValue("w:val");
                if (str != null)
                    self.doc.getHeader().setMirrorMargins(WordMLParser.isOnValue(str));
                else
                    self.doc.getHeader().setMirrorMargins(true);
            }
        }

        /// <summary>
        /// Starts a new move-to step in the path of the shape being parsed.
        /// </summary>
        internal class moveToControl : WordMLParser.WordMLControl
        {
            internal moveToControl(WordMLParser.SyntheticAccess access)
                : this()
            {
            }

            private moveToControl()
                : base(null)
            {
            }

            internal override void startElement(
                WordMLParser self,
                string localName,
                OfficeMLParserBase.OfficeMLAttributes attrs)
            {
                // The MoveToOp is appended to the shape's current path first. The following
                // setChildControls call then makes the point map handle this element's children.
                WordMLParser.getShape(self).currentPath()
                    .add(new net.obteren.document.element.drawing.ElementShape.Path.MoveToOp());
                WordMLParser.setChildControls(self, WordMLParser.getPtMap());
            }
        }

        /// <summary>
        /// Sets the number format of the list level being built from a numeric w:val.
        /// </summary>
        internal class nfcControl : WordMLParser.WordMLControl
        {
            internal nfcControl(WordMLParser.SyntheticAccess access)
                : this()
            {
            }

            private nfcControl()
                : base(null)
            {
            }

            internal override void startElement(
                WordMLParser self,
                string localName,
                OfficeMLParserBase.OfficeMLAttributes attrs)
            {
                // w:val is parsed as an integer and converted by parseRtfNumType before it is
                // wrapped, unlike numFmtControl, which passes the string through. A missing or
                // non-numeric w:val makes Integer.parseInt throw NumberFormatException.
                ParaSubList paraSubList = WordMLParser.getSubListOn(self);
                paraSubList.numFmt = new NumberFormatProperty(
                    NumberFormatProperty.parseRtfNumType(
                        Integer.parseInt(attrs.getValue("w:val"))));
            }
        }

        internal class noBreakHyphenControl : WordMLParser.WordMLControl
        {
            internal noBreakHyphenControl(WordMLParser.SyntheticAccess access)
                : this()
            {
            }

            private noBreakHyphenControl()
                : base(null)
            {
            }

            internal override void startElement(
                WordMLParser self,
                string localName,
                OfficeMLParserBase.OfficeMLAttributes attrs)
            {
                // Reads no attributes and adds a symbol element built with the number 2 to the
                // body of the current paragraph.
                WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(self)).add(new ElementSymbol(2));
            }
        }

        internal class noColumnBalanceControl : WordMLParser.WordMLControl
        {
            internal noColumnBalanceControl(WordMLParser.SyntheticAccess access)
                : this()
            {
            }

            private noColumnBalanceControl()
                : base(null)
            {
            }

            internal override void startElement(
                WordMLParser self,
                string localName,
                OfficeMLParserBase.OfficeMLAttributes attrs)
            {
                // An absent w:val means true. Only the exact string "off" gives false, so values
                // such as "0" or "false" still set true here, unlike in outlineControl.
                string str = attrs.getValue("w:val");
                if (str == null)
                    self.doc.getHeader().getNoColumnBalance().setValue(true);
                else
                    self.doc.getHeader().getNoColumnBalance()
                        .setValue(!java.lang.String.instancehelper_equals(str, "off"));
            }
        }

        internal class noWrapControl : WordMLParser.WordMLControl
        {
            internal noWrapControl(WordMLParser.SyntheticAccess access)
                : this()
            {
            }

            private noWrapControl()
                : base(null)
            {
            }

            /// <summary>
            /// The element is accepted but nothing is recorded for it.
            /// </summary>
            internal override void startElement(
                WordMLParser self,
                string localName,
                OfficeMLParserBase.OfficeMLAttributes attrs)
            {
            }
        }

        internal class NumberingDefinitionsControl : WordMLParser.WordMLControl
        {
            internal NumberingDefinitionsControl(WordMLParser.SyntheticAccess access)
                : this()
            {
            }

            private NumberingDefinitionsControl()
                : base(null)
            {
            }

            internal override void startElement(
                WordMLParser self,
                string localName,
                OfficeMLParserBase.OfficeMLAttributes attrs)
            {
                // Because setChildControls runs after the base call, the numbering map is in
                // effect for this element's children, even if the base call set child controls
                // itself.
                base.startElement(self, localName, attrs);
                WordMLParser.setChildControls(self, WordMLParser.getNumberingMap());
            }
        }

        internal class numControl : WordMLParser.WordMLControl
        {
            internal numControl(WordMLParser.SyntheticAccess access)
                : this()
            {
            }

            private numControl()
                : base(null)
            {
            }

            internal override void startElement(
                WordMLParser self,
                string localName,
                OfficeMLParserBase.OfficeMLAttributes attrs)
            {
                WordMLParser.setChildControls(self, WordMLParser.getListMap());
                // A fresh ParaListIndex becomes the current list index, and the calls below fill
                // it and read it back.
                WordMLParser.setListIndexOn(self, new ParaListIndex());
                // w:numId is required. If it is missing or not numeric, Integer.parseInt throws
                // before anything is registered.
                int numId = Integer.parseInt(attrs.getValue("w:numId"));
                WordMLParser.getListIndexOn(self).setIndex(numId);
                // Registers the list index with the document header, passing false as the second
                // argument, and keeps the index the header returns.
                int importListIndex =
                    self.doc.getHeader()
                        .addImportListIndex(
                            WordMLParser.getListIndexOn(self), false);
                // Records which header index each numId received. For example, if numId 3 gets 0
                // back from addImportListIndex, the map gains the entry 3 -> 0.
                WordMLParser.getListIlfoMap(self)
                    .put(Integer.valueOf(numId), Integer.valueOf(importListIndex));
                // This second setChildControls call replaces the list map set at the start of the
                // method, so the num map is what handles this element's children.
                WordMLParser.setChildControls(self, WordMLParser.getNumMap());
            }

            internal override void endElement(WordMLParser self, string localName)
            {
                // Clears the current list index when the num element closes, so nothing parsed
                // afterwards writes into the finished definition.
                WordMLParser.setListIndexOn(self, null);
            }
        }

        internal class numFmtControl : WordMLParser.WordMLControl
        {
            internal numFmtControl(WordMLParser.SyntheticAccess access)
                : this()
            {
            }

            private numFmtControl()
                : base(null)
            {
            }

            internal override void startElement(
                WordMLParser self,
                string localName,
                OfficeMLParserBase.OfficeMLAttributes attrs)
            {
                // The raw w:val string is handed to NumberFormatProperty unparsed and replaces any
                // format already set on the current sub-list, including one set by nfcControl.
                ParaSubList paraSubList = WordMLParser.getSubListOn(self);
                paraSubList.numFmt = new NumberFormatProperty(attrs.getValue("w:val"));
            }
        }

        internal class numPrControl : WordMLParser.WordMLControl
        {
            internal numPrControl(WordMLParser.SyntheticAccess access)
                : this()
            {
            }

            private numPrControl()
                : base(null)
            {
            }

            internal override void startElement(
                WordMLParser self,
                string localName,
                OfficeMLParserBase.OfficeMLAttributes attrs)
            {
                // Children of numPr are handled by the numPr map. Their values are gathered first
                // and applied by endNumPr when the element closes.
                WordMLParser.setChildControls(self, WordMLParser.getNumPrMap());
            }

            internal override void endElement(WordMLParser self,
                                              string localName)
            {
                // Runs after all child elements have been handled, so endNumPr sees every value
                // they set.
                WordMLParser.endNumPr(self);
            }
        }

        internal class nvPicPrControl : WordMLParser.WordMLControl
        {
            internal nvPicPrControl(WordMLParser.SyntheticAccess access)
                : this()
            {
            }

            private nvPicPrControl()
                : base(null)
            {
            }

            internal override void startElement(
                WordMLParser self,
                string localName,
                OfficeMLParserBase.OfficeMLAttributes attrs)
            {
                // Only routes the element's children to the non-visual picture properties map. The
                // element itself records nothing.
                WordMLParser.setChildControls(self, WordMLParser.getNvPicPrMap());
            }
        }

        internal class objectControl : WordMLParser.WordMLControl
        {
            internal objectControl(WordMLParser.SyntheticAccess access)
                : this()
            {
            }

            private objectControl()
                : base(null)
            {
            }

            internal override void startElement(
                WordMLParser self,
                string localName,
                OfficeMLParserBase.OfficeMLAttributes attrs)
            {
                // Pushes a new block item for the object. endElement pops it in its finally block,
                // which keeps pushes and pops balanced.
                BlockItem blockItem = WordMLParser.pushBlock(self);
                net.obteren.document.element.ElementObject elementObject =
                    new net.obteren.document.element.ElementObject(
                        WordMLParser.getDocTemplateFormat(self));
                // The same ElementObject is stored as the OLE object, the current picture and the
                // current block, so child controls that look up any of these three fields reach
                // this one object.
                blockItem.oleObject = elementObject;
                blockItem.pictOn = elementObject;
                blockItem.blockOn = elementObject;
                WordMLParser.setChildControls(self, WordMLParser.getObjectMap());
                try
                {
                    // Starts collecting the object's XML into a fragment. endElement either
                    // completes it or closes it. An IOException is rethrown as a
                    // TemplateParseException carrying the stack path and line number.
                    WordMLParser.getFragment(self).startFragment();
                }
                catch (java.io.IOException ex)
                {
                    throw new TemplateParseException(ex, TemplateParseException.TYPE_PARSE_ERROR, self.getStackPath(), WordMLParser.getLineNumber(self));
                }
            }

            /// <summary>
            /// Decides whether the parsed object is kept as an OLE object or replaced by a picture.
            /// </summary>
            internal override void endElement(WordMLParser self, string localName)
            {
                try
                {
                    net.obteren.document.element.ElementObject oleObject = WordMLParser.getBlockItem(self).oleObject;
                    // The OLE id is set only when OLEObjectControl saw a non-empty r:id. Without
                    // one, the fragment is closed instead of completed and a warning is logged. A
                    // picture built from the object is added to the paragraph body, and the method
                    // returns early.
                    if (oleObject.getOleId() == null)
                    {
                        WordMLParser.getFragment(self).closeFragment();
                        WordMLParser.getLogger().warn("Embedded OLE Object " + oleObject.getName() +
                                                 " has no embedded file. Replacing with picture of last rendering.");
                        net.obteren.document.element.ElementPict elementPict =
                            new net.obteren.document.element.ElementPict(oleObject, false);
                        WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(self)).add(elementPict);
                        return;
                    }

                    // With an OLE id, the completed fragment becomes the object's XML, and the
                    // object itself is added to the current paragraph body.
                    oleObject.setXmlObject(WordMLParser.getFragment(self).completeFragment());
                    WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(self)).add(oleObject);
                }
                catch (java.io.IOException ex)
                {
                    throw new TemplateParseException(ex, TemplateParseException.TYPE_PARSE_ERROR, self.getStackPath(), WordMLParser.getLineNumber(self));
                }
                finally
                {
                    // Runs on every path, including the early return and the rethrown exception,
                    // so the block pushed in startElement is always popped.
                    WordMLParser.popBlock(self);
                }
            }
        }

        /// <summary>
        /// Overrides nothing, so this element is handled entirely by the WordMLControl base
        /// behaviour.
        /// </summary>
        internal class offControl : WordMLParser.WordMLControl
        {
            internal offControl(WordMLParser.SyntheticAccess access)
                : this()
            {
            }

            private offControl()
                : base(null)
            {
            }
        }

        /// <summary>
        /// Fills in the OLE object that objectControl stored on the current block item, so it
        /// relies on that block being current.
        /// </summary>
        internal class OLEObjectControl : WordMLParser.WordMLControl
        {
            internal OLEObjectControl(WordMLParser.SyntheticAccess access)
                : this()
            {
            }

            private OLEObjectControl()
                : base(null)
            {
            }

            internal override void startElement(
                WordMLParser self,
                string localName,
                OfficeMLParserBase.OfficeMLAttributes attrs)
            {
                string s = attrs.getValue("r:id");
                // The embedded file is read only for a non-empty r:id. Otherwise the OLE id stays
                // unset, and objectControl's endElement falls back to a picture.
                if (!net.obteren.util.StringUtils.isNullOrEmpty(s))
                {
                    WordMLParser.getBlockItem(self).oleObject.setOleId(s);
                    WordMLParser.readEmbeddedFile(self, s);
                }

                // Type, ProgID, ShapeID and ObjectID are copied as they are and may be null when
                // the attribute is missing.
                WordMLParser.getBlockItem(self)
                    .oleObject.setTypeObject(
                        attrs.getValue("Type"));
                WordMLParser.getBlockItem(self).oleObject.setProgID(
                    attrs.getValue("ProgID"));
                WordMLParser.getBlockItem(self).oleObject.setShapeId(
                    attrs.getValue("ShapeID"));
                WordMLParser.getBlockItem(self).oleObject.setObjectID(
                    attrs.getValue("ObjectID"));
            }
        }

        /// <summary>
        /// Sets the outline toggle on the character formatting currently being built.
        /// </summary>
        internal class outlineControl : WordMLParser.WordMLControl
        {
            internal outlineControl(WordMLParser.SyntheticAccess access)
                : this()
            {
            }

            private outlineControl()
                : base(null)
            {
            }

            internal override void startElement(
                WordMLParser self,
                string localName,
                OfficeMLParserBase.OfficeMLAttributes attrs)
            {
                string s = attrs.getValue("w:val");
                // With a value, "off", "0" and "false" mean false and anything else means true.
                if (s != null)
                {
                    ElementChar elementChar = WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(self));
                    // For example, w:val="false" stores new ToggleProp(false), while w:val="on"
                    // stores new ToggleProp(true).
                    elementChar.setOutline(
                        new ToggleProp(!java.lang.String.instancehelper_equals(s,
                                           "off") &&
                                       !java.lang.String.instancehelper_equals(s, "0") &&
                                       !java.lang.String.instancehelper_equals(s, "false")));
                }
                else
                    WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(self))
                        .setOutline(ToggleProp.ON);
            }
        }

        /// <summary>
        /// Stores the paragraph's outline level as an integer in the current paragraph's
        /// properties.
        /// </summary>
        internal class outlineLvlControl : WordMLParser.WordMLControl
        {
            internal outlineLvlControl(WordMLParser.SyntheticAccess access)
                : this()
            {
            }

            private outlineLvlControl()
                : base(null)
            {
            }

            internal override void startElement(
                WordMLParser self,
                string localName,
                OfficeMLParserBase.OfficeMLAttributes attrs)
            {
                // There is no default: w:val="1" stores Integer 1, while a missing or non-numeric
                // w:val makes Integer.parseInt throw NumberFormatException.
                string str = attrs.getValue("w:val");
                WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(self)).getProps()
                    .setOutlineLevel(Integer.valueOf(Integer.parseInt(str)));
            }
        }
    }
}
