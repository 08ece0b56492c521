using System;
using System.IO;
using System.Linq;
using System.Text;
using java.io;
using java.nio.charset;
using java.util;
using net.obteren.chart.chartdirector;
using net.obteren.document;
using net.obteren.document.xml;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.format.drawingml;
using net.obteren.format.drawingml.color;
using net.obteren.format.drawingml.shape;
using net.obteren.format.drawingml.text;
using net.obteren.format.presml;
using net.obteren.util;
using Logger = net.obteren.env.Logger;
using String = System.String;
using StringWriter = System.IO.StringWriter;

namespace net.obteren.format.chartml
{
    /// <summary>
    /// A chart in ChartML object.
    /// 
    /// Charts are saved in XML inside the Open XML file. They are a undocumented Microsoft format. The outside wrapper
    /// is documented (except for the schema is in DrawingML) so CHART and CHARTSPACE nodes map to objects (we save off
    /// the data in the node rather than generate it from objects, so unmapped stuff doesn't get lost).
    /// </summary>
    public class ChartML
    {
        /** Global logger object. */

        public static Logger log = Logger.getLogger(typeof(ChartML));
        
        private ShapeProps plotAreaProperties;
        
        private ShapeProps chartProps;
        
        private View3DProperties view3DProperties = new View3DProperties();
        
        private DocHeader docHeader;
        
        private IChartMLCarrier chartXmlData;
        
        private bool _isRoundedCorners = false;
        
        private UserShapes userShapes;
        
        private Legend legend = null;
        
        private String caBkgdClr = null;
        
        private LayoutOverrides paLayoutOverrides = null;
        
        private ChartTitle chartTitle = null;
        
        private ArrayList /*<Graph>*/ chartNodes = new ArrayList();
        
        private net.obteren.format.chartml.graph.PieGraphProperties.DonutChartProps donutChartProps = null;
        
        private XYChartProps xyProps;
        
        private bool isXYChart = false;
        
        internal XYAxisSet xyAxisSet;
        
        private ShapeProps chartBorderProps;
        
        /// <summary>
        /// This is in twips and defaults to 15. It is overwritten only by a valid integer EMU width
        /// from the chart-space outline.
        /// </summary>
        private int borderThicknessTwips = 15;
        
        private bool _isBorderNoLine = false;
        
        private String borderColor = "868686";
        
        private ColorStyle colorStyle = null;
        
        /// <summary>
        /// This is the fallback colour-style number. It is used only when no "colors" part is
        /// referenced.
        /// </summary>
        private int fallBackColorStyleId = 2;
        
        private ChartStyle chartStyle = null;

        public virtual XYChartProps getXYChartProps()
        {
            return xyProps;
        }

        public virtual Legend getLegend()
        {
            return legend;
        }

        /// <summary>Returns style properties of the chart.</summary>
        ///
        /// <returns>style properties.</returns>
        public virtual ChartStyle getChartStyle()
        {
            // The parsed style is cached. The default returned when no style part exists is not
            // cached, so each call yields a new instance.
            if (chartStyle != null)
            {
                return chartStyle;
            }
            var styleBytes = findReferencedFile("style");
            if (styleBytes == null)
            {
                return new ChartStyle();
            }
            chartStyle = (ChartStyle) BaseXmlProperty.createFromXml(
                new ByteArrayInputStream(styleBytes), typeof(ChartStyle));
            return chartStyle;
        }

