// Stand-in for PDFTron PDFNet (pdftron.PDF.Image): an image of a document (named by the callers' imports only).

namespace pdftron.PDF
{
	public class Image
	{
		private Image()
		{
		}
	}
}
