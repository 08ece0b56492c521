/*
 * Routes the element's children through ppt_prstTxWarpMap. No endElement override is given, so end
 * handling is inherited from PptxControl.
 */
using System;
namespace net.obteren.format.pptx
{
	using IKVM.Attributes;
	using IKVM.Runtime;
	
	[SourceFile("PptxControl.java")]
	internal class ppt_prstTxWarp:PptxControl
	{
		[LineNumberTable(3826)]
		internal ppt_prstTxWarp() : base()
		{
		}
		
		[LineNumberTable(new byte[]{174, 130, 109})]
		internal override void  startElement(PptxParser paramPptxParser, System.String paramString, OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
		{
			paramPptxParser.setProcessControl(PptxParser.ppt_prstTxWarpMap);
		}
	}
}
