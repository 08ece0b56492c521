/*
 * Supplies fixed sample chart data so that a chart of a requested type can be drawn without real
 * data. Each command is split into a base type and a subtype by ChartTag.effectiveType. The
 * private static ctor helpers map that pair, and an optional data type, either onto one of the
 * shared series and metadata arrays or onto a five-day stock series built on the spot. The
 * resulting FrameworkGraphDataSet objects are kept in the graph array, which graphs,
 * getAllSeriesData and close read. The static constructor fills every shared point, series,
 * metadata and price array before any instance exists, and every instance then reuses those same
 * objects.
 */
using System;
using IKVM.Attributes;

using java.io;
using java.util;
using net.obteren.document;
using net.obteren.format;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.util.stream;

namespace net.obteren.chart
{
    /// <summary>
    /// A build in chart test data set with a number of predefined datasets for producing thumbnails.
    /// </summary>
    public class ThumbnailDataSet : net.obteren.chart.BaseChartDataSet
    {
        /// <summary>
        /// Category points are two-element rows holding a category label and a boxed Integer. They
        /// are assigned once in the static constructor, where they are paired two per series into
        /// cat1 to cat6.
        /// </summary>
        private static net.obteren.chart.ChartPlotPoint catBlue1;

        private static net.obteren.chart.ChartPlotPoint catBlue2;

        private static net.obteren.chart.ChartPlotPoint catRed1;

        private static net.obteren.chart.ChartPlotPoint catRed2;

        private static net.obteren.chart.ChartPlotPoint catGreen1;

        private static net.obteren.chart.ChartPlotPoint catGreen2;

        private static net.obteren.chart.ChartPlotPoint catBlue12;

        private static net.obteren.chart.ChartPlotPoint catBlue22;

        private static net.obteren.chart.ChartPlotPoint catRed12;

        private static net.obteren.chart.ChartPlotPoint catRed22;

        private static net.obteren.chart.ChartPlotPoint catGreen12;

        private static net.obteren.chart.ChartPlotPoint catGreen22;

        /// <summary>
        /// Date points swap the category label for an IxriZa built from a fixed year, month and
        /// day. They feed date1 to date6 in the same pairing as the category points.
        /// </summary>
        private static net.obteren.chart.ChartPlotPoint dateBlue1;

        private static net.obteren.chart.ChartPlotPoint dateBlue2;

        private static net.obteren.chart.ChartPlotPoint dateRed1;

        private static net.obteren.chart.ChartPlotPoint dateRed2;

        private static net.obteren.chart.ChartPlotPoint dateGreen1;

        private static net.obteren.chart.ChartPlotPoint dateGreen2;

        private static net.obteren.chart.ChartPlotPoint dateBlue12;

        private static net.obteren.chart.ChartPlotPoint dateBlue22;

        private static net.obteren.chart.ChartPlotPoint dateRed12;

        private static net.obteren.chart.ChartPlotPoint dateRed22;

        private static net.obteren.chart.ChartPlotPoint dateGreen12;

        private static net.obteren.chart.ChartPlotPoint dateGreen22;

        /// <summary>
        /// Line points hold an Integer X from 1 to 4 and a Double Y, four per series, for line1 and
        /// line2.
        /// </summary>
        private static net.obteren.chart.ChartPlotPoint lineBlue1;

        private static net.obteren.chart.ChartPlotPoint lineBlue2;

        private static net.obteren.chart.ChartPlotPoint lineBlue3;

        private static net.obteren.chart.ChartPlotPoint lineBlue4;

        private static net.obteren.chart.ChartPlotPoint lineRed1;

        private static net.obteren.chart.ChartPlotPoint lineRed2;

        private static net.obteren.chart.ChartPlotPoint lineRed3;

        private static net.obteren.chart.ChartPlotPoint lineRed4;

        /// <summary>
        /// Pie points hold a category label and an Integer share. All four go into the single
        /// series pie1.
        /// </summary>
        private static net.obteren.chart.ChartPlotPoint pieBlue;

        private static net.obteren.chart.ChartPlotPoint pieRed;

        private static net.obteren.chart.ChartPlotPoint pieGreen;

        private static net.obteren.chart.ChartPlotPoint piePurple;

        /// <summary>
        /// Bubble and surface points hold an Integer followed by two Doubles. All four go into the
        /// single series xyz1.
        /// </summary>
        private static net.obteren.chart.ChartPlotPoint xyzBlue1;

        private static net.obteren.chart.ChartPlotPoint xyzBlue2;

        private static net.obteren.chart.ChartPlotPoint xyzRed1;

        private static net.obteren.chart.ChartPlotPoint xyzGreen1;

        /// <summary>
        /// Series built in the static constructor from the points above. Each is named "Series N"
        /// and has a null OHLCV string.
        /// </summary>
        private static net.obteren.chart.ChartSeries cat1;

        private static net.obteren.chart.ChartSeries cat2;

        private static net.obteren.chart.ChartSeries cat3;

        private static net.obteren.chart.ChartSeries cat4;

        private static net.obteren.chart.ChartSeries cat5;

        private static net.obteren.chart.ChartSeries cat6;

        private static net.obteren.chart.ChartSeries line1;

        private static net.obteren.chart.ChartSeries line2;

        private static net.obteren.chart.ChartSeries pie1;

        private static net.obteren.chart.ChartSeries xyz1;

        private static net.obteren.chart.ChartSeries date1;

        private static net.obteren.chart.ChartSeries date2;

        private static net.obteren.chart.ChartSeries date3;

        private static net.obteren.chart.ChartSeries date4;

        private static net.obteren.chart.ChartSeries date5;

        private static net.obteren.chart.ChartSeries date6;

        /// <summary>
        /// Series arrays passed by reference to FrameworkGraphDataSet, so every data set that picks
        /// the same data shares these very arrays and their series.
        /// </summary>
        private static net.obteren.chart.ChartSeries[] cat;

        private static net.obteren.chart.ChartSeries[] date;

        private static net.obteren.chart.ChartSeries[] line;

        private static net.obteren.chart.ChartSeries[] pie;

        private static net.obteren.chart.ChartSeries[] xyz;

        /// <summary>
        /// Column metadata arrays, one entry per column, starting with the series column. Each is
        /// shared by every graph built from the matching series array.
        /// </summary>
        private static net.obteren.chart.ChartColumnMetaData[] catMeta;

        private static net.obteren.chart.ChartColumnMetaData[] lineMeta;

        private static net.obteren.chart.ChartColumnMetaData[] pieMeta;

        private static net.obteren.chart.ChartColumnMetaData[] xyzMeta;

        private static net.obteren.chart.ChartColumnMetaData[] dateMeta;

        /// <summary>
        /// Stock price tables with five entries each, indexed by the day counter of the stock loop
        /// in both ctor helpers.
        /// </summary>
        private static int[] open;

        private static int[] closing;

        private static int[] high;

        private static int[] low;

        private static int[] volume;

        /// <summary>
        /// One graph per command, set only by the constructors and returned unchanged by graphs.
        /// </summary>
        private net.obteren.chart.ThumbnailDataSet.FrameworkGraphDataSet[] graph;

