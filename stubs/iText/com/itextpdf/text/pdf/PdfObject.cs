// Replacement for iText 5 (com.itextpdf.text.pdf.PdfObject) over iTextSharp.LGPLv2.Core: a PDF object; each
// instance holds the iTextSharp object that is written, and objects read back are wrapped again as views of it.

using I = iTextSharp.text.pdf;

namespace com.itextpdf.text.pdf
{
	public class PdfObject : java.lang.Object
	{
		internal I.PdfObject inner;

		internal PdfObject(I.PdfObject inner)
		{
			this.inner = inner;
		}

		public override string toString()
		{
			return inner == null ? "null" : inner.ToString();
		}

		/// <summary>The object read from a dictionary as the project's type: names come back as the
		/// project's shared instances, so that they compare by reference as the callers do.</summary>
		internal static PdfObject wrap(I.PdfObject o)
		{
			if (o == null)
				return null;
			if (o is I.PdfName n)
				return PdfName.intern(n);
			if (o is I.PdfString s)
				return new PdfString(s);
			if (o is I.PdfNumber num)
				return new PdfNumber(num);
			if (o is I.PdfDictionary d)
				return new PdfDictionary(d);
			if (o is I.PdfIndirectReference r)
			{
				I.PdfObject direct = I.PdfReader.GetPdfObject(r);
				return direct == null || direct is I.PdfIndirectReference ? new PdfObject(r) : wrap(direct);
			}
			return new PdfObject(o);
		}
	}
}
