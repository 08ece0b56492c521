// Stand-in (stubs/) for the ChartDirector chart renderer: BaseChart, what every chart has (size, background,
// titles, texts, legend) and its output, only the members the engine calls. makeChart2 draws a plain image of the
// chart with System.Drawing and gives it as PNG (0), as SVG holding that PNG (5) or as a one-page PDF holding it
// (7); it is not a renderer.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;

namespace ChartDirector
{
	public abstract class BaseChart
	{
		internal const int SVG = 5;
		internal const int PDF = 7;

		// Colours of data sets and sectors that set none.
		private static readonly int[] palette = { 0x4472c4, 0xed7d31, 0xa5a5a5, 0xffc000, 0x5b9bd5, 0x70ad47, 0x264478, 0x9e480e, 0x636363, 0x997300 };

		private readonly int width;
		private readonly int height;
		private int background = 0xffffff;
		private int frameColor = Chart.Transparent;
		private int frameWidth;
		private bool antiAlias = true;
		private string outputOptions;
		private readonly DrawArea drawArea = new DrawArea();
		private readonly List<TextBox> titles = new List<TextBox>();
		private readonly List<TextBox> texts = new List<TextBox>();
		private LegendBox legend;
		private bool legendAdded;

		protected BaseChart(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public int getWidth()
		{
			return width;
		}

		public int getHeight()
		{
			return height;
		}

		public DrawArea getDrawArea()
		{
			return drawArea;
		}

		public void setBackground(int color)
		{
			background = color;
		}

		/// <summary>The frame is drawn square; the corner radius is not kept.</summary>
		public void setRoundedFrame(int extColor, int radius)
		{
		}

		public void setThickFrame(int thickness, int frameColor)
		{
			frameWidth = thickness;
			this.frameColor = frameColor;
		}

		public void setAntiAlias(bool shapeAntiAlias, int textAntiAlias)
		{
			antiAlias = shapeAntiAlias;
		}

		public void setOutputOptions(string options)
		{
			outputOptions = options;
		}

		public TextBox addTitle(string text)
		{
			return addTitle2(Chart.TopCenter, text);
		}

		public TextBox addTitle2(int alignment, string text)
		{
			TextBox title = new TextBox(text);
			title.setFontSize(12);
			title.setAlignment(alignment);
			title.setWidth(width);
			titles.Add(title);
			return title;
		}

		public TextBox addText(int x, int y, string text)
		{
			TextBox t = new TextBox(text);
			t.setPos(x, y);
			texts.Add(t);
			return t;
		}

		public TextBox addText(int x, int y, string text, string font, double fontSize)
		{
			TextBox t = addText(x, y, text);
			t.setFontStyle(font);
			t.setFontSize(fontSize);
			return t;
		}

		/// <summary>Places and shows the chart's one legend box, with what was set on it before.</summary>
		public LegendBox addLegend(int x, int y, bool vertical)
		{
			legendAdded = true;
			return getLegend().place(x, y, vertical);
		}

		/// <summary>The chart has its legend box before it is added: keys can be added to it first.</summary>
		public LegendBox getLegend()
		{
			return legend ?? (legend = new LegendBox(this, 0, 0, true));
		}

		/// <summary>The legend is laid out when it is asked for its size, so there is nothing to do first.</summary>
		public void layoutLegend()
		{
		}

		/// <summary>A dashed line colour: the stand-in draws the line solid in the colour.</summary>
		public int dashLineColor(int color, int dashPattern)
		{
			return color;
		}

		/// <summary>A pattern fill from pixels: the stand-in fills with the pattern's first pixel.</summary>
		public int patternColor(int[] pixels, int height)
		{
			return pixels != null && pixels.Length > 0 ? pixels[0] & 0xffffff : 0;
		}

		/// <summary>A gradient colour from (position, colour) pairs: the stand-in fills with the first colour.</summary>
		public int gradientColor(int[] colors)
		{
			return colors != null && colors.Length > 1 ? colors[1] : 0;
		}

		public int linearGradientColor2(int startX, int startY, int endX, int endY, int[] colors)
		{
			return gradientColor(colors);
		}

		public int radialGradientColor2(int cx, int cy, int rx, int ry, int[] colors)
		{
			return gradientColor(colors);
		}

		public byte[] makeChart2(int format)
		{
			using (Bitmap image = new Bitmap(Math.Max(width, 1), Math.Max(height, 1), PixelFormat.Format32bppArgb))
			{
				using (Graphics g = Graphics.FromImage(image))
				{
					g.SmoothingMode = antiAlias ? SmoothingMode.AntiAlias : SmoothingMode.None;
					g.Clear(Color.White);
					fill(g, background, new Rectangle(0, 0, width, height));
					drawContent(g);
					foreach (TextBox t in titles)
						t.draw(g);
					foreach (TextBox t in texts)
						t.draw(g);
					if (legendAdded)
						legend.drawLegend(g);
					if (frameWidth > 0)
						outline(g, frameColor, frameWidth, new Rectangle(0, 0, width - 1, height - 1));
				}
				switch (format)
				{
					case SVG:
						return svg(image);
					case PDF:
						return pdf(image);
					default:
						return encode(image, ImageFormat.Png);
				}
			}
		}

		/// <summary>Draws what the kind of chart holds (plot area and layers, or the pie).</summary>
		internal abstract void drawContent(Graphics g);

		internal abstract List<LegendEntry> legendEntries();

		internal class LegendEntry
		{
			internal string name;
			internal int color;
			internal bool line;
		}

		internal static int paletteColor(int i)
		{
			return palette[Math.Abs(i) % palette.Length];
		}

		private static byte[] encode(Bitmap image, ImageFormat format)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				image.Save(ms, format);
				return ms.ToArray();
			}
		}

