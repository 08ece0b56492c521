using System;
using System.Linq;
using System.Collections.Generic;

using java.lang;
using java.util;
using net.obteren.chart.chartml.graph;
using net.obteren.chart.chartml;
using net.obteren.chart.datasource;
using net.obteren.env;
using net.obteren.format;
using net.obteren.format.drawingml.color;
using net.obteren.format.drawingml.shape;
using net.obteren.util.datetime;
using Double = System.Double;

namespace net.obteren.chart.chartdirector
{
    public class CDBarGraphDriver : CDXYGraphDriver
    {
            private static Logger log = Logger.getLogger(typeof(CDBarGraphDriver));
            private CDDataSetTools.XYCategoryGraphDataSet dstDataSet;
            private bool doVaryColorsOneSer;
            private ChartDirector.Axis yAxis;
            private double[] arrValues = null;
            private CDBarGraphDriver.ColorSetData csd;
            private java.util.ArrayList barLayers = null;
            private java.util.ArrayList errBarLayers = new java.util.ArrayList();
            private int combineMethod;
            /// if the category data is strings, they go in here
            private string[] xValsStrArr = null;
            /// if the category data is dates, they go in here   
            private IxriZa[] xValsDateArr = null;
            /// if the category data is doubles, they go in here   
            private double[] xValsDblArr = null;
            private ChartDirector.XYChart chart;
            private java.util.ArrayList renderedBars = new java.util.ArrayList();


            /// <param name="g">a <code>Graph</code></param> 
            public CDBarGraphDriver(Graph g, CDXYChartDriver cdxycd) : base(g, cdxycd)
            {
            }

