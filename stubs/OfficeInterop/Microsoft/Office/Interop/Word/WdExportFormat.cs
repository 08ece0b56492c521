// Stand-in for the Office interop (Microsoft.Office.Interop.Word.WdExportFormat): the fixed format of an export; the stand-in writes PDF.

namespace Microsoft.Office.Interop.Word
{
	public enum WdExportFormat
	{
		wdExportFormatPDF,
	}
}
