/*
 * Declares one evaluation call for each kind of tag, taking the parsed tag and returning its
 * result as a string, stream, object, iterator, boolean or chart data set.
 */
using net.obteren.env;
using net.obteren.tags;

namespace net.obteren.report.data
{
    /// <summary>
    /// Works out the target of a link tag.
    /// </summary>
    internal interface TagEvaluatorGateway
    {
        /// <exception cref="DataSourceException"> </exception>
        /// <exception cref="TagException"> </exception>
        string evaluateLink(BaseTag bt);

        java.io.InputStream evaluateBitmap(OutTag tag);

        object evaluateOut(OutTag tag);

        net.obteren.datasource.InputDataContainer evaluateOutStream(OutTag tag);

        /// <summary>
        /// A ForEach tag yields an iterator over its data source rather than a single value.
        /// </summary>
        net.obteren.datasource.DataSourceIterator evaluateForEach(ForEachTag tag);

        bool evaluateIf(IfTag tag);

        object evaluateSwitch(SwitchTag tag);

        object evaluateCase(CaseTag tag);

        object evaluateSet(SetTag tag);

        object evaluateQuery(QueryTag tag);

        string evaluateImport(ImportTag tag);

        net.obteren.chart.datasource.IChartDataSet evaluateChart(ChartTag tag);
    }

}
