/*
 * Turns a chart data set into in-memory graphs, aligns their series on shared x values, and edits
 * chart and drawing XML. buildDataGraphs makes one DataGraph per graph, one DataSeries per series
 * and one DataRow per plot point, storing each value as text plus its raw object. syncDataRows
 * then works on that output: it rebuilds series so that graphs on the same x-axis side list the
 * same x values in one order. insertNewChartElem and isBar build and read chart-type elements in
 * the DrawingML chart namespace, and updateTag rewrites the descr attribute on wp:docPr.
 */
using System;
using IKVM.Runtime;
using java.io;
using java.util;
using net.obteren.chart;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.util.datetime;
using net.obteren.util.number;

namespace net.obteren.format
{
	public partial class ChartUtils : java.lang.Object
	{
		/// <summary>
		/// Row column i takes its metadata from column i+1, so metadata column 0 never becomes a
		/// row value; for 4 metadata columns each row holds 3 values, typed by metadata 1 to 3.
		/// </summary>
		public static DataGraph[] buildDataGraphs(ChartDataSet chartData, bool isDate1904)
		{
			// Nonzero only for the 1904 date system; used in the date case to shift serials.
			int num = isDate1904 ? 1 : 0;
			DataGraph[] array = new DataGraph[chartData.graphs().Length];
			for (int num2 = 0; num2 < chartData.graphs().Length; num2++)
			{
				GraphDataSet graphDataSet = chartData.graphs()[num2];
				int numColumns = graphDataSet.getNumColumns();
				array[num2] = new DataGraph(graphDataSet, null);
				Iterator series = graphDataSet.getSeries();
				while (series.hasNext())
				{
					ChartSeries chartSeries = (ChartSeries)series.next();
					DataSeries dataSeries = new DataSeries(chartSeries.getTitle(), chartSeries.getOHLCV(), null);
					array[num2].addSeries(dataSeries);
					for (int num3 = 0; num3 < chartSeries.getPlotPoints().Length; num3++)
					{
						ChartPlotPoint chartPlotPoint = chartSeries.getPlotPoints()[num3];
						DataRow dataRow = new DataRow(numColumns - 1, null);
						dataSeries.addRow(dataRow);
						dataRow.setErrorBars(chartPlotPoint.getErrUp(), chartPlotPoint.getErrDown());
						for (int num4 = 0; num4 < numColumns - 1; num4++)
						{
							ChartColumnMetaData chartColumnMetaData = graphDataSet.getColumnMetaData()[num4 + 1];
							// A graph's meta slot is filled only while handling a series' first
							// plot point and only when still empty, so the first series that
							// reaches a column sets its metadata.
							if (num3 == 0 && (object)array[num2].meta[num4] == null)
							{
								array[num2].meta[num4] = chartColumnMetaData;
							}
							string val;
							switch (chartColumnMetaData.getDataType())
							{
							// Types 0 and 2 are stored through toString, and a null object stays a
							// null string.
							case 0:
							case 2:
								TRAP.trap(chartColumnMetaData.getDataType() == 0);
								object obj = chartPlotPoint.getObject(num4);
								val = ((obj != null) ? java.lang.Object.instancehelper_toString(obj) : null);
								break;
							case 3:
								try
								{
									IxriZa ixriZa = chartPlotPoint.getDate(num4);
									if ((object)ixriZa == null)
									{
										val = null;
									}
									else
									{
										// In the 1904 system 1462 is subtracted, so a serial of
										// 45000.0 becomes 43538.0 and is stored as "43538.0".
										double num5 = (double)ixriZa.getExcelDatetime(true);
										if (num != 0)
										{
											num5 -= 1462.0;
										}
										val = java.lang.Double.toString(num5);
									}
								}
								catch (IllegalOperationException ex)
								{
									throw new java.lang.RuntimeException("Unexpected non-date value. {C71990F3-EDC5-4718-A996-4087E0796B05}", ex);
								}
								break;
							case 1:
								try
								{
									java.lang.Number number = chartPlotPoint.getNumber(num4);
									// Null, infinite and NaN numbers all get a null string, yet
									// the raw object is still passed as the actual value below.
									if ((object)number == null || NumberUtils.isInfinite(number) || NumberUtils.isNaN(number))
									{
										val = null;
									}
									else
									{
										val = java.lang.Object.instancehelper_toString(number);
									}
								}
								catch (IllegalOperationException ex2)
								{
									throw new java.lang.RuntimeException("Unexpected non-number value. {0442716D-5314-4787-BE76-0D740E207CB1}", ex2);
								}
								break;
							// Any other data type throws and aborts the build, with no partial
							// result returned.
							default:
								java.lang.RuntimeException ex3 = new java.lang.RuntimeException(new java.lang.StringBuilder().append("unknown data type ").append(chartColumnMetaData.getDataType()).toString());
								throw ex3;
							}
							// Both forms are kept: the string is what syncDataRows matches on, and
							// the object is copied into inserted null rows there.
							dataRow.setColumnValue(num4, val, chartPlotPoint.getObject(num4));
						}
					}
				}
			}
			return array;
		}

