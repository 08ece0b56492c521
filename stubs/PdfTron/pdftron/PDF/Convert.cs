// Stand-in for PDFTron PDFNet (pdftron.PDF.Convert): converting Office files to PDF needs the SDK's converter,
// which the stand-in does not have: every conversion fails.

namespace pdftron.PDF
{
	public static class Convert
	{
		public static void OfficeToPDF(PDFDoc doc, string path, ConversionOptions options)
		{
			throw new Common.PDFNetException("Office conversion is not available: " + path);
		}
	}
}
