// Replacement for iText 5 (com.itextpdf.text.pdf.PdfFormField) over iTextSharp.LGPLv2.Core: a form field (an
// annotation of the AcroForm).

using I = iTextSharp.text.pdf;

namespace com.itextpdf.text.pdf
{
	public class PdfFormField : PdfAnnotation
	{
		public const int FF_READ_ONLY = 1;

		internal PdfFormField(I.PdfFormField field)
			: base(field)
		{
		}

		public virtual int setFieldFlags(int flags)
		{
			return ((I.PdfFormField)inner).SetFieldFlags(flags);
		}
	}
}
