using System;
using System.Collections.Generic;
using System.Linq;
using net.obteren.chart;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.util;
using net.obteren.util.datetime;
using net.obteren.util.number;

namespace net.obteren.format.chart
{
	public class PopulateChartXml
	{
		private int worksheetNumber = 1;
		
				/// <summary>
				/// Creates a new instance
				/// </summary>
		public PopulateChartXml()
		{
		}

				/// <summary>
				/// populate the chart XML with the correct data, based on the data loaded into the chart object.
				/// </summary>
				/// <param name="chart">The Obteren chart object to use.</param>
				/// @throws IllegalArgumentException 
		public virtual void populate(ElementChart chart)
		{
			net.obteren.tags.ChartTag chartTag = (net.obteren.tags.ChartTag)chart.getTag();
			
			
			// create the data worksheet that Excel uses to get the chart data
			string chartDataWorksheetName = ChartParser.CHART_GENERATED_WORKSHEET_NAME_PREFIX + this.worksheetNumber++;
			// Each populate call on this instance uses the next sheet number, so charts filled by
			// the same instance get distinct data sheet names.
			chart.setExcelDataSheetName(chartDataWorksheetName);
			
			
			// Load the chart XML
			net.obteren.env.xml.TinyDocument chartXml = net.obteren.env.xml.TinyDocument.loadFromUtf8String(chart.getChartXml());
			
			// the best way to map the chart data to the loaded chart XML is to use the 'algorithms.xml' file 
			// since we don't have that implementation in java, we do it manually:
			setSeriesOrders(chartXml, chart.getChartData());

            // Walk down the chart data finding any bar/column on both top&bottom or left&right axes and adjust so they show correctly in Excel.
		    var chartData = getNormalizedChartData(chart.getChartData());

			// at this point, we have the xml for the chart, but it may have too many/too few series
			// so we must adjust accordingly, while being careful to create the new series as formatted
			// in the incoming XML
			adjustSeriesToMatchData(chartXml, chartData, chartTag);
			
			AxisAndSeriesInfo axisAndSeriesInfo = getAxisInfo(chartData, chartXml);
			
			// generate the table of data for the chart worksheet 
			ElementTable chartWorksheet = new ElementTable();
			chart.setChartWorksheet(chartWorksheet);
			
			

			TinyList ser = chartXml.selectNodes(ChartConvert.mapNamespaces, "//c:ser");
			java.util.Iterator serEnum = ser.iterator();
			while (serEnum.hasNext())
			{
				TinyElement serElement = (TinyElement)serEnum.next();
				// Literal caches are removed because every series is rewritten below to reference
				// the data worksheet.
				serElement.removeChildren(ChartConvert.mapNamespaces, "c:cat/c:strLit | c:cat/c:numLit | c:val/c:strLit | c:val/c:numLit");
			}
			
			serEnum = axisAndSeriesInfo.listAxis.iterator();
			while (serEnum.hasNext())
			{
                var axisInfo = (AxisInfo)serEnum.next();
				this.writeData(chartDataWorksheetName, chartXml, chartData, axisInfo, axisAndSeriesInfo.listSeries, chartWorksheet);
			}
			
			
			// make sure the row cell indexes are properly set
			chart.getDataTable().setRowCellIndexes();
			
			chart.updateChartXml(chartXml.buildString(false));
			chart.setPopulated(true);
		}

				/// <summary>
				/// Set the series orders.
				/// </summary>
				/// <param name="chartXml">The chart XML.</param>
				/// <param name="chartData">The chart data.</param>
				/// @throws IllegalArgumentException 
		private void setSeriesOrders(net.obteren.env.xml.TinyDocument chartXml, net.obteren.chart.ChartDataSet chartData)
		{
            var seriesList = chartData.getAllSeriesData();
			java.util.Iterator seriesEnum = seriesList.iterator();
			while (seriesEnum.hasNext())
			{
				net.obteren.chart.ChartSeries series = (net.obteren.chart.ChartSeries)seriesEnum.next();
                var title = series.getTitle();
				
				string selectText;
				if (title == null)
				{
					// A null title is formatted as the text "null", so the lookup matches only a
					// series whose cached name is that text.
					selectText = java.lang.String.format("//c:ser[c:tx/c:strRef/c:strCache/c:pt/c:v = '%s']/c:order", new object[] { title });
				}
				else if (title.IndexOf("'") > - 1)
				{
					if (title.IndexOf("\"") > - 1)
					{
						// cannot have both "" and '' in the string so ignore quotes.
						String msg = "Series title cannot contain both single and double quotes.";
						throw new java.lang.IllegalArgumentException(msg);
					}
					// XPath 1.0 string literals have no escape sequence, so a title containing a
					// single quote is wrapped in double quotes. A title containing both kinds of
					// quote cannot be written and is rejected above.
					selectText = java.lang.String.format("//c:ser[c:tx/c:strRef/c:strCache/c:pt/c:v = \"%s\"]/c:order", new object[] { title });
				}
				else
				{
					selectText = java.lang.String.format("//c:ser[c:tx/c:strRef/c:strCache/c:pt/c:v = '%s']/c:order", new object[] { title });
				}
				TinyElement order = (TinyElement)chartXml.selectSingleNode(ChartConvert.mapNamespaces, selectText);
				if (order == null)
				{
					// A series with no matching cached name in the XML keeps its existing order.
					continue;
				}
				
				// Int32.Parse throws if the order value is not an integer.
				int orderVal = Int32.Parse(order.getAttribute("val"));
				
				series.setOrder(orderVal);
			}
		}

