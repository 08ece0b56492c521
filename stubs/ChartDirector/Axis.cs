// Stand-in (stubs/) for the ChartDirector chart renderer: Axis, an axis of an XY chart with its scale and labels,
// only the members the engine calls. Without a scale set, the scale is worked out from the data of the layers
// that use the axis (nice steps, zero included).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace ChartDirector
{
	public class Axis
	{
		private readonly XYChart chart;
		internal readonly bool isX;
		internal readonly bool second;
		internal string[] labels;
		internal double[] labelValues;
		private double lower, upper, step;
		private bool scaleSet;
		internal bool dateScale;
		internal string labelFormat;
		internal TextBox labelStyle = new TextBox();
		internal readonly SortedDictionary<double, string> customLabels = new SortedDictionary<double, string>();
		internal int axisColor = 0x000000;
		internal int labelColor = 0x000000;
		internal int width = 1;
		internal int labelGap = 3;
		internal int tickLength = 3;
		internal double tickOffset;
		internal TextBox title;
		internal readonly SortedDictionary<double, int> marks = new SortedDictionary<double, int>();

		internal Axis(XYChart chart, bool isX, bool second)
		{
			this.chart = chart;
			this.isX = isX;
			this.second = second;
			labelStyle.setFontSize(8);
		}

		public void setLabels(string[] labels)
		{
			this.labels = labels;
			labelValues = null;
		}

		public void setLabels2(double[] values)
		{
			labelValues = values;
			labels = null;
		}

		public void setLabels2(DateTime[] values)
		{
			labelValues = new double[values.Length];
			for (int i = 0; i < values.Length; i++)
				labelValues[i] = Chart.CTime(values[i]);
			labels = null;
			dateScale = true;
		}

		public void addLabel(double pos, string label)
		{
			customLabels[pos] = label;
		}

		public void setLinearScale(double lowerLimit, double upperLimit, double majorTickInc)
		{
			lower = lowerLimit;
			upper = upperLimit;
			step = majorTickInc;
			scaleSet = true;
		}

		/// <summary>
		/// The minor tick step is ignored, and this stub draws no minor ticks; ChartDirector draws
		/// minor ticks at that step.
		/// </summary>
		public void setLinearScale(double lowerLimit, double upperLimit, double majorTickInc, double minorTickInc)
		{
			setLinearScale(lowerLimit, upperLimit, majorTickInc);
		}

		public void setDateScale(DateTime lowerLimit, DateTime upperLimit, double majorTickInc, double minorTickInc)
		{
			setLinearScale(Chart.CTime(lowerLimit), Chart.CTime(upperLimit), majorTickInc);
			dateScale = true;
		}

		public void setLabelFormat(string format)
		{
			labelFormat = format;
		}

		public TextBox setLabelStyle(string font, double fontSize, int fontColor, double fontAngle)
		{
			labelStyle.setFontStyle(font);
			labelStyle.setFontSize(fontSize);
			labelStyle.setFontColor(fontColor);
			labelStyle.setFontAngle(fontAngle);
			labelColor = fontColor;
			return labelStyle;
		}

		public void setLabelGap(int gap)
		{
			labelGap = gap;
		}

		/// <summary>
		/// The title and tick colours are ignored in this stub, unlike ChartDirector, which applies
		/// them to the axis title and ticks.
		/// </summary>
		public void setColors(int axisColor, int labelColor, int titleColor, int tickColor)
		{
			this.axisColor = axisColor;
			this.labelColor = labelColor;
			labelStyle.setFontColor(labelColor);
		}

		/// <summary>
		/// An empty body: this stub keeps no tick colours, while ChartDirector sets the major and
		/// minor tick colours.
		/// </summary>
		public void setTickColor(int majorTickColor, int minorTickColor)
		{
		}

		/// <summary>
		/// Only the major tick length is kept; ChartDirector also sets the minor tick length.
		/// </summary>
		public void setTickLength2(int majorTickLength, int minorTickLength)
		{
			tickLength = majorTickLength;
		}

		public void setTickOffset(double offset)
		{
			tickOffset = offset;
		}

		/// <summary>
		/// An empty body: ChartDirector sets the major and minor tick widths, and this stub keeps
		/// neither.
		/// </summary>
		public void setTickWidth(int majorTickWidth, int minorTickWidth)
		{
		}

		public void setWidth(int width)
		{
			this.width = width;
		}

		public TextBox setTitle(string text)
		{
			title = new TextBox(text);
			return title;
		}

		/// <summary>A line across the plot area at the value.</summary>
		public void addMark(double value, int color)
		{
			marks[value] = color;
		}

		/// <summary>The automatic scale keeps its own extensions and rounding.</summary>
		public void setAutoScale(double topExtension, double bottomExtension)
		{
		}

		public void setRounding(bool roundMin, bool roundMax)
		{
		}

		/// <summary>Back to the automatic scale.</summary>
		public void setLinearScale3()
		{
			scaleSet = false;
		}

		/// <summary>
		/// An empty body: ChartDirector sets whether the axis is indented, and this stub ignores
		/// the choice.
		/// </summary>
		public void setIndent(bool indent)
		{
		}

		/// <summary>
		/// An empty body: ChartDirector keeps this margin free at the axis end, and this stub
		/// reserves none.
		/// </summary>
		public void setMargin(int topMargin)
		{
		}

		/// <summary>
		/// Both margins are ignored here, unlike ChartDirector, which leaves them free at the two
		/// ends of the axis.
		/// </summary>
		public void setMargin(int topMargin, int bottomMargin)
		{
		}

		/// <summary>The x pixel of the axis line (the plot area's left edge for a horizontal axis).</summary>
		public int getX()
		{
			return chart.axisLine(this).X;
		}

		/// <summary>The y pixel of the axis line (the plot area's bottom edge for a vertical axis).</summary>
		public int getY()
		{
			return chart.axisLine(this).Y;
		}

		/// <summary>The room the axis takes beside the plot area: ticks, gap and its widest (or tallest) label.</summary>
		public int getThickness()
		{
			bool horizontal = chart.horizontal(this);
			int size = 0;
			using (System.Drawing.Font f = labelStyle.font())
				foreach (double t in getTicks())
				{
					System.Drawing.SizeF s = TextBox.measure(getLabel(t) ?? "", f);
					size = Math.Max(size, (int)Math.Ceiling(horizontal ? s.Height : s.Width));
				}
			return size + tickLength + labelGap;
		}

		/// <summary>Whether the axis places its points by index (labels, or layers without x data).</summary>
		internal bool categorical()
		{
			if (!isX || scaleSet)
				return false;
			if (labels != null)
				return true;
			foreach (Layer l in chart.layers)
				if (l.xData == null && l.dataSets.Count > 0)
					return true;
			return labelValues == null;
		}

		private int categoryCount()
		{
			int n = labels != null ? labels.Length : labelValues != null ? labelValues.Length : 0;
			foreach (Layer l in chart.layers)
				n = Math.Max(n, l.pointCount());
			return n;
		}

		/// <summary>Works out the scale from the data when none was set.</summary>
		internal void scale(out double min, out double max, out double inc)
		{
			if (scaleSet)
			{
				min = lower;
				max = upper;
				inc = step > 0 ? step : niceStep((upper - lower) / 5);
				return;
			}
			if (categorical())
			{
				min = -0.5;
				max = Math.Max(categoryCount(), 1) - 0.5;
				inc = 1;
				return;
			}
			double lo = double.MaxValue, hi = double.MinValue;
			foreach (Layer l in chart.layers)
			{
				if (isX)
				{
					if (l.xData != null)
						foreach (double v in l.xData)
							if (v != Chart.NoValue) { lo = Math.Min(lo, v); hi = Math.Max(hi, v); }
					continue;
				}
				bool stacked = l.combineMethod == Chart.Stack || l.combineMethod == Chart.Percentage;
				if (l.combineMethod == Chart.Percentage)
				{
					lo = Math.Min(lo, 0);
					hi = Math.Max(hi, 100);
					continue;
				}
				int n = l.pointCount();
				for (int i = 0; i < n; i++)
				{
					double pos = 0, neg = 0;
					foreach (DataSet ds in l.dataSets)
					{
						if (l.yAxisOf(ds) != this)
							continue;
						double v = ds.getValue(i);
						if (v == Chart.NoValue)
							continue;
						if (stacked)
						{
							if (v >= 0) pos += v; else neg += v;
						}
						else
						{
							lo = Math.Min(lo, v);
							hi = Math.Max(hi, v);
						}
					}
					if (stacked)
					{
						lo = Math.Min(lo, neg);
						hi = Math.Max(hi, pos);
					}
				}
				if (l is BoxWhiskerLayer bw && !second)
					foreach (double[] a in new[] { bw.maxData, bw.minData, bw.boxTop, bw.boxBottom })
						if (a != null)
							foreach (double v in a)
								if (v != Chart.NoValue) { lo = Math.Min(lo, v); hi = Math.Max(hi, v); }
			}
			if (lo > hi)
			{
				lo = 0;
				hi = isX ? Math.Max(categoryCount() - 1, 1) : 1;
			}
			if (!isX)
			{
				lo = Math.Min(lo, 0);
				hi = Math.Max(hi, 0);
			}
			if (hi == lo)
				hi = lo + 1;
			inc = niceStep((hi - lo) / 5);
			min = Math.Floor(lo / inc) * inc;
			max = Math.Ceiling(hi / inc) * inc;
		}

		private static double niceStep(double raw)
		{
			if (raw <= 0 || double.IsNaN(raw) || double.IsInfinity(raw))
				return 1;
			double mag = Math.Pow(10, Math.Floor(Math.Log10(raw)));
			double f = raw / mag;
			return (f <= 1 ? 1 : f <= 2 ? 2 : f <= 5 ? 5 : 10) * mag;
		}

		public double getMinValue()
		{
			scale(out double min, out _, out _);
			return min;
		}

		public double getMaxValue()
		{
			scale(out _, out double max, out _);
			return max;
		}

		public double[] getTicks()
		{
			scale(out double min, out double max, out double inc);
			List<double> ticks = new List<double>();
			if (categorical())
			{
				for (int i = 0; i < max + 0.5; i++)
					ticks.Add(i);
			}
			else
			{
				for (int i = 0; min + i * inc <= max + inc * 1e-9 && i < 1000; i++)
					ticks.Add(min + i * inc);
			}
			return ticks.ToArray();
		}

		public string getLabel(double value)
		{
			if (customLabels.TryGetValue(value, out string custom))
				return custom;
			if (categorical())
			{
				int i = (int)Math.Round(value);
				if (labels != null)
					return i >= 0 && i < labels.Length ? labels[i] : null;
				if (labelValues != null)
					return i >= 0 && i < labelValues.Length ? format(labelValues[i]) : null;
				return format(i);
			}
			return format(value);
		}

		/// <summary>A value in the axis's label format: {value|N} gives N decimals, a date scale gives the date.</summary>
		internal string format(double v)
		{
			if (dateScale)
				return Chart.NTime(v).ToString("d", CultureInfo.InvariantCulture);
			if (labelFormat != null)
			{
				Match m = Regex.Match(labelFormat, @"\{value\|(\d+)[^}]*\}");
				if (m.Success)
					return labelFormat.Replace(m.Value, v.ToString("F" + m.Groups[1].Value, CultureInfo.InvariantCulture));
				if (labelFormat.Contains("{value}"))
					return labelFormat.Replace("{value}", BaseChart.formatNumber(v));
			}
			return BaseChart.formatNumber(v);
		}
	}
}
