using System;
using System.Collections;
using System.Collections.Generic;

using net.obteren.util.datetime;

namespace net.obteren.chart.chartdirector
{
	/// \brief This is the class that actually does all the work of creating and laying out a line graph. It works closely with (and should not be
	/// separated from) CDBaseChartDriver.
	public class CDLineGraphDriver : CDXYGraphDriver
	{
	        /// <summary>
	        /// log for who made what mistake when.
	        /// </summary>
	        public static net.obteren.env.Logger log;

	        /// <summary>
	        /// Default line width, in pixels at 96 DPI.
	        /// </summary>
	        private const int DEF_LINE_WIDTH_PT = 3;

	        protected internal bool hasDataLabels = false;

	        private ChartDirector.Axis yAxis;

	        private ChartDirector.LineLayer lineLayer;

	        private java.util.List seriesYVals = new java.util.ArrayList();

	        //for x value labels given in terms of strings ("category" in chartML).
	        private string[] xValsStrArr = null;

	        //for x value labels that we derived as dates.
	        private IxriZa[] xValsDateArr = null;

	        private double[] xValsDblArr = null;

	        protected internal ChartDirector.TextBox dataLabelLayerLevel = null;

	        /// <summary>
	        /// stores the error bar layers
	        /// </summary>
	        private java.util.ArrayList errBarLayers = new java.util.ArrayList();

	        //wraps stuff between us and the provider.
	        private CDDataSetTools.XYCategoryGraphDataSet dstDataSet = null;

	        /// <summary>
	        /// Dash patterns by name.
	        /// </summary>
	        internal static int[] sysDot = { 1, 1, 0, 0 };
	        internal static int[] sysDash = { 1, 3, 0, 0 };
	        internal static int[] dash = { 4, 4, 0, 0 };
	        internal static int[] dashDot = { 3, 1, 3, 4 };
	        internal static int[] lgDash = { 3, 8, 0, 0 };
	        internal static int[] lgDashDot = { 3, 1, 3, 8 };

	        internal static java.util.HashMap dashPatterns;

	        public CDLineGraphDriver(net.obteren.chart.chartml.graph.Graph g, CDXYChartDriver cdxycd) : base(g, cdxycd)
	        {
	        }

	        /// \brief function to get the correct dash color
	        ///
	        /// \param i1 color
	        /// \param str dash string
	        /// \param i2 line width
	        /// \param bc BaseChart
	        /// \return the dash line color
	        public virtual int getDashColor(int i1, string str, int i2, ChartDirector.BaseChart bc)
	        {
	                // The name must be a key of dashPatterns; callers check containsKey first,
	                // because an unknown name gives null here and fails on the first index.
	                int[] dashArry = (int[])dashPatterns.get(str);
	                int dash = 0;

	                for (int i = 0; i < 4; i++)
	                {
	                        int t = dashArry[i] * i2;
	                        // Each pattern entry is scaled by the line width and packed into one
	                        // byte of the dash code, first entry lowest. Example: "dash" {4,4,0,0}
	                        // at width 3 gives 12 + 12*256 = 3084. An entry times width above 255
	                        // spills into the next byte.
	                        dash = (int)(dash + t * Math.Pow(16, i * 2));
	                }

	                // The returned value is a dash colour made by the chart, and it is used
	                // wherever a plain colour is accepted.
	                return bc.dashLineColor(i1, dash);
	        }

	        /// \brief
	        /// 
	        /// \param ChartDirector_XYChart chart
	        /// \param int order
	        /// \param double dpiFactor
	        /// \param double[] yValues
	        /// \param ChartDirector_LineLayer lineLayer
	        /// \param int dataSetIndex
	        /// \param double[] errUps
	        /// \param double[] errDowns
	        private void addErrorBarLayer(ChartDirector.XYChart chart, int order, double dpiFactor, double[] yValues, ChartDirector.LineLayer lineLayer, int dataSetIndex, double[] errUps, double[] errDowns)
	        {
	                //http://www.advsofteng.com/doc/cdchartcsref/boxwhiskerlayer_adderrorbars.htm
	                //add chart layer
	                ChartDirector.BoxWhiskerLayer boxWhiskerLayer = chart.addBoxWhiskerLayer(null, null, new ChartDirector.ArrayMath(yValues).add(errUps).result(), new ChartDirector.ArrayMath(yValues).sub(errDowns).result(), null, unchecked((int)0xff000000), 0);

	                boxWhiskerLayer.setDataGap(0.8);

	                //Add the error bar layer
	                errBarLayers.add(new ErrBarLayer(boxWhiskerLayer, lineLayer, dataSetIndex));
	                //For the 'tick': the line will cut across the tick, so the color of tick should
	                //be drawn before the line.
	                baseDriver.addOrderedLayer((float)(order - 0.5), boxWhiskerLayer);
	                boxWhiskerLayer.setLineWidth(baseDriver.twipsToPx(15));
	        }