		/// <summary>
		/// Java format string: %1$s is replaced by an axis id in every branch. It matches only axes
		/// positioned at the bottom ('b') or top ('t'), which makes it the horizontal axis of the
		/// series.
		/// </summary>
		private static readonly string selectAxis = @"//c:plotArea/c:catAx[c:axId/@val = %1$s and (c:axPos/@val='b' or c:axPos/@val='t')] | " +
				@"//c:plotArea/c:dateAx[c:axId/@val = %1$s and (c:axPos/@val='b' or c:axPos/@val='t')] | " +
				@"//c:plotArea/c:serAx[c:axId/@val = %1$s and (c:axPos/@val='b' or c:axPos/@val='t')] | " +
				@"//c:plotArea/c:valAx[c:axId/@val = %1$s and (c:axPos/@val='b' or c:axPos/@val='t')]";

				/// <summary>
				/// Builds one graph entry per graph in the chart data, with every series laid out against the
				/// x values of the axis (top or bottom) that the graph uses.
				/// </summary>
				/// <param name="chartdata">The chart data.</param>
				/// <returns>A list of ChartConvert.GraphData.</returns>
		public static java.util.List getNormalizedChartData(net.obteren.chart.ChartDataSet chartdata)
		{
			java.util.ArrayList graphs = new java.util.ArrayList();
			java.util.ArrayList bottomXValues = new java.util.ArrayList();
			java.util.ArrayList topXValues = new java.util.ArrayList();

			TwoTuple pointsMatrix = buildPointsMatrix(chartdata);
			java.util.Iterator pointEnum = ((java.util.List)pointsMatrix.first).iterator();
			while (pointEnum.hasNext())
			{
				topXValues.add(((TwoTuple)pointEnum.next()).first);
			}
			pointEnum = ((java.util.List)pointsMatrix.second).iterator();
			while (pointEnum.hasNext())
			{
				bottomXValues.add(((TwoTuple)pointEnum.next()).first);
			}

			int seriesIndex = 0;
			foreach (net.obteren.chart.GraphDataSet graph in chartdata.graphs())
			{
				ChartConvert.GraphData graphData = new ChartConvert.GraphData();
				graphs.add(graphData);

				bool isTop = "top".Equals(graph.getGraphXAxSide());
				// Graphs on the same side share one x value list, so their series share rows in
				// the worksheet.
				graphData.xValues = isTop ? topXValues : bottomXValues;
				java.util.List points = (java.util.List)(isTop ? pointsMatrix.first : pointsMatrix.second);
				graphData.xAxisBottom = !isTop;
				graphData.yAxisLeft = !"right".Equals(graph.getGraphYAxSide());
				graphData.obterenChartType = graph.getGraphFullType();
				graphData.excelChartType = ChartConvert.ConvertTagToExcelChartType(graph.getGraphFullType());
				graphData.metadata = graph.getColumnMetaData();

				java.util.Iterator seriesEnum = graph.getSeries();
				while (seriesEnum.hasNext())
				{
					net.obteren.chart.ChartSeries series = (net.obteren.chart.ChartSeries)seriesEnum.next();
					ChartConvert.SeriesData seriesData = new ChartConvert.SeriesData();
					seriesData.name = series.getTitle();
					seriesData.order = series.getOrder();
					graphData.addYSeries(seriesData);
					if (series.getPlotPoints().Length > 0)
					{
						// The width of the first plot point (x plus its values) is used as the
						// width for the whole series.
						seriesData.numPlotPoints = series.getPlotPoints()[0].getLength();
					}
					else
					{
						TRAP.trap();
						seriesData.numPlotPoints = 0;
					}

					// plotPointData has one slot per x value, initially null, so slot i lines up
					// with xValues[i] and with worksheet row i + 1.
					seriesData.plotPointData = new java.util.ArrayList(java.util.Collections.nCopies(graphData.xValues.size(), null));
					for (int row = 0; row < graphData.xValues.size(); row++)
					{
						// seriesIndex runs across all graphs, not per graph. It matches the series
						// column used when buildPointsMatrix filled the rows, because both loops
						// walk graphs and series in the same order.
						ChartPlotPoint point = (ChartPlotPoint)((java.util.List)((TwoTuple)points.get(row)).second).get(seriesIndex);
						if (point == null)
						{
							continue;
						}
						java.util.ArrayList values = new java.util.ArrayList();
						for (int col = 0; col < point.getLength(); col++)
						{
							values.add(ObterenWrapper.box(point.getObject(col)));
						}
						seriesData.plotPointData.set(row, new ChartConvert.PlotPointData(values, point.getErrUp(), point.getErrDown()));
					}
					seriesIndex++;
				}
			}
			return graphs;
		}

