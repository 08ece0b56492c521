// Replacement for the Java runtime (JDK): java.awt.font.TextLayout, a line of styled text measured through System.Drawing and drawn through the Graphics2D it is given.

using global::System.Collections.Generic;
using global::System.Drawing;
using global::System.Drawing.Drawing2D;

namespace java.awt.font
{
	public sealed class TextLayout : java.lang.Object
	{
		// A stretch of the line in one style.
		internal sealed class Run
		{
			internal string text;
			internal java.awt.Font font;
			internal java.awt.Paint foreground;
			internal java.awt.Paint background;
			internal bool underline;
			internal bool strikethrough;
			// 1 raised (superscript), -1 lowered (subscript), 0 on the baseline.
			internal int superscript;

			internal Run with(string text)
			{
				Run run = (Run)MemberwiseClone();
				run.text = text;
				return run;
			}
		}

		private readonly List<Run> runs;
		private readonly FontRenderContext frc;
		// Extra advance given to each space before the last visible character of a justified layout.
		private float spaceExtra;
		private bool justified;

		public TextLayout(string @string, java.awt.Font font, FontRenderContext frc)
		{
			if (@string == null)
			{
				throw new java.lang.IllegalArgumentException("Null string passed to TextLayout constructor.");
			}
			if (font == null)
			{
				throw new java.lang.IllegalArgumentException("Null font passed to TextLayout constructor.");
			}
			if (@string.Length == 0)
			{
				throw new java.lang.IllegalArgumentException("Zero length string passed to TextLayout constructor.");
			}
			Run run = new Run();
			run.text = @string;
			run.font = font;
			runs = new List<Run> { run };
			this.frc = frc;
		}

		internal TextLayout(List<Run> runs, FontRenderContext frc)
		{
			this.runs = runs;
			this.frc = frc;
		}

		// The text attributes a layout draws by.
		private static readonly TextAttribute[] layoutAttributes =
		{
			TextAttribute.FONT, TextAttribute.WEIGHT, TextAttribute.POSTURE, TextAttribute.FOREGROUND, TextAttribute.BACKGROUND,
			TextAttribute.UNDERLINE, TextAttribute.STRIKETHROUGH, TextAttribute.SUPERSCRIPT,
		};

		// The runs of an attributed text, each in the font its attributes give (FONT, or one made from weight and posture).
		internal static List<Run> readRuns(java.text.AttributedCharacterIterator text)
		{
			List<Run> runs = new List<Run>();
			int end = text.getEndIndex();
			int pos = text.getBeginIndex();
			while (pos < end)
			{
				text.setIndex(pos);
				int limit = end;
				java.util.HashMap attributes = new java.util.HashMap();
				foreach (TextAttribute key in layoutAttributes)
				{
					limit = global::System.Math.Min(limit, text.getRunLimit(key));
					object value = text.getAttribute(key);
					if (value != null)
					{
						attributes.put(key, value);
					}
				}
				if (limit <= pos)
				{
					limit = end;
				}
				char[] chars = new char[limit - pos];
				for (int i = pos; i < limit; i++)
				{
					chars[i - pos] = text.setIndex(i);
				}
				Run run = new Run();
				run.text = new string(chars);
				run.font = attributes.get(TextAttribute.FONT) as java.awt.Font ?? new java.awt.Font("Default", java.awt.Font.PLAIN, 12).deriveFont(attributes);
				run.foreground = attributes.get(TextAttribute.FOREGROUND) as java.awt.Paint;
				run.background = attributes.get(TextAttribute.BACKGROUND) as java.awt.Paint;
				java.lang.Integer underline = attributes.get(TextAttribute.UNDERLINE) as java.lang.Integer;
				run.underline = underline != null && underline.intValue() == 0;
				java.lang.Boolean strikethrough = attributes.get(TextAttribute.STRIKETHROUGH) as java.lang.Boolean;
				run.strikethrough = strikethrough != null && strikethrough.booleanValue();
				java.lang.Integer superscript = attributes.get(TextAttribute.SUPERSCRIPT) as java.lang.Integer;
				run.superscript = superscript == null ? 0 : global::System.Math.Sign(superscript.intValue());
				runs.Add(run);
				pos = limit;
			}
			return runs;
		}

		// The font a run is drawn in: super- and subscripts are two thirds of the size.
		private static java.awt.Font drawnFont(Run run)
		{
			java.awt.Font font = run.font.decorated(run.underline || run.font.underline, run.strikethrough || run.font.strikethrough);
			return run.superscript == 0 ? font : font.deriveFont(font.getSize2D() * 2f / 3f);
		}

		private static float baselineShift(Run run)
		{
			return run.superscript > 0 ? -run.font.getSize2D() / 3f : run.superscript < 0 ? run.font.getSize2D() / 6f : 0f;
		}

		private float measure(java.awt.Font font, string text)
		{
			return frc == null ? java.awt.TextSupport.advance(font, text) : frc.advance(font, text);
		}