		/// <summary>
		/// Works on "bottom" and then "top". For each side it gets the x rows from getAllXVals and
		/// rebuilds every series of each graph whose x axis is on that side and whose first column
		/// has type 2 or 3, so that its row order follows those x rows.
		/// </summary>
		public static void syncDataRows(DataGraph[] dataGraphs)
		{
			string[] array = new string[]
			{
				"bottom",
				"top"
			};
			for (int num = 0; num != array.Length; num++)
			{
				DataRow[] allXVals = getAllXVals(dataGraphs, array[num]);
				for (int num2 = 0; num2 != dataGraphs.Length; num2++)
				{
					DataGraph dataGraph = dataGraphs[num2];
					// The empty-meta and null checks keep graphs without first-column metadata out
					// of the type test.
					if (dataGraph.meta.Length != 0 && (object)dataGraph.meta[0] != null && java.lang.String.instancehelper_equals(array[num], (object)dataGraph.getGraphXAxSide()) && (dataGraph.meta[0].getDataType() == 2 || dataGraph.meta[0].getDataType() == 3))
					{
						for (int num3 = 0; num3 != dataGraph.getNumSeries(); num3++)
						{
							DataSeries series = dataGraph.getSeries(num3);
							DataSeries dataSeries = new DataSeries(DataSeries.titleOf(series), DataSeries.ohlcvOf(series), null);
							for (int num4 = 0; num4 != allXVals.Length; num4++)
							{
								DataRow dataRow = allXVals[num4];
								string columnStringVal = dataRow.getColumnStringVal(0);
								// Matching is by the x value's string form, so two values that
								// print the same count as one x value.
								int num5 = series.indexOf(columnStringVal);
								if (num5 == -1)
								{
									// A null row goes into the old series at the same position as
									// in the new one, and it takes its column count from the old
									// series' first row.
									series.insertNullData(num4, columnStringVal, dataRow.getColumnActualVal(0));
									dataSeries.insertNullData(num4, columnStringVal, dataRow.getColumnActualVal(0), series.getRow(0).getNumColumns());
								}
								else
								{
									DataRow row = series.getRow(num5);
									dataSeries.addRow(row);
								}
							}
							// The rebuilt series replaces the old one at the same index, so series
							// order in the graph is kept.
							DataGraph.seriesListOf(dataGraph).set(num3, dataSeries);
						}
					}
				}
			}
		}