	        /// \brief
	        /// 
	        /// \param int i
	        public override void  generateDataSets(int i)
	        {
	                net.obteren.chart.datasource.IGraphDataSet gds = (net.obteren.chart.datasource.IGraphDataSet)baseDriver.getBaseDriver().getChartDataSet().graphs().get(i);
	                dstDataSet = new CDDataSetTools.XYCategoryGraphDataSet(gds);
	                baseDriver.addDataSet(dstDataSet);
	        }

	        /// \brief
	        /// 
	        /// \throws net.obteren.format.TemplateParseException
	        public override void  addLayers()
	        {
	                //Get references to objects that we use repeatedly:
	                ChartDirector.XYChart chart = baseDriver.getChart();
	                net.obteren.chart.chartml.ChartML chartML = baseDriver.getBaseDriver().getChartML();
	                int dpi = baseDriver.getBaseDriver().getDPI();
	                double dpiFactor = (double)(dpi / (double)96.0f);
	                // For calculating resizing of data lables
	                int mode = 0;// no combining
	                System.String groupingmode = graph.getLineProps().getGroupingMode();

	                if ("stacked".Equals(groupingmode))
	                {
	                        mode = ChartDirector.Chart.Stack; // Stacking combine method
	                }

	                //The axis of the graph
	                yAxis = "right".Equals(dstDataSet.getyAxSide()) ? chart.yAxis2() : chart.yAxis();
	                yAxis.setLabelFormat("{value}");

	                //Configure the horizontal axis (x axis)
	                if ("between".Equals(chartML.getXYChartProps().getVertAxLeft().getCrossBetween()))
	                        //Center tickness on columns
	                        chart.xAxis().setIndent(true);

	                // Add the line layer
	                lineLayer = chart.addLineLayer2();
	                baseDriver.addOrderedLayer(dstDataSet.getMinOrder(), lineLayer);

	                lineLayer.setDataCombineMethod(mode);
	                //Configure the Layer (line) appearance: Set line thickness (width)
	                int lineWidth = (int)(DEF_LINE_WIDTH_PT * dpiFactor);

	                bool layerMustBeUsed = true;

	                //Now go with settings in LineStyle (if we have anything):
	                if (graph.getLineProps().getLineStyle() != null)
	                {
	                        net.obteren.format.drawingml.shape.ShapeProps sp = graph.getLineProps().getLineStyle();

	                        if (sp.getOutlineProps() != null && sp.getOutlineProps().getWidthTwips() == 0)
	                        { // no line
	                                layerMustBeUsed = false;
	                                lineLayer.setLineWidth(0); // no line
	                        }
	                }
	                else
	                {
	                        lineLayer.setLineWidth(lineWidth);
	                }

	                double[] dataArray = new double[]{};
	                java.util.ArrayList categories = dstDataSet.getCategories();
	                java.util.ArrayList sortedCategories = (java.util.ArrayList)categories.clone();
	                java.util.Collections.sort(sortedCategories); // Can't do it to the dsds one.
	                int[] pltIndexArr = dstDataSet.getIndexInOrder();

	                for (int plotIndex = 0; plotIndex < dstDataSet.getNumSeries(); plotIndex++)
	                {

		//! \internal only relevant with many series.
		int selectedIndex = pltIndexArr[plotIndex];

		// Stacked grouping always ends here on the first series, so the stack branches for the
		// scale further down are never reached by this driver when any series exists.
		if (mode == ChartDirector.Chart.Stack) {
			throw new net.obteren.format.TemplateParseException("Stacked line graph not supported.", net.obteren.format.TemplateParseException.TYPE_LIMITATION);
		}

		//AxisX y-values:
		dataArray = dstDataSet.getSeriesYValsP(selectedIndex);

		//Before computing the minimum and maximum of the Y value of the graph, we need to ensure that
		//the manual clipping applied earlier has effect to the min and max calculation. 

		if (categories.size() > 0 && categories.get(0) is IxriZa) {
			double minClipValue = chartML.getXYChartProps().getMinHorzAxis();
			double maxClipValue = chartML.getXYChartProps().getMaxHorzAxis();

			java.util.ArrayList clippedCategories = new java.util.ArrayList();
			java.util.ArrayList clippedDataArray = new java.util.ArrayList();


			//find all data points which are over the min chartml value
			for (int i = 0; i < categories.size(); i++)
			{

				IxriZa timeEl = (IxriZa)categories.get(i);
				// Dates are compared as spreadsheet serial numbers, the same unit as the chartML
				// axis limits.
				double timeVal = (double)timeEl.getExcelDatetime(true);

				// Both limits are inclusive: a point exactly on the minimum or maximum stays.
				if (timeVal < minClipValue || timeVal > maxClipValue) {
					continue;
				}

				clippedCategories.add(timeEl);
				clippedDataArray.add(java.lang.Double.valueOf(dataArray[i]));
			}

			//remap the ordering (back to ChartML), so that non-chronologic observances can be placed in the appropriate bins.

			sortedCategories = (java.util.ArrayList)clippedCategories.clone();
			// The kept points are sorted into chronological order; each value is written at the
			// position its date takes in that order.
			java.util.Collections.sort(sortedCategories);

			double[] modDataArr = new double[clippedDataArray.size()];
			bool[] slotTaken = new bool[clippedDataArray.size()];
			// for all data available
			for (int i = 0; i < clippedDataArray.size(); i++) {

				// indexOf finds the first equal date; if two categories share a date, the later
				// value takes the next free slot of that date.
				int targetIndex = sortedCategories.indexOf(
						clippedCategories.get(i)
						);
				while (slotTaken[targetIndex])
					targetIndex++;
				slotTaken[targetIndex] = true;
				// if its a chartML null, set to zero (as ChartDirector dont support nulls)
				if (((java.lang.Double)clippedDataArray.get(i)).doubleValue() == ChartDirector.Chart.NoValue) {
					modDataArr[targetIndex] = 0;
				} else {
					modDataArr[targetIndex] = ((java.lang.Double)clippedDataArray.get(i)).doubleValue();
				}
			}

			// From here on this series has only the clipped, sorted values; its length can be
			// shorter than the category list.
			dataArray = modDataArr;

		}
		// Kept in series order so that adjustAfterPackPlotArea can read the same values by index
		// as the datasets added to lineLayer.
		seriesYVals.add(dataArray);

		dstDataSet.updateSeries(dataArray, selectedIndex); //lets the dataset note the actual values in the order they are in in the graph.
		ChartDirector.DataSet ld = lineLayer.addDataSet(dataArray);


		// The layer defaults to the left axis; each dataset must be moved to the right one on its
		// own.
		if (yAxis == chart.yAxis2()) {
			ld.setUseYAxis2(); //doing this effectively gives it `"right".Equals(dstDataSet.getyAxSide())` for its axis.
		}

		java.lang.Integer tempLineSize = (java.lang.Integer)dstDataSet.getSeriesLineWeights().get(selectedIndex);
		// Line weights are in twips; a missing, zero or negative weight falls back to the default
		// width, already scaled for DPI. This width also sizes the dash pattern.
		int lineSize = (tempLineSize != null && tempLineSize.intValue() > 0) ? (int)CDUtils.twipsToPx(tempLineSize.intValue(), dpi) : lineWidth;

		if (tempLineSize != null && tempLineSize.intValue() > 0)
			ld.setLineWidth((int)CDUtils.twipsToPx(tempLineSize.intValue(), dpi));

		// Set the legend name
		if (chartML.hasLegend() && ! chartML.getLegend().isEntryDeleted(dstDataSet.getSeriesOrder(selectedIndex)) && layerMustBeUsed)
			ld.setDataName((System.String)dstDataSet.getSeriesTitles().get(selectedIndex));

		java.lang.Integer myColor = (java.lang.Integer)dstDataSet.getSeriesBorderColors().get(selectedIndex);

		//The series border color may be null; then we use the default series color of the base driver.
		int tempbasecolor;


		// The base colour is always looked up, even when a border colour is given, since the
		// series order has to be valid either way.
		tempbasecolor = this.baseDriver.getSeriesFormatting(dstDataSet.getSeriesOrder(selectedIndex)).fillColor;

		int borderColor;
		if (myColor != null)
			borderColor = myColor.intValue();
		else
			borderColor = tempbasecolor;


		String dash = (String)dstDataSet.getSeriesDashes().get(selectedIndex);

		if (dash != null && CDLineGraphDriver.dashPatterns.containsKey(dash))
		{
			// A dashed line takes the dash colour in place of the plain border colour; an unknown
			// dash name keeps a solid line.
			borderColor = getDashColor(borderColor, dash, lineSize, chart);
		}

		ld.setDataColor(borderColor);
		lineLayer.setGapColor(unchecked((int)0xffff0007));

		int fillColor = borderColor; // default to the same as the border

		// The fill colour list can be shorter than the series count; missing entries fall back to
		// the border colour.
		java.lang.Integer tempColor = (dstDataSet.getSeriesFillColors().size() <= selectedIndex) ? null : (java.lang.Integer)dstDataSet.getSeriesFillColors().get(selectedIndex);

		if (tempColor != null)
			fillColor = tempColor.intValue();

		//Format the data point symbol
		configureMarker(chartML, selectedIndex, ld, fillColor);
	                }


	                //flip back the output if it was sorted.
	                if (categories.size() > 0 && categories.get(0) is IxriZa) {
	                        // For date categories the labels must follow the clipped, sorted order
	                        // of the values, not the order from the data set.
	                        categories = sortedCategories;
	                }

	                if (dstDataSet.getCategories().size() > 0)
	                {
	                        switch (dstDataSet.getCategoryType())
	                        {
	                        case ((int)CDUtils.TemporalSubtype.TEXTUAL):
	                                {
	                                        try
	                                        {
	                                                //if we got category strings, use them as the category labels.
	                                                xValsStrArr = (string[])categories.toArray(new string[categories.size()]);
	                                        }
	                                        catch (java.lang.ArrayStoreException)
	                                        {
	                                                //the categories might not all be strings,
	                                                //so we just try and use them as strings after converting them with toStrings.
	                                                if (log.isDebugEnabled())
	                                                        log.debug("Treating non-string data as string data in chart.");
	                                                xValsStrArr = new string[categories.size()];
	                                                for (int i = 0; i < categories.size(); i++)
	                                                {
	                                                        Object dt = categories.get(i);
	                                                        xValsStrArr[i] = (dt != null) ? dt.ToString() : null;
	                                                }
	                                        }
	                                        chart.xAxis().setLabels(xValsStrArr);
	                                        break;
	                                }
	                        case ((int)CDUtils.TemporalSubtype.DATETIME):
	                                {
	                                        // The returned dates are kept so that CategoryLabels
	                                        // can hand dates to the data labels.
	                                        xValsDateArr = applyDateLabels(this, chart, lineLayer, chartML, categories);
	                                        break;
	                                }
	                        case ((int)CDUtils.TemporalSubtype.NUMERIC):
	                                {
	                                        xValsDblArr = new double[categories.size()];
	                                        for (int i = 0; i < xValsDblArr.Length; i++)
	                                                xValsDblArr[i] = ((java.lang.Number)categories.get(i)).doubleValue();
	                                        chart.xAxis().setLabels2(xValsDblArr);
	                                        break;
	                                }
	                        default:
	                                {
	                                        throw new java.lang.RuntimeException("Invalid column type."); //If this happens, we need to check the ds more as it failed to sanitize properly.
	                                }
	                        }
	                }

	                //Configure the vertical (y) axis:
	                CDDataSetTools.XYCategoryGraphDataSetCollection xyCatDataSet = baseDriver.getCategoryDatasets();

	                java.lang.Double minVal = null;
	                java.lang.Double maxVal = null;

	                if (dstDataSet.getCategories().size() > 0)
	                {
	                        // mode is 0 without stacking; this branch counts on Chart.Overlay
	                        // being that same value, or no scale would be set.
	                        if (mode == ChartDirector.Chart.Overlay)
	                        {
	                                minVal = java.lang.Double.valueOf(xyCatDataSet.getMinVal(dstDataSet.getyAxSide()));
	                                maxVal = java.lang.Double.valueOf(xyCatDataSet.getMaxVal(dstDataSet.getyAxSide()));

	                        }
	                        else if (mode == ChartDirector.Chart.Stack)
	                        {
	                                minVal = java.lang.Double.valueOf(xyCatDataSet.getMinValStack(dstDataSet.getyAxSide()));
	                                maxVal = java.lang.Double.valueOf(xyCatDataSet.getMaxValStack(dstDataSet.getyAxSide()));
	                        }
	                }

	                if (minVal != null)
	                {
	                        net.obteren.chart.chartml.Axis vertAx90 = ((yAxis == chart.yAxis()) ? chartML.getXYChartProps().getVertAxLeft() : chartML.getXYChartProps().getVertAxRight());
	                        double[] scaleFactors;
	                        double minorUnit;
	                        if (!vertAx90.hasScaleOverrides())
	                        {
	                                // autoScale returns major unit at [0], minimum at [1] and
	                                // maximum at [2]; the minor unit is a fifth of the major.
	                                // Example: major 20 gives minor ticks every 4.
	                                scaleFactors = AxisScaler.autoScale(maxVal.doubleValue(), minVal.doubleValue());

	                                yAxis.setLinearScale(scaleFactors[1], scaleFactors[2], scaleFactors[0], scaleFactors[0] / (5.0f));
	                                minorUnit = scaleFactors[0] / (5.0f);
	                        }
	                        else
	                        {
	                                scaleFactors = AxisScaler.autoScale(maxVal.doubleValue(), minVal.doubleValue());

	                                double min = scaleFactors[1];
	                                // Each axis override replaces only its own value; the rest
	                                // come from autoScale.
	                                if (vertAx90.hasMinValue())
	                                        min = vertAx90.getMinValue().doubleValue();

	                                double max = scaleFactors[2];
	                                if (vertAx90.hasMaxValue())
	                                        max = vertAx90.getMaxValue().doubleValue();

	                                double majorTicks = scaleFactors[0];
	                                if (vertAx90.hasMajorUnit())
	                                        majorTicks = vertAx90.getMajorUnit().doubleValue();

	                                double minorticks = (double)majorTicks / (5.0f);

	                                if (vertAx90.hasMinorUnit())
	                                        minorticks = vertAx90.getMinorUnit().doubleValue();

	                                yAxis.setLinearScale(min, max, majorTicks, minorticks);
	                                scaleFactors = new double[] { majorTicks, min, max };
	                                minorUnit = minorticks;
	                        }

	                        //Now, add scale to the data (and save these results where other graph types can use them):
	                        java.lang.Double nope = java.lang.Double.valueOf(System.Double.NaN);
	                        // The first entry stands for the x axis, filled with NaN so that the y
	                        // axis scale is the second entry.
	                        baseDriver.getBaseDriver().getCRAxisSet().add(new CRAxis(nope, nope, nope, nope)); //Add a filler (x is invalid this way)

	                        java.lang.Double min90 = java.lang.Double.valueOf(scaleFactors[1]);
	                        java.lang.Double max90 = java.lang.Double.valueOf(scaleFactors[2]);
	                        java.lang.Double major90 = java.lang.Double.valueOf(scaleFactors[0]);
	                        java.lang.Double minor90 = java.lang.Double.valueOf(minorUnit);

	                        // Entries are added every time this runs; nothing here clears earlier
	                        // ones.
	                        baseDriver.getBaseDriver().getCRAxisSet().add(new CRAxis(min90, max90, major90, minor90));
	                }

	                if (xyCatDataSet.isDateBased())
	                {
	                        net.obteren.chart.chartml.Axis horzAxBot = chartML.getXYChartProps().getHorzAxBot();


	                        //Need to turn each element into a WDT (can come in as a Calendar, or even a double).
	                        IxriZa[] someDates = new IxriZa[categories.size()];

	                        for (int i = 0; i < categories.size(); i++)
	                        {
	                                // Categories can come as calendars or numbers, so each one is
	                                // unboxed and parsed to one date type before the axis scale is
	                                // set.
	                                someDates[i] = IxriZa.parse(net.obteren.env.ObterenWrapper.unbox(categories.get(i)));
	                        }


	                        setDateScale(chart, horzAxBot, someDates);
	                }


	                //Apply error bar layers IF they are present in the data
	                if (dstDataSet.hasErrorBars())
	                {
	                        // Only one error bar layer is added, using the values of the last
	                        // series in the loop and dataset index 0. With no series dataArray is
	                        // empty.
	                        addErrorBarLayer(chart, dstDataSet.getMinOrder(), dpiFactor, dataArray, lineLayer, 0, CDUtils.toPrimitive(dstDataSet.getSeriesErrUps()), CDUtils.toPrimitive(dstDataSet.getSeriesErrDowns()));
	                }
	        }

