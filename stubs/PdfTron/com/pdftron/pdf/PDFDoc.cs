// Stand-in for PDFTron PDFNet for Java (com.pdftron.pdf.PDFDoc): a PDF document. Its one caller, the engine's
// PdfTronPrintable, is never created, so nothing makes a document: this one has no pages.

namespace com.pdftron.pdf
{
	public class PDFDoc : java.lang.Object
	{
		public virtual int getPageCount()
		{
			return 0;
		}

		/// <summary>Page <paramref name="number"/> (from 1).</summary>
		public virtual Page getPage(int number)
		{
			throw new common.PDFNetException("No page " + number);
		}
	}
}
