/*
 * Wraps a ChartDirector chart so its legend box, axis ticks and labels, and layers come back as
 * plain Java geometry and arrays. The chart is supplied once at construction and every method
 * reads it. The axis and layer methods cast it to XYChart, so they work only when isXYChart
 * returns true.
 */
using System;
namespace net.obteren.chart.chartdirector
{
	public class CDBaseChartWrapper : java.lang.Object
	{
		/// <summary>
		/// The wrapped chart, set by the constructor and never reassigned in this class.
		/// </summary>
		private ChartDirector.BaseChart chart;
		/// <summary>
		/// Copies a ChartDirector box into a rectangle as left, top, width, height; a box at left
		/// 10, top 20, sized 100 by 50, becomes a rectangle at (10, 20) that is 100 wide and 50
		/// high.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {159, 169, 111, 52})]
		public virtual java.awt.geom.Rectangle2D.Double cdBoxToRectangle(ChartDirector.Box b)
		{
			return new java.awt.geom.Rectangle2D.Double(b.getLeftX(), b.getTopY(), b.getWidth(), b.getHeight());
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {159, 160, 104, 103})]
		public CDBaseChartWrapper(ChartDirector.BaseChart bc) : base()
		{
			this.chart = bc;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(23)]
		public virtual java.awt.geom.Rectangle2D.Double getLegendArea()
		{
			return cdBoxToRectangle(chart.getLegend());
		}

		/// <summary>
		/// True for XYChart and any subclass of it; the axis and layer methods below rely on this
		/// cast succeeding.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(32)]
		public virtual bool isXYChart()
		{
			return chart is ChartDirector.XYChart;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(36)]
		public virtual double[] xAxisGetTicks()
		{
			// The cast fails for any other chart kind, such as a pie chart.
			return ((ChartDirector.XYChart)chart).xAxis().getTicks();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(40)]
		public virtual string xAxisGetLabel(double d)
		{
			// Returns the x axis label text for the given axis value, typically one of the values
			// from xAxisGetTicks.
			return ((ChartDirector.XYChart)chart).xAxis().getLabel(d);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(44)]
		public virtual double[] yAxisGetTicks()
		{
			return ((ChartDirector.XYChart)chart).yAxis().getTicks();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(48)]
		public virtual string yAxisGetLabel(double d)
		{
			return ((ChartDirector.XYChart)chart).yAxis().getLabel(d);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {2, 108, 108, 103, 42, 166})]
		public virtual ChartDirector.Layer[] getLayers()
		{
			// The array is filled in index order and sized from getLayerCount at the time of the
			// call, so layers added afterwards are not in it.
			ChartDirector.XYChart xyc = ((ChartDirector.XYChart)chart);
			ChartDirector.Layer[] lays = new ChartDirector.Layer[xyc.getLayerCount()];
			for (int i = 0; i < lays.Length; i++)
				lays[i] = xyc.getLayer(i);
			return lays;
		}
	}
}
