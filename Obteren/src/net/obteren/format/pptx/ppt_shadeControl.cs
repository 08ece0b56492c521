/*
 * Ignores the shade element: startElement is empty and no endElement override is declared in this
 * class.
 */
namespace net.obteren.format.pptx
{
    internal class ppt_shadeControl : PptxControl
    {
        // line 3787
        internal ppt_shadeControl()
        {
        }

        internal override void startElement(
			net.obteren.format.pptx.PptxParser parser, 
			string name, 
			net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
        {
        }
    }
}
