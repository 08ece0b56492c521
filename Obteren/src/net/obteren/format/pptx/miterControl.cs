/*
 * Ignores the miter line-join element: the start handler does nothing, so its attributes are
 * dropped and the parser's state is left unchanged.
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
	/// <summary> <b>miterControl</b> handles a:miter
	/// </summary>
	[IKVM.Attributes.SourceFile("PptxControl.java")]
	internal class miterControl:PptxControl
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][LineNumberTable(3373)]
		internal miterControl()
		{
		}
		
		/// <summary>
		/// Empty override that replaces the base start behavior.
		/// </summary>
		internal override void  startElement(PptxParser pptxParser, string uri, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
		}
		
		[HideFromJava]
		static miterControl()
		{
			// Runs the shared PptxControl class setup first.
			PptxControl.__clinit();
		}
	}
}
