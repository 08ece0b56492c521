// Stand-in for PDFTron PDFNet (pdftron.PDF.Rect): a rectangle (x1, y1) to (x2, y2).

namespace pdftron.PDF
{
	public class Rect
	{
		public double x1, y1, x2, y2;

		public Rect(double x1, double y1, double x2, double y2)
		{
			this.x1 = x1;
			this.y1 = y1;
			this.x2 = x2;
			this.y2 = y2;
		}
	}
}
