/*
 * When a tabLst element opens, switches dispatch to ppt_tabLstMap; nothing is recorded, and no
 * endElement override is declared.
 */
namespace net.obteren.format.pptx
{
    internal class ppt_tabLstControl : PptxControl
    {
        // line 2822
        internal ppt_tabLstControl()
        {
        }

        internal override void startElement(
			net.obteren.format.pptx.PptxParser parser, 
			string name, 
			net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
        {
			parser.setProcessControl(PptxParser.ppt_tabLstMap);
        }
    }
}
