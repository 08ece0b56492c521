// Replacement for iText 5 (com.itextpdf.text.pdf.PdfImportedPage) over iTextSharp.LGPLv2.Core: a page of another
// PDF, drawn as a template.

using I = iTextSharp.text.pdf;

namespace com.itextpdf.text.pdf
{
	public class PdfImportedPage : PdfTemplate
	{
		internal PdfImportedPage(I.PdfImportedPage page, PdfWriter writer)
			: base(page, writer)
		{
		}
	}
}
