// Stand-in for the Office interop (Microsoft.Office.Interop.PowerPoint.Application): a PowerPoint program, with the
// settings and presentations the PowerPoint output builder uses. ApplicationClass is the stand-in program.

using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
	public interface Application
	{
		PpAlertLevel DisplayAlerts { get; set; }

		MsoFeatureInstall FeatureInstall { get; set; }

		bool DisplayDocumentInformationPanel { get; set; }

		MsoTriState Visible { get; set; }

		MsoAutomationSecurity AutomationSecurity { get; set; }

		Presentations Presentations { get; }

		void Quit();
	}
}
