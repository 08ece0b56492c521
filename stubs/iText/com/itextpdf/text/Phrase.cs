// Replacement for iText 5 (com.itextpdf.text.Phrase) over iTextSharp.LGPLv2.Core: the members the project calls.

namespace com.itextpdf.text
{
	public class Phrase : java.util.ArrayList, Element
	{
	}
}
