/*
 * Accepts the pt element and ignores it. Both handlers are empty, so nothing is captured, no state
 * on the parser changes, and the active control map stays as it was.
 */
using System;
namespace net.obteren.format.pptx
{
	using TemplateParseException = net.obteren.format.TemplateParseException;
	using IKVM.Attributes;
	using IKVM.Runtime;
	
	[SourceFile("PptxControl.java")]
	internal class ppt_ptControl:PptxControl
	{
		[LineNumberTable(4082)]
		internal ppt_ptControl() : base()
		{
		}
		
		[Throws(new System.String[]{"net.obteren.format.TemplateParseException"})]
		internal override void  startElement(PptxParser paramPptxParser, System.String paramString, OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
		{
		}
		
		[Throws(new System.String[]{"net.obteren.format.TemplateParseException"})]
		internal override void  endElement(PptxParser paramPptxParser, System.String paramString)
		{
		}
	}
}