		[LineNumberTable(new byte[]{160, 107, 103, 100, 164, 127, 21, 151, 122, 151, 122, 215, 112, 104, 103, 107, 
			111, 107, 137, 111, 108, 122, 108, 122, 108, 119, 108, 119, 108, 244, 54, 235, 
			76, 236, 47, 235, 83, 104, 145, 111, 111, 106, 63, 15, 168, 108, 194, 146})]
        private static net.obteren.chart.ThumbnailDataSet.FrameworkGraphDataSet ctor(string command)
        {
            // The command is split into base type and subtype by ChartTag.effectiveType. The code
            // relies on at least two elements coming back.
            string[] types = net.obteren.tags.ChartTag.effectiveType(command);
			string baseType = types[0];
			string subType = types[1];
			net.obteren.chart.ThumbnailDataSet.FrameworkGraphDataSet result;
			// Line, area, xy and radar all get the numeric line data: two series with X running
			// from 1 to 4.
			if (java.lang.String.instancehelper_equals(baseType, "line") || java.lang.String.instancehelper_equals(baseType, "area") || java.lang.String.instancehelper_equals(baseType, "xy") || java.lang.String.instancehelper_equals(baseType, "radar"))
			{
				result = new net.obteren.chart.ThumbnailDataSet.FrameworkGraphDataSet(baseType, subType, line, lineMeta);
			}
			else if (java.lang.String.instancehelper_equals(baseType, "bubble") || java.lang.String.instancehelper_equals(baseType, "surface"))
			{
				// Bubble and surface get the single three-value series, whose metadata has X, Y
				// and Z columns.
				result = new net.obteren.chart.ThumbnailDataSet.FrameworkGraphDataSet(baseType, subType, xyz, xyzMeta);
			}
			else if (java.lang.String.instancehelper_equals(baseType, "pie") || java.lang.String.instancehelper_equals(baseType, "doughnut"))
			{
				// Pie and doughnut get the single four-slice series.
				result = new net.obteren.chart.ThumbnailDataSet.FrameworkGraphDataSet(baseType, subType, pie, pieMeta);
			}
			else if (java.lang.String.instancehelper_equals(baseType, "stock"))
			{
				// Stock data is rebuilt on every call rather than taken from a static field,
				// because its column set depends on the subtype letters.
				net.obteren.chart.ChartPlotPoint[] points = new net.obteren.chart.ChartPlotPoint[5];
				// A no-argument GregorianCalendar starts at the current date and time in the
				// default zone, so the five stock dates follow the day of the call. Only the year,
				// month and day are read from it.
				java.util.GregorianCalendar calendar = new java.util.GregorianCalendar();
				// The five iterations match the length of open, closing, high, low and volume.
				// Adding a day here without extending those arrays overflows their bounds.
				for (int day = 0; day < 5; day++)
				{
					// Each stock point gets one date column plus one column per letter of the
					// subtype. For the subtype "ohlc" that is 5 values per day.
					object[] values = new object[java.lang.String.instancehelper_length(subType) + 1];
					// Calendar.MONTH counts from zero, hence the +1. The date is read before the
					// calendar advances, so day 0 carries the start date and day 4 carries the
					// date four days later. Calendar.add handles month and year rollover.
					values[0] = new net.obteren.util.datetime.IxriZa(((java.util.Calendar)calendar).get(java.util.Calendar.YEAR), ((java.util.Calendar)calendar).get(java.util.Calendar.MONTH) + 1, ((java.util.Calendar)calendar).get(java.util.Calendar.DAY_OF_MONTH));
					((java.util.Calendar)calendar).add(java.util.Calendar.DATE, 1);
					// values.Length - 1 equals the subtype length, so column indexes the subtype
					// letters and column + 1 the matching value slot. For "hlc", high lands in
					// slot 1, low in slot 2 and close in slot 3.
					for (int column = 0; column < values.Length - 1; column++)
					{
						// Each subtype letter picks a source array: 'o' open, 'c' closing, 'h'
						// high, 'l' low, 'v' volume. Any other letter leaves its slot null, and
						// isNull then reports true for that column.
						if (java.lang.String.instancehelper_charAt(subType, column) == 'o')
						{
							values[column + 1] = java.lang.Double.valueOf((double)open[day]);
						}
						else if (java.lang.String.instancehelper_charAt(subType, column) == 'c')
						{
							values[column + 1] = java.lang.Double.valueOf((double)closing[day]);
						}
						else if (java.lang.String.instancehelper_charAt(subType, column) == 'h')
						{
							values[column + 1] = java.lang.Double.valueOf((double)high[day]);
						}
						else if (java.lang.String.instancehelper_charAt(subType, column) == 'l')
						{
							values[column + 1] = java.lang.Double.valueOf((double)low[day]);
						}
						else if (java.lang.String.instancehelper_charAt(subType, column) == 'v')
						{
							// Volume is boxed as an Integer while the price columns are Doubles.
							// Readers get numbers through getNumber, getDouble or getLong, which
							// accept either type.
							values[column + 1] = java.lang.Integer.valueOf(volume[day]);
						}
					}
					// Each finished row becomes one plot point, and the row array is kept by
					// reference.
					points[day] = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(values);
				}
				// All five days form one series, titled "all".
				net.obteren.chart.ChartSeries[] stockSeries = new net.obteren.chart.ChartSeries[1];
				// The subtype is passed as the series' OHLCV string, so its letter order defines
				// the column order of every point in the series.
				stockSeries[0] = new net.obteren.chart.ThumbnailDataSet.FrameworkChartSeries(subType, "all", points);
				// One metadata entry for the date plus one per subtype letter, so "ohlcv" gives 6
				// entries. No series column comes before the date here, unlike the shared metadata
				// arrays.
				net.obteren.chart.ChartColumnMetaData[] stockMeta = new net.obteren.chart.ChartColumnMetaData[java.lang.String.instancehelper_length(subType) + 1];
				// The first column is type 3 and named "day", the same type dateMeta uses for its
				// date X column. The remaining columns are type 1, one per subtype letter.
				stockMeta[0] = new net.obteren.chart.ChartColumnMetaData(3, "day");
				for (int column = 1; column < stockMeta.Length; column++)
				{
					// Each value column is named by its single subtype letter, so "ohlc" yields
					// the columns "o", "h", "l" and "c" after "day".
					stockMeta[column] = new net.obteren.chart.ChartColumnMetaData(1, new java.lang.StringBuilder().append("").append(java.lang.String.instancehelper_charAt(subType, column - 1)).toString());
				}
				// The stock graph keeps the subtype, so getGraphFullType reports the same letters
				// that shaped the columns.
				result = new net.obteren.chart.ThumbnailDataSet.FrameworkGraphDataSet(baseType, subType, stockSeries, stockMeta);
			}
			else
			{
				// Any base type not listed above falls back to the two-category data with six
				// series.
				result = new net.obteren.chart.ThumbnailDataSet.FrameworkGraphDataSet(baseType, subType, cat, catMeta);
			}
			// Every branch assigns result, so a graph is returned for any base type that
			// ChartTag.effectiveType yields.
			return result;
        }

