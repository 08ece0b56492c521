// Replacement for iText 5 (com.itextpdf.text.Font) over iTextSharp.LGPLv2.Core: the members the project calls.

namespace com.itextpdf.text
{
	public class Font : java.lang.Object
	{
	}
}
