/*
 * Builds the grouped chart data behind a chart tag and later copies DrawingML series styling onto
 * it. The constructor counts the tag's indexed graph selects and iterates the data source once per
 * select. The rows either merge into the first existing GraphDataSetImpl compatible with that
 * graph or start a new one, and all graph data sets share one list and one map for series naming.
 * After every select has been processed, category types are normalised and, for date-based tags,
 * dates are sorted. applyChartML then matches each chart element in the template XML to a graph
 * data set and copies styling onto its series by position.
 */
using System;
namespace net.obteren.chart.datasource.tag
{
	internal class ChartDataSetImpl : net.obteren.chart.datasource.BaseChartDataSet
	{
		/// <summary>
		/// Graph data sets in creation order; getGraphDataSet, graphs, applyChartML and close all
		/// index into this list.
		/// </summary>
		private java.util.List graphDataSets;

		private java.util.ArrayList nullSerNameImplList;

		/// <summary>
		/// Like the list above, this map is passed to every graph data set, so whatever it holds
		/// carries over from one select to the next.
		/// </summary>
		private java.util.HashMap seriesNameImplMap;

		public ChartDataSetImpl(net.obteren.datasource.DataSourceNode node, net.obteren.tags.ChartTag tag, net.obteren.datasource.DataSourceNode[] stack, java.util.Locale locale)
		{
			graphDataSets = new java.util.ArrayList();
			nullSerNameImplList = new java.util.ArrayList();
			seriesNameImplMap = new java.util.HashMap();
			setTitles(new net.obteren.chart.chartml.parse.ChartTitles(node, stack, tag, locale));
			int graphs = 0;
			// Counts consecutive indices from 0 and stops at the first one the tag lacks. With
			// indices 0, 1 and 3 present, graphs is 2 and index 3 is never read.
			while (tag.containsAttribute(net.obteren.tags.BaseTag.indexProperty("graph{0}-select", graphs)))
				graphs++;
			for (int graph = 0; graph < graphs; graph++)
			{
				java.util.HashMap hashmap = new java.util.HashMap();
				hashmap.put("select", tag.getAttribute(net.obteren.tags.BaseTag.indexProperty("graph{0}-select", graph)));
				// Each row of the select is exposed under the variable series, one level deeper
				// than the current stack.
				hashmap.put("var", "series");
				if (tag.getDatasource().Length > 0)
				{
					hashmap.put("datasource", tag.getDatasource());
				}
				net.obteren.tags.ForEachTag foreachTag;
				try {
					foreachTag = new net.obteren.tags.ForEachTag(hashmap, false, (stack.Length + 1), false);
				} catch (net.obteren.tags.TagException exception) {
					throw new net.obteren.env.DataSourceException(exception.getMessage(), exception, 21);
				}
				net.obteren.datasource.DataSourceIterator nodeIter = null;
				bool completed = false;
				try {
					nodeIter = node.iterator(foreachTag, stack);
					int foundgds = 0;
					// Only the first compatible graph data set receives the rows. With no match, a
					// new one is created from this iterator, so compatible selects end up merged
					// into one data set.
					for (int g2 = 0; g2 < graphDataSets.size(); g2++)
					{
						if (getGraphDataSet(g2).isGraphCompatible(tag, graph))
						{
							foundgds = 1;
							getGraphDataSet(g2).processSelect(nodeIter, graph, stack, nullSerNameImplList, seriesNameImplMap, locale);
							break;
						}
					}
					if (foundgds == 0)
					{
						java.util.List list = graphDataSets;
						list.add(new net.obteren.chart.datasource.tag.GraphDataSetImpl(tag, nodeIter, graph, stack, nullSerNameImplList, seriesNameImplMap, locale));
					}
					completed = true;
				}
				finally {
					// The finally closes the iterator only when the try failed. On success the
					// iterator is closed just after the try, so it is closed once on either path.
					if (!completed) {
						if (nodeIter != null)
							nodeIter.close();
					}
				}
				if (nodeIter != null)
					nodeIter.close();
				node.getIterator();
			}
			// Normalisation runs only after all selects, so it sees rows merged into a data set by
			// later selects.
			for (int g = 0; g < graphDataSets.size(); g++)
				getGraphDataSet(g).normalizeCategoryType(locale);
			// Date sorting applies only when the tag is date-based, and only after normalisation.
			if (tag.isDateBased())
			{
				for (int g = 0; g < graphDataSets.size(); g++)
					getGraphDataSet(g).sortDates();
			}
		}

		public virtual net.obteren.chart.datasource.tag.GraphDataSetImpl getGraphDataSet(int index)
		{
			return (net.obteren.chart.datasource.tag.GraphDataSetImpl) graphDataSets.get(index);
		}

		/// <summary>
		/// Flattens the series of every graph data set into a new list, graph by graph in list
		/// order. Adding to or removing from the returned list does not change the graphs.
		/// </summary>
		public override java.util.List getAllSeriesData()
		{
			java.util.ArrayList list = new java.util.ArrayList();
			for (int g = 0; g < graphDataSets.size(); g++)
			{
				for (java.util.Iterator i = ((net.obteren.chart.datasource.IGraphDataSet) graphDataSets.get(g)).getSeries().iterator(); i.hasNext(); ) {
					
					list.add((net.obteren.chart.IChartSeries) i.next());
				}
			}
			return list;
		}

