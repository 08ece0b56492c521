// Replacement for iText 5 (com.itextpdf.text.pdf.PdfTemplate) over iTextSharp.LGPLv2.Core: the members the project calls.

namespace com.itextpdf.text.pdf
{
	public class PdfTemplate : PdfContentByte
	{
	}
}
