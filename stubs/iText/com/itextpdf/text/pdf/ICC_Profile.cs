// Replacement for iText 5 (com.itextpdf.text.pdf.ICC_Profile) over iTextSharp.LGPLv2.Core: the members the project calls.

namespace com.itextpdf.text.pdf
{
	public class ICC_Profile : java.lang.Object
	{
	}
}
