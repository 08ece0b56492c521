/*
 * Draws the scatter or bubble series of one graph on a ChartDirector XY chart. generateDataSets
 * wraps the graph's data set at index i and registers it with the base driver. addLayers then adds
 * one line or spline layer per series in plot order, applies colors, markers, line widths and
 * bubble sizes, and scales the axes. It records each layer with its x and y arrays in three
 * parallel lists, which adjustAfterPackPlotArea later walks to place data labels. The calls must
 * come in that order: generateDataSets, then addLayers, then adjustAfterPackPlotArea.
 */
using System;
using System.Collections.Generic;
using ChartDirector;
using net.obteren.chart;
using static net.obteren.chart.chartdirector.CDDataSetTools;
using net.obteren.chart.chartml;
using net.obteren.chart.chartml.graph;
using net.obteren.chart.datasource;
using net.obteren.format;
using net.obteren.env;
using org.apache.commons.lang3;

using CDUtils = net.obteren.chart.chartdirector.CDUtils;
namespace net.obteren.chart.chartdirector
{
	public class CDScatterGraphDriver : CDXYGraphDriver
	{
		public static Logger log;
		/// <summary>
		/// Default line width in points, converted to pixels as points*dpi/72 with integer
		/// division; at 96 dpi that is 3*96/72 = 4.
		/// </summary>
		private const int DEF_LINE_WIDTH_PT=3;

		private XYScatterGraphDataSet dstDataSet;
		private ChartDirector.Axis yAxis;
		/// <summary>
		/// scatterLayers, seriesYVals and seriesXVals are filled together in addLayers, so one
		/// index refers to the same series in all three.
		/// </summary>
		private List<LineLayer> scatterLayers;
		private List<double[]> seriesYVals;
		private List<double[]> seriesXVals;

		static CDScatterGraphDriver()
		{
			log = Logger.getLogger(typeof(CDScatterGraphDriver));
		}

		protected
		internal CDScatterGraphDriver(Graph g, CDXYChartDriver cdxycd):base(g, cdxycd)
		{
			scatterLayers = new List<LineLayer>();
			seriesYVals = new List<double[]>();
			seriesXVals = new List<double[]>();
		}

		/// <summary>
		/// Turns each bubble value into a diameter in pixels, relative to maxVal and then to
		/// bubbleScaleFactor percent. The largest bubble is 11% of the smaller chart side wide.
		/// Example for a 400x300 chart: maxWidth = 33; a value of half the maximum in area mode
		/// gives radius 33*sqrt(0.5) ≈ 23.3 and diameter ≈ 46.7 at scale 100.
		/// </summary>
		private static double[] convertDataSetBubbleSizes(String sizeType, double[] data, double chartWidth, double chartHeight, double maxVal, int bubbleScaleFactor)
		{
			double smallestDimInPixels = (double)Math.Min(chartWidth, chartHeight);
			double maxWidth = (double)(smallestDimInPixels * 0.11);
			double maxArea = (double)(Math.PI * Math.Pow(maxWidth, 2d));
			double[] retVal = new double[data.Length];
			for(int i = 0;i < data.Length;i++)
			{
				double proportionalDim = (double)(data[i] / maxVal);
				// In "w" mode the bubble's width grows linearly with the value, so the same
				// half-size value gets diameter 2*16.5 = 33.
				if("w" == sizeType)
				{
					double width = (double)(maxWidth * proportionalDim);
					retVal[i] = (2d * width) * (bubbleScaleFactor / 100d);
					continue;
				}
				// Any mode other than "w" falls through to area scaling; only values other than
				// "area" are logged.
				if("area" != sizeType)
				{
					log.warn("Unidentified scale mode for bubbles - treating as area." + sizeType);
				}
				double area = (double)(maxArea * proportionalDim);
				double radius = (double)(Math.Sqrt(area / Math.PI));
				retVal[i] = (2d * radius) * (bubbleScaleFactor / 100d);
			}
			return retVal;
		}

		/// <summary>
		/// Pools the x values of every series added so far, sorts them and binary-searches d. The
		/// result is d's position in that pooled list: x values {1,3} and {2} pool to {1,2,3}, so d
		/// = 3 gives 2. A value that is not present gives a negative result from
		/// Arrays.binarySearch.
		/// </summary>
		public virtual int getDataLabelIndex(double d)
		{
			double[] array = new double[0];
			foreach (double[] dtx in seriesXVals)
			{
				array = ArrayUtils.addAll(array, dtx);
			}

			java.util.Arrays.sort(array);
			return java.util.Arrays.binarySearch(array, d);
		}

