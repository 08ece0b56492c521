// Stand-in for the Office interop (Microsoft.Office.Interop.Excel.XlFixedFormatQuality): the quality of an export; not read by the stand-in.

namespace Microsoft.Office.Interop.Excel
{
	public enum XlFixedFormatQuality
	{
		xlQualityStandard,
	}
}
