// Stand-in for the Office interop (Microsoft.Office.Interop.Word.ApplicationClass): a new Word program. It keeps the
// settings it is given (they change nothing; it has no window) and the documents it opens.

namespace Microsoft.Office.Interop.Word
{
	public class ApplicationClass : Application
	{
		private readonly Documents documents = new Documents();

		public WdAlertLevel DisplayAlerts { get; set; }

		public bool Visible { get; set; }

		public Documents Documents => documents;

		/// <summary>Ends the program: its documents are closed.</summary>
		public void Quit()
		{
			documents.CloseAll();
		}
	}
}
