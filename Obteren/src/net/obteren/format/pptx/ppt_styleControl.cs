/*
 * Captures a style element as a fragment, with its children dispatched through ppt_styleMap. On
 * close, it stores the fragment's root element on the shape held in parser.shapeOn.
 */
namespace net.obteren.format.pptx
{
    internal class ppt_styleControl : PptxControl
    {
        // line 2582
        internal ppt_styleControl()
        {
        }

        internal override void startElement(
			net.obteren.format.pptx.PptxParser parser, 
			string name, 
			net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
        {
            this.startFragment(parser);
			
			parser.setProcessControl(net.obteren.format.pptx.PptxParser.ppt_styleMap);
        }

        internal override void endElement(net.obteren.format.pptx.PptxParser parser, string name)
        {
			net.obteren.env.xml.TinyDocument fragmentsDoc = this.endFragment(parser);
			
			// Expects an enclosing shape control to have set shapeOn before this element closes.
			parser.shapeOn.setNdStyle(fragmentsDoc.getRootElement());
        }
    }
}