				/// <summary>
				/// Adds or removes series in the chart XML so it has one series for each series in the data.
				/// New series are copies of existing ones so they keep their formatting.
				/// </summary>
				/// <param name="chartXml">The chart XML.</param>
				/// <param name="graphs">The normalized chart data.</param>
				/// <param name="chartTag">The chart tag.</param>
		private void adjustSeriesToMatchData(net.obteren.env.xml.TinyDocument chartXml, java.util.List graphs, net.obteren.tags.ChartTag chartTag)
		{
			List<int> seriesPerGraph = new List<int>();
			string seriesPerGraphText = chartTag.getAttribute("series-per-graph");
			// The attribute is expected in the form "[2,3]", giving the number of series in the
			// XML for each graph. Empty entries are skipped. A non-numeric entry makes parseInt
			// throw.
			if (!StringUtils.isNullOrEmpty(seriesPerGraphText) && seriesPerGraphText[0] == '[' && seriesPerGraphText[seriesPerGraphText.Length - 1] == ']')
			{
				foreach (string count in seriesPerGraphText.Substring(1, seriesPerGraphText.Length - 2).Split(','))
				{
					if (count.Length > 0)
					{
						seriesPerGraph.Add(java.lang.Integer.parseInt(count));
					}
				}
			}

			TinyList serNodes = chartXml.selectNodes(ChartConvert.mapNamespaces, "//c:ser");
			int numSerNodes = serNodes.size();
			int seriesSoFar = 0;
			int totalSeries = 0;
			bool changed = false;
			for (int graphIndex = 0; graphIndex < graphs.size(); graphIndex++)
			{
				ChartConvert.GraphData graphData = (ChartConvert.GraphData)graphs.get(graphIndex);
				totalSeries += graphData.ySeries.size();

				int difference;
				int removeAfter;
				int copyFrom;
				if (seriesPerGraph.Count <= graphIndex)
				{
					TRAP.trap(seriesSoFar > 0);
					// Without a count for this graph, series are only added, never removed here.
					// The number added is the series still missing after the nodes left in the
					// XML. For example, 5 series with 4 nodes and seriesSoFar = 2 gives max(0, 5 −
					// 2) = 3. New copies are made from the last node.
					difference = Math.Max(0, graphData.ySeries.size() - (numSerNodes - seriesSoFar));
					copyFrom = removeAfter = numSerNodes;
					TRAP.trap(difference < 0);
				}
				else
				{
					// With a count, the XML has seriesPerGraph[graphIndex] series for this graph.
					// For example, 2 in the XML and 4 in the data gives difference 2. The copies
					// are made from the graph's last XML series, and any extras are removed after
					// the data's series.
					difference = graphData.ySeries.size() - seriesPerGraph[graphIndex];
					copyFrom = Math.Min(numSerNodes, seriesSoFar + seriesPerGraph[graphIndex]);
					removeAfter = Math.Max(0, seriesSoFar + graphData.ySeries.size());
				}
				seriesSoFar += graphData.ySeries.size();

				if (difference == 0)
				{
					continue;
				}
				changed = true;

				if (difference < 0)
				{
					// too many series in the XML
					while (difference++ < 0)
					{
						// Each removal shifts the next series into the same position, so selecting
						// position removeAfter + 1 again removes a run of consecutive series right
						// after the first removeAfter ones. XPath positions are 1-based; for
						// example, removeAfter = 2 removes the third series until difference
						// reaches zero.
						TinyNode serNode = chartXml.selectSingleNode(ChartConvert.mapNamespaces, "(//c:ser)[" + (removeAfter + 1) + "]");
						serNode.remove();
						numSerNodes--;
					}
				}
				else
				{
					// too few series in the XML
					while (difference-- > 0)
					{
						// XPath positions are 1-based, so copyFrom counts series. A value of 3
						// copies the third series. Each copy goes directly after its source, so
						// every copy is made from the same node and keeps its formatting.
						TinyElement serElement = (TinyElement)chartXml.selectSingleNode(ChartConvert.mapNamespaces, "(//c:ser)[" + copyFrom + "]");
						TinyElement copy = serElement.duplicate();
						((TinyElement)serElement.getParent()).insertAfterElement(serElement, copy);
						numSerNodes++;
					}
				}
			}

			// Drops trailing series beyond the total number of data series, counted in document
			// order from the end.
			while (numSerNodes > totalSeries)
			{
				TinyNode serNode = chartXml.selectSingleNode(ChartConvert.mapNamespaces, "(//c:ser)[" + numSerNodes + "]");
				serNode.remove();
				numSerNodes--;
			}

			// After series are copied or removed, c:idx and c:order are rewritten as 0, 1, 2, … in
			// document order. Copies would otherwise carry duplicate index values.
			if (changed)
			{
				// renumber the series
				int index = 0;
				serNodes = chartXml.selectNodes(ChartConvert.mapNamespaces, "//c:ser");
				java.util.Iterator serEnum = serNodes.iterator();
				while (serEnum.hasNext())
				{
					TinyElement serElement = (TinyElement)serEnum.next();
					string indexText = index.ToString();
					TinyElement element = (TinyElement)serElement.selectSingleNode(ChartConvert.mapNamespaces, "c:idx");
					element.addAttribute("val", indexText);
					element = (TinyElement)serElement.selectSingleNode(ChartConvert.mapNamespaces, "c:order");
					element.addAttribute("val", indexText);
					index++;
				}
			}
		}

