/*
 * Turns the graph elements of a ChartML XY chart into ChartDirector layers, using one subclass for
 * each kind of chart. createDriver maps a graph's element name to a bar, line, area or scatter
 * driver. The static list filled in the static constructor holds the same names for supports. Each
 * driver keeps the Graph it renders and the CDXYChartDriver that owns it, and reaches DPI,
 * temporary-file tracking and bar spacing through that owner. Static helpers shared by the
 * subclasses set x-axis date labels and date scales, data symbols and data-label formats, and
 * applyDateLabels returns its parsed dates as an array of the type setDateScale takes.
 */
namespace net.obteren.chart.chartdirector
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Collections.ObjectModel;
    using global::System.ComponentModel;
    using global::System.Diagnostics;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Drawing;
    using global::System.Linq;
    using global::System.Reflection;
    using global::System.Text.RegularExpressions;
    using global::System.Xml;
    using global::System.Xml.Linq;
    using global::System.Xml.XPath;
    using global::net.obteren.env;
    using global::net.obteren.env.image;
    using global::net.obteren.format;
    using global::net.obteren.format.drawingml.text;
    using global::net.obteren.format.excel;
    using global::net.obteren.format.htm;
    using global::net.obteren.util;
    using global::net.obteren.util.datetime;
    using global::net.obteren.util.number;
    using global::org.apache.commons.io;
    using ChartDirector;
    using net.obteren.chart.chartml;
    using net.obteren.chart.chartml.graph;

    public abstract class CDXYGraphDriver : java.lang.Object
    {
        /// <summary>
        /// The ChartML graph element this driver renders; it is set once by the constructor.
        /// </summary>
        protected internal Graph graph;
        /// <summary>
        /// The owning chart driver, which supplies the output DPI, the filesToRemove list and the
        /// setBarDateMar setter used below.
        /// </summary>
        protected internal CDXYChartDriver baseDriver;
        /// <summary>
        /// Element names that supports accepts; it is filled in the static constructor and has to
        /// match the names createDriver handles.
        /// </summary>
        private static java.util.ArrayList charts;
        public static net.obteren.env.Logger log;
        /// <summary>
        /// setDateScale compares this with the computed major step only when the major unit is
        /// months, and applies the axis number format at or above it.
        /// </summary>
        private const int AUTO_YEARLY_ADJUSTMENT_THRESHOLD = 31104000;
        /// <summary>
        /// XYGraphDriverCollection.generateDataSets calls this with the driver's position in the
        /// collection.
        /// </summary>
        public abstract void generateDataSets(int i);
        public abstract void addLayers();
        public abstract void setLegendKeyStyle();
        public abstract void adjustAfterPackPlotArea();
        public static void __clinit()
        {
        }

        /// <summary>
        /// Applies the axis number format code to the x-axis labels as a ChartDirector
        /// {value|format} pattern; an axis with no number format or no format code leaves the
        /// labels untouched.
        /// </summary>
        protected internal static void setDateFormat(XYChart xyc, net.obteren.chart.chartml.Axis axis)
        {
            string formatCode = (axis.getNumFmt() != null) ? axis.getNumFmt().getFormatCode() : null;
            if (formatCode == null)
            {
                return;
            }

            xyc.xAxis().setLabelFormat("{value|" + formatCode + "}");
        }

        /// <summary>
        /// The names are matched exactly and case-sensitively through the list's contains, so
        /// "BarChart" is rejected.
        /// </summary>
        public static bool supports(string str)
        {
            return CDXYGraphDriver.charts.contains(str);
        }

        /// <summary>
        /// Picks the subclass by the graph's element name: scatterChart and bubbleChart share
        /// CDScatterGraphDriver, and any other name throws IllegalArgumentException.
        /// </summary>
        public static CDXYGraphDriver createDriver(Graph g, CDXYChartDriver cdxycd)
        {
            if ("barChart".Equals(g.getName()))
            {
                return new CDBarGraphDriver(g, cdxycd);
            }

            if ("lineChart".Equals(g.getName()))
            {
                return new CDLineGraphDriver(g, cdxycd);
            }

            if ("areaChart".Equals(g.getName()))
            {
                return new CDAreaGraphDriver(g, cdxycd);
            }

            if ("scatterChart".Equals(g.getName()) || "bubbleChart".Equals(g.getName()))
            {
                return new CDScatterGraphDriver(g, cdxycd);
            }

            string a = "Not a supported chart element.";
            java.lang.IllegalArgumentException illegalArgumentException = new java.lang.IllegalArgumentException(a);
            throw illegalArgumentException;
        }

        protected internal CDXYGraphDriver(Graph g, CDXYChartDriver cdxycd)
        {
            graph = g;
            baseDriver = cdxycd;
        }

        /// <summary>
        /// Sets the data symbol of ds from the marker that the graph's line properties return for
        /// index i1. With no line properties, no marker or no marker symbol, ds is left as it is.
        /// i2 is the symbol color unless the marker's shape properties resolve a color against the
        /// document theme.
        /// </summary>
        protected internal virtual void configureMarker(ChartML cml, int i1, DataSet ds, int i2)
        {
            MarkerProps marker = (graph.getLineProps() != null) ? graph.getLineProps().getMarker(i1, -1) : null;
            if (marker == null || marker.getMarkerSymbol() == null)
            {
                return;
            }

            int dpi = baseDriver.getBaseDriver().getDPI();
            net.obteren.document.RgbColor color = (marker.getShapeProps() != null) ? marker.getShapeProps().getColor(cml.getDocHeader().getTheme()) : null;
            if (color != null)
            {
                i2 = color.getChartDirectorColor();
            }

            if (!"picture".Equals(marker.getMarkerSymbol()))
            {
                int symbol = marker.getChartDirectorSymbol();
                // A symbol of -1 leaves the data set without a symbol.
                if (symbol != -1)
                {
                    // Size is scaled by dpi / 72, e.g. size 6 at 96 dpi gives 576 / 72 = 8.
                    ds.setDataSymbol(symbol, dpi * marker.getSize() / 72, i2, -16777216);
                }

                return;
            }

            // A picture marker is fetched by relationship id, rescaled and written to a temporary
            // file, and setDataSymbol2 is then given that file's path.
            try
            {
                net.obteren.document.DocHeader.PictData pictData;
                pictData = cml.getChartMarkerFile(marker.getrId());
                ImageInfo imageInfo;
                imageInfo = ImageHandler.readBitmapHeader(pictData.getData(), pictData.getBitmapType());
                FullImage fullImage;
                // Each scale factor is the target dpi over the image's own dpi, with 96 used when
                // the header gives none; e.g. rendering at 192 dpi an image without dpi gives a
                // factor of 2 on both axes.
                fullImage = ImageHandler.transformBitmap(pictData.getData(), pictData.getBitmapType(), (dpi / ((imageInfo.getDpiX() > 0) ? imageInfo.getDpiX() : 96f)), (dpi / ((imageInfo.getDpiY() > 0) ? imageInfo.getDpiY() : 96f)), 0, 0, 0, 0, false, false, 0);
                java.io.File file;
                file = java.io.File.createTempFile("Marker_", "." + HtmlImage.typeToStr(pictData.getBitmapType()));
                org.apache.commons.io.FileUtils.writeByteArrayToFile(file, fullImage.getData());
                // The file is recorded in the owner's filesToRemove list and is not deleted here.
                baseDriver.filesToRemove.add(file);
                string str = file.getAbsolutePath();
                ds.setDataSymbol2(str);
            }
            catch (java.io.IOException e)
            {
                // Any I/O failure while reading or writing the marker surfaces as a
                // TemplateParseException of type TYPE_FILE_NOT_FOUND.
                throw new TemplateParseException("Could not copy chart marker to disk.", e, TemplateParseException.TYPE_FILE_NOT_FOUND);
            }
        }

        /// <summary>
        /// Parses every value in al with IxriZa.parse and returns the results in list order. A
        /// non-continuous bottom axis, or a single point, gets category labels. Otherwise each
        /// point's x is set from its date on layer l, and bar drivers also get a bar spacing taken
        /// from the date gaps.
        /// </summary>
        protected internal static IxriZa[] applyDateLabels(CDXYGraphDriver cdxygd, XYChart xyc, Layer l, ChartML cml, java.util.ArrayList al)
        {
            int seriesOnX = cml.getXYChartProps().getHorzAxBot().isContinuous() ? 1 : 0;
            IxriZa[] wdtarr = new IxriZa[al.size()];
            for (int i = 0; i < al.size(); i++)
            {
                wdtarr[i] = (IxriZa)ObterenWrapper.unbox(IxriZa.parse(al.get(i)));
            }

            if (seriesOnX == 0 || al.size() == 1)
            {
                // treat as normal axis with labels
                if (cml.getXYChartProps().getHorzAxBot().hasNumFmt())
                {
                    // we have date info, not text
                    string formatCode = cml.getXYChartProps().getHorzAxBot().getNumFmt().getFormatCode();
                    // Each date is formatted with the axis's Excel format code, and a color from
                    // the format becomes a ChartDirector <*color= ...*> markup prefix before the
                    // text.
                    ExcelNumberFormatCodeParser parser = new ExcelNumberFormatCodeParser(formatCode);
                    string[] retlabels = new string[wdtarr.Length];
                    for (int i = 0; i < wdtarr.Length; i++)
                    {
                        CellFormatResult cfr = parser.format(wdtarr[i].getDateIgnoreOffset());
                        string st = "";
                        if (cfr.getColor() != null)
                        {
                            st = "<*color= " + cfr.getColor() + "*>";
                        }

                        retlabels[i] = st + cfr.getText();
                    }

                    xyc.xAxis().setLabels(retlabels);
                }
                else
                {
                    // output texty data
                    ChartDirectorWrapper.setXAxisDateLabels(xyc, wdtarr);
                }
            }
            else
            {
                // we specify the x and y for each point and have a continuous axis.
                ChartDirectorWrapper.setXAxisDateData(l, wdtarr);

                // if we are a bar graph and we are being fed the X axis as a date/time, adjust
                // the distance between bars based on the distance between data points.
                if (wdtarr.Length > 1 && cdxygd is CDBarGraphDriver)
                {
                    // The smallest gap between neighbouring dates, over the whole span, gives the
                    // spacing fraction; e.g. dates at day 0, 1 and 3 have gaps of 1 and 2 days, so
                    // 1 / 3 ≈ 0.333 goes to setBarDateMar.
                    long minTime = long.MaxValue;
                    for (int i = 0; i < wdtarr.Length - 1; i++)
                    {
                        IxriZa wdt = wdtarr[i];
                        IxriZa wdt2 = wdtarr[i + 1];
                        long itime = wdt2.getDateIgnoreOffset().getTime() - wdt.getDateIgnoreOffset().getTime();
                        if (itime < minTime)
                        {
                            minTime = itime;
                        }
                    }

                    long rangeTime = wdtarr[wdtarr.Length - 1].getDateIgnoreOffset().getTime() - wdtarr[0].getDateIgnoreOffset().getTime();
                    double pixTime = minTime / (double)rangeTime;
                    cdxygd.baseDriver.setBarDateMar(pixTime);
                }
            }

            return wdtarr;
        }

        /// <summary>
        /// Sets a date scale on the x axis from the axis bounds and the data dates, then derives
        /// major and minor step sizes from the CDUtils unit tables. An empty array clears the
        /// labels and returns before any bound is read.
        /// </summary>
        protected internal static void setDateScale(XYChart xyc, net.obteren.chart.chartml.Axis axis, IxriZa[] wdtarr)
        {
            if (wdtarr.Length == 0)
            {
                xyc.xAxis().setLabels(new string[0]);
                return;
            }

            IxriZa wdt;
            IxriZa wdt2;
            if (!axis.hasMinValue() && !axis.hasMaxValue())
            {
                // Sorts the caller's array in place, so the caller also sees it ordered
                // afterwards.
                java.util.Arrays.sort(wdtarr);
                java.time.temporal.TemporalAmount stepFreq = CDUtils.getAxisDateStep(axis, 1, wdtarr);
                wdt = wdtarr[0];
                // With no bounds, the scale ends one step after the latest date.
                wdt2 = wdtarr[wdtarr.Length - 1].plus(stepFreq);
            }
            else if (axis.hasMinValue() && axis.hasMaxValue())
            {
                wdt = IxriZa.fromExcelDatetime(axis.getMinValue().doubleValue(), true);
                wdt2 = IxriZa.fromExcelDatetime(axis.getMaxValue().doubleValue(), true);
            }
            else if (axis.hasMinValue())
            {
                // With only a minimum, the end is the last date pushed out by the gap between the
                // minimum and the first date; e.g. minimum day 1 and dates day 5 to day 20 give an
                // end at day 24.
                wdt = IxriZa.fromExcelDatetime(axis.getMinValue().doubleValue(), true);
                java.util.GregorianCalendar gc = new java.util.GregorianCalendar();
                gc.setTime(wdt.getDateIgnoreOffset());
                java.util.GregorianCalendar gc2 = new java.util.GregorianCalendar();
                gc2.setTime(wdtarr[0].getDateIgnoreOffset());
                long diff = gc2.getTimeInMillis() - gc.getTimeInMillis();
                java.util.GregorianCalendar gc3 = new java.util.GregorianCalendar();
                gc3.setTime(wdtarr[wdtarr.Length - 1].getDateIgnoreOffset());
                // Field 13 is Calendar.SECOND, so the millisecond gap is added as whole seconds.
                gc3.add(13, (int)(diff / 1000L));
                wdt2 = new IxriZa(gc3);
            }
            else
            {
                wdt2 = IxriZa.fromExcelDatetime(axis.getMaxValue().doubleValue(), true);
                java.util.GregorianCalendar gc = new java.util.GregorianCalendar();
                gc.setTime(wdt2.getDateIgnoreOffset());
                java.util.GregorianCalendar gc2 = new java.util.GregorianCalendar();
                gc2.setTime(wdtarr[0].getDateIgnoreOffset());
                long diff = gc2.getTimeInMillis() - gc.getTimeInMillis();
                java.util.GregorianCalendar gc3 = new java.util.GregorianCalendar();
                gc3.setTime(wdtarr[wdtarr.Length - 1].getDateIgnoreOffset());
                gc3.add(13, (int)(diff / 1000L));
                wdt = new IxriZa(gc3);
            }

            double majorUnit = 0;
            int majorMulti = 1;
            string majorUnits;
            // An explicit major unit comes from the axis, and its multiple is truncated to an int,
            // so 2.7 becomes 2. Otherwise CDUtils.getBestUnit picks a unit from the range and the
            // point count, and the pick is written back to the axis.
            if (axis.hasMajorUnit())
            {
                majorUnits = axis.getMajorTimeUnit();
                majorMulti = IKVM.Runtime.ByteCodeHelper.d2i(axis.getMajorUnit().doubleValue());
            }
            else
            {
                majorUnits = CDUtils.getBestUnit(wdt, wdt2, wdtarr.Length);
                axis.setMajorTimeUnit(majorUnits);
            }

            // The step is the multiple times the MULTIPLIER entry at the unit name's index in
            // UNITS; a name not in UNITS leaves the step at 0.
            for (int i = 0; i < CDUtils.UNITS.Length; i++)
            {
                if (CDUtils.UNITS[i].Equals(majorUnits))
                {
                    majorUnit = majorMulti * CDUtils.MULTIPLIER[i];
                    break;
                }
            }

            // The minor unit defaults to one month unless the axis has a base time unit, whose
            // multiple comes from the minor unit when that is present.
            double minorUnit = 0;
            string minorUnits = "months";
            int minorMulti = 1;
            if (axis.hasBaseTimeUnit())
            {
                minorUnits = axis.getBaseTimeUnit();
                if (axis.getMinorUnit() != null)
                {
                    minorMulti = IKVM.Runtime.ByteCodeHelper.d2i(axis.getMinorUnit().doubleValue());
                }
            }

            for (int i = 0; i < CDUtils.UNITS.Length; i++)
            {
                if (CDUtils.UNITS[i].Equals(minorUnits))
                {
                    minorUnit = minorMulti * CDUtils.MULTIPLIER[i];
                    break;
                }
            }

            if (majorUnits.Equals("months") && majorUnit >= AUTO_YEARLY_ADJUSTMENT_THRESHOLD)
            {
                setDateFormat(xyc, axis);
            }

            ChartDirectorWrapper.setDateScale(xyc.xAxis(), wdt, wdt2, majorUnit, minorUnit);
        }

        /// <summary>
        /// Parses a number with an optional unit suffix. The first UNITS entry that ends the string
        /// is stripped and its MULTIPLIER applied, so "3" followed by a unit name yields 3 times
        /// that unit's multiplier. A string with no known suffix keeps a multiplier of 1. Returns
        /// null when the rest is not a number or fails to parse.
        /// </summary>
        public static java.lang.Double convertUnitsToSeconds(string str)
        {
            int i;
            try
            {
                {
                    long multiplier = 1;
                    for (i = 0; i < CDUtils.UNITS.Length; i++)
                    {
                        if (str.EndsWith(CDUtils.UNITS[i], StringComparison.Ordinal))
                        {
                            multiplier = CDUtils.MULTIPLIER[i];
                            str = str.Substring(0, str.Length - CDUtils.UNITS[i].Length);
                            break;
                        }
                    }

                    if (!NumberUtils.isProbablyANumber(str))
                    {
                        return null;
                    }

                    return java.lang.Double.valueOf(java.lang.Double.parseDouble(str) * multiplier);
                }
            }
            catch (java.lang.NumberFormatException)
            {
                // ignore
            }

            TRAP.trap();
            return null;
        }

        /// <summary>
        /// Sets up data labels on the layer from ChartML label properties and returns the
        /// ChartDirector text box for further styling, or null when nothing is shown. The font size
        /// defaults to 10 and the font to the locale default, and the default text properties
        /// override both. The size is then multiplied by scale.
        /// </summary>
        protected internal static ChartDirector.TextBox applyDataLabels(DataLabelProps dlp, Layer chartdirector_layer, double scale, bool agg)
        {
            if (dlp == null || !dlp.isShowSomething())
            {
                return null;
            }

            double fontSize = 10;
            string fontFace = CDUtils.getDefaultFontName(java.util.Locale.getDefault());
            if (dlp.hasDefTxProps())
            {
                TextProperties textProperties = dlp.getTextProperties();
                if (textProperties.getRunProperties().getFontSize() != null)
                {
                    fontSize = CDUtils.parseOpenXmlFontSz(textProperties.getRunProperties().getFontSize());
                }

                if (textProperties.getRunProperties().getTypeface().getValue() != null)
                {
                    fontFace = textProperties.getRunProperties().getTypeface().getValue();
                }
            }

            bool isDefault = false;
            ChartDirector.TextBox ds;
            // Each known position sets the data label style with its own alignment, while "inEnd"
            // keeps ChartDirector's default alignment. Any other or missing position is the
            // default case, the only one that may use aggregate labels.
            if ("ctr".Equals(dlp.getDlblPos()))
            {
                ds = chartdirector_layer.setDataLabelStyle(fontFace, fontSize * scale);
                ds.setAlignment(5);
            }
            else
            {
                if ("inBase".Equals(dlp.getDlblPos()))
                {
                    ds = chartdirector_layer.setDataLabelStyle(fontFace, fontSize * scale);
                    if (agg)
                    {
                        ds.setAlignment(4);
                    }
                    else
                    {
                        ds.setAlignment(2);
                    }
                }
                else
                {
                    if ("inEnd".Equals(dlp.getDlblPos()))
                    {
                        ds = chartdirector_layer.setDataLabelStyle(fontFace, fontSize * scale);
                    }
                    else
                    {
                        if ("l".Equals(dlp.getDlblPos()))
                        {
                            ds = chartdirector_layer.setDataLabelStyle(fontFace, fontSize * scale);
                            ds.setAlignment(6);
                        }
                        else
                        {
                            if ("r".Equals(dlp.getDlblPos()))
                            {
                                ds = chartdirector_layer.setDataLabelStyle(fontFace, fontSize * scale);
                                ds.setAlignment(4);
                            }
                            else
                            {
                                isDefault = true;
                                if (agg)
                                {
                                    ds = chartdirector_layer.setAggregateLabelStyle(fontFace, fontSize * scale);
                                }
                                else
                                {
                                    ds = chartdirector_layer.setDataLabelStyle(fontFace, fontSize * scale);
                                }
                            }
                        }
                    }
                }
            }

            // Builds the label template from the parts shown, in a fixed order of series name,
            // category, value and percent, with the separator only between parts; e.g. name and
            // value with separator ", " give "{dataSetName}, {value}".
            java.lang.StringBuffer format = new java.lang.StringBuffer();
            string sep = dlp.getSeparator(false);
            bool somethingSet = false;
            if (dlp.hasShowSerName() && dlp.isShowSerName())
            {
                format.append("{dataSetName}");
                somethingSet = true;
            }

            if (dlp.hasShowCatName() && dlp.isShowCatName())
            {
                if (somethingSet)
                {
                    format.append(sep);
                }

                format.append("{xLabel}");
                somethingSet = true;
            }

            if (dlp.hasShowVal() && dlp.isShowVal())
            {
                if (somethingSet)
                {
                    format.append(sep);
                }

                format.append("{value}");
                somethingSet = true;
            }

            if (dlp.hasShowPercent() && dlp.isShowPercent())
            {
                if (somethingSet)
                {
                    format.append(sep);
                }

                // The |0 format shows the percent with no decimal places.
                format.append("{percent|0}%");
            }

            // Aggregate Labels (i.e. Labels on bars) only get placed if the set is specifically
            // to do so and the defined position is one of the default types.
            if (agg && isDefault)
            {
                chartdirector_layer.setAggregateLabelFormat(format.toString());
            }
            else
            {
                chartdirector_layer.setDataLabelFormat(format.toString());
            }

            return ds;
        }


        /// <summary>
        /// Fills the list of supported names; it has to stay in step with the branches of
        /// createDriver.
        /// </summary>
        static CDXYGraphDriver()
        {
            charts = new java.util.ArrayList();
            log = net.obteren.env.Logger.getLogger(ikvm.runtime.Util.getClassFromTypeHandle(typeof(CDXYGraphDriver).TypeHandle));
            charts.add("barChart");
            charts.add("lineChart");
            charts.add("areaChart");
            charts.add("scatterChart");
            charts.add("bubbleChart");
        }

        /// <summary>
        /// Ordered list of graph drivers for one chart, each built from a graph through
        /// createDriver.
        /// </summary>
        public class XYGraphDriverCollection : java.lang.Object
        {
            internal java.util.ArrayList drivers;
            public XYGraphDriverCollection()
            {
                drivers = new java.util.ArrayList();
            }

            /// <summary>
            /// An unsupported graph name throws from createDriver, and nothing is added.
            /// </summary>
            public virtual void add(Graph g, CDXYChartDriver cdxycd)
            {
                drivers.add(CDXYGraphDriver.createDriver(g, cdxycd));
            }

            public virtual int size()
            {
                return drivers.size();
            }

            public virtual CDXYGraphDriver get(int i)
            {
                return (CDXYGraphDriver)drivers.get(i);
            }

            /// <summary>
            /// Generates data sets driver by driver in insertion order, passing each its index in
            /// the list.
            /// </summary>
            public virtual void generateDataSets()
            {
                for (int i = 0; i < drivers.size(); i++)
                {
                    ((CDXYGraphDriver)drivers.get(i)).generateDataSets(i);
                }
            }
        }
    }
}
