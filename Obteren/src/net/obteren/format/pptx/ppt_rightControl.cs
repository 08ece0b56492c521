/*
 * Supplies the right side of the current table style's calculated border to the border handling
 * inherited from _BorderSideControl; tableStyleOn must be non-null when getBorder runs.
 */
namespace net.obteren.format.pptx
{
	using Border = net.obteren.document.Border;
	using IKVM.Attributes;
	using IKVM.Runtime;
	
	[SourceFile("PptxControl.java")]
	internal class ppt_rightControl:_BorderSideControl
	{
		[LineNumberTable(1770)]
		internal ppt_rightControl() : base()
		{
		}
		
		[LineNumberTable(1773)]
		protected internal override Border getBorder(PptxParser paramPptxParser)
		{
			return paramPptxParser.tableStyleOn.getCalculatedBorder().getRight();
		}
	}
}
