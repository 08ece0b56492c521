// Stand-in for the Office interop (Microsoft.Office.Interop.Excel.XlFixedFormatType): the fixed format of an export; the stand-in writes PDF.

namespace Microsoft.Office.Interop.Excel
{
	public enum XlFixedFormatType
	{
		xlTypePDF,
	}
}
