/*
 * Renders a pie or donut chart on a ChartDirector PieChart in two passes driven by the base
 * driver. startChart creates the chart first. renderPrelayout then gathers the data values and
 * labels, colors and outlines each sector, sets the start angle and builds the data label formats.
 * renderPostlayout sizes and centres the pie from the chart, title, legend and label space,
 * applies explosion and the donut hole, and recolors the sectors once the pie rectangle is known.
 * The two passes share state through the pieChart, dataValues, pieProps, dlblProps and pieAreaRect
 * fields, so prelayout must run before postlayout.
 */
using System;
using System.Collections;
using net.obteren.chart.chartml;
using net.obteren.chart.chartml.graph;
using net.obteren.chart.datasource;
using net.obteren.env;
using net.obteren.format.drawingml.color;
using net.obteren.format.drawingml.shape;
using net.obteren.format.drawingml.text;
using net.obteren.format.excel;
using net.obteren.util;

namespace net.obteren.chart.chartdirector
{
    /**
     * This class will start and render a pie chart.
     */

    public class CDPieChartDriver : CDChartDriver
    {
        /// <summary>
        /// Shared logger for this driver type.
        /// </summary>
        public static Logger log = Logger.getLogger(typeof(CDPieChartDriver));


        /** Constant indicating that data labels cannot be directly positioned by absolute radius. */
        private const int INVALID_RADIUS = -1;

        /// <summary>
        /// Assigned nowhere in this class; the methods below take the graph as a parameter or read
        /// the first chart node instead.
        /// </summary>
        private Graph graph;
        /// <summary>
        /// Graph-level data label properties, stored by applyDataLabels and then read by
        /// buildLabelFormatString, so that method depends on applyDataLabels running first.
        /// </summary>
        private DataLabelProps dlblProps;
        /// <summary>
        /// Typed view of the inherited chart, assigned at the start of renderPrelayout.
        /// </summary>
        private ChartDirector.PieChart pieChart;
        /// <summary>
        /// Values of the plotted series, filled in renderPrelayout; its length is the sector count
        /// passed to the colour palette.
        /// </summary>
        private double[] dataValues;
        /// <summary>
        /// Bounds of the pie area, created only in renderPostlayout and null before then; override
        /// fills are created against it.
        /// </summary>
        private java.awt.geom.Rectangle2D.Double pieAreaRect;
        /// <summary>
        /// Pie properties of the first chart node, read by the label layout helpers during
        /// postlayout.
        /// </summary>
        private PieGraphProperties pieProps;

        /**
         * Call startChart to create a PieChart, and return it for manipulation.
         * 
         * @param i1    Width of the resulting bitmap graph (in pixels).
         * @param i2    Height of the resulting bitmap graph (in pixels).
         * @return  The base chart that we are drawing on (in this case a PieChart).
         */
        public override ChartDirector.BaseChart startChart(int i1, int i2)
        {
            // Stores the new chart in the inherited chart field, which every other method casts
            // back to a PieChart.
            chart = new ChartDirector.PieChart(i1, i2);
            return chart;
        }

        public CDPieChartDriver(CDDriver cdd) : base(cdd)
        {
        }

        /// <summary>
        /// Applies depth and rotation only when the chart's 3D view properties are set, so a flat
        /// pie keeps the ChartDirector defaults.
        /// </summary>
        private void apply3dSettings()
        {
            View3DProperties props = baseDriver.getChartML().getView3DProperties();
            if (props.isSet())
            {
                // The X rotation is doubled before it is passed as the 3D angle, so a rotation of
                // 30 becomes 60.
                pieChart.set3D(props.getDepthPercent(), 2 * props.getRotationX());
            }
        }

        /// <summary>
        /// Sets one sector's colour: a per-point fill override wins, otherwise the palette colour
        /// for this index out of dataValues.Length sectors is used.
        /// </summary>
        private void colorSector(Graph graph, int index)
        {
            ChartDirector.PieChart pieChart = (ChartDirector.PieChart)chart;
            ChartDirector.Sector sector = pieChart.getSector(index);

            java.util.HashMap sectorPropOverrides = graph.getPieProps().getSectorStyleOverrides();
            // Override maps are keyed by boxed Integer indexes, so the lookup must use the same
            // boxed type.
            java.lang.Integer key32 = java.lang.Integer.valueOf(index);
            int colorVal;
            if (sectorPropOverrides.containsKey(key32) &&
                    ((ShapeProps)sectorPropOverrides.get(key32)).getFill() != null)
            {
                BaseFill bf = ((ShapeProps)sectorPropOverrides.get(key32)).getFill();
                // The fill is built against pieAreaRect, which stays null until renderPostlayout;
                // this is why postlayout calls colorSector again.
                colorVal = ((java.lang.Integer)getFillBrush().createFill(bf, pieAreaRect)).intValue();
            }
            else
            {
                colorVal = getColorPalette().getColor(index, dataValues.Length);
            }
            sector.setColor(colorVal);
        }

