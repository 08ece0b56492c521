using javax.xml.bind.annotation;

namespace net.obteren.format.drawingml.color
{
	/// <summary>
	/// A pattern fill (a:pattFill): a preset 8x8 pattern (prst) drawn in the foreground colour (a:fgClr)
	/// over the background colour (a:bgClr).
	/// </summary>
	[XmlRootElement(name = "pattFill")]
	public class PatternFill : BaseFill
	{
		[XmlAttribute(name = "prst")]
		private string prst;

		[XmlElement(name = "fgClr")]
		private BaseFill fgClr;

		[XmlElement(name = "bgClr")]
		private BaseFill bgClr;

		/// <summary>
		/// The rows of the 8x8 tile of each preset, top row first; a set bit (high bit leftmost) is drawn
		/// in the foreground colour.
		/// </summary>
		private static readonly java.util.Map PATTERNS = new java.util.HashMap();

		static PatternFill()
		{
			PATTERNS.put("pct5", new int[] { 0x80, 0, 0, 0, 0x08, 0, 0, 0 });
			PATTERNS.put("pct10", new int[] { 0x80, 0, 0x08, 0, 0x80, 0, 0x08, 0 });
			PATTERNS.put("pct20", new int[] { 0x88, 0, 0x22, 0, 0x88, 0, 0x22, 0 });
			PATTERNS.put("pct25", new int[] { 0x88, 0x22, 0x88, 0x22, 0x88, 0x22, 0x88, 0x22 });
			PATTERNS.put("pct30", new int[] { 0xAA, 0x44, 0xAA, 0x11, 0xAA, 0x44, 0xAA, 0x11 });
			PATTERNS.put("pct40", new int[] { 0xAA, 0x55, 0xAA, 0x15, 0xAA, 0x55, 0xAA, 0x51 });
			PATTERNS.put("pct50", new int[] { 0xAA, 0x55, 0xAA, 0x55, 0xAA, 0x55, 0xAA, 0x55 });
			PATTERNS.put("pct60", new int[] { 0xEE, 0x55, 0xBB, 0x55, 0xEE, 0x55, 0xBB, 0x55 });
			PATTERNS.put("pct70", new int[] { 0xEE, 0xBB, 0xEE, 0xBB, 0xEE, 0xBB, 0xEE, 0xBB });
			PATTERNS.put("pct75", new int[] { 0xEE, 0xFF, 0xBB, 0xFF, 0xEE, 0xFF, 0xBB, 0xFF });
			PATTERNS.put("pct80", new int[] { 0xF7, 0xFF, 0x7F, 0xFF, 0xF7, 0xFF, 0x7F, 0xFF });
			PATTERNS.put("pct90", new int[] { 0xFF, 0xFF, 0xFF, 0xF7, 0xFF, 0xFF, 0xFF, 0x7F });
			PATTERNS.put("horz", new int[] { 0xFF, 0, 0, 0, 0xFF, 0, 0, 0 });
			PATTERNS.put("ltHorz", new int[] { 0xFF, 0, 0, 0, 0, 0, 0, 0 });
			PATTERNS.put("dkHorz", new int[] { 0xFF, 0xFF, 0, 0, 0xFF, 0xFF, 0, 0 });
			PATTERNS.put("narHorz", new int[] { 0xFF, 0, 0xFF, 0, 0xFF, 0, 0xFF, 0 });
			PATTERNS.put("vert", new int[] { 0x88, 0x88, 0x88, 0x88, 0x88, 0x88, 0x88, 0x88 });
			PATTERNS.put("ltVert", new int[] { 0x80, 0x80, 0x80, 0x80, 0x80, 0x80, 0x80, 0x80 });
			PATTERNS.put("dkVert", new int[] { 0xCC, 0xCC, 0xCC, 0xCC, 0xCC, 0xCC, 0xCC, 0xCC });
			PATTERNS.put("narVert", new int[] { 0xAA, 0xAA, 0xAA, 0xAA, 0xAA, 0xAA, 0xAA, 0xAA });
			PATTERNS.put("dnDiag", new int[] { 0x88, 0x44, 0x22, 0x11, 0x88, 0x44, 0x22, 0x11 });
			PATTERNS.put("ltDnDiag", new int[] { 0x80, 0x40, 0x20, 0x10, 0x08, 0x04, 0x02, 0x01 });
			PATTERNS.put("dkDnDiag", new int[] { 0xCC, 0x66, 0x33, 0x99, 0xCC, 0x66, 0x33, 0x99 });
			PATTERNS.put("upDiag", new int[] { 0x11, 0x22, 0x44, 0x88, 0x11, 0x22, 0x44, 0x88 });
			PATTERNS.put("ltUpDiag", new int[] { 0x01, 0x02, 0x04, 0x08, 0x10, 0x20, 0x40, 0x80 });
			PATTERNS.put("dkUpDiag", new int[] { 0x33, 0x66, 0xCC, 0x99, 0x33, 0x66, 0xCC, 0x99 });
			PATTERNS.put("cross", new int[] { 0xFF, 0x80, 0x80, 0x80, 0x80, 0x80, 0x80, 0x80 });
			PATTERNS.put("smGrid", new int[] { 0xFF, 0x88, 0x88, 0x88, 0xFF, 0x88, 0x88, 0x88 });
			PATTERNS.put("lgGrid", new int[] { 0xFF, 0x80, 0x80, 0x80, 0x80, 0x80, 0x80, 0x80 });
			PATTERNS.put("diagCross", new int[] { 0x81, 0x42, 0x24, 0x18, 0x18, 0x24, 0x42, 0x81 });
			PATTERNS.put("openDmnd", new int[] { 0x80, 0x41, 0x22, 0x14, 0x08, 0x14, 0x22, 0x41 });
			PATTERNS.put("solidDmnd", new int[] { 0x08, 0x1C, 0x3E, 0x7F, 0x3E, 0x1C, 0x08, 0x00 });
			PATTERNS.put("smCheck", new int[] { 0x99, 0x66, 0x66, 0x99, 0x99, 0x66, 0x66, 0x99 });
			PATTERNS.put("lgCheck", new int[] { 0xF0, 0xF0, 0xF0, 0xF0, 0x0F, 0x0F, 0x0F, 0x0F });
			PATTERNS.put("dotGrid", new int[] { 0xAA, 0, 0x80, 0, 0x80, 0, 0x80, 0 });
			PATTERNS.put("dotDmnd", new int[] { 0x80, 0, 0x22, 0, 0x08, 0, 0x22, 0 });
		}

