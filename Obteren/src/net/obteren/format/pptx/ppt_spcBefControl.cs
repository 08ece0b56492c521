/*
 * When a spcBef element opens, switches dispatch to ppt_spcNEXTMap, the same table spcAft uses;
 * nothing is recorded.
 */
namespace net.obteren.format.pptx
{
    internal class ppt_spcBefControl : PptxControl
    {
        // line 2839
        internal ppt_spcBefControl()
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
