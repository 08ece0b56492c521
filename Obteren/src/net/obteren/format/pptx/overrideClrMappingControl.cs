/*
 * Ignores the override color mapping element: the start handler does nothing, so its attributes
 * are dropped and the parser's state stays unchanged.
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
	/// <summary> <b>overrideClrMappingControl</b> handles the overrideClrMapping control.
	/// </summary>
	[IKVM.Attributes.SourceFile("PptxControl.java")]
	internal class overrideClrMappingControl:PptxControl
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][LineNumberTable(2497)]
		internal overrideClrMappingControl()
		{
		}
		
		/// <summary>
		/// Empty override; nothing is recorded for this element.
		/// </summary>
		internal override void  startElement(PptxParser pptxParser, string uri, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
		}
		
		[HideFromJava]
		static overrideClrMappingControl()
		{
			// Runs the shared PptxControl class setup first.
			PptxControl.__clinit();
		}
	}
}
