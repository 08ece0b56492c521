// Stand-in for the Office interop (Microsoft.Office.Interop.PowerPoint.PpPrintRangeType): which slides an export writes; not read by the stand-in.

namespace Microsoft.Office.Interop.PowerPoint
{
	public enum PpPrintRangeType
	{
		ppPrintAll,
	}
}
