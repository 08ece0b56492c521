// Replacement for iText 5 (com.itextpdf.text.pdf.PdfAnnotation) over iTextSharp.LGPLv2.Core: an annotation of a
// page (links and form fields).

using I = iTextSharp.text.pdf;

namespace com.itextpdf.text.pdf
{
	public class PdfAnnotation : PdfDictionary
	{
		internal PdfAnnotation(I.PdfAnnotation annotation)
			: base(annotation)
		{
		}

		internal I.PdfAnnotation annotation
		{
			get { return (I.PdfAnnotation)inner; }
		}
	}
}
