// Replacement for iText 5 (com.itextpdf.text.pdf.PdfAnnotation) over iTextSharp.LGPLv2.Core: the members the project calls.

namespace com.itextpdf.text.pdf
{
	public class PdfAnnotation : PdfDictionary
	{
	}
}
