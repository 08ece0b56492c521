/*
 * Groups the series of one graph with its base type, subtype, axis sides and axis id list, and
 * describes the graph's data as columns. The constructor stores the settings, then rejects any
 * series that is not a StandardChartSeries before keeping the list. getNumColumns and
 * getColumnMetaData derive the column layout from the first series only. The layout is one leading
 * series-name column, then one column per coordinate of that series' first point, each typed
 * through StandardChartSeries.getColType.
 */
using ikvm.@internal;
using IKVM.Attributes;
using net.obteren.chart.datasource;
using net.obteren.env;

using System;
using System.Runtime.CompilerServices;

namespace net.obteren.chart.datasource.literal
{
    public class StandardGraphDataSet : java.lang.Object, IGraphDataSet
    {
        /// <summary>
        /// This is the list object given to the constructor, not a copy. getSeries returns it
        /// directly.
        /// </summary>
        [Signature("Ljava/util/List<Lnet/obteren/chart/IChartSeries;>;")]
        private java.util.List seriesList;

        private string graphBaseType;

        private string graphSubtype;

        private string graphYAxSide;

        private string graphXAxSide;

        [Signature("Ljava/util/List<Ljava/lang/String;>;")]
        private java.util.List axIds;

        /// <summary>
        /// Names for the first three coordinate columns. Later columns get generated names instead.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static string[] AXIS_TITLES;
        private static Logger log;

        [LineNumberTable(new byte[]
        {
            4, 104, 103, 103, 103, 104, 104, 112, 109, 102, 103, 108, 167,
            104
        })]
        [Signature("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/List<Lnet/obteren/chart/IChartSeries;>;Ljava/util/List<Ljava/lang/String;>;)V")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StandardGraphDataSet(string graphBaseType, string graphSubType, string graphYAxSide, string graphXAxSide,
            java.util.List seriesList, java.util.List axIds)
        {
            this.graphBaseType = graphBaseType;
            graphSubtype = graphSubType;
            this.graphYAxSide = graphYAxSide;
            this.graphXAxSide = graphXAxSide;
            this.axIds = axIds;
            // Each element must be a StandardChartSeries, because getNumColumns and
            // getColumnMetaData cast to that type. A failed check throws from the constructor, so
            // no instance is returned.
            java.util.Iterator it = seriesList.iterator();
            while (it.hasNext())
            {
                if (it.next() is StandardChartSeries) {
                    continue;
                }
                string msg = "Only StandardChartSeries can be added to StandardGraphDataSet.";
                java.lang.RuntimeException ex = new java.lang.RuntimeException(msg);
                log.fatal(msg, ex);
                throw ex;
            }
            this.seriesList = seriesList;
        }

        [LineNumberTable(new byte[]
        {
            59, 110, 130, 146, 103, 104, 130
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getNumColumns()
        {
            // No series means no columns. The same holds when the first series has no points.
            if (seriesList.size() < 1) {
                return 0;
            }
            StandardChartSeries firstSeries = (StandardChartSeries)seriesList.get(0);
            IChartPlotPoint[] points = firstSeries.getPlotPoints();
            if (points == null || points.Length < 1) {
                return 0;
            }
            // One column per coordinate plus one for the series name, so x/y points give 3 and
            // x/y/z points give 4.
            return points[0].getLength() + 1;
        }

        [Signature("()Ljava/util/List<Lnet/obteren/chart/IChartSeries;>;")]
        public virtual java.util.List getSeries()
        {
            return seriesList;
        }

        [LineNumberTable(84)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getNumSeries()
        {
            return seriesList.size();
        }

        [LineNumberTable(88)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getGraphFullType()
        {
            // Joins base type and subtype with a colon, so "a" and "b" give "a:b". A null part is
            // written as "null".
            return new java.lang.StringBuilder().append(graphBaseType).append(":").append(graphSubtype).toString();
        }

        public virtual string getGraphBaseType()
        {
            return graphBaseType;
        }

        public virtual string getGraphSubtype()
        {
            return graphSubtype;
        }

        public virtual string getGraphYAxSide()
        {
            return graphYAxSide;
        }

        public virtual string getGraphXAxSide()
        {
            return graphXAxSide;
        }

        [LineNumberTable(new byte[]
        {
            72, 103, 103, 100, 98, 142, 105, 114, 107, 127,
            14, 236, 60, 233, 71
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ChartColumnMetaData[] getColumnMetaData()
        {
            int numColumns = getNumColumns();
            ChartColumnMetaData[] metaData = new ChartColumnMetaData[numColumns];
            // When there are no columns, an empty array is returned rather than null.
            if (numColumns < 1) {
                return metaData;
            }
            metaData[0] = new ChartColumnMetaData(ChartColumnMetaData.DATA_TYPE_STRING, "series");
            for (int col = 1; col < numColumns; col++)
            {
                // Column types come from the first series only. The index is shifted down by one
                // because column 0 holds the series name.
                StandardChartSeries firstSeries = (StandardChartSeries)seriesList.get(0);
                int colType = firstSeries.getColType(col - 1);
                // Columns 1 to 3 are named X, Y and Z. From column 4 on, the name uses the
                // coordinate index, so column 4 is "data 3".
                string colName = col >= 4 ? new java.lang.StringBuilder().append("data ").append(col - 1).toString()
                    : AXIS_TITLES[col - 1];
                metaData[col] = new ChartColumnMetaData(colType, colName);
            }
            return metaData;
        }

        public virtual void close()
        {
        }

        public virtual string getDateRange()
        {
            // No date range is kept, so this is always null.
            return null;
        }

        [Signature("()Ljava/util/List<Ljava/lang/String;>;")]
        public virtual java.util.List getAxIds()
        {
            return axIds;
        }

        [LineNumberTable(new byte[] { 159, 183, 159, 4 })]
        static StandardGraphDataSet()
        {
            AXIS_TITLES = new[]
            {
                "X",
                "Y",
                "Z"
            };
            log = Logger.getLogger(ClassLiteral<StandardGraphDataSet>.Value);
        }

        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        public virtual bool useSeriesTitle()
        {
            // Uses the interface's shared default instead of a rule of its own.
            return IGraphDataSet.defaultUseSeriesTitle(this);
        }
    }
}
