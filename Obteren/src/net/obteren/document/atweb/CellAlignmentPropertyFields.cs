/*
 * Collects cell alignment settings: horizontal and vertical alignment properties, indent, relative
 * indent, rotation and reading order numbers, and shrink, wrap and justify flags.
 */
using java.lang;

namespace net.obteren.document.atweb
{
	public class CellAlignmentPropertyFields : Object
	{
		public HorzAlignProperty horizontal;
		public VertAlignProperty vertical;
		public Integer indent;
		public Integer relativeIndent;
		public Integer textRotation;
		public Integer readingOrder;
		public Boolean shrinkToFit;
		public Boolean wrapText;
		public Boolean justifyLastLine;
	}
}
