// Stand-in for PDFTron PDFNet for Java (com.pdftron.pdf.Page): a page of a document, with its size in points.

namespace com.pdftron.pdf
{
	public class Page : java.lang.Object
	{
		private readonly double width;
		private readonly double height;

		public virtual double getPageWidth()
		{
			return width;
		}

		public virtual double getPageHeight()
		{
			return height;
		}
	}
}
