/*
 * Ignores the element: startElement does nothing and no endElement override is declared in this
 * class.
 */
namespace net.obteren.format.pptx
{
    internal class ppt_spcPctControl : PptxControl
    {
        // line 2861
        internal ppt_spcPctControl()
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
