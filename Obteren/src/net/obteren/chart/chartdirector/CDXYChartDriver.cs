using net.obteren.chart.chartml;
using net.obteren.chart.chartml.graph;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.format;
using net.obteren.format.drawingml.color;
using net.obteren.format.drawingml.shape;
using net.obteren.format.drawingml.text;
using net.obteren.format.excel;
using net.obteren.util.datetime;
using System;
using System.Collections;
using System.Text;
using XYChart = ChartDirector.XYChart;
using TextBox = ChartDirector.TextBox;
using Layer = ChartDirector.Layer;
using BarLayer = ChartDirector.BarLayer;

namespace net.obteren.chart.chartdirector
{
	/// <summary>
	/// Creates bar/line XY charts based on the ChartML.
	/// </summary>
	public class CDXYChartDriver : CDChartDriver
	{
		/// <summary>
		/// Info on the Left or Right axis.
		/// </summary>
		public class AxisData : java.lang.Object
		{
			private bool valueLabelsDrawn;
			public virtual bool hasValueLabels()
			{
				return  valueLabelsDrawn;
			}
			public virtual void  setHasValueLabels(bool b)
			{
				valueLabelsDrawn = b;
			}
		}


		public virtual CDDriver getBaseDriver()
		{
			return  baseDriver;
		}
		/// <summary> The log we write to.</summary>
		public static Logger log = Logger.getLogger(typeof(CDXYChartDriver));
		/// <summary> bottom axis/left axis</summary>
		private AxisData horzBotAxData = new AxisData();
		/// <summary> left axis/top axis</summary>
		private AxisData vertLeftAxData = new AxisData();
		/// <summary> the bars and lines we are adding to the plot.</summary>
		private CDXYGraphDriver.XYGraphDriverCollection graphDrivers = new CDXYGraphDriver.XYGraphDriverCollection();
		/// <summary> list of layers. Used so we can sort them on z-order, then add them.</summary>
		private java.util.ArrayList layers = new java.util.ArrayList();
		/// <summary> List of BarLayers. These are the first overlays of the cluster.</summary>
		private java.util.ArrayList barLayersX0 = new java.util.ArrayList();
		/// <summary> List of second BarLayers. These are the second overlays of the cluster.</summary>
		private java.util.ArrayList barLayersX1 = new java.util.ArrayList();
		/// <summary> The number of clusters</summary>
		private int numClusters = 0;
		/// <summary> The percent of space that gets allocated to either side of a single bar.
		/// 0 means the bar takes the entire date width, .5 means it takes half. </summary>
		private double barDateMar = 0;
		/// <summary> flag if we are percent stacked.</summary>
		private bool percentStacked;
		/// <summary> the gridline properties.</summary>
		private GridlineProperties gridlineProps = new GridlineProperties();
		/// <summary> the bg color of the plot area.</summary>
		internal int plotAreaBgColor = 0xFFFFFF;
		/// <summary> the bg color of the odd columns/rows of the plot area. If -1, no alternate bg. </summary>
		internal int alternatePlotAreaBgColor = -1;
		/// <summary> the border color of the plot area (transparent).</summary>
		internal int plotAreaEdgeColor = -16777216;
		/// <summary> horizonal grid line color</summary>
		internal int paHGridCol = 0x868686;
		/// <summary> vertical grid line color (transparent)</summary>
		internal int paVGridCol = -16777216;
		/// <summary> the label text box of the bottom axis.</summary>
		private TextBox topAxisTextBox = null;
		/// <summary> a helper that lets us measure the size of text.</summary>
		private CDElementMeasurer measurer = null;
		/// <summary> left axis. Created on renderPrelayout.</summary>
		private Axis leftVertAxis;
		/// <summary> bottom axis. Created on renderPrelayout.</summary>
		private Axis bottomHorzAxis;
		/// <summary> Top axis. Created on renderPrelayout.</summary>
		private Axis topHorzAxis;
		///<summary> right axis. Created on renderPrelayout.</summary>
		private Axis rightVertAxis;
		/// <summary> Cached X-axis category text. Computed once in renderPrelayout.</summary>
		private string cachedXAxisCategoryText = "";

		public CDXYChartDriver(CDDriver cdd) : base(cdd)
		{
		}

		public override ChartDirector.BaseChart startChart(int width, int height)
		{
			chart = new XYChart(width, height);
			measurer = new CDElementMeasurer(this, baseDriver.getChartML());
			return chart;
		}

