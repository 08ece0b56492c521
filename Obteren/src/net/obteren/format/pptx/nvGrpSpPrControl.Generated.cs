/*
 * Captures the non-visual group shape properties element as an XML fragment. At the start it
 * begins recording and switches the parser to the nvGrpSpPr control map; at the end it closes the
 * fragment and stores its root element on the current shape tree, but only when no shape is open.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using net.obteren.util;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.lang;
using java.io;
using java.lang;
using java.util;
using net.obteren.env.xml;
using net.obteren.util.xml;

namespace net.obteren.format.pptx
{
	/// <summary> <b>nvGrpSpPrControl</b> defines the nvGrpSpPr control in the PptxControl enum.
	/// </summary>
	[IKVM.Attributes.SourceFile("PptxControl.java")]
	internal class nvGrpSpPrControl:PptxControl
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][LineNumberTable(3082)]
		internal nvGrpSpPrControl()
		{
		}
		
		[Throws(new System.String[]{"net.obteren.format.TemplateParseException"}), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][LineNumberTable(new byte[]{171, 154, 135, 109})]
		internal  override void  startElement(PptxParser pptxParser, string uri, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			// Begins recording this element and its children as a fragment that endFragment later
			// returns.
			base.startFragment(pptxParser);
			// The child elements are dispatched through ppt_nvGrpSpPrMap from this point on.
			pptxParser.setProcessControl(net.obteren.format.pptx.PptxParser.ppt_nvGrpSpPrMap);
		}
		
		[Throws(new System.String[]{"net.obteren.format.TemplateParseException"}), 
        System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{171, 160, 136, 104, 147})]
		internal override void  endElement(PptxParser pptxParser, string elementName)
		{
			// Pairs with startFragment in startElement and yields the captured markup as a
			// TinyDocument.
			net.obteren.env.xml.TinyDocument xmlDoc = base.endFragment(pptxParser);
			// avoid nvGrpSppr for Groups as these are written as part of the GroupShape control
			if (pptxParser.shapeOn == null)
			{
				// Reached only when shapeOn is null, so the non-visual properties belong to the
				// shape tree itself.
				pptxParser.shapeTreeOn.setNvGrpSpPr(xmlDoc.getRootElement());
			}
		}
		
		[HideFromJava]
		static nvGrpSpPrControl()
		{
			// Runs the shared PptxControl class setup first.
			PptxControl.__clinit();
		}
	}
}
