// Replacement for iText 5 (com.itextpdf.text.pdf.PdfAConformanceLevel) over iTextSharp.LGPLv2.Core: a part and
// conformance level of PDF/A.

namespace com.itextpdf.text.pdf
{
	public sealed class PdfAConformanceLevel : java.lang.Object
	{
		public static readonly PdfAConformanceLevel PDF_A_3A = new PdfAConformanceLevel("3", "A");

		private readonly string part;
		private readonly string conformance;

		private PdfAConformanceLevel(string part, string conformance)
		{
			this.part = part;
			this.conformance = conformance;
		}

		public string getPart()
		{
			return part;
		}

		public string getConformance()
		{
			return conformance;
		}
	}
}
