/*
 * Builds one custom data label per call on a ChartDirector layer and positions it for the graph
 * type. It picks the font, formats the value, joins the shown parts into the label text and adds
 * it with addCustomDataLabel. A measure box supplied by the caller gets the same font, width limit
 * and text, so its getWidth and getHeight give the label's pixel size for the position maths. Bar
 * labels are then pushed back inside the value axis range, or for outside-end bars the plot
 * margins are widened. Other graph types only get an alignment or a fixed offset. Widened margins
 * are kept per chart in the four static maps across calls until releaseChart removes them.
 */
using ChartDirector;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace net.obteren.chart.chartdirector
{
    public class DataLabelApplicator
    {
        public DataLabelApplicator()
        {
        }

        /// <summary>
        /// The margin maps are keyed by chart object, so margins grown for one chart carry over
        /// between calls for that same chart until releaseChart drops them.
        /// </summary>
        static DataLabelApplicator()
        {
            leftMargin = new HashMap();
            rightMargin = new HashMap();
            topMargin = new HashMap();
            bottomMargin = new HashMap();
        }

        /// <summary>
        /// Largest overflow in pixels seen so far past the plot area's left edge, per chart object;
        /// the other three maps do the same for the right, top and bottom edges, and each is only
        /// ever raised, never lowered, until releaseChart.
        /// </summary>
        private static HashMap leftMargin;
        private static HashMap rightMargin;
        private static HashMap topMargin;
        private static HashMap bottomMargin;

        /// <summary>
        /// Drops the margins recorded for the chart, once all its labels are applied.
        /// </summary>
        public static void releaseChart(BaseChart chart)
        {
            leftMargin.remove(chart);
            rightMargin.remove(chart);
            topMargin.remove(chart);
            bottomMargin.remove(chart);
        }

        /// <summary>
        /// value is both shown and used for placement, and axis gives the min and max that bar
        /// labels are kept within. chart must be an XYChart whenever g is a bar chart, because it
        /// is cast there. maxWidth may be null to leave the width unlimited. scale multiplies the
        /// font size and the pixel offsets.
        /// </summary>
        public static void applyDataLabelProps(net.obteren.chart.chartml.graph.Graph g, ChartDirector.Axis axis, Layer layer, BaseChart chart, int dataSet, int dataItem, double value, string seriesName, object category, net.obteren.chart.chartml.XYChartProps chartProps, net.obteren.chart.chartml.DataLabelProps labelProps, Integer maxWidth, double scale, bool vertical, TextBox measureBox, CDDriver cdd, net.obteren.format.drawingml.text.TextProperties defaultTextProps)
        {
            // Returns before anything is created when there are no label properties or they show
            // nothing, so no text box is added and no margin changes.
            if (labelProps == null || !labelProps.isShowSomething())
            {
                return;
            }
            // All four axes are read here, but only the left vertical and bottom horizontal ones
            // are used below, and only for their crossing values.
            net.obteren.chart.chartml.Axis vertAxLeft = chartProps.getVertAxLeft();
            net.obteren.chart.chartml.Axis vertAxRight = chartProps.getVertAxRight();
            net.obteren.chart.chartml.Axis horzAxBot = chartProps.getHorzAxBot();
            net.obteren.chart.chartml.Axis horzAxTop = chartProps.getHorzAxTop();
            // Defaults are 10 points and the locale's default font, and label text properties
            // replace each one only where they give a value.
            double fontSize = 10.0;
            string fontName = CDUtils.getDefaultFontName(cdd.getLocale());
            if (labelProps.hasDefTxProps())
            {
                net.obteren.format.drawingml.text.TextProperties textProperties = labelProps.getTextProperties();
                string size = textProperties.getRunProperties().getFontSize();
                if (size != null)
                {
                    fontSize = (double)CDUtils.parseOpenXmlFontSz(size);
                }
                string typeface = textProperties.getRunProperties().getTypeface().getValue();
                if (typeface != null)
                {
                    fontName = typeface;
                }
            }
            // The measure box is set up like the label so its size can be read before the label is
            // placed; the size is scaled, so 10 points at scale 2 gives 20.
            measureBox.setFontStyle(fontName);
            measureBox.setFontSize(fontSize * scale);
            if (maxWidth != null)
            {
                measureBox.setMaxWidth(maxWidth.intValue());
            }
            // Format code order: the label's own code, then the graph's override for this data
            // set, then General. The size check keeps get from reading past the end of the
            // override list.
            string pattern = "General";
            if (labelProps.hasNumFmt())
            {
                pattern = labelProps.getNumFmt().getFormatCode();
            }
            else if (g.getDataLabelOverrides().size() > dataSet && ((net.obteren.chart.chartml.DataLabelProps)g.getDataLabelOverrides().get(dataSet)).hasNumFmt())
            {
                pattern = ((net.obteren.chart.chartml.DataLabelProps)g.getDataLabelOverrides().get(dataSet)).getNumFmt().getFormatCode();
            }
            net.obteren.format.excel.ExcelNumberFormatCodeParser parser = new net.obteren.format.excel.ExcelNumberFormatCodeParser(pattern, true);
            net.obteren.format.excel.CellFormatResult formatResult = parser.format(value);
            string valueText = formatResult.getText();
            // When the format code prints a negative number without a leading minus, one is added
            // so the sign still shows.
            if (value < 0.0 && !String.instancehelper_startsWith(valueText, "-"))
            {
                valueText = "-" + valueText;
            }
            // The percent text formats the raw value itself with a whole-percent code, not a share
            // of any total.
            parser = new net.obteren.format.excel.ExcelNumberFormatCodeParser("0%", true);
            formatResult = parser.format(value);
            string percentText = formatResult.getText();
            StringBuffer stringBuffer = new StringBuffer();
            string separator = labelProps.getSeparator(false);
            // Parts go in the order series name, category, value, percent, and a separator is
            // written only before a part that follows another one. With only category and value
            // shown, the text is category, separator, value; a null or empty series name is
            // skipped.
            bool hasContent = false;
            if (labelProps.hasShowSerName() && labelProps.isShowSerName() && seriesName != null && !String.instancehelper_isEmpty(seriesName))
            {
                stringBuffer.append(seriesName);
                hasContent = true;
            }
            if (labelProps.hasShowCatName() && labelProps.isShowCatName() && category != null)
            {
                if (hasContent)
                {
                    stringBuffer.append(separator);
                }
                stringBuffer.append(Object.instancehelper_toString(category));
                hasContent = true;
            }
            if (labelProps.hasShowVal() && labelProps.isShowVal())
            {
                if (hasContent)
                {
                    stringBuffer.append(separator);
                }
                stringBuffer.append(valueText);
                hasContent = true;
            }
            if (labelProps.hasShowPercent() && labelProps.isShowPercent())
            {
                if (hasContent)
                {
                    stringBuffer.append(separator);
                }
                stringBuffer.append(percentText);
            }
            // The style markup goes in front of the text, so the same string, style included, is
            // used both for the chart label and for the measure box below.
            object style = cdd.getChartDriver().getDatalabelStyleCdml(labelProps, !net.obteren.util.StringUtils.isNullOrEmpty(fontName));
            stringBuffer.insert(0, style);
            string labelText = stringBuffer.toString();
            // The label is added first, and every later step only adjusts this text box.
            TextBox textBox = layer.addCustomDataLabel(dataSet, dataItem, labelText, fontName);
            if (maxWidth != null)
            {
                textBox.setMaxWidth(maxWidth.intValue());
            }
            measureBox.setText(labelText);
            // Text colour comes from the label's run fill, falling back to the default text fill,
            // but only when the label has text properties at all; with no fill in either place the
            // colour is left alone.
            net.obteren.format.drawingml.text.TextProperties labelTextProps = labelProps.getTextProperties();
            if (labelTextProps != null)
            {
                net.obteren.format.drawingml.color.BaseFill baseFill = labelTextProps.getRunProperties().getFill();
                if (baseFill == null)
                {
                    baseFill = defaultTextProps.getRunProperties().getFill();
                }
                if (baseFill != null)
                {
                    int color = ((Integer)cdd.getChartDriver().getTextFillBrush().createFill(baseFill)).intValue();
                    textBox.setFontColor(color);
                }
            }
            // A background is set only when the label's shape properties carry a fill.
            net.obteren.format.drawingml.shape.ShapeProps shapeProps = labelProps.getShapeProps();
            if (shapeProps != null && shapeProps.getFill() != null)
            {
                int color = ((Integer)cdd.getChartDriver().getFillBrush().createFill(shapeProps.getFill())).intValue();
                textBox.setBackground(color);
            }
            if (String.instancehelper_equals("barChart", g.getName()))
            {
                // The axis range bounds every bar label below, and crossing values outside it are
                // replaced by the nearer axis end.
                double minValue = (double)axis.getMinValue();
                double maxValue = (double)axis.getMaxValue();
                // The cast needs the chart to be an XYChart on every bar chart call, though only
                // the outside-end branches use it.
                XYChart xyChart = (XYChart)chart;
                // Centred placement is used when asked for, and also when no position is given on
                // a stacked or percent-stacked bar chart. Stacked labels get only the alignment,
                // because the shifting below skips stacked groupings.
                if (String.instancehelper_equals("ctr", labelProps.getDlblPos()) || (labelProps.getDlblPos() == null && (String.instancehelper_equals("stacked", g.getBarProps().getGroupingMode()) || String.instancehelper_equals("percentStacked", g.getBarProps().getGroupingMode()))))
                {
                    textBox.setFontStyle(fontName);
                    textBox.setFontSize(fontSize * scale);
                    textBox.setAlignment(5);
                    if (!String.instancehelper_equals("stacked", g.getBarProps().getGroupingMode()) && !String.instancehelper_equals("percentStacked", g.getBarProps().getGroupingMode()))
                    {
                        // With vertical set, the value axis coordinate is compared with the box
                        // width and the label is moved sideways. Otherwise height is used and the
                        // label is moved up or down; this split repeats in every bar branch.
                        if (vertical)
                        {
                            // The bar's base is the crossing value, clamped to the axis range, and
                            // the label centres between base and value. With axis 0 to 100 and
                            // value 60, no crossing gives middle 30, while a crossing at 20 gives
                            // 40.
                            double crossesAt = (!vertAxLeft.hasCrossesAt()) ? 0.0 : ((double)vertAxLeft.getCrossesAt());
                            double middle;
                            if (crossesAt <= minValue)
                            {
                                middle = (minValue + value) / 2.0;
                            }
                            else if (crossesAt < maxValue)
                            {
                                middle = (crossesAt + value) / 2.0;
                            }
                            else
                            {
                                middle = (maxValue + value) / 2.0;
                            }
                            // Half the box width is taken off so the box is centred on the
                            // midpoint, and d2i truncates any fraction.
                            int start = ByteCodeHelper.d2i(layer.getYCoor(middle) - measureBox.getWidth() / 2.0);
                            int end = start + measureBox.getWidth();
                            // A box starting before the minimum's coordinate is shifted forward by
                            // the gap; otherwise a box ending past the maximum's is shifted back.
                            // For example, a minimum at pixel 100 and a start at 92 give a shift
                            // of 8, and only one side is ever corrected.
                            if (start < layer.getYCoor(minValue))
                            {
                                int shift = layer.getYCoor(minValue) - start;
                                textBox.setPos(shift, 0);
                            }
                            else if (end > layer.getYCoor(maxValue))
                            {
                                int shift = end - layer.getYCoor(maxValue);
                                textBox.setPos(-shift, 0);
                            }
                        }
                        else
                        {
                            double crossesAt = (!horzAxBot.hasCrossesAt()) ? 0.0 : ((double)horzAxBot.getCrossesAt());
                            double middle;
                            if (crossesAt <= minValue)
                            {
                                middle = (minValue + value) / 2.0;
                            }
                            else if (crossesAt < maxValue)
                            {
                                middle = (crossesAt + value) / 2.0;
                            }
                            else
                            {
                                middle = (maxValue + value) / 2.0;
                            }
                            // This is the same midpoint rule as above, measured with the box
                            // height.
                            int start = ByteCodeHelper.d2i(layer.getYCoor(middle) - measureBox.getHeight() / 2.0);
                            int end = start + measureBox.getHeight();
                            // Pixel y grows downward, so the minimum lies at the larger y. A box
                            // whose end passes it is moved up by the excess, and a box whose start
                            // passes the maximum is moved down.
                            if (end > layer.getYCoor(minValue))
                            {
                                int shift = end - layer.getYCoor(minValue);
                                textBox.setPos(0, -shift);
                            }
                            else if (start < layer.getYCoor(maxValue))
                            {
                                int shift = layer.getYCoor(maxValue) - start;
                                textBox.setPos(0, shift);
                            }
                        }
                    }
                }
                else if (String.instancehelper_equals("inBase", labelProps.getDlblPos()))
                {
                    // Inside-base labels sit against the bar's base, on the side facing the value,
                    // and the same one-sided clamp to the axis range follows.
                    textBox.setFontStyle(fontName);
                    textBox.setFontSize(fontSize * scale);
                    if (vertical)
                    {
                        textBox.setAlignment(4);
                        if (!String.instancehelper_equals("stacked", g.getBarProps().getGroupingMode()) && !String.instancehelper_equals("percentStacked", g.getBarProps().getGroupingMode()))
                        {
                            double crossesAt = (!vertAxLeft.hasCrossesAt()) ? 0.0 : ((double)vertAxLeft.getCrossesAt());
                            // A value counts as below the base when it is under the axis minimum,
                            // or inside the range and under the crossing. With axis 0 to 100 and a
                            // crossing at 50, a value of 30 is below and a value of 120 is not.
                            bool below = value < minValue || (value < crossesAt && value >= minValue && value < maxValue);
                            int start;
                            if (below)
                            {
                                // A below value makes the box end at the base, using the maximum
                                // instead when the crossing is at or past it.
                                if (crossesAt < maxValue)
                                {
                                    start = layer.getYCoor(crossesAt) - measureBox.getWidth();
                                }
                                else
                                {
                                    start = layer.getYCoor(maxValue) - measureBox.getWidth();
                                }
                            }
                            else if (crossesAt > minValue)
                            {
                                // Otherwise the box starts at the base, falling back to the
                                // minimum when the crossing is at or under it; with a crossing at
                                // 0 on a 0 to 100 axis, this is the minimum's coordinate.
                                start = layer.getYCoor(crossesAt);
                            }
                            else
                            {
                                start = layer.getYCoor(minValue);
                            }
                            int end = start + measureBox.getWidth();
                            if (start < layer.getYCoor(minValue))
                            {
                                int shift = layer.getYCoor(minValue) - start;
                                textBox.setPos(shift, 0);
                            }
                            else if (end > layer.getYCoor(maxValue))
                            {
                                int shift = end - layer.getYCoor(maxValue);
                                textBox.setPos(-shift, 0);
                            }
                        }
                    }
                    else
                    {
                        textBox.setAlignment(2);
                        if (!String.instancehelper_equals("stacked", g.getBarProps().getGroupingMode()) && !String.instancehelper_equals("percentStacked", g.getBarProps().getGroupingMode()))
                        {
                            // Along y the two cases swap. A below value starts the box at the base
                            // and it extends downward, while any other value ends the box at the
                            // base.
                            double crossesAt = (!horzAxBot.hasCrossesAt()) ? 0.0 : ((double)horzAxBot.getCrossesAt());
                            bool below = value < minValue || (value < crossesAt && value >= minValue && value < maxValue);
                            int start;
                            if (below)
                            {
                                if (crossesAt < maxValue)
                                {
                                    start = layer.getYCoor(crossesAt);
                                }
                                else
                                {
                                    start = layer.getYCoor(maxValue);
                                }
                            }
                            else if (crossesAt > minValue)
                            {
                                start = layer.getYCoor(crossesAt) - measureBox.getHeight();
                            }
                            else
                            {
                                start = layer.getYCoor(minValue) - measureBox.getHeight();
                            }
                            int end = start + measureBox.getHeight();
                            if (end > layer.getYCoor(minValue))
                            {
                                int shift = end - layer.getYCoor(minValue);
                                textBox.setPos(0, -shift);
                            }
                            else if (start < layer.getYCoor(maxValue))
                            {
                                int shift = layer.getYCoor(maxValue) - start;
                                textBox.setPos(0, shift);
                            }
                        }
                    }
                }
                else if (String.instancehelper_equals("inEnd", labelProps.getDlblPos()))
                {
                    // Inside-end labels are placed against the value's own coordinate instead of
                    // the base.
                    textBox.setFontStyle(fontName);
                    textBox.setFontSize(fontSize * scale);
                    if (!String.instancehelper_equals("stacked", g.getBarProps().getGroupingMode()) && !String.instancehelper_equals("percentStacked", g.getBarProps().getGroupingMode()))
                    {
                        if (vertical)
                        {
                            double crossesAt = (!vertAxLeft.hasCrossesAt()) ? 0.0 : ((double)vertAxLeft.getCrossesAt());
                            bool below = value < minValue || (value < crossesAt && value >= minValue && value < maxValue);
                            // With vertical set, a below value starts the box at the value's
                            // coordinate (direction 0) and any other value ends it there
                            // (direction -1).
                            int direction = below ? 0 : -1;
                            int start = layer.getYCoor(value) + direction * measureBox.getWidth();
                            int end = start + measureBox.getWidth();
                            if (start < layer.getYCoor(minValue))
                            {
                                int shift = layer.getYCoor(minValue) - start;
                                textBox.setPos(shift, 0);
                            }
                            else if (end > layer.getYCoor(maxValue))
                            {
                                int shift = end - layer.getYCoor(maxValue);
                                textBox.setPos(-shift, 0);
                            }
                        }
                        else
                        {
                            double crossesAt = (!horzAxBot.hasCrossesAt()) ? 0.0 : ((double)horzAxBot.getCrossesAt());
                            bool below = value < minValue || (value < crossesAt && value >= minValue && value < maxValue);
                            // Along y the choice is reversed: a below value ends the box at the
                            // value's coordinate, and any other value starts it there.
                            int direction = below ? -1 : 0;
                            int start = layer.getYCoor(value) + direction * measureBox.getHeight();
                            int end = start + measureBox.getHeight();
                            if (end > layer.getYCoor(minValue))
                            {
                                int shift = end - layer.getYCoor(minValue);
                                textBox.setPos(0, -shift);
                            }
                            else if (start < layer.getYCoor(maxValue))
                            {
                                int shift = layer.getYCoor(maxValue) - start;
                                textBox.setPos(0, shift);
                            }
                        }
                    }
                }
                else if (vertical)
                {
                    // Every other bar position puts the label one box width past the value. When
                    // that crosses the plot area's edge, the y axis margin is widened instead of
                    // moving the label.
                    PlotArea plotArea = xyChart.getPlotArea();
                    textBox.setFontStyle(fontName);
                    textBox.setFontSize(fontSize * scale);
                    double crossesAt = (!vertAxLeft.hasCrossesAt()) ? 0.0 : ((double)vertAxLeft.getCrossesAt());
                    bool below = value < minValue || (value < crossesAt && value >= minValue && value < maxValue);
                    int start;
                    if (below)
                    {
                        // The offset moves the label one box width back for below values and
                        // forward otherwise, and start is worked out to match so the overflow
                        // check uses the same box.
                        int offset = -measureBox.getWidth();
                        textBox.setPos(offset, 0);
                        start = layer.getYCoor(value) - measureBox.getWidth();
                    }
                    else
                    {
                        int offset = measureBox.getWidth();
                        textBox.setPos(offset, 0);
                        start = layer.getYCoor(value);
                    }
                    int end = start + measureBox.getWidth();
                    if (start < plotArea.getLeftX())
                    {
                        // The overflow past the left edge becomes a margin, kept at the largest
                        // seen for this chart. With the left edge at 50 and a start of 38 the
                        // margin is 12, but a stored 20 stays 20.
                        int margin = plotArea.getLeftX() - start;
                        int otherMargin = 0;
                        if (leftMargin.containsKey(chart))
                        {
                            margin = Math.max(margin, ((Integer)leftMargin.get(chart)).intValue());
                        }
                        if (rightMargin.containsKey(chart))
                        {
                            otherMargin = ((Integer)rightMargin.get(chart)).intValue();
                        }
                        // The stored opposite margin is passed as well so it is kept. In both
                        // branches, setMargin gets the rightMargin value first and the leftMargin
                        // value second.
                        leftMargin.put(chart, Integer.valueOf(margin));
                        xyChart.yAxis().setMargin(otherMargin, margin);
                    }
                    else if (end > plotArea.getRightX())
                    {
                        int margin = end - plotArea.getRightX();
                        int otherMargin = 0;
                        if (rightMargin.containsKey(chart))
                        {
                            margin = Math.max(margin, ((Integer)rightMargin.get(chart)).intValue());
                        }
                        rightMargin.put(chart, Integer.valueOf(margin));
                        if (leftMargin.containsKey(chart))
                        {
                            otherMargin = ((Integer)leftMargin.get(chart)).intValue();
                        }
                        xyChart.yAxis().setMargin(margin, otherMargin);
                    }
                }
                else
                {
                    PlotArea plotArea = xyChart.getPlotArea();
                    textBox.setFontStyle(fontName);
                    textBox.setFontSize(fontSize * scale);
                    double crossesAt = (!horzAxBot.hasCrossesAt()) ? 0.0 : ((double)horzAxBot.getCrossesAt());
                    // Here a value counts as below when it is under the crossing or under the axis
                    // minimum, and below labels are placed under the value.
                    bool below = value < crossesAt || value < minValue;
                    // The offset is the box height plus half the scaled font size. For example,
                    // height 18, font 10 and scale 1.5 give 18 + 7.5, truncated to 25, downward
                    // for below values and upward otherwise.
                    double gap = fontSize * 0.5 * scale;
                    if (below)
                    {
                        int offset = ByteCodeHelper.d2i(measureBox.getHeight() + gap);
                        textBox.setPos(0, offset);
                    }
                    else
                    {
                        int offset = -ByteCodeHelper.d2i(measureBox.getHeight() + gap);
                        textBox.setPos(0, offset);
                    }
                    // The top is estimated as the value's y plus the text box's top after the
                    // offset has been set, so setPos must come before this line.
                    int top = layer.getYCoor(value) + textBox.getTopY();
                    int bottom = top + measureBox.getHeight();
                    if (top < plotArea.getTopY())
                    {
                        // The top overflow is kept as a per-chart maximum, just like the side
                        // margins; both cases pass the topMargin value first and the bottomMargin
                        // value second.
                        int margin = plotArea.getTopY() - top;
                        if (topMargin.containsKey(chart))
                        {
                            margin = Math.max(margin, ((Integer)topMargin.get(chart)).intValue());
                        }
                        topMargin.put(chart, Integer.valueOf(margin));
                        // The bottom margin already recorded for this chart is passed again, so it
                        // is not reset to 0.
                        int otherMargin = 0;
                        if (bottomMargin.containsKey(chart))
                        {
                            otherMargin = ((Integer)bottomMargin.get(chart)).intValue();
                        }
                        xyChart.yAxis().setMargin(margin, otherMargin);
                    }
                    else if (bottom > plotArea.getBottomY())
                    {
                        // This mirrors the top case: a plot bottom of 300 and a box bottom of 312
                        // record 12, unless a larger value is already stored.
                        int margin = bottom - plotArea.getBottomY();
                        int otherMargin = 0;
                        if (bottomMargin.containsKey(chart))
                        {
                            margin = Math.max(margin, ((Integer)bottomMargin.get(chart)).intValue());
                        }
                        bottomMargin.put(chart, Integer.valueOf(margin));
                        if (topMargin.containsKey(chart))
                        {
                            otherMargin = ((Integer)topMargin.get(chart)).intValue();
                        }
                        xyChart.yAxis().setMargin(otherMargin, margin);
                    }
                }
            }
            else if (String.instancehelper_equals("lineChart", g.getName()) || String.instancehelper_equals("scatterChart", g.getName()))
            {
                // Line and scatter labels get an alignment code for each position, and no position
                // is treated like r. For t and b the box is instead moved up 5 or down 20 scaled
                // pixels from its current top, keeping its left; any other position keeps the
                // layer's placement.
                textBox.setFontStyle(fontName);
                textBox.setFontSize(fontSize * scale);
                if (String.instancehelper_equals("ctr", labelProps.getDlblPos()))
                {
                    textBox.setAlignment(5);
                }
                else if (String.instancehelper_equals("l", labelProps.getDlblPos()))
                {
                    textBox.setAlignment(6);
                }
                else if (labelProps.getDlblPos() == null || String.instancehelper_equals("r", labelProps.getDlblPos()))
                {
                    textBox.setAlignment(4);
                }
                else if (String.instancehelper_equals("t", labelProps.getDlblPos()))
                {
                    int y = textBox.getTopY() - ByteCodeHelper.d2i(5.0 * scale);
                    textBox.setPos(textBox.getLeftX(), y);
                }
                else if (String.instancehelper_equals("b", labelProps.getDlblPos()))
                {
                    int y = textBox.getTopY() + ByteCodeHelper.d2i(20.0 * scale);
                    textBox.setPos(textBox.getLeftX(), y);
                }
            }
            else if (String.instancehelper_equals("bubbleChart", g.getName()))
            {
                // Bubble labels use the same alignment choice, but b is set as an alignment code
                // rather than a move, and t has no case.
                textBox.setFontStyle(fontName);
                textBox.setFontSize(fontSize * scale);
                if (String.instancehelper_equals("ctr", labelProps.getDlblPos()))
                {
                    textBox.setAlignment(5);
                }
                else if (String.instancehelper_equals("l", labelProps.getDlblPos()))
                {
                    textBox.setAlignment(6);
                }
                else if (labelProps.getDlblPos() == null || String.instancehelper_equals("r", labelProps.getDlblPos()))
                {
                    textBox.setAlignment(4);
                }
                else if (String.instancehelper_equals("b", labelProps.getDlblPos()))
                {
                    textBox.setAlignment(2);
                }
            }
            else if (String.instancehelper_equals("areaChart", g.getName()))
            {
                // Stacked area labels get the same alignment code as centred labels elsewhere.
                // Separately, outEnd moves the box up 20 scaled pixels, so both can apply to one
                // label.
                textBox.setFontStyle(fontName);
                textBox.setFontSize(fontSize * scale);
                if (String.instancehelper_equals("stacked", g.getAreaProps().getGroupingMode()))
                {
                    textBox.setAlignment(5);
                }
                if (String.instancehelper_equals("outEnd", labelProps.getDlblPos()))
                {
                    int y = textBox.getTopY() - ByteCodeHelper.d2i(20.0 * scale);
                    textBox.setPos(textBox.getLeftX(), y);
                }
            }
        }
    }
}