		/// <summary>
		/// The template's chart XML is encoded as UTF-8 and parsed. If loading fails with a
		/// TinyException or an UnsupportedEncodingException, a warning is logged and the method
		/// returns with no series changed.
		/// </summary>
		public override void applyChartML(net.obteren.chart.chartml.IChartMLCarrier carrier, net.obteren.document.DocHeader header)
		{
			net.obteren.env.xml.TinyDocument tinydoc = null;
			try
			{
			    byte[] bytes = System.Text.Encoding.UTF8.GetBytes(carrier.getChartXml());
                tinydoc = net.obteren.env.xml.TinyDocument.load(new java.io.ByteArrayInputStream(bytes));
			}
			catch (net.obteren.env.xml.TinyException exception)
			{
				net.obteren.env.TRAP.trap();
				System.String message = "Could not load chart XML to set series colors in chart data set. " +
				                          "(XML exception.)";
				net.obteren.chart.datasource.tag.ChartDataImpl.log.warn(message, exception);
			}
			catch (java.io.UnsupportedEncodingException exception)
			{
				net.obteren.env.TRAP.trap();
				System.String message = ("Could not load chart XML to set series colors in chart data set. " +
				                          "(Encoding exception.)");
				net.obteren.chart.datasource.tag.ChartDataImpl.log.warn(message, exception);
			}
			if (tinydoc == null)
				return;
			net.obteren.env.xml.TinyElement tinyplot = (net.obteren.env.xml.TinyElement) tinydoc.selectSingleNode("c",
                "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:chart/c:plotArea");
			// Every child of the plot area whose local name contains Chart is a chart to style,
			// taken in document order.
			net.obteren.env.xml.TinyList charts = tinyplot.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "*[contains(local-name(),'Chart')]");
			for (java.util.Iterator chartit = charts.iterator(); chartit.hasNext();)
			{
				net.obteren.env.xml.TinyElement chart = (net.obteren.env.xml.TinyElement) chartit.next();
				System.String[] type;
				// A chart whose type cannot be converted aborts the whole method with an
				// ObterenRuntimeException; series already styled from earlier charts keep their
				// new values.
				try {
					type = net.obteren.chart.chartml.ChartTypeConverter.tagGraphType(chart);
				} catch (net.obteren.chart.chartml.ChartTypeConverter.ChartTypeConversionException exception) {
					throw new net.obteren.env.ObterenRuntimeException("Error applying chartml.", exception);
				}
				net.obteren.chart.datasource.tag.GraphDataSetImpl gds = null;
				// Picks the first graph data set whose base type, subtype, y axis side and x axis
				// side are compatible with this chart. With no match, a DataSourceException with
				// code 22 is thrown.
				for (int g = 0; g < graphDataSets.size(); g++)
				{
					System.String ySide = net.obteren.chart.ChartUtils.getAxisSide(tinyplot, chart);
					System.String xSide = net.obteren.chart.ChartUtils.getXAxSide(tinyplot, chart);
					net.obteren.chart.datasource.tag.GraphDataSetImpl testgds = getGraphDataSet(g);
					if (net.obteren.tags.ChartTag.isGraphCompatible(testgds.graphBaseType, testgds.graphSubtype, testgds.graphYAxSide, testgds.graphXAxSide, type[0], type[1], ySide, xSide))
					{
						gds = testgds;
						break;
					}
				}
				if (gds == null)
				{
					System.String message = "Can not find chart in template to match dataset of type " + type[0] + ":" + type[1];
					throw new net.obteren.env.DataSourceException(message, 22);
				}
				net.obteren.env.xml.TinyList sers = chart.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:ser");
				// serNum counts only the series applied for this chart, so each chart element
				// starts again at the first series of its matched data set.
				int serNum = 0;
				for (java.util.Iterator serit = sers.iterator(); serit.hasNext();)
				{
					net.obteren.env.xml.TinyElement ser = (net.obteren.env.xml.TinyElement) serit.next();
					System.String borderColor = null;
					System.String dash = null;
					// Defaults used when the XML says nothing: border shown, every string property
					// null, no point colours, order 0.
					int showBorder = 1;
					System.String lineWeight = null;
					System.String fillColor = null;
					java.util.ArrayList ptColors = new java.util.ArrayList();
					System.String smoothProp = null;
					net.obteren.env.xml.TinyElement bpr = (net.obteren.env.xml.TinyElement) ser.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr");
					if (bpr != null)
					{
						// The fill comes only from an explicit solidFill sRGB colour; other kinds
						// of fill leave fillColor null.
						net.obteren.env.xml.TinyElement tempptr = (net.obteren.env.xml.TinyElement) bpr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:solidFill/a:srgbClr");
						if (tempptr != null)
							fillColor = tempptr.getAttribute("val");
						net.obteren.env.xml.TinyElement borderel = (net.obteren.env.xml.TinyElement) bpr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:ln");
						if (borderel != null)
						{
							if (borderel.containsAttribute("w"))
								lineWeight = borderel.getAttribute("w");
							net.obteren.env.xml.TinyElement showBorderElement = (net.obteren.env.xml.TinyElement) borderel.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:noFill");
							// A noFill inside the line turns the border off, but the line's width,
							// colour and dash are still read.
							if (showBorderElement != null)
								showBorder = 0;
							tempptr = (net.obteren.env.xml.TinyElement) borderel.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:solidFill/a:srgbClr");
							if (tempptr != null)
								borderColor = tempptr.getAttribute("val");
							else {
								// Without an explicit sRGB line colour, a scheme colour is
								// resolved through the document theme. An optional lumMod is
								// applied in HSL space before the colour is turned back into a hex
								// string. With neither colour, borderColor stays null.
								tempptr = (net.obteren.env.xml.TinyElement) borderel.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:solidFill/a:schemeClr");
								if (tempptr != null)
								{
									net.obteren.document.RgbColor rgbcolor = header.getTheme().getColorFromClrMap(tempptr.getAttribute("val"));
									net.obteren.env.xml.TinyElement lumModEle = (net.obteren.env.xml.TinyElement) tempptr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:lumMod");
									if (lumModEle != null)
									{
										net.obteren.document.HSLColor hslc = new net.obteren.document.HSLColor(rgbcolor);
										hslc.applyLumMod(java.lang.Integer.parseInt(lumModEle.getAttribute("val")));
										rgbcolor = hslc.getRGBColor();
									}
									borderColor = rgbcolor.toHexString();
								}
							}
							net.obteren.env.xml.TinyElement dashEle = (net.obteren.env.xml.TinyElement) borderel.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:prstDash");
							if (dashEle != null)
								dash = dashEle.getAttribute("val");
						}
					}
					net.obteren.env.xml.TinyElement smoothEle = (net.obteren.env.xml.TinyElement) ser.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:smooth");
					if (smoothEle != null)
						smoothProp = smoothEle.getAttribute("val");
					net.obteren.env.xml.TinyList dptlist = ser.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:dPt");
					for (java.util.Iterator dptit = dptlist.iterator(); dptit.hasNext();)
					{
						net.obteren.env.xml.TinyElement dpt = (net.obteren.env.xml.TinyElement) dptit.next();
						net.obteren.env.xml.TinyElement idxEle = (net.obteren.env.xml.TinyElement) dpt.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:idx");
						// Each data point override is recorded as a pair of its index and its sRGB
						// colour parsed as hexadecimal, so FF0000 becomes 16711680. Points without
						// an sRGB solid fill are left out.
						java.lang.Integer integer = new java.lang.Integer(idxEle.getAttribute("val"));
						net.obteren.env.xml.TinyElement dprprel = (net.obteren.env.xml.TinyElement) dpt.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr");
						if (dprprel != null)
						{
							net.obteren.env.xml.TinyElement colorEle = (net.obteren.env.xml.TinyElement) dprprel.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:solidFill/a:srgbClr");
							if (colorEle != null)
							{
								java.lang.Integer color = java.lang.Integer.valueOf(java.lang.Integer.parseInt(colorEle.getAttribute("val"), 16));
								ptColors.add(new object[] { integer, color });
							}
						}
					}
					net.obteren.env.xml.TinyElement orderEle = (net.obteren.env.xml.TinyElement) ser.selectSingleNode("c",
                        "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:order");
                    // The order value is stored on the series, but series are still matched by
                    // their position in the XML, not by this value.
                    System.Int32 order = 0;
					if (orderEle != null && orderEle.containsAttribute("val"))
					{
                        order = (new java.lang.Integer(orderEle.getAttribute("val"))).intValue();
					}
					// XML series beyond the data set's series count are skipped. Because serNum is
					// not incremented, every later series in this chart is skipped too.
					if (serNum >= gds.seriesArray.size())
						continue;
					net.obteren.chart.datasource.tag.ChartSeriesImpl impl = (net.obteren.chart.datasource.tag.ChartSeriesImpl) gds.seriesArray.get(serNum);
					impl.fillColor = fillColor;
					impl.borderColor = borderColor;
					impl.dash = dash;
					// banh records whether the border is shown: it is false only when the line had
					// a noFill.
					impl.banh = showBorder != 0;
					impl.lineWeight = lineWeight;
					impl.smoothProp = smoothProp;
					impl.order = order;
					impl.setPtColors(ptColors);
					serNum++;
				}
			}
		}

		public override java.util.List graphs()
		{
			// Returns the internal list itself, not a copy, so callers see and can change the live
			// graph data sets.
			return graphDataSets;
		}

		public override void close()
		{
			// Closing passes through to every graph data set; the iterators used during
			// construction were already closed in the constructor.
			for (int i = 0; i < graphDataSets.size(); i++)
				((net.obteren.chart.datasource.IGraphDataSet) graphDataSets.get(i)).close();
		}
	}
}