		/// <summary>
		/// Inserts c:&lt;chartml element&gt; at insertAt. A subtype child is added only when the
		/// mapping names a subtype element and props is found in its subtype map.
		/// </summary>
		private static TinyElement insertNewChartElem(TinyElement chartParent, int insertAt, string props, ChartTagToChartmlTypeMappingInfo chartTypeMap)
		{
			TRAP.trap(java.lang.String.instancehelper_equals(chartTypeMap.getChartmlElement(), (object)CHARTML_TYPE_AREA3D));
			TRAP.trap(java.lang.String.instancehelper_equals(chartTypeMap.getChartmlElement(), (object)CHARTML_TYPE_STOCK));
			TRAP.trap(java.lang.String.instancehelper_equals(chartTypeMap.getChartmlElement(), (object)CHARTML_TYPE_SURFACE3D));
			TRAP.trap(java.lang.String.instancehelper_equals(chartTypeMap.getChartmlElement(), (object)CHARTML_TYPE_SURFACE));
			TinyElement tinyElement = chartParent.insertElement(insertAt, "http://schemas.openxmlformats.org/drawingml/2006/chart", new java.lang.StringBuilder().append("c:").append(chartTypeMap.getChartmlElement()).toString());
			if (chartTypeMap.getChartmlSubtypeElement() != null)
			{
				string value = (string)chartTypeMap.getChartTagToChartmlSubtypeMap().get(props);
				TRAP.trap(value == null);
				if (value != null)
				{
					TinyElement tinyElement2 = tinyElement.addElement("http://schemas.openxmlformats.org/drawingml/2006/chart", new java.lang.StringBuilder().append("c:").append(chartTypeMap.getChartmlSubtypeElement()).toString());
					tinyElement2.addAttribute("val", value);
				}
			}
			// Matching is by substring, so any element name containing "pie" or "doughnut" gets
			// varyColors=1, and a doughnut also gets holeSize=50.
			if (java.lang.String.instancehelper_indexOf(chartTypeMap.getChartmlElement(), "pie") != -1 || java.lang.String.instancehelper_indexOf(chartTypeMap.getChartmlElement(), "doughnut") != -1)
			{
				TinyElement tinyElement3 = tinyElement.addElement("http://schemas.openxmlformats.org/drawingml/2006/chart", "c:varyColors");
				tinyElement3.addAttribute("val", "1");
				if (java.lang.String.instancehelper_indexOf(chartTypeMap.getChartmlElement(), "doughnut") != -1)
				{
					TinyElement tinyElement4 = tinyElement.addElement("http://schemas.openxmlformats.org/drawingml/2006/chart", "c:holeSize");
					tinyElement4.addAttribute("val", "50");
				}
			}
			if (java.lang.String.instancehelper_indexOf(chartTypeMap.getChartmlElement(), "line") != -1 || java.lang.String.instancehelper_indexOf(chartTypeMap.getChartmlElement(), "scatter") != -1)
			{
				string value2 = "0";
				string value3 = "0";
				// Flags are found by substring: props of "markers" gives marker=1 and smooth=0,
				// and null props leaves both at "0".
				if (props != null)
				{
					if (java.lang.String.instancehelper_indexOf(props, "markers") != -1)
					{
						value2 = "1";
					}
					if (java.lang.String.instancehelper_indexOf(props, "smooth") != -1)
					{
						value3 = "1";
					}
				}
				TinyElement tinyElement5 = tinyElement.addElement("http://schemas.openxmlformats.org/drawingml/2006/chart", "c:marker");
				tinyElement5.addAttribute("val", value2);
				TinyElement tinyElement6 = tinyElement.addElement("http://schemas.openxmlformats.org/drawingml/2006/chart", "c:smooth");
				tinyElement6.addAttribute("val", value3);
			}
			return tinyElement;
		}

		/// <summary>
		/// A missing c:barDir, or any value other than "bar", gives false.
		/// </summary>
		public static bool isBar(TinyElement chartElement)
		{
			string subAttr = getSubAttr(chartElement, "./c:barDir", "val");
			return subAttr != null && java.lang.String.instancehelper_equals(subAttr, (object)"bar");
		}

		/// <summary>
		/// Parses the XML as UTF-8, removes a non-empty descr from the first wp:docPr and, when tag
		/// is non-null, sets descr to tag.toText(); the document is then serialized again.
		/// </summary>
		public static string updateTag(string drawingElementXml, BaseTag tag)
		{
			try
			{
				TinyDocument tinyDocument = TinyDocument.load((InputStream)new ByteArrayInputStream(java.lang.String.instancehelper_getBytes(drawingElementXml, "UTF8")));
				TinyElement tinyElement = (TinyElement)(object)tinyDocument.selectSingleNode("wp", DRAWING_WORDML_NAMESPACE, "//wp:docPr");
				if ((object)tinyElement != null)
				{
					string attribute = tinyElement.getAttribute("descr");
					// An empty descr is not removed.
					if (attribute != null && java.lang.String.instancehelper_length(attribute) > 0)
					{
						tinyElement.removeAttribute("descr");
					}
					if ((object)tag != null)
					{
						TRAP.trap();
						tinyElement.addAttribute("descr", tag.toText());
					}
				}
				return tinyDocument.buildString(false);
			}
			catch (Exception ex)
			{
				// Exceptions that map to java.lang.Exception are swallowed, so the input XML is
				// returned unchanged; all others are rethrown.
				if ((object)ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			return drawingElementXml;
		}
	}
}