	        /// \brief
	        public override void  setLegendKeyStyle()
	        {
	                ChartDirector.XYChart test = this.baseDriver.getChart();
	                int dpi = baseDriver.getBaseDriver().getDPI();
	                double dpiFactor = (double)(dpi / (double)96);
	                // The legend key is a short wide bar like a line: 30 by 2 pixels at 96 DPI,
	                // scaled for the output DPI.
	                test.getLegend().setKeySize((int)(30 * dpiFactor), (int)(2 * dpiFactor));
	        }

	        /// \brief Compute Overlaps
	        ///
	        /// Compute conflicts with data labels that were "already in place" (as in window taken).
	        ///  This function applies data labels in step with computing conflict with them, here.
	        public override void  adjustAfterPackPlotArea()
	        {
	                ChartDirector.XYChart chart = baseDriver.getChart();
	                net.obteren.chart.chartml.ChartML chartml = baseDriver.getBaseDriver().getChartML();

	                int dpi = baseDriver.getBaseDriver().getDPI();
	                double dpiFactor = (double)(dpi / (double)96);

	                java.lang.Integer binWidth = null;

	                if (chart.xAxis().getTicks().Length > 0)
	                {
	                        int chartWidth = chart.getPlotArea().getWidth();
	                        int ticks = chart.xAxis().getTicks().Length;
	                        // ticks is a Length and is never -1, so the width is the plot width
	                        // split evenly. Example: 600 pixels and 12 ticks gives 50.
	                        int tempvalueary = (ticks != -1) ? chartWidth / ticks : -chartWidth;
	                        binWidth = java.lang.Integer.valueOf(tempvalueary);
	                        double data_label_fudge_factor = 1.02;
	                        if (net.obteren.env.SystemWrapper.isJSharp())
	                                binWidth = java.lang.Integer.valueOf((int)(binWidth.intValue() * data_label_fudge_factor));
	                }


	                // this must be called after the xlabels and ylables are set
	                ChartDirector.TextBox hackME = chart.addText(-9999, -9999, ""); // prime the pump.


	                CDLineGraphDriver.CategoryLabels categoryLabels = new CDLineGraphDriver.CategoryLabels(this);

	                for (int i = 0; i < dstDataSet.getNumSeries(); i++)
	                {
	                        net.obteren.chart.chartml.DataLabelProps dlp;
	                        int selectedIndex = dstDataSet.getIndexInOrder()[i];
	                        // A per-series override is used when there is one at that index;
	                        // otherwise all series share the graph-wide label settings.
	                        if (graph.getDataLabelOverrides().size() > selectedIndex)
	                        {
	                                dlp = (net.obteren.chart.chartml.DataLabelProps)graph.getDataLabelOverrides().get(selectedIndex);
	                        }
	                        else
	                        {
	                                dlp = graph.getDataLabelProps();
	                        }


	                        int k = i;
	                        ChartDirector.DataSet ds = lineLayer.getDataSet(k);

	                        // i is the series index both in seriesYVals and in the datasets of
	                        // lineLayer, since both were filled in the same loop.
	                        double[] inns = (double[])seriesYVals.get(i);

	                        for (int j = 0; j < inns.Length; j++)
	                        {
	                                // Points with no value get no data label.
	                                if (ds.getValue(j) != ChartDirector.Chart.NoValue)
	                                {
	                                        // Each label is placed next to its category label,
	                                        // taken from whichever label array was filled.
	                                        DataLabelApplicator.applyDataLabelProps(graph, yAxis, lineLayer, chart, k, j, inns[j], dstDataSet.getSeries(selectedIndex), categoryLabels.get(j), chartml.getXYChartProps(), dlp != null ? dlp.getPointLabelProps(j) : null, binWidth, dpiFactor, false, hackME, baseDriver.getBaseDriver(), dlp != null ? dlp.getTextProperties() : null);
	                                }
	                        }

	                }

	                for (java.util.Iterator it = errBarLayers.iterator(); it.hasNext(); )
	                {
	                        ErrBarLayer layer = (ErrBarLayer)it.next();
	                        // Error bars are lined up with the line points only here, after the
	                        // plot area is packed, since their x positions depend on the final
	                        // layout.
	                        layer.alignLayer();
	                }

	        }