            /// <summary>Generates the layers used to draw the chart </summary>
            /// <exception cref="net.obteren.format.TemplateParseException"></exception>
            public override void addLayers()
            {
                chart = baseDriver.getChart();
                ChartML chartML = baseDriver.getBaseDriver().getChartML();

                int dpi = baseDriver.getBaseDriver().getDPI();
                //apply these both to x & y and things like error bars line width
                double dpiScaleFactor = (double) (dpi / 96.0);

                chart.setClipping();

                combineMethod = ChartDirector.Chart.Side;
                string groupingMode = graph.getBarProps().getGroupingMode();
                if ("clustered".Equals(groupingMode))
                    combineMethod = ChartDirector.Chart.Side;
                else if ("stacked".Equals(groupingMode))
                    combineMethod = ChartDirector.Chart.Stack;
                else if ("percentStacked".Equals(groupingMode))
                {
                    combineMethod = ChartDirector.Chart.Percentage;
                    baseDriver.setPercentStacked(true);
                }

                CDDataSetTools.XYCategoryGraphDataSetCollection dsc;
                try {
                    dsc = (CDDataSetTools.XYCategoryGraphDataSetCollection) baseDriver.getDatasets();
                }
                catch (InvalidCastException)
                {
                    throw new ClassCastException("Combo Graphs containing Scatter and Bar are not supported in PDF output");
                }

                doVaryColorsOneSer = (graph.isVaryColorsOneSer() && dsc.getNumSeries() == 1);

                yAxis = "right".Equals(dstDataSet.getyAxSide()) ? chart.yAxis2() : chart.yAxis();
                yAxis.setLabelFormat("{value}");

                bool isX0Axis = "top".Equals(dstDataSet.getXAxSide()) ? true : false;
                ChartDirector.Axis xAxis = (!isX0Axis) ? chart.xAxis() : chart.xAxis2();

                java.lang.Double maxMinValue = null;
                java.lang.Double maxMaxValue = null;
                if (dstDataSet.getCategories().size() > 0)
                {
                    if (combineMethod == ChartDirector.Chart.Side)
                    {
                        maxMinValue = java.lang.Double.valueOf(dsc.getMinVal(dstDataSet.getyAxSide()));
                        maxMaxValue = java.lang.Double.valueOf(dsc.getMaxVal(dstDataSet.getyAxSide()));
                    }
                    else if (combineMethod == ChartDirector.Chart.Stack)
                    {
                        maxMinValue = java.lang.Double.valueOf(dsc.getMinVal(dstDataSet.getyAxSide()));
                        maxMaxValue = java.lang.Double.valueOf(dsc.getMaxValStack(dstDataSet.getyAxSide()));
                    }
                }


                // If there is only one series and the user selected varyColorsOneSeries, add a single bar layer and give all the
                //  bar's var colors.
                if (doVaryColorsOneSer)
                {
                    ArrayList barColorsList = new ArrayList();

                    int numCats = dstDataSet.getCategories().size();
                    // Palette colours are collected only for 1 to 30 categories; outside that
                    // range points without a custom colour get -1 entries from the loop below.
                    if (numCats <= 30 && numCats > 0)
                    {
                        //look for varied colors
                        List graphs = baseDriver.getBaseDriver().getChartDataSet().graphs();
                        for (int gdsIndex = 0; gdsIndex < graphs.size(); gdsIndex++)
                        {
                            IGraphDataSet gds = (IGraphDataSet)graphs.get(gdsIndex);

                            ChartColumnMetaData[] columnMetaDataArray = gds.getColumnMetaData();
                            // Three metadata columns are required here; datasets with any other
                            // count contribute no per-point colours.
                            if (columnMetaDataArray.Length != 3)
                            {
                                // This dataset has no independent category axis. That is to say
                                // it only contains the VALUE data and no explicit X-Axis category data.
                                // We cannot support varied colors without explict category labels
                                continue;
                            }

                            Iterator seriesIter = gds.getSeries().iterator();
                            while (seriesIter.hasNext())
                            {
                                IChartSeries series = (IChartSeries)seriesIter.next();
                                IChartPlotPoint[] ptsArray = series.getPlotPoints();
                                for (int ix = 0; ix < ptsArray.Length; ++ix)
                                {
                                    IChartPlotPoint pt = ptsArray[ix];
                                    java.lang.Integer color = pt.getColor();
                                    if (color != null)
                                        barColorsList.add(pt.getColor());
                                    else
                                        barColorsList.add(java.lang.Integer.valueOf(baseDriver.getColorPalette().getColor(ix, ptsArray.Length)));
                                }
                            }
                        }
                    }

                    if (chartML.hasLegend())
                    {
                        ArrayList categories = dstDataSet.getCategories();
                        for (int ii = 0; ii < categories.size(); ++ii)
                        {
                            int clr = -1;
                            // Legend entries past the collected colours get -1 as their colour.
                            if (ii < numCats && ii < barColorsList.size())
                                clr = ((java.lang.Integer)barColorsList.get(ii)).intValue();
                            chart.getLegend().addKey("" + categories.get(ii), clr);
                        }
                    }


                    CDDataSetTools.ValWithColor[] seriesYVals = (CDDataSetTools.ValWithColor[])dstDataSet.getSeriesYVals().get(0);
                    java.lang.Double[] vals = new java.lang.Double[seriesYVals.Length];
                    for (int ii = 0; ii < seriesYVals.Length; ++ii)
                        vals[ii] = seriesYVals[ii].val;
                    // Null values become 0 so the primitive array passed to ChartDirector has no
                    // gaps.
                    CDUtils.nullsToZero(vals);
                    arrValues = CDUtils.toPrimitive(vals);
                    // Overlay the colors given for the category labels onto the default color list if it exists
                    for (int ii = 0; ii < seriesYVals.Length; ++ii)
                    {
                        if (seriesYVals[ii] != null && seriesYVals[ii].color != null)
                        {
                            if (ii == barColorsList.size())
                            {
                                // When the colour list is exactly as long as the current index,
                                // append; otherwise replace in place so the custom point colour
                                // overrides the palette colour at the same position.
                                barColorsList.add(seriesYVals[ii].color);
                            }
                            else
                            {
                                barColorsList.remove(ii);
                                barColorsList.add(ii, seriesYVals[ii].color);
                            }
                        }
                        else if (ii == barColorsList.size())
                        {
                            barColorsList.add(java.lang.Integer.valueOf(-1));
                        }
                    }

                    int[] clrs = new int[barColorsList.size()]; 
                    for (int ii = 0; ii < clrs.Length; ++ii)
                        clrs[ii] = ((java.lang.Integer)barColorsList.get(ii)).intValue();

                    ChartDirector.BarLayer layer = chart.addBarLayer3(arrValues, clrs);
                    layer.setBorderColor(ChartDirector.Chart.Transparent);
                    layer.setMinLabelSize(0);
                    baseDriver.addBarLayerX0(dstDataSet.getMinOrder(), layer);
                    barLayers = baseDriver.getBarLayersX0();

                    if (dstDataSet.hasErrorBars())
                        addErrorBarLayer(chart, dstDataSet.getMinOrder(), dpiScaleFactor, arrValues, layer, 0,
                                        CDUtils.toPrimitive(dstDataSet.getSeriesErrUps()), CDUtils.toPrimitive(dstDataSet.getSeriesErrDowns()));
                }
                // Otherwise we have either more than one series or they didnt specify varyColorsOneSeries,
                //  so add a bar layer and give each series its own color and an entry in the key
                else
                {
                    addMissingData();

                    csd = CDBarGraphDriver.ColorSetData.generate(chartML, dstDataSet, baseDriver, graph, chartML.getXYChartProps());

                    this.loadBarLayer(chart, dstDataSet.getMinOrder(), xAxis, csd.getNumColorSets());

                    ArrayList listKeys = new ArrayList();
                    if (graph.getBarProps().isBarOrientation())
                    {
                        // inverted order so key matches visible order
                        for (int si = csd.getNumSeries() - 1; si >= 0; --si)
                            this.createSeriesBarLayer(chartML, listKeys, si);
                    }
                    else
                    {
                        for (int si = 0; si < csd.getNumSeries(); ++si)
                            this.createSeriesBarLayer(chartML, listKeys, si);
                    }

                    Iterator keyIter = listKeys.iterator();
                    while (keyIter.hasNext())
                    {
                        CDBarGraphDriver.LegendKeyData lk = (CDBarGraphDriver.LegendKeyData)keyIter.next();
                        chart.getLegend().addKey(lk.title, lk.color);
                    }
                }

                // If there are any categories defined, set them
                //
                ArrayList alCategories = dstDataSet.getCategories();
                if (dstDataSet.getCategories().size() > 0)
                {
                    baseDriver.setNumClusters(alCategories.size());
                    switch (dstDataSet.getCategoryType())
                    {
                        case ChartColumnMetaData.DATA_TYPE_OBJECT:
                        case ChartColumnMetaData.DATA_TYPE_STRING:
                            try
                            {
                                xValsStrArr = (string[])alCategories.toArray(new string[alCategories.size()]);
                            }
                            catch (System.Exception ase) when (ase is ArrayTypeMismatchException || ase is ArrayStoreException)
                            {
                                if (log.isDebugEnabled())
                                    log.debug("Treating non-string data as string data in chart.");
                                xValsStrArr = new string[alCategories.size()];
                                for (int idx = 0; idx < alCategories.size(); ++idx)
                                {
                                    var obj = alCategories.get(idx);
                                    xValsStrArr[idx] =  (obj != null ? obj.ToString() : null);
                                }
                            }
                            xAxis.setLabels(xValsStrArr);  //this function will *throw an error if we attempt to set the labels to an empty array
                            break;
                        case ChartColumnMetaData.DATA_TYPE_DATE:
                            xValsDateArr = CDXYGraphDriver.applyDateLabels(this, chart, (ChartDirector.Layer)barLayers.get(0), chartML, alCategories);
                            break;
                        case ChartColumnMetaData.DATA_TYPE_NUMBER:
                            xValsDblArr = new double[alCategories.size()];
                            for (int didx = 0; didx < xValsDblArr.Length; ++didx)
                                xValsDblArr[didx] = ((java.lang.Number)ObterenWrapper.unbox(alCategories.get(didx))).doubleValue();
                            xAxis.setLabels2(xValsDblArr);
                            break;
                        default:
                            if (log.isDebugEnabled())
                                log.debug("Treating unknown category column type as string data in chart.");
                            xValsStrArr = new string[alCategories.size()];
                            for (int idx = 0; idx < alCategories.size(); ++idx)
                            {
                                var obj = alCategories.get(idx);
                                xValsStrArr[idx] =   (obj != null ? obj.ToString() : null);
                            }
                            xAxis.setLabels(xValsStrArr);
                            break;
                    }
                }

                bool isHorizBar = "bar".Equals(graph.getBarProps().getBarDir());
                // Set a linear scale for the axis. Normally we could just use setLinearScale(), however in order to
                //  get it how we want we have to use the internal AxisScaler to linear scale, then pass the values it
                //  returns to ChartDirector.
                //
                if (maxMinValue != null && combineMethod != ChartDirector.Chart.Percentage)
                {
                    // Get the linear scaling valus for the data
                    //
                    net.obteren.chart.chartml.Axis axis;
                    if (!isHorizBar)
                        axis = yAxis != chart.yAxis() ? chartML.getXYChartProps().getVertAxRight() : chartML.getXYChartProps().getVertAxLeft();
                    else
                        axis = yAxis != chart.yAxis() ? chartML.getXYChartProps().getHorzAxTop() : chartML.getXYChartProps().getHorzAxBot();

                    double[] baseAxisScale;
                    if (!axis.hasScaleOverrides())
                    {
                        baseAxisScale = AxisScaler.autoScale(maxMaxValue.doubleValue(), maxMinValue.doubleValue());
                        yAxis.setLinearScale(baseAxisScale[1], baseAxisScale[2], baseAxisScale[0], baseAxisScale[0] / 5);
                    }
                    else
                    {
                        // The autoscaled min and max serve as defaults, then the scale is
                        // recomputed from the overridden range so the default major unit fits the
                        // user's bounds.
                        baseAxisScale = AxisScaler.autoScale(maxMaxValue.doubleValue(), maxMinValue.doubleValue());

                        double minVal = baseAxisScale[1];
                        if (axis.hasMinValue())
                            minVal = axis.getMinValue().doubleValue();
                        double maxVal = baseAxisScale[2];
                        if (axis.hasMaxValue())
                            maxVal = axis.getMaxValue().doubleValue();
                        baseAxisScale = AxisScaler.autoScale(maxVal, minVal);
                        double majorUnit = baseAxisScale[0];
                        if (axis.hasMajorUnit())
                            majorUnit = axis.getMajorUnit().doubleValue();

                        // The minor unit defaults to a fifth of the major unit, e.g. major 50
                        // gives minor 10.
                        double minorUnit = majorUnit / 5;
                        if (axis.hasMinorUnit())
                            minorUnit = axis.getMinorUnit().doubleValue();

                        yAxis.setLinearScale(minVal, maxVal, majorUnit, minorUnit);
                    }

                    // NOTE:  This is here because ChartDirector will automatically use some default scaling if a max
                    //        and min value cannot be explicitly determined. Specifically, it throws an exception when the axis
                    //        all need to be zero.
                    java.lang.Double defaultValue = java.lang.Double.valueOf(java.lang.Double.NaN);
                    // The NaN entry is recorded ahead of the real scale entry; both are added for
                    // every value-axis scaling path.
                    baseDriver.getBaseDriver().getCRAxisSet().add(new CRAxis(defaultValue, defaultValue, defaultValue, defaultValue));

                    // NOTE:  And like HiLoGraphDriver we need these CRAxis entries because ChartDirector doesn't
                    // allow us to determine the min, max, major, and minor unit values. We have to record them for
                    // Chart Refresh
                    java.lang.Double minValue = java.lang.Double.valueOf(baseAxisScale[1]);
                    java.lang.Double maxValue = java.lang.Double.valueOf(baseAxisScale[2]);
                    java.lang.Double majorValue = java.lang.Double.valueOf(baseAxisScale[0]);
                    // The recorded minor unit is always major/5, even when an override was applied
                    // to the chart itself.
                    java.lang.Double minorValue = java.lang.Double.valueOf(baseAxisScale[0] / 5);
                    baseDriver.getBaseDriver().getCRAxisSet().add(new CRAxis(minValue, maxValue, majorValue, minorValue));
                }
                else if (combineMethod == ChartDirector.Chart.Percentage)
                {
                    // Percentage stacked bars always add up to 100%
                    yAxis.setLinearScale(0, 100, 10);
                    java.lang.Double defaultValue = java.lang.Double.valueOf(java.lang.Double.NaN);
                    baseDriver.getBaseDriver().getCRAxisSet().add(new CRAxis(defaultValue, defaultValue, defaultValue, defaultValue));

                    // NOTE:  we have to record these values so ChartRefresh can use them.
                    baseDriver.getBaseDriver().getCRAxisSet().add(new CRAxis(java.lang.Double.valueOf(0.0), java.lang.Double.valueOf(100.0),
                        java.lang.Double.valueOf(10.0), java.lang.Double.valueOf(0.0)));
                }

                // If one or more of our data series are based on date values then we are going to perform some post-processing
                // on the x-axis such as auto-scaling and auto labeling.
                //
                if (dsc.isDateBased())
                {
                    net.obteren.chart.chartml.Axis axis = !isHorizBar ? chartML.getXYChartProps().getHorzAxBot() : chartML.getXYChartProps().getVertAxLeft();
                    IxriZa[] values = new IxriZa[alCategories.size()];
                    for (int ii = 0; ii < alCategories.size(); ++ii)
                        values[ii] = IxriZa.parse(ObterenWrapper.unbox(alCategories.get(ii)));
                    setDateScale(chart, axis, values);
                }

                if (isHorizBar)
                {
                    // Swapping is done after scaling and labelling so those settings apply to the
                    // logical value and category axes.
                    chart.swapXY();
                    if ("between".Equals(chartML.getXYChartProps().getHorzAxBot().getCrossBetween()))
                    {
                        yAxis.setTickOffset(0);
                        xAxis.setTickOffset(.5);
                    }
                }

                // Determine whether the legend is laid out vertically
                int vert = 1;
                if (chartML.getLegend() != null && chartML.getLegend().getLegendPos() != null)
                {
                    string legendPos = chartML.getLegend().getLegendPos();
                    // The legend counts as vertical for right, top-right and left positions; an
                    // overridden layout is vertical when it is taller than wide.
                    vert = (!"r".Equals(legendPos) && !"tr".Equals(legendPos) && !"l".Equals(legendPos) ? 0 : 1);

                    if ("OVERRIDDEN".Equals(legendPos))
                    {
                        java.awt.Dimension legendDimensions = chartML.getLegend().getLayoutOverrides().getDimensionsForShapeSize(chart.getWidth(), chart.getHeight());
                        vert = (legendDimensions.getHeight() > legendDimensions.width ? 1 : 0);
                    }
                }

                // Stacked legends laid out vertically are reversed so the top entry matches the
                // top stacked segment.
                bool reverseLegend = ((combineMethod == ChartDirector.Chart.Stack || combineMethod == ChartDirector.Chart.Percentage) && vert != 0);
                if (chartML.hasLegend() && reverseLegend)
                    chart.getLegend().setReverse();
            }