        /// <summary>
        /// Sets a sector's border from the per-point outline override, or else from the chart
        /// style's data point outline, and leaves the sector untouched when neither exists.
        /// </summary>
        private void applySectorOutline(Graph graph, int index)
        {
            ChartDirector.PieChart pieChart = (ChartDirector.PieChart)chart;
            ChartDirector.Sector sector = pieChart.getSector(index);

            java.util.HashMap sectorPropOverrides = graph.getPieProps().getSectorStyleOverrides();
            java.lang.Integer key32 = java.lang.Integer.valueOf(index);
            OutlineProps outlineProps = null;
            if (sectorPropOverrides.containsKey(key32) &&
                    ((ShapeProps)sectorPropOverrides.get(key32)).getOutlineProps() != null)
            {
                outlineProps = ((ShapeProps)sectorPropOverrides.get(key32)).getOutlineProps();
            }
            else
            {
                net.obteren.chart.chartml.ChartStyle chartStyle = baseDriver.getChartML().getChartStyle();
                if (chartStyle != null && chartStyle.dataPointStyle != null && chartStyle.dataPointStyle.shapeProps != null)
                {
                    outlineProps = chartStyle.dataPointStyle.shapeProps.getOutlineProps();
                }
            }

            if (outlineProps == null)
            {
                return;
            }
            // Outline width is stored in twips and converted to pixels at the driver's DPI, then
            // truncated to an int.
            int lineWidth = (int)CDUtils.twipsToPx(outlineProps.getWidthTwips(), baseDriver.getDPI());
            // White is used when the outline has no fill of its own.
            int colorVal = net.obteren.document.RgbColor.WHITE.getColor();
            if (outlineProps.getFill() != null)
            {
                colorVal = ((java.lang.Integer)getFillBrush().createFill(outlineProps.getFill())).intValue();
            }
            // Only half the pixel width is passed, using integer division, so a 3 px outline gives
            // a border width of 1.
            sector.setStyle(0, colorVal, lineWidth / 2);
            return;
        }

        /// <summary>
        /// Builds the label font, colours and per-sector format strings when any labels are shown;
        /// otherwise it installs a format with no value field, so sectors get no label text.
        /// </summary>
        private void applyDataLabels(ChartDirector.PieChart pieChart, double scale, double[] vals, Graph graph)
        {
            dlblProps = graph.getDataLabelProps();

            // Label visibility is decided from the first chart node, not from the graph passed in.
            if (hasDataLabels(baseDriver.getChartML()))
            {
                DataLabelProps dataLabelOverrides = graph.getPieProps().getDataLabelOverrides();

                ChartDirector.TextBox textBox = pieChart.setLabelStyle();
                // Best fit, read from the overrides when they exist and from the graph props
                // otherwise, maps to side layout with a transparent box; every other position
                // starts as circle layout and may be moved inward later by positionInsideLabels.
                if ((dataLabelOverrides != null && dataLabelOverrides.isLayoutBestfit()) ||
                    (dataLabelOverrides == null && dlblProps.isLayoutBestfit()))
                {
                    pieChart.setLabelLayout(ChartDirector.Chart.SideLayout);
                    textBox.setBackground(ChartDirector.Chart.Transparent);
                }
                else
                {
                    pieChart.setLabelLayout(ChartDirector.Chart.CircleLayout);
                }

                double fontSize = 10; //default in CD
                string fontName = CDUtils.getDefaultFontName(baseDriver.getLocale());
                string fontSizeStr = null;
                string tfc = null;
                TextProperties tp;
                // Font size and typeface are resolved separately: a value set in the overrides
                // wins, and the graph-level props only fill in what the overrides left unset.
                if (dataLabelOverrides != null && dataLabelOverrides.hasDefTxProps())
                {
                    tp = dataLabelOverrides.getTextProperties();
                    fontSizeStr = tp.getRunProperties().getFontSize();
                    if (fontSizeStr != null)
                    {
                        fontSize = CDUtils.parseOpenXmlFontSz(fontSizeStr);
                    }
                    tfc = tp.getRunProperties().getTypeface().getValue();
                    if (tfc != null)
                    {
                        fontName = tfc;
                    }
                }
                if (dlblProps != null && dlblProps.hasDefTxProps())
                {
                    tp = dlblProps.getTextProperties();
                    if (fontSizeStr == null)
                    {
                        fontSizeStr = tp.getRunProperties().getFontSize();
                        if (fontSizeStr != null)
                        {
                            fontSize = CDUtils.parseOpenXmlFontSz(fontSizeStr);
                        }
                    }
                    if (tfc == null)
                    {
                        tfc = tp.getRunProperties().getTypeface().getValue();
                        if (tfc != null)
                        {
                            fontName = tfc;
                        }
                    }
                }

                // The point size is multiplied by the DPI scale factor, so the default 10 at a
                // factor of 1.5 becomes 15.
                double scaledFontSize = fontSize * scale;
                textBox = pieChart.setLabelStyle(fontName, scaledFontSize);
                // Graph-level props are applied first and overrides second, so override fills and
                // colours replace the graph-level ones on the shared text box.
                applyLabelStyleProps(pieChart, textBox, dlblProps);
                applyLabelStyleProps(pieChart, textBox, dataLabelOverrides);

                // The format is built once and reused for every sector; getFinalLabelFormat hands
                // back a copy, so the per-sector insert below never changes it.
                java.lang.StringBuffer finalLabelStr = buildLabelFormatString(dataLabelOverrides, dlblProps);

                net.obteren.chart.chartml.ChartStyle labelChartStyle = baseDriver.getChartML().getChartStyle();
                net.obteren.chart.chartml.ChartStyle.StyleDefinition dataLabelStyleDef =
                    labelChartStyle != null ? labelChartStyle.dataLabelStyle : null;

                for (int i = 0; i < vals.Length; i++)
                {
                    // Unless the chart style's data label font has no fill, each sector label
                    // takes its sector's palette colour as font colour.
                    if (dataLabelStyleDef == null || !dataLabelStyleDef.font.isNoFill())
                    {
                        ChartDirector.TextBox sectorTextBox = pieChart.getSector(i).setLabelStyle(fontName, scaledFontSize);
                        sectorTextBox.setFontColor(getColorPalette().getColor(i, vals.Length));
                    }
                    java.lang.StringBuffer finalLabelFormat = getFinalLabelFormat(dlblProps, dataLabelOverrides, finalLabelStr, vals[i]);
                    // The style markup from the overrides is prefixed to each sector's format.
                    finalLabelFormat.insert(0, getDatalabelStyleCdml(dataLabelOverrides));
                    pieChart.getSector(i).setLabelFormat(finalLabelFormat.ToString());
                }

                //  Important: Must set the label format to something different after setting the sector labels
                //  above. The reason is because CD assumes the default label rule applies to all sectors otherwise after
                //  setting the per-sector labels!
                pieChart.setLabelFormat("{value}");
            }
            else
            {
                // No labels are shown, so the default format carries only a colour tag and no
                // field placeholder.
                pieChart.setLabelFormat("<*color=000000*>");
            }
        }