		/// <summary>
		/// Build the concantenated text from all X-axis category labels.
		/// </summary>
		private string buildXAxisCategoryText()
		{
			StringBuilder sb = new StringBuilder();
			java.util.Iterator it = getCategoryDatasets().getXLabels().iterator();
			while (it.hasNext())
			{
				object cat = it.next();
				if (cat != null)
					sb.Append(cat.ToString());
			}
			return sb.ToString();
		}
		/// <summary>
		/// Build chart title composite markup from the given text using default
		/// chart title font runs.
		/// </summary>
		private string buildChartTitleUsingDefaultFont(string text)
		{
			RichTextBody rtb = baseDriver.getChartML().createDefaultTitleBody(text);
			return baseDriver.getMarkupBuilder().parseChartMLTextBody(rtb, false);
		}
		/// <summary>
		/// Determine if any graph is a horizontal bar chart, so the grid orientation is swapped.
		/// </summary>
		private bool isSwapGridOrientation(ChartML chartML)
		{
			java.util.Iterator it = chartML.getChartNodes().iterator();
			while (it.hasNext())
			{
				Graph graph = (Graph) it.next();
				if (graph.getBarProps() != null && "bar".Equals(graph.getBarProps().getBarDir()))
					return true;
			}
			return false;
		}
		/// <summary>
		/// Apply category axis formatting, performed once in renderPrelayout.
		/// </summary>
		private void applyAxisProperties(Axis axis, ChartDirector.Axis a)
		{
			if (axis == null)
			{
				applyEmptyAxisStyle(a);
				return;
			}
			
			ShapeProps shapeProps = axis.getShapeProperties();
			OutlineProps axisOutline = shapeProps != null ? shapeProps.getOutlineProps() : null;
			
			int axisCol = 0x868686;		//gray	axis color.
			if (shapeProps != null && shapeProps.getOutlineProps() != null)
				axisCol = ((java.lang.Integer) getFillBrush().createFill(shapeProps.getOutlineProps().getFill())).intValue();
			// An axis without labels is drawn in COLOR_NOVALUE, and so are its tick marks, which
			// take the axis color.
			if (!axis.hasAxisLabels())
				axisCol = DrawingColorProperty.COLOR_NOVALUE;
			
			a.setColors(axisCol,		// axis color
				-65534,		// label color
				-65534,		// title color
				-16777216);    // tick color, set below
			
			// Tick width and length are floored after DPI scaling, so a scale factor below 1 gives
			// a width of 0.
			int tickWidth = (int)Math.Floor(1D * baseDriver.getDpiScaleFactor());
			a.setTickWidth(tickWidth, tickWidth);
			int tickLength = (int)Math.Floor(4D * baseDriver.getDpiScaleFactor());
			a.setTickLength2(tickLength, tickLength);
			
			int width = (int)Math.Floor(1D * baseDriver.getDpiScaleFactor());
			// A non-zero outline width in twips overrides the DPI-scaled default of one pixel.
			if (axisOutline != null && axisOutline.getWidthTwips() != 0)
				width = (int) CDUtils.twipsToPx(axisOutline.getWidthTwips(), baseDriver.getDPI());
			a.setWidth(width);
			
			int majCol = axis.hasMajorTickMarks() ? axisCol : -16777216;
			int minCol = axis.hasMinorTickMarks() ? axisCol : -16777216;
			a.setTickColor(majCol, minCol);
			
			// the gap between axis and labels, at least 1/12".
			int cdGap = (int)Math.Floor(Math.Max(CDUtils.inToPx(0.08333333333333333, baseDriver.getDPI()), 0d));
			a.setLabelGap(cdGap);
		}
		/// <summary>
		/// Apply category axis label word formatting, performed before doXLabelFormatting.
		/// </summary>
		private TextBox applyAxisLabelStyle(Axis axis, ChartDirector.Axis a, AxisData axisData, TextProperties defaultTextProps)
		{
			TextProperties textProps = axis != null ? axis.getTextProperties() : null;
			if (textProps == null)
				return null;
			TextRunProperties runProps = textProps.getRunProperties();
			if (runProps == null)
				return null;
			
			// If a run does not specify the font size, use the default size.
			if (runProps.getFontSize() == null && defaultTextProps != null)
				runProps.setFontSizePts(defaultTextProps.getRunProperties().getFontSizePts());
			
			int lblcol = -65534;
			if (runProps.getFill() != null)
				lblcol = ((java.lang.Integer) getTextFillBrush().createFill(runProps.getFill())).intValue();
			// isTickLblPosNone returns the shown flag, so labels are shown only when the tick label
			// position is not "none" and the axis is not deleted; otherwise the label color becomes
			// COLOR_NOVALUE and the axis is recorded as having no value labels.
			int showVals = (!axis.isTickLblPosNone() || axis.isDelete()) ? 0 : 1;
			if (showVals == 0)
				lblcol = DrawingColorProperty.COLOR_NOVALUE;
			
			if (axisData != null)
				axisData.setHasValueLabels(showVals != 0);
			
			int rot = CDUtils.openXmlToCdAngle(textProps.getBodyProperties().getRotation(), false);
			string fontName = textProps.getRunProperties().getTypeface().getValue();
			double fontSize = textProps.getRunProperties().getFontSizePts();
			
			fontName = CDDriver.convertThemeFontName(baseDriver.getDocHeader().getTheme(), baseDriver.getLocale(), fontName);
			if (fontName == null || "".Equals(fontName.Trim()))
				fontName = CDUtils.getDefaultFontName(baseDriver.getLocale());

			int sp;
			// A name such as "Family (variable)" is cut at the first parenthesis and trimmed.
			if ((sp = fontName.IndexOf('(')) > -1)
			{
				// font name as "Font Family (variable)": keep the family name only.
				string fontFamily = fontName.Substring(0, sp).Trim();
				if (log.isDebugEnabled())
					log.debug("Replace font name: " + fontName + " with: " + fontFamily);
				fontName = fontFamily;
			}

			// The font is picked by the glyphs in the current tick labels, or in the category text
			// when a horizontal axis has none.
			var axisTxt = getAxisTextForFontSelection(axis, a);
			fontName = getFontWithGlyphs(fontName, axisTxt);
			string font = resolveFontStyle(fontName);
			TextBox txt = a.setLabelStyle(font, fontSize * baseDriver.getDpiScaleFactor(), lblcol, rot);
			txt.setFontColor(lblcol);
			return txt;
		}
		/// <summary>
		/// Fix the angle of the axis, if needed.
		/// </summary>
		private void fixVertRot(Axis axis)
		{
			bool needsAxis = false;
			TinyElement textBody = axis.getTextBody();
			if (textBody != null)
			{
				TinyNode bodyProp = null;
				try
				{
					bodyProp = textBody.selectSingleNode(ChartConvert.mapNamespaces, "//a:bodyPr");
				}
				catch (TinyException e)
				{
					log.error("select single node a:bodyPr", e);
					needsAxis = true;
				}
				if (bodyProp != null)
				{
					// A body that already carries a rotation is left alone; only a missing
					// rotation, missing bodyPr or failed lookup forces the title to -5400000,
					// which is -90 degrees in 60000ths of a degree.
					needsAxis = ((TinyElement)bodyProp).getAttribute("rot") == null;
				}
				else
					needsAxis = true;
			}
			else
				needsAxis = true;

			if (needsAxis)
			{
				RichTextBody titleBody = axis.getTitle();
				// Assumes the axis has a title body; callers only call this when hasTitle() is
				// true.
				if (titleBody.getBodyProperties() == null)
				{
					BodyProperties bp = new BodyProperties();
					titleBody.setBodyProperties(bp);
				}
				titleBody.getBodyProperties().setRotation("-5400000");
			}

		}
		/// <summary>
		/// Ensure that non-null axis text representation.
		/// </summary>
		/// <param name="text">text</param>
		private string ensureAxisHasTitle(string text)
		{
			if (text == null)
			{
				string fontName = CDUtils.getDefaultFontName(baseDriver.getLocale());
				text = buildTitleUsingFont("Axis Title", fontName, 10, baseDriver.getDpiScaleFactor());
			}
			return text;
		}
		/// <summary>
		/// Return the markup builder.
		/// </summary>
		public override CDLabelMarkupBuilder getMarkupBuilder()
		{
			CDLabelMarkupBuilder builder = new CDLabelMarkupBuilder(getFillBrush(), baseDriver.getDpiScaleFactor());
			return builder;
		}
		/// <summary>
		/// Setup the axis to have the "data" in a min/max setting.
		/// </summary>
		/// <remarks> 
		/// If min/max is 0/1, all values are multiplied by 100 so the axis shows percentages.
		/// </remarks> 
		/// <param name="a"> CD axis</param>
		/// <param name="axis"> axis defined in the cml</param>
		private void applyAxisData(Axis axis, ChartDirector.Axis a)
		{
			double majorUnit = 0f;
			double minorUnit = 0f;
			int percent = 1;
			// if min/max is 0/1, then user want percentages, multiply everything by 100
			if (axis.getMaxValue().doubleValue() == 1f && axis.getMinValue().doubleValue() == 0f)
				percent = 100;
			if (axis.hasMajorUnit())
				majorUnit = axis.getMajorUnit().doubleValue() * percent;
			if (axis.hasMinorUnit())
				minorUnit = axis.getMinorUnit().doubleValue() * percent;
			double minValTmp = 0;
			double maxValTmp = 0;
			if (axis.hasMinValue())
				minValTmp = axis.getMinValue().doubleValue() * percent;
			if (axis.hasMaxValue())
				maxValTmp = axis.getMaxValue().doubleValue() * percent;
			// Units and bounds missing from the axis stay 0 when handed to setLinearScale.
			a.setLinearScale(minValTmp, maxValTmp, majorUnit, minorUnit);
		}

		/// <summary>
		/// Apply an empty/off axis style to the target axis.
		/// This method is used to set style properties on an axis which is not present in the
		/// source chartml document.
		/// </summary>
		private void applyEmptyAxisStyle(ChartDirector.Axis a)
		{
			a.setTickColor(-16777216, -16777216);
		}
		/// <summary>
		/// Extract axis text for font selection (tick labels and/or category text).
		/// For horizontal axes without explicit tick labels, fall back to category text.
		/// </summary>
		private string getAxisTextForFontSelection(Axis axis, ChartDirector.Axis a)
		{
			StringBuilder sb = new StringBuilder();
			if (a != null)
			{
				double[] ticks = a.getTicks();
				foreach (double tick in ticks)
				{
					string label = a.getLabel(tick);
					if (label != null)
						sb.Append(label);
				}
			}
			if (sb.Length == 0)
			{
				if (axis == bottomHorzAxis || axis == topHorzAxis)
					sb.Append(cachedXAxisCategoryText);
			}
			return sb.ToString();
		}
		/// <summary>
		/// Resolve the CD font style for the given font name.
		/// </summary>
		private string resolveFontStyle(string desiredLabelFont)
		{
			return baseDriver.resolveFontStyle(desiredLabelFont);
		}
		/// <summary>
		/// Build an xml string for the title with the given font and size.
		/// </summary>
		private string buildTitleUsingFont(string titleTxt, string fontName, double fontSize, double dpiMultiplier)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("<*font=");
			sb.Append(fontName);
			sb.Append(",size=");
			sb.Append(java.lang.Double.toString(fontSize * dpiMultiplier));
			sb.Append("*>");
			sb.Append(titleTxt);
			return sb.ToString();
		}
		/// <summary>
		/// See if the ticks (X axis labels) are at a continuous location, but the
		/// plot isn't continuous.
		/// </summary>
		private bool isAutoHorizontalAxisTicks()
		{
			return leftVertAxis.isContinuous() && !bottomHorzAxis.isContinuous();
		}

