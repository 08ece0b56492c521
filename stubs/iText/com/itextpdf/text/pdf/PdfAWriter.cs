// Replacement for iText 5 (com.itextpdf.text.pdf.PdfAWriter) over iTextSharp.LGPLv2.Core: a writer of PDF/A, whose
// XMP packet identifies the part and conformance level, and whose output intent is a PDF/A one. What PDF/A asks of
// the content (embedded fonts, no encryption) is the caller's to keep.

namespace com.itextpdf.text.pdf
{
	public class PdfAWriter : PdfWriter
	{
		private readonly PdfAConformanceLevel conformanceLevel;

		/// <summary>Class initialization hook the converted subclasses call.</summary>
		public static void __clinit()
		{
		}

		public PdfAWriter(PdfDocument document, java.io.OutputStream os, PdfAConformanceLevel conformanceLevel)
			: base(document, os)
		{
			this.conformanceLevel = conformanceLevel;
			setPdfA();
			createXmpMetadata();
		}

		internal override PdfAConformanceLevel getConformanceLevel()
		{
			return conformanceLevel;
		}
	}
}