        /// <summary>
        /// Returns true when any show flag (value, percent or category name) is on, in either the
        /// per-point overrides or the graph-level props, with the overrides checked first.
        /// </summary>
        private static bool hasDataLabels(ChartML chartML)
        {
            Graph graph1 = (Graph)chartML.getChartNodes().get(0);

            DataLabelProps graphLabelProps = graph1.getDataLabelProps();
            DataLabelProps ptLabelProps = graph1.getPieProps().getDataLabelOverrides();

            if (graphLabelProps == null && ptLabelProps == null)
            {
                return false;
            }
            else
            {
                if (ptLabelProps != null)
                {
                    // A delete flag in the overrides hides labels even if the graph-level props
                    // would show them; a delete flag at graph level is not checked here.
                    if (ptLabelProps.hasDelete() && ptLabelProps.isDelete())
                    {
                        return false;
                    }
                    if (ptLabelProps.hasShowVal() && ptLabelProps.isShowVal())
                    {
                        return true;
                    }
                    if (ptLabelProps.hasShowPercent() && ptLabelProps.isShowPercent())
                    {
                        return true;
                    }
                    if (ptLabelProps.hasShowCatName() && ptLabelProps.isShowCatName())
                    {
                        return true;
                    }
                }
                if (graphLabelProps != null)
                {
                    if (graphLabelProps.hasShowVal() && graphLabelProps.isShowVal())
                    {
                        return true;
                    }
                    if (graphLabelProps.hasShowPercent() && graphLabelProps.isShowPercent())
                    {
                        return true;
                    }
                    if (graphLabelProps.hasShowCatName() && graphLabelProps.isShowCatName())
                    {
                        return true;
                    }

                }
                return false;
            }
        }

        /**
         * Apply delayed styling on the text box and its sector's labels.
         * @param pieChart The ChartDirector pie chart to style.
         * @param textBox The style text box to apply the style to.
         * @param props The DataLabelProps instance that contains the style information.
         */
        private void applyLabelStyleProps(ChartDirector.PieChart pieChart, ChartDirector.TextBox textBox,
                DataLabelProps props)
        {
            // Null props are skipped, so callers can pass the optional overrides without checking
            // them first.
            if (props == null || textBox == null)
            {
                return;
            }

            ShapeProps shapeProps = props.getShapeProps();
            if (shapeProps != null && shapeProps.getFill() != null)
            {
                int fill = ((java.lang.Integer)getFillBrush().createFill(shapeProps.getFill())).intValue();
                // An outline of -1 is passed to setBackground when the label shape has no outline
                // fill.
                int outline = -1;
                if (shapeProps.getOutlineProps() != null && shapeProps.getOutlineProps().getFill() != null)
                {
                    outline = ((java.lang.Integer)getFillBrush().createFill(shapeProps.getOutlineProps().getFill())).intValue();
                    // The join line takes the label outline colour only for labels positioned at
                    // the outside end.
                    if ("outEnd".Equals(props.getDlblPos()))
                    {
                        pieChart.setJoinLine(outline);
                    }
                }
                textBox.setBackground(fill, outline);
            }
            TextProperties textProps = props.getTextProperties();
            if (textProps != null && textProps.getRunProperties() != null)
            {
                TextRunProperties runProps = textProps.getRunProperties();
                BaseFill bf = runProps.getFill();
                if (bf != null)
                {
                    int fontColorVal = ((java.lang.Integer)getFillBrush().createFill(bf)).intValue();
                    textBox.setFontColor(fontColorVal);
                }
            }
        }

