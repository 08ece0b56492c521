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
	/// <summary> <b>notesText_cViewPrControl</b> defines the cViewPr control (childelement of notesTextViewPr) in the PptxControl enum.
	/// </summary>
	[IKVM.Attributes.SourceFile("PptxControl.java")]
	internal class notesText_cViewPrControl:PptxControl
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][LineNumberTable(2880)]
		internal notesText_cViewPrControl()
		{
		}
		
		[Throws(new string[]{"net.obteren.format.TemplateParseException"}), 
        System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{170, 208, 109})]
		internal override void  startElement(PptxParser pptxParser, string uri, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			// The cViewPr inside notesTextViewPr holds the same scale and origin children as any
			// other cViewPr, so it shares their map.
			pptxParser.setProcessControl(net.obteren.format.pptx.PptxParser.ppt_cViewPrMap);
		}
		
		/// <summary>
		/// Nothing needs finishing once the element ends.
		/// </summary>
		[Throws(new string[]{"net.obteren.format.TemplateParseException"})]
		internal override void  endElement(PptxParser pptxParser, string elementName)
		{
		}
		
		[HideFromJava]
		static notesText_cViewPrControl()
		{
			PptxControl.__clinit();
		}
	}
}
