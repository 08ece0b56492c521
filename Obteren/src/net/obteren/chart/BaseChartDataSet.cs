namespace net.obteren.chart
{
	using System;
	using net.obteren.format;
	using net.obteren.util;
	using net.obteren.document;

	public abstract class BaseChartDataSet : ChartDataSet
	{
		public virtual System.String[] getLegendTitles()
		{
			// Titles are collected in graph order, then series order, so legend entries line up
			// with the order the series are drawn.
			java.util.List titles = new java.util.ArrayList();
			GraphDataSet[] graphs = this.graphs();

            for (int graphIndex = 0; graphIndex < graphs.Length; graphIndex++)
            {
                GraphDataSet gds = graphs[graphIndex];
                ChartColumnMetaData[] types = gds.getColumnMetaData();

                // Only graphs that describe exactly three columns add legend titles; any other
                // graph adds nothing, and if none qualify the result is an empty array.
                if (types.Length != 3)
                    continue;

                java.util.Iterator iter = gds.getSeries();
                while (iter.hasNext())
                {
                    ChartSeries series = (ChartSeries)iter.next();
                    // The setting is per graph: either one title per series, or one title per plot
                    // point of that series.
                    if (gds.useSeriesTitle())
                        titles.add(series.getTitle());
                    else
                        titles.addAll(getPlotPointsTitles(series));
                }
            }

			// The typed empty array makes toArray return a String[], so the cast holds.
			return (System.String[]) titles.toArray(new System.String[0]);
		}

        /// <summary>
        /// Returns the string in column 0 of each plot point, in plot point order; a series with no
        /// points gives an empty list.
        /// </summary>
        private java.util.List getPlotPointsTitles(ChartSeries series)
		{
            java.util.List titles = new java.util.ArrayList();
			ChartPlotPoint[] plotPoints = series.getPlotPoints();
            try
            {
                for (int i = 0; i < plotPoints.Length; i++)
                {
                    ChartPlotPoint point = plotPoints[i];
                    // Column 0 must hold a string; any other value is rethrown as a
                    // RuntimeException, so one bad point stops the whole legend.
                    titles.add(point.getString(0));
                }
			}
			catch (IllegalOperationException x)
			{
                // this should never happen.
                throw new java.lang.RuntimeException("Unexpected non-string value.", x);
			}
            return titles;
		}

		public abstract GraphDataSet[] graphs();
		public abstract void close();

		/// <summary> Set title (optional). </summary>
		/// <param name="chartTitle">
		/// </param>
		/// <param name="xAxisTitle">
		/// </param>
		/// <param name="yAxisTitle">
		/// </param>
		/// <param name="zAxisTitle">
		/// </param>
		public abstract void setTitles(System.String chartTitle, System.String xAxisTitle, System.String yAxisTitle, System.String zAxisTitle);

		/// <summary> Get the title for the chart which we are setting the data for. </summary>
		/// <returns> Title for the chart.
		/// </returns>
		public abstract System.String getChartTitle();

		/// <summary> Get the X axis title (optional).  This will only have ben set if the user set it.</summary>
		/// <returns> X axis title.
		/// </returns>
		public abstract System.String getXAxisTitle();

		/// <summary> Get the Y axis title (optional).  This will only have ben set if the user set it.</summary>
		/// <returns> Y axis title.
		/// </returns>
		public abstract System.String getYAxisTitle();

		/// <summary> Get the Z axis title (optional).  This will only have ben set if the user set it.</summary>
		/// <returns> Z axis title.
		/// </returns>
		public abstract System.String getZAxisTitle();
	    public abstract void applyChartML(IChartMLCarrier chartModel, DocHeader docHeader);
	    public abstract java.util.List getAllSeriesData();
    }
}
