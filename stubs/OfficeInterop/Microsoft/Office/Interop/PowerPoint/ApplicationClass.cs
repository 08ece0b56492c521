// Stand-in for the Office interop (Microsoft.Office.Interop.PowerPoint.ApplicationClass): a new PowerPoint program. It
// keeps the settings it is given (they change nothing; it has no window) and the presentations it opens.

using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
	public class ApplicationClass : Application
	{
		private readonly Presentations presentations = new Presentations();

		public PpWindowState WindowState { get; set; }

		public PpAlertLevel DisplayAlerts { get; set; }

		public MsoFeatureInstall FeatureInstall { get; set; }

		public bool DisplayDocumentInformationPanel { get; set; }

		public MsoTriState Visible { get; set; }

		public MsoAutomationSecurity AutomationSecurity { get; set; }

		public Presentations Presentations => presentations;

		/// <summary>Ends the program: its presentations are closed.</summary>
		public void Quit()
		{
			presentations.CloseAll();
		}
	}
}
