/*
 * Ignores a guide element: the start handler does nothing, so its attributes are dropped and the
 * parser's state is left unchanged.
 */
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.lang;
using net.obteren.util.xml;

namespace net.obteren.format.pptx
{
	/// <summary> <b>guideControl</b> handles the guide control, which is ignored.
	/// </summary>
	[IKVM.Attributes.SourceFile("PptxControl.java")]
	internal class guideControl:PptxControl
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][LineNumberTable(2916)]
		internal guideControl()
		{
		}
		
		/// <summary>
		/// Empty override; nothing is recorded for a guide.
		/// </summary>
		internal override void  startElement(PptxParser pptxParser, string uri, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
		}
		
		[HideFromJava]
		static guideControl()
		{
			// Runs the shared PptxControl class setup first.
			PptxControl.__clinit();
		}
	}
}
