/*
 * Works on the parser's XML element stack. The last entry is taken as the txStyles element itself
 * and the first entry as the root, and both are cast to XmlElement. The map switch follows, so the
 * text-style handlers see only the elements nested inside txStyles.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren.format;
using net.obteren.util.xml;
using ikvm.runtime;

namespace net.obteren.format.pptx
{
    #line hidden

    /// <summary>
    /// Attaches the txStyles element under the stack's first element so later style lookups can
    /// reach it, then switches handler maps.
    /// </summary>
    internal class ppt_txStylesControl : PptxControl
    {
        public static void __clinit()
        {
        }

        [LineNumberTable(2724)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_txStylesControl()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			170, 52, 127, 6, 109
		})]
        internal override void startElement(PptxParser pp, string ln, OfficeMLParserBase.OfficeMLAttributes attributes)
        {
            ((XmlElement)pp.pptxElemStack.getFirst()).addChild((XmlElement)pp.pptxElemStack.getLast());
            // The switch affects only elements parsed after this start tag.
            pp.setProcessControl(PptxParser.ppt_txStylesMap);
        }

        /// <summary>
        /// With an empty override, nothing is undone or detached when txStyles closes.
        /// </summary>
        internal override void endElement(PptxParser pp, string ln)
        {
        }

        [HideFromJava]
        static ppt_txStylesControl() => global::net.obteren.format.pptx.PptxControl.__clinit();
    }
}