        /**
         * Build the basic label format string which will be used to create the
         * formatting string for both chart level and sector labels.
         *
         * @param dataLabelOverrides The individual data label overrides for this
         * sector.
         * @param datalabelProps The overall data labels.
         */
        private java.lang.StringBuffer buildLabelFormatString(
                DataLabelProps dataLabelOverrides, DataLabelProps datalabelProps)
        {
            // The locale of the document header decides which decimal and grouping characters go
            // into the ChartDirector number fields.
            java.util.Locale locale = baseDriver.getDocHeader().getCharProps().getLocale();
            java.text.DecimalFormat df = ((java.text.DecimalFormat)java.text.NumberFormat.getInstance(locale));
            // Both separators are kept as ints and cast back to char when appended, so in a locale
            // with comma grouping and dot decimals a field reads {value|0,.}.
            int decVal = df.getDecimalFormatSymbols().getDecimalSeparator();
            int groupVal = df.getDecimalFormatSymbols().getGroupingSeparator();

            String separator = dataLabelOverrides != null ? dataLabelOverrides.getSeparator(true) : datalabelProps.getSeparator(true);
            //   Number format options for the value label and percent label; default to whole numbers.
            String defaultNumDigitsFmt = "0";
            String labelFmtString = "";
            if (dataLabelOverrides != null && dataLabelOverrides.getNumFmt() != null)
            {
                labelFmtString = dataLabelOverrides.getNumFmt().getFormatCode();
            }
            else if (datalabelProps != null && datalabelProps.getNumFmt() != null)
            {
                labelFmtString = datalabelProps.getNumFmt().getFormatCode();
            }
            // IndexOf must be above 0, so a code that starts with a dot is ignored. For "0.00%"
            // the dot is at 1 and the percent at 4, so Substring(2, 2) gives "00" and two digits
            // are used.
            if (labelFmtString.IndexOf('.') > 0 && labelFmtString.IndexOf('%') > 0)
            {
                //  Is there a valid way to tell the number of fractional digits from the custom format code
                //  string? Going to look for the period character and then look for an optional percent. All
                //  stuff in between is what we'll want to use.
                String num = labelFmtString.Substring(labelFmtString.IndexOf('.') + 1, labelFmtString.IndexOf('%') - (labelFmtString.IndexOf('.') + 1));
                int digits = num.Length;
                defaultNumDigitsFmt = digits.ToString();
            }
            else if (labelFmtString.IndexOf('.') > 0)
            {
                // Without a percent sign everything after the dot is counted, so "#,##0.0" gives
                // one digit.
                String num = labelFmtString.Substring(labelFmtString.IndexOf('.') + 1);
                int digits = num.Length;
                defaultNumDigitsFmt = digits.ToString();
            }

            java.lang.StringBuffer sb = new java.lang.StringBuffer();
            int numLabelsAdded = 0;
            // Each of the three parts (category name, value, percent) is taken from the overrides
            // when they set that flag, and otherwise from the graph-level props, in that fixed
            // order.
            if (dataLabelOverrides != null && dataLabelOverrides.hasShowCatName())
            {
                if (dataLabelOverrides.isShowCatName())
                {
                    // numLabelsAdded decides whether a separator is needed, so with category name
                    // and value both on and separator "; " the result is "{label}; {value|0,.}".
                    if (numLabelsAdded != 0)
                    {
                        sb.append(separator);
                    }
                    sb.append("{label}");
                    numLabelsAdded++;
                }
            }
            else if (dlblProps != null && dlblProps.hasShowCatName())
            {
                if (dlblProps.isShowCatName())
                {
                    if (numLabelsAdded != 0)
                    {
                        sb.append(separator);
                    }
                    sb.append("{label}");
                    numLabelsAdded++;
                }
            }
            if (dataLabelOverrides != null && dataLabelOverrides.hasShowVal())
            {
                if (dataLabelOverrides.isShowVal())
                {
                    if (numLabelsAdded != 0)
                    {
                        sb.append(separator);
                    }
                    sb.append("{value|" + defaultNumDigitsFmt + (char)groupVal + (char)decVal + "}");
                    numLabelsAdded++;
                }
            }
            else if (dlblProps != null && dlblProps.hasShowVal())
            {
                if (dlblProps.isShowVal())
                {
                    if (numLabelsAdded != 0)
                    {
                        sb.append(separator);
                    }
                    sb.append("{value|" + defaultNumDigitsFmt + (char)groupVal + (char)decVal + "}");
                    numLabelsAdded++;
                }
            }
            if (dataLabelOverrides != null && dataLabelOverrides.hasShowPercent())
            {
                if (dataLabelOverrides.isShowPercent())
                {
                    if (numLabelsAdded != 0)
                    {
                        sb.append(separator);
                    }
                    // The percent field is always appended last, so no count increment is needed
                    // after it.
                    sb.append("{percent|" + defaultNumDigitsFmt + (char)groupVal + (char)decVal + "}%");
                }
            }
            else if (dlblProps != null && dlblProps.hasShowPercent())
            {
                if (dlblProps.isShowPercent())
                {
                    if (numLabelsAdded != 0)
                    {
                        sb.append(separator);
                    }
                    sb.append("{percent|" + defaultNumDigitsFmt + (char)groupVal + (char)decVal + "}%");
                }
            }
            return sb;
        }

