/*
 * Builds the presentation's map from slide file name to slide id. When the slide id list closes,
 * it first collects each p:sldId's r:id and id attributes. It then walks the relationships part of
 * the entry being parsed. For every relationship whose id was collected, it stores the file name
 * of the relationship's target against that slide id.
 */
namespace net.obteren.format.pptx
{
    internal class ppt_slideIdLstControl : PptxControl
    {
        // line 1880
        internal ppt_slideIdLstControl()
        {
        }

        internal override void startElement(PptxParser parser, string name, net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
        {
            this.startFragment(parser);
        }
        
        internal override void endElement(net.obteren.format.pptx.PptxParser parser, string name)
        {
            net.obteren.env.xml.TinyDocument tinyDocument = this.endFragment(parser);

            // Go through all sldId elements and save r:id's.
            net.obteren.env.xml.TinyList tinyList = tinyDocument.selectNodes(
                    PptxControl.pptxNamespaces, ".//p:sldId");

            java.util.Iterator iterator = tinyList.iterator();
            // Keyed by r:id; if two sldId elements share an r:id, the id read last wins.
            java.util.HashMap hashMap = new java.util.HashMap();
            java.util.Map map = parser.presentationOn.getSlideNameToIdMap();
            net.obteren.env.xml.TinyElement tinyElement;
            while (iterator.hasNext())
            {
                tinyElement = (net.obteren.env.xml.TinyElement)iterator.next();
                hashMap.put(tinyElement.getAttribute("r:id"), tinyElement.getAttribute("id"));
            }

            string entryFilename = parser.pptxFile.getEntryFilename();

            // The rels path is derived from the current entry, so only that part's own
            // relationships are resolved.
            string relsFilename = OfficeMLParserBase.makeFullRelsFilename(entryFilename);

            net.obteren.format.RelationshipsPart relationshipsPart = parser.pptxFile.getAllRelationships(relsFilename);

            java.util.Iterator relIterator = relationshipsPart.iterator();

            while (relIterator.hasNext())
            {
                Relationship relationship = (Relationship)relIterator.next();
                string slideId = hashMap.get(relationship.getId()) as string;
                // Relationships that no sldId refers to give null here and are skipped.
                if (slideId != null)
                {
                    string slideName;
                    // A target with no slash, or with its only slash in first place, is used
                    // whole; otherwise the text after the last slash is kept, e.g.
                    // slides/slide3.xml becomes slide3.xml.
                    if (relationship.getTarget().LastIndexOf("/") <= 0)
                    {
                        slideName = relationship.getTarget();
                    }
                    else
                    {
                        slideName = relationship.getTarget().Substring(relationship.getTarget().LastIndexOf("/".ToCharArray()[0]) + 1);
                    }

                    map.put(slideName, slideId);
                }
            }
        }
    }
}
