// Replacement for iText 5 (com.itextpdf.text.pdf.PdfContentByte) over iTextSharp.LGPLv2.Core: the content of a page
// (or of a template): paths, colours, text, images, templates, links and destinations, and the marked content
// that ties the content of a tagged document to its structure elements or marks it as an artifact.

using I = iTextSharp.text.pdf;

namespace com.itextpdf.text.pdf
{
	public class PdfContentByte : java.lang.Object
	{
		public const int LINE_CAP_BUTT = 0;
		public const int TEXT_RENDER_MODE_FILL_STROKE = 2;

		internal readonly I.PdfContentByte cb;
		internal readonly PdfWriter writer;
		private bool suppressTagging;

		internal PdfContentByte(I.PdfContentByte cb, PdfWriter writer)
		{
			this.cb = cb;
			this.writer = writer;
		}

		// Tagging.

		/// <summary>Whether the content written next is tagged on its own (chunks, figures).</summary>
		internal bool isTagging()
		{
			return writer != null && writer.isTagged() && !suppressTagging;
		}

		/// <summary>Stops (or resumes) the tagging of the content written next; the content of artifacts is not
		/// tagged.</summary>
		public virtual void setSuppressTagging(bool suppress)
		{
			suppressTagging = suppress;
		}

		/// <summary>Opens marked content that belongs to <paramref name="element"/>: the content is given the next
		/// marked-content id of the page, and the element points at it.</summary>
		public virtual void beginMarkedContentSequence(PdfStructureElement element)
		{
			cb.BeginMarkedContentSequence(element.element);
		}

		/// <summary>Opens marked content of <paramref name="tag"/> alone, with an empty property list: iTextSharp's form
		/// with the name only does not count what it opens, so the end would throw.</summary>
		public virtual void beginMarkedContentSequence(PdfName tag)
		{
			cb.BeginMarkedContentSequence(tag.name, new I.PdfDictionary(), true);
		}

		public virtual void beginMarkedContentSequence(PdfName tag, PdfDictionary properties, bool inline)
		{
			cb.BeginMarkedContentSequence(tag.name, properties == null ? null : properties.dict, inline);
		}

		public virtual void endMarkedContentSequence()
		{
			cb.EndMarkedContentSequence();
		}

		/// <summary>Opens the marked content of an element of a tagged document; nothing for no element.</summary>
		public virtual void openMCBlock(object element)
		{
		}

		/// <summary>The structure element that the content of <paramref name="id"/> joins: the one saved for it,
		/// else a new one of <paramref name="role"/> under the top element.</summary>
		internal PdfStructureElement structureElementFor(AccessibleElementId id, PdfName role)
		{
			PdfDocument pdf = writer.getPdfDocument();
			PdfStructureElement element = pdf.getStructElement(id);
			if (element == null)
			{
				PdfStructureElement top = pdf.getStructElement(pdf.getId());
				if (top == null)
					return null;
				element = new PdfStructureElement(top, role, id);
				pdf.saveStructElement(id, element);
			}
			return element;
		}

		// Paths and colours.

		public virtual void saveState()
		{
			cb.SaveState();
		}

		public virtual void restoreState()
		{
			cb.RestoreState();
		}

		public virtual void moveTo(float x, float y)
		{
			cb.MoveTo(x, y);
		}

		public virtual void lineTo(float x, float y)
		{
			cb.LineTo(x, y);
		}

		public virtual void rectangle(float x, float y, float w, float h)
		{
			cb.Rectangle(x, y, w, h);
		}

		public virtual void closePath()
		{
			cb.ClosePath();
		}

		public virtual void newPath()
		{
			cb.NewPath();
		}

		public virtual void stroke()
		{
			cb.Stroke();
		}

		public virtual void fillStroke()
		{
			cb.FillStroke();
		}

		public virtual void clip()
		{
			cb.Clip();
		}

		public virtual void setLineWidth(float width)
		{
			cb.SetLineWidth(width);
		}

