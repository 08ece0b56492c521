// Stand-in for PDFTron PDFNet (pdftron.PDF.PDFRasterizer): the rasterizers a PDFDraw can use.

namespace pdftron.PDF
{
	public class PDFRasterizer
	{
		public enum Type
		{
			e_BuiltIn = 0,
			e_GDIPlus = 1
		}
	}
}
