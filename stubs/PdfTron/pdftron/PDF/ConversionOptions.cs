// Stand-in for PDFTron PDFNet (pdftron.PDF.ConversionOptions): the options of converting an Office file.

namespace pdftron.PDF
{
	public class ConversionOptions
	{
	}
}