        /// <summary>Initalize ChartML.</summary>
        ///
        /// <param name="chartXmlData">our chart XML and meta data for the chart.</param>
        /// <param name="docHeader">document header in containing document.</param>
        public ChartML(IChartMLCarrier chartXmlData, DocHeader docHeader)
        {
            this.chartXmlData = chartXmlData;
            this.docHeader = docHeader;

            TinyDocument chartDoc = null;
            try
            {
                // The chart XML string is re-encoded as UTF-8 bytes because the loader reads from
                // a stream.
                chartDoc = TinyDocument.load(new ByteArrayInputStream(
                    Encoding.UTF8.GetBytes(chartXmlData.getChartXml())));
            }
            catch (TinyException e)
            {
                // The parse failure is rethrown as an unchecked Java RuntimeException, so a
                // ChartML is never left half-built.
                TRAP.trap();
                const string errMsg = "Could not load chart XML in chart provider.";
                log.fatal(errMsg, e);
                throw new java.lang.RuntimeException(errMsg, e);
            }

            TinyElement rcEl = (TinyElement) chartDoc.selectSingleNode(
                "c", "http://schemas.openxmlformats.org/drawingml/2006/chart",
                "/c:chartSpace/c:roundedCorners");
            // Only the exact string "1" turns rounded corners on. Any other value, or a missing
            // attribute, leaves them off.
            if (rcEl != null && rcEl.containsAttribute("val"))
            {
                if ("1" == rcEl.getAttribute("val"))
                {
                    _isRoundedCorners = true;
                }
            }

            // find the user shapes
            TinyElement usEl = (TinyElement) chartDoc.selectSingleNode(
                "c", "http://schemas.openxmlformats.org/drawingml/2006/chart",
                "/c:chartSpace/c:userShapes");
            // userShapes stays null when the chart has no c:userShapes reference. hasUserShapes
            // checks for this, and the contained text boxes may still be empty.
            if (usEl != null)
            {
                userShapes = new UserShapes(usEl);
            }
            
            TinyElement parentNode = chartDoc.selectSingleNode("c",
                "http://schemas.openxmlformats.org/drawingml/2006/chart",
                "/c:chartSpace/c:chart/c:legend") as TinyElement;
            if (parentNode != null)
            {
                legend = (Legend) BaseXmlProperty.createFromXml(parentNode.getXmlString(), typeof(Legend));
            }

            // the title is after the legend.
            parentNode = chartDoc.selectSingleNode("c",
                "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:chart/c:title") as TinyElement;
            if (parentNode != null)
            {
                chartTitle = new ChartTitle(parentNode);
            }

            TinyElement plotArea = (TinyElement) chartDoc.selectSingleNode(
                "c", "http://schemas.openxmlformats.org/drawingml/2006/chart",
                "/c:chartSpace/c:chart/c:plotArea");
            // This matches every plot-area child whose qualified name contains "Chart", such as
            // c:barChart or c:pieChart. Document order is preserved in chartNodes.
            TinyList list = plotArea.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart",
                "*[contains(name(), 'Chart')]");
            Iterator iter = list.iterator();
            while (iter.hasNext())
            {
                TinyElement chartEl = (TinyElement) iter.next();
                // getChartStyle caches the parsed style once a "style" part exists. Without one,
                // it builds a new default ChartStyle for each graph.
                chartNodes.add(new net.obteren.format.chartml.graph.Graph(chartEl, getChartStyle()));
                
                // every chart has axes - see if we have created the axis yet
                bool isIndDep = ChartUtils.isIndDep(chartEl);
                if (isIndDep)
                {
                    // The first category/value or scatter node decides the concrete axis-set type.
                    // Every later XY node is added to that same set, whatever its own kind.
                    if (xyAxisSet == null)
                    {
                        xyAxisSet = new XYAxisSet.IndDepAxProps(plotArea, chartEl);
                    }
                    else
                    {
                        xyAxisSet.addChart(plotArea, chartEl);
                    }
                }
                bool isScat = ChartUtils.isScat(chartEl);
                if (isScat)
                {
                    if (xyAxisSet == null)
                    {
                        xyAxisSet = new XYAxisSet.ScatterAxProps(plotArea, chartEl);
                    }
                    else
                    {
                        xyAxisSet.addChart(plotArea, chartEl);
                    }
                }
                if (ChartUtils.isDoughnut(chartEl))
                {
                    donutChartProps = new net.obteren.format.chartml.graph.PieGraphProperties.DonutChartProps();
                }
                // This is reassigned on every chart node, so after the loop it reflects only the
                // last node in the plot area. xyProps is rebuilt for each XY node, but it always
                // wraps the single shared xyAxisSet.
                isXYChart = isIndDep || isScat;
                if (isXYChart)
                {
                    xyProps = new XYChartProps(xyAxisSet);
                }
            }

