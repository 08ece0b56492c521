/*
 * Provides small in-memory implementations of the plot point, series and graph data set
 * interfaces, built from arrays the caller supplies. FrameworkChartPlotPoint wraps an object
 * array, FrameworkChartSeries holds an array of such points, and FrameworkGraphDataSet holds the
 * series together with column metadata and the graph type strings. Most style and labelling
 * getters return null, an empty string or a fixed value such as "left", and the mutators for
 * colours and points do nothing.
 */
using IKVM.Attributes;
using java.lang;
using java.util;
using net.obteren.datasource;
using net.obteren.util.datetime;
using Comparable = java.lang.Comparable;
namespace net.obteren.chart.datasource.thumbnail
{

	/// <summary>
	/// Keeps a reference to the given array rather than a copy. The typed getters cast the stored
	/// object, and getType always reports DATA_TYPE_UNINITIALIZED.
	/// </summary>
	internal class FrameworkChartPlotPoint : Object, IChartPlotPoint
	{
		private object[] data;

		[LineNumberTable(44)]
		public virtual object getObject(int idx)
		{
			return this.data[idx];
		}

		[LineNumberTable(new byte[]
		{
			159,
			163,
			104,
			103
		})]
		public FrameworkChartPlotPoint(object[] data)
		{
			this.data = data;
		}

		[LineNumberTable(26)]
		public virtual int getLength()
		{
			return this.data.Length;
		}

		[LineNumberTable(36)]
		public virtual bool isNull(int idx)
		{
			return this.data[idx] == null;
		}

		public virtual int getType(int idx)
		{
			return ChartColumnMetaData.DATA_TYPE_UNINITIALIZED;
		}

		[LineNumberTable(54)]
		public virtual string getString(int idx)
		{
			return Object.instancehelper_toString(this.data[idx]);
		}

		[LineNumberTable(58)]
		public virtual Number getNumber(int idx)
		{
			return (Number)this.getObject(idx);
		}

		[LineNumberTable(62)]
		public virtual IxriZa getDate(int idx)
		{
			return (IxriZa)this.getObject(idx);
		}

		[LineNumberTable(66)]
		public virtual double getDouble(int idx)
		{
			return ((Number)this.getObject(idx)).doubleValue();
		}

		[LineNumberTable(70)]
		public virtual long getLong(int idx)
		{
			return ((Number)this.getObject(idx)).longValue();
		}

		public virtual Integer getColor()
		{
			return null;
		}

		public virtual Double getErrUp()
		{
			return null;
		}

		public virtual Double getErrDown()
		{
			return null;
		}
	}

	/// <summary>
	/// The series always reports a left axis, returns its plot point array as given, and ignores
	/// addPlotPoint and sortPlotPoints.
	/// </summary>
	internal class FrameworkChartSeries : Object, IChartSeries
	{
		private string ohlvc;

		private string seriesName;

		private IChartPlotPoint[] plotPoints;

		/// <summary>
		/// The only field that can change after construction, through setOrder.
		/// </summary>
		private int order;

		[LineNumberTable(new byte[]
		{
			159,
			167,
			104,
			103,
			103,
			103,
			104
		})]
		public FrameworkChartSeries(string ohlvc, string seriesName, int order, IChartPlotPoint[] plotPoints)
		{
			this.ohlvc = ohlvc;
			this.seriesName = seriesName;
			this.order = order;
			this.plotPoints = plotPoints;
		}

		public virtual string getAxisSide()
		{
			return "left";
		}

		public virtual string getTitle()
		{
			return this.seriesName;
		}

		public virtual void setFillColor(string color)
		{
		}

		public virtual string getFillColor()
		{
			return null;
		}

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

		public virtual byte[] getSymbol()
		{
			return null;
		}

		public virtual string getUID()
		{
			return null;
		}

		public virtual string getOHLCV()
		{
			return this.ohlvc;
		}

		public virtual IChartPlotPoint[] getPlotPoints()
		{
			return this.plotPoints;
		}

		public virtual void addPlotPoint(IChartPlotPoint[] points, bool sort)
		{
		}

		public virtual void sortPlotPoints()
		{
		}

		public virtual int getColType(int col)
		{
			return ChartColumnMetaData.DATA_TYPE_UNINITIALIZED;
		}

		public virtual void setOrder(int o)
		{
			this.order = o;
		}

		public virtual int getOrder()
		{
			return this.order;
		}

		public virtual bool isLineMarkerOn()
		{
			return false;
		}

		public virtual bool isLineOn()
		{
			return false;
		}
	}

	/// <summary>
	/// Column count, type strings and metadata come straight from the constructor arguments; the
	/// titles and labels are empty strings.
	/// </summary>
	internal class FrameworkGraphDataSet : Object, IGraphDataSet
	{
		[Signature("Ljava/util/List<Lnet/obteren/chart/IChartSeries;>;")]
		private List seriesList;

		private ChartColumnMetaData[] meta;

		private string graphBaseType;

		private string graphSubtype;

		[LineNumberTable(new byte[]
		{
			159,
			181,
			104,
			103,
			103,
			107,
			99,
			114,
			104
		})]
		public FrameworkGraphDataSet(string graphBaseType, string graphSubtype, IChartSeries[] chartSeries, ChartColumnMetaData[] columnMetaData)
		{
			this.graphBaseType = graphBaseType;
			this.graphSubtype = graphSubtype;
			this.seriesList = new ArrayList();
			// A null series array gives an empty list. addAll copies the references into a new
			// ArrayList, so later writes to the array do not change the list.
			if (chartSeries != null)
			{
				this.seriesList.addAll(Arrays.asList(chartSeries));
			}
			this.meta = columnMetaData;
		}

		public virtual string getTitle()
		{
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

		[Signature("()Ljava/util/List<Lnet/obteren/chart/IChartSeries;>;")]
		public virtual List getSeries()
		{
			return this.seriesList;
		}

		[LineNumberTable(69)]
		public virtual int getNumSeries()
		{
			return this.seriesList.size();
		}

		[LineNumberTable(73)]
		public virtual string getGraphFullType()
		{
			// For example, base type "line" and subtype "stacked" give "line:stacked".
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
			return "left";
		}

		public virtual string getGraphXAxSide()
		{
			return "bottom";
		}

		[LineNumberTable(93)]
		public virtual int getNumColumns()
		{
			// The count is the length of the first series' first point plus one, so points of
			// length 2 give 3. This needs at least one series that has at least one point.
			return ((IChartSeries)this.seriesList.get(0)).getPlotPoints()[0].getLength() + 1;
		}

		public virtual ChartColumnMetaData[] getColumnMetaData()
		{
			return this.meta;
		}

		public virtual void close()
		{
		}

		public virtual string getDateRange()
		{
			return null;
		}

		[HideFromJava]
		public virtual bool useSeriesTitle()
		{
			// Delegates to the interface's shared default helper.
			return IGraphDataSet.defaultUseSeriesTitle(this);
		}
	}

}