				/// <summary>
				/// Determines the chart type of each series and the x axis each series is plotted against.
				/// </summary>
				/// <param name="graphs">The normalized chart data.</param>
				/// <param name="chartXml">The chart XML.</param>
				/// <returns>The axes and series of the chart.</returns>
				/// @throws IllegalArgumentException 
		private AxisAndSeriesInfo getAxisInfo(java.util.List graphs, net.obteren.env.xml.TinyDocument chartXml)
		{
			AxisAndSeriesInfo axisAndSeriesInfo = new AxisAndSeriesInfo();
			Dictionary<string, int> axisIndexes = new Dictionary<string, int>();

			java.util.Iterator serEnum = chartXml.selectNodes(ChartConvert.mapNamespaces, "//c:ser").iterator();
			java.util.Iterator graphEnum = graphs.iterator();
			while (graphEnum.hasNext())
			{
				ChartConvert.GraphData graphData = (ChartConvert.GraphData)graphEnum.next();
				for (int index = 0; index < graphData.ySeries.size(); index++)
				{
					// This relies on the c:ser nodes in document order matching the graphs and
					// their series in data order one-to-one. adjustSeriesToMatchData has made the
					// counts equal before this point.
					TinyElement serElement = (TinyElement)serEnum.next();
					string chartType = serElement.getParent().getLocalName();
					axisAndSeriesInfo.listSeries.add(new SeriesInfo(chartType));

					ChartConvert.ChartNodeInfo nodeInfo = (ChartConvert.ChartNodeInfo)ChartConvert.mapChartNodeInfo.get(chartType);
					int axisIndex;
					if (!nodeInfo.hasAxis())
					{
						axisIndex = 0;
					}
					else
					{
						string axisId = null;
						java.util.Iterator axisEnum = serElement.getParent().selectNodes(ChartConvert.mapNamespaces, "c:axId").iterator();
						while (axisEnum.hasNext())
						{
							string id = ((TinyElement)axisEnum.next()).getAttribute("val");
							string select = java.lang.String.format(selectAxis, new object[] { id });
							if (serElement.selectSingleNode(ChartConvert.mapNamespaces, select) != null)
							{
								axisId = id;
								break;
							}
						}
						if (axisId == null)
						{
							// A series with an axis must reference a bottom or top axis in its
							// parent chart node. Otherwise the chart cannot be populated.
							throw new java.lang.IllegalArgumentException("Cannot find axis for series in chart");
						}
						if (!axisIndexes.ContainsKey(axisId))
						{
							// The first series that uses an axis id gives that id the next index.
							// Later series on the same axis reuse it, so listAxis gets one entry
							// per distinct horizontal axis.
							axisIndexes[axisId] = axisAndSeriesInfo.listAxis.size();
						}
						axisIndex = axisIndexes[axisId];
						TRAP.trap(axisIndex > 0);
					}

					// An axis entry is created from the graph of the first series that uses it.
					if (axisAndSeriesInfo.listAxis.size() <= axisIndex)
					{
						axisAndSeriesInfo.listAxis.add(new AxisInfo(graphData));
					}
				}
			}
			return axisAndSeriesInfo;
		}