            // manual layout
            parentNode = (TinyElement) plotArea.selectSingleNode("c",
                "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:layout/c:manualLayout");
            // The manual layout is looked up relative to the plot area, not the chart space. When
            // it is absent, paLayoutOverrides stays null and hasPALayoutOverrides reports false.
            if (parentNode != null)
            {
                paLayoutOverrides = (LayoutOverrides) BaseXmlProperty.createFromXml(
                    parentNode.getXmlString(), typeof(LayoutOverrides));
            }

            // shape props are actually set at 2 levels making deciding how to set even simpler - do all plot area first, then chart overalls.
            parentNode = (TinyElement) plotArea.selectSingleNode("c",
                "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr");
            if (parentNode != null)
            {
                plotAreaProperties = (ShapeProps) BaseXmlProperty.createFromXml(parentNode.getXmlString(), typeof(ShapeProps));
            }

            // The same c:spPr node is parsed again further down into chartProps. The two fields
            // hold separately parsed objects built from identical XML.
            parentNode = (TinyElement) chartDoc.selectSingleNode("c",
                "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:spPr");
            if (parentNode != null)
            {
                chartBorderProps = (ShapeProps) BaseXmlProperty.createFromXml(
                    parentNode.getXmlString(), typeof(ShapeProps));
            }
            
            // The background colour is taken only from an a:solidFill/a:srgbClr. Other fill kinds
            // leave caBkgdClr null, so hasCABkgdClr reports false.
            if (parentNode != null)
            {
                var tempNode = (TinyElement) parentNode.selectSingleNode(
                    "a", "http://schemas.openxmlformats.org/drawingml/2006/main",
                    "a:solidFill/a:srgbClr");
                if (tempNode != null)
                {
                    caBkgdClr = tempNode.getAttribute("val");
                }

                // border color
                var ndBorderLine = (TinyElement) parentNode.selectSingleNode(
                    "a", "http://schemas.openxmlformats.org/drawingml/2006/main",
                    "a:ln");
                // Without an a:ln element, the border keeps all three defaults: 15 twips, a drawn
                // line, and colour "868686".
                if (ndBorderLine != null)
                {
                    string strWidth = ndBorderLine.getAttribute("w");
                    // If the w attribute is missing, fractional or negative, the constructor
                    // default of 15 twips is kept.
                    if (StringUtils.isNonNegIntNoFrac(strWidth))
                    {
                        // The width is in EMU, where 12700 EMU make one point and one point is 20
                        // twips (635 EMU per twip). For example, w="12700" gives 20 twips.
                        var widthEmu = java.lang.Integer.parseInt(strWidth); //EMU
                        borderThicknessTwips = net.obteren.util.Convert.emuToTwips(widthEmu);
                    }
                    var ndNoFill = (TinyElement) ndBorderLine.selectSingleNode(
                        "a", "http://schemas.openxmlformats.org/drawingml/2006/main",
                        "a:noFill");
                    // When the outline is a:noFill, the colour lookup is skipped, so borderColor
                    // keeps its default "868686" even though no line is drawn.
                    _isBorderNoLine = ndNoFill != null;
                    if (_isBorderNoLine == false)
                    {
                        //assume the color don't have transparency
                        var ndBorderColor = (TinyElement) ndBorderLine.selectSingleNode(
                            "a", "http://schemas.openxmlformats.org/drawingml/2006/main",
                            "a:solidFill/a:srgbClr");
                        if (ndBorderColor != null)
                        {
                            // Only an sRGB solid fill replaces the default border colour. Scheme
                            // or preset colours leave "868686" in place.
                            borderColor = ndBorderColor.getAttribute("val");
                        }
                    }
                }
            }

