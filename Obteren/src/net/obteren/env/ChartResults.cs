/*
 * Holds one chart's data set and renders it through a ChartDirectorChartProvider, keeping the last
 * RenderedChart so its axis values can be read back. Calls must run in order: setData, then either
 * renderChart overload, then the axis getters, which read from the stored rendered chart. close
 * closes the data set. Each renderChart call replaces the stored chart.
 */
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.lang;
using net.obteren.chart;
using net.obteren.chart.chartdirector;
using net.obteren.chart.chartml;
using net.obteren.chart.datasource;
using net.obteren.document;
using net.obteren.env;
using net.obteren.format;
using System;
using java.io;
using java.lang;
using java.util;
using net.obteren.util;
using net.obteren.util.datetime;
namespace net.obteren.env
{
  public class ChartResults : IChartResults
  {
    public static Logger log;
    private ChartDirectorChartProvider provider;
    private IChartDataSet data;
    /// <summary>
    /// Null until renderChart runs; the axis getters depend on it.
    /// </summary>
    private RenderedChart renderedChart;

    static ChartResults()
    {
      ChartResults.log = Logger.getLogger(ClassLiteral<ChartResults>.Value);
    }

    public ChartResults(ChartDirectorChartProvider provider)
      : base()
    {
      this.provider = provider;
    }

    [Throws(new string[] {"java.io.IOException", "net.obteren.env.DataSourceException"})]
    public virtual void setData(IChartDataSet data)
    {
      this.data = data;
    }

    /// <summary>
    /// Reads the chart from the latest renderChart call, so calling it before any render fails on
    /// null.
    /// </summary>
    public virtual object getAxisMaximum(int axis)
    {
      return this.renderedChart.getAxisMaximum(axis);
    }

    public virtual object getAxisMinimum(int axis)
    {
      return this.renderedChart.getAxisMinimum(axis);
    }

    public virtual object getAxisMajorUnits(int axis)
    {
      return this.renderedChart.getAxisMajorUnits(axis);
    }

    public virtual object getAxisMinorUnits(int axis)
    {
      return this.renderedChart.getAxisMinorUnits(axis);
    }

    [Throws(new string[] {"java.io.IOException", "net.obteren.env.DataSourceException", "net.obteren.format.TemplateParseException"})]
    public virtual InputStream renderChart(net.obteren.chart.chartml.IChartMLCarrier chartml, int width, int height, Locale locale, Theme theme, int dpi, int bitmapFormat)
    {
      // A missing data set is logged as fatal and thrown before any chart is built.
      if (this.data == null)
      {
        string message_1 = "Internal error: null data in cached chart results.";
        RuntimeException runtimeException = new RuntimeException(message_1);
        ChartResults.log.fatal(message_1, runtimeException);
        throw runtimeException;
      }
      // dpi goes to the provider; the result replaces any earlier rendered chart.
      this.renderedChart = this.provider.buildChart(chartml, this.data, width, height, locale, theme, dpi, bitmapFormat, null);
      return this.renderedChart.getStream();
    }

    /// <summary>
    /// Same as the overload above, but calls the provider overload that takes no dpi.
    /// </summary>
    [Throws(new string[] {"java.io.IOException", "net.obteren.env.DataSourceException", "net.obteren.format.TemplateParseException"})]
    public virtual InputStream renderChart(net.obteren.chart.chartml.IChartMLCarrier chartml, int width, int height, Locale locale, Theme theme, int bitmapFormat)
    {
      if (this.data == null)
      {
        string message_1 = "Internal error: null data in cached chart results.";
        RuntimeException runtimeException = new RuntimeException(message_1);
        ChartResults.log.fatal(message_1, runtimeException);
        throw runtimeException;
      }
      this.renderedChart = this.provider.buildChart(chartml, this.data, width, height, locale, theme, bitmapFormat, null);
      return this.renderedChart.getStream();
    }

    /// <summary>
    /// Closes the data set given to setData; without one this throws on null.
    /// </summary>
    public virtual void close()
    {
      this.data.close();
    }
  }
}
