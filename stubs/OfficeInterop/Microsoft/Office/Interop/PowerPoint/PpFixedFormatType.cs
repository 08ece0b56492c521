// Stand-in for the Office interop (Microsoft.Office.Interop.PowerPoint.PpFixedFormatType): the fixed format of an export; the stand-in writes PDF.

namespace Microsoft.Office.Interop.PowerPoint
{
	public enum PpFixedFormatType
	{
		ppFixedFormatTypePDF,
	}
}
