/*
 * Draws one run of text on a printed page, with its baseline start at (xpos, ypos), turned by the
 * rotation about that point. draw sets up the rotation, fills the optional background box, writes
 * the text in a font built from the character properties, then adds underline and strikethrough.
 * All of these share the baseline and the drawn length. The transform is undone at the end so
 * later drawers on the same Graphics start unrotated. Lengths are in twips; point sizes are
 * multiplied by 20.
 */
using System.Drawing;
using net.obteren.format.printer;
using net.obteren.document;
using net.obteren.document.element;
using java.lang;
using net.obteren.env.printer;
using Math = java.lang.Math;

namespace net.obteren.env.printer
{
	/// <summary>
	/// This class draws a CPrinterText object.
	///
	/// As with PrinterDocument, this object is meant for use by the Java report
	/// engine and is not suited for use by developers.
	/// </summary>
	public partial class TextDrawer : Object, IPrintElementDrawer
	{
		
		/// <summary>
		/// Instance variables
		/// </summary>
		private string text;
		private float xpos;
		private float ypos;
		private string fontName;
		private ElementChar chr;
		private ElementLine line;
		private int length;
		private float rotation;
		private RgbColor backClr;
		private RgbColor foreClr;
		private bool isEoln;

		public TextDrawer(string fontName, ElementLine el, ElementChar ec, 
			int xpos, int ypos, string text, int length, float rotation, ColorProperty backColor)
		{
			this.text = text;
			this.xpos = xpos;
			this.ypos = ypos;
			this.chr = ec;
			this.fontName = fontName;
			line = el;
			this.length = length;
			this.rotation = rotation;
			isEoln = false;
			// The background colour stays null when none is given; the fore colour is read from
			// ec, so ec must not be null.
			if (backColor != null)
				backClr = backColor.getRgbColor(null, null);
			foreClr = ec.getCalculatedForeColor();
		}


		public virtual void draw(Graphics g)
		{
			float degAngle = (float)(0 - rotation);

			// Translate, rotate and translate back turn the drawing about (xpos, ypos), so the
			// background, text and lines all rotate with it. The mirrored steps at the end cancel
			// this.
			g.TranslateTransform(xpos, ypos);
			g.RotateTransform(degAngle);
			g.TranslateTransform((float)(0 - xpos), (float)(0 - ypos));
			drawBackground(g);
			string str = text;
			if ((chr.isAllCaps() || chr.isSmallCaps()))
				str = text.ToUpper();
			SolidBrush sb = new SolidBrush(Color.FromArgb(foreClr.getRed(), foreClr.getGreen(), foreClr.getBlue()));
			System.Drawing.Font font = getFont();

			float emHeight = font.FontFamily.GetEmHeight(font.Style);
			float cellAscent = font.FontFamily.GetCellAscent(font.Style);
			float fontSize = (float)font.Size;
			// The ascent in points is cellAscent × size / emHeight, cut to a whole point and then
			// turned into twips. An em of 2048 with a cell ascent of 1854 at 12 pt gives 10.86, so
			// 10 and then 200.
			int ascent = IKVM.Runtime.ByteCodeHelper.f2i((float)((cellAscent * fontSize / emHeight))) * 20;
			
			// DrawString treats y as the top of the text cell, so lifting it by the ascent puts
			// the baseline on ypos.
			g.DrawString(str, font, sb, xpos, ypos - ascent);
			drawUnderline(g, str, font, length);
			drawStrikethrough(g, length);

			g.TranslateTransform(xpos, ypos);
			g.RotateTransform(-degAngle);
			g.TranslateTransform(-xpos, -ypos);
		}

		private void drawBackground(Graphics a)
		{
			if (backClr != null)
			{
				Color color = Color.FromArgb(backClr.getRed(), backClr.getGreen(), backClr.getBlue());
				SolidBrush brush = new SolidBrush(color);
				// The box runs from the line ascent above the baseline to the descent below it,
				// and it is as wide as the drawn length, not the measured text.
				a.FillRectangle(brush, xpos, (float)(this.ypos - line.getLineAscent()), length, line.getLineAscent() + line.getDescent());
			}
		}

		private System.Drawing.Font getFont()
		{
			int unicode = ((chr.getCharset() != 2) ? 0 : 2);
			FontStyle style = FontStyle.Regular;
			if (chr.isBoldByCharset())
				style |= FontStyle.Bold;
			if (chr.isItalicByCharset())
				style |= FontStyle.Italic;
			// The font is made at half the size getDisplayedFontSize reports, with bold and italic
			// taken from the charset flags.
			System.Drawing.Font font = new System.Drawing.Font(fontName, (float)(chr.getDisplayedFontSize(unicode) / 2f), style);
			return font;
		}

