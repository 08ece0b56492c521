// Stand-in (stubs/) for the ChartDirector chart renderer: PieChart, a pie or donut of values with labels, only the
// members the engine calls. It draws the sectors and their labels plainly (flat, no 3D depth).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace ChartDirector
{
	public class PieChart : BaseChart
	{
		private double[] data = new double[0];
		private string[] labels = new string[0];
		private readonly List<Sector> sectors = new List<Sector>();
		private int centerX, centerY, radius, innerRadius;
		private double startAngle;
		private string labelFormat = "{label}";
		private TextBox labelStyle = new TextBox();
		private int labelLayout = Chart.CircleLayout;
		private int labelPos;
		private int joinLineColor = Chart.Transparent;
		private int explodeSector = -2;
		private int explodeDistance;

		public PieChart(int width, int height) : base(width, height)
		{
			centerX = width / 2;
			centerY = height / 2;
			radius = Math.Min(width, height) / 3;
		}

		public void setData(double[] data, string[] labels)
		{
			this.data = data ?? new double[0];
			this.labels = labels ?? new string[0];
		}

		public void setPieSize(int x, int y, int r)
		{
			centerX = x;
			centerY = y;
			radius = r;
			innerRadius = 0;
		}

		public void setDonutSize(int x, int y, int r, int r2)
		{
			setPieSize(x, y, r);
			innerRadius = r2;
		}

		public void setStartAngle(double angle)
		{
			startAngle = angle;
		}

		/// <summary>The depth is not drawn.</summary>
		public void set3D(int depth, int angle)
		{
		}

		public void setExplode(int sectorNo, int distance)
		{
			explodeSector = sectorNo;
			explodeDistance = distance;
		}

		public void setJoinLine(int color)
		{
			joinLineColor = color;
		}

		public void setLabelFormat(string format)
		{
			labelFormat = format;
		}

		public void setLabelLayout(int layout)
		{
			labelLayout = layout;
		}

		public void setLabelLayout(int layout, int pos)
		{
			labelLayout = layout;
			labelPos = pos;
		}

		public TextBox setLabelStyle()
		{
			return labelStyle;
		}

		public TextBox setLabelStyle(string font, double fontSize)
		{
			labelStyle.setFontStyle(font);
			labelStyle.setFontSize(fontSize);
			return labelStyle;
		}

		public Sector getSector(int i)
		{
			while (sectors.Count <= i)
				sectors.Add(new Sector());
			return sectors[i];
		}

		private int sectorColor(int i)
		{
			return i < sectors.Count && sectors[i].color != -1 ? sectors[i].color : paletteColor(i);
		}

		private string label(int i, double total)
		{
			string format = i < sectors.Count && sectors[i].labelFormat != null ? sectors[i].labelFormat : labelFormat;
			double percent = total == 0 ? 0 : data[i] * 100 / total;
			// Only {label}, {value} and {percent} are filled in, each with an optional |digits;
			// ChartDirector also fills fields such as {sector}, which stay as written here.
			return System.Text.RegularExpressions.Regex.Replace(format ?? "", @"\{(label|value|percent)(\|(\d+))?[^}]*\}", m =>
			{
				string digits = m.Groups[3].Success ? m.Groups[3].Value : null;
				switch (m.Groups[1].Value)
				{
					case "label":
						return i < labels.Length ? labels[i] : "";
					case "value":
						return digits == null ? formatNumber(data[i]) : data[i].ToString("F" + digits, CultureInfo.InvariantCulture);
					default:
						return percent.ToString("F" + (digits ?? "0"), CultureInfo.InvariantCulture);
				}
			});
		}

		internal override void drawContent(Graphics g)
		{
			double total = 0;
			foreach (double v in data)
				if (v != Chart.NoValue && v > 0)
					total += v;
			if (total <= 0 || radius <= 0)
				return;
			// Angles run clockwise from 12 o'clock, as pie charts are read.
			double angle = startAngle;
			for (int i = 0; i < data.Length; i++)
			{
				double v = data[i];
				if (v == Chart.NoValue || v <= 0)
					continue;
				double sweep = v * 360 / total;
				double mid = (angle + sweep / 2 - 90) * Math.PI / 180;
				int dx = 0, dy = 0;
				if (explodeSector == -1 || explodeSector == i)
				{
					dx = (int)(Math.Cos(mid) * explodeDistance);
					dy = (int)(Math.Sin(mid) * explodeDistance);
				}
				Rectangle r = new Rectangle(centerX - radius + dx, centerY - radius + dy, 2 * radius, 2 * radius);
				using (Brush b = brush(sectorColor(i)))
					if (b != null)
						g.FillPie(b, r, (float)(angle - 90), (float)sweep);
				Sector s = i < sectors.Count ? sectors[i] : null;
				if (s != null && s.edgeWidth > 0)
				{
					Color? k = color(s.edgeColor);
					if (k.HasValue)
						using (Pen p = new Pen(k.Value, s.edgeWidth))
							g.DrawPie(p, r, (float)(angle - 90), (float)sweep);
				}
				string text = label(i, total);
				if (text.Length > 0)
				{
					TextBox style = s != null && s.labelStyle != null ? s.labelStyle : labelStyle;
					using (Font f = style.font())
					using (Brush tb = brush(style.fontColor) ?? new SolidBrush(Color.Black))
					{
						SizeF size = TextBox.measure(text, f);
						// Labels always sit just outside the rim on the sector's middle angle; the
						// label layout and join line colour are stored but not used, unlike
						// ChartDirector's SideLayout, which lines labels up at the left and right
						// and joins them to their sectors.
						double lr = radius + 4 + labelPos;
						float lx = (float)(centerX + dx + Math.Cos(mid) * lr), ly = (float)(centerY + dy + Math.Sin(mid) * lr);
						if (Math.Cos(mid) < 0)
							lx -= size.Width;
						g.DrawString(text, f, tb, lx, ly - size.Height / 2);
					}
				}
				angle += sweep;
			}
			// The donut hole is painted white rather than left open, so on a coloured background
			// it shows as a white disc.
			if (innerRadius > 0)
				using (Brush hole = new SolidBrush(Color.White))
					g.FillEllipse(hole, centerX - innerRadius, centerY - innerRadius, 2 * innerRadius, 2 * innerRadius);
		}

		internal override List<LegendEntry> legendEntries()
		{
			List<LegendEntry> entries = new List<LegendEntry>();
			for (int i = 0; i < labels.Length && i < data.Length; i++)
				entries.Add(new LegendEntry { name = labels[i], color = sectorColor(i) });
			return entries;
		}
	}
}
