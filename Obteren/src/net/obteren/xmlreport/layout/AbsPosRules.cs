using HorzPositionRelativeProperty = net.obteren.document.element.drawing.HorzPositionRelativeProperty;
using PositionRelativeProperty = net.obteren.document.element.drawing.PositionRelativeProperty;
using VertPositionRelativeProperty = net.obteren.document.element.drawing.VertPositionRelativeProperty;
using WrapProperty = net.obteren.document.element.drawing.WrapProperty;

namespace net.obteren.xmlreport.layout
{
	/// <summary>
	/// The rules AbsPosHandler places an absolutely positioned block by: what an inside or outside
	/// reference frame is on the page being laid out, and whether a block is held on the page.
	/// </summary>
	public sealed class AbsPosRules : java.lang.Object
	{
		private AbsPosRules()
		{
		}

		/// <summary>
		/// Turns an inside or outside margin frame into the left or right margin of page numPages
		/// (counted from 1). Odd pages are right-hand pages: their inside margin is the left one.
		/// Any other frame is returned as it is.
		/// </summary>
		public static int resolveHorizontalInsideOutside(byte relative, int numPages)
		{
			bool oddPage = (numPages & 1) == 1;
			switch (relative)
			{
				case HorzPositionRelativeProperty.POSITION_HORZ_INSIDE_MARGIN:
					return oddPage ? HorzPositionRelativeProperty.POSITION_HORZ_LEFT_MARGIN : HorzPositionRelativeProperty.POSITION_HORZ_RIGHT_MARGIN;
				case HorzPositionRelativeProperty.POSITION_HORZ_OUTSIDE_MARGIN:
					return oddPage ? HorzPositionRelativeProperty.POSITION_HORZ_RIGHT_MARGIN : HorzPositionRelativeProperty.POSITION_HORZ_LEFT_MARGIN;
				default:
					return relative;
			}
		}

		/// <summary>
		/// Turns an inside or outside margin frame into the top or bottom margin of page numPages:
		/// on odd pages inside is the top margin and outside the bottom one, on even pages the
		/// reverse. Any other frame is returned as it is.
		/// </summary>
		public static int resolveVerticalInsideOutside(byte relative, int numPages)
		{
			bool oddPage = (numPages & 1) == 1;
			switch (relative)
			{
				case VertPositionRelativeProperty.POSITION_VERT_INSIDE_MARGIN:
					return oddPage ? VertPositionRelativeProperty.POSITION_VERT_TOP_MARGIN : VertPositionRelativeProperty.POSITION_VERT_BOTTOM_MARGIN;
				case VertPositionRelativeProperty.POSITION_VERT_OUTSIDE_MARGIN:
					return oddPage ? VertPositionRelativeProperty.POSITION_VERT_BOTTOM_MARGIN : VertPositionRelativeProperty.POSITION_VERT_TOP_MARGIN;
				default:
					return relative;
			}
		}

		/// <summary>
		/// True when a block is held inside the page: a block of a Word document's body that text
		/// wraps around, in front of the text and anchored to the text (its paragraph or line, or
		/// inline). Spreadsheet and presentation templates, headers and footers, blocks without
		/// wrapping, blocks behind the text and blocks placed on the page or its margins keep the
		/// position they were given.
		/// </summary>
		/// <param name="story">the story of the iterator (DocIterator.STORY_BODY, _HEADER, _FOOTNOTE)</param>
		/// <param name="wrapType">the block's wrap type (WrapProperty.TYPE_...)</param>
		/// <param name="zIndex">the block's z order; below 0 is behind the text</param>
		/// <param name="vertRelative">the block's vertical reference frame, before inside/outside are resolved</param>
		public static bool keepOnPageRule(bool isExcelTemplate, bool isPowerPointTemplate, int story, byte wrapType, long zIndex, int vertRelative)
		{
			if (isExcelTemplate || isPowerPointTemplate)
			{
				return false;
			}
			if (story != net.obteren.document.DocIterator.STORY_BODY)
			{
				return false;
			}
			if (wrapType == WrapProperty.TYPE_NONE || wrapType == WrapProperty.TYPE_INLINE)
			{
				return false;
			}
			if (zIndex < 0)
			{
				return false;
			}
			return vertRelative == PositionRelativeProperty.POSITION_INLINE || vertRelative == VertPositionRelativeProperty.POSITION_VERT_PARAGRAPH || vertRelative == VertPositionRelativeProperty.POSITION_VERT_LINE;
		}
	}
}
