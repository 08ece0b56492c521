// Stand-in for the Office interop (Microsoft.Office.Interop.PowerPoint.PpPrintHandoutOrder): the order of slides on a handout; not read by the stand-in.

namespace Microsoft.Office.Interop.PowerPoint
{
	public enum PpPrintHandoutOrder
	{
		ppPrintHandoutVerticalFirst,
	}
}
