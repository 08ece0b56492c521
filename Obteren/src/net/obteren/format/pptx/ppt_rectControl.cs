/*
 * Ignores its element's start: the empty startElement captures nothing and keeps the current
 * control map, and endElement is inherited from PptxControl.
 */
using System;
namespace net.obteren.format.pptx
{
	using IKVM.Attributes;
	using IKVM.Runtime;
	
	[SourceFile("PptxControl.java")]
	internal class ppt_rectControl:PptxControl
	{
		[LineNumberTable(3907)]
		internal ppt_rectControl() : base()
		{
		}
		internal override void  startElement(PptxParser paramPptxParser, System.String paramString, OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
		{
		}
	}
}
