/*
 * Does nothing when its element starts. No fragment is opened and no map changes, while end
 * handling is inherited from PptxControl.
 */
using System;
namespace net.obteren.format.pptx
{
	using IKVM.Attributes;
	using IKVM.Runtime;
	
	[SourceFile("PptxControl.java")]
	internal class ppt_redControl:PptxControl
	{
		[LineNumberTable(3757)]
		internal ppt_redControl() : base()
		{
		}
		internal override void  startElement(PptxParser paramPptxParser, System.String paramString, OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
		{
		}
	}
}
