/*
 * Supplies fixed sample data so a chart of a given kind can be drawn as a thumbnail without a real
 * data source. A static constructor runs once before first use and builds shared plot points,
 * series arrays and column metadata for category, date, numeric line, pie and three-value charts,
 * plus five days of open, close, high, low and volume figures. Each public constructor turns every
 * command string into one FrameworkGraphDataSet through one of the two private ctor overloads.
 * Those overloads split the command with ChartTag.effectiveType and pick the sample series by
 * chart type and, optionally, by X data type. graphs and getAllSeriesData then expose those graphs
 * and their series to the base chart code, and close closes the first graph in the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using net.obteren.chart;
using net.obteren.chart.chartml;
using net.obteren.chart.datasource;
using net.obteren.document;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.util.datetime;

namespace net.obteren.chart.datasource.thumbnail
{


    /// <summary>
    /// This is a special class to feed sample data for chart thumbnails only.
    /// </summary>
    public class ThumbnailDataSet : BaseChartDataSet
    {

          /// <summary>
          /// Category sample points: element 0 is the X label and element 1 the Y value. Suffix 1
          /// or 2 marks category 1 or 2, and the 12 and 22 sets repeat the same pattern with each
          /// value one higher (74 becomes 75, 44 becomes 45).
          /// </summary>
          private static IChartPlotPoint catBlue1;
          private static IChartPlotPoint catBlue2;
          private static IChartPlotPoint catRed1;
          private static IChartPlotPoint catRed2;
          private static IChartPlotPoint catGreen1;
          private static IChartPlotPoint catGreen2;
          private static IChartPlotPoint catBlue12;
          private static IChartPlotPoint catBlue22;
          private static IChartPlotPoint catRed12;
          private static IChartPlotPoint catRed22;
          private static IChartPlotPoint catGreen12;
          private static IChartPlotPoint catGreen22;
          /// <summary>
          /// Same Y values as the category points, but element 0 is an IxriZa built from 1970,
          /// month 1, day 1 or 2 instead of a label; dateMeta declares that X column as a date.
          /// </summary>
          private static IChartPlotPoint dateBlue1;
          private static IChartPlotPoint dateBlue2;
          private static IChartPlotPoint dateRed1;
          private static IChartPlotPoint dateRed2;
          private static IChartPlotPoint dateGreen1;
          private static IChartPlotPoint dateGreen2;
          private static IChartPlotPoint dateBlue12;
          private static IChartPlotPoint dateBlue22;
          private static IChartPlotPoint dateRed12;
          private static IChartPlotPoint dateRed22;
          private static IChartPlotPoint dateGreen12;
          private static IChartPlotPoint dateGreen22;

          /// <summary>
          /// Numeric line points with an integer X from 1 to 4 and a double Y; the Blue and Red
          /// points become the two series in line.
          /// </summary>
          private static IChartPlotPoint lineBlue1;
          private static IChartPlotPoint lineBlue2;
          private static IChartPlotPoint lineBlue3;
          private static IChartPlotPoint lineBlue4;
          private static IChartPlotPoint lineRed1;
          private static IChartPlotPoint lineRed2;
          private static IChartPlotPoint lineRed3;
          private static IChartPlotPoint lineRed4;

          /// <summary>
          /// Pie slices for categories 1 to 4; the values 60, 23, 10 and 7 add up to 100.
          /// </summary>
          private static IChartPlotPoint pieBlue;
          private static IChartPlotPoint pieRed;
          private static IChartPlotPoint pieGreen;
          private static IChartPlotPoint piePurple;

          /// <summary>
          /// Three-value points (integer X, double Y, double Z) for bubble and surface thumbnails;
          /// all four go into the one series xyz1.
          /// </summary>
          private static IChartPlotPoint xyzBlue1;
          private static IChartPlotPoint xyzBlue2;
          private static IChartPlotPoint xyzRed1;
          private static IChartPlotPoint xyzGreen1;

          /// <summary>
          /// Series built from the points above. The arrays below group them by chart family, and
          /// the same array objects are passed to every FrameworkGraphDataSet of that family, so
          /// all instances share these series.
          /// </summary>
          private static IChartSeries cat1;
          private static IChartSeries cat2;
          private static IChartSeries cat3;
          private static IChartSeries cat4;
          private static IChartSeries cat5;
          private static IChartSeries cat6;
          private static IChartSeries line1;
          private static IChartSeries line2;
          private static IChartSeries pie1;
          private static IChartSeries xyz1;
          private static IChartSeries date1;
          private static IChartSeries date2;
          private static IChartSeries date3;
          private static IChartSeries date4;
          private static IChartSeries date5;
          private static IChartSeries date6;
          private static IChartSeries[] cat;
          private static IChartSeries[] date;
          private static IChartSeries[] line;
          private static IChartSeries[] pie;
          private static IChartSeries[] xyz;

          /// <summary>
          /// Column metadata per family. Column 0 is the string series name, followed by X and Y,
          /// and xyzMeta adds Z. The X type is string for cat and pie, number for line and xyz, and
          /// date for date.
          /// </summary>
          private static ChartColumnMetaData[] catMeta;
          private static ChartColumnMetaData[] lineMeta;
          private static ChartColumnMetaData[] pieMeta;
          private static ChartColumnMetaData[] xyzMeta;
          private static ChartColumnMetaData[] dateMeta;

          /// <summary>
          /// Stock figures indexed by day 0 to 4. Each array must hold at least five entries,
          /// because the stock branches read index ii for every ii below 5.
          /// </summary>
          private static int[] open;
          private static int[] closing;
          private static int[] high;
          private static int[] low;
          private static int[] volume;

        /// <summary>
        /// the graphs we have.
        /// </summary>
        private java.util.List graph = new java.util.ArrayList();

        /// <summary>
        /// Fills every static field. Points must exist before the series that hold them, and series
        /// must exist before the arrays that group them. Reordering these blocks would store null
        /// entries in the series or the arrays.
        /// </summary>
        static ThumbnailDataSet()
        {
            catBlue1 = new FrameworkChartPlotPoint(new object[] { "category 1", java.lang.Integer.valueOf(74) });
            catBlue2 = new FrameworkChartPlotPoint(new object[] { "category 2", java.lang.Integer.valueOf(44) });
            catRed1 = new FrameworkChartPlotPoint(new object[] { "category 1", java.lang.Integer.valueOf(42) });
            catRed2 = new FrameworkChartPlotPoint(new object[] { "category 2", java.lang.Integer.valueOf(74) });
            catGreen1 = new FrameworkChartPlotPoint(new object[] { "category 1", java.lang.Integer.valueOf(34) });
            catGreen2 = new FrameworkChartPlotPoint(new object[] { "category 2", java.lang.Integer.valueOf(32) });
            catBlue12 = new FrameworkChartPlotPoint(new object[] { "category 1", java.lang.Integer.valueOf(75) });
            catBlue22 = new FrameworkChartPlotPoint(new object[] { "category 2", java.lang.Integer.valueOf(45) });
            catRed12 = new FrameworkChartPlotPoint(new object[] { "category 1", java.lang.Integer.valueOf(43) });
            catRed22 = new FrameworkChartPlotPoint(new object[] { "category 2", java.lang.Integer.valueOf(75) });
            catGreen12 = new FrameworkChartPlotPoint(new object[] { "category 1", java.lang.Integer.valueOf(35) });
            catGreen22 = new FrameworkChartPlotPoint(new object[] { "category 2", java.lang.Integer.valueOf(33) });

            dateBlue1 = new FrameworkChartPlotPoint(new object[] { new IxriZa(1970, 1, 1), java.lang.Integer.valueOf(74) });
            dateBlue2 = new FrameworkChartPlotPoint(new object[] { new IxriZa(1970, 1, 2), java.lang.Integer.valueOf(44) });
            dateRed1 = new FrameworkChartPlotPoint(new object[] { new IxriZa(1970, 1, 1), java.lang.Integer.valueOf(42) });
            dateRed2 = new FrameworkChartPlotPoint(new object[] { new IxriZa(1970, 1, 2), java.lang.Integer.valueOf(74) });
            dateGreen1 = new FrameworkChartPlotPoint(new object[] { new IxriZa(1970, 1, 1), java.lang.Integer.valueOf(34) });
            dateGreen2 = new FrameworkChartPlotPoint(new object[] { new IxriZa(1970, 1, 2), java.lang.Integer.valueOf(32) });
            dateBlue12 = new FrameworkChartPlotPoint(new object[] { new IxriZa(1970, 1, 1), java.lang.Integer.valueOf(75) });
            dateBlue22 = new FrameworkChartPlotPoint(new object[] { new IxriZa(1970, 1, 2), java.lang.Integer.valueOf(45) });
            dateRed12 = new FrameworkChartPlotPoint(new object[] { new IxriZa(1970, 1, 1), java.lang.Integer.valueOf(43) });
            dateRed22 = new FrameworkChartPlotPoint(new object[] { new IxriZa(1970, 1, 2), java.lang.Integer.valueOf(75) });
            dateGreen12 = new FrameworkChartPlotPoint(new object[] { new IxriZa(1970, 1, 1), java.lang.Integer.valueOf(35) });
            dateGreen22 = new FrameworkChartPlotPoint(new object[] { new IxriZa(1970, 1, 2), java.lang.Integer.valueOf(33) });

            lineBlue1 = new FrameworkChartPlotPoint(new object[] { java.lang.Integer.valueOf(1), java.lang.Double.valueOf(40d) });
            lineBlue2 = new FrameworkChartPlotPoint(new object[] { java.lang.Integer.valueOf(2), java.lang.Double.valueOf(26d) });
            lineBlue3 = new FrameworkChartPlotPoint(new object[] { java.lang.Integer.valueOf(3), java.lang.Double.valueOf(34d) });
            lineBlue4 = new FrameworkChartPlotPoint(new object[] { java.lang.Integer.valueOf(4), java.lang.Double.valueOf(42d) });
            lineRed1 = new FrameworkChartPlotPoint(new object[] { java.lang.Integer.valueOf(1), java.lang.Double.valueOf(25d) });
            lineRed2 = new FrameworkChartPlotPoint(new object[] { java.lang.Integer.valueOf(2), java.lang.Double.valueOf(41d) });
            lineRed3 = new FrameworkChartPlotPoint(new object[] { java.lang.Integer.valueOf(3), java.lang.Double.valueOf(20d) });
            lineRed4 = new FrameworkChartPlotPoint(new object[] { java.lang.Integer.valueOf(4), java.lang.Double.valueOf(28d) });

            pieBlue = new FrameworkChartPlotPoint(new object[] { "category 1", java.lang.Integer.valueOf(60) });
            pieRed = new FrameworkChartPlotPoint(new object[] { "category 2", java.lang.Integer.valueOf(23) });
            pieGreen = new FrameworkChartPlotPoint(new object[] { "category 3", java.lang.Integer.valueOf(10) });
            piePurple = new FrameworkChartPlotPoint(new object[] { "category 4", java.lang.Integer.valueOf(7) });

            xyzBlue1 = new FrameworkChartPlotPoint(new object[] { java.lang.Integer.valueOf(1), java.lang.Double.valueOf(14d), java.lang.Double.valueOf(13.1) });
            xyzBlue2 = new FrameworkChartPlotPoint(new object[] { java.lang.Integer.valueOf(4), java.lang.Double.valueOf(40d), java.lang.Double.valueOf(4.9) });
            xyzRed1 = new FrameworkChartPlotPoint(new object[] { java.lang.Integer.valueOf(2), java.lang.Double.valueOf(25.5), java.lang.Double.valueOf(9.5) });
            xyzGreen1 = new FrameworkChartPlotPoint(new object[] { java.lang.Integer.valueOf(3), java.lang.Double.valueOf(32.1), java.lang.Double.valueOf(8.9) });

            // These series take null as their first argument, whereas the stock series passes its
            // subType in that slot. The third argument counts up from 0 within each family.
            cat1 = new FrameworkChartSeries(null, "Series 1", 0, new IChartPlotPoint[] { catBlue1, catBlue2 });
            cat2 = new FrameworkChartSeries(null, "Series 2", 1, new IChartPlotPoint[] { catRed1, catRed2 });
            cat3 = new FrameworkChartSeries(null, "Series 3", 2, new IChartPlotPoint[] { catGreen1, catGreen2 });
            cat4 = new FrameworkChartSeries(null, "Series 4", 3, new IChartPlotPoint[] { catBlue12, catBlue22 });
            cat5 = new FrameworkChartSeries(null, "Series 5", 4, new IChartPlotPoint[] { catRed12, catRed22 });
            cat6 = new FrameworkChartSeries(null, "Series 6", 5, new IChartPlotPoint[] { catGreen12, catGreen22 });
            line1 = new FrameworkChartSeries(null, "Series 1", 0, new IChartPlotPoint[] { lineBlue1, lineBlue2, lineBlue3, lineBlue4 });
            line2 = new FrameworkChartSeries(null, "Series 2", 1, new IChartPlotPoint[] { lineRed1, lineRed2, lineRed3, lineRed4 });
            pie1 = new FrameworkChartSeries(null, "Series 1", 0, new IChartPlotPoint[] { pieBlue, pieRed, pieGreen, piePurple });
            xyz1 = new FrameworkChartSeries(null, "Series 1", 0, new IChartPlotPoint[] { xyzBlue1, xyzBlue2, xyzRed1, xyzGreen1 });
            date1 = new FrameworkChartSeries(null, "Series 1", 0, new IChartPlotPoint[] { dateBlue1, dateBlue2 });
            date2 = new FrameworkChartSeries(null, "Series 2", 1, new IChartPlotPoint[] { dateRed1, dateRed2 });
            date3 = new FrameworkChartSeries(null, "Series 3", 2, new IChartPlotPoint[] { dateGreen1, dateGreen2 });
            date4 = new FrameworkChartSeries(null, "Series 4", 3, new IChartPlotPoint[] { dateBlue12, dateBlue22 });
            date5 = new FrameworkChartSeries(null, "Series 5", 4, new IChartPlotPoint[] { dateRed12, dateRed22 });
            date6 = new FrameworkChartSeries(null, "Series 6", 5, new IChartPlotPoint[] { dateGreen12, dateGreen22 });

            // Grouping arrays handed to FrameworkGraphDataSet: six series each for cat and date,
            // two for line, and one each for pie and xyz.
            cat = new IChartSeries[] { cat1, cat2, cat3, cat4, cat5, cat6 };
            date = new IChartSeries[] { date1, date2, date3, date4, date5, date6 };
            line = new IChartSeries[] { line1, line2 };
            pie = new IChartSeries[] { pie1 };
            xyz = new IChartSeries[] { xyz1 };

            // Every array keeps the series name first, so its length is one more than the number
            // of values in each matching plot point (3 for two-value points, 4 for xyz).
            catMeta = new ChartColumnMetaData[] { new ChartColumnMetaData(ChartColumnMetaData.DATA_TYPE_STRING, "series"), new ChartColumnMetaData(ChartColumnMetaData.DATA_TYPE_STRING, "X"), new ChartColumnMetaData(ChartColumnMetaData.DATA_TYPE_NUMBER, "Y") };
            lineMeta = new ChartColumnMetaData[] { new ChartColumnMetaData(ChartColumnMetaData.DATA_TYPE_STRING, "series"), new ChartColumnMetaData(ChartColumnMetaData.DATA_TYPE_NUMBER, "X"), new ChartColumnMetaData(ChartColumnMetaData.DATA_TYPE_NUMBER, "Y") };
            pieMeta = new ChartColumnMetaData[] { new ChartColumnMetaData(ChartColumnMetaData.DATA_TYPE_STRING, "series"), new ChartColumnMetaData(ChartColumnMetaData.DATA_TYPE_STRING, "Item"), new ChartColumnMetaData(ChartColumnMetaData.DATA_TYPE_NUMBER, "Value") };
            xyzMeta = new ChartColumnMetaData[] { new ChartColumnMetaData(ChartColumnMetaData.DATA_TYPE_STRING, "series"), new ChartColumnMetaData(ChartColumnMetaData.DATA_TYPE_NUMBER, "X"), new ChartColumnMetaData(ChartColumnMetaData.DATA_TYPE_NUMBER, "Y"), new ChartColumnMetaData(ChartColumnMetaData.DATA_TYPE_NUMBER, "Z") };
            dateMeta = new ChartColumnMetaData[] { new ChartColumnMetaData(ChartColumnMetaData.DATA_TYPE_STRING, "series"), new ChartColumnMetaData(ChartColumnMetaData.DATA_TYPE_DATE, "X"), new ChartColumnMetaData(ChartColumnMetaData.DATA_TYPE_NUMBER, "Y") };

            // Read by column as days 0 to 4. Each day's closing value equals the next day's open
            // (21, 29, 37, 27), and on every day high is at least and low at most both open and
            // close.
            open = new int[] { 36, 21, 29, 37, 27 };
            closing = new int[] { 21, 29, 37, 27, 33 };
            high = new int[] { 40, 42, 42, 42, 42 };
            low = new int[] { 12, 12, 13, 12, 21 };
            volume = new int[] { 33000, 34000, 42000, 38000, 42000 };
        }

        /// <summary>
        /// Create a Thumbnail dataset with just one graph. </summary>
        /// <param name="command"> the graph to display. </param>
        /// <param name="dataType"> if specified, how to interpret any X values (a "category" by default,
        /// or "date" or "number"). </param>
        public ThumbnailDataSet(string command, string dataType)
        {
            // A null or empty dataType uses the one-argument overload, which gives line-like types
            // numeric X values. Any other value goes to the two-argument overload, where an
            // unrecognised value such as "category" selects the category series.
            if (StringUtils.isNullOrEmpty(dataType))
                graph.add(ctor(command));
            else
                graph.add(ctor(command, dataType));
        }

        /// <summary>
        /// Create a Thumbnail dataset with just one graph. </summary>
        /// <param name="command"> the graph to display. </param>
        public ThumbnailDataSet(string command)
        {
            // Same as the two-argument constructor with no data type, so line, area, xy and radar
            // get the numeric line series.
            graph.add(ctor(command));
        }

        /// <summary>
        /// Builds the sample graph for one command without a data type hint. Line, area, xy and
        /// radar get the numeric line series; bubble and surface get the three-value series; pie
        /// and doughnut get the pie series; stock gets a freshly built five-day series; and every
        /// other type gets the six category series.
        /// </summary>
        private static FrameworkGraphDataSet ctor(string cmd)
        {
            // effectiveType must return at least two entries: the type and a subtype. The stock
            // branch reads the subtype character by character, so it cannot be null there.
            string[] types = net.obteren.tags.ChartTag.effectiveType(cmd);
            string type = types[0];
            string subType = types[1];

            FrameworkGraphDataSet g;
            // Type names are matched exactly and case-sensitively against the value effectiveType
            // returned.
            if ("line".Equals(type) || "area".Equals(type) || "xy".Equals(type) || "radar".Equals(type))
                g = new FrameworkGraphDataSet(type, subType, line, lineMeta);
            else if ("bubble".Equals(type) || "surface".Equals(type))
                g = new FrameworkGraphDataSet(type, subType, xyz, xyzMeta);
            else if ("pie".Equals(type) || "doughnut".Equals(type))
                g = new FrameworkGraphDataSet(type, subType, pie, pieMeta);
            else if ("stock".Equals(type))
            {
                // Unlike the other families, stock data is rebuilt on every call, because its
                // columns depend on subType and its dates on the current day.
                IChartPlotPoint[] pnt = new IChartPlotPoint[5];
                // Starts at the current date. Each pass records the date and then adds one day, so
                // the five points fall on consecutive days beginning today.
                java.util.GregorianCalendar time = new java.util.GregorianCalendar();
                for (int ii = 0; ii < 5; ii++)
                {
                    // One slot for the date plus one for each subtype character; an empty subType
                    // leaves only the date.
                    object[] data = new object[subType.Length + 1];
                    // Calendar.MONTH is zero-based, so 1 is added to pass months 1 to 12 to
                    // IxriZa, matching the 1970, 1, 1 style used for the date points.
                    data[0] = new IxriZa(time.get(java.util.Calendar.YEAR), time.get(java.util.Calendar.MONTH) + 1, time.get(java.util.Calendar.DAY_OF_MONTH));
                    time.add(java.util.Calendar.DATE, 1);
                    // Each subtype character picks the figure for its column: o, c, h and l as
                    // doubles, and v as an integer. Any other character leaves the slot null.
                    // Example: subType "ohlc" on day 0 gives 36, 40, 12, 21 after the date.
                    for (int jj = 0; jj < data.Length - 1; jj++)
                    {
                        if (subType[jj] == 'o')
                            data[jj + 1] = java.lang.Double.valueOf(open[ii]);
                        else if (subType[jj] == 'c')
                            data[jj + 1] = java.lang.Double.valueOf(closing[ii]);
                        else if (subType[jj] == 'h')
                            data[jj + 1] = java.lang.Double.valueOf(high[ii]);
                        else if (subType[jj] == 'l')
                            data[jj + 1] = java.lang.Double.valueOf(low[ii]);
                        else if (subType[jj] == 'v')
                            data[jj + 1] = java.lang.Integer.valueOf(volume[ii]);
                    }
                    pnt[ii] = new FrameworkChartPlotPoint(data);
                }
                // All five points go into one series named all, with subType as its first
                // argument.
                IChartSeries[] ser = new IChartSeries[] { new FrameworkChartSeries(subType, "all", 0, pnt) };
                // The metadata mirrors the row layout: a date column named day, then one number
                // column per subtype character, named by that character. For "ohlc" the columns
                // are day, o, h, l, c.
                ChartColumnMetaData[] meta = new ChartColumnMetaData[subType.Length + 1];
                meta[0] = new ChartColumnMetaData(ChartColumnMetaData.DATA_TYPE_DATE, "day");
                for (int jj = 1; jj < meta.Length; jj++)
                    meta[jj] = new ChartColumnMetaData(ChartColumnMetaData.DATA_TYPE_NUMBER, "" + subType[jj - 1]);
                g = new FrameworkGraphDataSet(type, subType, ser, meta);
            }
            else
                g = new FrameworkGraphDataSet(type, subType, cat, catMeta);
            // Every branch assigns g, so each command yields exactly one graph.
            return g;
        }

        /// <summary>
        /// Create the graph for a Thumbnail dataset. </summary>
        /// <param name="cmd"> the graph to display. </param>
        /// <param name="dataType"> if specified, how to interpret any X values (a "category" by default,
        /// or "date" or "number"). </param>
        private static FrameworkGraphDataSet ctor(string cmd, string dataType)
        {
            // Differs from the one-argument overload in two places. Line-like types take the date,
            // numeric or category series according to dataType. Types outside every listed family
            // also follow dataType instead of always getting the category series; for example,
            // such a type with "date" gets date and dateMeta.
            string[] types = net.obteren.tags.ChartTag.effectiveType(cmd);
            string type = types[0];
            string subType = types[1];

            FrameworkGraphDataSet g;
            if ("line".Equals(type) || "area".Equals(type) || "xy".Equals(type) || "radar".Equals(type))
            {
                // The comparison is exact and case-sensitive, so "Date" or "NUMBER" fall through
                // to the category series.
                if ("date".Equals(dataType))
                    g = new FrameworkGraphDataSet(type, subType, date, dateMeta);
                else if ("number".Equals(dataType))
                    g = new FrameworkGraphDataSet(type, subType, line, lineMeta);
                else
                    g = new FrameworkGraphDataSet(type, subType, cat, catMeta);
            }
            else if ("bubble".Equals(type) || "surface".Equals(type))
                g = new FrameworkGraphDataSet(type, subType, xyz, xyzMeta);
            else if ("pie".Equals(type) || "doughnut".Equals(type))
                g = new FrameworkGraphDataSet(type, subType, pie, pieMeta);
            else if ("stock".Equals(type))
            {
                // Same five-day stock construction as in the one-argument overload; dataType has
                // no effect on stock data.
                IChartPlotPoint[] pnt = new IChartPlotPoint[5];
                java.util.GregorianCalendar time = new java.util.GregorianCalendar();
                for (int ii = 0; ii < 5; ii++)
                {
                    object[] data = new object[subType.Length + 1];
                    data[0] = new IxriZa(time.get(java.util.Calendar.YEAR), time.get(java.util.Calendar.MONTH) + 1, time.get(java.util.Calendar.DAY_OF_MONTH));
                    time.add(java.util.Calendar.DATE, 1);
                    for (int jj = 0; jj < data.Length - 1; jj++)
                    {
                        if (subType[jj] == 'o')
                            data[jj + 1] = java.lang.Double.valueOf(open[ii]);
                        else if (subType[jj] == 'c')
                            data[jj + 1] = java.lang.Double.valueOf(closing[ii]);
                        else if (subType[jj] == 'h')
                            data[jj + 1] = java.lang.Double.valueOf(high[ii]);
                        else if (subType[jj] == 'l')
                            data[jj + 1] = java.lang.Double.valueOf(low[ii]);
                        else if (subType[jj] == 'v')
                            data[jj + 1] = java.lang.Integer.valueOf(volume[ii]);
                    }
                    pnt[ii] = new FrameworkChartPlotPoint(data);
                }
                IChartSeries[] ser = new IChartSeries[] { new FrameworkChartSeries(subType, "all", 0, pnt) };
                ChartColumnMetaData[] meta = new ChartColumnMetaData[subType.Length + 1];
                meta[0] = new ChartColumnMetaData(ChartColumnMetaData.DATA_TYPE_DATE, "day");
                for (int jj = 1; jj < meta.Length; jj++)
                    meta[jj] = new ChartColumnMetaData(ChartColumnMetaData.DATA_TYPE_NUMBER, "" + subType[jj - 1]);
                g = new FrameworkGraphDataSet(type, subType, ser, meta);
            }
            else if ("date".Equals(dataType))
                g = new FrameworkGraphDataSet(type, subType, date, dateMeta);
            else if ("number".Equals(dataType))
                g = new FrameworkGraphDataSet(type, subType, line, lineMeta);
            else
                g = new FrameworkGraphDataSet(type, subType, cat, catMeta);
            return g;
        }

        /// <summary>
        /// Create a Thumbnail dataset with one or more graph. </summary>
        /// <param name="cmds"> an set of one or more strings with graphs to display. </param>
        public ThumbnailDataSet(string[] cmds)
        {
            // Adds one graph per command, in array order, using the overload without a data type.
            // A null array throws, and an empty array leaves graph empty.
            for (int ii = 0; ii < cmds.Length; ii++)
                graph.add(ctor(cmds[ii]));
        }

        /// <summary>
        /// Returns the live list, not a copy, so a caller that adds or removes entries changes this
        /// dataset.
        /// </summary>
        public override java.util.List graphs()
        {
            return graph;
        }

        public override void applyChartML(IChartMLCarrier chartml, DocHeader docHdr)
        {
        }

        /// <summary>
        /// Flattens the series of every graph, in list order, into a new list. The category, date,
        /// line, pie and xyz series are static, so two graphs of the same family add the same
        /// series objects twice.
        /// </summary>
        public override java.util.List getAllSeriesData()
        {
            java.util.ArrayList data = new java.util.ArrayList();
            for (int ii = 0; ii < graph.size(); ii++)
            {
                // Entries are cast to IGraphDataSet to reach getSeries; every entry the
                // constructors add is a FrameworkGraphDataSet.
                java.util.Iterator it = ((IGraphDataSet)graph.get(ii)).getSeries().iterator();
                while (it.hasNext())
                    data.add(it.next());
            }
            return data;
        }

        /// <summary>
        /// Close the dataset (and free any memory). 
        /// </summary>
        public override void close()
        {
            ((IGraphDataSet)graph.get(0)).close();
        }
    }

}
