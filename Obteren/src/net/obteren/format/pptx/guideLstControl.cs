/*
 * Handles a guide list element by switching the parser to the guide list control map, so its
 * children are looked up in that map and not in the map that was active before.
 */
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.lang;
using net.obteren.util.xml;

namespace net.obteren.format.pptx
{
	/// <summary> <b>guideLstControl</b> handles the guideLst control.
	/// </summary>
	[IKVM.Attributes.SourceFile("PptxControl.java")]
	internal class guideLstControl:PptxControl
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][LineNumberTable(2910)]
		internal guideLstControl()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][LineNumberTable(new byte[]{170, 238, 109})]
		internal override void  startElement(PptxParser pptxParser, string uri, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			// Unlike grpSpPrControl, no fragment is started here; only the dispatch map changes.
			pptxParser.setProcessControl(net.obteren.format.pptx.PptxParser.ppt_guideLstMap);
		}
		
		[HideFromJava]
		static guideLstControl()
		{
			// Runs the shared PptxControl class setup first.
			PptxControl.__clinit();
		}
	}
}
