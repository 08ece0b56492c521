// Replacement for Apache XML Graphics Commons (org.apache.xmlgraphics.java2d.ps.EPSDocumentGraphics2D): an
// Encapsulated PostScript picture of one page (its bounding box the size given to setupDocument). Its page is
// begun when the document is set up, so the stream holds a readable picture of what was drawn even before
// finish() adds the trailer.

namespace org.apache.xmlgraphics.java2d.ps
{
	public class EPSDocumentGraphics2D : AbstractPSDocumentGraphics2D
	{
		public EPSDocumentGraphics2D(bool textAsShapes)
			: base(textAsShapes)
		{
		}

		public override void setupDocument(java.io.OutputStream stream, int width, int height)
		{
			base.setupDocument(stream, width, height);
			startPage();
		}

		protected internal override string getHeaderLine()
		{
			return "%!PS-Adobe-3.0 EPSF-3.0";
		}

		protected internal override bool isEps()
		{
			return true;
		}
	}
}
