/*
 * Abstract position data: top and left integers, relative and alignment properties for both axes,
 * padding, two wrap settings, and overlap, tag and absolute flags.
 */
using java.lang;
using net.obteren.document.element.drawing;

namespace net.obteren.document.atweb
{
	public abstract class ElementAbsPositionFields : ElementPositionFields
	{
		public Integer top;
		public Integer left;
		public HorzPositionRelativeProperty positionHorizontalRelative;
		public VertPositionRelativeProperty positionVerticalRelative;
		public HorzAlignProperty positionHorizontal;
		public VertAlignProperty positionVertical;
		public EdgeProperty padding;
		public WrapProperty w10Wrap;
		public WrapProperty msoWrap;
		public Boolean allowOverlap;
		public Boolean createdFromTag;
		public Boolean absPositioned;
		/// <summary>
		/// leftCopy and topCopy form a second pair next to left and top, with copiesSet as a
		/// separate flag beside them.
		/// </summary>
		public Integer leftCopy;
		public Integer topCopy;
		public Boolean copiesSet;
	}
}
