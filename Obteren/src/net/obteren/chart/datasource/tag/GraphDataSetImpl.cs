/*
 * Builds the series and column metadata for one graph of a chart tag from a data source select.
 * The constructor reads the graph's type, axis sides, column count, declared column types and date
 * range from the tag's indexed attributes, then calls processSelect. processSelect turns the
 * iterator's rows into series, merges series that share a title, closes the iterator and infers a
 * data type for each column that had no declared type. normalizeCategoryType and sortDates are
 * later passes over the same series list, and the getters expose the state the constructor set up.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using java.lang;
using java.util;

namespace net.obteren.chart.datasource.tag
{
    internal partial class GraphDataSetImpl : java.lang.Object, net.obteren.chart.datasource.IGraphDataSet
    {
        [LineNumberTable(30)]
        static GraphDataSetImpl()
        {
            // Only three axis names exist, so the constructor names columns 1 to 3 from this array
            // and switches to "data n" from column 4 onward, which keeps the index in range.
            axisTitles = new string[] { "X", "Y", "Z" };
        }

        /// <summary>
        /// Graph b on tag a is compatible when ChartTag's static check accepts its base type,
        /// subtype and both axis sides against this data set's own values.
        /// </summary>
        [LineNumberTable(new byte[] { 160, 163, 104, 100, 100, 104, 137 })]
        public virtual bool isGraphCompatible(net.obteren.tags.ChartTag a, int b)
        {
            var fullType = a.chartFullType(b);
            string baseType = fullType[0];
            string subtype = fullType[1];
            return net.obteren.tags.ChartTag.isGraphCompatible(graphBaseType, graphSubtype, graphYAxSide, graphXAxSide, baseType,
                subtype, a.getAxisSide(b), a.getXAxisSide(b));
        }

        /// <summary>
        /// The series produced from a are matched by title against the series already held,
        /// including ones added earlier in this same call, so repeated titles collapse into one
        /// series.
        /// </summary>
        [LineNumberTable(new byte[] { 52, 173, 106, 107, 190, 114, 173, 99, 118, 110, 107, 100, 130, 162, 100, 110, 197, 118, 111, 105, 140, 117, 170, 165, 177, 2, 225, 69, 113, 107, 101, 106, 99, 127, 8, 158, 109, 101, 100, 105, 162, 102, 130, 99, 226, 51, 232, 79, 105, 98, 101, 240, 40, 235, 90 })]
        public virtual void processSelect(net.obteren.datasource.DataSourceIterator a, int b, net.obteren.datasource.DataSourceNode[] c, ArrayList d, HashMap e, Locale f)
        {
            bool isCategory = tag.isCategoryType(b);
            // Holds a copy of c with one extra trailing slot left null, passed alongside the
            // original c.
            net.obteren.datasource.DataSourceNode[] myArray = new net.obteren.datasource.DataSourceNode[c.Length + 1];
            System.Array.Copy(c, 0, myArray, 0, c.Length);
            GraphSelectProcessor graphSelectProcessor = new GraphSelectProcessor(a, b, tag, myArray, f, c, d, e, colMetaData.Length,
                isCategory);
            for (java.util.Iterator iterator = graphSelectProcessor.iterator(); iterator.hasNext();)
            {
                IChartSeries chartSeriesImpl = (IChartSeries)iterator.next();
                IChartSeries matchingSeries = null;
                for (java.util.Iterator existingIterator = seriesArray.iterator(); existingIterator.hasNext();)
                {
                    IChartSeries existingSeries = (IChartSeries)existingIterator.next();
                    if (isSeriesTitlesMatch(chartSeriesImpl, existingSeries))
                    {
                        matchingSeries = existingSeries;
                        break;
                    }
                }

                // A new title is kept as its own series. A matching series with points gets them
                // appended, and the duplicate is taken out of d when it has no title, or out of
                // the list e holds under its title. A matching series with no points is not added
                // to seriesArray and is left in d or e.
                if (matchingSeries == null)
                {
                    seriesArray.add(chartSeriesImpl);
                }
                else if (chartSeriesImpl.getPlotPoints().Length > 0)
                {
                    matchingSeries.addPlotPoint(chartSeriesImpl.getPlotPoints(), isCategory);
                    if (chartSeriesImpl.getTitle() == null)
                    {
                        d.remove(chartSeriesImpl);
                    }
                    else
                    {
                        // Relies on e holding an ArrayList under every title a processed series
                        // carries.
                        ArrayList list = (ArrayList)e.get(chartSeriesImpl.getTitle());
                        list.remove(chartSeriesImpl);
                    }
                }
            }

            // A DataSourceException while closing is ignored, so type inference below still runs.
            try
            {
                a.close();
            }
            catch (net.obteren.env.DataSourceException)
            {
            }

            // Only columns without a declared type are inferred, and each is marked good so a
            // later call skips it. Column 0 starts good, so getType(i - 1) never receives -1.
            for (int i = 0; i < metaDataIsGood.Length; i++)
            {
                if (metaDataIsGood[i])
                {
                    continue;
                }

                metaDataIsGood[i] = true;
                int columnType = -1;
                for (java.util.Iterator seriesIterator = seriesArray.iterator(); seriesIterator.hasNext();)
                {
                    IChartSeries series = (IChartSeries)seriesIterator.next();
                    foreach (IChartPlotPoint chartPlotPointImpl in series.getPlotPoints())
                    {
                        // The first point fixes the candidate type. Points that agree keep it, and
                        // the first disagreement sets 0 and stops. A first type of 2 or 0 stops at
                        // once, and either value also ends the walk over the remaining series.
                        int pointType = chartPlotPointImpl.getType(i - 1);
                        if (columnType == -1)
                        {
                            columnType = pointType;
                            if (columnType == 2)
                            {
                                break;
                            }

                            if (columnType == 0)
                            {
                                break;
                            }

                            continue;
                        }
                        else if (columnType == pointType)
                        {
                            continue;
                        }

                        columnType = 0;
                        break;
                    }

                    if (columnType == 2)
                    {
                        break;
                    }

                    if (columnType == 0)
                    {
                        break;
                    }
                }

                // If no series has any points, columnType is still -1 when it is stored.
                colMetaData[i].setDataType(columnType);
            }
        }

        [LineNumberTable(new byte[] { 6, 232, 42, 235, 87, 103, 135, 104, 105, 137, 109, 141, 114, 114, 115, 137, 111, 111, 104, 116, 118, 141, 255, 25, 57, 233, 74, 110, 106, 142, 114 })]
        public GraphDataSetImpl(net.obteren.tags.ChartTag a, net.obteren.datasource.DataSourceIterator b, int c, net.obteren.datasource.DataSourceNode[] d, ArrayList e, HashMap f, Locale g)
        {
            // processSelect runs at the end of the constructor and reads tag, colMetaData and
            // metaDataIsGood, so all fields are set before that call.
            seriesArray = new ArrayList();
            tag = a;
            indexGraph = c;
            string[] array = a.chartFullType(c);
            graphBaseType = array[0];
            graphSubtype = array[1];
            graphYAxSide = a.getAxisSide(c);
            graphXAxSide = a.getXAxisSide(c);
            // Example: select attributes exist for data0 and data1 but not data2, so there are 3
            // columns named series, X and Y.
            colMetaData = new ChartColumnMetaData[getNumColumns(a, c)];
            metaDataIsGood = new bool[colMetaData.Length];
            colMetaData[0] = new ChartColumnMetaData(ChartColumnMetaData.DATA_TYPE_STRING, "series");
            metaDataIsGood[0] = true;
            for (int i = 1; i < colMetaData.Length; i++)
            {
                string value = net.obteren.tags.BaseTag.indexProperty("graph{0}-data{1}-type", c, i - 1);
                value = a.getAttribute(value);
                // A column with a non-empty type attribute is final. A column with none gets type
                // 2 for now, and processSelect infers the real type later.
                metaDataIsGood[i] = !net.obteren.util.StringUtils.isNullOrEmpty(value);
                // "number" maps to 1, "date" to 3 and any other value to 2.
                int type = (!java.lang.String.instancehelper_equals(value, "number")) ? (!java.lang.String.instancehelper_equals(value, "date") ? 2 : 3) : 1;
                colMetaData[i] =
                    new ChartColumnMetaData(type, i >= 4 ? new java.lang.StringBuilder().append("data ").append(i).toString() : axisTitles[i - 1]);
            }
            // The date range comes only from the data0 date attribute of this graph.
            string value2 = net.obteren.tags.BaseTag.indexProperty("graph{0}-data{1}-date", c, 0);
            if (a.containsAttribute(value2))
            {
                dateRange = a.getAttribute(value2);
            }
            processSelect(b, c, d, e, f, g);
        }

        [LineNumberTable(new byte[] { 160, 74, 115, 97, 102, 102, 98, 127, 5, 127, 2, 106, 100, 133, 105, 161, 213, 226,
            61, 129, 129, 111, 100, 101, 133, 97, 110, 233, 43, 235, 87, 101, 100, 97, 109, 60, 168, 106, 110 })]
        internal virtual void normalizeCategoryType(Locale a)
        {
            if (!tag.isCategoryType(indexGraph))
            {
                return;
            }
            ArrayList convertedPoints = new ArrayList();
            ArrayList convertedValues = new ArrayList();
            int commonType = -1;
            for (java.util.Iterator iterator = seriesArray.iterator(); iterator.hasNext();)
            {
                IChartSeries chartSeriesImpl = (IChartSeries)iterator.next();
                foreach (IChartPlotPoint chartPlotPointImpl in chartSeriesImpl.getPlotPoints())
                {
                    object rawValue = chartPlotPointImpl.getObject(0);
                    if (rawValue == null)
                    {
                        continue;
                    }

                    if (!(rawValue is string))
                    {
                        return;
                    }

                    object converted;
                    try
                    {
                        converted = GraphSelectProcessor.inferObjectType(rawValue, a);
                    }
                    catch (UnsupportedOperationException)
                    {
                        return;
                    }

                    // Any converted value that is not a Number counts as 3, the code the
                    // constructor uses for "date".
                    int convertedType = converted is Number ? 1 : 3;

                    if (commonType == -1)
                    {
                        commonType = convertedType;
                    }
                    else if (commonType != convertedType)
                    {
                        return;
                    }

                    convertedPoints.add((ChartPlotPointImpl)chartPlotPointImpl);
                    convertedValues.add(converted);
                }
            }

            // When every first field is null there is nothing to convert and the column type stays
            // as it was.
            if (commonType == -1)
            {
                return;
            }

            // Writes straight into each ChartPlotPointImpl's data array, which is why the points
            // are cast to that class when collected.
            for (int j = 0; j < convertedPoints.size(); j++)
            {
                ((ChartPlotPointImpl)convertedPoints.get(j)).data[0] = convertedValues.get(j);
            }

            // Column 1 holds the category values, and its type is updated only when that column
            // exists.
            if (colMetaData.Length > 1)
            {
                colMetaData[1].setDataType(commonType);
            }
        }

        /// <summary>
        /// Each held series must be a ChartSeriesImpl, and each one sorts its own points.
        /// </summary>
        [LineNumberTable(new byte[] { 160, 117, 116, 108, 102, 98 })]
        public virtual void sortDates()
        {
            for (java.util.Iterator iterator = seriesArray.iterator(); iterator.hasNext();)
            {
                ChartSeriesImpl val = (ChartSeriesImpl)iterator.next();
                val.sortDates();
            }
        }

        /// <summary>
        /// Counts consecutive select attributes from index 0 and stops at the first gap, then adds
        /// one for the series column.
        /// </summary>
        [LineNumberTable(new byte[] { 160, 205, 98, 116, 102 })]
        private static int getNumColumns(net.obteren.tags.ChartTag a, int b)
        {
            int dataIndex = 0;
            while (a.containsAttribute(net.obteren.tags.BaseTag.indexProperty("graph{0}-data{1}-select", b, dataIndex)))
            {
                dataIndex++;
            }
            return dataIndex + 1;
        }

        /// <summary>
        /// Two untitled series match, and an untitled series never matches a titled one.
        /// </summary>
        [LineNumberTable(new byte[] { 160, 212, 117, 127, 9 })]
        private static bool isSeriesTitlesMatch(IChartSeries a, IChartSeries b)
        {
            bool bothUntitled = (b.getTitle() == null) && (a.getTitle() == null);
            bool sameTitle = (b.getTitle() != null) && (a.getTitle() != null) && java.lang.String.instancehelper_equals(b.getTitle(), a.getTitle());
            return (bothUntitled || sameTitle);
        }

        /// <summary>
        /// Returns the internal list itself, so changes made by callers change this data set.
        /// </summary>
        [Signature("()Ljava/util/List<Lnet/obteren/chart/IChartSeries;>;")]
        public virtual java.util.List getSeries()
        {
            return seriesArray;
        }

        [LineNumberTable(252)]
        public virtual int getNumSeries()
        {
            return seriesArray.size();
        }

        /// <summary>
        /// Joins base type and subtype with a colon: base "A" and subtype "B" give "A:B".
        /// </summary>
        [LineNumberTable(256)]
        public virtual string getGraphFullType()
        {
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
            stringBuilder = stringBuilder.append(graphBaseType);
            return stringBuilder.append(":").append(graphSubtype).toString();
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

        [LineNumberTable(298)]
        public virtual int getNumColumns()
        {
            return colMetaData.Length;
        }

        public virtual ChartColumnMetaData[] getColumnMetaData()
        {
            return colMetaData;
        }

        /// <summary>
        /// Nothing is held open here, since processSelect already closes the iterator.
        /// </summary>
        public virtual void close()
        {
        }
        public virtual string getDateRange()
        {
            return dateRange;
        }

        /// <summary>
        /// Uses the interface's default rule for this data set.
        /// </summary>
        public virtual bool useSeriesTitle()
        {
            return IGraphDataSet.defaultUseSeriesTitle(this);
        }

        /// <summary>
        /// The chart tag the graph's select and types come from.
        /// </summary>
        internal net.obteren.tags.ChartTag tag;

        /// <summary>
        /// Which graph of the tag this data set covers. It is used in every indexed attribute name.
        /// </summary>
        internal int indexGraph;


        /// <summary>
        /// Merged series in the order their titles first appeared.
        /// </summary>
        [Signature("Ljava/util/List<Lnet/obteren/chart/IChartSeries;>;")]
        internal java.util.List seriesArray;

        /// <summary>
        /// Entry 0 describes the series column and entries 1 and up describe the selected data
        /// columns.
        /// </summary>
        internal ChartColumnMetaData[] colMetaData;

        internal string dateRange;

        internal string graphBaseType;

        internal string graphSubtype;

        internal string graphYAxSide;

        internal string graphXAxSide;

        /// <summary>
        /// Parallel to colMetaData: true once a column's type is declared or inferred.
        /// </summary>
        private bool[] metaDataIsGood;

        internal static string[] axisTitles;

        public static void __clinit()
        {
        }
    }
}
