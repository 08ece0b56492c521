/*
 * Holds the data behind one chart. graphs gives a List of IGraphDataSet and getAllSeriesData a
 * List of IChartSeries, as the Java signatures record. It also gives legend titles and chart and
 * axis titles.
 */
using IKVM.Attributes;

namespace net.obteren.chart.datasource {
    public interface IChartDataSet {

        [Signature("()Ljava/util/List<Lnet/obteren/chart/datasource/IGraphDataSet;>;")]
        java.util.List graphs();

        string[] getLegendTitles();

        [Signature("()Ljava/util/List<Lnet/obteren/chart/IChartSeries;>;")]
        java.util.List getAllSeriesData();

        string getChartTitle();

        string getXAxisTitle();

        string getYAxisTitle();

        string getZAxisTitle();

        void close();

        void setTitles(net.obteren.chart.chartml.parse.ChartTitles ct);

        /// <summary>
        /// applyChartML takes the chart XML carrier and the document header, and it is the only
        /// member that declares DataSourceException.
        /// </summary>
        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        void applyChartML(net.obteren.chart.chartml.IChartMLCarrier icmlc, net.obteren.document.DocHeader dh);
    }
}