            TinyElement spNode = (TinyElement) chartDoc.selectSingleNode("c",
                "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:spPr");
            if (spNode != null)
            {
                chartProps = (ShapeProps) BaseXmlProperty.createFromXml(spNode.getXmlString(), typeof(ShapeProps));
            }

            TinyElement view3DNode = (TinyElement) chartDoc.selectSingleNode("c",
                "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:chart/c:view3D");
            // If there is no c:view3D, the empty View3DProperties created at field initialisation
            // is returned instead of null.
            if (view3DNode != null)
            {
                view3DProperties = (View3DProperties) BaseXmlProperty.createFromXml(
                    view3DNode.getXmlString(), typeof(View3DProperties));
            }


            // The fallback style number is read only from the mc:Fallback branch of
            // mc:AlternateContent. It stays at 2 when that element or its val attribute is absent.
            // It is used only by getColorStyle, and only when the carrier holds no "colors" part.
            TinyElement styleNode = (TinyElement)chartDoc.selectSingleNode(ChartUtils.ChartNamespacesMap, "/c:chartSpace/mc:AlternateContent/mc:Fallback/c:style");
            if (styleNode != null && styleNode.containsAttribute("val"))
            {
                fallBackColorStyleId = java.lang.Integer.parseInt(styleNode.getAttribute("val"));
            }
        }

        /**
         * Border thickness as rendered in pixels.
         *
         * @return border thickness in pixels.
         */

        public virtual int getBorderWidthPx()
        {
            // Twips are 1/1440 inch, so this is a 300 dpi conversion. For example, the default 15
            // twips becomes 15 / 1440 * 300 = 3.125 px, and the int cast truncates that to 3. Any
            // border thinner than about 4.8 twips renders as 0 px.
            int borderPx = (int) CDUtils.twipsToPx(getBorderThicknessTwips(), 300);
            return borderPx;
        }


        /// <summary>View the chart nodes.</summary>
        ///
        /// <returns>the chart nodes.</returns>
        public virtual ArrayList getChartNodes()
        {
            return chartNodes;
        }

        /// <summary>Whether chart title exists.</summary>
        ///
        /// <returns>boolean on whether chart title exists.</returns>
        public virtual bool hasChartTitle()
        {
            return chartTitle != null;
        }

        /// <summary>Show the chart title.</summary>
        ///
        /// <returns>the chart title.</returns>
        public virtual ChartTitle getChartTitle()
        {
            return chartTitle;
        }

        /// <summary>Whether a legend exists.</summary>
        ///
        /// <returns>boolean that indicates whether legend exists.</returns>
        public virtual bool hasLegend()
        {
            return legend != null;
        }

        /// <summary>Whether a user shape exists.</summary>
        ///
        /// <returns>boolean whether user shape exists.</returns>
        public virtual bool hasUserShapes()
        {
            return userShapes != null;
        }

        /// <summary>Display the user shapes.</summary>
        ///
        /// <returns>the user shapes.</returns>
        public virtual UserShapes getUserShapes()
        {
            return userShapes;
        }

        /// <summary>Display the border color.</summary>
        ///
        /// <returns>the border color.</returns>
        public virtual String getBorderColor()
        {
            return borderColor;
        }

        /// <summary>Display the border thickness.</summary>
        ///
        /// <returns>border thickness in twips.</returns>
        public virtual int getBorderThicknessTwips()
        {
            return borderThicknessTwips;
        }

        /// <summary>
        /// Display whether the corners are rounded.
        /// </summary>
        ///
        /// <returns>boolean whether rounded corners exist.</returns>
        public virtual bool isRoundedCorners()
        {
            return _isRoundedCorners;
        }

