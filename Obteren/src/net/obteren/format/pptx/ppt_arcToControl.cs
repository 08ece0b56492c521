/*
 * startElement and endElement are both overridden with empty bodies, so neither the start nor the
 * end of this element changes parser state.
 */
using OfficeMLParserBase = net.obteren.format.OfficeMLParserBase;
namespace net.obteren.format.pptx
{
	internal class ppt_arcToControl : PptxControl
	{
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal ppt_arcToControl()
		{
		}

		internal override void startElement(PptxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
		{
		}

		internal override void endElement(PptxParser parser, string name)
		{
		}
	}
}