            public override void setLegendKeyStyle()
            {
            }

            /// addErrorBarLayer
            private void addErrorBarLayer(ChartDirector.XYChart chart, int order, double dpiScaleFactor, double[] baseData, ChartDirector.BarLayer barLayer, int dataSet, double[] upperErr, double[] lowerErr)
            {
                // Error whiskers span base+up to base-down; e.g. value 10 with up 2 and down 3
                // gives 12 and 7.
                double[] upper = new ChartDirector.ArrayMath(baseData).add(upperErr).result();
                double[] lower = new ChartDirector.ArrayMath(baseData).sub(lowerErr).result();
                ChartDirector.BoxWhiskerLayer layer = chart.addBoxWhiskerLayer(null, null, upper, lower, null, ChartDirector.Chart.Transparent, 0);
                errBarLayers.add(new CDBarGraphDriver.ErrBarLayer(layer, barLayer, dataSet));
                // In stacked graphs all of the different dataSets are added to the same layer. for Clustered Graphs a seperate layer is used for
                // each so the datasets dataSet would be 0, and the new dataSet for each BarLayer would be one higher than the previous layer
                //
                baseDriver.addOrderedLayer((order - (float)(.5)), layer);

                // Change the default line width to 0.8 point since some of the default print and viewing resolutions could make the
                // error bars disappear or appear too thick. 
                layer.setLineWidth(baseDriver.twipsToPx(15));
            }

