// Replacement for iText 5 (com.itextpdf.text.pdf.PdfString) over iTextSharp.LGPLv2.Core: a PDF text string.

using I = iTextSharp.text.pdf;

namespace com.itextpdf.text.pdf
{
	public class PdfString : PdfObject
	{
		internal PdfString(I.PdfString s)
			: base(s)
		{
		}

		public PdfString(string value)
			: base(new I.PdfString(value, I.PdfObject.TEXT_UNICODE))
		{
		}

		public override string toString()
		{
			return ((I.PdfString)inner).ToUnicodeString();
		}
	}
}
