using System.Runtime.CompilerServices;
using javax.xml.bind.annotation;

namespace net.obteren.format.drawingml.color
{
	// The document theme; drawingml's own Theme reads only a colour scheme.
	using Theme = net.obteren.document.Theme;

	/// <summary>
	/// A pattFill element: a preset pattern (prst) drawn in a foreground colour (fgClr) over a
	/// background colour (bgClr).
	/// </summary>
	[XmlRootElement(name = "pattFill")]
	public class PatternFill : BaseFill
	{
		private const int TileSize = 8;

		// Thresholds of a 4x4 ordered dither: a pixel is foreground where its threshold is below
		// the pattern's density in sixteenths.
		private static readonly int[] dither = { 0, 8, 2, 10, 12, 4, 14, 6, 3, 11, 1, 9, 15, 7, 13, 5 };

		[XmlAttribute(name = "prst")]
		private string preset;

		[XmlElement(name = "fgClr")]
		private PatternFill.PatternColor foreground;

		[XmlElement(name = "bgClr")]
		private PatternFill.PatternColor background;

		public PatternFill()
		{
		}

		public virtual string getPreset()
		{
			return preset;
		}

		public virtual net.obteren.chart.DrawingColorProperty getForegroundColor()
		{
			return (foreground ?? new PatternFill.PatternColor()).getColor();
		}

		public virtual net.obteren.chart.DrawingColorProperty getBackgroundColor()
		{
			return (background ?? new PatternFill.PatternColor()).getColor();
		}

		/// <summary>
		/// One tile of the pattern (8 by 8 pixels) in its two colours, as PNG bytes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] patternImage(Theme theme)
		{
			global::System.Drawing.Color fg = toColor(getForegroundColor().getRgbColor(theme, null));
			global::System.Drawing.Color bg = toColor(getBackgroundColor().getRgbColor(theme, null));
			using (global::System.Drawing.Bitmap tile = new global::System.Drawing.Bitmap(TileSize, TileSize))
			{
				for (int y = 0; y < TileSize; y++)
				{
					for (int x = 0; x < TileSize; x++)
					{
						tile.SetPixel(x, y, isForeground(preset, x, y) ? fg : bg);
					}
				}
				using (global::System.IO.MemoryStream png = new global::System.IO.MemoryStream())
				{
					tile.Save(png, global::System.Drawing.Imaging.ImageFormat.Png);
					return png.ToArray();
				}
			}
		}

		private static global::System.Drawing.Color toColor(net.obteren.document.RgbColor rgb)
		{
			int value = rgb == null ? 0 : rgb.getColor();
			return global::System.Drawing.Color.FromArgb((value >> 16) & 255, (value >> 8) & 255, value & 255);
		}

		/// <summary>
		/// Whether the pixel of the tile is drawn in the foreground colour: the pctN presets are
		/// dithered to N percent, lines, grids, diagonals and checks follow their names, and the
		/// others are drawn as a 50 percent check.
		/// </summary>
		private static bool isForeground(string preset, int x, int y)
		{
			string p = preset ?? "pct50";
			if (p.StartsWith("pct"))
			{
				int percent;
				if (!int.TryParse(p.Substring(3), out percent))
				{
					percent = 50;
				}
				return dither[(y % 4) * 4 + x % 4] < percent * 16 / 100;
			}
			bool dark = p.StartsWith("dk");
			bool horizontal = (dark ? y % 4 < 2 : y % 4 == 0);
			bool vertical = (dark ? x % 4 < 2 : x % 4 == 0);
			bool down = (x - y + TileSize) % 4 == 0 || (dark && (x - y + TileSize + 1) % 4 == 0);
			bool up = (x + y) % 4 == 0 || (dark && (x + y + 1) % 4 == 0);
			if (p.EndsWith("Horz"))
			{
				return horizontal;
			}
			if (p.EndsWith("Vert"))
			{
				return vertical;
			}
			if (p == "cross" || p.EndsWith("Grid"))
			{
				return horizontal || vertical;
			}
			if (p.EndsWith("DnDiag"))
			{
				return down;
			}
			if (p.EndsWith("UpDiag"))
			{
				return up;
			}
			if (p == "diagCross")
			{
				return down || up;
			}
			if (p == "lgCheck")
			{
				return (x / 4 + y / 4) % 2 == 0;
			}
			return (x + y) % 2 == 0;
		}

		/// <summary>
		/// The fgClr or bgClr element: one colour (BaseFill's colour children).
		/// </summary>
		public class PatternColor : BaseFill
		{
			public PatternColor()
			{
			}
		}
	}
}