		/// <summary>
		/// Autoscale the axis. This makes it so we don't see a bar layer covering up
		/// alternate values, or cover the axis labels. Done once, in renderPostlayout.
		/// </summary>
		/// <param name="a"> CD chart.</param>
		/// <param name="cml"> document chartml we are generating</param>
		/// <see cref="applyAxisData" />
		private void maybeSetAutoScale(XYChart a, ChartML cml)
		{
			bool continuous = cml.getXYChartProps().getHorzAxBot().isContinuous();
			// Rounding and auto-scaling apply only to a continuous bottom axis over date data.
			if (continuous && datasets.isDateBased())
			{
				a.xAxis().setRounding(true, true);
				//adjust for wider bars from clustering
				if (numClusters > 1)
					a.xAxis().setAutoScale(barDateMar / 2, barDateMar / 2);
			}
		}
		/// <summary>
		/// Calculate the amount of space needed by axis tick/labels, the chart title, and the legend.
		/// Place the legend, and layout the plot area.
		/// </summary>
		/// <param name="a"> CD chart.</param>
		/// <param name="chartml"> document chartml we are generating</param>
		/// <returns> the left, right, top and bottom margins.</returns>
		private int[] layoutPlotArea(XYChart a, ChartML chartml)
		{
			bool autoLayoutPlotArea = !chartml.hasPALayoutOverrides();
			
			int dpi = baseDriver.getDPI();

			// the space around the chart.
			int bottomMargin = -1;
			int leftMargin = -1;
			int rightMargin = -1;
			int topMargin = -1;
			// the plot area bounds when the layout is overridden.
			int posx = -1;
			int posy = -1;
			int posw = -1;
			int posh = -1;
			
			if (autoLayoutPlotArea)
			{
				// A title or missing value labels reserve 7/48 inch of bottom margin; value labels
				// alone reserve 1/12 inch.
				bottomMargin = (bottomHorzAxis.hasTitle()) ? (int) System.Math.Floor(CDUtils.inToPx(0.14583333333333334, dpi)) : (horzBotAxData.hasValueLabels()) ? (int)Math.Floor(CDUtils.inToPx(0.08333333333333333, dpi)) : (int)Math.Floor(CDUtils.inToPx(0.14583333333333334, dpi));
				leftMargin = (leftVertAxis.hasTitle()) ? (int)Math.Floor(CDUtils.inToPx(0.14583333333333334, dpi)) : (vertLeftAxData.hasValueLabels()) ? (int)Math.Floor(CDUtils.inToPx(0.08333333333333333, dpi)) : (int)Math.Floor(CDUtils.inToPx(0.14583333333333334, dpi));
				rightMargin = (int)Math.Floor(CDUtils.inToPx(0.14583333333333334, dpi));
				topMargin = (int)Math.Floor(CDUtils.inToPx(0.14583333333333334, dpi));
			}
			else
			{
				double leftPercent = chartml.getPALayoutOverrides().getLeftPercent();
				double topPercent = chartml.getPALayoutOverrides().getTopPercent();
				double widthPercent = chartml.getPALayoutOverrides().getWidthPercent();
				double heightPercent = chartml.getPALayoutOverrides().getHeightPercent();
				// Override percents are fractions of the chart size: 0.1 of a 600 px width puts
				// the plot left edge at 60 px.
				posx = (int)Math.Floor(a.getWidth() * leftPercent);
				posy = (int)Math.Floor(a.getHeight() * topPercent);
				posw = (int)Math.Floor(a.getWidth() * widthPercent);
				posh = (int)Math.Floor(a.getHeight() * heightPercent);

				java.util.Iterator it = graphDrivers.drivers.iterator();
				while (it.hasNext())
				{
					object node = it.next();
					if (node is CDBarGraphDriver)
					{
						CDBarGraphDriver graphDriver = (CDBarGraphDriver)node;
						// One bar graph with negatives is enough: the plot moves right by twice
						// the y axis thickness and shrinks by one thickness.
						if (graphDriver.hasNegatives())
						{
							int thickness = a.yAxis().getThickness();
							posx += thickness * 2;
							posw -= thickness;
							break;
						}
					}
				}
			}
			
			if (autoLayoutPlotArea)
			{
				// Title.
				// Note that if we have a title that overlaps the plot area, we do NOT add it to the top.
				if (baseDriver.hasChartTitleData() && !baseDriver.getChartTitleData().isTitleOverlay())
				{
					TextBox titleBox = baseDriver.getChartTitleData().getTitleBox();
					if (baseDriver.getChartTitleData().isEdgeModeManualLayout())
						topMargin += titleBox.getTopY() + titleBox.getHeight();
					else
						topMargin += titleBox.getHeight() + (int) Math.Floor(CDUtils.inToPx(0.14583333333333334, dpi));
				}
				
				// Legend.
				// We adjust the topMargin, bottomMargin, leftMargin, and rightMargin
				// to fit the legend in the output, because it is drawn against the edge of the band.
				int chartWidthMinusRightMargin = baseDriver.getChartWidthPx() - rightMargin;
				if (baseDriver.hasLegend() && !baseDriver.getLegendData().isLegendOverlay())
				{
					string legendPos = baseDriver.getLegendData().getLegendPos();
					if ("r".Equals(legendPos))
						rightMargin += a.getLegend().getWidth();
					else if ("l".Equals(legendPos))
						leftMargin += a.getLegend().getWidth() + (int) Math.Floor(CDUtils.inToPx(0.14583333333333334, dpi));
					else if ("t".Equals(legendPos))
						topMargin += a.getLegend().getHeight();
					else if ("b".Equals(legendPos))
						bottomMargin += a.getLegend().getHeight();
					else if ("OVERRIDDEN".Equals(legendPos))
					{
						int legendL = a.getLegend().getLeftX();
						int legendR = legendL + a.getLegend().getWidth();
						int legendT = a.getLegend().getTopY();
						int legendB = legendT + a.getLegend().getHeight();
						int thisLeftMargin = leftMargin;
						int thisRightMargin = a.getWidth() - rightMargin;
						int thisTopMargin = topMargin;
						int thisBottomMargin = a.getHeight() - bottomMargin;
						// if legend is to the left or right of the body area, adjust bodyArea to make room for it.
						if (legendL < thisLeftMargin)
							leftMargin += a.getLegend().getWidth() + (int) Math.Floor(CDUtils.inToPx(0.14583333333333334, dpi));
						if (legendR > thisRightMargin)
							rightMargin += a.getLegend().getWidth() + (int) Math.Floor(CDUtils.inToPx(0.14583333333333334, dpi));
						// if legend is above or below the body area, but overlapping horizontally, adjust bodyArea to make room for it.
						if (a.getLegend().getWidth() >= a.getLegend().getHeight())
						{
							int btwnTxtBx = (int) Math.Floor(CDUtils.inToPx(0.14583333333333334, dpi));
							if (((legendT + legendB)/2) >= (a.getHeight()/2))
							{
								if (legendT < thisBottomMargin)
									bottomMargin += thisBottomMargin - legendT + btwnTxtBx;
							}
							else if (legendB > thisTopMargin)
								topMargin += legendB - thisTopMargin + btwnTxtBx;
						}
					}
				}
				
				// pack the plot area, include the axis and axis labels.
				a.setPlotArea(leftMargin, topMargin, chartWidthMinusRightMargin - leftMargin,
					baseDriver.getChartHeightPx() - (bottomMargin + topMargin),
					plotAreaBgColor, alternatePlotAreaBgColor, plotAreaEdgeColor, paHGridCol, paVGridCol);
			}
			else
			{
				a.setPlotArea(posx, posy, posw, posh,
					plotAreaBgColor, alternatePlotAreaBgColor, plotAreaEdgeColor, paHGridCol, paVGridCol);
			}
			
			// Under overridden layout the margins are still -1; callers must not treat them as
			// sizes.
			return new int[] { leftMargin, rightMargin, topMargin, bottomMargin };
		}
		/// <summary>
		/// Lay out the axes, and for vertical labels put the x axis at the origin.
		/// </summary>
		/// <param name="a"> the CD chart</param>
		/// <param name="isVerticalGraph"> true if the labels are vertical</param>
		private void layoutAxes(XYChart a, bool isVerticalGraph)
		{
			a.layoutAxes();
			if (isVerticalGraph)
			{
				a.setAxisAtOrigin(ChartDirector.Chart.XAxisAtOrigin);
			}
		}
		/// <summary>
		/// Reformat the text labels to unrounded
		/// </summary>
		/// <param name="a"> the CD chart</param>
		/// <param name="labels"> the y axis ticks</param>
		private void doYLabelFormatting(XYChart a, double[] labels)
		{
			Axis labelAxis = leftVertAxis;
			// Labels with no number format, or the "General" format, keep the chart's own text.
			if (!labelAxis.hasNumFmt() || "General".Equals(labelAxis.getNumFmt().getFormatCode()))
				return;
			
			if (!labelAxis.hasScaleOverrides())
			{
				// it automatically sets 5 float digits after decimal, even if 0. This removes them.
				double[] ticks = a.yAxis().getTicks();
				string[] curVals = new string[ticks.Length];
				for (int i = 0; i < ticks.Length; i++)
				{
					curVals[i] = a.yAxis().getLabel(ticks[i]);
				}
				
				string fmt = labelAxis.getNumFmt().getFormatCode();
				ExcelNumberFormatCodeParser excelParser = new ExcelNumberFormatCodeParser(fmt, !percentStacked);
				for (int i = 0; i < curVals.Length; i++)
				{
					string curVal = curVals[i];
					if (curVal == null) 
						continue;
					try
					{
						double curVald = java.lang.Double.parseDouble(curVal); 
						CellFormatResult cfr = excelParser.format(curVald);
						// The formatter can drop the sign, for example with a format that has a
						// separate negative section, so a minus is restored for negative ticks.
						if (ticks[i] < 0 && !cfr.getText().StartsWith("-"))
							cfr.setText("-" + cfr.getText());
						
						string colorInsert = "";
						if (cfr.getColor() != null)
							colorInsert = "<*color= " + cfr.getColor() + "*>";

						string addString = cfr.getText();
						// A leading minus is escaped with a backslash before the label is handed
						// to ChartDirector.
						if (!String.IsNullOrEmpty(addString) && addString.Length > 0 && addString[0] == '-')
						{
							addString = "\\" + addString;
						}

						a.yAxis().addLabel(ticks[i], colorInsert + addString);
					}
					catch (java.lang.NumberFormatException )
					{
						a.yAxis().addLabel(ticks[i], curVal);
					}
				}
				// After every label has been replaced, the scale is re-applied so the chart uses
				// the new labels.
				a.yAxis().setLinearScale3();
			}
			else
			{
				// min/max/majorUnit have been defined, so keep the ticks and only
				// reformat each label with the number format.
				string fmt = labelAxis.getNumFmt().getFormatCode();
				ExcelNumberFormatCodeParser excelParser = new ExcelNumberFormatCodeParser(fmt, !percentStacked);
				double[] ticks = a.yAxis().getTicks();
				for (int i = 0; i < ticks.Length; i++)
				{
					string curVal = a.yAxis().getLabel(ticks[i]);
					if (curVal == null) 
						continue;
					try
					{
						double curVald = java.lang.Double.parseDouble(curVal); 
						CellFormatResult cfr = excelParser.format(curVald);
						if (ticks[i] < 0 && !cfr.getText().StartsWith("-"))
							cfr.setText("-" + cfr.getText());
						
						string colorInsert = "";
						if (cfr.getColor() != null)
							colorInsert = "<*color= " + cfr.getColor() + "*>";

						string addString = cfr.getText();
						if (!String.IsNullOrEmpty(addString) && addString.Length > 0 && addString[0] == '-')
						{
							addString = "\\" + addString;
						}

						a.yAxis().addLabel(ticks[i], colorInsert + addString);
					}
					catch (java.lang.NumberFormatException )
					{
						a.yAxis().addLabel(ticks[i], curVal);
					}
				}
			}
		}
		/// <summary>
		/// Determine if the X axis labels may be wrapped.
		/// </summary>
		/// <param name="cml"> the ChartML</param>
		/// <param name="isVerticalGraph"> true if the grid orientation is not swapped</param>
		/// <param name="labelRot"> the label rotation</param>
		private bool isOkToWrapXAxis(ChartML cml, bool isVerticalGraph, double labelRot)
		{
			// Wrapping is considered for category ticks on a vertical graph, for -90 degree labels
			// on a swapped graph, or for a date axis with a number format and a major time unit;
			// in every case the bottom axis must also allow wrapping.
			bool okToWrap = (isAutoHorizontalAxisTicks() && isVerticalGraph) || (!isVerticalGraph && labelRot == -90);
			Axis horzAxis = cml.getXYChartProps().getHorzAxBot();
			bool isDateAxis = horzAxis.isContinuous() && datasets.isDateBased() && horzAxis.hasNumFmt() && horzAxis.hasMajorTimeUnit();
			okToWrap = okToWrap || isDateAxis;
			return okToWrap && bottomHorzAxis.canWrapAxisLabels();
		}
		/// <summary>
		/// The maximum width an axis label may take.
		/// </summary>
		/// <param name="isVerticalGraph"> true if the grid orientation is not swapped</param>
		/// <param name="axis"> the axis</param>
		/// <param name="rot"> the label rotation in degrees</param>
		private int getAxisLabelMaxWidth(bool isVerticalGraph, ChartDirector.Axis axis, int rot)
		{
			XYChart xyChart = (XYChart) chart;
			if (!isVerticalGraph)
				return xyChart.getWidth() / 2;

			int plotWidth = xyChart.getPlotArea().getWidth();
			int numTicks = axis.getTicks().Length;
			int numLabels = 0;
			for (int i = 0; i < numTicks; i++)
			{
				if (axis.getLabel(axis.getTicks()[i]) != null)
					numLabels++;
			}
			// Plot width split evenly among the ticks that carry a label; when no tick has a
			// label, numLabels is 0 and the division yields infinity, which the final comparison
			// turns into int.MaxValue.
			double width = (double) plotWidth / numLabels;
			double jsharpFactor = 1.02;
			// Under J# the per-label width is stretched by 2 percent.
			if (SystemWrapper.isJSharp())
				width = width * jsharpFactor;

			// At 90 or 270 degrees the label runs along the tick, so its width is not limited.
			if (rot == 90 || rot % 360 == 270)
				return int.MaxValue;
			// Tilting a label lengthens the room along its baseline: 100 px per label at 60
			// degrees gives 100 / cos(60°) = 200 px.
			double maxWidth = width / Math.Cos(rot * Math.PI / 180);
			return maxWidth >= int.MaxValue ? int.MaxValue : (int) maxWidth;
		}
		/// <summary>
		/// Reformat the text labels to unrounded
		/// </summary>
		/// <param name="a"> the CD chart</param>
		/// <param name="labels"> the x axis ticks</param>
		private void doXLabelFormatting(XYChart a, double[] labels)
		{
			Axis labelAxis = bottomHorzAxis;
			
			if (!labelAxis.hasNumFmt() || !datasets.isDateBased())
				return;

			double[] ticks = a.xAxis().getTicks();

			int ia = 0;
			String[] newLines = new String[ticks.Length];
			ArrayList defVals = new ArrayList();

			string[] curVals = new string[ticks.Length];
			// it automatically sets 5 float digits after decimal, even if 0. This removes them.
			for (int i = 0; i < ticks.Length; i++)
				curVals[i] = a.xAxis().getLabel(ticks[i]);

			string fmt = labelAxis.getNumFmt().getFormatCode();
			ExcelNumberFormatCodeParser excelParser = new ExcelNumberFormatCodeParser(fmt);
			while (ia < ticks.Length)
			{
				if (curVals[ia] == null)
				{
					ia++;
					continue;
				}
				
				string curVal = curVals[ia];
				string javaDateFormat = CDUtils.cdDateToSimpleDateFormat(curVal);
				
				try
				{
					IxriZa dt = IxriZa.parse(curVal, javaDateFormat);
					CellFormatResult cfr = excelParser.format(dt.getDateIgnoreOffset());
					string colorInsert = "";
					if (cfr.getColor() != null)
						colorInsert = "<*color= " + cfr.getColor() + "*>";
					newLines[ia] = colorInsert + cfr.getText();
				}
				catch (java.text.ParseException )
				{
					newLines[ia] = curVal;
				}
				
				defVals.Add(ia);
				ia++;
			}

			if (defVals.Count == 0)
				return;

			bool isBar = false;
			for (int i = 0; i < a.getLayerCount(); i++)
			{
				if (a.getLayer(i) is BarLayer)
					isBar = true;
			}


			// we need a new set of labels, see if there are exactly as many ticks as labels
			// if so, then replace the current ticks ones.
			if (labels.Length == ticks.Length)
			{
				clearAxisLabels(a.xAxis(), isBar);
				for (int i = 0; i < newLines.Length; i++)
				{
					double val = i;
					if (isBar == false)
						val = ticks[i];
					// ticks without a formatted label get a dash.
					if (defVals.Contains(i))
						a.xAxis().addLabel(val, newLines[i]);
					else
						a.xAxis().addLabel(val, "-");
				}
			}
			else
			{
				//there are different amounts, so need to do it hard
				//get rid of any labels
				clearAxisLabels(a.xAxis());
				//set the new ones.
				int j = 0;
				for (int i = 0; i < ticks.Length; i++)
				{
					// Walks the ticks and the original labels in step: a tick gets a formatted
					// label only when it equals the next original label value, and the walk stops
					// once every original label is placed.
					if (ticks[i] == labels[j])
					{
						string dispVal = newLines[i];
						a.xAxis().addLabel(ticks[i], dispVal);
						j++;
						if (j == labels.Length)
							break;
					}
				}
			}
		}
		/// <summary>
		/// Adjust the margins so the first X label does not overrun the plot area edge.
		/// </summary>
		/// <param name="a"> the CD chart</param>
		/// <param name="w"> the maximum label width</param>
		/// <param name="autoLayout"> true if the plot area is laid out automatically</param>
		/// <param name="isVerticalGraph"> true if the grid orientation is not swapped</param>
		/// <param name="labelRot"> the label rotation</param>
		/// <param name="leftMargin"> the left margin of the plot area</param>
		/// <param name="bottomMargin"> the bottom margin of the plot area</param>
		/// <returns> the left and bottom margins.</returns>
		private int[] truncateXLabels(XYChart a, int w, bool autoLayout, bool isVerticalGraph, double labelRot, int leftMargin, int bottomMargin)
		{
			if (a.xAxis().getTicks().Length == 0)
				return new[] {leftMargin, bottomMargin};

			if (autoLayout == true)
			{
				double xvalue = a.xAxis().getTicks()[0];
				string sampleLabel = a.xAxis().getLabel(xvalue);
				// Measured against the wrap width w, which is -1 when the labels are not wrapped.
				java.awt.Dimension fontSize = measurer.measureText(bottomHorzAxis.getTextProperties(), sampleLabel, w);
				if (isVerticalGraph == true)
				{
					// find target X position
					int lowestX = int.MaxValue;
					java.util.Iterator it = layers.iterator();
					while (it.hasNext())
					{
						OrderedLayer orderedLayer = (OrderedLayer) it.next();
						// The leftmost x position of the first tick over all layers decides how
						// far the first label reaches left.
						int itemPos = orderedLayer.layer.getXCoor(xvalue);
						if (itemPos < lowestX)
							lowestX = itemPos;
					}
					
					int rightLimit = a.getPlotArea().getLeftX() - a.yAxis().getThickness();
					int diff = lowestX - fontSize.width;
					int leftDiff = rightLimit - diff;
					// The left margin only grows, and only for positive rotations.
					if (labelRot > 0 && leftMargin < leftDiff)
						leftMargin = leftDiff;
				}
				else
				{
					// Assumes at least one bar layer, since a swapped grid comes only from
					// horizontal bar graphs.
					int lowestX = ((BarLayer) barLayersX0.get(0)).getXCoor(xvalue);
					int bottomLimit = a.getPlotArea().getTopY() + a.getPlotArea().getHeight();
					int diff = lowestX + fontSize.height;
					int belowDiff = diff - bottomLimit - a.yAxis().getThickness();
					if (bottomMargin < belowDiff)
						bottomMargin = belowDiff;
				}
			}
			return new[] {leftMargin, bottomMargin};
		}
		/// <summary>
		/// Fill the background of the plot area, if necessary.
		/// </summary>
		private void applyPostLayoutFills()
		{
			// For fills on the ordered layers (plot area props)
			ShapeProps plotSP = baseDriver.getChartML().getPlotAreaProperties();
			if (plotSP != null && plotSP.getFill() != null)
			{
				int col = createFill(plotSP.getFill(), getPlotAreaRectangle()).intValue();
				((XYChart) chart).getPlotArea().setBackground(col, col, -16777216);
			}
		}
		/// <summary>
		/// Drawing grid colors.
		/// </summary>
		public virtual void applyGridColors()
		{
			((XYChart) chart).getPlotArea().setGridColor(createFill(gridlineProps.getHorzMajor().fill).intValue(), createFill(gridlineProps.getVertMajor().fill).intValue(), createFill(gridlineProps.getHorzMinor().fill).intValue(), createFill(gridlineProps.getVertMinor().fill).intValue());
		}
		/// <summary>
		/// Clear the axis labels, even where ticks exist.
		/// </summary>
		/// <param name="a"> axis to clear</param>
		/// <param name="isBar"> if true, treated as a bar chart, meaning we'll have ticks, w/no labels. If false, clear it all.</param>
		private void clearAxisLabels(ChartDirector.Axis a, bool isBar)
		{
			double[] ticks = a.getTicks();
			double[] ndx = isBar ? new double[ticks.Length] : new double[0];
			// Every slot is filled with a very large negative value, so a bar chart keeps one
			// entry per tick while a non-bar chart gets an empty label array.
			java.util.Arrays.fill(ndx, -1.7e+308);
			a.setLabels2(ndx);
		}
		/// <summary>
		/// Clear all labels from an axis.
		/// </summary>
		/// <param name="a"> the axis</param>
		private void clearAxisLabels(ChartDirector.Axis a)
		{
			double[] ticks = a.getTicks();
			for (int i = 0; i < ticks.Length; ++i)
			{
				// Each tick gets an empty label, which keeps the ticks while hiding their text.
				a.addLabel(ticks[i], "");
			}
		}
		/// <summary>
		/// Compare two layers on their z-order.
		/// </summary>
		private static int compareOrder(OrderedLayer first, OrderedLayer second)
		{
			return java.lang.Float.compare(first.order, second.order);
		}

