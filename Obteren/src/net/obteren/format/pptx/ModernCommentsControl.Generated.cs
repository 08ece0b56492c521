/*
 * Control for the modern comments element that adds no behavior of its own: the start of the
 * element is forwarded unchanged to the PptxControl base handler, so the element is treated
 * exactly as the base class treats any element.
 */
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
	/// <summary> <b>ModernCommentsControl</b> defines the ModernComments control in the PptxControl enum.
	/// </summary>
	[IKVM.Attributes.SourceFile("PptxControl.java")]
	internal class ModernCommentsControl:PptxControl
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(366)]
		internal ModernCommentsControl()
		{
		}
		
		
		[Throws(new string[]{"net.obteren.format.TemplateParseException"})]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{160, 255, 107})]
		internal override void  startElement(PptxParser pptxParser, string uri, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			// Passes the same parser, uri and attributes straight to the base handler, and any
			// TemplateParseException it raises reaches the caller unchanged.
			base.startElement(pptxParser, uri, attributes);
		}
		
		
		[HideFromJava]
		static ModernCommentsControl()
		{
			// Triggers the shared PptxControl class setup before this control is first used.
			PptxControl.__clinit();
		}
	}
}
