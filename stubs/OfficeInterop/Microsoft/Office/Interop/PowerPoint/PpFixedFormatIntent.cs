// Stand-in for the Office interop (Microsoft.Office.Interop.PowerPoint.PpFixedFormatIntent): what an export is meant for; not read by the stand-in.

namespace Microsoft.Office.Interop.PowerPoint
{
	public enum PpFixedFormatIntent
	{
		ppFixedFormatIntentPrint,
	}
}
