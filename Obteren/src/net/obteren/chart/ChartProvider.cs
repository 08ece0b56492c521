using IKVM.Attributes;

namespace net.obteren.chart {
    /// <summary>
    /// Builds the picture of a chart from its ChartML and its data. The engine makes one per report
    /// (ObterenWrapper.createDefaultChartProvider); ChartDirectorChartProvider is the one it makes.
    /// </summary>
    public interface ChartProvider {

        /// <summary>
        /// i1 and i2 are the chart's width and height in twips, i3 the DPI it is drawn at and i4 the
        /// kind of picture (the report's chart render type).
        /// </summary>
        [Throws(new string[] {"java.io.IOException", "net.obteren.env.DataSourceException", "net.obteren.format.TemplateParseException"})]
        net.obteren.chart.chartdirector.RenderedChart buildChart(net.obteren.chart.chartml.IChartMLCarrier icmlc, net.obteren.chart.datasource.IChartDataSet icds, int i1, int i2, java.util.Locale l, net.obteren.document.Theme t, int i3, int i4, net.obteren.document.DocHeader dh);

        [Throws(new string[] {"java.io.IOException", "net.obteren.env.DataSourceException", "net.obteren.format.TemplateParseException"})]
        net.obteren.chart.chartdirector.RenderedChart buildChart(net.obteren.chart.datasource.IChartDataSet icds, int i1, int i2, java.util.Locale l, net.obteren.document.Theme t, int i3, int i4);

        /// <summary>
        /// As the first form, drawn at the provider's default DPI; i3 is the kind of picture.
        /// </summary>
        [Throws(new string[] {"java.io.IOException", "net.obteren.env.DataSourceException", "net.obteren.format.TemplateParseException"})]
        net.obteren.chart.chartdirector.RenderedChart buildChart(net.obteren.chart.chartml.IChartMLCarrier icmlc, net.obteren.chart.datasource.IChartDataSet icds, int i1, int i2, java.util.Locale l, net.obteren.document.Theme t, int i3, net.obteren.document.DocHeader dh);

        [Throws(new string[] {"java.io.IOException", "net.obteren.env.DataSourceException", "net.obteren.format.TemplateParseException"})]
        net.obteren.chart.chartdirector.RenderedChart buildChart(net.obteren.chart.chartml.IChartMLCarrier icmlc, net.obteren.chart.datasource.IChartDataSet icds, java.util.Locale l, ChartProvider.RenderOptions cpro, int i, net.obteren.document.DocHeader dh);

        IChartResults setupChartRendering();

        [Throws(new string[] {"net.obteren.tags.TagException"})]
        void validateTag(net.obteren.tags.ChartTag ct);

        void close();

        /// <summary>
        /// The size (in twips), the DPI and the smoothing a chart is drawn with.
        /// </summary>
        [InnerClass(null, Modifiers.Public | Modifiers.Static)]
        public class RenderOptions : java.lang.Object {
            public int widthTwips;

            public int heightTwips;

            public int dpi;

            /// <summary>
            /// Shapes are drawn smoothed unless this is turned off.
            /// </summary>
            public bool antiAlias;

            public RenderOptions(int widthTwips, int heightTwips, int dpi) {
                this.widthTwips = widthTwips;
                this.heightTwips = heightTwips;
                this.dpi = dpi;
                this.antiAlias = true;
            }
        }
    }
}
