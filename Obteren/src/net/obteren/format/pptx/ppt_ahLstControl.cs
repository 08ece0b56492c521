/*
 * When its element starts, this hands PptxParser.ppt_ahLstMap to the parser through
 * setProcessControl. It overrides no end handling, and its constructor does nothing.
 */
using OfficeMLParserBase = net.obteren.format.OfficeMLParserBase;
namespace net.obteren.format.pptx
{
	internal class ppt_ahLstControl : PptxControl
	{
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal ppt_ahLstControl()
		{
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override void startElement(PptxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
		{
			parser.setProcessControl(PptxParser.ppt_ahLstMap);
		}
	}
}
