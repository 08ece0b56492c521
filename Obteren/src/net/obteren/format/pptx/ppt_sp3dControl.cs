/*
 * Switches element dispatch to ppt_sp3dMap when an sp3d element opens; nothing is captured, and
 * closing the element does nothing.
 */
namespace net.obteren.format.pptx
{
    internal class ppt_sp3dControl : PptxControl
    {
        // line 3918
        internal ppt_sp3dControl()
        {
        }

        internal override void startElement(
			net.obteren.format.pptx.PptxParser parser, 
			string name, 
			net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
        {
            parser.setProcessControl(PptxParser.ppt_sp3dMap);
        }

        internal override void endElement(net.obteren.format.pptx.PptxParser parser, string name)
        {
        }
    }
}
