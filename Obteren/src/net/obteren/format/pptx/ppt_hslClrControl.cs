/*
 * Declares ppt_hslClrControl, a subclass of _ClrControl that adds no element handling of its own,
 * so all of its behaviour comes from the base class; its static constructor runs
 * _ClrControl.__clinit before the type is used.
 */
using IKVM.Attributes;
using net.obteren.format.pptx;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

namespace net.obteren.format.pptx
{
    [SourceFile("PptxControl.java")]
    internal class ppt_hslClrControl : _ClrControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void __clinit()
        {
        }

        [HideFromJava]
        static ppt_hslClrControl()
        {
            _ClrControl.__clinit();
        }

        [LineNumberTable(3607)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_hslClrControl()
        {
        }
    }
}