		private byte[] svg(Bitmap image)
		{
			string png = Convert.ToBase64String(encode(image, ImageFormat.Png));
			string text = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n"
				+ "<!DOCTYPE svg PUBLIC \"-//W3C//DTD SVG 1.1//EN\" \"http://www.w3.org/Graphics/SVG/1.1/DTD/svg11.dtd\">\n"
				+ "<svg xmlns=\"http://www.w3.org/2000/svg\" xmlns:xlink=\"http://www.w3.org/1999/xlink\" width=\"" + width
				+ "\" height=\"" + height + "\" viewBox=\"0 0 " + width + " " + height + "\">"
				+ "<image width=\"" + width + "\" height=\"" + height + "\" xlink:href=\"data:image/png;base64," + png + "\"/></svg>";
			return Encoding.UTF8.GetBytes(text);
		}

		/// <summary>A one-page PDF, the page the chart's size at the output options' "dpi=" (else 96) pixels an inch, with the image as a JPEG.</summary>
		private byte[] pdf(Bitmap image)
		{
			double dpi = outputOptions != null && outputOptions.StartsWith("dpi=") ? double.Parse(outputOptions.Substring(4), CultureInfo.InvariantCulture) : 96;
			byte[] jpeg;
			using (Bitmap rgb = new Bitmap(image.Width, image.Height, PixelFormat.Format24bppRgb))
			{
				using (Graphics g = Graphics.FromImage(rgb))
				{
					g.Clear(Color.White);
					g.DrawImage(image, 0, 0, image.Width, image.Height);
				}
				jpeg = encode(rgb, ImageFormat.Jpeg);
			}
			string w = (width * 72.0 / dpi).ToString("0.##", CultureInfo.InvariantCulture);
			string h = (height * 72.0 / dpi).ToString("0.##", CultureInfo.InvariantCulture);
			string content = "q " + w + " 0 0 " + h + " 0 0 cm /Im0 Do Q";
			using (MemoryStream ms = new MemoryStream())
			{
				List<long> offsets = new List<long>();
				Action<string> put = s => { byte[] b = Encoding.ASCII.GetBytes(s); ms.Write(b, 0, b.Length); };
				put("%PDF-1.4\n");
				offsets.Add(ms.Position);
				put("1 0 obj << /Type /Catalog /Pages 2 0 R >> endobj\n");
				offsets.Add(ms.Position);
				put("2 0 obj << /Type /Pages /Kids [3 0 R] /Count 1 >> endobj\n");
				offsets.Add(ms.Position);
				put("3 0 obj << /Type /Page /Parent 2 0 R /MediaBox [0 0 " + w + " " + h + "] /Resources << /XObject << /Im0 5 0 R >> >> /Contents 4 0 R >> endobj\n");
				offsets.Add(ms.Position);
				put("4 0 obj << /Length " + content.Length + " >> stream\n" + content + "\nendstream endobj\n");
				offsets.Add(ms.Position);
				put("5 0 obj << /Type /XObject /Subtype /Image /Width " + image.Width + " /Height " + image.Height
					+ " /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length " + jpeg.Length + " >> stream\n");
				ms.Write(jpeg, 0, jpeg.Length);
				put("\nendstream endobj\n");
				long xref = ms.Position;
				put("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
				foreach (long o in offsets)
					put(o.ToString("D10") + " 00000 n \n");
				put("trailer << /Size " + (offsets.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
				return ms.ToArray();
			}
		}

		internal static string formatNumber(double v)
		{
			return v == Chart.NoValue ? "" : v.ToString("0.##########", CultureInfo.InvariantCulture);
		}

		/// <summary>A colour 0xAARRGGBB, AA the transparency; null when fully transparent.</summary>
		internal static Color? color(int c)
		{
			int t = (c >> 24) & 0xff;
			if (t == 0xff)
				return null;
			return Color.FromArgb(255 - t, (c >> 16) & 0xff, (c >> 8) & 0xff, c & 0xff);
		}

		internal static Brush brush(int c)
		{
			Color? k = color(c);
			return k.HasValue ? new SolidBrush(k.Value) : null;
		}

		internal static void fill(Graphics g, int c, Rectangle r)
		{
			using (Brush b = brush(c))
				if (b != null && r.Width > 0 && r.Height > 0)
					g.FillRectangle(b, r);
		}

		internal static void outline(Graphics g, int c, int width, Rectangle r)
		{
			Color? k = color(c);
			if (k.HasValue && width > 0)
				using (Pen p = new Pen(k.Value, width))
					g.DrawRectangle(p, r);
		}

		internal static void line(Graphics g, int c, int width, float x1, float y1, float x2, float y2)
		{
			Color? k = color(c);
			if (k.HasValue && width > 0)
				using (Pen p = new Pen(k.Value, width))
					g.DrawLine(p, x1, y1, x2, y2);
		}
	}
}