            private void addMissingData()
            {
                if (!baseDriver.datasets.isDateBased())
                    return;

                CDDataSetTools.XYCategoryGraphDataSetCollection oldDSC = (CDDataSetTools.XYCategoryGraphDataSetCollection)baseDriver.datasets;
                java.util.ArrayList x = oldDSC.getXLabels();

                // It is a sanity check to ensure the first element of XLabels is indeed a date,
                // if so then we assume all the others are, otherwise we do not meddle with any nulls they returned
                if (x.size() == 0 || !(x.get(0) is IxriZa))
                    return;

                java.time.temporal.TemporalAmount axisStep = CDUtils.getAxisDateStep(baseDriver.getHorizontalAxis(), x);
                CDDataSetTools.XYCategoryGraphDataSet dataSet = (CDDataSetTools.XYCategoryGraphDataSet)oldDSC.datasets.get(0);
                java.util.ArrayList yValsWithColor = dataSet.getSeriesYVals();
                for (int s = 0; s < yValsWithColor.size(); s++)
                {
                    // runningX is reset per series because each series gets its own gap filling
                    // over the same labels.
                    IxriZa runningX = IxriZa.parse(x.get(0)).round(axisStep);
                    CDDataSetTools.ValWithColor[] yValWithColor = (CDDataSetTools.ValWithColor[])yValsWithColor.get(s);
                    java.util.ArrayList y = new java.util.ArrayList(Arrays.asList(yValWithColor));
                    int i = 0;
                    int listIdx = 0;
                    IxriZa lastX = IxriZa.parse(x.get(x.size() - 1)).round(axisStep);

                    //tentatively exit when they are equal or beyond the intended range
                    for (; runningX.compareTo(lastX) < 0; listIdx++)
                    {
                        IxriZa sn = IxriZa.parse(x.get(i)).round(axisStep);
                        if (runningX.compareTo(sn) != 0)
                            y.add(listIdx, new CDDataSetTools.ValWithColor(java.lang.Double.valueOf(ChartDirector.Chart.NoValue), null));
                        else
                            i++;

                        runningX = runningX.plus(axisStep).round(axisStep);
                    }

                    CDDataSetTools.ValWithColor[] valWithColorArray = new CDDataSetTools.ValWithColor[y.size()];
                    yValsWithColor.set(s, y.toArray(valWithColorArray));
                }
            }

            private void forceMinorTicks(double numMinors)
            {
                double[] majorTicks = chart.xAxis().getTicks();
                if (majorTicks.Length < 2)
                    return;

                // Minor ticks are spaced by the first major tick gap divided by numMinors, and a
                // "-" label is placed that far before each major index.
                double adjustment = ((majorTicks[1] - majorTicks[0])) / numMinors;
                for (int ii = 0; ii < majorTicks.Length; ++ii)
                    chart.xAxis().addLabel(ii - adjustment, "-");
            }

            /// <summary>
            /// Creates the bar layers for the given x axis if none exist yet.
            /// </summary>
            /// <param name="newChart">The chart to add the layers to</param>
            /// <param name="order">An Integer object that represents the current maximum order</param>
            /// <param name="x_axis">An Axis object</param>
            /// <param name="numColorSets">The number of bar layers to create</param>
            private void loadBarLayer(ChartDirector.XYChart newChart, int order,
                ChartDirector.Axis x_axis, int numColorSets)
            {

                if (x_axis == newChart.xAxis())
                {
                    // Layers are created only once per x axis; later calls reuse the layers
                    // already registered on the base driver.
                    if (baseDriver.getBarLayersX0().size() < 1)
                    {
                        for (int barIndex = 0; barIndex < numColorSets; ++barIndex)
                        {
                            //Create a Chart Director BarLayer object
                            ChartDirector.BarLayer newBarLayer0 = newChart.addBarLayer2(combineMethod);
                            newBarLayer0.setMinLabelSize(0);
                            newBarLayer0.setBorderColor(ChartDirector.Chart.Transparent);
                            baseDriver.addBarLayerX0(order, newBarLayer0);
                        }
                    }
                    barLayers = baseDriver.getBarLayersX0();
                }
                else
                {
                    if (baseDriver.getBarLayerX1().size() < 1)
                    {
                        for (int i = 0; i < numColorSets; ++i)
                        {
                            //Create a Chart Director BarLayer object
                            ChartDirector.BarLayer newBarLayer1 = newChart.addBarLayer2(combineMethod);
                            newBarLayer1.setMinLabelSize(0);
                            newBarLayer1.setBorderColor(ChartDirector.Chart.Transparent);
                            baseDriver.addBarLayerX1(order, newBarLayer1);
                        }
                    }
                    barLayers = baseDriver.getBarLayerX1();
                }

            }

            // Create a bar layer for a single series
            private void createSeriesBarLayer(ChartML chartML, ArrayList listLegendKeys, int seriesIdx)
            {
                CDBarGraphDriver.ColorSetSeries colorSeries = this.csd.getSeries(seriesIdx);
                ChartDirector.BarLayer borderLayer = null;

                // Create a bar layer and error bar layer for each color set in this series
                for (int ii = 0; ii < colorSeries.getNumColorSets(); ++ii)
                {
                    CDBarGraphDriver.ColorSet cs = colorSeries.getColorSet(ii);

                    // Get the bar layer for the color set
                    if (ii == 0)
                        borderLayer = (ChartDirector.BarLayer)barLayers.get(0);
                    ChartDirector.BarLayer barLayer = (ChartDirector.BarLayer)barLayers.get(ii);

                    // Add the dataset with the values and colors to the bar layer
                    ChartDirector.DataSet cdDataSet = barLayer.addDataSet(cs.getValues());
                    CDXYChartDriver.SeriesColorFormatting scf = cs.getFormatting();
                    var rbs = new CDBarGraphDriver.RenderedBarSeries(cdDataSet, scf, barLayer);
                    rbs.values = org.apache.commons.lang3.ArrayUtils.toObject(cs.getValues());
                    renderedBars.add(rbs);
                    if (this.yAxis == this.chart.yAxis2())
                        cdDataSet.setUseYAxis2();
                    if (chartML.hasLegend() && !chartML.getLegend().isEntryDeleted(dstDataSet.getSeriesOrder(seriesIdx)))
                        cdDataSet.setDataName(colorSeries.getSeriesTitle());

                    cdDataSet.setDataColor(CDBarGraphDriver.ColorSet.getFormatting(cs).fillColor, scf.outlineFillColor);
                    borderLayer.setBorderColor(scf.outlineFillColor, ChartDirector.Chart.flatBorder(scf.outlineWidth));

                    if (chartML.hasLegend() && !chartML.getLegend().isEntryDeleted(dstDataSet.getSeriesOrder(seriesIdx)))
                        listLegendKeys.add(new CDBarGraphDriver.LegendKeyData(scf.legendColor, colorSeries.getSeriesTitle()));

                    // We do not want to draw the legend as we are processing stacked bar graph layers.
                    // We will end drawing it after the loops.
                    borderLayer.setLegend(ChartDirector.Chart.NoLegend);
                }

                // Only add the error bar layer once no matter how many color sets there are
                if (dstDataSet.hasErrorBars() && borderLayer != null)
                {
                    // The error bar aligns with the most recently added dataset in the first
                    // layer, clamped to 0 when it has none.
                    int dataSetIndex = java.lang.Math.max(borderLayer.getDataSetCount() - 1, 0); // Stacked Error Bar Layer has all the sets in one layer
                    double dpiScaleFactor = (double)baseDriver.baseDriver.getDpiScaleFactor();
                    // The Error Bar Layer needs the X axis value and the Y axis value on the same coordinate system. This is a problem because Mixed Stacked,
                    // Lines, and Bars have the Y value axis as either stacked for the bars, or a generated accumulated value in the dataSet for the Lines, therefore
                    // we have to use the stacked values for the Error Bars as well, because using the normal Y values wouldn't match the graphs and errorBars as
                    // could be the case when a negative stacked value is involved.
                    if ("stacked".Equals(graph.getBarProps().getGroupingMode()))
                        addErrorBarLayer(chart, dstDataSet.getMinOrder(), dpiScaleFactor, dstDataSet.getStackedSeriesYValsP(seriesIdx),
                                borderLayer, dataSetIndex, CDUtils.toPrimitive(dstDataSet.getSeriesErrUp(dataSetIndex)), CDUtils.toPrimitive(dstDataSet.getSeriesErrDown(dataSetIndex)));
                    else
                        addErrorBarLayer(chart, dstDataSet.getMinOrder(), dpiScaleFactor,dstDataSet.getSeriesYValsP(seriesIdx),
                                borderLayer, dataSetIndex, CDUtils.toPrimitive(dstDataSet.getSeriesErrUps()), CDUtils.toPrimitive(dstDataSet.getSeriesErrDowns()));
                }
            }


