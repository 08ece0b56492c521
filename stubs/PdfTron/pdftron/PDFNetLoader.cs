// Stand-in for PDFTron PDFNet (pdftron.PDFNetLoader): loads the SDK's native libraries; the stand-in has none to
// load.

namespace pdftron
{
	public sealed class PDFNetLoader
	{
		private static readonly PDFNetLoader instance = new PDFNetLoader();

		private PDFNetLoader()
		{
		}

		public static PDFNetLoader Instance()
		{
			return instance;
		}
	}
}
