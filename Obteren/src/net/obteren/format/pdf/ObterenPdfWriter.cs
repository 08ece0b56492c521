/*
 * Builds a plain PdfWriter backed by an ObterenPdfDocument, in the same way as the PDF/A writer
 * but without a conformance level. getInstance creates the document, subscribes it to the caller's
 * Document, constructs the writer over it and links the writer back. getObterenPdfDocument returns
 * that document from the inherited pdf field.
 */
namespace net.obteren.format.pdf
{
	[IKVM.Attributes.Implements(new string[] { "net.obteren.format.pdf.IObterenPdfWriter" })]
	public class ObterenPdfWriter : com.itextpdf.text.pdf.PdfWriter, IObterenPdfWriter
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void __clinit()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 171, 102, 103, 104, 103 })]
		[IKVM.Attributes.Throws(new string[] { "com.itextpdf.text.DocumentException" })]
		public static ObterenPdfWriter getInstance(com.itextpdf.text.Document document, java.io.OutputStream os)
		{
			com.itextpdf.text.pdf.ObterenPdfDocument newpdf = new com.itextpdf.text.pdf.ObterenPdfDocument();
			document.addDocListener(newpdf);
			ObterenPdfWriter writer = new ObterenPdfWriter(newpdf, os);
			// The writer got newpdf in its constructor, and this hands the writer to newpdf so
			// each side refers to the other.
			newpdf.addWriter(writer);
			return writer;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 167, 106 })]
		public ObterenPdfWriter(com.itextpdf.text.pdf.PdfDocument document, java.io.OutputStream os)
			: base(document, os)
		{
		}

		[IKVM.Attributes.LineNumberTable((ushort)37)]
		public virtual com.itextpdf.text.pdf.ObterenPdfDocument getObterenPdfDocument()
		{
			// Valid only for writers built over an ObterenPdfDocument. With any other PdfDocument
			// passed to the public constructor, the cast throws.
			return (com.itextpdf.text.pdf.ObterenPdfDocument)pdf;
		}

		[IKVM.Attributes.HideFromJava]
		static ObterenPdfWriter()
		{
			com.itextpdf.text.pdf.PdfWriter.__clinit();
		}
	}
}
