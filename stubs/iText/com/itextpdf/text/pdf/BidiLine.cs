// Replacement for iText 5 (com.itextpdf.text.pdf.BidiLine) over iTextSharp.LGPLv2.Core: the members the project calls.

namespace com.itextpdf.text.pdf
{
	public class BidiLine : java.lang.Object
	{
	}
}
