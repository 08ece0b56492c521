/*
 * Ignores a noFill that appears inside a line element: the empty start handler leaves the parser's
 * state untouched, unlike the area noFill control.
 */
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.lang;
using net.obteren.util.xml;

namespace net.obteren.format.pptx
{
	/// <summary> <b>line_noFillControl</b> handles a:noFill inside a:ln, which is ignored.
	/// </summary>
	[IKVM.Attributes.SourceFile("PptxControl.java")]
	internal class line_noFillControl:PptxControl
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][LineNumberTable(3368)]
		internal line_noFillControl()
		{
		}
		
		/// <summary>
		/// Empty override; nothing is recorded for this element.
		/// </summary>
		internal override void  startElement(PptxParser pptxParser, string uri, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
		}
		
		[HideFromJava]
		static line_noFillControl()
		{
			// Runs the shared PptxControl class setup first.
			PptxControl.__clinit();
		}
	}
}
