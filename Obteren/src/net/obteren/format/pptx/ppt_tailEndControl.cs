/*
 * Ignores the element: startElement does nothing and no endElement override is declared in this
 * class.
 */
namespace net.obteren.format.pptx
{
    internal class ppt_tailEndControl : PptxControl
    {
        // line 1350
        internal ppt_tailEndControl()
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
