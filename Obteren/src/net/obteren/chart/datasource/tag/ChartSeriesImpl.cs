/*
 * Holds one chart series: its axis side, title, OHLCV string, report properties and an array of
 * plot points, plus display settings such as fill and border color. Points come in through the
 * constructor and addPlotPoint. addPlotPoint either appends them or, in merge mode, adds their
 * last numeric value into matching existing points, and when anything is added it replaces the
 * plotPoints array with a new one. setPtColors writes colors into stored points by index, so it
 * reaches only points already present. sortPlotPoints and sortDates reorder the array in place.
 */
using System.Runtime.CompilerServices;
using net.obteren.env;
using net.obteren.util.number;
using net.obteren.xmlreport;

using java.lang;
using java.util;
using IKVM.Attributes;
using static IKVM.Runtime.ByteCodeHelper;
using IKVM.Runtime;

namespace net.obteren.chart.datasource.tag
{
	internal class ChartSeriesImpl : Object, IChartSeries
	{
		[LineNumberTable(new byte[]
		{
			38,
			111,
			113,
			110,
			105,
			106,
			115,
			98
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setPtColors(ArrayList colors)
		{
			// Each list element is an object[] pair {Integer position, Integer color}, so {2, c}
			// colors the third point; a position at or past the end of plotPoints is ignored.
			// Every targeted point must be a ChartPlotPointImpl, because the color is written to
			// its field directly.
			Iterator i = colors.iterator();
			while (i.hasNext())
			{
				object[] pairs = (object[])i.next();
				int pos = ((Integer)pairs[0]).intValue();
				Integer color = (Integer)pairs[1];
				if (plotPoints.Length > pos)
				{
					((ChartPlotPointImpl)plotPoints[pos]).color = color;
				}
			}
		}

		/// <summary>
		/// Construct a chart series.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			181,
			104,
			104,
			103,
			109,
			103,
			104
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public ChartSeriesImpl(string axisSide, string seriesName, IChartPlotPoint[] pts, string ohlvc, ReportProperties paramReportProperties)
		{
			// The pts array is kept as given, not copied. The properties are read by addPlotPoint
			// for the "use.decimal" flag.
			this.properties = paramReportProperties;
			this.axisSide = axisSide;
			this.seriesName = seriesName;
			this.plotPoints = pts;
			this.ohlvc = ohlvc;
		}

		public virtual string getAxisSide()
		{
			return axisSide;
		}

		public virtual string getTitle()
		{
			return seriesName;
		}

		public virtual void setFillColor(string fillColor)
		{
			this.fillColor = fillColor;
		}

		public virtual string getFillColor()
		{
			return fillColor;
		}

		public virtual void setBorderColor(string borderColor)
		{
			this.borderColor = borderColor;
		}

		public virtual string getBorderColor()
		{
			return borderColor;
		}

		public virtual string getDash()
		{
			return dash;
		}

		public virtual bool isLineOn()
		{
			return lineOn;
		}

		public virtual string getLineWeight()
		{
			return lineWeight;
		}

		public virtual string getSmoothProp()
		{
			return smoothProp;
		}

		public virtual string getUID()
		{
			return null;
		}

		public virtual IChartPlotPoint[] getPlotPoints()
		{
			// This returns the live array. addPlotPoint swaps in a new array, so a reference taken
			// earlier does not show appended points, although merged totals do change the point
			// objects it shares.
			return plotPoints;
		}

		public virtual string getOHLCV()
		{
			return ohlvc;
		}

		public virtual void setOrder(int order)
		{
			this.order = order;
		}

		public virtual int getOrder()
		{
			return order;
		}

		public virtual int getColType(int i)
		{
			// we don't set it
			return -1;
		}

		/// <summary>
		/// Add in a series of plot points. If mergePts is set and the last value is a number, each new point whose other
		/// values all match an existing point has its last value added to that point; the rest are appended.
		/// </summary>
		/// <param name="pts"> </param>
		/// <param name="mergePts"> </param>
		[LineNumberTable(new byte[]
		{
			159,
			108,
			162,
			127,
			2,
			99,
			112,
			117,
			113,
			103,
			193,
			130,
			107,
			108,
			166,
			113,
			144,
			99,
			104,
			121,
			99,
			226,
			61,
			232,
			69,
			100,
			162,
			127,
			15,
			100,
			101,
			226,
			48,
			235,
			60,
			254,
			90,
			226,
			61,
			97,
			229,
			69,
			101,
			99,
			97,
			112,
			118,
			105,
			105,
			102,
			15,
			168,
			104
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addPlotPoint(IChartPlotPoint[] pts, bool mergePts)
		{
			// Merge mode needs both the flag and a Number as the last value of pts[0]; otherwise
			// every point is appended. For example, with 3 stored points and 2 new ones, the new
			// array has 5 entries: the old points at 0..2 and the new ones at 3..4.
			bool merge = mergePts && (pts[0].getObject(pts[0].getLength() - 1) is Number);
			if (!merge)
			{
				// just add, no merging
				IChartPlotPoint[] newPts = new IChartPlotPoint[plotPoints.Length + pts.Length];
				ByteCodeHelper.arraycopy(plotPoints, 0, newPts, 0, plotPoints.Length);
				ByteCodeHelper.arraycopy(pts, 0, newPts, plotPoints.Length, pts.Length);
				plotPoints = newPts;
				return;
			}

			int merged = 0;
			try
			{
				// now see if any matched
				int last = pts[0].getLength() - 1;
				for (int i = 0; i < pts.Length; i++)
				{
					IChartPlotPoint npt = pts[i];
					// A new point merges into the first existing point whose key matches, and the
					// break below stops the search there.
					for (int j = 0; j < plotPoints.Length; j++)
					{
						ChartPlotPointImpl pt = (ChartPlotPointImpl)plotPoints[j];
						bool match = true;
						for (int l = 0; l < last; l++)
						{
							if (!java.lang.Object.instancehelper_equals(npt.getObject(l), pt.getObject(l)))
							{
								match = false;
								break;
							}
						}
						if (!match)
						{
							continue;
						}
						// Example: stored ("A","Q1",5) and new ("A","Q1",3) match on both key
						// positions, so the stored value becomes 8 and the new point is not
						// appended.
						pt.data[last] = NumberUtils.add(pt.getNumber(last), npt.getNumber(last), properties.getBoolean("use.decimal"));
						merged++;
						// Merged entries are nulled in the caller's own array, which marks them to
						// be skipped when the rest are appended.
						pts[i] = null;
						break;
					}
				}
			}
			catch (System.Exception)
			{
				// If matching throws, the count and the nulled entries still agree, so points
				// merged so far stay merged and the remaining ones are appended below.
				TRAP.trap();
			}

			// add the rest of the missing ones
			int amt = pts.Length - merged;
			// amt counts the unmerged points; when all of them merged, the array is left as it is.
			if (amt == 0)
			{
				return;
			}
			IChartPlotPoint[] allPts = new IChartPlotPoint[plotPoints.Length + amt];
			ByteCodeHelper.arraycopy(plotPoints, 0, allPts, 0, plotPoints.Length);
			int pos = plotPoints.Length;
			for (int k = 0; k < pts.Length; k++)
			{
				if (pts[k] != null)
				{
					allPts[pos++] = pts[k];
				}
			}
			plotPoints = allPts;
		}

		/// <summary>
		/// Sort our plot points
		/// </summary>
		[LineNumberTable(new byte[]
		{
			63,
			109
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void sortPlotPoints()
		{
			// This uses the natural order, ChartPlotPointImpl.compareTo, which compares numeric
			// values from position 1. Object sorting in java.util.Arrays is stable, so points that
			// compare as equal keep their order.
			java.util.Arrays.sort(plotPoints);
		}

		/// <summary>
		/// Sort by date. Assumes dates are in first position. Makes from smallest to largest.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			160,
			94,
			115
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void sortDates()
		{
			java.util.Arrays.sort(plotPoints, new DateComparator(this));
		}

		internal class DateComparator : java.lang.Object, java.util.Comparator
		{
			/// <summary>
			/// Each of these forwards a Comparator default method to a static helper on Comparator,
			/// passing this comparator.
			/// </summary>
			[HideFromJava]
			public virtual java.util.Comparator thenComparing(java.util.Comparator a)
			{
				return java.util.Comparator.__n992a14a2cb15bee3f22bad92(this, a);
			}

			[HideFromJava]
			public virtual java.util.Comparator reversed()
			{
				return java.util.Comparator.__n0fc25931f46fc65a052dbe47(this);
			}

			[HideFromJava]
			public virtual java.util.Comparator thenComparing(java.util.function.Function a, java.util.Comparator b)
			{
				return java.util.Comparator.__n992a14a2cb15bee3f22bad92(this, a, b);
			}

			[HideFromJava]
			public virtual java.util.Comparator thenComparing(java.util.function.Function a)
			{
				return java.util.Comparator.__n992a14a2cb15bee3f22bad92(this, a);
			}

			[HideFromJava]
			public virtual java.util.Comparator thenComparingInt(java.util.function.ToIntFunction a)
			{
				return java.util.Comparator.__nb04b953c84fde04b7646fdaf(this, a);
			}

			[HideFromJava]
			public virtual java.util.Comparator thenComparingLong(java.util.function.ToLongFunction a)
			{
				return java.util.Comparator.__na9863834c1fecd6e3862a9ac(this, a);
			}

			[HideFromJava]
			public virtual java.util.Comparator thenComparingDouble(java.util.function.ToDoubleFunction a)
			{
				return java.util.Comparator.__nf585929e0bbd59de4c59f838(this, a);
			}

			bool java.util.Comparator.equals(object a)
			{
				return base.Equals(a);
			}

			[LineNumberTable(new byte[]
			{
				160,
				85,
				110,
				105,
				98,
				105,
				98
			}), MethodImpl(MethodImplOptions.NoInlining)]
			public virtual int compare(object paramObject1, object paramObject2)
			{
				// Both arguments must be ChartPlotPointImpl, or the casts throw.
				ChartPlotPointImpl @this = (ChartPlotPointImpl)paramObject1;
				ChartPlotPointImpl paramObject2_object = (ChartPlotPointImpl)paramObject2;
				// A point with no date at position 0 sorts first; two undated points compare as
				// equal.
				if (@this.getDate(0) == null)
				{
					return paramObject2_object.getDate(0) == null ? 0 : -1;
				}
				if (paramObject2_object.getDate(0) == null)
				{
					return 1;
				}
				// getDate parses position 0 again on each call, so each dated point is parsed
				// twice per comparison.
				return @this.getDate(0).compareTo(paramObject2_object.getDate(0));
			}

			[LineNumberTable(197), MethodImpl(MethodImplOptions.NoInlining)]
			internal DateComparator(ChartSeriesImpl paramChartSeriesImpl)
			{
				this.series = paramChartSeriesImpl;
			}

			internal ChartSeriesImpl series;
		}

		private ReportProperties properties;

		internal string axisSide;

		internal string seriesName;

		internal string fillColor;

		internal string borderColor;

		internal string dash;

		internal bool lineOn;

		/// <summary>
		/// Whether the series' border line is drawn (isLineOn), as the data set sets it.
		/// </summary>
		internal bool banh
		{
			set { lineOn = value; }
		}

		internal string lineWeight;

		internal string smoothProp;

		/// <summary>
		/// This array is replaced, never resized, whenever addPlotPoint adds points.
		/// </summary>
		internal IChartPlotPoint[] plotPoints;

		internal string ohlvc;

		internal int order;
	}
}
