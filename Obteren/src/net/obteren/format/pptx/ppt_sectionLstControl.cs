/*
 * Records the section list element as a fragment and routes its children through
 * ppt_sectionLstMap.
 */
namespace net.obteren.format.pptx
{
    internal class ppt_sectionLstControl : PptxControl
    {
        // line 1944
        internal ppt_sectionLstControl()
        {
        }

        internal override void startElement(
			net.obteren.format.pptx.PptxParser parser, 
			string name, 
			net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
        {
            this.startFragment(parser);

            parser.setProcessControl(PptxParser.ppt_sectionLstMap);
        }

        internal override void endElement(net.obteren.format.pptx.PptxParser parser, string name)
        {
            // Closes the fragment opened in startElement; the document it returns is not used
            // here.
            this.endFragment(parser);
        }
    }
}
