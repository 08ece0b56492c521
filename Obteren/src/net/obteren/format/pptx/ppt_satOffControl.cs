/*
 * Does nothing when its element starts. No fragment is opened and the control map is unchanged,
 * while endElement comes from PptxControl.
 */
using System;
namespace net.obteren.format.pptx
{
	using IKVM.Attributes;
	using IKVM.Runtime;
	
	[SourceFile("PptxControl.java")]
	internal class ppt_satOffControl:PptxControl
	{
		[LineNumberTable(3782)]
		internal ppt_satOffControl() : base()
		{
		}
		internal override void  startElement(PptxParser paramPptxParser, System.String paramString, OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
		{
		}
	}
}