        /// <summary>
        /// Display whether border has no lines.
        /// </summary>
        ///
        /// <returns>boolean whether border has no lines.</returns>
        public virtual bool isBorderNoLine()
        {
            return _isBorderNoLine;
        }

        /// <summary>
        /// Return whether chart has a background color.
        /// </summary>
        ///
        /// <returns>boolean whether chart has a background color.</returns>
        public virtual bool hasCABkgdClr()
        {
            return caBkgdClr != null;
        }

        /**
         * Get the background color.
         *
         * @return the background color.
         */

        /// <summary>Returns the background color.</summary>
        ///
        /// <returns>the background color.</returns>
        public virtual String getCABkgdClr()
        {
            return caBkgdClr;
        }
        
        public virtual ShapeProps getChartProps()
        {
            return chartProps;
        }
        
        /// <summary>Create a default title body.</summary>
        ///
        /// <param name="title">The title to be created.</param>
        /// <returns>the default title text body.</returns>
        public virtual RichTextBody createDefaultTitleBody(String title)
        {
            // The default title text takes its formatting from the chart style's title definition.
            // That may be a fresh default style if the chart has no style part.
            ChartStyle.StyleDefinition defn = getChartStyle().getTitleStyle();

            return ChartTitle.createDefaultTitle(title, defn);
        }

        /// <summary>Get 3D properties of the chart.</summary>
        ///
        /// <returns>properties of the 3D chart.</returns>
        public virtual View3DProperties getView3DProperties()
        {
            return view3DProperties;
        }

        /// <summary>Check whether chart has PA layout overrides.</summary>
        ///
        /// <returns>boolean whether chart has PA layout overrides.</returns>
        public virtual bool hasPALayoutOverrides()
        {
            return paLayoutOverrides != null;
        }

        /// <summary>Display the pa layout overrides.</summary>
        ///
        /// <returns>the pa layout overrides, such as x, y, and size.</returns>
        public virtual LayoutOverrides getPALayoutOverrides()
        {
            return paLayoutOverrides;
        }

        /// <summary>Show the donut chart properties.</summary>
        ///
        /// <returns>the donut chart properties.</returns>
        public virtual net.obteren.format.chartml.graph.PieGraphProperties.DonutChartProps getDonutChartProps()
        {
            return donutChartProps;
        }

        /// <summary>Whether plot area has a background color.</summary>
        ///
        /// <returns>boolean whether plot area has background color.</returns>
        public virtual bool hasPlotBgColor()
        {
            return !(plotAreaProperties == null || plotAreaProperties.isFillSet());
        }

        /**
         * Get the background color.
         *
         * @return the background color.
         */

        /// <summary>Get the background color of the plot area.</summary>
        ///
        /// <returns>the background color for the plot area.</returns>
        public virtual BaseFill getPlotBackgroundColor()
        {
            // When no plot-area fill applies, a new default SolidFill is returned rather than
            // null, so callers never need a null check here.
            if (!hasPlotBgColor())
            {
                return new SolidFill();
            }

            return plotAreaProperties.getFill();
        }
        
        /// <summary>Returns the plot area shape properties.</summary>
        ///
        /// <returns>the plot area shape properties.</returns>
        public virtual ShapeProps getPlotAreaProperties()
        {
            return plotAreaProperties;
        }

        /// <summary>Returns the color style of the chart.</summary>
        ///
        /// <returns>the color style of the chart.</returns>
        public virtual ColorStyle getColorStyle()
        {
            // The colour style is cached after the first call, whether it came from the "colors"
            // part or from the fallback table. The warning is therefore logged at most once per
            // instance.
            if (colorStyle != null)
            {
                return colorStyle;
            }

            var styleBytes = findReferencedFile("colors");
            if (styleBytes == null)
            {
                log.warn(
                    "Office 2010 chart style detected, please note we recommended you upgrade to Office 2013 charts since we are unable to completely support 2010 charts");
                // Charts with no colors part use the built-in palette chosen by the mc:Fallback
                // style number read in the constructor.
                colorStyle = FallbackColorStyles.getColorStyle(fallBackColorStyleId);
            }
            else
            {
                colorStyle = (ColorStyle)BaseXmlProperty.createFromXml(
                    new ByteArrayInputStream(styleBytes), typeof(ColorStyle));
            }

            return colorStyle;
        }