		/// <summary>
		/// Must run before addLayers, which reads the dstDataSet field set here.
		/// </summary>
		public override void generateDataSets(int i)
		{
			IGraphDataSet dstSeries = (IGraphDataSet)baseDriver.getBaseDriver().getChartDataSet().graphs().get(i);
			dstDataSet = new XYScatterGraphDataSet(dstSeries);
			baseDriver.addDataSet(dstDataSet);
		}

		public override void addLayers()
		{
			XYChart chart = baseDriver.getChart();
			ChartML cml = baseDriver.getBaseDriver().getChartML();
			int dpi = baseDriver.getBaseDriver().getDPI();
			chart.xAxis().setLabelFormat("{value}");
			// The whole graph draws against the secondary y axis when its data set sits on the
			// right side.
			if("right" == dstDataSet.getAxisSide())
			{
				yAxis = chart.yAxis2();
			} else
			{
				yAxis = chart.yAxis();
			}
			yAxis.setLabelFormat("{value}");
			// The graph is drawn as bubbles whenever the data set carries bubble sizes.
			int plotBubbleChart = (dstDataSet.getSeriesBubbleSizes() == null ? 0 : 1);
			double bubbleMaxVal = 0f;
			int[] idxInOrder = dstDataSet.getIndexInOrder();
			int seriesItr;
			// Takes one maximum over all series, so bubble sizes are comparable between series.
			if(plotBubbleChart != 0)
			{
				for(seriesItr = 0;seriesItr < idxInOrder.Length;seriesItr++)
				{
					double[] plotArray = (double[])dstDataSet.getSeriesBubbleSizes().get(idxInOrder[seriesItr]);
					for(int j = 0;j < plotArray.Length;j++)
					{
						if(bubbleMaxVal < plotArray[j])
						{
							bubbleMaxVal = plotArray[j];
						}
					}
				}
			}
			for(seriesItr = 0;seriesItr < idxInOrder.Length;seriesItr++)
			{
				int newIdx = idxInOrder[seriesItr];
				int lineWidth = DEF_LINE_WIDTH_PT * dpi / 72;
				java.lang.Boolean seriesShouldSmooth = (java.lang.Boolean)dstDataSet.getSeriesSmoothProps().get(newIdx);
				// A missing smoothing flag means straight segments.
				bool shouldSmooth = (seriesShouldSmooth == null ? false : seriesShouldSmooth.booleanValue());
				LineLayer layer;
				if(shouldSmooth)
				{
					layer = chart.addSplineLayer();
					layer.setLineWidth(lineWidth);
				} else
				{
					layer = chart.addLineLayer2();
					layer.setLineWidth(lineWidth);
				}
				scatterLayers.Add(layer);
				double[] yVals = (double[])dstDataSet.getSeriesYVals().get(newIdx);
				seriesYVals.Add(yVals);
				ChartDirector.DataSet ds = layer.addDataSet(yVals);
				double[] xVals = (double[])dstDataSet.getSeriesXVals().get(newIdx);
				seriesXVals.Add(xVals);
				layer.setXData(xVals);
				// The series title is set only when the chart has a legend and this series' legend
				// entry is not deleted.
				if(cml.hasLegend() && !cml.getLegend().isEntryDeleted(dstDataSet.getSeriesOrder(newIdx)))
				{
					ds.setDataName((String)dstDataSet.getSeriesTitles().get(newIdx));
				}
				java.lang.Integer borderColorOver = (java.lang.Integer)dstDataSet.getSeriesBorderColors().get(newIdx);
				int borderColor = baseDriver.getSeriesFormatting(dstDataSet.getSeriesOrder(newIdx)).legendColor;
				// A per-series border color wins over the series' legend color.
				int markerLineColor = (borderColorOver != null) ? borderColorOver.intValue() : borderColor;
				ds.setDataColor(markerLineColor);
				int initialFillColor = markerLineColor;
				// The fill color list may be shorter than the series count, so it is read only
				// when it has an entry at this index.
				java.lang.Integer fillColorOver = ((dstDataSet.getSeriesColors().size() <= newIdx) ? null : (java.lang.Integer)dstDataSet.getSeriesColors().get(newIdx));
				if(fillColorOver != null)
				{
					initialFillColor = fillColorOver.intValue();
				}
				configureMarker(cml, newIdx, ds, initialFillColor);
				// The connecting line is hidden when it is switched off for the series, and always
				// in bubble mode. Otherwise a weight override, given in twips, is converted to
				// pixels; without one, the layer width set above stays.
				if((dstDataSet.getSeriesLineOn().get(newIdx) != null && !((java.lang.Boolean)dstDataSet.getSeriesLineOn().get(newIdx)).booleanValue()) || plotBubbleChart != 0)
				{
					ds.setLineWidth(0);
				} else
				{
					java.lang.Integer weightOverride = (java.lang.Integer)dstDataSet.getSeriesLineWeights().get(newIdx);
					if(weightOverride != null)
					{
						if(weightOverride != null)
						{
							ds.setLineWidth((int) CDUtils.twipsToPx(weightOverride.intValue(), dpi));
						}
					}
				}
				// The layer is bound to the secondary axis so its points scale against the axis
				// chosen above.
				if(yAxis == chart.yAxis2())
				{
					layer.setUseYAxis2();
				}
				if(plotBubbleChart != 0)
				{
					// Diameters come from the graph's bubble settings and the chart's full width
					// and height.
					double[] symbols = convertDataSetBubbleSizes(graph.getBubbleProps().getSizeRepresents(), (double[])dstDataSet.getSeriesBubbleSizes().get(newIdx), chart.getWidth(), chart.getHeight(), bubbleMaxVal, graph.getBubbleProps().getBubbleScale());
					layer.setSymbolScale(symbols);
				}
			}
			// Axis scales are set only when the data set has full coordinates, from the ranges
			// gathered over all scatter data sets.
			if(dstDataSet.hasAllCoords())
			{
				XYScatterGraphDataSetCollection dsColl = baseDriver.getScatterDatasets();
				TRAP.trap((dsColl == null ? true : false));
				if(!cml.getXYChartProps().getHorzAxBot().hasScaleOverrides())
				{
					// autoScale returns {major unit, minimum, maximum}, and the minor unit is a
					// fifth of the major. Each scale applied is also added to the chart's CRAxis
					// set.
					double[] scaleVals = AxisScaler.autoScale(dsColl.getMaxXVal(), dsColl.getMinXVal());
					chart.xAxis().setLinearScale(scaleVals[1], scaleVals[2], scaleVals[0], scaleVals[0] / 5d);
					baseDriver.getBaseDriver().getCRAxisSet().add(new CRAxis(java.lang.Double.valueOf(scaleVals[1]), java.lang.Double.valueOf(scaleVals[2]), java.lang.Double.valueOf(scaleVals[0]), java.lang.Double.valueOf(scaleVals[0] / 5d)));
				} else
				{
					// Each of minimum, maximum, major and minor can be overridden on its own. The
					// default minor is a fifth of the chosen major, so an overridden major of 10
					// gives a minor of 2.
					double[] scaleVals = AxisScaler.autoScale(dsColl.getMaxXVal(), dsColl.getMinXVal());
					double min = scaleVals[1];
					if(cml.getXYChartProps().getHorzAxBot().hasMinValue())
					{
						min = (double)cml.getXYChartProps().getHorzAxBot().getMinValue().doubleValue();
					}
					double max = scaleVals[2];
					if(cml.getXYChartProps().getHorzAxBot().hasMaxValue())
					{
						max = (double)cml.getXYChartProps().getHorzAxBot().getMaxValue().doubleValue();
					}
					double major = scaleVals[0];
					if(cml.getXYChartProps().getHorzAxBot().hasMajorUnit())
					{
						major = (double)cml.getXYChartProps().getHorzAxBot().getMajorUnit().doubleValue();
					}
					double minor = (double)(major / 5d);
					if(cml.getXYChartProps().getHorzAxBot().hasMinorUnit())
					{
						minor = (double)cml.getXYChartProps().getHorzAxBot().getMinorUnit().doubleValue();
					}
					chart.xAxis().setLinearScale(min, max, major, minor);
					baseDriver.getBaseDriver().getCRAxisSet().add(new CRAxis(java.lang.Double.valueOf(min), java.lang.Double.valueOf(max), java.lang.Double.valueOf(major), java.lang.Double.valueOf(minor)));
				}
				// The y range is taken for this data set's axis side. Override settings are read
				// from the left vertical axis properties, whichever axis yAxis is.
				if(!cml.getXYChartProps().getVertAxLeft().hasScaleOverrides())
				{
					double[] scaleVals = AxisScaler.autoScale(dsColl.getMaxYVal(dstDataSet.getAxisSide()), dsColl.getMinYVal(dstDataSet.getAxisSide()));
					yAxis.setLinearScale(scaleVals[1], scaleVals[2], scaleVals[0], scaleVals[0] / 5d);
					baseDriver.getBaseDriver().getCRAxisSet().add(new CRAxis(java.lang.Double.valueOf(scaleVals[1]), java.lang.Double.valueOf(scaleVals[2]), java.lang.Double.valueOf(scaleVals[0]), java.lang.Double.valueOf(scaleVals[0] / 5d)));
				} else
				{
					double[] scaleVals = AxisScaler.autoScale(dsColl.getMaxYVal(dstDataSet.getAxisSide()), dsColl.getMinYVal(dstDataSet.getAxisSide()));
					double min = scaleVals[1];
					if(cml.getXYChartProps().getVertAxLeft().hasMinValue())
					{
						min = (double)cml.getXYChartProps().getVertAxLeft().getMinValue().doubleValue();
					}
					double max = scaleVals[2];
					if(cml.getXYChartProps().getVertAxLeft().hasMaxValue())
					{
						max = (double)cml.getXYChartProps().getVertAxLeft().getMaxValue().doubleValue();
					}
					double major = scaleVals[0];
					if(cml.getXYChartProps().getVertAxLeft().hasMajorUnit())
					{
						major = (double)cml.getXYChartProps().getVertAxLeft().getMajorUnit().doubleValue();
					}
					double minor = (double)(major / 5d);
					if(cml.getXYChartProps().getVertAxLeft().hasMinorUnit())
					{
						minor = (double)cml.getXYChartProps().getVertAxLeft().getMinorUnit().doubleValue();
					}
					yAxis.setLinearScale(min, max, major, minor);
					baseDriver.getBaseDriver().getCRAxisSet().add(new CRAxis(java.lang.Double.valueOf(min), java.lang.Double.valueOf(max), java.lang.Double.valueOf(major), java.lang.Double.valueOf(minor)));
				}
			}
		}

