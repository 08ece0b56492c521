/*
 * Handles the notes text view properties element by switching the parser to its own control map at
 * the start, so the child elements are dispatched through that map. The end handler is empty, so
 * no fragment or state is finished when the element closes.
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
	/// <summary> <b>notesTextViewPrControl</b> defines the notesTextViewPr control in the PptxControl enum.
	/// </summary>
	[IKVM.Attributes.SourceFile("PptxControl.java")]
	internal class notesTextViewPrControl:PptxControl
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][LineNumberTable(2871)]
		internal notesTextViewPrControl()
		{
		}
		
		[Throws(new string[]{"net.obteren.format.TemplateParseException"})]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{170, 199, 109})]
		internal override void  startElement(PptxParser pptxParser, string uri, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
            // Only the dispatch map changes; no fragment is started, unlike the grpSpPr and
            // nvGrpSpPr controls.
            pptxParser.setProcessControl(net.obteren.format.pptx.PptxParser.ppt_notesTextViewPrMap);
		}
		
		/// <summary>
		/// The empty end handler overrides the base end behavior, so closing this element changes
		/// nothing.
		/// </summary>
		[Throws(new string[]{"net.obteren.format.TemplateParseException"})]
		internal override void  endElement(PptxParser pptxParser, string elementName)
		{
		}
		
		[HideFromJava]
		static notesTextViewPrControl()
		{
			// Runs the shared PptxControl class setup first.
			PptxControl.__clinit();
		}
	}
}