				/// <summary>
				/// Writes the data of one axis to the chart worksheet and points the series in the chart XML at it.
				/// </summary>
				/// <param name="worksheetName">The name of the chart data worksheet.</param>
				/// <param name="chartXml">The chart XML.</param>
				/// <param name="graphs">The normalized chart data.</param>
				/// <param name="axisInfo">The axis to write.</param>
				/// <param name="listSeries">The series of the chart.</param>
				/// <param name="chartWorksheet">The chart worksheet table.</param>
		private void writeData(string worksheetName, net.obteren.env.xml.TinyDocument chartXml, java.util.List graphs, AxisInfo axisInfo, java.util.List listSeries, ElementTable chartWorksheet)
		{
			// Each axis appends its own block of rows. The first row of the block holds an empty
			// corner cell, and below it is one row per x value.
			int startRow = chartWorksheet.getNumRows();
			TRAP.trap(startRow > 0);
			chartWorksheet.addRow(new ElementRow());
			chartWorksheet.getLastRow().addCell(new ElementCell((object)null));

			int xDataType = axisInfo.graphData.getXDataType();
			java.util.ArrayList xValues = (java.util.ArrayList)axisInfo.graphData.xValues;
			// For x data type 3, the worksheet uses a sorted copy of the x values. The graph's own
			// list is left in its order because it is cloned. c:auto on the date axis is set to 0.
			if (xDataType == 3)
			{
				java.util.ArrayList sortedValues = (java.util.ArrayList)xValues.clone();
				java.util.Collections.sort(sortedValues);
				xValues = sortedValues;
				TinyNode auto = chartXml.selectSingleNode(ChartConvert.mapNamespaces, "//c:chartSpace//c:chart//c:plotArea//c:dateAx//c:auto");
				if (auto is TinyElement)
				{
					((TinyElement)auto).addAttribute("val", "0");
				}
			}

			// first column is the x values
			java.util.Iterator xEnum = xValues.iterator();
			while (xEnum.hasNext())
			{
				ElementRow xRow = new ElementRow();
				chartWorksheet.addRow(xRow);
				xRow.addCell(new ElementCell(ObterenWrapper.unbox(xEnum.next())));
			}

			// Series columns start after the cells already in the block's header row.
			int lastColumn = chartWorksheet.getRow(startRow).getNumCells() - 1;
			java.util.Iterator serEnum = chartXml.selectNodes(ChartConvert.mapNamespaces, "//c:ser").iterator();
			int seriesIndex = 0;
			for (int graphIndex = 0; graphIndex < graphs.size(); graphIndex++)
			{
				ChartConvert.GraphData graphData = (ChartConvert.GraphData)graphs.get(graphIndex);
				for (int ySeriesIndex = 0; ySeriesIndex < graphData.ySeries.size(); ySeriesIndex++, seriesIndex++)
				{
					ChartConvert.SeriesData seriesData = (ChartConvert.SeriesData)graphData.ySeries.get(ySeriesIndex);
					TinyElement serElement = (TinyElement)serEnum.next();
					int column = lastColumn + 1;
					// Series titles are written into the block's header row.
					chartWorksheet.getRow(startRow).addCell(new ElementCell((object)seriesData.name));

					for (int pointIndex = 0; pointIndex < seriesData.plotPointData.size(); pointIndex++)
					{
						ChartConvert.PlotPointData pointData = (ChartConvert.PlotPointData)seriesData.plotPointData.get(pointIndex);
						if (pointData == null || pointData.data == null || pointData.data.size() == 0)
						{
							continue;
						}
						// The row is found by x value. The + 1 skips the block's header row.
						int rowIndex = xValues.indexOf(pointData.data.get(0));
						ElementRow dataRow = chartWorksheet.getRow(startRow + rowIndex + 1);
						for (int dataIndex = 1; dataIndex < pointData.data.size(); dataIndex++)
						{
							// Element 0 of the point data is the x value, so value k goes to
							// column + k − 1. For example, column 3 with [x, y1, y2] writes y1 to
							// column 3 and y2 to column 4.
							writeDataToElementRow(dataRow, column + dataIndex - 1, pointData.data.get(dataIndex));
						}
						// The last value column is column + size − 2. For example, 3 + 3 − 2 = 4.
						lastColumn = Math.Max(lastColumn, column + pointData.data.size() - 2);
						if (pointData.hasRange())
						{
							// The error range high and low values occupy the two columns right
							// after the point's values.
							int rangeColumn = column + pointData.data.size() - 1;
							writeDataToElementRow(dataRow, rangeColumn, pointData.rangeHigh);
							writeDataToElementRow(dataRow, rangeColumn + 1, pointData.rangeLow);
							lastColumn = Math.Max(lastColumn, rangeColumn + 1);
						}
					}

					// fill out the rows so they all have the same number of cells
					for (int rowIndex = startRow; rowIndex <= startRow + xValues.size(); rowIndex++)
					{
						ElementRow fillRow = chartWorksheet.getRow(rowIndex);
						while (fillRow.getNumCells() <= lastColumn)
						{
							fillRow.addCell(new ElementCell((object)null));
						}
					}

					// series title
					TinyElement tx = (TinyElement)serElement.selectSingleNode(ChartConvert.mapNamespaces, "c:tx");
					if (tx != null)
					{
						TinyElement formula = (TinyElement)tx.selectSingleNode(ChartConvert.mapNamespaces, "*/c:f");
						if (formula != null)
						{
							// The title reference points at the series title cell in the block's
							// header row of this series' first column.
							formula.setText(ExcelReference.makeAbsoluteFormula(worksheetName, startRow, column));
						}
						if (!StringUtils.isNullOrEmpty(seriesData.name))
						{
							// The name node is the deepest cached value under the reference, or a
							// direct c:v of the title. If neither exists, a c:v is added.
							TinyElement nameNode = (TinyElement)tx.selectSingleNode(ChartConvert.mapNamespaces, "*/*/*/c:v | c:v");
							if (nameNode == null)
							{
								nameNode = tx.addElement(ChartConvert.mapNamespaces, "c:v");
							}
							nameNode.setText(seriesData.name);
						}
					}
					else
					{
						TRAP.trap();
					}

					// error bars
					if (seriesData.hasRange())
					{
						TinyElement errBars = (TinyElement)serElement.selectSingleNode(ChartConvert.mapNamespaces, "c:errBars");
						if (errBars != null)
						{
							bool hasPlus = seriesData.hasPlus();
							bool hasMinus = seriesData.hasMinus();

							TinyElement errBarType = (TinyElement)errBars.selectSingleNode(ChartConvert.mapNamespaces, "c:errBarType");
							if (errBarType == null)
							{
								TRAP.trap();
								// errBarType and errValType are inserted at positions 0 and 1 so
								// they precede the other children, as the chart schema orders
								// them.
								errBarType = errBars.insertElement(0, "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:errBarType");
							}
							TRAP.trap(!(hasPlus && hasMinus));
							// Both directions give "both"; otherwise "plus" or "minus".
							errBarType.addAttribute("val", hasPlus && hasMinus ? "both" : (hasPlus ? "plus" : "minus"));

							TinyElement errValType = (TinyElement)errBars.selectSingleNode(ChartConvert.mapNamespaces, "c:errValType");
							if (errValType == null)
							{
								TRAP.trap();
								errValType = errBars.insertElement(1, "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:errValType");
							}
							errValType.addAttribute("val", "cust");

							// This matches the range columns written above when every point has
							// numPlotPoints values. The high range is in errColumn and the low
							// range in errColumn + 1.
							int errColumn = column + seriesData.numPlotPoints - 1;
							TinyElement spPr = (TinyElement)errBars.selectSingleNode(ChartConvert.mapNamespaces, "c:spPr");
							if (hasPlus)
							{
								if (errBars.selectSingleNode(ChartConvert.mapNamespaces, "c:plus") == null)
								{
									if (spPr == null)
									{
										TRAP.trap();
										errBars.addElement(ChartConvert.mapNamespaces, "c:plus");
									}
									else
									{
										// c:plus and c:minus go before c:spPr to keep the schema
										// order of error bar children.
										errBars.insertBeforeElement(spPr, "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:plus");
									}
								}
								// Any old reference is removed, so a new c:numRef is created under
								// c:plus with the worksheet range.
								errBars.removeChildren(ChartConvert.mapNamespaces, "c:plus/c:numRef");
								writeDataToChartReferenceNodes(worksheetName, errBars, null, new PointInt(errColumn, startRow + 1), new RangeHighData(seriesData), "plus", true, false);
							}
							if (hasMinus)
							{
								if (errBars.selectSingleNode(ChartConvert.mapNamespaces, "c:minus") == null)
								{
									if (spPr == null)
									{
										TRAP.trap();
										errBars.addElement(ChartConvert.mapNamespaces, "c:minus");
									}
									else
									{
										errBars.insertBeforeElement(spPr, "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:minus");
									}
								}
								errBars.removeChildren(ChartConvert.mapNamespaces, "c:minus/c:numRef");
								writeDataToChartReferenceNodes(worksheetName, errBars, null, new PointInt(errColumn + 1, startRow + 1), new RangeLowData(seriesData), "minus", true, false);
							}
							else
							{
								TRAP.trap();
							}
						}
					}

					// the x values and the series values
					TinyList refNodes = serElement.selectNodes(ChartConvert.mapNamespaces, "c:cat/c:strRef | c:cat/c:numRef | c:cat/c:multiLvlStrRef | c:val/c:numRef | c:xVal/c:strRef | c:xVal/c:numRef | c:xVal/c:multiLvlStrRef | c:yVal/c:numRef | c:bubbleSize/c:numRef");
					java.util.Iterator refEnum = refNodes.iterator();
					ChartConvert.ChartNodeInfo nodeInfo = (ChartConvert.ChartNodeInfo)ChartConvert.mapChartNodeInfo.get(((SeriesInfo)listSeries.get(seriesIndex)).chartType);
					// refEnum is shared. The first existing reference node receives the x values,
					// and each later node receives the next value column, in document order. When
					// the nodes run out, references are created in the data node named for that
					// column.
					writeDataToChartReferenceNodes(worksheetName, serElement, refEnum, new PointInt(0, startRow + 1), new XValuesData(graphData), nodeInfo.getDataNodes()[0], graphData.metadata[1].isNumOrDate(), true);
					// Column 0 of a point is x, so plot columns 1 to numPlotPoints − 1 map to
					// worksheet columns column to column + numPlotPoints − 2.
					for (int plotIndex = 1; plotIndex < seriesData.numPlotPoints; plotIndex++)
					{
						writeDataToChartReferenceNodes(worksheetName, serElement, refEnum, new PointInt(column + plotIndex - 1, startRow + 1), new SeriesColumnData(seriesData, plotIndex), nodeInfo.getDataNodes()[plotIndex], graphData.metadata[plotIndex + 1].isNumOrDate(), false);
					}
				}
			}
		}