        /**
         * Sets values specific to a sector label.
         *
         * @param dlp1  One of the label properties objects - real, if applicable.
         * May be null.
         * @param dlp2  One of the label properties objects - real. Won't be null.
         * @param sb Sb.
         * @param d D.
         */
        protected internal virtual java.lang.StringBuffer getFinalLabelFormat(
                DataLabelProps dlp1, DataLabelProps dlp2, java.lang.StringBuffer sb, double d)
        {
            // The second props object, when present, decides whether a number format exists;
            // applyDataLabels passes the overrides as this argument.
            DataLabelProps dlp = (dlp2 != null ? dlp2 : dlp1);
            // The Excel number format is applied only when the built format is exactly "{value}";
            // the value d is then formatted into literal text that replaces the field.
            if (dlp.hasNumFmt() && sb.ToString().Equals("{value}"))
            {
                // apply excel numformat
                ChartML.NumberFormat nf = dlp1 != null ? dlp1.getNumFmt() : null;
                if (dlp2.hasNumFmt())
                {
                    nf = dlp2.getNumFmt();
                }
                String code = nf.getFormatCode();
                if (!StringUtils.isNullOrEmpty(code))
                {
                    ExcelNumberFormatCodeParser p =
                            new ExcelNumberFormatCodeParser(code, true);
                    CellFormatResult res = p.format(d);
                    sb = new java.lang.StringBuffer(res.getText());
                }
            }
            // A new buffer is always returned so callers may change it without touching the shared
            // format built by buildLabelFormatString.
            return new java.lang.StringBuffer(sb.toString());
        }


        /**
         * Compute a set of padding offsets to push the plot area away from the edge
         * of the image if the legend is set to overlay=false.
         *
         * @return The padding offsets.
         */
        private ChartElementMeasurer.Margins getLegendPaddingOffsets()
        {
            ChartElementMeasurer.Margins offsets = new ChartElementMeasurer.Margins();
            // An overlaid legend needs no extra room, so the offsets stay at their defaults.
            if (!baseDriver.getLegendData().isLegendOverlay())
            {
                // adds a slight pad between legend and chart width.
                int offSetFactor = (int)CDUtils.inToPx((double)7 / 96, baseDriver.getDPI());
                CDDriver.LegendData ld = baseDriver.getLegendData();
                string effectivePos = "";
                // For an overridden position the effective side is worked out from the legend data
                // and then used in the comparisons below.
                if ("OVERRIDDEN".Equals(ld.getLegendPos()))
                {
                    effectivePos = getEffectiveLegendPos(ld);
                }
                if ("l".Equals(ld.getLegendPos()) || "l".Equals(effectivePos))
                {
                    offsets.left += offSetFactor + pieChart.getLegend().getWidth();
                }
                else if ("t".Equals(ld.getLegendPos()) || "t".Equals(effectivePos))
                {
                    offsets.top += offSetFactor + pieChart.getLegend().getHeight();
                }
                else if ("r".Equals(ld.getLegendPos()) || "r".Equals(effectivePos))
                {
                    // Right and bottom offsets are negative because they are added to the far
                    // edges, pulling plotXMax and plotYMax inward.
                    offsets.right -= offSetFactor + pieChart.getLegend().getWidth();
                }
                else if ("b".Equals(ld.getLegendPos()) || "b".Equals(effectivePos))
                {
                    offsets.bottom = -(offSetFactor + pieChart.getLegend().getHeight());
                }
            }
            return offsets;
        }

        /// <summary>
        /// Moves a right-hand legend to just past the plot's right edge plus half of a 14/96 inch
        /// gap; with a right edge of 319 and a gap of 7 the legend's left edge goes to 326.
        /// </summary>
        private void adjustLegendMarginsPostPlotLayout(
                ChartElementMeasurer.Margins margins)
        {
            // Only the literal "r" position is handled; an overridden position that resolves to
            // the right is left where it is.
            if ("r".Equals(baseDriver.getLegendData().getLegendPos()))
            {
                // Need to shift the legend left - the pie sectors are left justified
                // skewing the legend too far to the right.
                int gapFactor = (int)CDUtils.inToPx((double)14 / 96, baseDriver.getDPI()) / 2;
                int xAdjustment = (int)(margins.right + gapFactor);
                pieChart.getLegend().setPos(xAdjustment, pieChart.getLegend().getTopY());
            }
        }

