// Replacement for the Java runtime (JDK): text measuring and drawing for java.awt fonts, handed on to System.Drawing (in the JDK, the font and glyph layer).

using global::System.Drawing;
using GdiGraphics = global::System.Drawing.Graphics;
using global::System.Drawing.Text;

namespace java.awt
{
	internal static class TextSupport
	{
		private static readonly Bitmap measureBitmap = new Bitmap(1, 1);
		private static readonly GdiGraphics measureGraphics = newMeasureGraphics();

		private static GdiGraphics newMeasureGraphics()
		{
			GdiGraphics g = GdiGraphics.FromImage(measureBitmap);
			g.PageUnit = GraphicsUnit.Pixel;
			g.TextRenderingHint = TextRenderingHint.AntiAlias;
			return g;
		}

		// Typographic layout from the pen position, trailing spaces counted, as Java advances text.
		internal static StringFormat newFormat()
		{
			StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone();
			format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
			return format;
		}

		// The advance of text in the font's user units.
		internal static float advance(Font font, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return 0f;
			}
			lock (measureGraphics)
			{
				using (StringFormat format = newFormat())
				{
					return measureGraphics.MeasureString(text, font.toDrawing(), PointF.Empty, format).Width;
				}
			}
		}

		internal static float ascent(Font font)
		{
			global::System.Drawing.Font f = font.toDrawing();
			return f.Size * f.FontFamily.GetCellAscent(f.Style) / f.FontFamily.GetEmHeight(f.Style);
		}

		internal static float descent(Font font)
		{
			global::System.Drawing.Font f = font.toDrawing();
			return f.Size * f.FontFamily.GetCellDescent(f.Style) / f.FontFamily.GetEmHeight(f.Style);
		}

		// Draws text with its baseline at (x, y) in the graphics' user space.
		internal static void draw(GdiGraphics g, string text, Font font, Brush brush, float x, float y)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}
			using (StringFormat format = newFormat())
			{
				g.DrawString(text, font.toDrawing(), brush, x, y - ascent(font), format);
			}
			if (font.underline || font.strikethrough)
			{
				// Lines of a twentieth of the size (at least a pixel), the underline a tenth below the baseline, the strikethrough a third of the ascent above it.
				float size = font.getSize2D();
				float[] m;
				using (global::System.Drawing.Drawing2D.Matrix transform = g.Transform)
				{
					m = transform.Elements;
				}
				float pixel = 1f / global::System.Math.Max((float)global::System.Math.Sqrt(m[2] * m[2] + m[3] * m[3]), 1e-6f);
				float thickness = global::System.Math.Max(size / 20f, pixel);
				float width = advance(font, text);
				if (font.underline)
				{
					g.FillRectangle(brush, x, y + size / 10f, width, thickness);
				}
				if (font.strikethrough)
				{
					g.FillRectangle(brush, x, y - ascent(font) / 3f - thickness / 2f, width, thickness);
				}
			}
		}
	}
}
