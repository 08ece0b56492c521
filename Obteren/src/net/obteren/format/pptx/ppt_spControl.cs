/*
 * Collects a shape element as a fragment into a new TextBox held in parser.shapeOn. On close, it
 * adds that shape to the current shape tree only if the shape has spPr and its nvSpPr contains a
 * p:ph element.
 */
namespace net.obteren.format.pptx
{
    internal class ppt_spControl : PptxControl
    {
        // line 3144
        internal ppt_spControl()
        {
        }

        internal override void startElement(
			net.obteren.format.pptx.PptxParser parser, 
			string name, 
			net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
        {
            this.startFragment(parser);
			
			// Nested controls such as ppt_styleControl write into shapeOn while this element is
			// open.
			parser.shapeOn = new net.obteren.format.pptx.TextBox();
			
            parser.setProcessControl(PptxParser.ppt_spMap);
        }

        internal override void endElement(net.obteren.format.pptx.PptxParser parser, string name)
        {
			net.obteren.env.xml.TinyDocument fragmentsDoc = this.endFragment(parser);
			
			parser.shapeOn.setContentDoc(fragmentsDoc);
			
			if (parser.shapeOn != null
					&& parser.shapeOn.getNdSpPr() != null
					&& parser.shapeOn.getNdNvSpPr().selectSingleNode(
						PptxControl.pptxNamespaces, "//p:ph") != null)
			{
				parser.shapeTreeOn.addShape(parser.shapeOn);
			}

			// Cleared so that later elements do not write into a finished shape.
			parser.shapeOn = null;
        }
    }
}