        /// <summary>
        /// The flag passed by renderPostlayout is whether the chart is a donut; best fit counts as
        /// outside only when it is false.
        /// </summary>
        private bool isOutsideLabelLayout(bool has3D)
        {
            int dim = has3D ? 1 : 0;
            // No label layout means outside, so space is reserved for outside labels.
            if (pieProps == null || pieProps.getLabelLayout() == null)
            {
                // Default for both 2D and 3D is outside
                return true;
            }
            LabelLayoutProperties.PositionType pos = pieProps.getLabelLayout().getLabelPosition();
            return (pos == LabelLayoutProperties.PositionType.OUTEND ||
                    ((dim == 0) && pos == LabelLayoutProperties.PositionType.BESTFIT));
        }

        /**
         * Position the inside labels, using edge padding and LabelPos.
         * 
         * @param paddingWidth  Amount or padding around chart.
         * @param pieAreaRadius The area used by the pie itself (radius).
         * @param holeRadius    Pie hole radius, if applicable (-1 if no hole).
         */
        private void positionInsideLabels(int paddingWidth, int pieAreaRadius, int holeRadius)
        {
            // pieProps and its label layout are not null here, because isOutsideLabelLayout
            // returns true when either is missing, and then this method is not called.
            LabelLayoutProperties llProps = pieProps.getLabelLayout();
            LabelLayoutProperties.PositionType position = llProps.getLabelPosition();
            // A negative radius offset moves ChartDirector circle-layout labels inside the pie
            // rim; positions that are not handled here keep the layout set in applyDataLabels.
            if (position == LabelLayoutProperties.PositionType.BESTFIT)
            {
                // With a hole, best fit centres labels in the ring: a radius of 80 and a hole of
                // 40 give an offset of -20.
                if (holeRadius == INVALID_RADIUS)
                {
                    // No hole, so place the labels half way in like the center layout.
                    pieChart.setLabelLayout(ChartDirector.Chart.CircleLayout,
                        -pieAreaRadius / 2);
                }
                else
                {
                    // Place the labels midway between the hole and the outer edge.
                    pieChart.setLabelLayout(
                        ChartDirector.Chart.CircleLayout,
                        -(pieAreaRadius - holeRadius) / 2);
                }
            }
            else if (position == LabelLayoutProperties.PositionType.CTR)
            {
                pieChart.setLabelLayout(ChartDirector.Chart.CircleLayout,
                    -pieAreaRadius / 2);
            }
            else if (position == LabelLayoutProperties.PositionType.INEND)
            {
                // Place the labels just inside the outer edge.
                pieChart.setLabelLayout(ChartDirector.Chart.CircleLayout,
                    -paddingWidth);
            }
        }

        // ------------------------------------------------------------------ //
        // PRE & POST LAYOUT                                                  //
        // ------------------------------------------------------------------ //

        /**
         * Prelayout activities.
         *
         * @exception net.obteren.format.TemplateParseException
         */
        protected internal override void renderPrelayout()
        {
            // Cached for the helper methods, which use this field during both layout passes.
            pieChart = (ChartDirector.PieChart)chart;

            net.obteren.chart.datasource.IChartDataSet cds = baseDriver.getChartDataSet();

            double dpi = baseDriver.getDPI();

            // apply 3d settings
            apply3dSettings();

            // by the excel model, there can be multiple pies - only use the 
            // first series of the first chart (should we look for the first
            // included series?).
            String seriesTitle = null;
            bool found = false;
            java.util.ArrayList alsDataValues = new java.util.ArrayList();
            string[] Labels = null;
            // Every series across all graphs is walked; after the first series is taken, only
            // series with the same title are kept, and their points are appended after the earlier
            // ones.
            for (int k2 = 0 ; k2 < cds.graphs().size() ; k2++ )
            {
                IGraphDataSet gds = (IGraphDataSet)cds.graphs().get(k2);
                // Because of excel's pivot table rules, what we call category is really the series
                ChartColumnMetaData[] colMetaData = gds.getColumnMetaData();
                // Points are read only when the graph has exactly three metadata columns;
                // otherwise the values stay 0 and the labels stay null.
                bool hasCategories = colMetaData.Length == 3;
                java.util.Iterator seriesIter = gds.getSeries().iterator();
                while (seriesIter.hasNext())
                {
                    IChartSeries series = (IChartSeries)seriesIter.next();
                    if (found)
                    {
                        if (seriesTitle == null || !seriesTitle.Equals(series.getTitle()))
                        {
                            // hide all but the first series.
                            continue;
                        }
                    }
                    seriesTitle = series.getTitle();
                    found = true;
                    IChartPlotPoint[] pts = series.getPlotPoints();
                    double[] als = new double[pts.Length];
                    // Labels is replaced for each accepted series, so the labels of the last
                    // accepted series are the ones passed to setData.
                    Labels = new string[pts.Length];
                    for (int j = 0 ; hasCategories && j < pts.Length ; j++)
                    {
                        IChartPlotPoint pt = pts[j];
                        try
                        {
                            // Column 0 is the label text and column 1 the numeric value; a wrong
                            // type is wrapped in a RuntimeException, so rendering stops.
                            Labels[j] = pt.getString(0);
                        }
                        catch (IllegalOperationException iooe)
                        {
                            throw new java.lang.RuntimeException("Unexpected non-string value.", iooe);
                        }
                        try
                        {
                            // A missing value becomes a zero-sized sector rather than an error.
                            if (pt.getObject(1) != null)
                            {
                                als[j] = pt.getDouble(1);
                            }
                            else
                            {
                                als[j] = 0;
                            }
                        }
                        catch (IllegalOperationException ooe)
                        {
                            throw new java.lang.RuntimeException("Unexpected non-double value.", ooe);
                        }
                    }

                    for (int j = 0 ; j < als.Length ; j++)
                    {
                        alsDataValues.add(java.lang.Double.valueOf(als[j]));
                    }
                }
            }

            // add titles
            if (baseDriver.hasChartTitleData())
            {
                string txt = baseDriver.getChartTitleData().getCDML();
                if (txt == null && seriesTitle != null)
                {
                    if (txt == null)
                    {
                        RichTextBody rtb = baseDriver.getChartML().createDefaultTitleBody(seriesTitle);
                        txt = baseDriver.getMarkupBuilder().parseChartMLTextBody(rtb, false);
                    }
                    baseDriver.setChartTitle(txt);
                }
            }
            Graph graph = (Graph)baseDriver.getChartML().getChartNodes().get(0);
            pieProps = graph.getPieProps();

            // The boxed values are copied into the dataValues field, which later steps use for the
            // sector count.
            dataValues = new double[alsDataValues.size()];
            for (int j = 0 ; j < alsDataValues.size() ; j++)
            {
                dataValues[j] = ((java.lang.Double)alsDataValues.get(j)).doubleValue();
            }
            /* Used as part of the tool tip. */
            pieChart.setData(dataValues, Labels);

            // set colors
            for (int j = 0 ; j < dataValues.Length ; j++)
            {
                colorSector(graph, j);
                applySectorOutline(graph, j);
            }

            //  Apply the first slice angle, might as well do it here.
            pieChart.setStartAngle(pieProps.getFirstSliceAng());

            // apply data labels     
            applyDataLabels(pieChart, baseDriver.getDpiScaleFactor(), dataValues, graph);
        }