            public virtual bool hasNegatives()
            {
                return (dstDataSet.getMinVal() < 0);
            }


            public override void generateDataSets(int gdsIndex)
            {
                // We actually fetch the dataset in the constructor so we can do some initialization based upon its
                // contents. That is OK because the dataset won't change.

                if (gdsIndex < 0 || gdsIndex > baseDriver.getBaseDriver().getChartDataSet().graphs().size() - 1)
                {
                    TRAP.trap();
                    log.fatal("gdsIndex out of bounds. gdsIndex: " + gdsIndex + " GDS.length: " + baseDriver.getBaseDriver().getChartDataSet().graphs().size());
                }

                IGraphDataSet gds = (IGraphDataSet)baseDriver.getBaseDriver().getChartDataSet().graphs().get(gdsIndex);
                dstDataSet = new CDDataSetTools.XYCategoryGraphDataSet(gds);
                baseDriver.addDataSet(dstDataSet);
            }


            public override void adjustAfterPackPlotArea()
            {
                var chart = baseDriver.getChart();
                ChartML chartML = baseDriver.getBaseDriver().getChartML();
                int dpi = baseDriver.getBaseDriver().getDPI();
                // apply these both to x & y and things like error bars line width
                double dpiScaleFactor = (double)(dpi / 96.0);

                bool isHorizBar = "bar".Equals(graph.getBarProps().getBarDir());
                // calculate the barGap and barShift
                double gapW = graph.getBarProps().getOverlap() / 100.0;  //overlap
                double widW = graph.getBarProps().getGapWidth() / 100.0;  //gap width
                int numSer = dstDataSet.getNumSeries();
                // Width taken by a cluster in bar units; 3 series with 25% overlap give 3 - 2*0.25
                // = 2.5.
                double size = numSer - (numSer - 1) * gapW;
                // The gap share of a cluster; gap width 150% with size 2.5 gives 1.5 / 4.0 =
                // 0.375.
                double barGap = widW / (widW + size);

                Iterator layerIter = this.barLayers.iterator();
                while (layerIter.hasNext())
                {
                    ChartDirector.BarLayer layer = (ChartDirector.BarLayer)layerIter.next();
                    layer.setBarGap(barGap);
                    layer.setOverlapRatio(gapW, false);
                }
                Iterator errIter = this.errBarLayers.iterator();
                while (errIter.hasNext())
                {
                    CDBarGraphDriver.ErrBarLayer eLayer = (CDBarGraphDriver.ErrBarLayer)errIter.next();
                    // Each error bar is sized to 80% of one series' slot so the whiskers stay
                    // narrower than their bar.
                    double dataGap = (1 - barGap) / numSer;
                    eLayer.errBarLayer.setDataGap(1 - dataGap * 0.8);
                    eLayer.alignLayer();
                }

                java.lang.Integer dataLabelXTextWidth = null;
                if (chart.xAxis().getTicks().Length > 0 && !isHorizBar)
                {
                    int xChartSize = chart.getPlotArea().getWidth();
                    int xNumCats = chart.xAxis().getTicks().Length;
                    int xTemp;
                    // getTicks().Length is never -1, so the width is always plot width divided by
                    // tick count.
                    if (xNumCats == -1)
                        xTemp = -xChartSize;
                    else
                        xTemp = xChartSize / xNumCats;

                    dataLabelXTextWidth = java.lang.Integer.valueOf(xTemp);

                    double extraSpacing = 1.02;
                    if (SystemWrapper.isJSharp())
                        dataLabelXTextWidth = java.lang.Integer.valueOf((int)(dataLabelXTextWidth.intValue() * extraSpacing));
                }

                // Create a delegate to determine which collection of array we're using and how to access the
                //  data from it.
                //
                CDBarGraphDriver.CategoryLabels categoryLabels = new CDBarGraphDriver.CategoryLabels(this);

                // Apply the data labels for each data point, if necessary
                //
                ChartDirector.TextBox dataLabelTestbox = chart.addText(-9999, -9999, "");
                if (doVaryColorsOneSer)
                {
                    DataLabelProps dataLabelProps;
                    if (graph.getDataLabelOverrides().size() > 0)
                        dataLabelProps = (DataLabelProps)graph.getDataLabelOverrides().get(0);
                    else
                        dataLabelProps = graph.getDataLabelProps();

                    ChartDirector.BarLayer layer = (ChartDirector.BarLayer)barLayers.get(0);
                    for (int dataSetIdx = 0; dataSetIdx < layer.getDataSetCount(); ++dataSetIdx)
                    {
                        for (int pointIdx = 0; pointIdx < arrValues.Length; ++pointIdx)
                        {
                            if (layer.getDataSet(dataSetIdx).getValue(pointIdx) == ChartDirector.Chart.NoValue)
                                continue;

                            DataLabelApplicator.applyDataLabelProps(
                                graph, yAxis, layer, chart, dataSetIdx, pointIdx,
                                arrValues[pointIdx], dstDataSet.getSeries(0),
                                categoryLabels.get(pointIdx), chartML.getXYChartProps(), (dataLabelProps != null ? dataLabelProps.getPointLabelProps(pointIdx) : null),
                                dataLabelXTextWidth, dpiScaleFactor, isHorizBar, dataLabelTestbox, baseDriver.getBaseDriver(), (dataLabelProps != null ? dataLabelProps.getTextProperties() : null));
                        }
                    }
                }
                else
                {
                    for (int seriesIdx = 0; seriesIdx < csd.getNumSeries(); ++seriesIdx)
                    {
                        CDBarGraphDriver.ColorSetSeries colorSeries = this.csd.getSeries(seriesIdx);

                        DataLabelProps dataLabelProps;
                        if (graph.getDataLabelOverrides().size() > seriesIdx)
                            dataLabelProps = (DataLabelProps)graph.getDataLabelOverrides().get(seriesIdx);
                        else
                            dataLabelProps = graph.getDataLabelProps();
                    
                        for (int csIdx = 0; csIdx < colorSeries.getNumColorSets(); ++csIdx)
                        {
                            CDBarGraphDriver.ColorSet cs = colorSeries.getColorSet(csIdx);
                            ChartDirector.BarLayer layer = (ChartDirector.BarLayer)barLayers.get(csIdx);
                            int dataSetIdx;
                            // Dataset order inside a layer was reversed for horizontal orientation
                            // in addLayers, so the index is mirrored to find the right series.
                            if (graph.getBarProps().isBarOrientation())
                                dataSetIdx = csd.getNumSeries() - seriesIdx - 1;
                            else
                                dataSetIdx = seriesIdx;
                            ChartDirector.DataSet dataSet = layer.getDataSet(dataSetIdx);

                            double[] vals = cs.getValues();
                            // plotIdx counts drawn points only; category labels are indexed by
                            // the point position, since empty values keep their category slot.
                            int plotIdx = 0; // We count the number of non - null "plot" points so we can set them properly for the data label options.
                            for (int pointIdx = 0; pointIdx < vals.Length; ++pointIdx)
                            {
                                if (dataSet.getValue(pointIdx) == ChartDirector.Chart.NoValue)
                                    continue;

                                // This is a data point where an explicit point has not been set, but the bar layer won't draw
                                // a bar for it so we don't need to worry about setting a data label on it. Other chart types where
                                // the category has been merged will still have to take this into account.
                                if (vals[pointIdx] == ChartDirector.Chart.NoValue)
                                    continue;
                                
                                DataLabelApplicator.applyDataLabelProps(graph,
                                    yAxis, layer, chart, dataSetIdx, pointIdx,
                                    vals[pointIdx], dstDataSet.getSeries(seriesIdx),
                                    categoryLabels.get(pointIdx), chartML.getXYChartProps(), (dataLabelProps != null ? dataLabelProps.getPointLabelProps(pointIdx) : null),
                                    dataLabelXTextWidth, dpiScaleFactor, isHorizBar, dataLabelTestbox, baseDriver.getBaseDriver(), (dataLabelProps != null ? dataLabelProps.getTextProperties() : null));
                                ++plotIdx;
                            }
                        }
                    }
                }

                // Category type 2 gets a minor tick halfway between majors.
                if (dstDataSet.getCategoryType() == ChartColumnMetaData.DATA_TYPE_STRING)
                    forceMinorTicks(2.0D);

                // Now that our series are positioned we can apply the fills
                this.applyPostLayoutFills();
            }

