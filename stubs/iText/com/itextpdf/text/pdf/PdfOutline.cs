// Replacement for iText 5 (com.itextpdf.text.pdf.PdfOutline) over iTextSharp.LGPLv2.Core: an entry of the
// document's outline (bookmarks).

using I = iTextSharp.text.pdf;

namespace com.itextpdf.text.pdf
{
	public class PdfOutline : PdfDictionary
	{
		internal PdfOutline(I.PdfOutline outline)
			: base(outline)
		{
		}

		/// <summary>An entry under <paramref name="parent"/>, open, that goes to <paramref name="destination"/>.</summary>
		public PdfOutline(PdfOutline parent, PdfDestination destination, string title)
			: base(new I.PdfOutline(parent.outline, destination.destination, title ?? ""))
		{
		}

		internal I.PdfOutline outline
		{
			get { return (I.PdfOutline)inner; }
		}
	}
}
