using IKVM.Attributes;

namespace net.obteren.chart.datasource {
    public interface IGraphDataSet {

        net.obteren.chart.datasource.ChartColumnMetaData[] getColumnMetaData();

        /// <summary>
        /// Per its Signature, the list holds IChartSeries. getNumSeries and getNumColumns report
        /// counts alongside it.
        /// </summary>
        [Signature("()Ljava/util/List<Lnet/obteren/chart/IChartSeries;>;")]
        java.util.List getSeries();

        string getGraphYAxSide();

        string getGraphXAxSide();

        string getGraphFullType();

        int getNumColumns();

        int getNumSeries();

        string getGraphBaseType();

        string getGraphSubtype();

        string getDateRange();

        [Modifiers(Modifiers.Public)]
        bool useSeriesTitle();

        void close();
    }
}
