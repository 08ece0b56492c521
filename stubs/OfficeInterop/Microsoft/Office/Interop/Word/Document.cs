// Stand-in for the Office interop (Microsoft.Office.Interop.Word.Document): a document open in the stand-in Word. Its
// PDF export writes the stand-in's one-page PDF naming the document and its size (PDF/A is not applied).

namespace Microsoft.Office.Interop.Word
{
	public class Document
	{
		private readonly Documents documents;

		private readonly string fullName;

		internal Document(Documents documents, string fullName)
		{
			this.documents = documents;
			this.fullName = fullName;
		}

		public void ExportAsFixedFormat(string OutputFileName, WdExportFormat ExportFormat, bool OpenAfterExport = false, bool UseISO19005_1 = false)
		{
			OfficeInterop.StandInExport.WritePdf("Word", fullName, OutputFileName);
		}

		public void Close(object SaveChanges = null)
		{
			documents.Close(this);
		}
	}
}
