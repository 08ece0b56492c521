/*
 * Builds the chart series for one graph of a chart tag from data-source nodes. The constructor
 * walks the node iterator and calls processNode once per node. processNode reads a series title,
 * gathers plot points either from the node itself or from the rows of a ForEachTag built from the
 * graph's rows-select attribute, and then calls inferPointType to turn string columns into dates
 * or numbers. Each finished series is kept in order in seriesList and also registered in the
 * caller's untitledSeries list or titledSeries map. The last slot of the caller's stack array is
 * overwritten for every node, so that array is shared, mutated state.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.util.datetime;
using net.obteren.util.number;
using Comparable = java.lang.Comparable;
namespace net.obteren.chart.datasource.tag
{
	internal class GraphSelectProcessor : Object
	{
		/// <summary>
		/// One ChartSeriesImpl per node, in the order the node iterator returned them; iterator()
		/// exposes it directly.
		/// </summary>
		internal ArrayList seriesList;

		[LineNumberTable(new byte[]
		{
			159,
			134,
			163,
			104,
			139,
			104,
			159,
			15
		})]
		[Throws(new string[]
		{
			"net.obteren.env.DataSourceException",
			"net.obteren.tags.TagException"
		})]
		public GraphSelectProcessor(DataSourceIterator nodes, int graphIndex, ChartTag chartTag, DataSourceNode[] stack, Locale locale, DataSourceNode[] forEachStack, ArrayList untitledSeries, HashMap titledSeries, int numColumns, bool combine)
		{
			this.seriesList = new ArrayList();
			while (nodes.hasNext())
			{
				// The same stack, untitledSeries and titledSeries objects are passed for every
				// node, so processNode's writes to them build up across iterations.
				this.seriesList.add(this.processNode((DataSourceNode)nodes.next(), graphIndex, chartTag, stack, locale, forEachStack, untitledSeries, titledSeries, numColumns, combine));
			}
		}

		[LineNumberTable(49)]
		public virtual Iterator iterator()
		{
			return this.seriesList.iterator();
		}

		[LineNumberTable(new byte[]
		{
			160,
			89,
			103,
			100,
			162,
			109,
			99,
			130
		})]
		internal static object inferObjectType(object value, Locale locale)
		{
			// IxriZa.tryParse signals failure by returning the same reference it was
			// given, so any other object means the value parsed as a date.
			object date = IxriZa.tryParse(value);
			if (date != value)
			{
				return date;
			}
			// Only reached when the date parse fails; the value's toString text is parsed as a
			// locale-aware number.
			Number number = NumberUtils.tryParse(Object.instancehelper_toString(value), locale);
			if (number != null)
			{
				return number;
			}
			// Neither a date nor a number; inferPointType catches this and keeps the unconverted
			// points.
			throw new UnsupportedOperationException();
		}

		[LineNumberTable(new byte[]
		{
			159,
			128,
			163,
			108,
			108,
			140,
			137,
			122,
			159,
			7,
			109,
			191,
			7,
			2,
			98,
			179,
			135,
			105,
			215,
			103,
			115,
			156,
			116,
			114,
			110,
			147,
			245,
			71,
			110,
			149,
			236,
			69,
			108,
			142,
			105,
			105,
			182,
			105,
			110,
			106,
			115,
			132,
			103,
			35,
			98,
			162,
			103,
			105,
			137,
			179,
			110,
			149,
			127,
			0,
			100,
			140,
			107,
			112,
			106,
			98,
			103,
			106,
			172
		})]
		[Throws(new string[]
		{
			"net.obteren.env.DataSourceException",
			"net.obteren.tags.TagException"
		})]
		private ChartSeriesImpl processNode(DataSourceNode node, int graphIndex, ChartTag chartTag, DataSourceNode[] stack, Locale locale, DataSourceNode[] forEachStack, ArrayList untitledSeries, HashMap titledSeries, int numColumns, bool combine)
		{
			string seriesSelectKey = BaseTag.indexProperty("graph{0}-series-select", graphIndex);
			string seriesFormatKey = BaseTag.indexProperty("graph{0}-series-format", graphIndex);
			string rowsSelectKey = BaseTag.indexProperty("graph{0}-rows-select", graphIndex);
			// Selects below are evaluated against the current node, which takes the last stack
			// slot; this writes into the caller's array.
			stack[stack.Length - 1] = node;
			object titleValue = ChartDataImpl.convertSelect(node, chartTag.getDatasource(), chartTag.getAttribute(seriesSelectKey), stack, null, locale);
			// A null or empty title makes the series untitled, so it goes to untitledSeries and is
			// never formatted.
			string seriesTitle = (titleValue == null) ? null : (!String.instancehelper_equals(Object.instancehelper_toString(titleValue), "") ? Object.instancehelper_toString(titleValue) : null);
			try
			{
				if (seriesTitle != null && chartTag.containsAttribute(seriesFormatKey))
				{
					// The graph's series-format attribute is applied only to a non-null title, and
					// an EquationException becomes a DataSourceException.
					seriesTitle = StringTagFormatter.rawToText(seriesTitle, chartTag.getAttribute(seriesFormatKey), locale);
				}
			}
			catch (EquationException e)
			{
				throw new DataSourceException("process chart data", e, 1);
			}
			ArrayList plotPoints = new ArrayList();
			if (!chartTag.containsAttribute(rowsSelectKey))
			{
				// Without a rows-select attribute the node itself supplies at most one point;
				// addPlotPoint may add none.
				this.addPlotPoint(plotPoints, node, stack, numColumns, graphIndex, chartTag, locale, combine);
			}
			else
			{
				HashMap hashMap = new HashMap();
				// A leading "!" is stripped before the text is used as the select expression.
				if (String.instancehelper_startsWith(chartTag.getAttribute(rowsSelectKey), "!"))
				{
					hashMap.put("select", String.instancehelper_substring(chartTag.getAttribute(rowsSelectKey), 1));
				}
				else
				{
					hashMap.put("select", chartTag.getAttribute(rowsSelectKey));
				}
				hashMap.put("var", "data");
				if (chartTag.getDatasource().Length > 0)
				{
					hashMap.put("datasource", chartTag.getDatasource());
				}
				// The nesting depth passed is one deeper than the current forEachStack.
				ForEachTag forEachTag = new ForEachTag(hashMap, false, forEachStack.Length + 1, false);
				// A literal node with a parent on the stack is iterated through that parent
				// (stack[Length-2]); otherwise the node iterates itself.
				DataSourceIterator dataSourceIterator = (!node.isLiteralDataSourceNode() || stack.Length <= 1) ? node.iterator(forEachTag, stack) : stack[stack.Length - 2].iterator(forEachTag, stack);
				try
				{
					// rowStack copies the current stack plus one extra slot, which holds each row
					// while its point is built.
					DataSourceNode[] rowStack = new DataSourceNode[stack.Length + 1];
					System.Array.Copy(stack, 0, rowStack, 0, stack.Length);
					if (!dataSourceIterator.hasNext())
					{
						// With no rows, a point of numColumns nulls is added so the series still
						// has one point.
						object[] emptyRow = new object[numColumns];
						plotPoints.add(new ChartPlotPointImpl(Arrays.asList(emptyRow), null, null));
					}
					while (dataSourceIterator.hasNext())
					{
						DataSourceNode dataSourceNode = (DataSourceNode)dataSourceIterator.next();
						rowStack[rowStack.Length - 1] = dataSourceNode;
						this.addPlotPoint(plotPoints, dataSourceNode, rowStack, numColumns, graphIndex, chartTag, locale, combine);
					}
				}
				finally
				{
					// The iterator is closed even when addPlotPoint throws.
					dataSourceIterator.close();
				}
			}
			// Non-stock graphs get an empty subtype.
			string stockSubtype = "";
			if (chartTag.isStock(graphIndex))
			{
				stockSubtype = chartTag.chartSubtype(graphIndex);
			}
			// For category graphs, inferPointType leaves column 0 as it is.
			List list = this.inferPointType(plotPoints, locale, chartTag.isCategoryType(graphIndex));
			IChartPlotPoint[] pointArray = new IChartPlotPoint[list.size()];
			pointArray = (IChartPlotPoint[])(object)list.toArray(pointArray);
			ChartSeriesImpl chartSeriesImpl = new ChartSeriesImpl(chartTag.getAxisSide(graphIndex), seriesTitle, pointArray, stockSubtype, node.getDataSourceProvider().getProperties());
			if (seriesTitle == null)
			{
				untitledSeries.add(chartSeriesImpl);
			}
			else
			{
				ArrayList sameTitle;
				// Series with the same title are grouped into one list under that title, in
				// creation order.
				if (titledSeries.containsKey(seriesTitle))
				{
					sameTitle = (ArrayList)titledSeries.get(seriesTitle);
					sameTitle.add(chartSeriesImpl);
				}
				else
				{
					sameTitle = new ArrayList();
					sameTitle.add(chartSeriesImpl);
					titledSeries.put(seriesTitle, sameTitle);
				}
			}
			return chartSeriesImpl;
		}

		[Throws(new string[]
		{
			"net.obteren.env.DataSourceException"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			86,
			99,
			102,
			101,
			105,
			111,
			111,
			143,
			171,
			152,
			121,
			159,
			10,
			248,
			75,
			226,
			55,
			97,
			142,
			201,
			223,
			12,
			105,
			154,
			191,
			4,
			149,
			107,
			191,
			14,
			2,
			98,
			147,
			233,
			25,
			233,
			107,
			99,
			131,
			111,
			111,
			118,
			127,
			16,
			255,
			16,
			72,
			120,
			108,
			99,
			102,
			112,
			111,
			106,
			98,
			119,
			131,
			255,
			10,
			57,
			235,
			75,
			100,
			137
		})]
		private void addPlotPoint(List plotPoints, DataSourceNode node, DataSourceNode[] stack, int numColumns, int graphIndex, ChartTag chartTag, Locale locale, bool combine)
		{
			ArrayList values = new ArrayList();
			// The select loop covers numColumns - 1 columns; for example, numColumns 3 reads data0
			// and data1.
			int count = numColumns - 1;
			for (int i = 0; i < count; i++)
			{
				string selectKey = BaseTag.indexProperty("graph{0}-data{1}-select", graphIndex, i);
				string typeKey = BaseTag.indexProperty("graph{0}-data{1}-type", graphIndex, i);
				string formatKey = BaseTag.indexProperty("graph{0}-data{1}-format", graphIndex, i);
				string select = chartTag.getAttribute(selectKey);
				// The graph's type attribute picks the conversion: "number" uses NUMBER mode,
				// "date" uses BOTH, and anything else uses no mode plus an optional format.
				if (String.instancehelper_equals(chartTag.getAttribute(typeKey), "number"))
				{
					object value = ChartDataImpl.convertSelect(node, chartTag.getDatasource(), select, stack, "NUMBER", locale);
					// Only non-empty strings are checked; empty strings, nulls and non-string
					// results are added unchecked.
					if (value is string && !String.instancehelper_isEmpty((string)value))
					{
						try
						{
							Double.parseDouble((string)value);
						}
						catch (NumberFormatException)
						{
							// A "#VALUE!" cell becomes an empty string instead of failing the
							// whole chart; any other text that Double.parseDouble rejects throws.
							if (String.instancehelper_equals((string)value, "#VALUE!"))
							{
								value = "";
							}
							else
							{
								string message = new StringBuilder().append("Non-numeric value found when number expected for chart axis: ").append((string)value).toString();
								throw new NumberFormatException(message);
							}
						}
					}
					values.add(value);
				}
				else if (String.instancehelper_equals(chartTag.getAttribute(typeKey), "date"))
				{
					values.add(ChartDataImpl.convertSelect(node, chartTag.getDatasource(), select, stack, "BOTH", locale));
				}
				else
				{
					object value = ChartDataImpl.convertSelect(node, chartTag.getDatasource(), select, stack, null, locale);
					try
					{
						if (chartTag.containsAttribute(formatKey))
						{
							value = StringTagFormatter.rawToText(value, chartTag.getAttribute(formatKey), locale);
						}
					}
					catch (System.Exception ex)
					{
						// Exceptions that map to a Java Exception are wrapped in a
						// DataSourceException; any others are rethrown unchanged.
						Exception mapped = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
						if (mapped == null)
						{
							throw;
						}
						throw new DataSourceException("process chart plot point", mapped, 1);
					}
					values.add(value);
				}
			}
			Double errUp = null;
			Double errDown = null;
			// Error bars are read from the data1 errup/errdown keys for every point, and only when
			// both keys are present.
			string errUpKey = BaseTag.indexProperty("graph{0}-data{1}-errup", graphIndex, 1);
			string errDownKey = BaseTag.indexProperty("graph{0}-data{1}-errdown", graphIndex, 1);
			if (chartTag.containsAttribute(errUpKey) && chartTag.containsAttribute(errDownKey))
			{
				errUp = Double.valueOf(((Number)ChartDataImpl.convertSelect(node, chartTag.getDatasource(), chartTag.getAttribute(errUpKey), stack, "NUMBER", locale)).doubleValue());
				errDown = Double.valueOf(((Number)ChartDataImpl.convertSelect(node, chartTag.getDatasource(), chartTag.getAttribute(errDownKey), stack, "NUMBER", locale)).doubleValue());
			}
			// A point is dropped when it has no values or its first value is null.
			if (values.size() > 0 && values.get(0) != null)
			{
				ChartPlotPointImpl chartPlotPointImpl = new ChartPlotPointImpl(values, errUp, errDown);
				bool merged = false;
				// With combine, a point whose first value equals an existing point's first value
				// adds its column-1 number into that point instead of being appended. For example,
				// an existing (A, 2) and a new (A, 3) leave (A, 5.0). Every matching point is
				// updated, since the loop does not stop at the first match.
				if (combine)
				{
					for (int j = 0; j < plotPoints.size(); j++)
					{
						ChartPlotPointImpl existing = (ChartPlotPointImpl)plotPoints.get(j);
						if (existing.getObject(0) != null && Object.instancehelper_equals(existing.getObject(0), chartPlotPointImpl.getObject(0)))
						{
							merged = true;
							existing.data[1] = Double.valueOf(existing.getNumber(1).doubleValue() + chartPlotPointImpl.getNumber(1).doubleValue());
						}
					}
				}
				if (!merged)
				{
					plotPoints.add(chartPlotPointImpl);
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			103,
			130,
			102,
			126,
			114,
			99,
			109,
			202,
			114,
			106,
			134,
			234,
			55,
			232,
			75,
			164,
			136,
			99,
			114,
			169,
			110,
			190,
			235,
			60,
			232,
			71,
			101,
			118,
			97
		})]
		[Signature("(Ljava/util/List<Lnet/obteren/chart/datasource/IChartPlotPoint;>;Ljava/util/Locale;Z)Ljava/util/List<Lnet/obteren/chart/datasource/IChartPlotPoint;>;")]
		private List inferPointType(List plotPoints, Locale locale, bool isCategory)
		{
			// Conversion is all or nothing: any UnsupportedOperationException, from a failed parse
			// or a column-type mismatch, returns the original list.
			try
			{
				ArrayList converted = new ArrayList();
				Iterator iterator = plotPoints.iterator();
				while (iterator.hasNext())
				{
					IChartPlotPoint chartPlotPoint = (IChartPlotPoint)iterator.next();
					ArrayList pointValues = new ArrayList(chartPlotPoint.getLength());
					// Counts the columns of this point that were converted from strings.
					int inferred = 0;
					for (int i = 0; i < chartPlotPoint.getLength(); i++)
					{
						object value = chartPlotPoint.getObject(i);
						if (!isCategory || i != 0)
						{
							if (chartPlotPoint.getType(i) == ChartColumnMetaData.DATA_TYPE_STRING)
							{
								value = GraphSelectProcessor.inferObjectType(value, locale);
								inferred++;
							}
						}
						pointValues.add(value);
					}
					// A point with no string columns returns the original list at once and
					// discards points already converted.
					if (inferred == 0)
					{
						return plotPoints;
					}
					ChartPlotPointImpl chartPlotPointImpl = new ChartPlotPointImpl(pointValues, chartPlotPoint.getErrUp(), chartPlotPoint.getErrDown());
					converted.add(chartPlotPointImpl);
					// Every converted point must match the column types of the first converted
					// point.
					for (int col = 0; col < ((IChartPlotPoint)chartPlotPointImpl).getLength(); col++)
					{
						if (((IChartPlotPoint)converted.get(0)).getType(col) != ((IChartPlotPoint)chartPlotPointImpl).getType(col))
						{
							throw new UnsupportedOperationException();
						}
					}
				}
				return converted;
			}
			catch (UnsupportedOperationException)
			{
			}
			return plotPoints;
		}
	}
}
