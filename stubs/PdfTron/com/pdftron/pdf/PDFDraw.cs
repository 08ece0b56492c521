// Stand-in for PDFTron PDFNet for Java (com.pdftron.pdf.PDFDraw): draws a page onto Java 2D graphics; the stand-in
// renders no content: each page is a blank (white) sheet scaled into the rectangle.

namespace com.pdftron.pdf
{
	public class PDFDraw : java.lang.Object
	{
		public virtual void drawInRect(java.awt.Graphics g, Page page, int x, int y, int width, int height)
		{
			double scale = System.Math.Min(width / page.getPageWidth(), height / page.getPageHeight());
			int pw = (int)(page.getPageWidth() * scale), ph = (int)(page.getPageHeight() * scale);
			g.setColor(new java.awt.Color(255, 255, 255));
			g.fillRect(x + (width - pw) / 2, y + (height - ph) / 2, pw, ph);
		}
	}
}