		public override void setLegendKeyStyle()
		{

		}

		/// <summary>
		/// Relies on the layers and arrays recorded by addLayers, indexed in plot order.
		/// </summary>
		public override void adjustAfterPackPlotArea()
		{
			XYChart chart = baseDriver.getChart();
			ChartML cml = baseDriver.getBaseDriver().getChartML();
			int dpi = baseDriver.getBaseDriver().getDPI();
			// Label sizes scale against 96 dpi; at 144 dpi the multiplier is 1.5.
			double multiplier = (double)(dpi / 96d);
			// An empty text box is placed far off the chart and passed to every label call.
			ChartDirector.TextBox size = chart.addText(-9999, -9999, "");
			for(int dsg = 0;dsg < dstDataSet.getNumSeries();dsg++)
			{
				DataLabelProps dataLabelProps;
				// The layers were added in plot order, so layer dsg draws series getIndexInOrder()[dsg].
				int selectedIndex = dstDataSet.getIndexInOrder()[dsg];
				// A per-series override is used when the override list reaches this series' index;
				// otherwise the graph-wide label settings apply.
				if(graph.getDataLabelOverrides().size() > selectedIndex)
				{
					dataLabelProps = (DataLabelProps)graph.getDataLabelOverrides().get(selectedIndex);
				} else
				{
					dataLabelProps = graph.getDataLabelProps();
				}
				LineLayer baseLayer = scatterLayers[dsg];
				// Each layer holds a single data set, at index 0.
				int i = 0;
				ChartDirector.DataSet ds = baseLayer.getDataSet(i);
				double[] yVals = seriesYVals[dsg];
				for(int j = 0;j < yVals.Length;j++)
				{
					// Points whose value equals 1.7e+308 get no label.
					if(ds.getValue(j) == 1.7e+308)
					{
						continue;
					}
					// Per-point label settings are looked up by the position of this point's x
					// value among the pooled, sorted x values of all series.
					DataLabelApplicator.applyDataLabelProps(graph, yAxis, baseLayer, chart, i, j, yVals[j], dstDataSet.getSeries(selectedIndex), java.lang.Double.valueOf(seriesXVals[dsg][j]), cml.getXYChartProps(), dataLabelProps != null ? dataLabelProps.getPointLabelProps(getDataLabelIndex(seriesXVals[dsg][j])) : null, null, multiplier, false, size, baseDriver.getBaseDriver(), (dataLabelProps != null) ? dataLabelProps.getTextProperties() : null);
				}
			}
		}
	}
}
