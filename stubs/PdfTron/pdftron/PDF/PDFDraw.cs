// Stand-in for PDFTron PDFNet (pdftron.PDF.PDFDraw): draws a page onto a device; the stand-in renders no content:
// each page is drawn as a blank sheet, scaled into the rectangle asked for, with a thin grey frame.

namespace pdftron.PDF
{
	public class PDFDraw
	{
		private bool printMode;
		private PDFRasterizer.Type rasterizer = PDFRasterizer.Type.e_BuiltIn;

		public PDFDraw()
		{
			PDFNet.check();
		}

		public void SetPrintMode(bool printMode)
		{
			this.printMode = printMode;
		}

		public void SetRasterizerType(PDFRasterizer.Type type)
		{
			rasterizer = type;
		}

		/// <summary>Draws the page into <paramref name="rect"/> (device units), keeping its proportions.</summary>
		public void DrawInRect(Page page, System.Drawing.Graphics graphics, Rect rect)
		{
			double w = rect.x2 - rect.x1, h = rect.y2 - rect.y1;
			double scale = System.Math.Min(w / page.GetPageWidth(), h / page.GetPageHeight());
			float pw = (float)(page.GetPageWidth() * scale), ph = (float)(page.GetPageHeight() * scale);
			float x = (float)(rect.x1 + (w - pw) / 2), y = (float)(rect.y1 + (h - ph) / 2);
			graphics.FillRectangle(System.Drawing.Brushes.White, x, y, pw, ph);
			if (!printMode)
				graphics.DrawRectangle(System.Drawing.Pens.Gray, x, y, pw, ph);
		}
	}
}
