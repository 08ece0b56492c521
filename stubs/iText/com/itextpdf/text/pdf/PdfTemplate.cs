// Replacement for iText 5 (com.itextpdf.text.pdf.PdfTemplate) over iTextSharp.LGPLv2.Core: content of its own size
// (a form XObject) drawn where and as often as the page asks; its Java 2D drawing (createGraphics) is painted on a
// picture of the template's size, at 4 pixels a point, that fills the template; in a tagged document it keeps its
// role, identity and accessibility attributes.

using I = iTextSharp.text.pdf;

namespace com.itextpdf.text.pdf
{
	public class PdfTemplate : PdfContentByte
	{
		/// <summary>Pixels of the Java 2D picture per point.</summary>
		private const int RESOLUTION = 4;

		private PdfName role;
		private AccessibleElementId id;
		private java.util.HashMap accessibleAttributes;
		private java.awt.image.BufferedImage drawing;

		internal PdfTemplate(I.PdfTemplate template, PdfWriter writer)
			: base(template, writer)
		{
		}

		internal I.PdfTemplate template
		{
			get { return (I.PdfTemplate)cb; }
		}

		/// <summary>A Java 2D graphics over the template, in points from its top left corner.</summary>
		public virtual java.awt.Graphics2D createGraphics(float width, float height)
		{
			flushGraphics();
			drawing = new java.awt.image.BufferedImage(global::System.Math.Max(1, (int)global::System.Math.Ceiling(width * RESOLUTION)), global::System.Math.Max(1, (int)global::System.Math.Ceiling(height * RESOLUTION)), java.awt.image.BufferedImage.TYPE_INT_ARGB);
			java.awt.Graphics2D g = drawing.createGraphics();
			g.scale(RESOLUTION, RESOLUTION);
			return g;
		}

		/// <summary>Puts what was drawn through createGraphics into the template.</summary>
		internal void flushGraphics()
		{
			if (drawing == null)
				return;
			java.io.ByteArrayOutputStream png = new java.io.ByteArrayOutputStream();
			javax.imageio.ImageIO.write(drawing, "png", png);
			drawing = null;
			iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(png.toByteArray());
			template.AddImage(image, template.Width, 0, 0, template.Height, 0, 0);
		}

		public virtual float getWidth()
		{
			return template.Width;
		}

		public virtual float getHeight()
		{
			return template.Height;
		}

		public virtual PdfName getRole()
		{
			return role;
		}

		public virtual void setRole(PdfName role)
		{
			this.role = role;
		}

		public virtual AccessibleElementId getId()
		{
			if (id == null)
				id = new AccessibleElementId();
			return id;
		}

		public virtual PdfObject getAccessibleAttribute(PdfName key)
		{
			return accessibleAttributes == null ? null : (PdfObject)accessibleAttributes.get(key);
		}

		public virtual void setAccessibleAttribute(PdfName key, PdfObject value)
		{
			if (accessibleAttributes == null)
				accessibleAttributes = new java.util.HashMap();
			accessibleAttributes.put(key, value);
		}

		/// <summary>The alternative text set (as /Alt or as the expansion text /E), or null.</summary>
		internal PdfObject getAlternativeText()
		{
			return getAccessibleAttribute(PdfName.agxe) ?? getAccessibleAttribute(PdfName.E);
		}
	}
}
