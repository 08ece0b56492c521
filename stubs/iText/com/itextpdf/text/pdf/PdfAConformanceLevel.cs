// Replacement for iText 5 (com.itextpdf.text.pdf.PdfAConformanceLevel) over iTextSharp.LGPLv2.Core: a part and
// conformance level of PDF/A.

namespace com.itextpdf.text.pdf
{
	public sealed class PdfAConformanceLevel : java.lang.Object
	{
		public static readonly PdfAConformanceLevel PDF_A_1A = new PdfAConformanceLevel("1", "A");
		public static readonly PdfAConformanceLevel PDF_A_1B = new PdfAConformanceLevel("1", "B");
		public static readonly PdfAConformanceLevel PDF_A_2A = new PdfAConformanceLevel("2", "A");
		public static readonly PdfAConformanceLevel PDF_A_2B = new PdfAConformanceLevel("2", "B");
		public static readonly PdfAConformanceLevel PDF_A_3A = new PdfAConformanceLevel("3", "A");
		public static readonly PdfAConformanceLevel PDF_A_3B = new PdfAConformanceLevel("3", "B");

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