		protected internal override void renderPrelayout()
		{
			XYChart xyChart = (XYChart) chart;
			ChartML cml = baseDriver.getChartML();
			if (cml.hasPlotBgColor())
				plotAreaBgColor = ((java.lang.Integer) getFillBrush().createFill(cml.getPlotBackgroundColor())).intValue();
			// The -1 bounds only set the colors now; the real position is set in renderPostlayout.
			xyChart.setPlotArea(-1, -1, -1, -1, plotAreaBgColor, alternatePlotAreaBgColor, plotAreaEdgeColor, paHGridCol, paVGridCol);

			java.util.Iterator nodes = cml.getChartNodes().iterator();
			while (nodes.hasNext())
			{
				Graph graph = (Graph) nodes.next();
				if (CDXYGraphDriver.supports(graph.getName()))
					graphDrivers.add(graph, this);
			}
			graphDrivers.generateDataSets();
			// Built after the datasets are generated, because the category labels come from them.
			cachedXAxisCategoryText = buildXAxisCategoryText();

			if (baseDriver.hasChartTitleData())
			{
				string title = baseDriver.getChartTitleData().getCDML();
				if (title == null)
				{
					// A missing title uses the series name when there is exactly one series and
					// "Chart Title" otherwise; a single unnamed series leaves the title empty.
					if (datasets.getNumSeries() == 1)
					{
						string seriesName = datasets.get(0).getSeries(0);
						if (seriesName != null)
						{
							title = buildChartTitleUsingDefaultFont(seriesName);
							baseDriver.setChartTitle(title);
							baseDriver.getChartTitleData().setTitleOverlay(false);
						}
					}
					else
					{
						title = buildChartTitleUsingDefaultFont("Chart Title");
						baseDriver.setChartTitle(title);
					}
				}
			}

			leftVertAxis = cml.getXYChartProps().getVertAxLeft();
			rightVertAxis = cml.getXYChartProps().getVertAxRight();
			bottomHorzAxis = cml.getXYChartProps().getHorzAxBot();
			topHorzAxis = cml.getXYChartProps().getHorzAxTop();
			// Horizontal bars swap the roles: the chart's left axis takes the bottom axis
			// definition and so on.
			if (isSwapGridOrientation(cml))
			{
				leftVertAxis = cml.getXYChartProps().getHorzAxBot();
				rightVertAxis = cml.getXYChartProps().getHorzAxTop();
				bottomHorzAxis = cml.getXYChartProps().getVertAxLeft();
				topHorzAxis = cml.getXYChartProps().getVertAxRight();
			}

			if (bottomHorzAxis == null)
			{
				// Checks the swapped roles, so the error text names the axis as it appears in the
				// ChartML.
				if (isSwapGridOrientation(cml))
					throw new TemplateParseException("Missing left vertical axis on bar chart. Note: having only a right axis is not supported at this time.", TemplateParseException.TYPE_LIMITATION);
				throw new TemplateParseException("Missing bottom horizontal axis. Note: having only a top axis is not supported at this time.", TemplateParseException.TYPE_LIMITATION);
			}
			if (leftVertAxis == null)
			{
				if (isSwapGridOrientation(cml))
					throw new TemplateParseException("Missing bottom horizontal axis on bar chart. Note: having only a top axis is not supported at this time.", TemplateParseException.TYPE_LIMITATION);
				throw new TemplateParseException("Missing left vertical axis. Note: having only a right axis is not supported at this time.", TemplateParseException.TYPE_LIMITATION);
			}

			// gridlines come from the right axis if it has any.
			bool useRightGrid = rightVertAxis != null && (rightVertAxis.hasMajorGridlines() || rightVertAxis.hasMinorGridlines());
			// Gridlines follow the right axis, drawn against yAxis2, when it defines any;
			// otherwise the left axis is used.
			Axis gridAxis = useRightGrid ? rightVertAxis : leftVertAxis;
			if (useRightGrid)
				xyChart.getPlotArea().setGridAxis(xyChart.xAxis(), xyChart.yAxis2());
			gridlineProps.determineGridlines(bottomHorzAxis, gridAxis);
			xyChart.getPlotArea().setGridWidth(twipsToPx(gridlineProps.getHorzMajor().width), twipsToPx(gridlineProps.getVertMajor().width), twipsToPx(gridlineProps.getHorzMinor().width), twipsToPx(gridlineProps.getVertMinor().width));

			applyAxisProperties(leftVertAxis, xyChart.yAxis());
			applyAxisProperties(rightVertAxis, xyChart.yAxis2());
			if ("between".Equals(bottomHorzAxis.getCrossBetween()))
				xyChart.yAxis().setTickOffset(0.5);
			applyAxisLabelStyle(leftVertAxis, xyChart.yAxis(), vertLeftAxData, cml.getTextProps());
			applyAxisLabelStyle(rightVertAxis, xyChart.yAxis2(), null, cml.getTextProps());

			if (leftVertAxis.hasTitle())
			{
				bool rotate = !isSwapGridOrientation(cml);
				if (rotate)
					fixVertRot(leftVertAxis);
				string axisTitle = baseDriver.getMarkupBuilder().parseChartMLTextBody(leftVertAxis.getTitle(), rotate, 10d);
				xyChart.yAxis().setTitle(ensureAxisHasTitle(axisTitle));
			}
			if (rightVertAxis != null && rightVertAxis.hasTitle())
			{
				bool rotate = !isSwapGridOrientation(cml);
				if (rotate)
					fixVertRot(rightVertAxis);
				string axisTitle = baseDriver.getMarkupBuilder().parseChartMLTextBody(rightVertAxis.getTitle(), rotate, 10d);
				xyChart.yAxis2().setTitle(ensureAxisHasTitle(axisTitle));
			}

			applyAxisProperties(bottomHorzAxis, xyChart.xAxis());
			applyAxisProperties(topHorzAxis, xyChart.xAxis2());
			topAxisTextBox = applyAxisLabelStyle(bottomHorzAxis, xyChart.xAxis(), horzBotAxData, cml.getTextProps());
			applyAxisLabelStyle(topHorzAxis, xyChart.xAxis2(), null, cml.getTextProps());
			if ("between".Equals(leftVertAxis.getCrossBetween()))
			{
				xyChart.xAxis().setTickOffset(0.5);
				xyChart.xAxis2().setTickOffset(0.5);
			}

			if (bottomHorzAxis.hasTitle())
			{
				bool rotate = isSwapGridOrientation(cml);
				if (rotate)
					fixVertRot(bottomHorzAxis);
				string axisTitle = getMarkupBuilder().parseChartMLTextBody(bottomHorzAxis.getTitle(), rotate, 10d);
				xyChart.xAxis().setTitle(ensureAxisHasTitle(axisTitle));
			}
			if (topHorzAxis != null && topHorzAxis.hasTitle())
			{
				bool rotate = isSwapGridOrientation(cml);
				if (rotate)
					fixVertRot(topHorzAxis);
				string axisTitle = getMarkupBuilder().parseChartMLTextBody(topHorzAxis.getTitle(), rotate, 10d);
				xyChart.xAxis2().setTitle(ensureAxisHasTitle(axisTitle));
			}

			for (int i = 0; i < graphDrivers.size(); i++)
				graphDrivers.get(i).addLayers();

			// drop the layers that have no chart layer.
			for (int i = 0; i < layers.size(); )
			{
				OrderedLayer orderedLayer = (OrderedLayer) layers.get(i);
				if (orderedLayer == null || orderedLayer.layer == null)
					layers.remove(i);
				else
					i++;
			}

			if (bottomHorzAxis.hasCrossesAt())
			{
				java.util.Iterator it = layers.iterator();
				while (it.hasNext())
				{
					OrderedLayer orderedLayer = (OrderedLayer) it.next();
					orderedLayer.layer.setBaseLine(bottomHorzAxis.getCrossesAt());
					// Adds the crossing mark once per layer; every pass uses the same value.
					xyChart.yAxis().addMark(bottomHorzAxis.getCrossesAt(), 0);
				}
			}

			if (leftVertAxis.hasMajorUnit() && leftVertAxis.hasMaxValue() && leftVertAxis.hasMinValue())
				applyAxisData(leftVertAxis, xyChart.yAxis());

			// blank the labels that are skipped by the label interval.
			if (bottomHorzAxis.hasLabelInterval())
			{
				int interval = cml.getXYChartProps().getHorzAxBot().getLabelInterval().intValue();
				double[] ticks = xyChart.xAxis().getTicks();
				for (int i = 0; i < ticks.Length; i++)
				{
					// With an interval of 3, ticks 0, 3, 6 keep their labels and the rest become a
					// single space; an interval of 0 would fail on the modulo.
					if (i % interval != 0)
						xyChart.xAxis().addLabel(ticks[i], " ");
				}
			}
			if (topHorzAxis != null && topHorzAxis.hasLabelInterval())
			{
				int interval = cml.getXYChartProps().getHorzAxTop().getLabelInterval().intValue();
				double[] ticks = xyChart.xAxis2().getTicks();
				for (int i = 0; i < ticks.Length; i++)
				{
					if (i % interval != 0)
						xyChart.xAxis2().addLabel(ticks[i], " ");
				}
			}

			// sort on descending z-order, then send them back in that order.
			java.util.Collections.sort(layers, new OrderedLayerComparator().reversed());
			java.util.Iterator sorted = layers.iterator();
			while (sorted.hasNext())
			{
				OrderedLayer orderedLayer = (OrderedLayer) sorted.next();
				// Layers are visited in descending order and each is sent to the back, so the
				// lowest order ends up furthest back after the loop finishes; the relative order
				// of equal orders follows the stable sort.
				orderedLayer.layer.moveBack();
			}
		}

