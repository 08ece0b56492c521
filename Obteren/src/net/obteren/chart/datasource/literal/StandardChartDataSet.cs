/*
 * Wraps a list of graph data sets for one chart and exposes them either whole or as one flat list
 * of series. The constructor rejects any element that is not a StandardGraphDataSet, logging and
 * throwing before the list is kept. getAllSeriesData then walks each graph's getSeries in list
 * order. close and applyChartML have empty bodies, so they have no effect.
 */
using ikvm.@internal;
using IKVM.Attributes;
using net.obteren.chart.chartml;
using net.obteren.document;
using net.obteren.env;

using System;
using System.Runtime.CompilerServices;

namespace net.obteren.chart.datasource.literal
{
    public class StandardChartDataSet : BaseChartDataSet
    {
        /// <summary>
        /// This is the list object given to the constructor, not a copy. graphs() returns it
        /// directly.
        /// </summary>
        [Signature("Ljava/util/List<Lnet/obteren/chart/datasource/IGraphDataSet;>;")]
        private java.util.List graphDataSets;

        private static Logger log;

        [LineNumberTable(new byte[]
        {
            159, 177, 104, 111, 109, 102, 103, 108, 167,
            103
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StandardChartDataSet(java.util.List graphs)
        {
            // Every element is checked before the field is set, so a failed check stores nothing.
            // An empty list passes.
            java.util.Iterator it = graphs.iterator();
            while (it.hasNext())
            {
                if (it.next() is StandardGraphDataSet) {
                    continue;
                }
                string msg = "Only StandardGraphDataSet can be added to StandardChartDataSet.";
                java.lang.RuntimeException ex = new java.lang.RuntimeException(msg);
                // The failure is logged as fatal before it is thrown, so it is recorded even if a
                // caller catches the exception.
                log.fatal(msg, ex);
                throw ex;
            }
            graphDataSets = graphs;
        }

        [Signature("()Ljava/util/List<Lnet/obteren/chart/datasource/IGraphDataSet;>;")]
        public override java.util.List graphs()
        {
            return graphDataSets;
        }

        public override void close()
        {
        }

        [LineNumberTable(new byte[] { 11, 102, 112, 124, 104, 244, 61, 230, 70 })]
        [Signature("()Ljava/util/List<Lnet/obteren/chart/IChartSeries;>;")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override java.util.List getAllSeriesData()
        {
            // A new list is built on each call. For two graphs with series [a, b] and [c], the
            // result is [a, b, c].
            java.util.ArrayList allSeries = new java.util.ArrayList();
            for (int graphIndex = 0; graphIndex < graphDataSets.size(); graphIndex++)
            {
                java.util.Iterator it = ((IGraphDataSet)graphDataSets.get(graphIndex)).getSeries().iterator();
                while (it.hasNext())
                {
                    ((java.util.List)allSeries).add((IChartSeries)it.next());
                }
            }
            return allSeries;
        }

        public override void applyChartML(IChartMLCarrier chartml, DocHeader docHdr)
        {
        }

        [LineNumberTable(33)]
        static StandardChartDataSet()
        {
            // Logger shared by all instances, set once when the class is initialized.
            log = Logger.getLogger(ClassLiteral<StandardChartDataSet>.Value);
        }
    }
}
