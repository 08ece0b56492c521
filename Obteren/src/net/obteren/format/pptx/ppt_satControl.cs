/*
 * Ignores its element's start with an empty startElement, capturing nothing and keeping the
 * current map; endElement is inherited from PptxControl.
 */
using System;
namespace net.obteren.format.pptx
{
	using IKVM.Attributes;
	using IKVM.Runtime;
	
	[SourceFile("PptxControl.java")]
	internal class ppt_satControl:PptxControl
	{
		[LineNumberTable(3772)]
		internal ppt_satControl() : base()
		{
		}
		internal override void  startElement(PptxParser paramPptxParser, System.String paramString, OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
		{
		}
	}
}
