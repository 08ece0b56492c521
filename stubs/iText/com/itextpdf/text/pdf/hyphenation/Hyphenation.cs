// Replacement for iText 5 (com.itextpdf.text.pdf.hyphenation.Hyphenation) over iTextSharp.LGPLv2.Core: the members the project calls.

namespace com.itextpdf.text.pdf.hyphenation
{
	public class Hyphenation : java.lang.Object
	{
	}
}
