// Stand-in for the Office interop (Microsoft.Office.Interop.Excel.XlRunAutoMacro): the automatic macro a workbook runs; the stand-in runs none.

namespace Microsoft.Office.Interop.Excel
{
	public enum XlRunAutoMacro
	{
		xlAutoOpen,
	}
}
