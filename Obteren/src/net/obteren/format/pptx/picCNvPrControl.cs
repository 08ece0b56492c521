/*
 * Passes the attributes of a picture's cNvPr element to the parser, which reads the shape's name
 * and description from them.
 */
using IKVM.Attributes;
using net.obteren.env.xml;


namespace net.obteren.format.pptx
{
/// <summary>
/// pic::cNvPr Control. 
/// </summary>
[SourceFile("PptxControl.java")]
internal class picCNvPrControl : PptxControl
{
	
	internal override void  startElement(PptxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
	{
		parser.getNameAndDescr(attrs);
	}
}
}
