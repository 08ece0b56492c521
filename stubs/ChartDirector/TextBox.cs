// Stand-in (stubs/) for the ChartDirector chart renderer: TextBox, a box with text (titles, labels, legend), only
// the members the engine calls. Its size is measured from the text with System.Drawing.
using System;
using System.Drawing;
using System.Text.RegularExpressions;

namespace ChartDirector
{
	public class TextBox : Box
	{
		private static readonly Graphics measurer = Graphics.FromImage(new Bitmap(1, 1));

		internal string text = "";
		internal string fontStyle = "";
		internal double fontSize = 10;
		internal int fontColor = 0x000000;
		internal double fontAngle;
		internal int alignment = 7;
		internal int margin = 3;
		internal int maxWidth = -1;

		internal TextBox()
		{
		}

		internal TextBox(string text)
		{
			this.text = text ?? "";
		}

		public void setText(string text)
		{
			this.text = text ?? "";
		}

		public void setFontStyle(string font)
		{
			fontStyle = font ?? "";
		}

		public void setFontSize(double size)
		{
			fontSize = size;
		}

		public void setFontColor(int color)
		{
			fontColor = color;
		}

		public void setFontAngle(double angle)
		{
			fontAngle = angle;
		}

		public void setAlignment(int alignment)
		{
			this.alignment = alignment;
		}

		public void setMargin(int margin)
		{
			this.margin = margin;
		}

		public void setMaxWidth(int maxWidth)
		{
			this.maxWidth = maxWidth;
		}

		/// <summary>Text wider than maxWidth is cut (the line count is not kept: the stand-in draws one line).</summary>
		public void setTruncate(int maxWidth, int maxLines)
		{
			this.maxWidth = maxWidth;
		}

		public override int getWidth()
		{
			if (width >= 0)
				return width;
			SizeF size = measure();
			int w = (int)Math.Ceiling(size.Width) + 2 * margin;
			// ChartDirector wraps text longer than the maximum width onto more lines; here the box
			// is only narrowed to maxWidth and keeps the height of a single line.
			return maxWidth > 0 ? Math.Min(w, maxWidth) : w;
		}

		public override int getHeight()
		{
			return height >= 0 ? height : (int)Math.Ceiling(measure().Height) + 2 * margin;
		}

		/// <summary>The text without the <*...*> markup of ChartDirector's label language.</summary>
		internal string plainText()
		{
			// The markup is removed rather than applied, so any font or colour changes it asks for
			// are lost.
			return Regex.Replace(text, @"<\*[^*]*\*>", "");
		}

		internal Font font()
		{
			return makeFont(fontStyle, fontSize);
		}

		internal static Font makeFont(string style, double size)
		{
			// ChartDirector loads the named font file; this stub always uses the generic
			// sans-serif family and reads only bold and italic from letters in the name.
			string s = (style ?? "").ToLowerInvariant();
			FontStyle fs = FontStyle.Regular;
			if (s.Contains("bold") || s.Contains("bd"))
				fs |= FontStyle.Bold;
			if (s.Contains("italic") || s.Contains("bi.") || s.EndsWith("i.ttf"))
				fs |= FontStyle.Italic;
			return new Font(FontFamily.GenericSansSerif, (float)Math.Max(size, 1), fs, GraphicsUnit.Point);
		}

		private SizeF measure()
		{
			string t = plainText();
			lock (measurer)
			{
				using (Font f = font())
				{
					SizeF s = t.Length == 0 ? new SizeF(0, f.GetHeight(measurer)) : measurer.MeasureString(t, f);
					if (Math.Abs(fontAngle % 180) == 90)
						return new SizeF(s.Height, s.Width);
					return s;
				}
			}
		}

		internal static SizeF measure(string text, Font font)
		{
			lock (measurer)
				return measurer.MeasureString(text ?? "", font);
		}

		/// <summary>Draws the box at its position: fill, edge and the text placed by its alignment.</summary>
		internal void draw(Graphics g)
		{
			int w = getWidth(), h = getHeight();
			Rectangle r = new Rectangle(x, y, w, h);
			BaseChart.fill(g, fillColor, r);
			BaseChart.outline(g, edgeColor, 1, r);
			string t = plainText();
			if (t.Length == 0)
				return;
			using (Font f = font())
			using (Brush b = BaseChart.brush(fontColor))
			{
				if (b == null)
					return;
				StringFormat sf = new StringFormat();
				int col = (alignment - 1) % 3, row = (alignment - 1) / 3;
				sf.Alignment = col == 0 ? StringAlignment.Near : col == 1 ? StringAlignment.Center : StringAlignment.Far;
				sf.LineAlignment = row == 2 ? StringAlignment.Near : row == 1 ? StringAlignment.Center : StringAlignment.Far;
				if (alignment < 1 || alignment > 9)
					sf.Alignment = sf.LineAlignment = StringAlignment.Near;
				var state = g.Save();
				g.TranslateTransform(x + w / 2f, y + h / 2f);
				g.RotateTransform(-(float)fontAngle);
				bool turned = Math.Abs(fontAngle % 180) == 90;
				float tw = (turned ? h : w) - 2 * margin, th = (turned ? w : h) - 2 * margin;
				g.DrawString(t, f, b, new RectangleF(-tw / 2, -th / 2, Math.Max(tw, 1), Math.Max(th, 1)), sf);
				g.Restore(state);
			}
		}
	}
}