            private void applyPostLayoutFills()
            {
                Iterator rbsIter = this.renderedBars.iterator();
                while (rbsIter.hasNext())
                {
                    CDBarGraphDriver.RenderedBarSeries rbs = (CDBarGraphDriver.RenderedBarSeries)rbsIter.next();
                    // Now apply the fills that need the full image
                    this.applyBarSeriesFill(rbs);
                }
            }

            private void applyBarSeriesFill(RenderedBarSeries rbs)
            {
                if (rbs.format.shapeFill == null)
                    return;
                var rect = baseDriver.getPlotAreaRectangle();
                //setup bordering region
                rect.height = rect.y + rect.height - rbs.getMaxRenderedYCoordinate();
                rect.y = rbs.getMaxRenderedYCoordinate();
                // Now that we arent building an image, we cant let createFill set these for us so we
                // have to explicitly set them
                int fillColor = this.baseDriver.createFill(rbs.format.shapeFill, rect).intValue();
                if (rbs.format.lineFill != null)
                {
                    int borderColor = baseDriver.createFill(rbs.format.lineFill, rect).intValue();
                    rbs.cdDataSet.setDataColor(fillColor, borderColor);
                }
                else
                    rbs.cdDataSet.setDataColor(fillColor);
            }


            // Not sure these classes really merit an Object, but it simplifies the if/else logic to create and populate it
            internal class ColorSet : java.lang.Object
            {
                internal double[] values;
                private CDXYChartDriver.SeriesColorFormatting formatting;

                public virtual double[] getValues()
                {
                    return this.values;
                }

                internal static CDXYChartDriver.SeriesColorFormatting getFormatting(CDBarGraphDriver.ColorSet a)
                {
                    return a.formatting;
                }

                public ColorSet(CDXYChartDriver.SeriesColorFormatting formatting, int arraySize)
                {
                    this.formatting = formatting;
                    this.values = new double[arraySize];
                    // Every slot starts as NoValue so a set only draws bars at indexes later given
                    // a value.
                    for (int ii = 0; ii < this.values.Length; ++ii)
                        this.values[ii] = ChartDirector.Chart.NoValue;
                }

                public virtual void setValue(int pos, double value)
                {
                    this.values[pos] = value;
                }

                public virtual int getFillColor()
                {
                    return formatting.fillColor;
                }

                public virtual CDXYChartDriver.SeriesColorFormatting getFormatting()
                {
                    return this.formatting;
                }
            }

            internal class ColorSetSeries : java.lang.Object
            {
                private ArrayList listColorSet;
                private string title;


                public virtual int getNumColorSets()
                {
                    return this.listColorSet.size();
                }

                public virtual CDBarGraphDriver.ColorSet getColorSet(int i)
                {
                    return (CDBarGraphDriver.ColorSet)this.listColorSet.get(i);
                }

                public virtual string getSeriesTitle()
                {
                    return this.title;
                }

                public ColorSetSeries(ArrayList colorSet, string title)
                {
                    this.listColorSet = colorSet;
                    this.title = title;
                }

                internal static ArrayList getListColorSet(CDBarGraphDriver.ColorSetSeries a)
                {
                    return a.listColorSet;
                }
            }

            internal class ColorSetData : java.lang.Object
            {
                private ArrayList listColorSetSeries = new ArrayList();
                private int numColorSets;

