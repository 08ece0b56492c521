// Stand-in for the Office interop (Microsoft.Office.Interop.PowerPoint.PpWindowState): the state of PowerPoint's window; the stand-in has no window.

namespace Microsoft.Office.Interop.PowerPoint
{
	public enum PpWindowState
	{
		ppWindowMaximized,
	}
}
