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
	internal class ppt_redModControl:PptxControl
	{
		[LineNumberTable(3762)]
		internal ppt_redModControl() : base()
		{
		}
		internal override void  startElement(PptxParser paramPptxParser, System.String paramString, OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
		{
		}
	}
}
