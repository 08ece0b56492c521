/*
 * Handles its color element entirely through behaviour inherited from _ClrControl, adding nothing.
 */
namespace net.obteren.format.pptx
{
	using IKVM.Attributes;
	using IKVM.Runtime;
	
	[SourceFile("PptxControl.java")]
	internal class ppt_schemeClrControl:_ClrControl
	{
		[LineNumberTable(3595)]
		internal ppt_schemeClrControl() : base()
		{
		}
	}
}
