// Stand-in (stubs/) for the ChartDirector chart renderer: XYChart, a chart with a plot area, axes and layers, only
// the members the engine calls. It draws the plot area, grid, bars, lines, areas, error boxes and axis labels
// plainly.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ChartDirector
{
	public class XYChart : BaseChart
	{
		internal readonly List<Layer> layers = new List<Layer>();
		private readonly PlotArea plotArea = new PlotArea();
		private readonly Axis x1, y1, x2, y2;
		private bool swapped;
		private int axisAtOrigin;

		public XYChart(int width, int height) : base(width, height)
		{
			x1 = new Axis(this, true, false);
			y1 = new Axis(this, false, false);
			x2 = new Axis(this, true, true);
			y2 = new Axis(this, false, true);
			plotArea.setPos(width / 10, height / 10);
			plotArea.setWidth(width * 8 / 10);
			plotArea.setHeight(height * 7 / 10);
			plotArea.fillColor = 0xffffff;
			plotArea.edgeColor = 0x808080;
		}

		public Axis xAxis()
		{
			return x1;
		}

		public Axis yAxis()
		{
			return y1;
		}

		public Axis xAxis2()
		{
			return x2;
		}

		public Axis yAxis2()
		{
			return y2;
		}

		public PlotArea getPlotArea()
		{
			return plotArea;
		}

		public PlotArea setPlotArea(int x, int y, int width, int height, int bgColor, int altBgColor, int edgeColor,
			int hGridColor, int vGridColor)
		{
			plotArea.setPos(x, y);
			plotArea.setWidth(width);
			plotArea.setHeight(height);
			plotArea.setBackground(bgColor, altBgColor, edgeColor);
			plotArea.hGridColor = hGridColor;
			plotArea.vGridColor = vGridColor;
			return plotArea;
		}

		/// <summary>Fits the plot area into the box, keeping the minimum size.</summary>
		public void packPlotArea(int leftX, int topY, int rightX, int bottomY, int minWidth, int minHeight)
		{
			plotArea.setPos(leftX, topY);
			plotArea.setWidth(Math.Max(rightX - leftX, minWidth));
			plotArea.setHeight(Math.Max(bottomY - topY, minHeight));
		}

		/// <summary>The scales are worked out when they are read, so there is nothing to do first.</summary>
		public void layoutAxes()
		{
		}

		public void swapXY()
		{
			swapped = true;
		}

		/// <summary>
		/// ChartDirector clips layers to the plot area when this is called; this stub does nothing,
		/// so drawing outside the axis range is not cut off.
		/// </summary>
		public void setClipping()
		{
		}

		public void setAxisAtOrigin(int mode)
		{
			axisAtOrigin = mode;
		}

		public BarLayer addBarLayer2(int dataCombineMethod)
		{
			return add(new BarLayer(this, dataCombineMethod));
		}

		public BarLayer addBarLayer3(double[] data, int[] colors)
		{
			BarLayer layer = add(new BarLayer(this, Chart.Side));
			layer.addDataSet(data);
			layer.barColors = colors;
			return layer;
		}

		public LineLayer addLineLayer2()
		{
			return add(new LineLayer(this));
		}

		/// <summary>
		/// A spline layer here is a plain line layer, so its points are joined by straight
		/// segments, not a smooth curve.
		/// </summary>
		public LineLayer addSplineLayer()
		{
			return add(new LineLayer(this));
		}

		public AreaLayer addAreaLayer2(int dataCombineMethod)
		{
			return add(new AreaLayer(this, dataCombineMethod));
		}

		public BoxWhiskerLayer addBoxWhiskerLayer(double[] boxTop, double[] boxBottom, double[] maxData, double[] minData,
			double[] midData, int fillColor, int whiskerColor)
		{
			return add(new BoxWhiskerLayer(this, boxTop, boxBottom, maxData, minData, midData, fillColor, whiskerColor));
		}

		private T add<T>(T layer) where T : Layer
		{
			layers.Add(layer);
			return layer;
		}

		public Layer getLayer(int i)
		{
			return i >= 0 && i < layers.Count ? layers[i] : null;
		}

		public int getLayerCount()
		{
			return layers.Count;
		}

		public int getXCoor(double value)
		{
			return valueCoor(value, x1);
		}

		public int getYCoor(double value)
		{
			return valueCoor(value, y1);
		}

		/// <summary>The pixel of a value along its axis: x runs left to right (top to bottom when swapped), y bottom to
		/// top (left to right when swapped).</summary>
		internal int valueCoor(double value, Axis axis)
		{
			axis.scale(out double min, out double max, out _);
			double f = max == min ? 0 : (value - min) / (max - min);
			bool horizontal = axis.isX != swapped;
			if (horizontal)
				return (int)Math.Round(plotArea.getLeftX() + f * plotArea.getWidth());
			if (axis.isX)
				return (int)Math.Round(plotArea.getTopY() + f * plotArea.getHeight());
			return (int)Math.Round(plotArea.getBottomY() - f * plotArea.getHeight());
		}

		internal bool horizontal(Axis axis)
		{
			return axis.isX != swapped;
		}

		/// <summary>Where the axis line runs: x of a vertical axis, y of a horizontal one (the other the plot area's
		/// corner).</summary>
		internal Point axisLine(Axis axis)
		{
			int x = axis.second && !horizontal(axis) ? plotArea.getRightX() : plotArea.getLeftX();
			int y = axis.second && horizontal(axis) ? plotArea.getTopY() : plotArea.getBottomY();
			if (axisAtOrigin == Chart.XAxisAtOrigin && horizontal(axis) && !axis.second)
			{
				y1.scale(out double min, out double max, out _);
				if (min < 0 && max > 0)
					y = valueCoor(0, y1);
			}
			return new Point(x, y);
		}

		private PointF point(double x, double y, Axis yAxis)
		{
			int px = valueCoor(x, x1), py = valueCoor(y, yAxis);
			return swapped ? new PointF(py, px) : new PointF(px, py);
		}

		internal override void drawContent(Graphics g)
		{
			Rectangle area = new Rectangle(plotArea.getLeftX(), plotArea.getTopY(), plotArea.getWidth(), plotArea.getHeight());
			BaseChart.fill(g, plotArea.fillColor, area);
			double[] yTicks = y1.getTicks();
			// Only lines at the y-axis ticks are drawn; ChartDirector also draws grid lines at the
			// x-axis ticks and fills alternate bands with altFillColor, neither of which happens
			// here.
			foreach (double t in yTicks)
			{
				int p = valueCoor(t, y1);
				if (swapped)
					line(g, plotArea.vGridColor, 1, p, area.Top, p, area.Bottom);
				else
					line(g, plotArea.hGridColor, 1, area.Left, p, area.Right, p);
			}
			foreach (Layer layer in layers)
				drawLayer(g, layer);
			foreach (Axis axis in new[] { x1, y1 })
				foreach (KeyValuePair<double, int> mark in axis.marks)
				{
					int p = valueCoor(mark.Key, axis);
					if (horizontal(axis))
						line(g, mark.Value, 1, p, area.Top, p, area.Bottom);
					else
						line(g, mark.Value, 1, area.Left, p, area.Right, p);
				}
			outline(g, plotArea.edgeColor, 1, area);
			drawAxis(g, x1, area);
			drawAxis(g, y1, area);
		}

		private void drawLayer(Graphics g, Layer layer)
		{
			int n = layer.pointCount();
			if (layer is BoxWhiskerLayer bw)
			{
				// Box-whisker layers are drawn as just the whisker line from max to min, or from
				// box top to box bottom when those are null; the box fill and the mid line that
				// ChartDirector draws are left out.
				double[] hi = bw.maxData ?? bw.boxTop, lo = bw.minData ?? bw.boxBottom;
				for (int i = 0; hi != null && lo != null && i < hi.Length && i < lo.Length; i++)
				{
					if (hi[i] == Chart.NoValue || lo[i] == Chart.NoValue)
						continue;
					PointF a = point(layer.xOf(i), hi[i], y1), b = point(layer.xOf(i), lo[i], y1);
					line(g, bw.whiskerColor == Chart.Transparent ? 0 : bw.whiskerColor, Math.Max(layer.lineWidth, 1), a.X, a.Y, b.X, b.Y);
				}
				return;
			}
			// Data labels, aggregate labels and custom labels stored on the layer are not drawn by
			// this stub.
			int sets = layer.dataSets.Count;
			double slot = 1.0;
			double[] pos = new double[n], neg = new double[n];
			for (int d = 0; d < sets; d++)
			{
				DataSet ds = layer.dataSets[d];
				Axis yAxis = layer.yAxisOf(ds);
				int c = ds.color != -1 ? ds.color : paletteColor(d + layers.IndexOf(layer));
				if (layer is BarLayer bar)
				{
					bool stacked = layer.combineMethod == Chart.Stack || layer.combineMethod == Chart.Percentage;
					double w = slot * (1 - bar.barGap) / (stacked ? 1 : Math.Max(sets, 1));
					for (int i = 0; i < ds.data.Length; i++)
					{
						double v = ds.data[i];
						if (v == Chart.NoValue)
							continue;
						if (layer.combineMethod == Chart.Percentage)
							v = percent(layer, i, v);
						double from = stacked ? (v >= 0 ? pos[i] : neg[i]) : layer.baseLine, to = from + v;
						if (stacked)
						{
							if (v >= 0) pos[i] = to; else neg[i] = to;
						}
						double x = layer.xOf(i) - slot * (1 - bar.barGap) / 2 + (stacked ? 0 : d * w);
						PointF a = point(x, from, yAxis), b = point(x + w, to, yAxis);
						Rectangle r = Rectangle.Round(RectangleF.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y)));
						int bc = bar.barColors != null && i < bar.barColors.Length ? bar.barColors[i] : c;
						fill(g, bc, r);
						outline(g, layer.borderColor == -1 ? Chart.Transparent : layer.borderColor, layer.borderWidth, r);
					}
				}
				else
				{
					List<PointF> pts = new List<PointF>();
					for (int i = 0; i < ds.data.Length; i++)
					{
						double v = ds.data[i];
						// A NoValue point is left out of pts, so the line runs straight across it,
						// whereas ChartDirector leaves a gap there unless a gap colour is set.
						if (v == Chart.NoValue)
							continue;
						if (layer.combineMethod == Chart.Stack || layer.combineMethod == Chart.Percentage)
						{
							if (layer.combineMethod == Chart.Percentage)
								v = percent(layer, i, v);
							pos[i] += v;
							v = pos[i];
						}
						pts.Add(point(layer.xOf(i), v, yAxis));
					}
					if (layer is AreaLayer && pts.Count > 1)
					{
						PointF first = pts[0], last = pts[pts.Count - 1];
						PointF baseline = point(0, 0, yAxis);
						List<PointF> poly = new List<PointF>(pts);
						poly.Add(swapped ? new PointF(baseline.X, last.Y) : new PointF(last.X, baseline.Y));
						poly.Add(swapped ? new PointF(baseline.X, first.Y) : new PointF(first.X, baseline.Y));
						using (Brush b = brush(c))
							if (b != null)
								g.FillPolygon(b, poly.ToArray());
					}
					else if (pts.Count > 1 && ds.lineWidth != 0)
					{
						Color? k = color(c);
						if (k.HasValue)
							using (Pen p = new Pen(k.Value, ds.lineWidth > 0 ? ds.lineWidth : Math.Max(layer.lineWidth, 1)))
								g.DrawLines(p, pts.ToArray());
					}
					if (ds.symbolSize > 0 || pts.Count == 1 || ds.lineWidth == 0)
					{
						int s = ds.symbolSize > 0 ? ds.symbolSize : 5;
						foreach (PointF p in pts)
							fill(g, ds.symbolColor != -1 ? ds.symbolColor : c, new Rectangle((int)p.X - s / 2, (int)p.Y - s / 2, s, s));
					}
				}
			}
		}

		private static double percent(Layer layer, int i, double v)
		{
			double sum = 0;
			foreach (DataSet ds in layer.dataSets)
			{
				double x = ds.getValue(i);
				if (x != Chart.NoValue)
					sum += Math.Abs(x);
			}
			return sum == 0 ? 0 : v * 100 / sum;
		}

		private void drawAxis(Graphics g, Axis axis, Rectangle area)
		{
			bool horizontal = this.horizontal(axis);
			int c = axis.axisColor;
			Point at = axisLine(axis);
			if (horizontal)
				line(g, c, axis.width, area.Left, at.Y, area.Right, at.Y);
			else
				line(g, c, axis.width, at.X, area.Top, at.X, area.Bottom);
			using (Font f = axis.labelStyle.font())
			using (Brush b = brush(axis.labelColor) ?? new SolidBrush(Color.Black))
			{
				foreach (double t in axis.getTicks())
				{
					string label = axis.getLabel(t);
					if (string.IsNullOrEmpty(label))
						continue;
					int p = valueCoor(t, axis);
					SizeF s = TextBox.measure(label, f);
					if (horizontal)
						g.DrawString(label, f, b, p - s.Width / 2, area.Bottom + axis.labelGap);
					else
						g.DrawString(label, f, b, area.Left - axis.labelGap - s.Width, p - s.Height / 2);
				}
			}
		}

		internal override List<LegendEntry> legendEntries()
		{
			List<LegendEntry> entries = new List<LegendEntry>();
			foreach (Layer layer in layers)
			{
				if (layer.legendMode == Chart.NoLegend)
					continue;
				for (int d = 0; d < layer.dataSets.Count; d++)
				{
					DataSet ds = layer.dataSets[d];
					if (string.IsNullOrEmpty(ds.name))
						continue;
					entries.Add(new LegendEntry { name = ds.name, color = ds.color != -1 ? ds.color : paletteColor(d + layers.IndexOf(layer)), line = layer is LineLayer });
				}
			}
			return entries;
		}
	}
}
