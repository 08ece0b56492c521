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

        /// <summary>
        /// What useSeriesTitle gives when a data set keeps the interface's default: a pie or
        /// doughnut graph names its plot points in the legend, every other graph its series.
        /// </summary>
        public static bool defaultUseSeriesTitle(IGraphDataSet gds)
        {
            string type = gds.getGraphBaseType();
            return type == null || !(java.lang.String.instancehelper_startsWith(type, "pie") || java.lang.String.instancehelper_startsWith(type, "doughnut"));
        }
    }
}
