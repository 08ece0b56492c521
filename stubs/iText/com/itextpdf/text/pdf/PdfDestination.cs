// Replacement for iText 5 (com.itextpdf.text.pdf.PdfDestination) over iTextSharp.LGPLv2.Core: a destination in
// the document (a position on a page).

using I = iTextSharp.text.pdf;

namespace com.itextpdf.text.pdf
{
	public class PdfDestination : PdfObject
	{
		/// <summary>Left, top and zoom.</summary>
		public const int XYZ = 0;

		public PdfDestination(int type, float left, float top, float zoom)
			: base(new I.PdfDestination(type, left, top, zoom))
		{
		}

		internal I.PdfDestination destination
		{
			get { return (I.PdfDestination)inner; }
		}
	}
}
