/*
 * Builds a PDF/A writer backed by an ObterenPdfDocument instead of iText's stock PdfDocument.
 * getInstance creates that document and registers it as a listener on the caller's Document, so
 * document events reach it. It then constructs the writer over the document and links the writer
 * back into it. getObterenPdfDocument later returns that same object, cast from the inherited pdf
 * field.
 */
namespace net.obteren.format.pdf
{
	[IKVM.Attributes.Implements(new string[] { "net.obteren.format.pdf.IObterenPdfWriter" })]
	public class ObterenPdfAWriter : com.itextpdf.text.pdf.PdfAWriter, IObterenPdfWriter
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void __clinit()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 172, 102, 103, 105, 103 })]
		[IKVM.Attributes.Throws(new string[] { "com.itextpdf.text.DocumentException" })]
		public static ObterenPdfAWriter getInstance(com.itextpdf.text.Document document, java.io.OutputStream os, com.itextpdf.text.pdf.PdfAConformanceLevel conformanceLevel)
		{
			com.itextpdf.text.pdf.ObterenPdfDocument newpdf = new com.itextpdf.text.pdf.ObterenPdfDocument();
			document.addDocListener(newpdf);
			ObterenPdfAWriter writer = new ObterenPdfAWriter(newpdf, os, conformanceLevel);
			// Completes the two-way link: the writer already holds newpdf from its constructor,
			// and addWriter gives newpdf the writer.
			newpdf.addWriter(writer);
			return writer;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 168, 107 })]
		public ObterenPdfAWriter(com.itextpdf.text.pdf.PdfDocument document, java.io.OutputStream os, com.itextpdf.text.pdf.PdfAConformanceLevel conformanceLevel)
			: base(document, os, conformanceLevel)
		{
		}

		[IKVM.Attributes.LineNumberTable((ushort)38)]
		public virtual com.itextpdf.text.pdf.ObterenPdfDocument getObterenPdfDocument()
		{
			// The cast succeeds only when the writer was built over an ObterenPdfDocument, as
			// getInstance does. A writer made through the public constructor with a plain
			// PdfDocument throws InvalidCastException here.
			return (com.itextpdf.text.pdf.ObterenPdfDocument)pdf;
		}

		[IKVM.Attributes.HideFromJava]
		static ObterenPdfAWriter()
		{
			com.itextpdf.text.pdf.PdfAWriter.__clinit();
		}
	}
}