				/// <summary>
				/// Writes a value to a cell of the row, adding empty cells as needed.
				/// </summary>
		private void writeDataToElementRow(ElementRow row, int column, object data)
		{
			// Empty cells are added so the value lands exactly at the requested column.
			while (column > row.getNumCells())
			{
				TRAP.trap();
				row.addCell(new ElementCell((object)null));
			}
			object value = ObterenWrapper.unbox(data);
			if (column >= row.getNumCells())
			{
				row.addCell(new ElementCell(value));
			}
			else
			{
				TRAP.trap();
				row.getCell(column).setChartData(value);
			}
		}

				/// <summary>
				/// Sets the worksheet reference and the cached values of a data node of a series.
				/// </summary>
				/// <param name="worksheetName">The name of the chart data worksheet.</param>
				/// <param name="parent">The element holding the data node.</param>
				/// <param name="refNodes">The existing reference nodes, may be null.</param>
				/// <param name="start">The column and row of the first value in the worksheet.</param>
				/// <param name="data">The values.</param>
				/// <param name="dataNode">The name of the data node to create a reference in if there is none.</param>
				/// <param name="isNumeric">true to create a numeric reference.</param>
				/// <param name="writeEmpty">true to write null values as empty points.</param>
		private void writeDataToChartReferenceNodes(string worksheetName, TinyElement parent, java.util.Iterator refNodes, PointInt start, PlotData data, string dataNode, bool isNumeric, bool writeEmpty)
		{
			TinyElement refNode = null;
			if (refNodes != null && refNodes.hasNext())
			{
				refNode = (TinyElement)refNodes.next();
			}
			else
			{
				TinyElement dataElement = (TinyElement)parent.selectSingleNode(ChartConvert.mapNamespaces, "c:" + dataNode);
				if (dataElement != null)
				{
					refNode = dataElement.addElement(ChartConvert.mapNamespaces, isNumeric ? "c:numRef" : "c:strRef");
				}
			}
			if (refNode == null)
			{
				return;
			}

			TinyElement formula = (TinyElement)refNode.selectSingleNode(ChartConvert.mapNamespaces, "c:f");
			if (formula == null)
			{
				formula = refNode.addElement(ChartConvert.mapNamespaces, "c:f");
			}
			// A single-column range from the start row down size rows. For example, size 4
			// starting at row 1 covers rows 1 to 4.
			formula.setText(ExcelReference.makeAbsoluteFormula(worksheetName, start.getY(), start.getX(), start.getY() + data.size() - 1, start.getX()));

			TinyElement cache = (TinyElement)refNode.selectSingleNode(ChartConvert.mapNamespaces, "c:strCache | c:numCache");
			if (cache == null)
			{
				cache = refNode.addElement(ChartConvert.mapNamespaces, "numRef".Equals(refNode.getLocalName()) ? "c:numCache" : "c:strCache");
			}
			TinyElement ptCount = (TinyElement)cache.selectSingleNode(ChartConvert.mapNamespaces, "c:ptCount");
			if (ptCount == null)
			{
				ptCount = cache.addElement(ChartConvert.mapNamespaces, "c:ptCount");
			}
			// ptCount is always the full size, even when null points are skipped below. The idx
			// attributes keep the remaining points at their positions.
			ptCount.addAttribute("val", data.size().ToString());

			cache.removeChildren(ChartConvert.mapNamespaces, "c:pt");
			for (int index = 0; index < data.size(); index++)
			{
				object value = ObterenWrapper.unbox(data.get(index));
				if (value == null)
				{
					if (!writeEmpty)
					{
						continue;
					}
					// When writeEmpty is set, null values are written as empty text so every index
					// has a point.
					value = "";
				}
				TinyElement pt = cache.addElement(ChartConvert.mapNamespaces, "c:pt");
				pt.addAttribute("idx", index.ToString());
				TinyElement valueNode = pt.addElement(ChartConvert.mapNamespaces, "c:v");
				if (value is IxriZa)
				{
					if ("strCache".Equals(cache.getLocalName()))
					{
						// A date in a string cache is written as short localized text. In a number
						// cache it is written as the Excel serial number.
						valueNode.setText(((IxriZa)value).toLocalizedString(java.time.format.FormatStyle.SHORT));
					}
					else
					{
						valueNode.setText(java.lang.Double.toString(((IxriZa)value).getExcelDatetime(true)));
					}
				}
				else
				{
					valueNode.setText(value.ToString());
				}
			}
		}

