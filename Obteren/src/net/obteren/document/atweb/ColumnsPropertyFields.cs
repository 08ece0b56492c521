/*
 * Column layout data: an equal widths flag, a count, a separator flag, spacing, a raw list of
 * columns, and a calculated flag.
 */
using java.lang;

namespace net.obteren.document.atweb
{
	public class ColumnsPropertyFields : Object
	{
		public Boolean equalWidths;
		public Integer num;
		public Boolean sep;
		public Integer space;
		public java.util.List columns;
		public Boolean calculatedColumns;
	}
}