                public static CDBarGraphDriver.ColorSetData generate(ChartML chartML, CDDataSetTools.XYCategoryGraphDataSet dataSet, CDXYChartDriver driver, Graph graph, XYChartProps xyChartProps)
                {
                    bool initialNull = false;
                    bool otherNull = true;
                    // Create an array for the extra colors that we have to associate with the explicit yValues
                    ArrayList extraColors = new ArrayList();

                    ArrayList seriesValList = dataSet.getSeriesYVals();
                    for (int seriesIdx = 0; seriesIdx < seriesValList.size(); ++seriesIdx)
                    {
                        CDDataSetTools.ValWithColor[] valArray = (CDDataSetTools.ValWithColor[])seriesValList.get(seriesIdx);
                        for (int valIdx = 0; valIdx < valArray.Length; ++valIdx)
                        {
                            CDDataSetTools.ValWithColor val = valArray[valIdx];
                            if (val == null) // This is actually valid if plot points go NULL across the columns
                                continue;

                            if (val.color == null)
                            {
                                // We have a null custom color on one of the yValues, we need an extra bar for it.
                                initialNull = true;
                                continue;
                            }

                            otherNull = false;

                            // If the same custom color is not already assigned to the extra colors
                            // then we assign it
                            //
                            bool dup = false;
                            Iterator iter = extraColors.iterator();
                            while (iter.hasNext())
                            { 
                                java.lang.Integer extraColor = (java.lang.Integer)iter.next();
                                if (extraColor.intValue() == val.color.intValue())
                                {
                                    dup = true;
                                    break;
                                }
                            }

                            if (dup)
                                continue;

                            extraColors.add(val.color);
                        }
                    }

                    // One extra bar layer is for the initial background of nulls.
                    int numColorSets = extraColors.size() + (initialNull == false ? 0 : 1);

                    ArrayList listSeries = new ArrayList();
                    bool invertIfNeg = false;
                    int invertedInset = 0;
                    for (int seriesIdx = 0; seriesIdx < dataSet.getSeriesYVals().size(); ++seriesIdx)
                    {
                        int colorSeriesSize = numColorSets;
                        bool invert = graph.getBarProps().invertIfNegative(seriesIdx);
                        if (invert)
                        {
                            invertIfNeg = true;
                            invertedInset = 1;
                            // An inverting series needs two more sets than the extra colours
                            // (default and inverted) when uncoloured points exist, and none
                            // otherwise; for 2 extra colours with nulls that is 4 sets.
                            colorSeriesSize = extraColors.size() + (initialNull != false ? 2 : 0);
                        }

                        CDDataSetTools.ValWithColor[] seriesYValArray = (CDDataSetTools.ValWithColor[])dataSet.getSeriesYVals().get(seriesIdx);
                        CDXYChartDriver.SeriesColorFormatting newFormatting = driver.getSeriesFormatting(dataSet.getSeriesOrder(seriesIdx));

                        // Overlay the fill color onto the formatting from the color palette
                        java.lang.Integer fillColor = (java.lang.Integer)dataSet.getSeriesFillColors().get(seriesIdx);
                        if (fillColor != null)
                        {
                            newFormatting.fillColor = fillColor.intValue();
                            newFormatting.shapeFill = SolidFill.createFromRgbInt(fillColor.intValue());
                        }
                        else if (graph.getSeriesShapeOverride(seriesIdx) != null)
                        {
                            // ShapeProps has potential to set both the fill and the outline fill, which we don't need at that level
                            ShapeProps shapeProps = graph.getSeriesShapeOverride(seriesIdx);
                            if (shapeProps != null) // We checked above, but to be safe
                            {
                                newFormatting.shapeFill = shapeProps.getFill();
                                if (shapeProps.getOutlineProps() != null)
                                    newFormatting.lineFill = shapeProps.getOutlineProps().getFill();
                            }
                        }

                        if (newFormatting.shapeFill != null)
                            newFormatting.setColor(driver.createFill(newFormatting.shapeFill, driver.getPlotAreaRectangle()).intValue());

                        CDXYChartDriver.SeriesColorFormatting negativeFormatting = new CDXYChartDriver.SeriesColorFormatting();
                        if (invert)
                        {
                            //we must use fillColorF when the outlineFillColor remains unset
                            negativeFormatting.setColor(graph.getBarProps().getInvertFill(seriesIdx));
                        }

                        ArrayList listColorSets = new ArrayList(colorSeriesSize);
                        for (int ll = 0; ll < colorSeriesSize; ++ll)
                        {
                            if (initialNull == true)
                            {
                                if (ll == 0)
                                {	// The first color set is for all the initial null data points so we just basically
                                    // add something that has the correct sizing, and the color isn't used.
                                    listColorSets.add(new CDBarGraphDriver.ColorSet(newFormatting, seriesYValArray.Length));
                                    continue;
                                }
                                else if (invert && ll == 1)
                                {   // the second is for the series that have their bars inverted
                                    listColorSets.add(new CDBarGraphDriver.ColorSet(negativeFormatting, seriesYValArray.Length));
                                    continue;
                                }
                                else
                                {
                                    java.lang.Integer extraColor = (java.lang.Integer)extraColors.get(ll - (invert ? 2 : 1));
                                    CDXYChartDriver.SeriesColorFormatting cf = new CDXYChartDriver.SeriesColorFormatting();
                                    cf.fillColor = extraColor.intValue();
                                    listColorSets.add(new CDBarGraphDriver.ColorSet(cf, seriesYValArray.Length));
                                }
                            }
                            else
                            {
                                java.lang.Integer extraColor = (java.lang.Integer)extraColors.get(ll);
                                CDXYChartDriver.SeriesColorFormatting cf = new CDXYChartDriver.SeriesColorFormatting();
                                cf.fillColor = extraColor.intValue();
                                listColorSets.add(new CDBarGraphDriver.ColorSet(cf, seriesYValArray.Length));
                            }
                        }
                        // The rest of the indices are for each bar where there is a custom color
                        for (int valIdx = 0; valIdx < seriesYValArray.Length; ++valIdx)
                        {

                            if (seriesYValArray[valIdx] == null) // This is actually valid if plot points go NULL across the columns
                                continue;
                            if (seriesYValArray[valIdx].val == null)    // This is actually valid if plot points go NULL across the columns
                                continue;

                            // Determine if the current value is negative and needs to have it's bar color inverted
                            double testValue = 0.0;
                            if (xyChartProps != null)
                            {
                                // Bars are judged negative against the value axis crossing point
                                // when one is set, otherwise against zero; a value of -1 with
                                // crossesAt -5 is not inverted.
                                if ("left".Equals(dataSet.getyAxSide().ToLower()) && xyChartProps.getVertAxLeft().hasCrossesAt())
                                    testValue = xyChartProps.getVertAxLeft().getCrossesAt();
                                else if ("right".Equals(dataSet.getyAxSide().ToLower()) && xyChartProps.getVertAxRight().hasCrossesAt())
                                    testValue = xyChartProps.getVertAxRight().getCrossesAt();
                            }
                            bool useNegative = (invert && (seriesYValArray[valIdx].val.doubleValue() < testValue)) ? true : false;

                            // In order to force negative bars to pull from the invertIfNegativeCS GraphicsElement to
                            // set the color we need to let one of the ColorSets known that the value is negative and needs to
                            // have that inverted color. We have a separate default negative color, the array value is still positive though
                            // and will have the same bar height as any other matching positive BarValue
                            for (int ii = 0; ii < listColorSets.size(); ++ii)
                            {
                                CDBarGraphDriver.ColorSet cs = (CDBarGraphDriver.ColorSet)listColorSets.get(ii);

                                // If the starting index is a negative value then we don't want to also modify the default or 
                                // explicit colors the user has set because they belong together and need to have their
                                // relationship maintained.
                                if ((ii == 0) && useNegative)
                                    continue;

                                // A negative, uncoloured value goes into the inverted set (index
                                // 1) instead of set 0, so its bar is drawn in the invert fill
                                // while keeping its positive-looking height from the same value.
                                if ((initialNull == true) && ii == 1 && seriesYValArray[valIdx].color == null && useNegative == true)
                                {
                                    // This is the second ColorSet generated in the case where there is at least one custom color being used
                                    // in this series, and we're currently processing the series where all values are null. We've already
                                    // set the all custom color fills to null, so we check that we haven't already overwritten the array values.
                                    // Since the others are all explicitly colored, we don't need to protect any excplicit color layers.

                                    // We have one or more inverted values, but we aren't using any explicit color values
                                    invertedInset = 0;
                                    cs.setValue(valIdx, seriesYValArray[valIdx].val.doubleValue());
                                }
                                else
                                {
                                    // Uses the logic of checking take away the logic of the colorSets index that should enter.
                                    // This checks if the index has already been assigned a value, and only overwites it if it is of the same type(color)
                                    // as the first overwritten element.
                                    bool countChecker = ((initialNull == true && ii == 0 && seriesYValArray[valIdx].color == null) ||
                                                         ((seriesYValArray[valIdx].color != null) &&
                                                         CDBarGraphDriver.ColorSet.getFormatting(cs).fillColor == seriesYValArray[valIdx].color.intValue()));
                                    if (countChecker)
                                        cs.setValue(valIdx, seriesYValArray[valIdx].val.doubleValue());
                                }
                            }
                        }

                        CDBarGraphDriver.ColorSetSeries colorSetSeries = new CDBarGraphDriver.ColorSetSeries(listColorSets, (string)dataSet.getSeriesTitles().get(seriesIdx));
                        listSeries.add(colorSetSeries);
                    }

                    // This is a one off length of series: if you have more than one invert in a serieses's bars,
                    // you also have more than one series, we can just kill any others by removing the second item in the array.
                    if (invertIfNeg && invertedInset == 1)
                    {
                        for (int seriesIdx = 0; seriesIdx < listSeries.size(); ++seriesIdx)
                            CDBarGraphDriver.ColorSetData.removeSecondColorSet((CDBarGraphDriver.ColorSetSeries)listSeries.get(seriesIdx));
                    }

                    // In the case of series with null values we must fix the number of color sets to only one actual
                    // numbercolor set to avoid the error bars from being dismissed.
                    int colorSetSize = (listSeries.size()) > 0 ? CDBarGraphDriver.ColorSetSeries.getListColorSet((CDBarGraphDriver.ColorSetSeries)listSeries.get(0)).size() : numColorSets;
                    return new CDBarGraphDriver.ColorSetData(colorSetSize, listSeries);
                }

