/*
 * Both element hooks are overridden with empty bodies. A tileRect element and its attributes pass
 * without any change to the parser's colour, shape or text state, and neither base-class step runs
 * for it.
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
    /// Tile rectangles are ignored: the start and end handlers leave parser state unchanged.
    /// </summary>
    internal class ppt_tileRectControl : PptxControl
    {
        public static void __clinit()
        {
        }

        [LineNumberTable(4013)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_tileRectControl()
        {
        }

        /// <summary>
        /// The attributes are never read, and nothing here throws the declared
        /// TemplateParseException.
        /// </summary>
        [ThrowsAttribute(new string[]
		{
			"net.obteren.format.TemplateParseException"
		})]
        internal override void startElement(PptxParser pp, string ln, OfficeMLParserBase.OfficeMLAttributes attributes)
        {
        }

        [ThrowsAttribute(new string[]
		{
			"net.obteren.format.TemplateParseException"
		})]
        internal override void endElement(PptxParser pp, string ln)
        {
        }

        /// <summary>
        /// This static constructor runs the base control's class initialiser first.
        /// </summary>
        [HideFromJava]
        static ppt_tileRectControl() => global::net.obteren.format.pptx.PptxControl.__clinit();
    }
}