	        /// <summary>
	        /// a UID key accessor for the current array we are dealing with.
	        /// </summary>
	        internal class CategoryLabels
	        {
	                internal string[] strArry;
	                internal IxriZa[] dateArry;
	                internal double[] dblArry;
	                internal CDLineGraphDriver driver;


	                internal CategoryLabels(CDLineGraphDriver driver)
	                {
	                        this.driver = driver;
	                        // Only one of the three arrays is set by addLayers, depending on the
	                        // category type; the rest stay null.
	                        strArry = this.driver.xValsStrArr;
	                        dateArry = this.driver.xValsDateArr;
	                        dblArry = this.driver.xValsDblArr;
	                }


	                /// <returns>Object</returns>
	                internal virtual object get(int index)
	                {
	                        // Checked in the order date, number, text; with none set, get fails on
	                        // the null text array.
	                        if (dateArry != null)
	                                return dateArry[index];
	                        if (dblArry != null)
	                                return java.lang.Double.valueOf(dblArry[index]);
	                        return strArry[index];
	                }
	        }

	        /// <summary>
	        /// Ties an error bar layer to the line dataset it must follow, so that it can be
	        /// aligned after layout.
	        /// </summary>
	        private class ErrBarLayer
	        {
	                private ChartDirector.BoxWhiskerLayer errBarLayer;
	                private ChartDirector.LineLayer lineLayer;
	                private int dataSet;

