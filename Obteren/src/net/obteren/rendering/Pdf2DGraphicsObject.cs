/*
 * Wraps a PDF template of the given size in a Java2D graphics context, records that context's
 * starting transform as the unscaled one, and passes the context to the scalable base class.
 */
namespace net.obteren.rendering
{
	public class Pdf2DGraphicsObject : Scalable2DObject
	{
		private readonly com.itextpdf.text.pdf.PdfTemplate template;

		public Pdf2DGraphicsObject(int width, int height, com.itextpdf.text.pdf.PdfContentByte cb) : base(width, height)
		{
			template = cb.createTemplate(width, height);
			// Drawing done through this context goes into the template, which getTemplate returns.
			graphics = template.createGraphics(width, height);
			initializeClass(width, height, graphics);
		}

		public override void dispose()
		{
			if (graphics != null)
			{
				graphics.dispose();
			}
		}

		public virtual com.itextpdf.text.pdf.PdfTemplate getTemplate()
		{
			return template;
		}

		private void initializeClass(int width, int height, java.awt.Graphics2D graphics2D)
		{
			unscaledTransform = graphics2D.getTransform();
			initializeBaseClass(width, height, graphics2D, null);
		}
	}
}
