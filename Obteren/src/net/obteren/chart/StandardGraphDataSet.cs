/*
 * Describes one graph within a chart: its base type and subtype, axis sides, axis ids and its
 * series, which the constructor checks are all StandardChartSeries. The column layout comes from
 * the first series only. getNumColumns counts one series-name column plus one column per
 * coordinate of that series' first plot point. getColumnMetaData names and types those columns
 * from the same series. getSeries iterates the series list exactly as it was given.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;
using java.util;
using net.obteren.env;
using Exception = System.Exception;

namespace net.obteren.chart
{
    public class StandardGraphDataSet : Object, GraphDataSet
    {
        private List seriesList;

        private string graphBaseType;

        private string graphSubtype;

        private string graphYAxSide;

        private string graphXAxSide;

        [Signature("Ljava/util/List<Ljava/lang/String;>;")]
        private List axIds;

        /// <summary>
        /// Names for the first three data columns; later columns get generated names.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static string[] AXIS_TITLES;

        private static Logger log;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            45, 110, 130, 146, 103, 104, 130
        })]
        public virtual int getNumColumns()
        {
            // No series, or a first series with no points, gives 0 columns; otherwise 2D points
            // give 3 columns (series, X and Y).
            if (this.seriesList.size() < 1)
                return 0;
            // Only the first series is read, so later series do not change the count even if their
            // points have more coordinates.
            StandardChartSeries standardChartSeries = (StandardChartSeries)this.seriesList.get(0);
            ChartPlotPoint[] plotPoints = standardChartSeries.getPlotPoints();
            if (plotPoints == null || plotPoints.Length < 1) return 0;
            return plotPoints[0].getLength() + 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature(
            "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/util/List<Lnet/obteren/chart/StandardChartSeries;>;Ljava/util/List<Ljava/lang/String;>;)V"
        )]
        [LineNumberTable(new byte[]
        {
            159, 182, 104, 103, 103, 103, 104, 104,
            112, 109, 102, 103, 108, 167, 104
        })]
        public StandardGraphDataSet(string graphBaseType, string graphSubType, string graphYAxSide,
            string graphXAxSide, List seriesList, List axIds)
        {
            this.graphBaseType = graphBaseType;
            this.graphSubtype = graphSubType;
            this.graphYAxSide = graphYAxSide;
            this.graphXAxSide = graphXAxSide;
            this.axIds = axIds;
            Iterator iterator = seriesList.iterator();
            while (iterator.hasNext())
            {
                // A null entry or one of another type is logged as fatal and thrown as a
                // RuntimeException, so the constructor does not return an object.
                if (!(iterator.next() is StandardChartSeries))
                {
                    string text = "Only StandardChartSeries can be added to StandardGraphDataSet.";
                    RuntimeException ex = new RuntimeException(text);
                    StandardGraphDataSet.log.fatal(text, (System.Exception)ex);
                    throw ex;
                }
            }

            this.seriesList = seriesList;
        }

        [LineNumberTable(62)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Iterator getSeries()
        {
            return this.seriesList.iterator();
        }

        [LineNumberTable(70)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getNumSeries()
        {
            return this.seriesList.size();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(74)]
        public virtual string getGraphFullType()
        {
            // Joins the two parts with a colon, so "bar" and "clustered" give "bar:clustered"; a
            // null part appears as "null".
            return new StringBuilder().append(this.graphBaseType).append(":").append(this.graphSubtype).toString();
        }

        public virtual string getGraphBaseType()
        {
            return this.graphBaseType;
        }

        public virtual string getGraphSubtype()
        {
            return this.graphSubtype;
        }

        public virtual string getGraphYAxSide()
        {
            return this.graphYAxSide;
        }

        public virtual string getGraphXAxSide()
        {
            return this.graphXAxSide;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            58, 103, 103, 100, 98, 142, 105, 114,
            107, 127, 14, 236, 60, 233, 71
        })]
        public virtual ChartColumnMetaData[] getColumnMetaData()
        {
            int numColumns = this.getNumColumns();
            ChartColumnMetaData[] array = new ChartColumnMetaData[numColumns];
            if (numColumns < 1)
                return array;
            // Column 0 always holds the series name, with type code 2.
            array[0] = new ChartColumnMetaData(2, "series");
            for (int i = 1; i < numColumns; i++)
            {
                // Column i describes coordinate i - 1 of the first series' points, because column
                // 0 is the series column.
                StandardChartSeries standardChartSeries = (StandardChartSeries)this.seriesList.get(0);
                int num = standardChartSeries.getColType(i - 1);
                // Columns 1 to 3 are named X, Y and Z; from column 4 on, the name is "data " plus
                // the coordinate index, so column 4 becomes "data 3".
                string y = i >= 4 ? new StringBuilder().append("data ").append(i - 1).toString() : StandardGraphDataSet.AXIS_TITLES[i - 1];
                array[i] = new ChartColumnMetaData(num, y);
            }

            return array;
        }

        public virtual void close()
        {
        }

        public virtual string getDateRange()
        {
            return null;
        }

        [Signature("()Ljava/util/List<Ljava/lang/String;>;")]
        public virtual List getAxIds()
        {
            return this.axIds;
        }

        [LineNumberTable(new byte[]
        {
            159, 169, 159, 4
        })]
        static StandardGraphDataSet()
        {
            StandardGraphDataSet.AXIS_TITLES = new string[]
            {
                "X",
                "Y",
                "Z"
            };
            StandardGraphDataSet.log = Logger.getLogger(ClassLiteral<StandardGraphDataSet>.Value);
        }

        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        public virtual bool useSeriesTitle()
        {
            // Uses the interface's default answer rather than a value stored here.
            return GraphDataSet.defaultUseSeriesTitle(this);
        }
    }
}
