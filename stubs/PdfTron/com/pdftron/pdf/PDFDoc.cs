// Stand-in for PDFTron PDFNet for Java (com.pdftron.pdf.PDFDoc): a PDF document and its pages (read through
// iTextSharp).

namespace com.pdftron.pdf
{
	public class PDFDoc : java.lang.Object
	{
		private readonly java.util.List pages = new java.util.ArrayList();

		public virtual int getPageCount()
		{
			return pages.size();
		}

		/// <summary>Page <paramref name="number"/> (from 1).</summary>
		public virtual Page getPage(int number)
		{
			if (number < 1 || number > pages.size())
				throw new common.PDFNetException("No page " + number);
			return (Page)pages.get(number - 1);
		}
	}
}
