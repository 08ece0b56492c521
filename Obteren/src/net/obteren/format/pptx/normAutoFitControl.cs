/*
 * Ignores the normAutoFit element: the start handler is empty, so text auto-fit settings are not
 * recorded and the parser's state is left unchanged.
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
	/// <summary> <b>normAutoFitControl</b> handles a:normAutoFit, which is ignored.
	/// </summary>
	[IKVM.Attributes.SourceFile("PptxControl.java")]
	internal class normAutoFitControl:PptxControl
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][LineNumberTable(2735)]
		internal normAutoFitControl()
		{
		}
		
		/// <summary>
		/// Empty override; nothing from this element is kept.
		/// </summary>
		internal override void  startElement(PptxParser pptxParser, string uri, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
		}
		
		[HideFromJava]
		static normAutoFitControl()
		{
			// Runs the shared PptxControl class setup first.
			PptxControl.__clinit();
		}
	}
}