				/// <summary>
				/// Builds, for the top and the bottom x axis, the list of x values each paired with the plot points
				/// of every series at that x value.
				/// </summary>
		private static TwoTuple buildPointsMatrix(net.obteren.chart.ChartDataSet chartData)
		{
			java.util.ArrayList topXValues = new java.util.ArrayList();
			java.util.ArrayList topPoints = new java.util.ArrayList();
			java.util.ArrayList bottomXValues = new java.util.ArrayList();
			java.util.ArrayList bottomPoints = new java.util.ArrayList();
			bool sortBottom = true;
			bool sortTop = true;
			int seriesCount = 0;

			foreach (net.obteren.chart.GraphDataSet graph in chartData.graphs())
			{
				bool isTop = "top".Equals(graph.getGraphXAxSide());
				java.util.ArrayList xValues = isTop ? topXValues : bottomXValues;
				java.util.ArrayList points = isTop ? topPoints : bottomPoints;
				// Only xy graphs with markers keep repeated x values as separate rows. Other
				// graphs merge points with equal x into one row.
				bool allowDuplicateX = "xy".Equals(graph.getGraphBaseType()) && graph.getGraphSubtype().Contains("markers");

				java.util.Iterator seriesEnum = graph.getSeries();
				while (seriesEnum.hasNext())
				{
					net.obteren.chart.ChartSeries series = (net.obteren.chart.ChartSeries)seriesEnum.next();
					foreach (ChartPlotPoint point in series.getPlotPoints())
					{
						object x = ObterenWrapper.box(point.getObject(0));
						java.util.List row;
						if (allowDuplicateX || !xValues.contains(x))
						{
							xValues.add(x);
							row = new java.util.ArrayList();
							points.add(row);
						}
						else
						{
							row = (java.util.List)points.get(xValues.indexOf(x));
						}
						// The row is padded with nulls up to this series' column before the point
						// is set. Series without a point at this x stay null.
						while (row.size() <= seriesCount)
						{
							row.add(null);
						}
						row.set(seriesCount, point);
					}
					seriesCount++;
				}

				ChartConvert.ChartNodeInfo nodeInfo = (ChartConvert.ChartNodeInfo)ChartConvert.mapChartNodeInfo.get(ChartConvert.mapTagToXmlChartType.get(graph.getGraphBaseType()));
				// One graph on an axis that does not sort x is enough to keep that whole axis in
				// insertion order.
				if (!nodeInfo.isSortX())
				{
					if (isTop)
					{
						sortTop = false;
					}
					else
					{
						sortBottom = false;
					}
				}
			}

			// every row gets a point (or null) for every series
			for (int index = 0; index < topPoints.size(); index++)
			{
				java.util.List row = (java.util.List)topPoints.get(index);
				while (row.size() < seriesCount)
				{
					row.add(null);
				}
			}
			for (int index = 0; index < bottomPoints.size(); index++)
			{
				java.util.List row = (java.util.List)bottomPoints.get(index);
				while (row.size() < seriesCount)
				{
					row.add(null);
				}
			}

			java.util.ArrayList top = new java.util.ArrayList();
			for (int index = 0; index < topXValues.size(); index++)
			{
				top.add(new TwoTuple(topXValues.get(index), topPoints.get(index)));
			}
			java.util.ArrayList bottom = new java.util.ArrayList();
			for (int index = 0; index < bottomXValues.size(); index++)
			{
				bottom.add(new TwoTuple(bottomXValues.get(index), bottomPoints.get(index)));
			}

			if (sortTop)
			{
				top = sortByX(top);
			}
			if (sortBottom)
			{
				bottom = sortByX(bottom);
			}
			return new TwoTuple(top, bottom);
		}

				/// <summary>
				/// Returns the rows sorted (stable) by their x value.
				/// </summary>
		private static java.util.ArrayList sortByX(java.util.ArrayList rows)
		{
			List<TwoTuple> list = new List<TwoTuple>();
			for (int index = 0; index < rows.size(); index++)
			{
				list.Add((TwoTuple)rows.get(index));
			}
			java.util.ArrayList sorted = new java.util.ArrayList();
			// OrderBy is a stable sort, so rows with equal x keep their insertion order.
			foreach (TwoTuple row in list.OrderBy(row => row, new CompareX()))
			{
				sorted.add(row);
			}
			return sorted;
		}