        /// <summary>Return the document header of the document.</summary>
        ///
        /// <returns>document header used in the document.</returns>
        public virtual DocHeader getDocHeader()
        {
            return docHeader;
        }

        /// <summary>Find referenced file in chart carrier.</summary>
        ///
        /// <param name="relationshipKey">The local filename.</param>
        /// <returns>file contents that are referenced.</returns>
        private byte[] findReferencedFile(String relationshipKey)
        {
            // A carrier without referenced files is treated the same as one where no part matches:
            // both return null.
            if (chartXmlData.getReferencedFiles() == null)
            {
                return null;
            }
            Iterator iter = chartXmlData.getReferencedFiles().iterator();
            while (iter.hasNext())
            {
                PmlOutput.ContentTypeAndFileContents refData = (PmlOutput.ContentTypeAndFileContents) iter.next();
                // This is a substring test on the part name, and the first matching part in the
                // carrier's order is returned. Key names therefore need to be distinctive enough
                // not to match other parts.
                if (refData.getPartName().Contains(relationshipKey))
                {
                    return refData.getFileContents();
                }
            }

            return null;
        }

        /// <summary>Show the chart border properties.</summary>
        ///
        /// <returns>the chart border properties.</returns>
        public virtual ShapeProps getChartBorderProps()
        {
            return chartBorderProps;
        }

        /// <summary>
        /// Axis gridlines define the tick lines that extend from axis tick marks to measure the data along chart axis. Excel 2007+ files.
        /// </summary>
        /// <remarks>
        /// Axis gridlines define the tick lines that extend from axis tick marks to measure the data along chart axis. Excel 2007+ files.
        /// </remarks>
        public class AxisGridlines
        {
            /// <summary>True if this is a major gridline, false if it is a minor one.</summary>

            private readonly bool _major;

            /// <summary>Shape properties of gridline.</summary>

            private ShapeProps ndShapeProps;

            /// <summary>True if this a no-fill gridline.</summary>
            
            private bool _isNoFill = false;

            /// <summary>Returns whether the gridline is no fill.</summary>
            ///
            /// <returns>boolean whether gridline is no fill.</returns>
            public virtual bool isNoFill()
            {
                return _isNoFill;
            }

            /// <summary>Show the shape properties.</summary>
            ///
            /// <returns>the shape properties.</returns>
            public virtual ShapeProps getShapeProps()
            {
                return ndShapeProps;
            }

            /// <summary>Get the border properties.</summary>
            ///
            /// <returns>the border properties.</returns>
            public virtual OutlineProps getOutline()
            {
                if (ndShapeProps != null)
                {
                    return ndShapeProps.getOutlineProps();
                }
                return null;
            }

            /// <summary>Show the fill color of the border.</summary>
            ///
            /// <returns>the fill color of the border.</returns>
            public virtual BaseFill getFill()
            {
                // This is the outline's fill, meaning the gridline colour, not the shape fill.
                if (ndShapeProps == null || ndShapeProps.getOutlineProps() == null)
                {
                    return null;
                }
                return ndShapeProps.getOutlineProps().getFill();
            }
            

