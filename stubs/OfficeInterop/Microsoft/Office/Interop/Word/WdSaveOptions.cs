// Stand-in for the Office interop (Microsoft.Office.Interop.Word.WdSaveOptions): whether a closed document is saved; the stand-in saves nothing.

namespace Microsoft.Office.Interop.Word
{
	public enum WdSaveOptions
	{
		wdDoNotSaveChanges,
	}
}