	                /// \brief
	                public virtual void  alignLayer()
	                {
	                        errBarLayer.alignLayer(lineLayer, dataSet);
	                }


	                /// \brief
	                /// 
	                /// \param ChartDirector_BoxWhiskerLayer errBarLayer
	                /// \param ChartDirector_LineLayer lineLayer
	                /// \param int dataSet
	                public ErrBarLayer(ChartDirector.BoxWhiskerLayer errBarLayer, ChartDirector.LineLayer lineLayer, int dataSet)
	                {
	                        this.errBarLayer = errBarLayer;
	                        this.lineLayer = lineLayer;
	                        this.dataSet = dataSet;
	                }
	        }

	        static CDLineGraphDriver()
	        {
	                // The dash patterns must be in the map before any driver looks them up by
	                // name.
	                log = net.obteren.env.Logger.getLogger(ikvm.runtime.Util.getClassFromTypeHandle(typeof(CDLineGraphDriver).TypeHandle));
	                dashPatterns = new java.util.HashMap();
	                dashPatterns.put("sysDot", sysDot);
	                dashPatterns.put("sysDash", sysDash);
	                dashPatterns.put("dash", dash);
	                dashPatterns.put("dashDot", dashDot);
	                dashPatterns.put("lgDash", lgDash);
	                dashPatterns.put("lgDashDot", lgDashDot);
	        }

	} // class: CDLineGraphDriver
} // namespace: net.obteren.chart.chartdirector