		/// <returns> the preset name of the pattern (pct50 if none is given). </returns>
		public virtual string getPreset()
		{
			return prst == null ? "pct50" : prst;
		}

		/// <returns> the colour the pattern is drawn in (black if none is given). </returns>
		public virtual net.obteren.chart.DrawingColorProperty getForegroundColor()
		{
			return fgClr == null ? new net.obteren.chart.DrawingColorProperty().dupRgb("000000") : fgClr.getColor();
		}

		/// <returns> the colour under the pattern (white if none is given). </returns>
		public virtual net.obteren.chart.DrawingColorProperty getBackgroundColor()
		{
			return bgClr == null ? new net.obteren.chart.DrawingColorProperty().dupRgb("FFFFFF") : bgClr.getColor();
		}

		/// <summary>
		/// Draws one 8x8 tile of the pattern in its two colours.
		/// </summary>
		/// <returns> the tile as a PNG image. </returns>
		public virtual byte[] patternImage(net.obteren.document.Theme theme)
		{
			int[] rows = (int[])PATTERNS.get(getPreset());
			if (rows == null)
				rows = (int[])PATTERNS.get("pct50");
			global::System.Drawing.Color fore = toColor(getForegroundColor().getRgbColor(theme, null));
			global::System.Drawing.Color back = toColor(getBackgroundColor().getRgbColor(theme, null));
			using (global::System.Drawing.Bitmap tile = new global::System.Drawing.Bitmap(8, 8))
			{
				for (int y = 0; y < 8; y++)
					for (int x = 0; x < 8; x++)
						tile.SetPixel(x, y, (rows[y] & (0x80 >> x)) != 0 ? fore : back);
				using (global::System.IO.MemoryStream png = new global::System.IO.MemoryStream())
				{
					tile.Save(png, global::System.Drawing.Imaging.ImageFormat.Png);
					return png.ToArray();
				}
			}
		}

		private static global::System.Drawing.Color toColor(net.obteren.document.RgbColor rgb)
		{
			return global::System.Drawing.Color.FromArgb(rgb.getRed(), rgb.getGreen(), rgb.getBlue());
		}

		public PatternFill()
		{
		}
	}
}
