// Stand-in for PDFTron PDFNet for Java (com.pdftron.pdf.PDFDraw): draws a page onto Java 2D graphics; the stand-in
// renders no content: the page is a blank (white) sheet filling the rectangle.

namespace com.pdftron.pdf
{
	public class PDFDraw : java.lang.Object
	{
		public virtual void drawInRect(java.awt.Graphics g, Page page, int x, int y, int width, int height)
		{
			g.setColor(new java.awt.Color(255, 255, 255));
			g.fillRect(x, y, width, height);
		}
	}
}