		protected internal override void renderPostlayout()
		{
			XYChart xyChart = (XYChart) chart;
			ChartML cml = baseDriver.getChartML();
			bool isVerticalGraph = !isSwapGridOrientation(cml);
			int dpi = baseDriver.getDPI();
			// Auto-scale is set before the plot area and axes are laid out, so the tick positions
			// read below already include it.
			maybeSetAutoScale(xyChart, cml);
			bool autoLayout = !cml.hasPALayoutOverrides();

			int[] margins = layoutPlotArea(xyChart, cml);
			int leftMargin = margins[0];
			int rightMargin = margins[1];
			int topMargin = margins[2];
			int bottomMargin = margins[3];

			double[] xLabels = xyChart.xAxis().getTicks();
			double[] yLabels = xyChart.yAxis().getTicks();
			double labelRot = CDUtils.openXmlToCdAngle(bottomHorzAxis.getTextProperties().getBodyProperties().getRotation(), !isVerticalGraph);
			bool isVerticalLabels = Math.Abs(labelRot) == 90;
			// The x axis is put at the origin for ±90 degree labels.
			layoutAxes(xyChart, isVerticalLabels);

			// Label styles are applied again after layoutAxes because the font choice depends on
			// the tick labels, which only now exist.
			applyAxisLabelStyle(leftVertAxis, xyChart.yAxis(), vertLeftAxData, cml.getTextProps());
			if (rightVertAxis != null)
				applyAxisLabelStyle(rightVertAxis, xyChart.yAxis2(), null, cml.getTextProps());
			topAxisTextBox = applyAxisLabelStyle(bottomHorzAxis, xyChart.xAxis(), horzBotAxData, cml.getTextProps());
			if (topHorzAxis != null)
				applyAxisLabelStyle(topHorzAxis, xyChart.xAxis2(), null, cml.getTextProps());

			doYLabelFormatting(xyChart, yLabels);

			if (rightVertAxis != null && rightVertAxis.hasNumFmt())
			{
				string fmt = rightVertAxis.getNumFmt().getFormatCode();
				ExcelNumberFormatCodeParser excelParser = new ExcelNumberFormatCodeParser(fmt, !percentStacked);
				double[] ticks = xyChart.yAxis2().getTicks();
				for (int i = 0; i < ticks.Length; i++)
				{
					string curVal = xyChart.yAxis2().getLabel(ticks[i]);
					if (curVal != null)
					{
						// Formats the tick value itself, not the current label text.
						CellFormatResult cfr = excelParser.format(ticks[i]);
						string colorInsert = "";
						if (cfr.getColor() != null)
							colorInsert = "<*color= " + cfr.getColor() + "*>";
						xyChart.yAxis2().addLabel(ticks[i], colorInsert + cfr.getText());
					}
				}
			}

			bool okToWrap = isOkToWrapXAxis(cml, isVerticalGraph, labelRot);
			ChartDirector.Axis xAxis = xyChart.xAxis();
			double maxLabelLen;
			if (isVerticalGraph)
				maxLabelLen = baseDriver.getChartHeightPx() / 2 - (topMargin + bottomMargin);
			else
				maxLabelLen = baseDriver.getChartWidthPx() / 2 - (leftMargin + rightMargin);

			// shorten the labels that take more than half the chart, ending them with an ellipsis.
			if (autoLayout && !okToWrap && xAxis.getTicks().Length > 0)
			{
				double[] ticks = xAxis.getTicks();
				TextProperties textProps = bottomHorzAxis.getTextProperties();
				// Measures an empty string once before the loop, ahead of the real label
				// measurements.
				measurer.measureText(textProps, "");
				for (int i = 0; i < ticks.Length; i++)
				{
					string label = xAxis.getLabel(ticks[i]);
					if (label != null && label.Length > 0)
					{
						java.awt.Dimension size = measurer.measureText(textProps, label);
						bool truncated = false;
						// The vertical graph compares label height and the swapped graph compares
						// width, both scaled by the DPI factor before being compared with the
						// half-chart limit.
						int len = (int) ((isVerticalGraph ? size.height : size.width) * baseDriver.getDpiScaleFactor());
						// One character is dropped per pass and the label is re-measured with the
						// ellipsis appended; an empty label stops the loop so a label that never
						// fits cannot spin forever.
						while (len > maxLabelLen)
						{
							label = label.Substring(0, label.Length - 1);
							truncated = true;
							if (label.Length == 0)
								break;
							size = measurer.measureText(textProps, label + "…");
							len = (int) ((isVerticalGraph ? size.height : size.width) * baseDriver.getDpiScaleFactor());
						}
						if (truncated)
							xAxis.addLabel(ticks[i], label + "…");
					}
				}
			}

			// make room for half of the first and last labels.
			if (autoLayout && "midCat".Equals(leftVertAxis.getCrossBetween()) && xyChart.xAxis().getTicks().Length > 0)
			{
				string firstLabel = xyChart.xAxis().getLabel(xyChart.xAxis().getTicks()[0]);
				java.awt.Dimension firstSize = measurer.measureText(bottomHorzAxis.getTextProperties(), firstLabel);
				if (leftMargin < firstSize.width / 2)
					leftMargin = firstSize.width / 2;
				string lastLabel = xyChart.xAxis().getLabel(xyChart.xAxis().getTicks()[xyChart.xAxis().getTicks().Length - 1]);
				java.awt.Dimension lastSize = measurer.measureText(bottomHorzAxis.getTextProperties(), lastLabel);
				int rightNeeded = lastSize.width / 2 + (int) Math.Floor(CDUtils.inToPx(0.08333333333333333, dpi));
				if (rightMargin < rightNeeded)
					rightMargin = rightNeeded;
			}

			int maxLabelWidth = -1;
			if (xyChart.xAxis().getTicks().Length > 0 && okToWrap)
			{
				TextProperties textProps = bottomHorzAxis.getTextProperties();
				int rot = CDUtils.openXmlToCdAngle(textProps.getBodyProperties().getRotation(), !isVerticalGraph);
				maxLabelWidth = getAxisLabelMaxWidth(isVerticalGraph, xyChart.xAxis(), rot);
				topAxisTextBox.setTruncate(maxLabelWidth, 2);
			}

			// Date labels are formatted after truncation and wrap width are set, and before
			// truncateXLabels measures the first label.
			doXLabelFormatting(xyChart, xLabels);
			int[] newMargins = truncateXLabels(xyChart, maxLabelWidth, autoLayout, isVerticalGraph, labelRot, leftMargin, bottomMargin);
			leftMargin = newMargins[0];
			bottomMargin = newMargins[1];

			if ("high".Equals(bottomHorzAxis.getLabelPos()) && xyChart.xAxis().getTicks().Length > 0 && !isVerticalLabels)
				topMargin += twipsToPx(bottomHorzAxis.getTickLabelOffset());

			if (autoLayout)
			{
				int plotRight = baseDriver.getChartWidthPx() - rightMargin;
				int left = leftMargin;
				int top = topMargin;
				int right = baseDriver.getChartWidthPx() - rightMargin;
				int bottom = baseDriver.getChartHeightPx() - bottomMargin;
				java.awt.geom.Rectangle2D.Double plotRect = measurer.getPlotAreaRect(new java.awt.Dimension(xyChart.getWidth(), xyChart.getHeight()));
				int axisThickness = xyChart.yAxis().getThickness();
				if ("high".Equals(bottomHorzAxis.getLabelPos()) && isVerticalLabels)
				{
					right -= axisThickness * 2;
					left -= axisThickness * 2;
				}
				// The plot keeps at least a quarter of the chart width and the measured plot
				// height.
				xyChart.packPlotArea(left, top, right, bottom, xyChart.getWidth() / 4, (int) plotRect.getHeight());
				if (baseDriver.hasLegend() && !baseDriver.getLegendData().isLegendOverlay() && "r".Equals(baseDriver.getLegendData().getLegendPos()))
				{
					int gap = (int) Math.Floor(CDUtils.inToPx(0.14583333333333334, dpi)) / 2;
					// The right legend is placed half a 7/48 inch gap right of the plot's right
					// edge, computed before packing.
					xyChart.getLegend().setPos(plotRight + gap, xyChart.getLegend().getTopY());
				}
			}

			// Graph drivers adjust only after packPlotArea, when pixel positions are final.
			for (int i = 0; i < graphDrivers.size(); i++)
				graphDrivers.get(i).adjustAfterPackPlotArea();
			// The data labels are all applied, so the margins they recorded for this chart go.
			DataLabelApplicator.releaseChart(xyChart);

			if ("low".Equals(bottomHorzAxis.getLabelPos()))
			{
				// Labels sit at the lowest negative value or at zero; the minimum is truncated to
				// an integer.
				int minValue = xyChart.yAxis().getMinValue() < 0 ? (int) xyChart.yAxis().getMinValue() : 0;
				if (!isVerticalLabels)
					xyChart.xAxis().setLabelGap(xyChart.xAxis().getY() - xyChart.getYCoor(minValue));
				else
				{
					bool atAxis = xyChart.getYCoor(minValue) == xyChart.xAxis().getX();
					if (atAxis)
						xyChart.xAxis().setLabelGap(xyChart.getYCoor(0) - xyChart.xAxis().getX());
					else
						xyChart.xAxis().setLabelGap(xyChart.xAxis().getX() - xyChart.getYCoor(minValue));
				}
			}
			if ("high".Equals(bottomHorzAxis.getLabelPos()))
			{
				if (!isVerticalLabels)
					xyChart.xAxis().setLabelGap(-xyChart.getPlotArea().getHeight() - twipsToPx(bottomHorzAxis.getTickLabelOffset()));
				else
					xyChart.xAxis().setLabelGap(xyChart.getXCoor(0) - xyChart.getPlotArea().getRightX() + xyChart.yAxis().getThickness() * 2);
			}

			applyPostLayoutFills();
			applyGridColors();
		}