		[LineNumberTable(new byte[]{97, 103, 100, 164, 159, 24, 109, 119, 109, 151, 183, 122, 119, 122, 183, 112, 104, 103, 107, 111, 107, 137, 111, 108, 122, 108, 122, 108, 119, 108, 119, 108, 244, 54, 235, 76, 236, 47, 235, 83, 104, 145, 111, 111, 106, 63, 15, 168, 108, 130, 109, 116, 109, 148, 242, 69})]
		private static net.obteren.chart.ThumbnailDataSet.FrameworkGraphDataSet ctor(string command, string dataType)
		{
			// Follows the same base-type mapping as the single-argument helper, except that
			// dataType chooses among the date, numeric line and category data for the line family
			// and for any base type outside the listed groups.
			string[] types = net.obteren.tags.ChartTag.effectiveType(command);
			string baseType = types[0];
			string subType = types[1];
			net.obteren.chart.ThumbnailDataSet.FrameworkGraphDataSet result;
			// For the line family the one-argument helper always uses the line data, but here only
			// dataType "number" does. For example, line with dataType "text" gets the category
			// data.
			if (java.lang.String.instancehelper_equals(baseType, "line") || java.lang.String.instancehelper_equals(baseType, "area") || java.lang.String.instancehelper_equals(baseType, "xy") || java.lang.String.instancehelper_equals(baseType, "radar"))
			{
				// dataType comparisons are exact and case-sensitive, so "Date" falls through to
				// the category data.
				if (java.lang.String.instancehelper_equals(dataType, "date"))
				{
					// Date data pairs the six date series with dateMeta, whose X column has type
					// 3.
					result = new net.obteren.chart.ThumbnailDataSet.FrameworkGraphDataSet(baseType, subType, date, dateMeta);
				}
				else if (java.lang.String.instancehelper_equals(dataType, "number"))
				{
					// "number" keeps the numeric line data, matching what the one-argument helper
					// gives this group.
					result = new net.obteren.chart.ThumbnailDataSet.FrameworkGraphDataSet(baseType, subType, line, lineMeta);
				}
				else
				{
					// Any other dataType, including a different letter case, makes the line family
					// use the category series.
					result = new net.obteren.chart.ThumbnailDataSet.FrameworkGraphDataSet(baseType, subType, cat, catMeta);
				}
			}
			else if (java.lang.String.instancehelper_equals(baseType, "bubble") || java.lang.String.instancehelper_equals(baseType, "surface"))
			{
				// Bubble and surface ignore dataType and always get the three-value series.
				result = new net.obteren.chart.ThumbnailDataSet.FrameworkGraphDataSet(baseType, subType, xyz, xyzMeta);
			}
			else if (java.lang.String.instancehelper_equals(baseType, "pie") || java.lang.String.instancehelper_equals(baseType, "doughnut"))
			{
				// Pie and doughnut ignore dataType and always get the four-slice series.
				result = new net.obteren.chart.ThumbnailDataSet.FrameworkGraphDataSet(baseType, subType, pie, pieMeta);
			}
			else if (java.lang.String.instancehelper_equals(baseType, "stock"))
			{
				// The stock branch is the same as in the single-argument helper and ignores
				// dataType. The five days, column letters and metadata are built in the same way.
				net.obteren.chart.ChartPlotPoint[] points = new net.obteren.chart.ChartPlotPoint[5];
				java.util.GregorianCalendar calendar = new java.util.GregorianCalendar();
				// Five iterations because the price tables hold five entries each.
				for (int day = 0; day < 5; day++)
				{
					// Slot 0 holds the date, and each later slot belongs to one subtype letter.
					object[] values = new object[java.lang.String.instancehelper_length(subType) + 1];
					// The date is read before the calendar moves on, so the first point carries
					// the start date. Calendar.MONTH is zero-based, hence the +1.
					values[0] = new net.obteren.util.datetime.IxriZa(((java.util.Calendar)calendar).get(java.util.Calendar.YEAR), ((java.util.Calendar)calendar).get(java.util.Calendar.MONTH) + 1, ((java.util.Calendar)calendar).get(java.util.Calendar.DAY_OF_MONTH));
					((java.util.Calendar)calendar).add(java.util.Calendar.DATE, 1);
					// Letters other than o, c, h, l and v leave their slot null.
					for (int column = 0; column < values.Length - 1; column++)
					{
						if (java.lang.String.instancehelper_charAt(subType, column) == 'o')
						{
							values[column + 1] = java.lang.Double.valueOf((double)open[day]);
						}
						else if (java.lang.String.instancehelper_charAt(subType, column) == 'c')
						{
							values[column + 1] = java.lang.Double.valueOf((double)closing[day]);
						}
						else if (java.lang.String.instancehelper_charAt(subType, column) == 'h')
						{
							values[column + 1] = java.lang.Double.valueOf((double)high[day]);
						}
						else if (java.lang.String.instancehelper_charAt(subType, column) == 'l')
						{
							values[column + 1] = java.lang.Double.valueOf((double)low[day]);
						}
						else if (java.lang.String.instancehelper_charAt(subType, column) == 'v')
						{
							// Volume stays an Integer while prices are Doubles, as in the other
							// helper.
							values[column + 1] = java.lang.Integer.valueOf(volume[day]);
						}
					}
					// The row array is kept by reference inside the point.
					points[day] = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(values);
				}
				net.obteren.chart.ChartSeries[] stockSeries = new net.obteren.chart.ChartSeries[1];
				// The subtype string becomes the series' OHLCV value, tying column order to letter
				// order.
				stockSeries[0] = new net.obteren.chart.ThumbnailDataSet.FrameworkChartSeries(subType, "all", points);
				net.obteren.chart.ChartColumnMetaData[] stockMeta = new net.obteren.chart.ChartColumnMetaData[java.lang.String.instancehelper_length(subType) + 1];
				// The date column comes first in the stock metadata, with type 3 and the name
				// "day".
				stockMeta[0] = new net.obteren.chart.ChartColumnMetaData(3, "day");
				for (int column = 1; column < stockMeta.Length; column++)
				{
					// Each metadata name is the single subtype letter, converted to a string
					// through the StringBuilder.
					stockMeta[column] = new net.obteren.chart.ChartColumnMetaData(1, new java.lang.StringBuilder().append("").append(java.lang.String.instancehelper_charAt(subType, column - 1)).toString());
				}
				// The graph records the base type and subtype exactly as ChartTag.effectiveType
				// returned them.
				result = new net.obteren.chart.ThumbnailDataSet.FrameworkGraphDataSet(baseType, subType, stockSeries, stockMeta);
			}
			else if (java.lang.String.instancehelper_equals(dataType, "date"))
			{
				// A base type outside the listed groups also honours dataType. "date" gives the
				// six date series with dateMeta.
				result = new net.obteren.chart.ThumbnailDataSet.FrameworkGraphDataSet(baseType, subType, date, dateMeta);
			}
			else if (java.lang.String.instancehelper_equals(dataType, "number"))
			{
				// "number" gives the two numeric line series even for base types outside the line
				// family.
				result = new net.obteren.chart.ThumbnailDataSet.FrameworkGraphDataSet(baseType, subType, line, lineMeta);
			}
			else
			{
				// Every other dataType, like the one-argument fallback, ends with the six category
				// series.
				result = new net.obteren.chart.ThumbnailDataSet.FrameworkGraphDataSet(baseType, subType, cat, catMeta);
			}
			// result is set on every path, so the method never returns an unassigned value.
			return result;
		}