		/// <summary>
		/// Underlines the text halfway down its descent, in the underline colour if it has one. Heavy
		/// and thick lines are two points wide, double ones two lines 40 twips apart; a words
		/// underline leaves the spaces out.
		/// </summary>
		private void drawUnderline(Graphics a, string str, System.Drawing.Font font, float width)
		{
			UnderlineProperty underline = chr.getUnderline();
			// A missing underline counts as none; an underline without its own colour uses the
			// text colour.
			int type = underline == null ? UnderlineProperty.UNDER_NONE : underline.getType();
			if (type == UnderlineProperty.UNDER_NONE)
				return;
			RgbColor rgb = underline.getColor() != null ? underline.getColor().getRgbColor(null, null) : null;
			rgb = rgb ?? foreClr;
			Pen pen = new Pen(Color.FromArgb(rgb.getRed(), rgb.getGreen(), rgb.getBlue()));
			bool heavy = type == UnderlineProperty.UNDER_THICK || type == UnderlineProperty.UNDER_DASH_DOT_HEAVY || type == UnderlineProperty.UNDER_DASH_LONG_HEAVY || type == UnderlineProperty.UNDER_DASHED_HEAVY || type == UnderlineProperty.UNDER_DOT_DOT_DASH_HEAVY || type == UnderlineProperty.UNDER_DOTTED_HEAVY || type == UnderlineProperty.UNDER_WAVY_HEAVY;
			pen.Width = heavy ? 40f : 20f;
			if (type == UnderlineProperty.UNDER_DOTTED || type == UnderlineProperty.UNDER_DOTTED_HEAVY)
				pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			else if (type == UnderlineProperty.UNDER_DASH || type == UnderlineProperty.UNDER_DASHED_HEAVY || type == UnderlineProperty.UNDER_DASH_LONG || type == UnderlineProperty.UNDER_DASH_LONG_HEAVY)
				pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
			else if (type == UnderlineProperty.UNDER_DOT_DASH || type == UnderlineProperty.UNDER_DASH_DOT_HEAVY)
				pen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
			else if (type == UnderlineProperty.UNDER_DOT_DOT_DASH || type == UnderlineProperty.UNDER_DOT_DOT_DASH_HEAVY)
				pen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
			float underY = (float)(ypos + line.getDescent() / 2f);
			bool twoLines = type == UnderlineProperty.UNDER_DOUBLE || type == UnderlineProperty.UNDER_WAVY_DOUBLE;
			// Each run of non-space characters is its own line for a words underline; the runs are
			// placed by measuring the text before them and scaled to the drawn length.
			float textWidth = str.Length == 0 ? 0 : a.MeasureString(str, font).Width;
			int start = 0;
			// An empty string skips the loop, so it gets no underline whatever the length.
			while (start < str.Length)
			{
				int end = start;
				if (type == UnderlineProperty.UNDER_WORDS)
				{
					while (start < str.Length && str[start] == ' ')
						start++;
					end = start;
					while (end < str.Length && str[end] != ' ')
						end++;
				}
				else
					end = str.Length;
				// Trailing spaces under a words underline leave an empty run, which draws nothing
				// but still ends the loop.
				if (end > start)
				{
					// Runs are placed in proportion to the measured text. For 'ab cd' measured 100
					// wide and drawn 200 long, a prefix 'ab ' measuring 60 starts the 'cd' run at
					// 120. With a zero measured width the line spans the whole drawn length.
					float x1 = textWidth <= 0 ? 0 : a.MeasureString(str.Substring(0, start), font).Width * width / textWidth;
					float x2 = textWidth <= 0 ? width : a.MeasureString(str.Substring(0, end), font).Width * width / textWidth;
					a.DrawLine(pen, xpos + x1, underY, xpos + x2, underY);
					if (twoLines)
						a.DrawLine(pen, xpos + x1, underY + 40f, xpos + x2, underY + 40f);
				}
				start = end;
			}
		}

		private void drawStrikethrough(Graphics a, float width)
		{
			Pen col = new Pen(Color.Black);
			col.Width = 20f;
			Integer strikeThroughObj = chr.getStrikeThrough();
			if (strikeThroughObj != null && strikeThroughObj.intValue() != 0)
			{
				// The strike line sits a third of the text ascent above the baseline, moved 20
				// twips lower.
				float strikeY = (float)(ypos - (float)(line.getTextAscent() / 3f) + 20f);
				int strikeType = strikeThroughObj.intValue();
				// Type 1 draws one line and type 2 draws two lines, 20 twips above and below; any
				// other value draws nothing. The pen is always black and 20 twips wide.
				if (strikeType == 1)
				{
					a.DrawLine(col, xpos, strikeY, (float)(xpos + width), strikeY);
					return;
				}
				if (strikeType != 2)
				{
					return;
				}
				int gap = 20;
				a.DrawLine(col, xpos, (float)(strikeY - gap), (float)(xpos + width), (float)(strikeY - gap));
				a.DrawLine(col, xpos, (float)(strikeY + gap), (float)(xpos + width), (float)(strikeY + gap));
			}
		}

		public override string ToString()
		{
			return new StringBuilder().append("(").append(xpos).append(", ").append(ypos).append(", ").append(text).append(")").toString();
		}
	}
}
