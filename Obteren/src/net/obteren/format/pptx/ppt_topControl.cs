/*
 * Supplies the top edge of the current table style's calculated border to the border-side handling
 * inherited from its base control.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren.document;

namespace net.obteren.format.pptx
{
    #line hidden

    internal class ppt_topControl : _BorderSideControl
    {
        public static void __clinit()
        {
        }

        [LineNumberTable(1777)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_topControl()
        {
        }

        /// <summary>
        /// Reads pp.tableStyleOn on every call, so a table style must already be current when the
        /// base control asks for the border.
        /// </summary>
        [LineNumberTable(1780)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override Border getBorder(PptxParser pp) => pp.tableStyleOn.getCalculatedBorder().getTop();

        [HideFromJava]
        static ppt_topControl() => global::net.obteren.format.pptx._BorderSideControl.__clinit();
    }
}