				/// <summary>
				/// Get the chart node info for an Excel chart type.
				/// </summary>
				/// <param name="xlChartType">The Excel chart type.</param>
				/// <returns>The chart node info.</returns>
				/// @throws IllegalArgumentException 
		public static ChartConvert.ChartNodeInfo getChartNodeInfoFromXlType(string xlChartType)
		{
			// Both lookups must succeed; an unknown type at either step throws.
			if (!ChartConvert.mapExcelToChartType.containsKey(xlChartType))
			{
				throw new java.lang.IllegalArgumentException("Unrecognized XlChartType " + xlChartType);
			}
			string chartType = (string)ChartConvert.mapExcelToChartType.get(xlChartType);
			if (!ChartConvert.mapChartNodeInfo.containsKey(chartType))
			{
				throw new java.lang.IllegalArgumentException("Unrecognized chart.xml type " + chartType);
			}
			return (ChartConvert.ChartNodeInfo)ChartConvert.mapChartNodeInfo.get(chartType);
		}

				/// <summary>
				/// The values written to a chart reference node.
				/// </summary>
		private interface PlotData
		{
			int size();
			object get(int index);
		}

				/// <summary>
				/// The upper error values of a series.
				/// </summary>
		private class RangeHighData : PlotData
		{
			private readonly ChartConvert.SeriesData seriesData;

			public RangeHighData(ChartConvert.SeriesData seriesData)
			{
				this.seriesData = seriesData;
			}

			public virtual int size()
			{
				return seriesData.plotPointData.size();
			}

			public virtual object get(int index)
			{
				ChartConvert.PlotPointData pointData = (ChartConvert.PlotPointData)seriesData.plotPointData.get(index);
				if (pointData == null)
				{
					return null;
				}
				// A point without a range value gives 0.0. Only missing points give null.
				return java.lang.Double.valueOf(pointData.rangeHigh == null ? 0.0 : pointData.rangeHigh.doubleValue());
			}
		}

				/// <summary>
				/// The lower error values of a series.
				/// </summary>
		private class RangeLowData : PlotData
		{
			private readonly ChartConvert.SeriesData seriesData;

			public RangeLowData(ChartConvert.SeriesData seriesData)
			{
				this.seriesData = seriesData;
			}

			public virtual int size()
			{
				return seriesData.plotPointData.size();
			}

			public virtual object get(int index)
			{
				ChartConvert.PlotPointData pointData = (ChartConvert.PlotPointData)seriesData.plotPointData.get(index);
				if (pointData == null)
				{
					return null;
				}
				return java.lang.Double.valueOf(pointData.rangeLow == null ? 0.0 : pointData.rangeLow.doubleValue());
			}
		}

				/// <summary>
				/// The x values of a graph.
				/// </summary>
		private class XValuesData : PlotData
		{
			private readonly ChartConvert.GraphData graphData;

			public XValuesData(ChartConvert.GraphData graphData)
			{
				this.graphData = graphData;
			}

			public virtual int size()
			{
				return graphData.xValues.size();
			}

			public virtual object get(int index)
			{
				return graphData.xValues.get(index);
			}
		}

				/// <summary>
				/// One column of the plot point values of a series.
				/// </summary>
		private class SeriesColumnData : PlotData
		{
			private readonly ChartConvert.SeriesData seriesData;
			private readonly int column;

			public SeriesColumnData(ChartConvert.SeriesData seriesData, int column)
			{
				this.seriesData = seriesData;
				this.column = column;
			}

			public virtual int size()
			{
				return seriesData.plotPointData.size();
			}

			public virtual object get(int index)
			{
				ChartConvert.PlotPointData pointData = (ChartConvert.PlotPointData)seriesData.plotPointData.get(index);
				if (pointData == null)
				{
					return null;
				}
				return pointData.data.get(column);
			}
		}

		private class AxisAndSeriesInfo
		{
			internal java.util.List listAxis = new java.util.ArrayList();
			internal java.util.List listSeries = new java.util.ArrayList();
		}

		private sealed class AxisInfo
		{
			internal readonly ChartConvert.GraphData graphData;

			public AxisInfo(ChartConvert.GraphData graphData)
			{
				this.graphData = graphData;
			}
		}

				/// <summary>
				/// Compares the x values of two rows of the points matrix.
				/// </summary>
		private class CompareX : IComparer<TwoTuple>
		{
			public virtual int Compare(TwoTuple left, TwoTuple right)
			{
				// Null rows or x values compare as equal to anything, so they stay in place
				// relative to their neighbours.
				if (left == null || right == null)
				{
					return 0;
				}
				object leftX = left.first;
				object rightX = right.first;
				if (leftX == null || rightX == null)
				{
					return 0;
				}

				leftX = ObterenWrapper.unbox(leftX);
				rightX = ObterenWrapper.unbox(rightX);
				if (leftX is java.lang.Number && rightX is java.lang.Number)
				{
					// Numbers compare by value; java.util.Date values are wrapped so they compare
					// as IxriZa.
					return NumberUtils.compare((java.lang.Number)leftX, (java.lang.Number)rightX, true);
				}
				if (leftX is java.util.Date && rightX is java.util.Date)
				{
					leftX = new IxriZa((java.util.Date)leftX);
					rightX = new IxriZa((java.util.Date)rightX);
				}
				if (leftX is IxriZa && rightX is IxriZa)
				{
					return ((IxriZa)leftX).compareTo(rightX);
				}

				TRAP.trap();
				// Mixed or other types fall back to ordinal comparison of their text.
				return String.CompareOrdinal(leftX.ToString(), rightX.ToString());
			}
		}

		private sealed class SeriesInfo
		{
			internal readonly string chartType;

			public SeriesInfo(string chartType)
			{
				this.chartType = chartType;
			}
		}
	}
}
