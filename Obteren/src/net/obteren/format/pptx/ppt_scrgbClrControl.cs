/*
 * Handles its color element entirely through what _ClrControl provides, with no members of its
 * own.
 */
namespace net.obteren.format.pptx
{
	using IKVM.Attributes;
	using IKVM.Runtime;
	
	[SourceFile("PptxControl.java")]
	internal class ppt_scrgbClrControl:_ClrControl
	{
		[LineNumberTable(3603)]
		internal ppt_scrgbClrControl() : base()
		{
		}
	}
}