        public override net.obteren.chart.GraphDataSet[] graphs()
        {
            // The internal array itself is returned, so writing into the result replaces graphs
            // inside this data set.
            return graph;
        }

		[LineNumberTable(new byte[] { 66, 104, 108, 110 })]
		public ThumbnailDataSet(string command) {
			// The array is sized to one before it is filled, so graphs never sees a shorter array.
			graph = new net.obteren.chart.ThumbnailDataSet.FrameworkGraphDataSet[1];
			graph[0] = net.obteren.chart.ThumbnailDataSet.ctor(command);
		}

        [LineNumberTable(new byte[]{76, 104, 108, 104, 144, 143})]
		public ThumbnailDataSet(string command, string dataType)
        {
            // This constructor also always yields exactly one graph, whichever helper builds it.
            graph = new net.obteren.chart.ThumbnailDataSet.FrameworkGraphDataSet[1];
            // A null or empty dataType behaves exactly like the single-argument constructor.
            if (net.obteren.util.StringUtils.isNullOrEmpty(dataType)) {
                graph[0] = net.obteren.chart.ThumbnailDataSet.ctor(command);
            } else {
                // A non-empty dataType goes to the two-argument helper, which uses it only for the
                // line family and for base types outside the listed groups.
                graph[0] = net.obteren.chart.ThumbnailDataSet.ctor(command, dataType);
            }
        }

        [LineNumberTable(new byte[]{89, 104, 109, 103, 48, 134})]
        public ThumbnailDataSet(string[] cmds)
        {
            // One graph is built per command, in command order. An empty array gives no graphs.
            graph = new net.obteren.chart.ThumbnailDataSet.FrameworkGraphDataSet[cmds.Length];
            // Each command goes to the single-argument helper, so no data type can be given per
            // command. A null entry is passed on to ChartTag.effectiveType unchanged.
            for (int index = 0; index < cmds.Length; index++) {
                graph[index] = net.obteren.chart.ThumbnailDataSet.ctor(cmds[index]);
            }
        }

        /// <summary>
        /// Every title getter returns null, and setTitles discards its arguments, so titles cannot
        /// be set on this data set.
        /// </summary>
        public override string getChartTitle()
        {
            return null;
        }

        public override string getXAxisTitle()
        {
            return null;
        }

        public override string getYAxisTitle()
        {
            return null;
        }

        public override string getZAxisTitle()
        {
            return null;
        }

        /// <summary>
        /// The arguments are ignored. A later getChartTitle or axis title call still returns null.
        /// </summary>
        public override void setTitles(string chartTitle, string xAxisTitle, string yAxisTitle, string zAxisTitle)
        {
        }

        /// <summary>
        /// Does nothing. Neither chartml nor docHdr is read, so any ChartML settings leave the
        /// sample data unchanged.
        /// </summary>
        public override void applyChartML(net.obteren.format.IChartMLCarrier chartml, net.obteren.document.DocHeader docHdr)
        {
        }

        [LineNumberTable(new byte[]{160, 221, 102, 103, 103, 105, 104, 244, 61, 230, 70})]
        [Signature("()Ljava/util/List<Lnet/obteren/chart/ChartSeries;>;")]
		public override java.util.List getAllSeriesData()
		{
			// Collects the series of every graph into one new list, graph by graph and in each
			// graph's series order. For example, graphs built from the pie and line data give 1 +
			// 2 = 3 series.
			java.util.ArrayList allSeries = new java.util.ArrayList();
			// Goes through graphs(), so an override of graphs also changes what is collected here.
			net.obteren.chart.GraphDataSet[] graphSets = graphs();
			for (int index = 0; index < graphSets.Length; index++)
			{
				// getSeries iterates over a copied list, so this loop cannot disturb the graph's
				// own array. The series objects themselves are the shared statics.
				java.util.Iterator series = graphSets[index].getSeries();
				while (series.hasNext())
				{
					((java.util.List)allSeries).add((net.obteren.chart.ChartSeries)series.next());
				}
			}
			return (java.util.List)allSeries;
		}

		[LineNumberTable(new byte[]{160, 233, 111})]
		public override void close()
		{
			// Only the first graph is closed. For a multi-command set the others are left
			// unclosed, and an empty command array makes this throw. Closing graphs here does
			// nothing, since FrameworkGraphDataSet.close has an empty body.
			graph[0].close();
		}

