/*
 * Ignores the element: startElement does nothing and no endElement override is declared in this
 * class.
 */
namespace net.obteren.format.pptx
{
    internal class ppt_spAutoFitControl : PptxControl
    {
        // line 3832
        internal ppt_spAutoFitControl()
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
