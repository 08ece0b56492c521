/*
 * startElement ignores the element name and its attributes, so starting this element changes no
 * parser state; the constructor is empty.
 */
using OfficeMLParserBase = net.obteren.format.OfficeMLParserBase;
namespace net.obteren.format.pptx
{
	internal class ppt_alphaOffControl : PptxControl
	{
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal ppt_alphaOffControl()
		{
		}

		internal override void startElement(PptxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
		{
		}
	}
}
