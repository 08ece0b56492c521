// Stand-in (stubs/) for the ChartDirector chart renderer: LegendBox, the legend of a chart (a key and a name per
// named data set or pie sector), only the members the engine calls.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ChartDirector
{
	public class LegendBox : TextBoxImpl
	{
		private readonly BaseChart chart;
		private bool vertical;
		private int cols;
		private int keyWidth = -1;
		private int keyHeight = -1;
		private int keyGap = 5;
		private int rowGap = 2;
		private int keyBorder = Chart.Transparent;
		private bool lineStyleKey;
		private bool reverse;
		private readonly List<BaseChart.LegendEntry> keys = new List<BaseChart.LegendEntry>();

		internal LegendBox(BaseChart chart, int x, int y, bool vertical)
		{
			this.chart = chart;
			this.x = x;
			this.y = y;
			this.vertical = vertical;
			margin = 5;
		}

		internal LegendBox place(int x, int y, bool vertical)
		{
			setPos(x, y);
			this.vertical = vertical;
			return this;
		}

		public void setCols(int cols)
		{
			this.cols = cols;
		}

		public void setKeySize(int width)
		{
			keyWidth = width;
		}

		public void setKeySize(int width, int height)
		{
			keyWidth = width;
			keyHeight = height;
		}

		public void setKeySpacing(int keySpacing, int lineSpacing)
		{
			keyGap = keySpacing;
			rowGap = lineSpacing;
		}

		public void setKeyBorder(int edgeColor)
		{
			keyBorder = edgeColor;
		}

		public void setLineStyleKey()
		{
			lineStyleKey = true;
		}

		public void addKey(string text, int color)
		{
			keys.Add(new BaseChart.LegendEntry { name = text, color = color });
		}

		public void setReverse()
		{
			reverse = true;
		}

		public void setMargin(int left, int right, int top, int bottom)
		{
			// ChartDirector keeps a separate margin for each side; this stub uses the largest of
			// the four on every side, so margins of 2, 10, 2, 2 give 10 pixels all round.
			margin = Math.Max(Math.Max(left, right), Math.Max(top, bottom));
		}

		private int columns(int count)
		{
			if (cols > 0)
				return cols;
			return vertical ? 1 : Math.Max(count, 1);
		}

		private Size layout(out int cellWidth, out int cellHeight, out List<BaseChart.LegendEntry> entries)
		{
			entries = chart.legendEntries();
			entries.AddRange(keys);
			if (reverse)
				entries.Reverse();
			cellWidth = 0;
			cellHeight = 0;
			using (Font f = font())
			{
				foreach (BaseChart.LegendEntry e in entries)
				{
					SizeF s = measure(e.name, f);
					cellWidth = Math.Max(cellWidth, (int)Math.Ceiling(s.Width));
					cellHeight = Math.Max(cellHeight, (int)Math.Ceiling(s.Height));
				}
			}
			int kw = keyWidth > 0 ? keyWidth : cellHeight, kh = keyHeight > 0 ? keyHeight : cellHeight;
			cellWidth += kw + keyGap + keyGap;
			cellHeight = Math.Max(cellHeight, kh) + rowGap;
			int c = columns(entries.Count), rows = entries.Count == 0 ? 0 : (entries.Count + c - 1) / c;
			return new Size(Math.Min(c, entries.Count) * cellWidth + 2 * margin, rows * cellHeight + 2 * margin);
		}

		public override int getWidth()
		{
			return width >= 0 ? width : layout(out _, out _, out _).Width;
		}

		public override int getHeight()
		{
			return height >= 0 ? height : layout(out _, out _, out _).Height;
		}

		internal void drawLegend(Graphics g)
		{
			Size size = layout(out int cw, out int ch, out List<BaseChart.LegendEntry> entries);
			if (entries.Count == 0)
				return;
			Rectangle r = new Rectangle(x, y, width >= 0 ? width : size.Width, height >= 0 ? height : size.Height);
			BaseChart.fill(g, fillColor, r);
			BaseChart.outline(g, edgeColor, 1, r);
			int c = columns(entries.Count);
			using (Font f = font())
			using (Brush tb = BaseChart.brush(fontColor) ?? new SolidBrush(Color.Black))
			{
				for (int i = 0; i < entries.Count; i++)
				{
					int ex = r.X + margin + (i % c) * cw, ey = r.Y + margin + (i / c) * ch;
					int kh = keyHeight > 0 ? keyHeight : ch - rowGap, kw = keyWidth > 0 ? keyWidth : kh;
					Rectangle key = new Rectangle(ex, ey + (ch - rowGap - kh) / 2, kw, kh);
					if (lineStyleKey && entries[i].line)
						BaseChart.line(g, entries[i].color, 2, key.X, key.Y + kh / 2, key.Right, key.Y + kh / 2);
					else
					{
						BaseChart.fill(g, entries[i].color, key);
						BaseChart.outline(g, keyBorder, 1, key);
					}
					g.DrawString(entries[i].name, f, tb, ex + kw + keyGap, ey);
				}
			}
		}
	}
}