		// Lays the line out: calls place(run, piece, x) for each piece (a run, or with justification each word and its space) and returns the advance.
		private float layOut(global::System.Action<Run, string, float, float> place)
		{
			int lastVisible = -1;
			int index = 0;
			foreach (Run run in runs)
			{
				for (int i = 0; i < run.text.Length; i++, index++)
				{
					if (!char.IsWhiteSpace(run.text[i]))
					{
						lastVisible = index;
					}
				}
			}
			float x = 0f;
			index = 0;
			foreach (Run run in runs)
			{
				java.awt.Font font = drawnFont(run);
				int start = 0;
				while (start < run.text.Length)
				{
					int end = run.text.Length;
					if (spaceExtra != 0f)
					{
						int space = run.text.IndexOf(' ', start);
						end = space < 0 ? run.text.Length : space + 1;
					}
					string piece = run.text.Substring(start, end - start);
					float width = measure(font, piece);
					if (spaceExtra != 0f && piece[piece.Length - 1] == ' ' && index + piece.Length - 1 < lastVisible)
					{
						width += spaceExtra;
					}
					if (place != null)
					{
						place(run, piece, x, width);
					}
					x += width;
					index += piece.Length;
					start = end;
				}
			}
			return x;
		}

		public float getAdvance()
		{
			return layOut(null);
		}

		// The ink bounds of the drawn glyphs, relative to the origin on the baseline.
		public java.awt.geom.Rectangle2D getBounds()
		{
			RectangleF bounds = RectangleF.Empty;
			bool any = false;
			layOut((run, piece, x, width) =>
			{
				java.awt.Font font = drawnFont(run);
				global::System.Drawing.Font f = font.toDrawing();
				using (GraphicsPath path = new GraphicsPath())
				using (StringFormat format = java.awt.TextSupport.newFormat())
				{
					path.AddString(piece, f.FontFamily, (int)f.Style, f.Size, new PointF(x, baselineShift(run) - java.awt.TextSupport.ascent(font)), format);
					if (path.PointCount > 0)
					{
						RectangleF r = path.GetBounds();
						bounds = any ? RectangleF.Union(bounds, r) : r;
						any = true;
					}
				}
			});
			return new java.awt.geom.Rectangle2D.Float(bounds.X, bounds.Y, bounds.Width, bounds.Height);
		}

		// The advance up to the last visible character, and the spaces before it.
		internal float visibleAdvance(out int spaces)
		{
			spaces = 0;
			int pendingSpaces = 0;
			float visible = 0f;
			float x = 0f;
			foreach (Run run in runs)
			{
				java.awt.Font font = drawnFont(run);
				string trimmed = run.text.TrimEnd();
				if (trimmed.Length > 0)
				{
					visible = x + measure(font, trimmed);
					spaces += pendingSpaces + countSpaces(trimmed);
					pendingSpaces = 0;
				}
				pendingSpaces += countSpaces(run.text.Substring(trimmed.Length));
				x += measure(font, run.text);
			}
			return visible;
		}

		// Spreads the room left up to justificationWidth over the spaces between words.
		public TextLayout getJustifiedLayout(float justificationWidth)
		{
			if (justificationWidth <= 0f)
			{
				throw new java.lang.IllegalArgumentException("justificationWidth <= 0 passed to TextLayout.getJustifiedLayout()");
			}
			if (justified)
			{
				throw new java.lang.Error("Can't justify again.");
			}
			TextLayout layout = new TextLayout(runs, frc);
			layout.justified = true;
			int spaces;
			float visible = visibleAdvance(out spaces);
			float room = justificationWidth - visible;
			layout.spaceExtra = spaces > 0 && room > 0f ? room / spaces : 0f;
			return layout;
		}

		private static int countSpaces(string text)
		{
			int count = 0;
			foreach (char c in text)
			{
				if (c == ' ')
				{
					count++;
				}
			}
			return count;
		}

		// Draws through the graphics' own calls, so a project Graphics2D sees each piece; the graphics' paint and font are put back.
		public void draw(java.awt.Graphics2D g2, float x, float y)
		{
			if (g2 == null)
			{
				throw new java.lang.IllegalArgumentException("Null Graphics2D passed to TextLayout.draw()");
			}
			java.awt.Paint paint = g2.getPaint();
			java.awt.Font savedFont = g2.getFont();
			layOut((run, piece, px, width) =>
			{
				java.awt.Font font = drawnFont(run);
				if (run.background != null)
				{
					g2.setPaint(run.background);
					float ascent = java.awt.TextSupport.ascent(run.font);
					g2.fill(new java.awt.geom.Rectangle2D.Float(x + px, y - ascent, width, ascent + java.awt.TextSupport.descent(run.font)));
				}
				g2.setPaint(run.foreground ?? paint);
				g2.setFont(font);
				g2.drawString(piece, x + px, y + baselineShift(run));
			});
			g2.setPaint(paint);
			g2.setFont(savedFont);
		}
	}
}
