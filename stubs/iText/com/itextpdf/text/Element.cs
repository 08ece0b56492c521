// Replacement for iText 5 (com.itextpdf.text.Element) over iTextSharp.LGPLv2.Core: the members the project calls.

namespace com.itextpdf.text
{
	public interface Element
	{
	}
}
