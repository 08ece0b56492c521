// Replacement for iText 5 (com.itextpdf.text.pdf.PdfNumber) over iTextSharp.LGPLv2.Core: a PDF number.

using I = iTextSharp.text.pdf;

namespace com.itextpdf.text.pdf
{
	public class PdfNumber : PdfObject
	{
		internal PdfNumber(I.PdfNumber n)
			: base(n)
		{
		}

		public PdfNumber(int value)
			: base(new I.PdfNumber(value))
		{
		}

		public PdfNumber(float value)
			: base(new I.PdfNumber(value))
		{
		}
	}
}
