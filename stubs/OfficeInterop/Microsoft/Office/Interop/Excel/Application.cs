// Stand-in for the Office interop (Microsoft.Office.Interop.Excel.Application): an Excel program, with the settings
// and workbooks the Excel output builder uses. ApplicationClass is the stand-in program.

using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
	public interface Application
	{
		MsoFeatureInstall FeatureInstall { get; set; }

		bool DisplayAlerts { get; set; }

		bool AskToUpdateLinks { get; set; }

		bool AlertBeforeOverwriting { get; set; }

		bool EnableLargeOperationAlert { get; set; }

		bool Interactive { get; set; }

		bool EnableEvents { get; set; }

		bool ScreenUpdating { get; set; }

		Workbooks Workbooks { get; }

		/// <summary>The workbook last opened or activated (null when none is open).</summary>
		Workbook ActiveWorkbook { get; }

		void Quit();
	}
}
