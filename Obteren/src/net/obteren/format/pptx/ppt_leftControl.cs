/*
 * Supplies the left border of the table style being built: its getBorder override, the hook
 * _BorderSideControl leaves open, returns the left side of parser.tableStyleOn's calculated
 * border.
 */
using IKVM.Attributes;
using net.obteren.document;
using net.obteren.format.pptx;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

namespace net.obteren.format.pptx
{
    [SourceFileAttribute("PptxControl.java")]
    internal class ppt_leftControl : _BorderSideControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void __clinit()
        {
        }

        [HideFromJava]
        static ppt_leftControl()
        {
            _BorderSideControl.__clinit();
        }

        [LineNumberTable(1763)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_leftControl()
        {
        }

        [LineNumberTable(1766)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override net.obteren.document.Border getBorder(net.obteren.format.pptx.PptxParser parser)
        {
            // Requires parser.tableStyleOn to be non-null, as set by a lastCol or lastRow start
            // tag; with a null style the call throws.
            return parser.tableStyleOn.getCalculatedBorder().getLeft();
        }
    }
}
