// Replacement for iText 5 (com.itextpdf.text.Rectangle) over iTextSharp.LGPLv2.Core: the members the project calls.

namespace com.itextpdf.text
{
	public class Rectangle : java.lang.Object, Element
	{
	}
}
