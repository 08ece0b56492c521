// Stand-in for the Office interop (Microsoft.Office.Core.MsoAutomationSecurity): the macro security of a document opened by a program; the value the builders set.

namespace Microsoft.Office.Core
{
	public enum MsoAutomationSecurity
	{
		msoAutomationSecurityLow,
	}
}
