/*
 * Copies rotation and flip settings from a transform element onto the element block the parser
 * currently has open, then sets the controls that handle the transform's child elements. If no
 * block is open, the attributes are ignored, but the child controls are still set.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;
using net.obteren.document.element;
using net.obteren.env.xml;

namespace net.obteren.format.wordml {
    public partial class WordMLParser {
        internal partial class xfrmControl : WordMLParser.WordMLControl {
            [LineNumberTable(new byte[] {208, 34, 202, 103, 102, 109, 118, 104, 103, 109, 123, 109, 219, 109})]
            [Throws(new string[] {
                "net.windward.env.xml.TinyException", 
                "net.windward.format.TemplateParseException"
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attributes) {
                ElementBlock block = WordMLParser.getElementBlockOn(parser);
                if (block != null) {
                    if (attributes.contains("rot")) {
                        // The attribute text is parsed as a decimal integer and passed on
                        // unchanged, so non-numeric text makes Integer.valueOf throw
                        // NumberFormatException.
                        block.setRotation(Integer.valueOf(attributes.getValue("rot")));
                    }
                    // Only picture blocks take the flips; any other block keeps just the rotation.
                    if (block is ElementPict) {
                        ElementPict elementpict = (ElementPict) block;
                        if (attributes.contains("flipH")) {
                            elementpict.setFlipH(Boolean.valueOf(OfficeMLParserBase.isTrueAttribute(attributes.getValue("flipH"))));
                        }
                        if (attributes.contains("flipV")) {
                            elementpict.setFlipV(Boolean.valueOf(OfficeMLParserBase.isTrueAttribute(attributes.getValue("flipV"))));
                        }
                    }
                }
                // This runs whether or not a block was found, so the nested elements are always
                // dispatched through the transform map.
                WordMLParser.setChildControls(parser, WordMLParser.getXfrmMap());
            }
        }
    }
}
