/*
 * Captures the group shape properties element as an XML fragment. At the start it begins recording
 * a fragment and switches the parser to the grpSpPr control map, so the child elements are looked
 * up in that map. At the end it closes the fragment and, only when no shape is open, stores the
 * fragment's root element on the current shape tree.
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
	/// <summary> <b>grpSpPrControl</b> defines the grpSpPr control in the PptxControl enum.
	/// </summary>
	[IKVM.Attributes.SourceFile("PptxControl.java")]
	internal class grpSpPrControl:PptxControl
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][LineNumberTable(2481)]
		internal grpSpPrControl()
		{
		}
		
		[IKVM.Attributes.Throws(new System.String[]{"net.obteren.format.TemplateParseException"}), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][LineNumberTable(new byte[]{169, 65, 135, 109})]
		internal  override void  startElement(PptxParser pptxParser, string uri, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			// Begins recording this element and its children as a standalone fragment, which
			// endFragment hands back when the element closes.
			base.startFragment(pptxParser);
			// From here on, the child elements of grpSpPr are dispatched through ppt_grpSpPrMap.
			pptxParser.setProcessControl(net.obteren.format.pptx.PptxParser.ppt_grpSpPrMap);
		}
		
		[IKVM.Attributes.Throws(new System.String[]{"net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException"}), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{169, 71, 136, 104, 147})]
		internal  override void  endElement(PptxParser pptxParser, string name)
		{
			// Pairs with the startFragment call in startElement and yields the captured markup as
			// a TinyDocument.
			net.obteren.env.xml.TinyDocument xmlDocument = base.endFragment(pptxParser);
			// avoid grpSpPr for Groups as these are written as part of the GroupShape control
			if (pptxParser.shapeOn == null)
			{
				// Reached only when shapeOn is null, so the properties belong to the shape tree
				// itself, which keeps the root element of the fragment.
				pptxParser.shapeTreeOn.setGrpSpPr(xmlDocument.getRootElement());
			}
		}
		
		[HideFromJava]
		static grpSpPrControl()
		{
			// Runs the shared PptxControl class setup first.
			PptxControl.__clinit();
		}
	}
}
