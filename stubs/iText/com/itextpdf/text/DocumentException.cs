// Replacement for iText 5 (com.itextpdf.text.DocumentException) over iTextSharp.LGPLv2.Core: a failure to build
// the document.

namespace com.itextpdf.text
{
	public class DocumentException : java.lang.Exception
	{
		public DocumentException(string message)
			: base(message)
		{
		}
	}
}
