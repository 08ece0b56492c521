using System;
using System.Collections;

using net.obteren.xmlreport;
using net.obteren.format;
using net.obteren.format.drawingml;
using net.obteren.format.drawingml.color;
using net.obteren.format.drawingml.shape;
using net.obteren.format.drawingml.text;

namespace net.obteren.chart.chartml
{
public class ChartML
{
/**
	 * My own private logging object.
	 */
public static net.obteren.env.Logger log = net.obteren.env.Logger.getLogger(typeof(net.obteren.chart.chartml.ChartML));

// plot area properties from spPr
private ShapeProps plotAreaProperties = null;

// chartspace properties from spPr for the entire chart
private ShapeProps chartProps = null;

// text override properties from txPr
private TextProperties textProps = null;

// 3d view properties from view3d
private View3DProperties view3DProperties = new View3DProperties();

/**
	 * document header containing shared document properties.
	 */
private net.obteren.document.DocHeader docHeader;

/**
	 * Reference to the chart provider to send to graph cells.
	 */
private IChartMLCarrier chartXmlData;

/**
	 * Whether the corners on the chart are rounded.
	 */
private bool _isRoundedCorners = false;

/**
	 * User shapes within this chart, or null if none.
	 */
private UserShapes userShapes = null;

/**
	 * Legend for the chart, or null if none.
	 */
private Legend legend = null;

/**
	 * Chart area background colour.
	 */
private String caBkgdClr = null;

/**
	 * Manual layout overrides for the plot area, or null if no overrides
	 */
private net.obteren.format.drawingml.shape.LayoutOverrides paLayoutOverrides = null;

/**
 * Contains chart title, or null if no chart title.
	 */
private ChartTitle chartTitle = null;

/**
	 * Holds the actual graph info for each type of chart in this chart space.
	 */
private java.util.ArrayList chartNodes = new java.util.ArrayList();

/**
	 * Doughnut chart properties, or null if there is no doughnut chart.
	 */
private net.obteren.chart.chartml.graph.PieGraphProperties.DonutChartProps donutChartProps = null;

/**
	 * True if the chart has independent/dependent or scatter axes.
	 */
private bool isXYChart = false;

/**
	 * Properties of the XY chart, or null if not an XY chart.
	 */
private XYChartProps xyProps = null;

/**
	 * Axis set of the XY chart, or null if not an XY chart.
	 */
private XYAxisSet xyAxisSet = null;

/**
* Chart border properties
*/
private ShapeProps chartBorderProps = null;

/**
* Thickness of border in twips
*/
private int borderThicknessTwips = 15;


private bool _isBorderNoLine = false;
/**
* Colour of border, 6 character string representing RGB hex value
*/
private String borderColor = "868686"; // Default colour

private ColorStyle colorStyle = null;
private int fallBackColorStyleId = 2;
private ChartStyle chartStyle = null;


public virtual net.obteren.document.DocHeader getDocHeader()
{
    return docHeader;
}


/**
	 * Get the jpg picture representing a chart marker.
	 *
	 * @param rId The id within the chart marker xml external references pin to the images.
	 * @return the image or null if not found.
	 */
public virtual net.obteren.document.DocHeader.PictData getChartMarkerFile(String rId)
{
    // This is a linear scan of the picture references using Equals on the key. If no id matches,
    // the trap is hit and null is returned.
    for (java.util.Iterator /* <Map.Entry> */ rids = chartXmlData.getReferencedPics().entrySet().iterator(); rids.hasNext();) { 
        java.util.Map.Entry srid = (java.util.Map.Entry)rids.next();
        if (srid.getKey().Equals(rId))
            return docHeader.getPicture(((java.lang.Integer)srid.getValue()).intValue());
    } 
    net.obteren.env.TRAP.trap();
    return null;
}

public virtual XYChartProps getXYChartProps()
{
    return xyProps;
}

public virtual bool hasLegend()
{
    return legend != null;
}

public virtual Legend getLegend()
{
    return legend;
}

public virtual ChartStyle getChartStyle()
{
    if (chartStyle != null)
        return chartStyle;

    byte[] style = findReferencedFile("style");

    if (style == null)
    {
        // A missing style part is not cached. Every call in that case searches the referenced
        // files again and returns a fresh default ChartStyle.
        return new ChartStyle();
    }

    chartStyle = (ChartStyle)net.obteren.document.xml.BaseXmlProperty.createFromXml(new java.io.ByteArrayInputStream(style), typeof(ChartStyle));
    return chartStyle;
}

private byte[] findReferencedFile(String name)
{
    if (chartXmlData.getReferencedFiles() == null)
        return null;


    for (java.util.Iterator /* <ContentTypeAndFileContents> */ rf = chartXmlData.getReferencedFiles().iterator(); rf.hasNext();) { 
        net.obteren.format.ContentTypeAndFileContents f = (net.obteren.format.ContentTypeAndFileContents)rf.next();
        // This is a substring match on the part name, and the first matching part in iteration
        // order is returned. It returns null when the provider has no referenced files or when
        // nothing matches.
        if (f.getPartName().Contains(name))
        {
            return f.getFileContents();
        }
    } 

    return null;
}

/**
	 * This reads the XML from a chart and figures out what type of chart we have and parses it's level 2 nodes
	 * to determine subtypes for each type of chart that may be in the chartspace/
	 *
	 * @param chartXmlData the provider of the chart XML and its referenced files
	 * @param docHeader the document header that holds the shared document properties
	 * @throws Exception throws an exception if there is something off about the structure of the Chart XML
	 */
public ChartML(IChartMLCarrier chartXmlData, net.obteren.document.DocHeader docHeader)
{
    this.chartXmlData = chartXmlData;
    this.docHeader = docHeader;

	net.obteren.env.xml.TinyDocument doc;
	try
	{
		// The chart XML string is re-encoded as UTF-8 bytes for the loader. A load failure is
		// logged as fatal and rethrown unchecked, so no partly built instance is returned.
		doc = net.obteren.env.xml.TinyDocument.load(new java.io.ByteArrayInputStream(System.Text.Encoding.UTF8.GetBytes(chartXmlData.getChartXml())));
	}
	catch (net.obteren.env.xml.TinyException e)
	{
		net.obteren.env.TRAP.trap();
		log.fatal("Could not load chart XML in chart provider.", e);
		throw new java.lang.RuntimeException("Could not load chart XML in chart provider.", e);
	}

//Gets the Text Props from Chart Space in order to determine if we should deviate from the default of Color Black.
net.obteren.env.xml.TinyElement ndTextProps = (net.obteren.env.xml.TinyElement)doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:txPr");
				if (ndTextProps != null)
				{
 					textProps = (TextProperties)net.obteren.document.xml.BaseXmlProperty.createFromXml(ndTextProps.getXmlString(), typeof(TextProperties));
 				}

//Find out if we have a rounded corner chart.
net.obteren.env.xml.TinyElement ndRounded = (net.obteren.env.xml.TinyElement)doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:roundedCorners");
// Only the exact value "1" turns rounded corners on. A missing attribute or any other value leaves
// them off.
if (ndRounded != null && ndRounded.containsAttribute("val") && ("1".Equals(ndRounded.getAttribute("val"))))
    _isRoundedCorners = true;


//Get user shapes node within the chart space node.
net.obteren.env.xml.TinyElement ndUserShapes = (net.obteren.env.xml.TinyElement)doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:userShapes");
// A userShapes element only hits the trap here. userShapes is not filled from it in this
// constructor.
if (ndUserShapes != null)
{
    net.obteren.env.TRAP.trap();
}
//Get the legend node within the chart space node.
net.obteren.env.xml.TinyElement ndLegend = (net.obteren.env.xml.TinyElement)doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:chart/c:legend");
if (ndLegend != null)
                {
                    legend = (Legend)net.obteren.document.xml.BaseXmlProperty.createFromXml(ndLegend.getXmlString(), typeof(Legend));
                }

net.obteren.env.xml.TinyElement ndChartMaster = (net.obteren.env.xml.TinyElement)doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:chart/c:title");
if (ndChartMaster != null)
	chartTitle = new ChartTitle(ndChartMaster);

net.obteren.env.xml.TinyElement ndPlotArea = (net.obteren.env.xml.TinyElement)doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:chart/c:plotArea");

                // This gets the set of chart XML nodes under the plot area node for which the name contains "Chart"
net.obteren.env.xml.TinyList ndChartList = ndPlotArea.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "*[contains(name(), 'Chart')]");

for (java.util.Iterator /* <TinyElement> */ ndList = ndChartList.iterator(); ndList.hasNext();) { 
    net.obteren.env.xml.TinyElement ndChart = (net.obteren.env.xml.TinyElement)ndList.next();

    // getChartStyle is called once per chart node, but after the first successful parse it returns
    // the cached style. textProps is read before this loop so that every graph receives the
    // chart-space text overrides.
    chartNodes.add(new net.obteren.chart.chartml.graph.Graph(ndChart, getChartStyle(),textProps));

    bool isIndDep = ChartUtils.isIndDep(ndChart);
    if (isIndDep)
    {
        // The first independent/dependent or scatter chart decides which axis set class is built.
        // Later XY charts are added to that same set instead of replacing it.
        if (xyAxisSet == null)
        {
            xyAxisSet = new XYAxisSet.IndDepAxProps(ndPlotArea, ndChart, textProps);
        }
        else
        {
            xyAxisSet.addChart(ndPlotArea, ndChart, textProps);
        }
    }


    bool isScat = ChartUtils.isScat(ndChart);
    if (isScat)
    {
        if (xyAxisSet == null)
        {
            xyAxisSet = new XYAxisSet.ScatterAxProps(ndPlotArea, ndChart, textProps);
        }
        else
        {
            xyAxisSet.addChart(ndPlotArea, ndChart, textProps);
        }
    }

    // A new doughnut property object is made for each doughnut chart node, so the last one wins.
    // It stays null when there is no doughnut chart.
    if (ChartUtils.isDoughnut(ndChart))
        donutChartProps = new net.obteren.chart.chartml.graph.PieGraphProperties.DonutChartProps();

    // This is assigned for every chart node, so after the loop it reflects the last node seen.
    // xyProps is rebuilt over the current shared axis set each time an XY chart node is met.
    isXYChart = isIndDep || isScat;
    if (isXYChart)
    {
        xyProps = new XYChartProps(xyAxisSet);
    }
} 

// The manual layout is looked up relative to the plot area, not the chart space.
net.obteren.env.xml.TinyElement ndManualLayout = (net.obteren.env.xml.TinyElement)ndPlotArea.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:layout/c:manualLayout");
if (ndManualLayout != null)
{
    paLayoutOverrides = (net.obteren.format.drawingml.shape.LayoutOverrides)net.obteren.document.xml.BaseXmlProperty.createFromXml(ndManualLayout.getXmlString(), typeof(net.obteren.format.drawingml.shape.LayoutOverrides));
}

net.obteren.env.xml.TinyElement ndShapeProps =
    (net.obteren.env.xml.TinyElement)ndPlotArea.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr");
if (ndShapeProps != null)
{
    plotAreaProperties =
        (ShapeProps)net.obteren.document.xml.BaseXmlProperty.createFromXml(ndShapeProps.getXmlString(), typeof(ShapeProps));
}

net.obteren.env.xml.TinyElement ndChartBorderProps =
    (net.obteren.env.xml.TinyElement)doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:spPr");
if (ndChartBorderProps != null)
{
    chartBorderProps =
        (ShapeProps)net.obteren.document.xml.BaseXmlProperty.createFromXml(ndChartBorderProps.getXmlString(), typeof(ShapeProps));
}
if (ndChartBorderProps != null)
{

    // Only an sRGB solid fill gives a background colour. Other fill kinds leave caBkgdClr null.
    net.obteren.env.xml.TinyElement ndSolidFill = (net.obteren.env.xml.TinyElement)ndChartBorderProps.selectSingleNode("a",
        "http://schemas.openxmlformats.org/drawingml/2006/main",
        "a:solidFill/a:srgbClr");
    if (ndSolidFill != null)
    {
        caBkgdClr = ndSolidFill.getAttribute("val");
    }

    // Work out border colour and width
    net.obteren.env.xml.TinyElement ndOutline =
        (net.obteren.env.xml.TinyElement)ndChartBorderProps.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:ln");
    if (ndOutline != null)
    {
        String strWidth = ndOutline.getAttribute("w");
        // The width is taken only when the attribute is a non-negative integer with no fraction.
        // Otherwise the 15 twip default stays. A digit string too long for an int still makes
        // int.Parse throw an OverflowException.
        if (net.obteren.util.StringUtils.isNonNegIntNoFrac(strWidth))
        {
            int outlineWidthEmus = int.Parse(strWidth);
            // Widths in DrawingML are in EMU, at 914400 per inch, and there are 1440 twips per
            // inch, so one twip is 635 EMU. For example, 12700 EMU (one point) gives 20 twips.
            borderThicknessTwips = net.obteren.util.Convert.emuToTwips(outlineWidthEmus);
        }
        net.obteren.env.xml.TinyElement ndNoFill =
           (net.obteren.env.xml.TinyElement)ndOutline.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:noFill");
        // An a:noFill outline means no border line is drawn. The colour lookup below is then
        // skipped and borderColor keeps its default.
        _isBorderNoLine = ndNoFill != null;
        if (!_isBorderNoLine)
        {
            net.obteren.env.xml.TinyElement ndOutlineSolidFill =
            (net.obteren.env.xml.TinyElement)ndOutline.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:solidFill/a:srgbClr");
            // Only an sRGB solid outline fill replaces the default border colour.
            if (ndOutlineSolidFill != null)
            {
                borderColor = ndOutlineSolidFill.getAttribute("val");
            }
        }
    }
}

// This reads the same chart-space spPr element as the border properties, parsed into a separate
// ShapeProps object.
net.obteren.env.xml.TinyElement ndChartProps =
    (net.obteren.env.xml.TinyElement)doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:spPr");
if (ndChartProps != null)
{
    chartProps = (ShapeProps)net.obteren.document.xml.BaseXmlProperty.createFromXml(ndChartProps.getXmlString(), typeof(ShapeProps));
}

net.obteren.env.xml.TinyElement ndView3d =
    (net.obteren.env.xml.TinyElement)doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:chart/c:view3D");
if (ndView3d != null)
{
    // If there is no view3D element, the default View3DProperties created with the field is kept,
    // so the getter never returns null.
    view3DProperties = (View3DProperties)net.obteren.document.xml.BaseXmlProperty.createFromXml(ndView3d.getXmlString(), typeof(View3DProperties));
}

net.obteren.env.xml.TinyElement ndDoughnut =
    (net.obteren.env.xml.TinyElement)doc.selectSingleNode(ChartUtils.namespaceMap, "/c:chartSpace/mc:AlternateContent/mc:Fallback/c:style");
if (ndDoughnut != null)
{
    if (ndDoughnut.containsAttribute("val"))
    {
        // The fallback style id comes from the mc:Fallback branch of the alternate content. If the
        // element or its val attribute is absent, the default of 2 stays. A non-numeric value
        // makes int.Parse throw.
        fallBackColorStyleId = int.Parse(ndDoughnut.getAttribute("val"));
    }
}

    }
public virtual int getBorderWidthPx()
{
    // Twips are converted to pixels at 300 dpi and then cast to int, which truncates. With the
    // default 15 twips, 15 / 1440 * 300 = 3.125, which becomes 3 pixels.
    int borderWDpiPx = (int)net.obteren.chart.chartdirector.CDUtils.twipsToPx(getBorderThicknessTwips(), 300);
    return borderWDpiPx;
}

public virtual java.util.ArrayList getChartNodes()
{
    return chartNodes;
}

public virtual bool hasChartTitle()
{
    return chartTitle != null;
}

public virtual ChartTitle getChartTitle()
{
    return chartTitle;
}

public virtual bool hasUserShapes()
{
    return userShapes != null;
}

public virtual UserShapes getUserShapes()
{
    return userShapes;
}

public virtual String getBorderColor()
{
    return borderColor;
}

public virtual int getBorderThicknessTwips()
{
    return borderThicknessTwips;
}

public virtual bool isRoundedCorners()
{
    return _isRoundedCorners;
}

public virtual bool isBorderNoLine()
{
    return _isBorderNoLine;
}

public virtual bool hasCABkgdClr()
{
    return caBkgdClr != null;
}

public virtual String getCABkgdClr()
{
    return caBkgdClr;
}

/**
* @return The chart properties for the chart space element spPr.
*/
public virtual ShapeProps getChartProps()
{
    return chartProps;
}

public virtual net.obteren.format.drawingml.text.RichTextBody createDefaultTitleBody(String title)
{
    // The title style comes from the chart style part, or from a default ChartStyle when no style
    // part is referenced.
    ChartStyle.StyleDefinition titleStyle = getChartStyle().getTitleStyle();
    return ChartTitle.createDefaultTitle(title, titleStyle);
}

public virtual View3DProperties getView3DProperties()
{
    return view3DProperties;
}

/**
* @return the doughnut chart properties, or null if there is no doughnut chart.
*/
public virtual net.obteren.chart.chartml.graph.PieGraphProperties.DonutChartProps getDonutChartProps()
{
    return donutChartProps;
}

public virtual bool hasPALayoutOverrides()
{
    return paLayoutOverrides != null;
}

public virtual net.obteren.format.drawingml.shape.LayoutOverrides getPALayoutOverrides()
{
    return paLayoutOverrides;
}

public virtual bool hasPlotBgColor()
{
    return plotAreaProperties != null && !plotAreaProperties.isFillSet();
}

public virtual net.obteren.format.drawingml.color.BaseFill getPlotBackgroundColor()
{
    if (!hasPlotBgColor())
        return new net.obteren.format.drawingml.color.SolidFill();
    return plotAreaProperties.getFill();
}

/**
* @return The text properties in the text property element.
*/
public virtual TextProperties getTextProps()
{
    return textProps;
}

public virtual ShapeProps getPlotAreaProperties()
{
    return plotAreaProperties;
}
public virtual ShapeProps getChartBorderProps()
{
    return chartBorderProps;
}

public virtual ColorStyle getColorStyle()
{
    if (colorStyle != null)
        return colorStyle;

    byte[] style = findReferencedFile("colors");

    if (style == null)
    {
        log.warn("Office 2010 chart style detected, please note we recommended you upgrade to Office 2013 charts since we are unable to completely support 2010 charts");
        // This is used when no "colors" part is referenced. The result is cached in colorStyle
        // just like a parsed one, so the warning is logged only once per instance.
        colorStyle = FallbackColorStyles.getColorStyle(fallBackColorStyleId);
    }
    else
        colorStyle = (ColorStyle)net.obteren.document.xml.BaseXmlProperty.createFromXml(new java.io.ByteArrayInputStream(style), typeof(ColorStyle));
    return colorStyle;
}

public class AxisGridlines
{
    /**
    * True if major gridlines.
    */
    private bool _isMajor;

