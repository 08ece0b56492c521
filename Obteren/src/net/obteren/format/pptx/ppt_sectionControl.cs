/*
 * Handles a section element by recording its subtree as a fragment. When the element closes, every
 * slide id listed under the section's p14:sldIdLst is mapped to the section's own id in the
 * presentation's slide-to-section map.
 */
namespace net.obteren.format.pptx
{
    internal class ppt_sectionControl : PptxControl
    {
        // line 1955
        internal ppt_sectionControl()
        {
        }

        internal override void startElement(
			net.obteren.format.pptx.PptxParser parser, 
			string name, 
			net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
        {
            this.startFragment(parser);

            // Selects ppt_sectionMap as the control table for the elements nested inside this
            // section.
            parser.setProcessControl(PptxParser.ppt_sectionMap);
        }

        internal override void endElement(net.obteren.format.pptx.PptxParser parser, string name)
        {
            net.obteren.env.xml.TinyDocument tinyDocument = this.endFragment(parser);

            net.obteren.env.xml.TinyNode tinyNode = tinyDocument.selectSingleNode(PptxControl.pptxNamespaces, ".//p14:sldIdLst");

            net.obteren.env.xml.TinyList tinyList = tinyNode.selectNodes(PptxControl.pptxNamespaces, ".//p14:sldId");

            java.util.Map map = parser.presentationOn.getSlideIdToSectionIdMap();
            for (java.util.Iterator iterator = tinyList.iterator(); iterator.hasNext(); )
            {
                net.obteren.env.xml.TinyElement tinyElement = (net.obteren.env.xml.TinyElement)iterator.next();
                // The slide id is the key, so a slide listed under two sections keeps the id of
                // the section read last.
                map.put(tinyElement.getAttribute("id"), tinyDocument.getRootElement().getAttribute("id"));
            }
        }
    }
}
