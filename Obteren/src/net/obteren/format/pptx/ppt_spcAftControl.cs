/*
 * When a spcAft element opens, switches dispatch to ppt_spcNEXTMap, the same table spcBef uses;
 * nothing is recorded.
 */
namespace net.obteren.format.pptx
{
    internal class ppt_spcAftControl : PptxControl
    {
        // line 2833
        internal ppt_spcAftControl()
        {
        }

        internal override void startElement(
			net.obteren.format.pptx.PptxParser parser, 
			string name, 
			net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
        {
            parser.setProcessControl(PptxParser.ppt_spcNEXTMap);
        }
    }
}
