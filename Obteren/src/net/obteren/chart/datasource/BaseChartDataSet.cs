/*
 * Holds the chart and axis titles for a data set and builds its legend from the graphs a subclass
 * supplies; the title getters simply delegate to the stored ChartTitles. Legend titles are
 * gathered from each graph with exactly three metadata columns, taking either one title per series
 * or one string per plot point.
 */
using System;
using System.Collections.Generic;
using net.obteren.chart.chartml.parse;
using net.obteren.chart.chartml;
using net.obteren.chart;
using net.obteren.document;
using net.obteren.util;

namespace net.obteren.chart.datasource
{
	/// <summary>
	/// Base for a ChartDataSet.
	/// </summary>

	public abstract class BaseChartDataSet : java.lang.Object, IChartDataSet
	{
		private ChartTitles titles;

		/// <summary>
		/// getLegendTitles iterates this list and casts each element to IGraphDataSet.
		/// </summary>
		public abstract java.util.List graphs();
		public abstract void close();
		public abstract void applyChartML(IChartMLCarrier carrier, DocHeader header);
		public abstract java.util.List getAllSeriesData();
		
		public BaseChartDataSet()
		{
			// Starts with an empty ChartTitles so the title getters have an object to delegate to
			// before setTitles is called.
			titles = new ChartTitles();
		}
		
		public virtual void setTitles(ChartTitles titles)
		{
			this.titles = titles;
		}

		public virtual String getChartTitle()
		{
			return titles.getChartTitle();
		}
		
		public virtual String getXAxisTitle()
		{
			return titles.getXAxisTitle();
		}
		
		public virtual String getYAxisTitle()
		{
			return titles.getYAxisTitle();
		}
		
		public virtual String getZAxisTitle()
		{
			return titles.getZAxisTitle();
		}

        /// <summary>
        /// Get all the legend titles.
        /// </summary>
        /// <returns></returns>
        public virtual String[] getLegendTitles()
        {
			java.util.List legends = new java.util.ArrayList();

			for (java.util.Iterator graphIter = graphs().iterator(); graphIter.hasNext(); )
			{
				IGraphDataSet graphData = (IGraphDataSet)graphIter.next();
				ChartColumnMetaData[] columnMetaData = graphData.getColumnMetaData();
				// not sure what to do in this case so skip it.
				if (columnMetaData.Length != 3)
					continue;

				for (java.util.Iterator seriesIter = graphData.getSeries().iterator(); seriesIter.hasNext(); )
				{
					IChartSeries chartSeries = (IChartSeries)seriesIter.next();
					// Chooses between one legend entry per series and one entry per plot point in
					// that series.
					if (graphData.useSeriesTitle())
					{
						legends.add(chartSeries.getTitle());
					}
					else
					{
						legends.addAll(getPlotPointsTitles(chartSeries));
					}
				}
			}
			// Entries keep graph order, then series order, then point order.
			return (String[])legends.toArray(new String[0]);
        }

        
        /// <summary>
        /// Get the plot point titles for a chart series.
        /// </summary>
        /// <param name="chartSeries"></param>
        /// <returns></returns>
        //
        private java.util.List getPlotPointsTitles(IChartSeries chartSeries)
        {
            java.util.List list = new java.util.ArrayList();

            foreach (IChartPlotPoint plotPoint in chartSeries.getPlotPoints())
            {
                try
                {
                    // Reads the point's first value as a string; a non-string value is rethrown as
                    // a RuntimeException, so a single such point stops the whole legend build.
                    list.add(plotPoint.getString(0));
                }
                catch (IllegalOperationException e)
                {
                    throw new java.lang.RuntimeException("Unexpected non-string value.", e);
                }
            }
            return list;
        }
	}
}
