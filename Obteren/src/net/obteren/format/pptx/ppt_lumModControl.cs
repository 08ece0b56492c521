/*
 * Applies a luminance modifier to the colour being parsed. It acts only when the element's parent
 * on parser.pptxElemStack is a colour tag, as judged by PptxUtils.is_ClrTag. It also needs a val
 * attribute and a non-null parser.colorOn. In that case parser.colorOn is replaced by a copy
 * carrying the converted val.
 */
using IKVM.Attributes;
using net.obteren.document;
using net.obteren.format.pptx;
using System;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

namespace net.obteren.format.pptx
{
    [SourceFileAttribute("PptxControl.java")]
    internal class ppt_lumModControl : PptxControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void __clinit()
        {
        }

        [HideFromJava]
        static ppt_lumModControl()
        {
            // Runs PptxControl's static hook before this type is used.
            PptxControl.__clinit();
        }

        [LineNumberTable(3740)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_lumModControl()
        {
        }

        [LineNumberTable(new byte[] { 174, 44, 113, 104, 108, 107, 106, 38, 170 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void startElement(net.obteren.format.pptx.PptxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
        {
            System.String secondLast;
            // getSecondLast is taken as the parent, since the element being started is the last
            // entry on the stack; under any other parent the element is ignored.
            bool parentIsColour = net.obteren.format.pptx.PptxUtils.is_ClrTag(secondLast = parser.pptxElemStack.getSecondLast().getTagName());
            if (!parentIsColour)
            {
                return;
            }
            System.String value;
            // A missing val or a missing current colour leaves parser.colorOn unchanged instead of
            // failing.
            bool noTint = (value = attributes.getValue("val")) == null || parser.colorOn == null;
            if (!noTint)
            {
                // dupWithOverrides returns a new ColorProperty with only the third slot set,
                // leaving parser.colorOn's other values in place. For example, val="75000" under a
                // colour element sets that slot to convertDrawingMLThemeTint("75000").
                parser.colorOn = parser.colorOn.dupWithOverrides(null, null, net.obteren.document.ColorProperty.convertDrawingMLThemeTint(value), null);
            }
        }
    }
}
