/*
 * Ignores its element's start: the empty startElement opens no fragment and keeps the active map,
 * and endElement is inherited from PptxControl.
 */
using System;
namespace net.obteren.format.pptx
{
	using IKVM.Attributes;
	using IKVM.Runtime;
	
	[SourceFile("PptxControl.java")]
	internal class ppt_rotControl:PptxControl
	{
		[LineNumberTable(3927)]
		internal ppt_rotControl() : base()
		{
		}
		internal override void  startElement(PptxParser paramPptxParser, System.String paramString, OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
		{
		}
	}
}
