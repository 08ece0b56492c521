// Replacement for iText 5 (com.itextpdf.text.pdf.PdfReader) over iTextSharp.LGPLv2.Core: the members the project calls.

namespace com.itextpdf.text.pdf
{
	public class PdfReader : java.lang.Object
	{
	}
}
