/*
 * Ignores the line head-end element: the start handler is empty, so none of its attributes reach
 * the parser's state.
 */
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.lang;
using net.obteren.util.xml;

namespace net.obteren.format.pptx
{
	/// <summary> <b>headEndControl</b> handles a:headEnd, which is ignored.
	/// </summary>
	[IKVM.Attributes.SourceFile("PptxControl.java")]
	internal class headEndControl:PptxControl
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][LineNumberTable(3378)]
		internal headEndControl()
		{
		}
		
		/// <summary>
		/// Empty override that replaces the base start behavior.
		/// </summary>
		internal override void  startElement(PptxParser pptxParser, string uri, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
		}
		
		[HideFromJava]
		static headEndControl()
		{
			// Runs the shared PptxControl class setup first.
			PptxControl.__clinit();
		}
	}
}