		internal class OrderedLayer : java.lang.Object
		{
			internal float order;
			internal Layer layer;
			public OrderedLayer(float order, Layer layer)
			{
				this.order = order;
				this.layer = layer;
			}
		}

		/// <summary>
		/// Orders the layers on their z-order.
		/// </summary>
		private sealed class OrderedLayerComparator : java.util.Comparator
		{
			internal OrderedLayerComparator()
			{
			}
			public int compare(object first, object second)
			{
				return compareOrder((OrderedLayer) first, (OrderedLayer) second);
			}
			public bool equals(object obj)
			{
				return Equals(obj);
			}
			public java.util.Comparator reversed()
			{
				return java.util.Comparator.__DefaultMethods.reversed(this);
			}
			public java.util.Comparator thenComparing(java.util.Comparator other)
			{
				return java.util.Comparator.__DefaultMethods.thenComparing(this, other);
			}
			public java.util.Comparator thenComparing(java.util.function.Function keyExtractor, java.util.Comparator keyComparator)
			{
				return java.util.Comparator.__DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
			}
			public java.util.Comparator thenComparing(java.util.function.Function keyExtractor)
			{
				return java.util.Comparator.__DefaultMethods.thenComparing(this, keyExtractor);
			}
			public java.util.Comparator thenComparingInt(java.util.function.ToIntFunction keyExtractor)
			{
				return java.util.Comparator.__DefaultMethods.thenComparingInt(this, keyExtractor);
			}
			public java.util.Comparator thenComparingLong(java.util.function.ToLongFunction keyExtractor)
			{
				return java.util.Comparator.__DefaultMethods.thenComparingLong(this, keyExtractor);
			}
			public java.util.Comparator thenComparingDouble(java.util.function.ToDoubleFunction keyExtractor)
			{
				return java.util.Comparator.__DefaultMethods.thenComparingDouble(this, keyExtractor);
			}
		}
		///<summary>
		///Add an ordered layer.
		///The layer with the lowest order is brought to the back, and the layer with the highest order is brought to the front.
		///</summary>
		public virtual void addOrderedLayer(float f, Layer l)
		{
			layers.add(new OrderedLayer(f, l));
		}

