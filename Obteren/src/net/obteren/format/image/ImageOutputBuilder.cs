using IKVM.Attributes;
using net.obteren.document;
using net.obteren.format.graphics2D;
using net.obteren.xmlreport;

namespace net.obteren.format.image
{
	/// <summary>
	/// Writes each page of the report as a picture: a bitmap (bmp, gif, jpg, png, tif) at the dpi
	/// asked for, or EPS. The page writer draws each page and adds its bytes to the pages here.
	/// </summary>
	public class ImageOutputBuilder : Graphics2DOutputBuilder
	{
		/// <summary>The format name of each bitmap format code; EPS (12) is drawn as PostScript.</summary>
		internal static readonly java.util.Map formatNames;

		private readonly int format;

		private readonly int dpi;

		/// <summary>The finished pages, one byte array each.</summary>
		private readonly java.util.List pages = new java.util.ArrayList();

		public ImageOutputBuilder(Document doc, ProcessImage process, int format, int dpi) : base(doc, process, new ImagePageWriter(doc, process))
		{
			this.format = format;
			this.dpi = dpi <= 0 ? 96 : dpi;
			// Like the other page writers, this one has its first page open once it is made: the
			// page's surface needs the format and dpi, so it is made here.
			pageWriter.writeExistingPageStartNewPage();
		}

		public virtual int getFormat()
		{
			return format;
		}

		/// <summary>The name the bitmap writer knows the format by ("png"...); "eps" for EPS.</summary>
		public virtual string getFormatName()
		{
			if (format == 12)
			{
				return "eps";
			}
			string name = (string)formatNames.get(format);
			if (name == null)
			{
				throw new java.lang.IllegalArgumentException("Unknown image format: " + format);
			}
			return name;
		}

		public virtual int getDpi()
		{
			return dpi;
		}

		public virtual java.util.List getPages()
		{
			return pages;
		}

		static ImageOutputBuilder()
		{
			formatNames = new java.util.HashMap();
			formatNames.put(net.obteren.format.htm.HtmlImage.BITMAP_PNG, "png");
			formatNames.put(net.obteren.format.htm.HtmlImage.BITMAP_JPG, "jpg");
			formatNames.put(net.obteren.format.htm.HtmlImage.BITMAP_TIF, "tif");
			formatNames.put(net.obteren.format.htm.HtmlImage.BITMAP_BMP, "bmp");
			formatNames.put(net.obteren.format.htm.HtmlImage.BITMAP_GIF, "gif");
		}
	}
}
