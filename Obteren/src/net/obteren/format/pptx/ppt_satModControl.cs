/*
 * Leaves the parser untouched on start, since startElement is empty, and inherits its endElement
 * behaviour unchanged from PptxControl.
 */
using System;
namespace net.obteren.format.pptx
{
	using IKVM.Attributes;
	using IKVM.Runtime;
	
	[SourceFile("PptxControl.java")]
	internal class ppt_satModControl:PptxControl
	{
		[LineNumberTable(3777)]
		internal ppt_satModControl() : base()
		{
		}
		internal override void  startElement(PptxParser paramPptxParser, System.String paramString, OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
		{
		}
	}
}