		/// <summary>
		/// Colors and fills for a series.
		/// </summary>
		public class SeriesColorFormatting : java.lang.Object
		{
            public virtual void setColor(int i)
            {
                // One color is set for the legend, the fill and the outline together.
                legendColor = fillColor = outlineFillColor = i;
            }
			public int legendColor;
			public int fillColor = -1;
			public int outlineFillColor = -1;
			public int outlineWidth = -1;
			/// <summary>
			/// The shape fill.
			/// </summary>
			public BaseFill shapeFill;
			///<summary>
			///The line fill.
			///</summary>
			public BaseFill lineFill;
		}
		public virtual SeriesColorFormatting getSeriesFormatting(int i)
		{
			SeriesColorFormatting scf = new SeriesColorFormatting();
			// Series beyond index 29 get the default colors without a palette lookup.
			if (i > 29)
				return scf;
			
			ChartStyle cstyle = baseDriver.getChartML().getChartStyle();
			
			scf.setColor(getColorPalette().getColor(i, datasets.getNumSeries()));
			scf.shapeFill = getColorPalette().getShapeFill(i, datasets.getNumSeries());
			
			bool isDps = cstyle != null && cstyle.dataPointStyle != null && cstyle.dataPointStyle.shapeProps != null ? true : false;
			// A style with no fill gives a transparent fill color while the legend and outline
			// keep the palette color.
			if (isDps && cstyle.dataPointStyle.fillReference.isNoFill())
				scf.fillColor = -16777216;
			
			if (isDps && cstyle.dataPointStyle.shapeProps.getOutlineProps() != null)
				scf.outlineWidth = baseDriver.getChartML().getBorderWidthPx();
			
			return scf;
		}
		protected internal virtual Axis getHorizontalAxis()
		{
			return bottomHorzAxis;
		}
		/// <summary>
		/// A fill rectangle for the plot area.
		/// </summary>
		public virtual java.awt.geom.Rectangle2D.Double getPlotAreaRectangle()
		{
			ChartDirector.PlotArea pa = ((XYChart) chart).getPlotArea();
			return new java.awt.geom.Rectangle2D.Double(pa.getLeftX(), pa.getTopY(), pa.getWidth(), pa.getHeight());
		}

