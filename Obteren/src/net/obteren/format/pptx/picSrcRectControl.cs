/*
 * Reads a srcRect element's attributes into the crop of the picture being parsed, skipping it when
 * there is none; picSpPrControl's endElement converts this crop from parts of 100000 to twips.
 */
using IKVM.Attributes;
using net.obteren.env.xml;
using net.obteren.document.element.drawing;


namespace net.obteren.format.pptx
{
/// <summary>
/// srcRect Control. 
/// </summary>
[SourceFile("PptxControl.java")]
internal class picSrcRectControl : PptxControl
{
	
	internal override void  startElement(PptxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
	{
		if (parser.pictOn != null)
			parser.pictOn.setCrop(PptxParser.readRect(parser.pictOn, attrs));
	}
	
	internal override void  endElement(PptxParser parser, string name)
	{
	}
}
}
