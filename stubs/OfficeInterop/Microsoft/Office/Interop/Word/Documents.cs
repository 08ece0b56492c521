// Stand-in for the Office interop (Microsoft.Office.Interop.Word.Documents): the open documents of the stand-in Word.
// Open takes the file name and ignores the other options; the file must exist.

using System.Collections.Generic;

namespace Microsoft.Office.Interop.Word
{
	public class Documents
	{
		private readonly List<Document> open = new List<Document>();

		internal Documents()
		{
		}

		public Document Open(object FileName, object ConfirmConversions, object ReadOnly, object AddToRecentFiles, object PasswordDocument,
			object PasswordTemplate, object Revert, object WritePasswordDocument, object WritePasswordTemplate, object Format, object Encoding,
			object Visible, object OpenAndRepair, object DocumentDirection, object NoEncodingDialog, object XMLTransform)
		{
			Document document = new Document(this, OfficeInterop.StandInExport.Existing((string)FileName));
			open.Add(document);
			return document;
		}

		internal void Close(Document document)
		{
			open.Remove(document);
		}

		internal void CloseAll()
		{
			open.Clear();
		}
	}
}
