/*
 * Handles its color element entirely through behaviour inherited from _ClrControl, adding nothing.
 */
namespace net.obteren.format.pptx
{
	using IKVM.Attributes;
	using IKVM.Runtime;
	
	[SourceFile("PptxControl.java")]
	internal class ppt_prstClrControl:_ClrControl
	{
		[LineNumberTable(3615)]
		internal ppt_prstClrControl()
		{
		}
	}
}
