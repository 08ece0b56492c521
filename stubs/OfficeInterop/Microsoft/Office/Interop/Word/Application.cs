// Stand-in for the Office interop (Microsoft.Office.Interop.Word.Application): a Word program, with the settings and
// documents the Word output builder uses. ApplicationClass is the stand-in program.

namespace Microsoft.Office.Interop.Word
{
	public interface Application
	{
		WdAlertLevel DisplayAlerts { get; set; }

		bool Visible { get; set; }

		Documents Documents { get; }

		void Quit();
	}
}
