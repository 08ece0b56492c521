/*
 * Accepts the picLocks element but ignores it: startElement is empty, so no lock settings are
 * recorded.
 */
using IKVM.Attributes;
using net.obteren.env.xml;


namespace net.obteren.format.pptx
{
/// <summary>
/// picLocks Control. 
/// </summary>
[SourceFile("PptxControl.java")]
internal class picLocksControl : PptxControl
{

	internal override void  startElement(PptxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
	{
	}
}
}
