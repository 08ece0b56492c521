namespace com.itextpdf.text.pdf
{
	/// <summary>
	/// The document of the engine's PDF writers (ObterenPdfWriter, ObterenPdfAWriter): gives the PDF/UA output
	/// builder the structure elements it saves by the identity of what they tag, the top element under the
	/// document's own identity, and the annotations of the current page.
	/// </summary>
	public class ObterenPdfDocument : PdfDocument
	{
		public ObterenPdfDocument()
		{
		}

		public virtual void savePdfStructElement(AccessibleElementId id, PdfStructureElement element)
		{
			saveStructElement(id, element);
		}

		public virtual PdfStructureElement getPdfStructElement(AccessibleElementId id)
		{
			return getStructElement(id);
		}

		public virtual java.util.ArrayList getAnnotations()
		{
			return annotations;
		}
	}
}
