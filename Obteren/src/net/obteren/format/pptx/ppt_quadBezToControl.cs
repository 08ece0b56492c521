/*
 * Handles a quadratic Bézier segment by switching the parser to ppt_pathChildrenMap for its
 * children. The end handler is empty, so the map set at start stays active after the element
 * closes.
 */
using System;
namespace net.obteren.format.pptx
{
	using TemplateParseException = net.obteren.format.TemplateParseException;
	using IKVM.Attributes;
	using IKVM.Runtime;
	
	[SourceFile("PptxControl.java")]
	internal class ppt_quadBezToControl:PptxControl
	{
		[LineNumberTable(4073)]
		internal ppt_quadBezToControl() : base()
		{
		}
		
		[LineNumberTable(new byte[]{175, 121, 109})]
		[Throws(new System.String[]{"net.obteren.format.TemplateParseException"})]
		internal override void  startElement(PptxParser paramPptxParser, System.String paramString, OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
		{
			paramPptxParser.setProcessControl(PptxParser.ppt_pathChildrenMap);
		}
		
		[Throws(new System.String[]{"net.obteren.format.TemplateParseException"})]
		internal override void  endElement(PptxParser paramPptxParser, System.String paramString)
		{
		}
	}
}
