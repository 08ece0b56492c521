/*
 * Routes the element's children through ppt_scene3dMap on start. No endElement override is given,
 * so end handling is inherited from PptxControl.
 */
using System;
namespace net.obteren.format.pptx
{
	using IKVM.Attributes;
	using IKVM.Runtime;
	
	[SourceFile("PptxControl.java")]
	internal class ppt_scene3dControl:PptxControl
	{
		[LineNumberTable(3837)]
		internal ppt_scene3dControl() : base()
		{
		}
		
		[LineNumberTable(new byte[]{174, 141, 109})]
		internal override void  startElement(PptxParser paramPptxParser, System.String paramString, OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
		{
			paramPptxParser.setProcessControl(PptxParser.ppt_scene3dMap);
		}
	}
}
