// Stand-in for the Office interop (Microsoft.Office.Interop.PowerPoint.PpPrintOutputType): what an export writes per page; not read by the stand-in.

namespace Microsoft.Office.Interop.PowerPoint
{
	public enum PpPrintOutputType
	{
		ppPrintOutputSlides,
	}
}
