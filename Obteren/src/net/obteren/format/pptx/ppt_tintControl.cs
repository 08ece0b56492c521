/*
 * Applies a tint attribute to the colour currently being built, but only when the tint element
 * sits directly inside a colour element.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren.document;
using net.obteren.util.xml;
using ikvm.runtime;

namespace net.obteren.format.pptx
{
    #line hidden

    internal class ppt_tintControl : PptxControl
    {
        public static void __clinit()
        {
        }

        [LineNumberTable(3792)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_tintControl()
        {
        }

        [LineNumberTable(new byte[]
		{
			174, 96, 113, 104, 108, 107, 106, 38, 170
		})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void startElement(PptxParser pp, string ln, OfficeMLParserBase.OfficeMLAttributes attributes)
        {
            // The second-last stack entry is this element's parent, and only colour parents are
            // handled.
            string tag = pp.pptxElemStack.getSecondLast().getTagName();
            if (PptxUtils.is_ClrTag(tag))
            {
                string value = (string)attributes.getValue("val");
                // Without a val attribute or a colour in progress the element is ignored;
                // otherwise colorOn is replaced by a duplicate whose third override is the
                // converted tint and whose other overrides are passed as null.
                if (value != null && pp.colorOn != null)
                {
                    pp.colorOn = pp.colorOn.dupWithOverrides(null, null, ColorProperty.convertDrawingMLThemeTint(value), null);
                }
            }
        }

        [HideFromJava]
        static ppt_tintControl() => global::net.obteren.format.pptx.PptxControl.__clinit();
    }
}
