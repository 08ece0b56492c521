// Stand-in for PDFTron PDFNet for Java (com.pdftron.pdf.Page): a page of a document (see PDFDoc: there is none).

namespace com.pdftron.pdf
{
	public class Page : java.lang.Object
	{
	}
}
