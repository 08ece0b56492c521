// Stand-in for the Office interop (Microsoft.Office.Interop.Excel.ApplicationClass): a new Excel program. It keeps the
// settings it is given (they change nothing) and the workbooks it opens; it starts with Excel's default settings.

using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
	public class ApplicationClass : Application
	{
		private readonly Workbooks workbooks;

		public ApplicationClass()
		{
			workbooks = new Workbooks(this);
			DisplayAlerts = AskToUpdateLinks = AlertBeforeOverwriting = EnableLargeOperationAlert = Interactive = EnableEvents = ScreenUpdating = true;
		}

		public MsoFeatureInstall FeatureInstall { get; set; }

		public bool DisplayAlerts { get; set; }

		public bool AskToUpdateLinks { get; set; }

		public bool AlertBeforeOverwriting { get; set; }

		public bool EnableLargeOperationAlert { get; set; }

		public bool Interactive { get; set; }

		public bool EnableEvents { get; set; }

		public bool ScreenUpdating { get; set; }

		public Workbooks Workbooks => workbooks;

		public Workbook ActiveWorkbook { get; internal set; }

		/// <summary>Ends the program: its workbooks are closed.</summary>
		public void Quit()
		{
			workbooks.CloseAll();
		}
	}
}
