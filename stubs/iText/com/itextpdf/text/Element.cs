// Replacement for iText 5 (com.itextpdf.text.Element) over iTextSharp.LGPLv2.Core: what a phrase holds (chunks).

namespace com.itextpdf.text
{
	public interface Element
	{
	}
}