		/// <summary>
		/// Runs once before first use. Points are built first, then the series that hold them, then
		/// the arrays of series, because each step reads fields set by the step before. A reordered
		/// step would capture null, since static reference fields start out null.
		/// </summary>
		[LineNumberTable(new byte[]{159, 166, 127, 3, 127, 3, 127, 3, 127, 3, 127, 3, 127, 3, 127, 3, 127, 3, 127, 3, 127, 3, 127, 3, 159, 3, 127, 10, 127, 10, 127, 10, 127, 10, 127, 10, 127, 10, 127, 10, 127, 10, 127, 10, 127, 10, 127, 10, 159, 10, 127, 11, 127, 11, 127, 11, 127, 11, 127, 11, 127, 11, 127, 11, 159, 11, 127, 3, 127, 3, 127, 3, 159, 2, 127, 28, 127, 28, 127, 28, 159, 28, 127, 7, 127, 7, 127, 7, 127, 7, 127, 7, 127, 7, 127, 23, 127, 23, 127, 23, 159, 23, 127, 7, 127, 7, 127, 7, 127, 7, 127, 7, 159, 7, 127, 28, 127, 28, 123, 115, 147, 159, 22, 159, 22, 159, 22, 159, 36, 191, 22, 127, 5, 127, 5, 127, 5, 127, 5})]
		static ThumbnailDataSet()
		{
			// The first three category series take their values from this block of six points, two
			// points per series.
			net.obteren.chart.ThumbnailDataSet.catBlue1 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				"category 1",
				java.lang.Integer.valueOf(74)
			});
			net.obteren.chart.ThumbnailDataSet.catBlue2 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				"category 2",
				java.lang.Integer.valueOf(44)
			});
			net.obteren.chart.ThumbnailDataSet.catRed1 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				"category 1",
				java.lang.Integer.valueOf(42)
			});
			net.obteren.chart.ThumbnailDataSet.catRed2 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				"category 2",
				java.lang.Integer.valueOf(74)
			});
			net.obteren.chart.ThumbnailDataSet.catGreen1 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				"category 1",
				java.lang.Integer.valueOf(34)
			});
			net.obteren.chart.ThumbnailDataSet.catGreen2 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				"category 2",
				java.lang.Integer.valueOf(32)
			});
			// The second set of three category series repeats the first set's values plus one (74
			// becomes 75, 44 becomes 45), so six series stay distinguishable but stay close in
			// scale.
			net.obteren.chart.ThumbnailDataSet.catBlue12 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				"category 1",
				java.lang.Integer.valueOf(75)
			});
			net.obteren.chart.ThumbnailDataSet.catBlue22 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				"category 2",
				java.lang.Integer.valueOf(45)
			});
			net.obteren.chart.ThumbnailDataSet.catRed12 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				"category 1",
				java.lang.Integer.valueOf(43)
			});
			net.obteren.chart.ThumbnailDataSet.catRed22 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				"category 2",
				java.lang.Integer.valueOf(75)
			});
			net.obteren.chart.ThumbnailDataSet.catGreen12 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				"category 1",
				java.lang.Integer.valueOf(35)
			});
			net.obteren.chart.ThumbnailDataSet.catGreen22 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				"category 2",
				java.lang.Integer.valueOf(33)
			});
			// Date points use only the first two days of 1970. They mirror the category values so
			// that date and category thumbnails look alike.
			net.obteren.chart.ThumbnailDataSet.dateBlue1 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				new net.obteren.util.datetime.IxriZa(1970, 1, 1),
				java.lang.Integer.valueOf(74)
			});
			net.obteren.chart.ThumbnailDataSet.dateBlue2 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				new net.obteren.util.datetime.IxriZa(1970, 1, 2),
				java.lang.Integer.valueOf(44)
			});
			net.obteren.chart.ThumbnailDataSet.dateRed1 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				new net.obteren.util.datetime.IxriZa(1970, 1, 1),
				java.lang.Integer.valueOf(42)
			});
			net.obteren.chart.ThumbnailDataSet.dateRed2 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				new net.obteren.util.datetime.IxriZa(1970, 1, 2),
				java.lang.Integer.valueOf(74)
			});
			net.obteren.chart.ThumbnailDataSet.dateGreen1 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				new net.obteren.util.datetime.IxriZa(1970, 1, 1),
				java.lang.Integer.valueOf(34)
			});
			net.obteren.chart.ThumbnailDataSet.dateGreen2 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				new net.obteren.util.datetime.IxriZa(1970, 1, 2),
				java.lang.Integer.valueOf(32)
			});
			net.obteren.chart.ThumbnailDataSet.dateBlue12 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				new net.obteren.util.datetime.IxriZa(1970, 1, 1),
				java.lang.Integer.valueOf(75)
			});
			net.obteren.chart.ThumbnailDataSet.dateBlue22 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				new net.obteren.util.datetime.IxriZa(1970, 1, 2),
				java.lang.Integer.valueOf(45)
			});
			net.obteren.chart.ThumbnailDataSet.dateRed12 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				new net.obteren.util.datetime.IxriZa(1970, 1, 1),
				java.lang.Integer.valueOf(43)
			});
			net.obteren.chart.ThumbnailDataSet.dateRed22 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				new net.obteren.util.datetime.IxriZa(1970, 1, 2),
				java.lang.Integer.valueOf(75)
			});
			net.obteren.chart.ThumbnailDataSet.dateGreen12 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				new net.obteren.util.datetime.IxriZa(1970, 1, 1),
				java.lang.Integer.valueOf(35)
			});
			net.obteren.chart.ThumbnailDataSet.dateGreen22 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				new net.obteren.util.datetime.IxriZa(1970, 1, 2),
				java.lang.Integer.valueOf(33)
			});
			// Line data uses X values 1 to 4 as Integers with Double Y values. Series 1 runs 40,
			// 26, 34, 42 and Series 2 runs 25, 41, 20, 28, so the two lines cross.
			net.obteren.chart.ThumbnailDataSet.lineBlue1 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				java.lang.Integer.valueOf(1),
				java.lang.Double.valueOf(40.0)
			});
			net.obteren.chart.ThumbnailDataSet.lineBlue2 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				java.lang.Integer.valueOf(2),
				java.lang.Double.valueOf(26.0)
			});
			net.obteren.chart.ThumbnailDataSet.lineBlue3 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				java.lang.Integer.valueOf(3),
				java.lang.Double.valueOf(34.0)
			});
			net.obteren.chart.ThumbnailDataSet.lineBlue4 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				java.lang.Integer.valueOf(4),
				java.lang.Double.valueOf(42.0)
			});
			net.obteren.chart.ThumbnailDataSet.lineRed1 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				java.lang.Integer.valueOf(1),
				java.lang.Double.valueOf(25.0)
			});
			net.obteren.chart.ThumbnailDataSet.lineRed2 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				java.lang.Integer.valueOf(2),
				java.lang.Double.valueOf(41.0)
			});
			net.obteren.chart.ThumbnailDataSet.lineRed3 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				java.lang.Integer.valueOf(3),
				java.lang.Double.valueOf(20.0)
			});
			net.obteren.chart.ThumbnailDataSet.lineRed4 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				java.lang.Integer.valueOf(4),
				java.lang.Double.valueOf(28.0)
			});
			// The pie slices sum to 100 (60 + 23 + 10 + 7).
			net.obteren.chart.ThumbnailDataSet.pieBlue = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				"category 1",
				java.lang.Integer.valueOf(60)
			});
			net.obteren.chart.ThumbnailDataSet.pieRed = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				"category 2",
				java.lang.Integer.valueOf(23)
			});
			net.obteren.chart.ThumbnailDataSet.pieGreen = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				"category 3",
				java.lang.Integer.valueOf(10)
			});
			// The last slice uses the fourth category label, so each slice has its own label.
			net.obteren.chart.ThumbnailDataSet.piePurple = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				"category 4",
				java.lang.Integer.valueOf(7)
			});
			// Bubble and surface points hold X, Y and Z, matching the four xyzMeta columns
			// counting the series column.
			net.obteren.chart.ThumbnailDataSet.xyzBlue1 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				java.lang.Integer.valueOf(1),
				java.lang.Double.valueOf(14.0),
				java.lang.Double.valueOf(13.1)
			});
			// The second bubble point has X 4 but sits second in xyz1, so the points are not
			// stored in X order.
			net.obteren.chart.ThumbnailDataSet.xyzBlue2 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				java.lang.Integer.valueOf(4),
				java.lang.Double.valueOf(40.0),
				java.lang.Double.valueOf(4.9)
			});
			net.obteren.chart.ThumbnailDataSet.xyzRed1 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				java.lang.Integer.valueOf(2),
				java.lang.Double.valueOf(25.5),
				java.lang.Double.valueOf(9.5)
			});
			net.obteren.chart.ThumbnailDataSet.xyzGreen1 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartPlotPoint(new object[]
			{
				java.lang.Integer.valueOf(3),
				java.lang.Double.valueOf(32.1),
				java.lang.Double.valueOf(8.9)
			});
			// A null OHLCV string marks these series as non-stock data.
			net.obteren.chart.ThumbnailDataSet.cat1 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartSeries(null, "Series 1", new net.obteren.chart.ChartPlotPoint[]
			{
				net.obteren.chart.ThumbnailDataSet.catBlue1,
				net.obteren.chart.ThumbnailDataSet.catBlue2
			});
			// Each category series holds one "category 1" point and one "category 2" point, in
			// that order.
			net.obteren.chart.ThumbnailDataSet.cat2 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartSeries(null, "Series 2", new net.obteren.chart.ChartPlotPoint[]
			{
				net.obteren.chart.ThumbnailDataSet.catRed1,
				net.obteren.chart.ThumbnailDataSet.catRed2
			});
			net.obteren.chart.ThumbnailDataSet.cat3 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartSeries(null, "Series 3", new net.obteren.chart.ChartPlotPoint[]
			{
				net.obteren.chart.ThumbnailDataSet.catGreen1,
				net.obteren.chart.ThumbnailDataSet.catGreen2
			});
			net.obteren.chart.ThumbnailDataSet.cat4 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartSeries(null, "Series 4", new net.obteren.chart.ChartPlotPoint[]
			{
				net.obteren.chart.ThumbnailDataSet.catBlue12,
				net.obteren.chart.ThumbnailDataSet.catBlue22
			});
			net.obteren.chart.ThumbnailDataSet.cat5 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartSeries(null, "Series 5", new net.obteren.chart.ChartPlotPoint[]
			{
				net.obteren.chart.ThumbnailDataSet.catRed12,
				net.obteren.chart.ThumbnailDataSet.catRed22
			});
			net.obteren.chart.ThumbnailDataSet.cat6 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartSeries(null, "Series 6", new net.obteren.chart.ChartPlotPoint[]
			{
				net.obteren.chart.ThumbnailDataSet.catGreen12,
				net.obteren.chart.ThumbnailDataSet.catGreen22
			});
			// Each line series holds its four points in X order 1, 2, 3, 4. sortPlotPoints does
			// nothing, so this order is final.
			net.obteren.chart.ThumbnailDataSet.line1 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartSeries(null, "Series 1", new net.obteren.chart.ChartPlotPoint[]
			{
				net.obteren.chart.ThumbnailDataSet.lineBlue1,
				net.obteren.chart.ThumbnailDataSet.lineBlue2,
				net.obteren.chart.ThumbnailDataSet.lineBlue3,
				net.obteren.chart.ThumbnailDataSet.lineBlue4
			});
			net.obteren.chart.ThumbnailDataSet.line2 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartSeries(null, "Series 2", new net.obteren.chart.ChartPlotPoint[]
			{
				net.obteren.chart.ThumbnailDataSet.lineRed1,
				net.obteren.chart.ThumbnailDataSet.lineRed2,
				net.obteren.chart.ThumbnailDataSet.lineRed3,
				net.obteren.chart.ThumbnailDataSet.lineRed4
			});
			// The single pie series lists its slices from largest to smallest: 60, 23, 10, 7.
			net.obteren.chart.ThumbnailDataSet.pie1 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartSeries(null, "Series 1", new net.obteren.chart.ChartPlotPoint[]
			{
				net.obteren.chart.ThumbnailDataSet.pieBlue,
				net.obteren.chart.ThumbnailDataSet.pieRed,
				net.obteren.chart.ThumbnailDataSet.pieGreen,
				net.obteren.chart.ThumbnailDataSet.piePurple
			});
			// The stored order is X = 1, 4, 2, 3, and it is kept because sortPlotPoints does
			// nothing.
			net.obteren.chart.ThumbnailDataSet.xyz1 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartSeries(null, "Series 1", new net.obteren.chart.ChartPlotPoint[]
			{
				net.obteren.chart.ThumbnailDataSet.xyzBlue1,
				net.obteren.chart.ThumbnailDataSet.xyzBlue2,
				net.obteren.chart.ThumbnailDataSet.xyzRed1,
				net.obteren.chart.ThumbnailDataSet.xyzGreen1
			});
			// The date series mirror the category series one for one, with the first day in place
			// of "category 1" and the second day in place of "category 2".
			net.obteren.chart.ThumbnailDataSet.date1 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartSeries(null, "Series 1", new net.obteren.chart.ChartPlotPoint[]
			{
				net.obteren.chart.ThumbnailDataSet.dateBlue1,
				net.obteren.chart.ThumbnailDataSet.dateBlue2
			});
			net.obteren.chart.ThumbnailDataSet.date2 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartSeries(null, "Series 2", new net.obteren.chart.ChartPlotPoint[]
			{
				net.obteren.chart.ThumbnailDataSet.dateRed1,
				net.obteren.chart.ThumbnailDataSet.dateRed2
			});
			net.obteren.chart.ThumbnailDataSet.date3 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartSeries(null, "Series 3", new net.obteren.chart.ChartPlotPoint[]
			{
				net.obteren.chart.ThumbnailDataSet.dateGreen1,
				net.obteren.chart.ThumbnailDataSet.dateGreen2
			});
			net.obteren.chart.ThumbnailDataSet.date4 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartSeries(null, "Series 4", new net.obteren.chart.ChartPlotPoint[]
			{
				net.obteren.chart.ThumbnailDataSet.dateBlue12,
				net.obteren.chart.ThumbnailDataSet.dateBlue22
			});
			net.obteren.chart.ThumbnailDataSet.date5 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartSeries(null, "Series 5", new net.obteren.chart.ChartPlotPoint[]
			{
				net.obteren.chart.ThumbnailDataSet.dateRed12,
				net.obteren.chart.ThumbnailDataSet.dateRed22
			});
			net.obteren.chart.ThumbnailDataSet.date6 = new net.obteren.chart.ThumbnailDataSet.FrameworkChartSeries(null, "Series 6", new net.obteren.chart.ChartPlotPoint[]
			{
				net.obteren.chart.ThumbnailDataSet.dateGreen12,
				net.obteren.chart.ThumbnailDataSet.dateGreen22
			});
			// Array order is series order, so Series 1 to Series 6 are returned in this order by
			// getSeries and getAllSeriesData.
			net.obteren.chart.ThumbnailDataSet.cat = new net.obteren.chart.ChartSeries[]
			{
				net.obteren.chart.ThumbnailDataSet.cat1,
				net.obteren.chart.ThumbnailDataSet.cat2,
				net.obteren.chart.ThumbnailDataSet.cat3,
				net.obteren.chart.ThumbnailDataSet.cat4,
				net.obteren.chart.ThumbnailDataSet.cat5,
				net.obteren.chart.ThumbnailDataSet.cat6
			};
			// Same six-series layout as cat, so date and category charts have the same series
			// count.
			net.obteren.chart.ThumbnailDataSet.date = new net.obteren.chart.ChartSeries[]
			{
				net.obteren.chart.ThumbnailDataSet.date1,
				net.obteren.chart.ThumbnailDataSet.date2,
				net.obteren.chart.ThumbnailDataSet.date3,
				net.obteren.chart.ThumbnailDataSet.date4,
				net.obteren.chart.ThumbnailDataSet.date5,
				net.obteren.chart.ThumbnailDataSet.date6
			};
			// Only two numeric series, so line-family graphs report getNumSeries of 2.
			net.obteren.chart.ThumbnailDataSet.line = new net.obteren.chart.ChartSeries[]
			{
				net.obteren.chart.ThumbnailDataSet.line1,
				net.obteren.chart.ThumbnailDataSet.line2
			};
			// A one-element array, because pie and doughnut graphs show a single series.
			net.obteren.chart.ThumbnailDataSet.pie = new net.obteren.chart.ChartSeries[]
			{
				net.obteren.chart.ThumbnailDataSet.pie1
			};
			// A one-element array holding the single three-value series.
			net.obteren.chart.ThumbnailDataSet.xyz = new net.obteren.chart.ChartSeries[]
			{
				net.obteren.chart.ThumbnailDataSet.xyz1
			};
			// Metadata types used here are 2 for the series and category columns, 1 for numeric
			// columns and 3 for date columns.
			net.obteren.chart.ThumbnailDataSet.catMeta = new net.obteren.chart.ChartColumnMetaData[]
			{
				new net.obteren.chart.ChartColumnMetaData(2, "series"),
				new net.obteren.chart.ChartColumnMetaData(2, "X"),
				new net.obteren.chart.ChartColumnMetaData(1, "Y")
			};
			// Unlike catMeta, the X column here is type 1 because line X values are numbers.
			net.obteren.chart.ThumbnailDataSet.lineMeta = new net.obteren.chart.ChartColumnMetaData[]
			{
				new net.obteren.chart.ChartColumnMetaData(2, "series"),
				new net.obteren.chart.ChartColumnMetaData(1, "X"),
				new net.obteren.chart.ChartColumnMetaData(1, "Y")
			};
			// Pie columns are named "Item" and "Value" instead of X and Y, with the item column
			// typed like the category column.
			net.obteren.chart.ThumbnailDataSet.pieMeta = new net.obteren.chart.ChartColumnMetaData[]
			{
				new net.obteren.chart.ChartColumnMetaData(2, "series"),
				new net.obteren.chart.ChartColumnMetaData(2, "Item"),
				new net.obteren.chart.ChartColumnMetaData(1, "Value")
			};
			// Four entries: the series column plus one per value in each bubble and surface point.
			net.obteren.chart.ThumbnailDataSet.xyzMeta = new net.obteren.chart.ChartColumnMetaData[]
			{
				new net.obteren.chart.ChartColumnMetaData(2, "series"),
				new net.obteren.chart.ChartColumnMetaData(1, "X"),
				new net.obteren.chart.ChartColumnMetaData(1, "Y"),
				new net.obteren.chart.ChartColumnMetaData(1, "Z")
			};
			// Only the X column type differs from catMeta: type 3 for the date X values.
			net.obteren.chart.ThumbnailDataSet.dateMeta = new net.obteren.chart.ChartColumnMetaData[]
			{
				new net.obteren.chart.ChartColumnMetaData(2, "series"),
				new net.obteren.chart.ChartColumnMetaData(3, "X"),
				new net.obteren.chart.ChartColumnMetaData(1, "Y")
			};
			// Each day's close equals the next day's open (21, 29, 37, 27), so candlesticks chain.
			// Every high is at least and every low at most that day's open and close.
			net.obteren.chart.ThumbnailDataSet.open = new int[]
			{
				36,
				21,
				29,
				37,
				27
			};
			// Each closing entry is the next day's open, and the last, 33, closes the run.
			net.obteren.chart.ThumbnailDataSet.closing = new int[]
			{
				21,
				29,
				37,
				27,
				33
			};
			// High stays at 42 after the first day, and the first day's high of 40 still sits
			// above that day's open of 36.
			net.obteren.chart.ThumbnailDataSet.high = new int[]
			{
				40,
				42,
				42,
				42,
				42
			};
			// Low never exceeds the smaller of that day's open and close. For example, day 4 has
			// 21, equal to its open.
			net.obteren.chart.ThumbnailDataSet.low = new int[]
			{
				12,
				12,
				13,
				12,
				21
			};
			// Volumes are plain ints, boxed as Integer in the stock loop instead of as Double like
			// the prices.
			net.obteren.chart.ThumbnailDataSet.volume = new int[]
			{
				33000,
				34000,
				42000,
				38000,
				42000
			};
		}

        /// <summary>
        /// A read-only row adapter over an object array. Column indexes map straight to array
        /// indexes, and the row is held by reference, so shared static points are the same objects
        /// in every data set.
        /// </summary>
        [InnerClass(null, Modifiers.Private | Modifiers.Static)]
        internal class FrameworkChartPlotPoint : java.lang.Object, net.obteren.chart.ChartPlotPoint
        {
            /// <summary>
            /// Element i is column i. Category rows are label then value, and stock rows are date
            /// then one value per subtype letter.
            /// </summary>
            private object[] data;

            [LineNumberTable(new byte[]{161, 167, 104, 103})]
            public FrameworkChartPlotPoint(object[] data)
            {
                // The array is not copied, so later writes into it show through every getter.
                this.data = data;
            }

            [LineNumberTable((ushort)561)]
            public virtual object getObject(int column)
            {
                // A column outside the row throws IndexOutOfRangeException. For example, column 2
                // on a two-value category point.
                return data[column];
            }

            [LineNumberTable((ushort)543)]
            public virtual int getLength()
            {
                // Category, date, line and pie points give 2, bubble points give 3, and stock
                // points give the subtype length plus 1.
                return data.Length;
            }

            [LineNumberTable((ushort)553)]
            public virtual bool isNull(int column)
            {
                // True only for slots the stock loop left empty, since every statically built slot
                // holds a value.
                return data[column] == null;
            }

            public virtual int getType(int column)
            {
                // No column type is reported. Callers have to rely on the metadata or the runtime
                // type of the value.
                return -1;
            }

            [LineNumberTable((ushort)571)]
            public virtual string getString(int column)
            {
                // Delegates to the value's own toString, so Integer 74 gives "74" and Double 40.0
                // gives "40.0".
                return java.lang.Object.instancehelper_toString(data[column]);
            }

            [LineNumberTable((ushort)575)]
            public virtual java.lang.Number getNumber(int column)
            {
                // These casts throw if the column holds a value of another type, such as a
                // category string, or holds null for the unboxing getters.
                return (java.lang.Number)getObject(column);
            }

            [LineNumberTable((ushort)579)]
            public virtual net.obteren.util.datetime.IxriZa getDate(int column)
            {
                // Works only on date slots: column 0 of date and stock points. Other columns throw
                // on the cast.
                return (net.obteren.util.datetime.IxriZa)getObject(column);
            }

            [LineNumberTable((ushort)583)]
            public virtual double getDouble(int column)
            {
                // Widens Integer values too. For example, the category value 74 comes back as
                // 74.0.
                return ((java.lang.Number)getObject(column)).doubleValue();
            }

            [LineNumberTable((ushort)587)]
            public virtual long getLong(int column)
            {
                // Double values are truncated toward zero by longValue. For example, 13.1 gives 13
                // and 4.9 gives 4.
                return ((java.lang.Number)getObject(column)).longValue();
            }

			public virtual java.lang.Integer getColor()
			{
				// No per-point color is supplied, so any coloring has to come from the series or
				// the renderer's defaults.
				return null;
			}

			public virtual java.lang.Double getErrUp()
			{
				// No error bars: both the upper and lower error values are null.
				return null;
			}

			public virtual java.lang.Double getErrDown()
			{
				return null;
			}
        }

        /// <summary>
        /// A series adapter holding a name, an OHLCV string and the point array by reference. Every
        /// style getter returns null or a fixed value, and every mutator is empty.
        /// </summary>
        [InnerClass(null, Modifiers.Private | Modifiers.Static)]
        internal class FrameworkChartSeries : java.lang.Object, net.obteren.chart.ChartSeries
        {
            /// <summary>
            /// Null for every static series. For the stock series it holds the subtype letters that
            /// shaped each point's columns.
            /// </summary>
            private string ohlvc;

            private string seriesName;

            private net.obteren.chart.ChartPlotPoint[] plotPoints;

            [LineNumberTable(new byte[]{161, 68, 104, 103, 103, 103})]
            public FrameworkChartSeries(string ohlvc, string seriesName, net.obteren.chart.ChartPlotPoint[] plotPoints)
            {
                // The fields are set once here and never changed afterwards, because every setter
                // below is empty.
                this.ohlvc = ohlvc;
                this.seriesName = seriesName;
                this.plotPoints = plotPoints;
            }

            public virtual string getAxisSide()
            {
                // Every series is placed on the left axis, matching getGraphYAxSide.
                return "left";
            }

            public virtual string getTitle()
            {
                // "Series 1" to "Series 6" for the shared data, and "all" for the stock series.
                return seriesName;
            }

            /// <summary>
            /// Ignored, so getFillColor keeps returning null after a call.
            /// </summary>
            public virtual void setFillColor(string color)
            {
            }

            public virtual string getFillColor()
            {
                return null;
            }

            /// <summary>
            /// Ignored, so getBorderColor keeps returning null after a call.
            /// </summary>
            public virtual void setBorderColor(string color)
            {
            }

            public virtual string getBorderColor()
            {
                return null;
            }

			public virtual string getDash()
			{
				return null;
			}

			public virtual string getLineWeight()
			{
				return null;
			}

			public virtual string getSmoothProp()
			{
				return null;
			}

			/// <summary>
			/// No marker symbol bytes are supplied.
			/// </summary>
			public virtual byte[] getSymbol()
			{
				return null;
			}

			/// <summary>
			/// No identifier is supplied for these series.
			/// </summary>
			public virtual string getUID()
			{
				return null;
			}

			/// <summary>
			/// Returns the subtype letters for stock series and null for all others.
			/// </summary>
			public virtual string getOHLCV()
			{
				return ohlvc;
			}

			public virtual net.obteren.chart.ChartPlotPoint[] getPlotPoints()
			{
				// Returns the stored array itself. Writing into it alters a series that may be
				// shared by every data set.
				return plotPoints;
			}

            /// <summary>
            /// Ignored, so the point list stays as built.
            /// </summary>
            public virtual void addPlotPoint(net.obteren.chart.ChartPlotPoint[] points, bool flag)
            {
            }

            /// <summary>
            /// Does nothing, so points stay in construction order, including the 1, 4, 2, 3 X order
            /// of the bubble series.
            /// </summary>
            public virtual void sortPlotPoints()
            {
            }

            public virtual int getColType(int column)
            {
                // No column type is given for any column, as with the point's getType.
                return -1;
            }

            /// <summary>
            /// Ignored, so getOrder always returns -1.
            /// </summary>
            public virtual void setOrder(int order)
            {
            }

            public virtual int getOrder()
            {
                return -1;
            }

            public virtual bool isLineMarkerOn()
            {
                // Markers are reported as off for every series.
                return false;
            }

            public virtual bool isLineOn()
            {
                // Lines are reported as off for every series.
                return false;
            }
        }

        /// <summary>
        /// Binds a base type and subtype to a series array and its column metadata. Both arrays are
        /// kept by reference, and all answers are computed from them on each call.
        /// </summary>
        [InnerClass(null, Modifiers.Private | Modifiers.Static)]
        internal class FrameworkGraphDataSet : java.lang.Object, net.obteren.chart.GraphDataSet
        {
            /// <summary>
            /// Usually one of the shared static arrays, or a fresh one-element array for stock
            /// graphs.
            /// </summary>
            private net.obteren.chart.ChartSeries[] seriesList;

            private net.obteren.chart.ChartColumnMetaData[] meta;

            private string graphBaseType;

            private string graphSubtype;

            [LineNumberTable(new byte[]{160, 250, 104, 103, 103, 103, 104})]
            public FrameworkGraphDataSet(string graphBaseType, string graphSubtype, net.obteren.chart.ChartSeries[] seriesList, net.obteren.chart.ChartColumnMetaData[] meta)
            {
                this.graphBaseType = graphBaseType;
                this.graphSubtype = graphSubtype;
                this.seriesList = seriesList;
                this.meta = meta;
            }

			/// <summary>
			/// Nothing is held open, so closing has no effect and the graph stays usable
			/// afterwards.
			/// </summary>
			public virtual void close()
			{
			}

			public virtual string getTitle()
			{
				// Returns an empty string, while the outer data set returns null for its chart
				// title.
				return "";
			}

			public virtual string getXlabel()
			{
				return "";
			}

			public virtual string getYlabel()
			{
				return "";
			}

            [LineNumberTable((ushort)384)]
            public virtual java.util.Iterator getSeries()
            {
                // Returns an iterator over a fresh list, so removing through it leaves seriesList
                // unchanged.
                return new java.util.ArrayList((java.util.Collection)java.util.Arrays.asList(seriesList)).iterator();
            }

            [LineNumberTable((ushort)392)]
            public virtual int getNumSeries()
            {
                // Gives 6 for the category and date data, 2 for the line data, and 1 for pie,
                // bubble and stock.
                return seriesList.Length;
            }

            [LineNumberTable((ushort)396)]
            public virtual string getGraphFullType()
            {
                // The full type is rebuilt as "base:subtype", for example "stock:ohlc".
                return new java.lang.StringBuilder().append(graphBaseType).append(":").append(graphSubtype).toString();
            }

            public virtual string getGraphBaseType()
            {
                // The base type exactly as ChartTag.effectiveType returned it, for example
                // "stock".
                return graphBaseType;
            }

            public virtual string getGraphSubtype()
            {
                // For stock graphs this is the letter string that set the column order.
                return graphSubtype;
            }

            public virtual string getGraphYAxSide()
            {
                // Always "left", matching the series' getAxisSide.
                return "left";
            }

            public virtual string getGraphXAxSide()
            {
                // The X axis is always placed at the bottom.
                return "bottom";
            }

            [LineNumberTable((ushort)417)]
            public virtual int getNumColumns()
            {
                // Column count is the length of the first plot point of the first series plus one.
                // For the category data, "category 1" and 74 give 3, which matches the three
                // catMeta entries. An empty series list or an empty first series throws here.
                return seriesList[0].getPlotPoints()[0].getLength() + 1;
            }

            public virtual net.obteren.chart.ChartColumnMetaData[] getColumnMetaData()
            {
                // Returns the stored metadata array itself, shared across data sets for every type
                // except stock.
                return meta;
            }

			public virtual string getDateRange()
			{
				// No date range is reported, even for date or stock data.
				return null;
			}

			[HideFromJava]
			public virtual bool useSeriesTitle()
			{
				// Delegates to GraphDataSet's defaultUseSeriesTitle with this graph, so no rule of
				// its own applies here.
				return net.obteren.chart.GraphDataSet.defaultUseSeriesTitle(this);
			}
        }
    }
}
