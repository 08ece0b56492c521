// Replacement for iText 5 (com.itextpdf.text.Image) over iTextSharp.LGPLv2.Core: the members the project calls.

namespace com.itextpdf.text
{
	public class Image : Rectangle
	{
	}
}
