/*
 * Handles the a:ln element while a PPTX part is parsed by pointing the parser's process control at
 * the ln map when the element starts. The class keeps no state of its own, and its end handling is
 * inherited from PptxControl unchanged.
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
	/// <summary> <b>lnControl</b> handles a:ln
	/// </summary>
	[IKVM.Attributes.SourceFile("PptxControl.java")]
	internal class lnControl:PptxControl
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][LineNumberTable(3164)]
		internal lnControl()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][LineNumberTable(new byte[]{171, 236, 109})]
		internal override void  startElement(PptxParser pptxParser, string uri, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			// Line child elements such as miter, headEnd and noFill are handled by the ln map.
			pptxParser.setProcessControl(net.obteren.format.pptx.PptxParser.ppt_lnMap);
		}
		
		[HideFromJava]
		static lnControl()
		{
			// Ensures PptxControl's static initialisation has run once this control class is first
			// used.
			PptxControl.__clinit();
		}
	}
}
