// Stand-in for the Office interop (Microsoft.Office.Core.MsoTriState): a three-state Office setting; the values the builders use.

namespace Microsoft.Office.Core
{
	public enum MsoTriState
	{
		msoTrue,
		msoFalse,
	}
}
