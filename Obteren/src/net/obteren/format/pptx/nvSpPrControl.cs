/*
 * Handles the non-visual shape properties child of a shape by switching the parser to the nvSpPr
 * control map, so its children are dispatched through that map. No fragment is recorded and no end
 * handler is defined here.
 */
using System.Diagnostics.CodeAnalysis;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.lang;
using java.io;
using java.lang;
using java.util;
using net.obteren.util.xml;

using TemplateParseException = net.obteren.format.TemplateParseException;

namespace net.obteren.format.pptx
{
	/// <summary> <b>nvSpPrControl</b> handles the control of <b>nvSpPr</b> a child of a:sp.
	/// </summary>
	[IKVM.Attributes.SourceFile("PptxControl.java")]
	internal class nvSpPrControl:PptxControl
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][LineNumberTable(2658)]
		internal nvSpPrControl()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][LineNumberTable(new byte[]{169, 242, 109})]
		internal override void  startElement(PptxParser pptxParser, string uri, OfficeMLParserBase.OfficeMLAttributes attributes)
		{

            // Only the dispatch map changes; no shape or tree state is touched at this point.
            pptxParser.setProcessControl(net.obteren.format.pptx.PptxParser.ppt_nvSpPrMap);
		}
		
		[HideFromJava]
		static nvSpPrControl()
		{
			// Runs the shared PptxControl class setup first.
			PptxControl.__clinit();
		}
	}
}