            /// <summary>Initialize axis gridlines. Excel 2007+.</summary>
            ///
            /// <param name="ndGridlines">node for the axis gridlines.</param>
            /// <param name="isMajor">whether it is a major gridline or minor one.</param>
            public AxisGridlines(TinyElement ndGridlines, bool isMajor)
            {
                

                var ndSpProps = (TinyElement) ndGridlines.selectSingleNode(
                    "c", "http://schemas.openxmlformats.org/drawingml/2006/chart",
                    "c:spPr");
                // Without c:spPr, the shape properties stay null, getOutline and getFill return
                // null, and isNoFill is false.
                if (ndSpProps != null)
                {
                    TinyElement ndIsNoFill = (TinyElement) ndSpProps.selectSingleNode(
                        "a", "http://schemas.openxmlformats.org/drawingml/2006/main",
                        "a:ln/a:noFill");
                    // No-fill is detected only on the line (a:ln/a:noFill). A fill on the spPr
                    // itself is ignored for this flag.
                    _isNoFill = ndIsNoFill != null;

                    ndShapeProps = (ShapeProps) BaseXmlProperty.createFromXml(ndSpProps.getXmlString(),
                        typeof(net.obteren.format.drawingml.shape.ShapeProps));
                }
                _major = isMajor;
            }

            /**
             * Get whether this is a major gridline.
             *
             * @return true if major, false if minor.
             */

            /// <summary>
            /// Gets whether this is a major gridline.
            /// </summary>
            /// <returns>true if major, false if minor.</returns>
            public virtual bool isMajor()
            {
                return _major;
            }
        }

        /// <summary>Specifies the format code that should be used to display the current numbers. Excel 2007+ file.</summary>

        /// <remarks>Specifies the format code that should be used to display the current numbers. Excel 2007+ file.</remarks>
        public class NumberFormat
        {
            /// <summary>value of formatCode attribute.</summary>

            private String formatCode;

            /// <summary>Display the format code.</summary>
            ///
            /// <returns>the format code.</returns>
            public virtual String getFormatCode()
            {
                return formatCode;
            }
            
            /// <summary>Initialize Number Format. Excel 2007+.</summary>
            ///
            /// <param name="ndNumFmt">node for number format on a chart value (Y) axis.</param>
            public NumberFormat(TinyElement ndNumFmt)
            {
                // This holds null when the formatCode attribute is absent.
                formatCode = ndNumFmt.getAttribute("formatCode");
            }
        }

        public class UserShapes
        {
            /// <summary>The text boxes.</summary>

            private ArrayList textBoxes;

            /// <summary>Whether the text box exists.</summary>
            ///
            /// <returns>boolean whether the text box exists.</returns>
            public virtual bool hasTextBoxes()
            {
                // textBoxes is always created in the constructor, so this never meets null. It is
                // false when every anchor was skipped.
                return textBoxes.size() > 0;
            }

            /// <summary>Display the text box.</summary>
            ///
            /// <returns>the text boxes.</returns>
            public virtual ArrayList getTextBoxes()
            {
                return textBoxes;
            }
            
            /// <summary>Initialize the user shape.</summary>
            ///
            /// <param name="ndUserShapes">User shape.</param>
            public UserShapes(TinyElement ndUserShapes)
            {
                textBoxes = new ArrayList();
                // Only relative-size anchors are scanned. Absolute-size anchors are not collected.
                TinyList userShapes = ndUserShapes.selectNodes("cdr",
                    "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing", "cdr:relSizeAnchor");
                Iterator iter = userShapes.iterator();
                while (iter.hasNext())
                {
                    TinyElement userShapeEl = (TinyElement) iter.next();
                    TinyElement tbPropNode = (TinyElement) userShapeEl.selectSingleNode(
                        "cdr", "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing", 
                        "cdr:sp/cdr:nvSpPr/cdr:cNvSpPr[@txBox = '1']");
                    // Only shapes whose non-visual properties carry txBox="1" count as text boxes.
                    // Other shapes in the drawing are skipped.
                    if (tbPropNode == null)
                    {
                        continue; // not a text box
                    }

                    textBoxes.add(new TextBox(userShapeEl));
                }
            }
        }
    }
}
