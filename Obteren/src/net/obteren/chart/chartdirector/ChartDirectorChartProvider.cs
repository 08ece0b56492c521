/*
 * Renders ChartML charts with ChartDirector by building a CDDriver for each request and wrapping
 * it, together with its render output, in a RenderedChart. The overloads differ in where the DPI
 * comes from: an explicit argument, the default.chart.dpi report property, or a RenderOptions
 * object. The overload without a ChartML carrier throws a RuntimeException.
 */
namespace net.obteren.chart.chartdirector
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::net.obteren.env;
    using global::net.obteren.format;
    using global::net.obteren.tags;
    using global::net.obteren.xmlreport;
    using ChartDirector;
    using net.obteren.chart.chartml;
    using net.obteren.chart.datasource;

    public class ChartDirectorChartProvider : java.lang.Object, ChartProvider
    {
        /// <summary>
        /// Read once from the report property default.chart.dpi and used by the overload that takes
        /// no DPI argument.
        /// </summary>
        private int defaultChartDPI;
        public static net.obteren.env.Logger log;
        public static void __clinit()
        {
        }

        /// <summary>
        /// i3 goes to the CDDriver constructor in the slot the other overload fills with the
        /// default DPI, and i4 goes to render.
        /// </summary>
        public virtual RenderedChart buildChart(IChartMLCarrier icmlc, IChartDataSet icds, int i1, int i2, java.util.Locale l, net.obteren.document.Theme t, int i3, int i4, net.obteren.document.DocHeader dh)
        {
            CDDriver cdd = new CDDriver(icmlc, icds, i1, i2, i3, dh, l);
            return new RenderedChart(cdd, cdd.render(i4));
        }

        public ChartDirectorChartProvider(ReportProperties rp)
        {
            defaultChartDPI = rp.getInt("default.chart.dpi");
        }

        public virtual RenderedChart buildChart(IChartDataSet icds, int i1, int i2, java.util.Locale l, net.obteren.document.Theme t, int i3, int i4)
        {
            string a = "Not Implemented.";
            java.lang.RuntimeException runtimeException = new java.lang.RuntimeException(a);
            throw runtimeException;
        }

        /// <summary>
        /// Fills the DPI slot with defaultChartDPI and moves i3 into the render argument.
        /// </summary>
        public virtual RenderedChart buildChart(IChartMLCarrier icmlc, IChartDataSet icds, int i1, int i2, java.util.Locale l, net.obteren.document.Theme t, int i3, net.obteren.document.DocHeader dh)
        {
            return buildChart(icmlc, icds, i1, i2, l, t, defaultChartDPI, i3, dh);
        }

        /// <summary>
        /// Here size and DPI come from cpro rather than separate arguments, and i is passed to
        /// render.
        /// </summary>
        public virtual RenderedChart buildChart(IChartMLCarrier icmlc, IChartDataSet icds, java.util.Locale l, ChartProvider.RenderOptions cpro, int i, net.obteren.document.DocHeader dh)
        {
            CDDriver cdd = new CDDriver(icmlc, icds, cpro, dh, l);
            return new RenderedChart(cdd, cdd.render(i));
        }

        /// <summary>
        /// Each call returns a new ChartResults bound to this provider.
        /// </summary>
        public virtual IChartResults setupChartRendering()
        {
           return new ChartResults(this);
        }

        public virtual void validateTag(ChartTag ct)
        {
        }

        public virtual void close()
        {
        }
        static ChartDirectorChartProvider()
        {
            log = net.obteren.env.Logger.getLogger(ikvm.runtime.Util.getClassFromTypeHandle(typeof(ChartDirectorChartProvider).TypeHandle));
        }
    }
}