		public virtual XYChart getChart()
		{
			return (XYChart) chart;
		}
		
		public virtual int getNumClusters()
		{
			return numClusters;
		}

		public virtual void setBarDateMar(double d)
		{
			barDateMar = d;
		}
		/// <summary>
		/// Apply the background, and to the plot area too when its fill is set without a plot background color.
		/// </summary>
		protected internal override void  applyBackground(int i)
		{
			base.applyBackground(i);
			
			ChartML chartml = baseDriver.getChartML();
			// The plot area takes this background only when it has a fill set and no explicit plot
			// background color.
			if (chartml.getPlotAreaProperties() != null && chartml.getPlotAreaProperties().isFillSet() && !chartml.hasPlotBgColor())
				((XYChart) chart).getPlotArea().setBackground(i, -16777216, -16777216);
		}
		/// <summary>
		/// Set this if using percent stacked.
		/// </summary>
		public virtual bool isPercentStacked()
		{
			return percentStacked;
		}

		public virtual void  setPercentStacked(bool b)
		{
			percentStacked = b;
		}
		/// <summary>
		/// The ArrayList BarLayers.
		/// </summary>
		public virtual java.util.ArrayList getBarLayersX0()
		{
			return barLayersX0;
		}
		///<summary>The ArrayList BarLayers. These are the first overlay of the cluster</summary>
		public virtual void addBarLayerX0(int i, BarLayer bl)
		{
			this.barLayersX0.add(bl);
			addOrderedLayer(i, bl);
		}
		/// <summary>
		/// set the number of clusters
		/// </summary>
		public virtual void setNumClusters(int i)
		{
			numClusters = i;
		}
		///<summary>The ArrayList BarLayers. These are the second overlays of the cluster</summary>
		public virtual java.util.ArrayList getBarLayerX1()
		{
			return barLayersX1;
		}
		///<summary>The ArrayList BarLayers. These are the second overlays of the cluster</summary>
		public virtual void addBarLayerX1(int i, BarLayer bl)
		{
			this.barLayersX1.add(bl);
			// The second overlay gets an order 0.1 below its cluster index, so after sorting it
			// sits next to the first overlay of the same cluster and is drawn just behind it.
			addOrderedLayer(i - 0.1f, bl);
		}
	}
}
