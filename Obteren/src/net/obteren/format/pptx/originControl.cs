/*
 * Ignores the origin element: the start handler is empty, so its attributes are discarded and the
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
	/// <summary> <b>originControl</b> defines the origin control in the control enum.
	/// </summary>
	[IKVM.Attributes.SourceFile("PptxControl.java")]
	internal class originControl:PptxControl
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][LineNumberTable(2921)]
		internal originControl()
		{
		}
		
		/// <summary>
		/// Empty override that replaces the base start behavior.
		/// </summary>
		internal override void  startElement(PptxParser pptxParser, string uri, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
		}
		
		[HideFromJava]
		static originControl()
		{
			// Runs the shared PptxControl class setup first.
			PptxControl.__clinit();
		}
	}
}
