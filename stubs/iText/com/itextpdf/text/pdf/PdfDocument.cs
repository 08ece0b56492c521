// Replacement for iText 5 (com.itextpdf.text.pdf.PdfDocument) over iTextSharp.LGPLv2.Core: what a writer keeps of
// the document it writes: the structure elements of a tagged document by the identity of what they tag (the top
// element, /Document, under the document's own identity), and the annotations put on the current page.

using I = iTextSharp.text.pdf;

namespace com.itextpdf.text.pdf
{
	public class PdfDocument : Document
	{
		/// <summary>The document this one listens to.</summary>
		internal Document document;

		protected internal PdfWriter writer;

		/// <summary>AccessibleElementId to PdfStructureElement.</summary>
		protected internal java.util.Map structElements = new java.util.HashMap();

		/// <summary>The annotations (links, form fields) of the current page.</summary>
		protected internal java.util.ArrayList annotations = new java.util.ArrayList();

		public PdfDocument()
		{
		}

		public virtual void addWriter(PdfWriter writer)
		{
			this.writer = writer;
		}

		public virtual void saveStructElement(AccessibleElementId id, PdfStructureElement element)
		{
			structElements.put(id, element);
		}

		public virtual PdfStructureElement getStructElement(AccessibleElementId id)
		{
			return (PdfStructureElement)structElements.get(id);
		}

		internal void addAnnotation(PdfAnnotation annotation)
		{
			annotations.add(annotation);
		}

		internal void setLanguage(string language)
		{
			if (writer != null)
				writer.setLanguage(language);
		}

		internal void beforeOpen()
		{
			writer?.beforeOpen(document);
		}

		/// <summary>A tagged document gets its top structure element, /Document.</summary>
		internal void afterOpen()
		{
			if (writer != null && writer.isTagged())
				saveStructElement(getId(), new PdfStructureElement(writer.writer.StructureTreeRoot, PdfName.DOCUMENT, getId()));
		}

		internal void afterNewPage()
		{
			annotations.clear();
		}

		internal void beforeClose()
		{
			writer?.beforeClose(document);
		}
	}
}
