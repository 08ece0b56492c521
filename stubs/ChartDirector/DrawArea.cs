// Stand-in (stubs/) for the ChartDirector chart renderer: DrawArea, an image (a symbol picture, or the surface a
// chart is drawn on), only the members the engine calls.
using System.Drawing;
using System.IO;

namespace ChartDirector
{
	public class DrawArea
	{
		internal Bitmap image;
		internal bool enableExceptions;

		public void setEnableExceptions(bool enable)
		{
			enableExceptions = enable;
		}

		public void loadPNG(Stream stream)
		{
			image = new Bitmap(stream);
		}
	}
}