		public virtual void setLineDash(float phase)
		{
			cb.SetLineDash(phase);
		}

		public virtual void setLineDash(float unitsOn, float unitsOff, float phase)
		{
			cb.SetLineDash(unitsOn, unitsOff, phase);
		}

		public virtual void setRGBColorFill(int red, int green, int blue)
		{
			cb.SetRgbColorFill(red, green, blue);
		}

		public virtual void setRGBColorStroke(int red, int green, int blue)
		{
			cb.SetRgbColorStroke(red, green, blue);
		}

		// Text.

		public virtual void beginText()
		{
			cb.BeginText();
		}

		public virtual void endText()
		{
			cb.EndText();
		}

		public virtual void setFontAndSize(BaseFont font, float size)
		{
			cb.SetFontAndSize(font.font, size);
		}

		/// <summary>Shows <paramref name="text"/> at (x, y), aligned and rotated about that point (inside
		/// beginText/endText).</summary>
		public virtual void showTextAligned(int alignment, string text, float x, float y, float rotation)
		{
			cb.ShowTextAligned(alignment, text, x, y, rotation);
		}

		// Images and templates.

		/// <summary>Draws the image at its absolute position and scaled size; in a tagged document the image learns
		/// its bounding box.</summary>
		public virtual void addImage(Image image)
		{
			try
			{
				cb.AddImage(image.image);
			}
			catch (iTextSharp.text.DocumentException e)
			{
				throw new DocumentException(e.Message);
			}
			if (writer != null && writer.isTagged())
			{
				float x = image.getAbsoluteX(), y = image.getAbsoluteY();
				image.setAccessibleAttribute(PdfName.agyi, new PdfObject(new I.PdfArray(new[] { x, y, x + image.getScaledWidth(), y + image.getScaledHeight() })));
			}
		}

		public virtual PdfTemplate createTemplate(float width, float height)
		{
			return new PdfTemplate(cb.CreateTemplate(width, height), writer);
		}

		public virtual void addTemplate(PdfTemplate template, float x, float y)
		{
			addTemplate(template, 1, 0, 0, 1, x, y);
		}

		/// <summary>Draws the template through the matrix [a b c d e f]. In a tagged document a template with the
		/// artifact role is marked as an artifact, and one with alternative text becomes a figure.</summary>
		public virtual void addTemplate(PdfTemplate template, float a, float b, float c, float d, float e, float f)
		{
			template.flushGraphics();
			PdfStructureElement figure = null;
			bool artifact = false;
			if (isTagging())
			{
				if (PdfName.ARTIFACT.equals(template.getRole()))
					artifact = true;
				else if (template.getAlternativeText() != null)
				{
					figure = structureElementFor(template.getId(), template.getRole() ?? PdfName.ahfl);
					if (figure != null)
						figure.put(PdfName.agxe, template.getAlternativeText());
				}
			}
			if (artifact)
				beginMarkedContentSequence(PdfName.ARTIFACT);
			else if (figure != null)
				cb.BeginMarkedContentSequence(figure.element);
			cb.AddTemplate(template.template, a, b, c, d, e, f);
			if (artifact || figure != null)
				cb.EndMarkedContentSequence();
		}

		// Links and destinations.

		/// <summary>The root of the document's outline.</summary>
		public virtual PdfOutline getRootOutline()
		{
			return new PdfOutline(cb.RootOutline);
		}

		/// <summary>Names a destination, for links and outlines to go to; false when the name is taken.</summary>
		public virtual bool localDestination(string name, PdfDestination destination)
		{
			return cb.LocalDestination(name, destination.destination);
		}

		/// <summary>A link over the rectangle that runs the action.</summary>
		public virtual void setAction(PdfAction action, float llx, float lly, float urx, float ury)
		{
			I.PdfAnnotation annotation = new I.PdfAnnotation(writer.writer, llx, lly, urx, ury, action.action);
			writer.addAnnotation(new PdfAnnotation(annotation));
		}
	}
}
