/*
 * Ignores its element's start with an empty startElement, so the parser's control map stays put;
 * endElement comes from PptxControl.
 */
using System;
namespace net.obteren.format.pptx
{
	using IKVM.Attributes;
	using IKVM.Runtime;
	
	[SourceFile("PptxControl.java")]
	internal class ppt_redOffControl:PptxControl
	{
		[LineNumberTable(3767)]
		internal ppt_redOffControl() : base()
		{
		}
		internal override void  startElement(PptxParser paramPptxParser, System.String paramString, OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
		{
		}
	}
}
