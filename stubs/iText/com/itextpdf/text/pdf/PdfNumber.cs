// Replacement for iText 5 (com.itextpdf.text.pdf.PdfNumber) over iTextSharp.LGPLv2.Core: the members the project calls.

namespace com.itextpdf.text.pdf
{
	public class PdfNumber : PdfObject
	{
	}
}
