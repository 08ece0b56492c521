// Replacement for iText 5 (com.itextpdf.text.Paragraph) over iTextSharp.LGPLv2.Core: a phrase with an alignment,
// laid out over as many lines as it needs.

namespace com.itextpdf.text
{
	public class Paragraph : Phrase
	{
		private int alignment = -1;
		private AccessibleElementId id;
		private pdf.PdfName role = pdf.PdfName.ahoo;

		public Paragraph()
		{
		}

		public virtual int getAlignment()
		{
			return alignment;
		}

		public virtual void setAlignment(int alignment)
		{
			this.alignment = alignment;
		}

		public virtual AccessibleElementId getId()
		{
			if (id == null)
				id = new AccessibleElementId();
			return id;
		}

		public virtual void setId(AccessibleElementId id)
		{
			this.id = id;
		}

		/// <summary>The structure type of the paragraph in a tagged document (P); null leaves it untagged.</summary>
		public virtual pdf.PdfName getRole()
		{
			return role;
		}

		public virtual void setRole(pdf.PdfName role)
		{
			this.role = role;
		}
	}
}