    /**
    * Holds the outline/fill properties.
    */
    private ShapeProps shapeProps = null;

    /**
    * When true, gridline has no fill
    */
    private bool _isNoFill = false;

    public AxisGridlines(net.obteren.env.xml.TinyElement ndGridlines, bool isMajor)
    {
        // When the gridline has no spPr, shapeProps stays null and the outline and fill getters
        // return null.
        net.obteren.env.xml.TinyElement ndShapeProps = (net.obteren.env.xml.TinyElement)ndGridlines
            .selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr");
        if (ndShapeProps != null)
        {
            // Only a noFill on the gridline's outline counts. A noFill on the shape fill does not
            // set this flag.
            net.obteren.env.xml.TinyElement ndNoFill = (net.obteren.env.xml.TinyElement)ndShapeProps.selectSingleNode("a", @"http://schemas.openxmlformats.org/drawingml/2006/main", "a:ln/a:noFill");
            _isNoFill = ndNoFill != null;
            shapeProps = (ShapeProps)
                net.obteren.document.xml.BaseXmlProperty.createFromXml(ndShapeProps.getXmlString(), typeof(ShapeProps));
        }
        
        this._isMajor = isMajor;
    }

    public virtual bool isNoFill()
    {
        return _isNoFill;
    }

    /**
    * @return The shapes properties of this grid lines.
    */
    public virtual ShapeProps getShapeProps()
    {
        return shapeProps;
    }