                private static void removeSecondColorSet(CDBarGraphDriver.ColorSetSeries colorSetSeries)
                {
                    if (CDBarGraphDriver.ColorSetSeries.getListColorSet(colorSetSeries).size() > 1)
                        CDBarGraphDriver.ColorSetSeries.getListColorSet(colorSetSeries).remove(1);
                }


                public ColorSetData(int colorSetSize, ArrayList cS)
                {
                    this.numColorSets = colorSetSize;
                    this.listColorSetSeries = cS;
                }
                
                public virtual int getNumColorSets()
                {
                    return this.numColorSets;
                }

                public virtual int getNumSeries()
                {
                    return this.listColorSetSeries.size();
                }

                public virtual CDBarGraphDriver.ColorSetSeries getSeries(int i)
                {
                    return (CDBarGraphDriver.ColorSetSeries)this.listColorSetSeries.get(i);
                }
            }

            internal class LegendKeyData : java.lang.Object
            {
                public int color;
                public string title;

                public LegendKeyData(int c, string t)
                {
                    this.color = c;
                    this.title = t;
                }
            }

            internal class ErrBarLayer : java.lang.Object
            {
                internal ChartDirector.BoxWhiskerLayer errBarLayer;
                private ChartDirector.BarLayer barLayer;
                private int dataSet;

                public ErrBarLayer(ChartDirector.BoxWhiskerLayer errBar, ChartDirector.BarLayer bar, int ds)
                {
                    this.errBarLayer = errBar;
                    this.barLayer = bar;
                    this.dataSet = ds;
                }

                public virtual void alignLayer()
                {
                    errBarLayer.alignLayer(barLayer, this.dataSet);
                }
            }

            internal class CategoryLabels : java.lang.Object
            {
                internal string[] stringArray;
                internal IxriZa[] dateArry;
                internal double[] dblArry;
                internal CDBarGraphDriver driver;

                internal CategoryLabels(CDBarGraphDriver driver)
                {
                    this.driver = driver;
                    this.stringArray = driver.xValsStrArr;
                    this.dateArry = driver.xValsDateArr;
                    this.dblArry = driver.xValsDblArr;
                }

                /// <summary>
                /// Date labels take precedence over numbers, then strings; the index must be within
                /// the category count.
                /// </summary>
                internal virtual object get(int x)
                {
                    if (dateArry != null)
                    {
                        return dateArry[x];
                    }
                    if (dblArry != null)
                    {
                        return java.lang.Double.valueOf(dblArry[x]);
                    }
                    return stringArray[x];
                }
            }

            internal class RenderedBarSeries : java.lang.Object
            {
                public ChartDirector.DataSet cdDataSet;
                public CDXYChartDriver.SeriesColorFormatting format;
                private ChartDirector.BarLayer layer;
                public java.lang.Double[] values;

                public RenderedBarSeries(ChartDirector.DataSet cdDataSet, CDXYChartDriver.SeriesColorFormatting format, ChartDirector.BarLayer layer)
                {
                    this.cdDataSet = cdDataSet;
                    this.format = format;
                    this.layer = layer;
                }

                public virtual double getMaxRenderedYCoordinate()
                {
                    return layer.getYCoor((double)getMaxYDatapoint());
                }

                public virtual double getMaxYDatapoint()
                {
                    // Throws if values is empty, and compares boxed values, so a null value would
                    // fail here.
                    return ((java.lang.Double)java.util.Collections.max(java.util.Arrays.asList(this.values))).doubleValue();
                }
            }
    }
}
