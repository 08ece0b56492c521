/*
 * Groups graph data sets into one chart data set and exposes them along with chart and axis
 * titles. The constructor checks that every list entry is a StandardGraphDataSet before keeping
 * the list, so graphs() and getAllSeriesData can rely on that type. getAllSeriesData walks the
 * graphs in list order and flattens their series into one list. Titles are set only through
 * setTitles and stay null until it is called.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;
using java.util;
using net.obteren.datasource;
using net.obteren.document;
using net.obteren.env;
using net.obteren.format;
using Exception = System.Exception;

namespace net.obteren.chart
{
    public class StandardChartDataSet : BaseChartDataSet
    {
        [Signature("Ljava/util/List<Lnet/obteren/chart/GraphDataSet;>;")]
        private List graphList;

        private string chartTitle;

        private string xAxisTitle;

        private string yAxisTitle;

        private string zAxisTitle;

        private static Logger log;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(43)]
        public override GraphDataSet[] graphs()
        {
            // A new array sized to the list is built on each call, so changing the returned array
            // leaves the stored list as it was.
            return (GraphDataSet[])(object[])this.graphList.toArray((object[])((GraphDataSet[])new GraphDataSet[this.graphList.size()]));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/util/List<Lnet/obteren/chart/GraphDataSet;>;)V")]
        [LineNumberTable(new byte[]
        {
            159, 168, 104, 111, 109, 102, 103, 108,
            167, 103
        })]
        public StandardChartDataSet(List graphs)
        {
            Iterator iterator = graphs.iterator();
            while (iterator.hasNext())
            {
                // A single entry of another type, null included, stops construction: the message
                // is logged as fatal and the RuntimeException is thrown before the list is stored.
                if (!(iterator.next() is StandardGraphDataSet))
                {
                    string text = "Only StandardGraphDataSet can be added to StandardChartDataSet.";
                    RuntimeException ex = new RuntimeException(text);
                    StandardChartDataSet.log.fatal(text, (System.Exception)ex);
                    throw ex;
                }
            }

            this.graphList = graphs;
        }

        public override void close()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("()Ljava/util/List<Lnet/obteren/chart/ChartSeries;>;")]
        [LineNumberTable(new byte[]
        {
            2, 102, 103, 103, 105, 104, 244, 61,
            230, 70
        })]
        public override List getAllSeriesData()
        {
            // Series come out in graph order, then each graph's own series order, so graphs with 2
            // and 3 series give 5 entries, starting with the first graph's first series.
            ArrayList arrayList = new ArrayList();
            GraphDataSet[] array = this.graphs();
            for (int i = 0; i < array.Length; i++)
            {
                Iterator series = array[i].getSeries();
                while (series.hasNext())
                    arrayList.add((ChartSeries)series.next());
            }

            return arrayList;
        }

        /// <summary>
        /// All four titles are replaced together; passing null for one clears it.
        /// </summary>
        public override void setTitles(string chartTitle, string xAxisTitle, string yAxisTitle, string zAxisTitle)
        {
            this.chartTitle = chartTitle;
            this.xAxisTitle = xAxisTitle;
            this.yAxisTitle = yAxisTitle;
            this.zAxisTitle = zAxisTitle;
        }

        public override string getChartTitle()
        {
            return this.chartTitle;
        }

        public override string getXAxisTitle()
        {
            return this.xAxisTitle;
        }

        public override string getYAxisTitle()
        {
            return this.yAxisTitle;
        }

        public override string getZAxisTitle()
        {
            return this.zAxisTitle;
        }

        public override void applyChartML(IChartMLCarrier chartml, DocHeader docHdr)
        {
        }

        [LineNumberTable(24)]
        static StandardChartDataSet()
        {
            // The logger is created once when the class is first used, so it is ready before any
            // constructor needs it to report a type error.
            StandardChartDataSet.log = Logger.getLogger(ClassLiteral<StandardChartDataSet>.Value);
        }
    }
}