        /**
         * Postlayout activities.
         *
         * @exception net.obteren.format.TemplateParseException
         */
        protected internal override void renderPostlayout()
        {
            // A local cast is used here rather than the pieChart field set during prelayout.
            ChartDirector.PieChart pieChart = (ChartDirector.PieChart)chart;
            ChartML chartML = baseDriver.getChartML();
            PieGraphProperties.DonutChartProps donutChartProps = chartML.getDonutChartProps();
            bool isDonutChart = (donutChartProps != null);

            int dpi = baseDriver.getDPI();
            int chartX = baseDriver.getChartWidthPx();
            int chartY = baseDriver.getChartHeightPx();
            // Label room is 15/72 inch and legend padding 7/48 inch, both converted to pixels at
            // the chart DPI.
            int labelPaddingFactorPx = (int)CDUtils.inToPx((double)15 / 72, dpi);
            int legendPaddingFactor = (int)CDUtils.inToPx((double)7 / 48, dpi);

            int plotX;
            int plotY;
            int plotWidth;
            int plotHeight;
            // Explicit plot-area overrides are used as fractions of the chart size: a left value
            // of 0.1 on a 400 px chart gives plotX 40.
            if (chartML.hasPALayoutOverrides())
            {
                double leftPercent = (double)chartML.getPALayoutOverrides().getLeftPercent();
                double topPercent = (double)chartML.getPALayoutOverrides().getTopPercent();
                double widthPercent = (double)chartML.getPALayoutOverrides().getWidthPercent();
                double heightPercent = (double)chartML.getPALayoutOverrides().getHeightPercent();

                plotX = (int)(pieChart.getWidth() * leftPercent);
                plotY = (int)(pieChart.getHeight() * topPercent);
                plotWidth = (int)(pieChart.getWidth() * widthPercent);
                plotHeight = (int)(pieChart.getHeight() * heightPercent);

                // In this path a non-overlaid legend only has its position adjusted; the plot
                // rectangle from the overrides is left unchanged.
                if (baseDriver.hasLegend() && !baseDriver.getLegendData().isLegendOverlay())
                {
                    ChartElementMeasurer.Margins legendPaddingOffsets = getLegendPaddingOffsets();

                    ChartElementMeasurer.Margins margins = new ChartElementMeasurer.Margins(
                            chartX - legendPaddingFactor,
                            plotX,
                            plotY,
                            chartY - legendPaddingFactor);

                    margins = margins.combine(legendPaddingOffsets);

                    adjustLegendMarginsPostPlotLayout(margins);
                }
            }
            else
            {
                // Once we know the dimensions of the various objects located
                // around the pie chart (such as titles, labels, and legends),
                // we'll shrink and relocate the pie chart itself appropriately
                // so everything fits into the window again.
                plotX = legendPaddingFactor;
                plotY = legendPaddingFactor;
                int plotXMax = chartX - legendPaddingFactor;
                int plotYMax = chartY - legendPaddingFactor;
                // A title that is not manually placed pushes the pie down by its box height plus
                // 1/16 inch.
                if (baseDriver.hasChartTitleData() && !baseDriver.getChartTitleData().isEdgeModeManualLayout())
                {
                    // Only bump the pie graph down when the title is explicitly called out.
                    plotY += (int)CDUtils.inToPx((double)1 / 16, dpi);
                    plotY += baseDriver.getChartTitleData().getTitleBox().getHeight();
                }

                if (baseDriver.hasLegend())
                {
                    ChartElementMeasurer.Margins legendPaddingOffsets = getLegendPaddingOffsets();

                    //  Margins have computed maxY - minY which will yield a negative number    
                    //  for the default postion at the bottom of the chart.
                    plotYMax = (int)(plotYMax + legendPaddingOffsets.bottom);

                    plotY = (int)(plotY + legendPaddingOffsets.top);

                    plotXMax = (int)(plotXMax + legendPaddingOffsets.right);
                    plotX = (int)(plotX + legendPaddingOffsets.left);

                    adjustLegendMarginsPostPlotLayout(new ChartElementMeasurer.Margins(
                            plotXMax, plotX, plotY, plotYMax));
                }
                // Outside labels need room on every side, so the plot shrinks by the label
                // padding: with 20 px the example becomes 34..299 by 34..266.
                if (hasDataLabels(chartML) && isOutsideLabelLayout(isDonutChart))
                {
                    plotX += labelPaddingFactorPx;
                    plotY += labelPaddingFactorPx;
                    plotXMax -= labelPaddingFactorPx;
                    plotYMax -= labelPaddingFactorPx;
                }
                plotWidth = plotXMax - plotX;
                plotHeight = plotYMax - plotY;
            }
            int pieCenterX = plotX + (plotWidth / 2);
            int pieCenterY = plotY + (plotHeight / 2);
            // The pie fits the smaller side; a 265 by 232 plot gives a radius of 116 centred at
            // (166, 150).
            int pieAreaRadius = java.lang.Math.min(plotWidth, plotHeight) / 2;
            int xDist = 0;

            // Hole ratio defaults to half the radius unless a positive hole size percentage is
            // set.
            double holeRadius = 0.5;
            if (pieProps.getHoleSize() > 0)
            {
                holeRadius = pieProps.getHoleSize() / 100.00D;
            }

            // Check for exploded pie.
            Graph graph = (Graph)chartML.getChartNodes().get(0);
            // For an exploded pie, xDist is radius / (1 + 100 / explosion); a radius of 100 and
            // explosion 25 give 100 / 5 = 20 px, applied to every sector.
            if (graph.getPieProps().getExplosion() > 0)
            {
                double expPercent = graph.getPieProps().getExplosion() / 100.00D;
                xDist = (int)(pieAreaRadius / (1 + (1 / expPercent)));
                pieChart.setExplode(-1, xDist);

                // When exploded, the hole ratio comes straight from the hole size, so a size of 0
                // gives no hole instead of the 0.5 default.
                holeRadius = graph.getPieProps().getHoleSize() / 100.00D;
            }

            /* Number less than or equal to 1 to create a hole in the middle. */
            int holeRadiusPx = (int)(pieAreaRadius * holeRadius);


            // set the position, size and background on the pie
            int pieRadiusPx = pieAreaRadius - xDist;
            // The explosion distance is taken off the radius so exploded sectors stay inside the
            // plot area.
            if (!isDonutChart)
            {
                pieChart.setPieSize(pieCenterX, pieCenterY, pieRadiusPx);
            }
            else
            {
                // The inner radius also shrinks by the explosion scaled by the hole ratio: 50 -
                // (int)(20 * 0.5) = 40, with an outer radius of 100 - 20 = 80.
                int donutInnerAreaRadius = holeRadiusPx - (int)(xDist * holeRadius);
                // Subtract the exploded distance from the overall pie diameter if exploded.
                int donutOuterAreaRadius = pieAreaRadius - xDist;
                pieChart.setDonutSize(pieCenterX, pieCenterY, 
                    donutInnerAreaRadius, donutOuterAreaRadius);
            }

            //  Save area and to create Chart-level label underlays on chart draw.
            pieAreaRect = new java.awt.geom.Rectangle2D.Double();
            pieAreaRect.x = plotX;
            pieAreaRect.y = plotY;
            pieAreaRect.width = pieAreaRadius * 2;
            pieAreaRect.height = pieAreaRadius * 2;

            // Sectors are coloured again now that pieAreaRect exists, so override fills are built
            // against real pie bounds.
            for (int j = 0 ; j < dataValues.Length ; j++)
            {
                colorSector(graph, j);
            }

            //  Adjust inline layout bounds.
            if (hasDataLabels(chartML) && !isOutsideLabelLayout(isDonutChart))
            {
                positionInsideLabels(labelPaddingFactorPx, pieRadiusPx,
                    isDonutChart ? holeRadiusPx : INVALID_RADIUS);
            }
        }
    }
}
