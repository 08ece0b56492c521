/*
 * Ignores the gridSpacing element: the start handler is empty, so its attributes go unread and the
 * parser's state is left unchanged.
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
	/// <summary> <b>gridSpacingControl</b> handles the gridSpacing control.
	/// </summary>
	[IKVM.Attributes.SourceFile("PptxControl.java")]
	internal class gridSpacingControl:PptxControl
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][LineNumberTable(2952)]
		internal gridSpacingControl()
		{
		}
		
		/// <summary>
		/// Empty override that replaces the base start behavior entirely.
		/// </summary>
		internal override void  startElement(PptxParser pptxParser, string uri, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
		}
		
		[HideFromJava]
		static gridSpacingControl()
		{
			// Runs the shared PptxControl class setup first.
			PptxControl.__clinit();
		}
	}
}
