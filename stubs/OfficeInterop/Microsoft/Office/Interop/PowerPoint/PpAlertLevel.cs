// Stand-in for the Office interop (Microsoft.Office.Interop.PowerPoint.PpAlertLevel): which alerts PowerPoint shows; the value the builder sets.

namespace Microsoft.Office.Interop.PowerPoint
{
	public enum PpAlertLevel
	{
		ppAlertsNone,
	}
}
