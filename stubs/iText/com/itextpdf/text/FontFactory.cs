// Replacement for iText 5 (com.itextpdf.text.FontFactory) over iTextSharp.LGPLv2.Core: the members the project calls.

namespace com.itextpdf.text
{
	public class FontFactory : java.lang.Object
	{
	}
}
