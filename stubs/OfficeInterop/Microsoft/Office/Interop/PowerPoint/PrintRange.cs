// Stand-in for the Office interop (Microsoft.Office.Interop.PowerPoint.PrintRange): a range of slides to export; the
// builder passes none.

namespace Microsoft.Office.Interop.PowerPoint
{
	public interface PrintRange
	{
	}
}
