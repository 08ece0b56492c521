// Stand-in for the Office interop (Microsoft.Office.Interop.Word.WdAlertLevel): which alerts Word shows; the value the builder sets.

namespace Microsoft.Office.Interop.Word
{
	public enum WdAlertLevel
	{
		wdAlertsNone,
	}
}
