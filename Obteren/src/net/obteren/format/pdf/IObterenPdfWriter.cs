namespace net.obteren.format.pdf
{
	using ObterenPdfDocument = com.itextpdf.text.pdf.ObterenPdfDocument;

    /// <summary>
    /// Adds a method for access, to where we can then set attributes on the underlying PdfDoc.
    /// </summary>
    public interface IObterenPdfWriter
    {
        /// <summary>
        /// Gives direct access to the underlying PDF document so attributes can be set on it.
        /// </summary>
        ObterenPdfDocument getObterenPdfDocument();
    }

}
