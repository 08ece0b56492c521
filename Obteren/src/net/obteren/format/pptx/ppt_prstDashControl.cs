/*
 * Accepts its element and ignores it. Both handlers are empty, so no fragment is captured and the
 * parser's active control map stays as the parent element left it.
 */
using System;
namespace net.obteren.format.pptx
{
	using TemplateParseException = net.obteren.format.TemplateParseException;
	using IKVM.Attributes;
	using IKVM.Runtime;
	
	[SourceFile("PptxControl.java")]
	internal class ppt_prstDashControl:PptxControl
	{
		[LineNumberTable(4099)]
		internal ppt_prstDashControl() : base()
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
