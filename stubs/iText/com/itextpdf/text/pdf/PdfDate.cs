// Replacement for iText 5 (com.itextpdf.text.pdf.PdfDate) over iTextSharp.LGPLv2.Core: a PDF date string.

using I = iTextSharp.text.pdf;

namespace com.itextpdf.text.pdf
{
	public class PdfDate : PdfString
	{
		/// <summary>The current date and time.</summary>
		public PdfDate()
			: base(new I.PdfDate())
		{
		}
	}
}