    public virtual net.obteren.format.drawingml.shape.OutlineProps getOutline()
    {
        if (shapeProps != null)
            return shapeProps.getOutlineProps();
        return null;
    }

    public virtual net.obteren.format.drawingml.color.BaseFill getFill()
    {
        // The gridline fill is the outline's fill, because gridlines are drawn as lines. It is
        // null when there are no shape properties or no outline.
        if (shapeProps == null || shapeProps.getOutlineProps() == null)
            return null;
        return shapeProps.getOutlineProps().getFill();
    }

    public virtual bool isMajor()
    {
        return _isMajor;
    }
}

public class NumberFormat
{
    private String formatCode;

    public virtual String getFormatCode()
    {
        return formatCode;
    }

    public NumberFormat(net.obteren.env.xml.TinyElement ndNumFmt)
    {
        // The formatCode attribute is kept exactly as written in the XML, with no parsing here.
        this.formatCode = ndNumFmt.getAttribute("formatCode");
    }
}

/**
  * Holds user shapes within the chart.
  */
public class UserShapes
{
    private java.util.ArrayList /* <TextBox> */ textBoxes;

    public virtual bool hasTextBoxes()
    {
        // This is false for an anchor list that is empty or has no text boxes, because the list is
        // always created in the constructor.
        return textBoxes.size() > 0;
    }

    public virtual java.util.ArrayList getTextBoxes()
    {
        return textBoxes;
    }

    /**
    * Loads chart user shapes.
    * @param ndUserShapes the user shapes node
    */
    public UserShapes(net.obteren.env.xml.TinyElement ndUserShapes)
    {
        textBoxes = new java.util.ArrayList();
        net.obteren.env.xml.TinyList ndRelSizeAnchorList = ndUserShapes.selectNodes("cdr", @"http://schemas.openxmlformats.org/drawingml/2006/chartDrawing", "cdr:relSizeAnchor");

        for (java.util.Iterator ndList = ndRelSizeAnchorList.iterator(); ndList.hasNext();)
        { 
            net.obteren.env.xml.TinyElement ndRelSizeAnchor = (net.obteren.env.xml.TinyElement) ndList.next();

            net.obteren.env.xml.TinyElement ndTxBox = (net.obteren.env.xml.TinyElement) ndRelSizeAnchor.selectSingleNode("cdr",
                "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing",
                "cdr:sp/cdr:nvSpPr/cdr:cNvSpPr[@txBox = '1']");
            if (ndTxBox == null)
                continue;
            textBoxes.add(new TextBox(ndRelSizeAnchor));
        }
    }
}

}
}
