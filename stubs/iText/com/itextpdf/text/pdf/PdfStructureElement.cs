// Replacement for iText 5 (com.itextpdf.text.pdf.PdfStructureElement) over iTextSharp.LGPLv2.Core: an element of
// the structure tree of a tagged document, under its parent element. Marked content on a page joins it through
// PdfContentByte.beginMarkedContentSequence; its attributes go to its attribute dictionary (/A).

using System.Runtime.Serialization;
using I = iTextSharp.text.pdf;

namespace com.itextpdf.text.pdf
{
	public class PdfStructureElement : PdfDictionary
	{
		private static readonly PdfName ATTRIBUTES = new PdfName("A");

		private readonly AccessibleElementId elementId;

		/// <summary>Class initialization hook the converted subclasses call.</summary>
		public static void __clinit()
		{
		}

		/// <summary>An element of type <paramref name="structureType"/> appended to the kids of
		/// <paramref name="parent"/>, a structure element of the same document.</summary>
		public PdfStructureElement(PdfDictionary parent, PdfName structureType, AccessibleElementId elementId)
			: base(new I.PdfStructureElement(parentOf(parent), structureType.name))
		{
			this.elementId = elementId;
		}

		/// <summary>The top element, under the structure tree root of the writer.</summary>
		internal PdfStructureElement(I.PdfStructureTreeRoot root, PdfName structureType, AccessibleElementId elementId)
			: base(new I.PdfStructureElement(root, structureType.name))
		{
			this.elementId = elementId;
		}

		protected PdfStructureElement(SerializationInfo info, StreamingContext context)
			: base((I.PdfDictionary)null)
		{
		}

		private static I.PdfStructureElement parentOf(PdfDictionary parent)
		{
			if (!(parent is PdfStructureElement))
				throw new java.lang.IllegalArgumentException("The parent of a structure element must be a structure element.");
			return ((PdfStructureElement)parent).element;
		}

		internal I.PdfStructureElement element
		{
			get { return (I.PdfStructureElement)inner; }
		}

		public virtual PdfName getStructureType()
		{
			return (PdfName)get(PdfName.ahsx);
		}

		/// <summary>Sets an attribute in the element's attribute dictionary.</summary>
		public virtual void setAttribute(PdfName name, PdfObject value)
		{
			I.PdfDictionary attributes = element.GetAsDict(ATTRIBUTES.name);
			if (attributes == null)
			{
				attributes = new I.PdfDictionary();
				element.Put(ATTRIBUTES.name, attributes);
			}
			if (value == null)
				attributes.Remove(name.name);
			else
				attributes.Put(name.name, value.inner);
		}
	}
}
