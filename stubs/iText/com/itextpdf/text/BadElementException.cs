// Replacement for iText 5 (com.itextpdf.text.BadElementException) over iTextSharp.LGPLv2.Core: the members the project calls.

namespace com.itextpdf.text
{
	public class BadElementException : DocumentException
	{
	}
}
