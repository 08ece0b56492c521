/*
 * Handles the normalViewPr view-settings element while a PPTX part is parsed. When the element
 * starts, it points the parser's process control at the normalViewPr map, so that map handles the
 * element's children. The class stores nothing, and its end handling is inherited from PptxControl
 * unchanged.
 */
using System.Diagnostics.CodeAnalysis;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.lang;
using java.io;
using java.lang;
using java.util;
using net.obteren.util.xml;

namespace net.obteren.format.pptx
{
	/// <summary> <b>normalViewPrControl</b> defines the normalViewPr control in the PptxControl enum.
	/// </summary>
	[IKVM.Attributes.SourceFile("PptxControl.java")]
	internal class normalViewPrControl:PptxControl
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][LineNumberTable(2957)]
		internal normalViewPrControl()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][LineNumberTable(new byte[]{171, 29, 109})]
		internal override void  startElement(PptxParser pptxParser, string uri, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			// View-settings child elements are handled by the normalViewPr map.
			pptxParser.setProcessControl(net.obteren.format.pptx.PptxParser.ppt_normalViewPrMap);
		}
		
		[HideFromJava]
		static normalViewPrControl()
		{
			// As in the other controls, PptxControl's static setup is run when this class is first
			// used.
			PptxControl.__clinit();
		}
	}
}
