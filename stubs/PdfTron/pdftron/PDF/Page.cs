// Stand-in for PDFTron PDFNet (pdftron.PDF.Page): a page of a document, with its size in points.

namespace pdftron.PDF
{
	public class Page
	{
		private readonly int index;
		private readonly double width;
		private readonly double height;

		internal Page(int index, double width, double height)
		{
			this.index = index;
			this.width = width;
			this.height = height;
		}

		public double GetPageWidth()
		{
			return width;
		}

		public double GetPageHeight()
		{
			return height;
		}
	}
}
