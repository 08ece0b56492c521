/*
 * Turns a chart's DrawingML chart XML into a StandardChartDataSet of graph groups, series and plot
 * points, and can also rewrite each referenced category, value and bubble-size range in that XML
 * as inline literal values. readChartData drives the work. For each chart element in the plot area
 * it collects the axes and series styling, then loads each series' data from inline literals, from
 * the worksheet table the chart reads, or from the cached values in the XML when there is no
 * table. Loaded values travel as InterpretedValue pairs: the text goes back into rewritten
 * literals and the typed object becomes a plot coordinate. assignWorksheetData finds the worksheet
 * table named by the chart in the document body and stores it on the chart.
 */
namespace net.obteren.chart.datasource.literal
{
    using ikvm.@internal;
    using IKVM.Runtime;
    using net.obteren.chart.chartml;
    using net.obteren.chart.chartml.parse;
    using net.obteren.document;
    using net.obteren.document.element;
    using net.obteren.document.element.excel;
    using net.obteren.document.element.table;
    using net.obteren.document.xml;
    using net.obteren.env;
    using net.obteren.env.xml;
    using net.obteren.format;
    using net.obteren.format.drawingml.shape;
    using net.obteren.util;
    using net.obteren.util.datetime;
    using net.obteren.xmlreport;
    using java.lang;
    using java.io;
    using java.util;
    // The chart's ChartUtils (ChartML helpers), not the format's.
    using ChartUtils = net.obteren.chart.ChartUtils;
    
    
    /// <summary>
    /// Holds the report and the document it was made with. The document supplies worksheet tables
    /// and header pictures, and every XPath lookup below passes its prefix and namespace URI on
    /// each call.
    /// </summary>
    public class ChartFinalizer : java.lang.Object
    {
        
        private static Logger log;
        
        private ProcessReport report;
        
        /// <summary>
        /// Searched for the chart's worksheet table and, as a fallback, for picture data in its
        /// header.
        /// </summary>
        private Document document;
        
        /// <summary>
        /// Maps the prefixes a, c, c16r2 and r to the DrawingML main, chart, 2015 chart and
        /// relationships namespace URIs; it is filled once in the static constructor.
        /// </summary>
        private static HashMap mapNamespaces;
        
        static ChartFinalizer()
        {
            log = Logger.getLogger(ClassLiteral<ChartFinalizer>.Value);
            mapNamespaces = new HashMap();
            mapNamespaces.put("a", "http://schemas.openxmlformats.org/drawingml/2006/main");
            mapNamespaces.put("c", "http://schemas.openxmlformats.org/drawingml/2006/chart");
            mapNamespaces.put("c16r2", "http://schemas.microsoft.com/office/drawing/2015/06/chart");
            mapNamespaces.put("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
        }
        
        public ChartFinalizer(ProcessReport report, Document document)
        {
            this.report = report;
            this.document = document;
        }
        
        /// <summary>
        /// Returns the series title: from the cell its c:tx/c:strRef points at in dataTable (its
        /// cached text when there is no dataTable), or else from an inline c:tx/c:v. Returns null
        /// when the series has neither.
        /// </summary>
        private static string convertSerTextToLiteral(TinyElement ser, ElementTable dataTable)
        {
            // A reference takes precedence; the inline c:tx/c:v text is read only when the series
            // has no c:strRef.
            TinyElement strRef = (TinyElement)ser.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:tx/c:strRef");
            if (null == strRef)
            {
                TinyElement literalText = (TinyElement)ser.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:tx/c:v");
                if (null == literalText)
                {
                    return null;
                }
                return literalText.getText();
            }
            else
            {
                string formula = strRef.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:f").getText();
                // Character codes 33 and 58 are '!' and ':'. The cell part starts after the
                // sheet-name '!' and ends at a ':' when the reference is a range, so only the
                // first cell of a range names the series. Example: "Sheet1!$B$1" gives xStart 6
                // and no ':', so xForm is "$B$1", which simpleRef turns into "B1". With no '!',
                // indexOf returns -1 and the whole formula is used.
                int xStart = String.instancehelper_indexOf(formula, 33);
                int xEnd = String.instancehelper_indexOf(formula, 58, xStart);
                string xForm;
                if (-1 != xEnd)
                {
                    xForm = String.instancehelper_substring(formula, xStart + 1, xEnd);
                }
                else
                {
                    xForm = String.instancehelper_substring(formula, xStart + 1);
                }
                string form = simpleRef(xForm);
                ExcelReference.Cell cell = new ExcelReference.Cell(form);
                int row = cell.getY().getDimen();
                int col = cell.getX().getDimen();
                // A reference that the cell parser resolves to -1 on either axis is reported as
                // the text #REF! and is not looked up.
                if (-1 == row || -1 == col)
                {
                    return "#REF!";
                }
                // With no worksheet, the title is the cached c:strCache text.
                if (null == dataTable)
                {
                    // Only the first cached point's c:v is read; the title is null when the cache
                    // has none.
                    TinyElement cachedName = (TinyElement)strRef.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:strCache/c:pt/c:v");
                    return null == cachedName ? null : cachedName.getText();
                }
                ElementRow dataRow = dataTable.getRow(row);
                ElementCell dataCell = dataRow.getCell(col);
                string value = dataCell.getValueAsString();
                // The cell's value string is preferred. When it has none, the first ElementText
                // inside each paragraph is taken, so with several paragraphs the last paragraph
                // holding text wins.
                if (null == value)
                {
                    ListIterator iter = dataCell.iterator();
                    while (iter.hasNext())
                    {
                        Element val = (Element)iter.next();
                        if (val is ElementPara)
                        {
                            Iterator iter2 = ((ElementPara)val).getElementBody().iterator();
                            while (iter2.hasNext())
                            {
                                Element val2 = (Element)iter2.next();
                                if (val2 is ElementText)
                                {
                                    value = ((ElementText)val2).getText();
                                    break;
                                }
                            }
                        }
                    }
                }
                return value;
            }
        }
        
        /// <summary>
        /// Appends one InterpretedValue per c:pt of the data element's c:numLit, or of its c:strLit
        /// when there is no numLit. It returns the type of the last point, "date", "number" or
        /// "category", or null when there are no points. String literals keep their text in both
        /// parts. Numeric literals become dates when the axis is a dateAx, when a catAx has a
        /// numFmt whose formatCode does not contain "general" (case-insensitively), or when the
        /// literal's own formatCode does not contain it; otherwise they parse as Double.
        /// </summary>
        private static string loadLiteralAxisValues(TinyElement chartMLAxis, ArrayList values, TinyElement axis, int seriesIndex, int valuesIndex)
        {
            TRAP.trap();
            string valueType = null;
            // Acts as a flag: 1 while reading a c:numLit and 0 for a c:strLit.
            int formatted = 1;
            TinyElement rawValues = (TinyElement)chartMLAxis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:numLit");
            if (null == rawValues)
            {
                formatted = 0;
                rawValues = (TinyElement)chartMLAxis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:strLit");
            }
            TinyList points = rawValues.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:pt");
            Iterator iter = points.iterator();
            while (iter.hasNext())
            {
                TinyElement pt = (TinyElement)iter.next();
                TinyElement rawElement = (TinyElement)pt.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:v");
                string rawValue = rawElement.getText();
                if (0 != formatted)
                {
                    bool date = null != axis && String.instancehelper_equals("dateAx", axis.getLocalName());
                    if (!date && null != axis && String.instancehelper_equals("catAx", axis.getLocalName()))
                    {
                        TinyElement numberFormat = (TinyElement)axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:numFmt");
                        if (null != numberFormat)
                        {
                            string formatCode = numberFormat.getAttribute("formatCode");
                            if (formatCode != null && !StringUtils.strContains(String.instancehelper_toLowerCase(formatCode), "general"))
                            {
                                date = true;
                            }
                        }
                    }
                    // This is checked only when the axis did not already decide. The literal's own
                    // c:formatCode counts as a date format when it is present, has text and does
                    // not contain "general".
                    if (!date)
                    {
                        TinyElement ourFormatCode = (TinyElement)rawValues.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:formatCode");
                        if (null != ourFormatCode && null != ourFormatCode.getText() && !StringUtils.strContains(String.instancehelper_toLowerCase(ourFormatCode.getText()), "general"))
                        {
                            date = true;
                        }
                    }
                    if (date)
                    {
                        // The raw text is parsed as a double and handed to
                        // IxriZa.fromExcelDatetime, and the original text is kept as sVal.
                        // Non-numeric text makes Double.valueOf throw, and nothing here catches
                        // it.
                        IxriZa wdateTime = IxriZa.fromExcelDatetime(Double.valueOf(rawValue).doubleValue(), true);
                        values.add(new ChartFinalizer.InterpretedValue(rawValue, wdateTime));
                        valueType = "date";
                    }
                    else
                    {
                        Double d = Double.valueOf(rawValue);
                        values.add(new ChartFinalizer.InterpretedValue(rawValue, d));
                        valueType = "number";
                    }
                }
                else
                {
                    ChartFinalizer.InterpretedValue value = new ChartFinalizer.InterpretedValue(rawValue, rawValue);
                    values.add(value);
                    valueType = "category";
                }
            }
            return valueType;
        }
        
        /// <summary>
        /// Builds the chart's data set from its chart XML. When writeAsLiteral is set, it also
        /// rewrites every referenced data range in that XML as a literal and stores the rewritten
        /// XML back on the chart. With both flags false it does nothing. Once it proceeds,
        /// setChartData is called even when only writeAsLiteral is set.
        /// </summary>
        public virtual void readChartData(ElementChartBase chart, bool buildData, bool writeAsLiteral)
        {
            int _buildData = buildData ? 1 : 0;
            int _writeAsLiteral = writeAsLiteral ? 1 : 0;
            if (0 == _buildData && 0 == _writeAsLiteral)
            {
                return;
            }
            TRAP.trap(0 != _writeAsLiteral);
            try
            {
                TinyDocument xml = TinyDocument.loadFromUtf8String(chart.getChartXml());
                // The chart title's run text; it stays null when the chart has no c:title/c:tx.
                TinyElement ourTitle = (TinyElement)xml.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:chart/c:title/c:tx");
                string title = null;
                if (null != ourTitle)
                {
                    title = ChartUtils.getRunText(ourTitle);
                }
                TinyElement plotarea = (TinyElement)xml.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:chart/c:plotArea");
                // Each entry wraps one chart element of the plot area, and each becomes one
                // StandardGraphDataSet in setList, in iteration order.
                List chartElements = ChartUtils.getChartElements(plotarea, null);
                ArrayList setList = new ArrayList();
                // Its string form is used as the name of each series built below.
                int dataSetPos = 0;
                Iterator dataSetIter = chartElements.iterator();
                while (dataSetIter.hasNext())
                {
                    ChartUtils.ChartMLElementAndIndex chartElementAndPosition = (ChartUtils.ChartMLElementAndIndex)dataSetIter.next();
                    TinyElement chartML = chartElementAndPosition.getElement();
                    // Both axis sides are worked out once per chart element and are shared by all
                    // of its series.
                    string yAxSide = ChartUtils.getAxisSide(plotarea, chartML);
                    string xAxSide = ChartUtils.getXAxSide(plotarea, chartML);
                    TinyList chartMLAxisIds = chartML.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:axId");
                    ArrayList plotAxes = new ArrayList();
                    ArrayList plotAxisIds = new ArrayList();
                    Iterator axisIdIter = chartMLAxisIds.iterator();
                    while (axisIdIter.hasNext())
                    {
                        TinyElement axId = (TinyElement)axisIdIter.next();
                        string ourId = axId.getAttribute("val");
                        plotAxisIds.add(ourId);
                        // The predicate requires c:axPos, so it matches axis definitions in the
                        // plot area and not the c:axId references inside chart elements. plotAxes
                        // and plotAxisIds stay index-aligned, and an id with no matching axis adds
                        // null.
                        TinyElement axis = (TinyElement)plotarea.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./*[c:axId/@val='" + ourId + "' and c:axPos]");
                        plotAxes.add(axis);
                    }
                    TinyList chartMLSeries = chartML.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:ser");
                    ArrayList ourSeries = new ArrayList();
                    Iterator iter = chartMLSeries.iterator();
                    while (iter.hasNext())
                    {
                        TinyElement ser = (TinyElement)iter.next();
                        string name = String.valueOf(dataSetPos);
                        string cellTitle = convertSerTextToLiteral(ser, chart.getDataTable());
                        string color = null;
                        string lineColor = null;
                        string lineStyle = null;
                        // lineShow and imageShow are 1/0 flags that become booleans for the
                        // series; both default to shown.
                        int lineShow = 1;
                        string lineSize = null;
                        string smooth = null;
                        int imageShow = 1;
                        ShapeProps shapeProps = null;
                        byte[] image = null;
                        TinyElement layout = (TinyElement)ser.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr");
                        if (null != layout)
                        {
                            // The whole c:spPr is kept as ShapeProps. Its solid fill colour
                            // becomes the series colour unless a marker fill overrides it later.
                            shapeProps = (ShapeProps)BaseXmlProperty.createFromXml(layout.getXmlString(), ClassLiteral<ShapeProps>.Value);
                            TinyElement fill = (TinyElement)layout.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:solidFill/a:srgbClr");
                            if (null != fill)
                            {
                                color = fill.getAttribute("val");
                            }
                            // Line width comes from the w attribute; the line is hidden when a:ln
                            // has a:noFill; its colour comes from its solid fill and its dash
                            // style from a:prstDash. Each stays null when absent.
                            TinyElement line = (TinyElement)layout.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:ln");
                            if (null != line)
                            {
                                if (line.containsAttribute("w"))
                                {
                                    lineSize = line.getAttribute("w");
                                }
                                TinyElement ourLineShow = (TinyElement)line.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:noFill");
                                if (null != ourLineShow)
                                {
                                    lineShow = 0;
                                }
                                TinyElement ourLineColor = (TinyElement)line.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:solidFill/a:srgbClr");
                                if (null != ourLineColor)
                                {
                                    lineColor = ourLineColor.getAttribute("val");
                                }
                                TinyElement ourLineStyle = (TinyElement)line.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:prstDash");
                                if (null != ourLineStyle)
                                {
                                    lineStyle = ourLineStyle.getAttribute("val");
                                }
                            }
                        }
                        TinyElement marker = (TinyElement)ser.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:marker");
                        if (null != marker)
                        {
                            // A marker without c:symbol is treated as a square; only the symbol
                            // value "none" hides marker images.
                            string markerType = "square";
                            TinyElement imgLayout = (TinyElement)marker.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:symbol");
                            if (null != imgLayout)
                            {
                                markerType = imgLayout.getAttribute("val");
                            }
                            imageShow = String.instancehelper_equals(markerType, "none") ? 0 : 1;
                            TinyElement markerLayout = (TinyElement)marker.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr");
                            if (null != markerLayout)
                            {
                                // A picture marker's blip r:embed id is resolved through the
                                // chart's relationships part to a target path, and that file is
                                // then searched for among the chart's referenced parts.
                                if (String.instancehelper_equals("picture", markerType))
                                {
                                    TinyElement fillxml = (TinyElement)markerLayout.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:blipFill");
                                    TinyElement blip = (TinyElement)fillxml.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:blip");
                                    string rid = blip.getAttribute("embed", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
                                    TinyDocument rels;
                                    try
                                    {
                                        // The relationships XML is encoded as UTF-8 bytes to load
                                        // it. A failure that maps to a Java Exception is rethrown
                                        // wrapped in a RuntimeException; any other failure is
                                        // rethrown as is.
                                        rels = TinyDocument.load(new ByteArrayInputStream(String.instancehelper_getBytes(chart.getChartRelsXmlString(), "UTF8")));
                                    }
                                    catch (global::System.Exception e)
                                    {
                                        Exception t = ByteCodeHelper.MapException<Exception>(e, ByteCodeHelper.MapFlags.None);
                                        if (t == null)
                                        {
                                            throw;
                                        }
                                        throw new RuntimeException(t);
                                    }
                                    TinyElement rel = (TinyElement)rels.selectSingleNode("r", "http://schemas.openxmlformats.org/package/2006/relationships", "//r:Relationship[@Id = '" + rid + "']");
                                    string ourFilename = FileUtils.standardize(rel.getAttribute("Target"));
                                    // A standardized target starting with ..\ loses its two dots
                                    // but keeps the separator, so "..\media\img.png" becomes
                                    // "\media\img.png" and can match the tail of a part name by
                                    // substring.
                                    if (String.instancehelper_startsWith(ourFilename, "..\\"))
                                    {
                                        ourFilename = String.instancehelper_substring(ourFilename, 2);
                                    }
                                    string filename;
                                    Iterator fileIter = chart.getReferencedFiles().iterator();
                                    // Every referenced file is checked with no early exit, so when
                                    // several part names contain the path, the last one's contents
                                    // are used.
                                    while (fileIter.hasNext())
                                    {
                                        ContentTypeAndFileContents cFile = (ContentTypeAndFileContents)fileIter.next();
                                        TRAP.trap();
                                        filename = FileUtils.standardize(cFile.getPartName());
                                        if (StringUtils.strContains(filename, ourFilename))
                                        {
                                            TRAP.trap();
                                            image = cFile.getFileContents();
                                        }
                                        else
                                        {
                                            TRAP.trap();
                                        }
                                    }
                                    // If no referenced part matched, the bare file name is looked
                                    // up among the document header's pictures; image stays null
                                    // when that also fails.
                                    if (image == null)
                                    {
                                        filename = new File(ourFilename).getName();
                                        DocHeader.PictData pictData = document.getHeader().getPicture(filename);
                                        if (null != pictData)
                                        {
                                            image = pictData.getData();
                                        }
                                    }
                                }
                                else
                                {
                                    // For any other marker type, the marker's solid fill replaces
                                    // the series colour taken from the series c:spPr.
                                    TinyElement markerFill = (TinyElement)markerLayout.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:solidFill/a:srgbClr");
                                    if (null != markerFill)
                                    {
                                        color = markerFill.getAttribute("val");
                                    }
                                }
                            }
                        }
                        TinyElement smoothXml = (TinyElement)ser.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:smooth");
                        if (null != smoothXml)
                        {
                            smooth = smoothXml.getAttribute("val");
                        }
                        TinyList per_point_shapes = ser.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:dPt");
                        // Per-point c:dPt shapes replace the series-level ShapeProps with a fresh
                        // one that holds each point's c:spPr in document order; a point without
                        // c:spPr adds nothing.
                        if (null != per_point_shapes && per_point_shapes.size() > 0)
                        {
                            shapeProps = new ShapeProps();
                            Iterator pointIter = per_point_shapes.iterator();
                            while (pointIter.hasNext())
                            {
                                TinyElement tag = (TinyElement)pointIter.next();
                                TinyElement mod_spPr = (TinyElement)tag.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr");
                                if (null != mod_spPr)
                                {
                                    shapeProps.add(mod_spPr);
                                }
                            }
                        }
                        // Children are scanned in document order. cat/xVal fill xValues against
                        // the first plot axis, val/yVal fill yValues against the second, and
                        // bubbleSize fills size. Every other child is skipped without advancing
                        // idx.
                        TinyList children = ser.children();
                        ArrayList xValues = new ArrayList();
                        ArrayList yValues = new ArrayList();
                        ArrayList size = new ArrayList();
                        // Each type stays uninitialized unless the matching child is present. A
                        // later child of the same kind appends to the same list and overwrites the
                        // type.
                        int xDataType = ChartColumnMetaData.DATA_TYPE_UNINITIALIZED;
                        int yDataType = ChartColumnMetaData.DATA_TYPE_UNINITIALIZED;
                        int sizeDataType = ChartColumnMetaData.DATA_TYPE_UNINITIALIZED;
                        int idx = 0;
                        Iterator childIter = children.iterator();
                        while (childIter.hasNext())
                        {
                            TinyElement val = (TinyElement)childIter.next();
                            TinyElement yAxis = null;
                            ArrayList addValuesTo;
                            if (String.instancehelper_equals(val.getLocalName(), "cat") || String.instancehelper_equals(val.getLocalName(), "xVal"))
                            {
                                addValuesTo = xValues;
                                if (plotAxes.size() > 0)
                                {
                                    yAxis = (TinyElement)plotAxes.get(0);
                                }
                            }
                            else if (String.instancehelper_equals(val.getLocalName(), "val") || String.instancehelper_equals(val.getLocalName(), "yVal"))
                            {
                                addValuesTo = yValues;
                                if (plotAxes.size() > 0)
                                {
                                    yAxis = (TinyElement)plotAxes.get(1);
                                }
                            }
                            else
                            {
                                if (!String.instancehelper_equals(val.getLocalName(), "bubbleSize"))
                                {
                                    continue;
                                }
                                addValuesTo = size;
                            }
                            // Only the first child of the data element decides its form: a numLit
                            // or strLit is read inline, and anything else is treated as a
                            // reference into the worksheet or its cache.
                            TinyElement rawValues = (TinyElement)val.children().iterator().next();
                            string valueName = rawValues.getLocalName();
                            string valueType;
                            if (String.instancehelper_equals(valueName, "numLit") || String.instancehelper_equals(valueName, "strLit"))
                            {
                                valueType = loadLiteralAxisValues(val, addValuesTo, yAxis, setList.size(), idx);
                            }
                            else
                            {
                                valueType = loadReferenceAxisValues(val, addValuesTo, chart.getDataTable());
                                if (_writeAsLiteral != 0)
                                {
                                    // The rewrite comes right after the values are loaded from the
                                    // reference, so the new literal holds exactly those values.
                                    convertToLiteral(val, rawValues, addValuesTo);
                                }
                            }
                            if (addValuesTo == xValues)
                            {
                                // The string type reported by the loader ("date", "number",
                                // "category", "" or null) is mapped to a ChartColumnMetaData type.
                                xDataType = ElementChartBase.getChartColumnMetaDataType(valueType);
                            }
                            else if (addValuesTo == yValues)
                            {
                                yDataType = ElementChartBase.getChartColumnMetaDataType(valueType);
                            }
                            else if (addValuesTo == size)
                            {
                                sizeDataType = ElementChartBase.getChartColumnMetaDataType(valueType);
                            }
                            ++idx;
                        }
                        ArrayList points = new ArrayList();
                        int hasX = xValues.size() > 0 ? 1 : 0;
                        // One point is built per y value. A null or empty y, such as a number that
                        // failed to parse, is dropped while i still advances, which keeps x values
                        // and bubble sizes aligned by position. Without x values the index becomes
                        // the x, so y values 5, null, 7 give the points (0,5) and (2,7).
                        for (int i = 0; i < yValues.size(); ++i)
                        {
                            object yVal = ((ChartFinalizer.InterpretedValue)yValues.get(i)).oVal;
                            if (null != yVal && !Object.instancehelper_equals(yVal, ""))
                            {
                                object xVal = 0 == hasX ? new Integer(i) : ((ChartFinalizer.InterpretedValue)xValues.get(i)).oVal;
                                StandardChartPlotPoint point;
                                if (size.size() < 1)
                                {
                                    point = new StandardChartPlotPoint(new StandardChartCoordinateValue(xDataType, xVal), new StandardChartCoordinateValue(yDataType, yVal));
                                }
                                else
                                {
                                    // The size at the same index must have been read as a number,
                                    // since it is cast to Number and copied as a Double.
                                    Number sizeValue = (Number)((ChartFinalizer.InterpretedValue)size.get(i)).oVal;
                                    point = new StandardChartPlotPoint(new StandardChartCoordinateValue(xDataType, xVal), new StandardChartCoordinateValue(yDataType, yVal), new StandardChartCoordinateValue(sizeDataType, Double.valueOf(sizeValue.doubleValue())));
                                }
                                points.add(point);
                            }
                        }
                        // The series' c:order value becomes its index; a missing order gives 0.
                        TinyElement orderNode = (TinyElement)ser.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:order");
                        int index = 0;
                        if (null != orderNode && orderNode.containsAttribute("val"))
                        {
                            index = Integer.valueOf(orderNode.getAttribute("val")).intValue();
                        }
                        StandardChartSeries ourSer = new StandardChartSeries(yAxSide, cellTitle, color, lineColor, lineStyle, lineShow != 0, lineSize, smooth, imageShow != 0, image, name, points, shapeProps, index);
                        ourSeries.add(ourSer);
                    }
                    string[] graphInfo;
                    try
                    {
                        // The chart element's type maps to two graph-type strings, which become
                        // the first two data-set arguments. A conversion failure aborts with a
                        // template parse error.
                        graphInfo = ChartTypeConverter.tagGraphType(chartML);
                    }
                    catch (ChartTypeConverter.ChartTypeConversionException bte)
                    {
                        throw new TemplateParseException("Could not get chart-tag graph type of chartml chart while updating native chart.", bte, TemplateParseException.TYPE_PARSE_ERROR);
                    }
                    // The graph data set carries the axis sides and axis ids gathered above,
                    // together with this element's series.
                    StandardGraphDataSet ourGraph = new StandardGraphDataSet(graphInfo[0], graphInfo[1], yAxSide, xAxSide, ourSeries, plotAxisIds);
                    setList.add(ourGraph);
                }
                StandardChartDataSet dataSet = new StandardChartDataSet(setList);
                // XPaths for the first axis at the bottom, left and right positions, matched by
                // c:axPos among category, date and value axes. Their order fixes the axis slots in
                // ChartTitles.
                string[] axesIndexes = new string[]
                {
                    "/c:chartSpace/c:chart/c:plotArea/*[(name() = 'c:catAx' or name() = 'c:dateAx' or name() = 'c:valAx') and (./c:axPos/@val ='b')]",
                    "/c:chartSpace/c:chart/c:plotArea/*[(name() = 'c:catAx' or name() = 'c:dateAx' or name() = 'c:valAx') and (./c:axPos/@val ='l')]",
                    "/c:chartSpace/c:chart/c:plotArea/*[(name() = 'c:catAx' or name() = 'c:dateAx' or name() = 'c:valAx') and (./c:axPos/@val ='r')]"
                };
                string[] axesTitles = new string[axesIndexes.Length];
                for (int k = 0; k < axesIndexes.Length; ++k)
                {
                    axesTitles[k] = null;
                    TinyElement axis = (TinyElement)xml.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", axesIndexes[k]);
                    if (null != axis)
                    {
                        // An empty run text leaves the slot null. A c:title with no c:tx gets the
                        // placeholder "Axis Title".
                        TinyElement titleXml = (TinyElement)axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:title/c:tx");
                        if (null != titleXml)
                        {
                            string axisTitle = ChartUtils.getRunText(titleXml);
                            if (String.instancehelper_length(axisTitle) > 0)
                            {
                                axesTitles[k] = axisTitle;
                            }
                            else
                            {
                                TRAP.trap();
                            }
                        }
                        else if (axis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:title") != null)
                        {
                            axesTitles[k] = "Axis Title";
                        }
                    }
                }
                // Title slots, in order: chart title, then the bottom, left and right axis titles,
                // each of which may be null.
                ChartTitles titles = new ChartTitles(new string[]
                {
                    title,
                    axesTitles[0],
                    axesTitles[1],
                    axesTitles[2]
                });
                dataSet.setTitles(titles);
                chart.setChartData(dataSet);
                // The serialized XML now holds any literals that convertToLiteral wrote during the
                // series loop.
                if (0 != _writeAsLiteral)
                {
                    chart.updateChartXml(xml.buildString(false));
                }
            }
            catch (TinyException ex)
            {
                // XML and image-element failures surface as unchecked RuntimeExceptions that carry
                // the original message.
                throw new RuntimeException(Throwable.instancehelper_getMessage(ex), ex);
            }
            catch (com.itextpdf.text.BadElementException ex)
            {
                throw new RuntimeException(Throwable.instancehelper_getMessage(ex), ex);
            }
        }
        
        /// <summary>
        /// Replaces a c:numRef or c:strRef under the data element with a c:numLit or c:strLit built
        /// from the loaded values. The reference is detached, its numCache formatCode (if any) is
        /// moved into the literal, and then c:ptCount and one c:pt per value follow. For the three
        /// value texts "1", "2.5" and "", the literal holds ptCount 3 and points with idx 0, 1 and
        /// 2 carrying those texts.
        /// </summary>
        private static void convertToLiteral(TinyElement axis, TinyElement rawValues, ArrayList values)
        {
            TRAP.trap();
            rawValues.remove();
            // The local name is read from the detached element, so "numRef" becomes "numLit" and
            // "strRef" becomes "strLit".
            string localname = rawValues.getLocalName();
            localname = StringUtils.replace(localname, "Ref", "Lit");
            TinyElement literal = axis.addElement("http://schemas.openxmlformats.org/drawingml/2006/chart", String.instancehelper_concat("c:", localname));
            // This searches the detached reference; for a c:strRef the path finds nothing unless
            // it contains a c:numCache.
            TinyElement formatCode = (TinyElement)rawValues.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:numCache/c:formatCode");
            if (null != formatCode)
            {
                formatCode.remove();
                literal.addElement(formatCode);
            }
            TinyElement count = literal.addElement("http://schemas.openxmlformats.org/drawingml/2006/chart", "c:ptCount");
            count.addAttribute("val", Integer.toString(values.size()));
            for (int i = 0; i < values.size(); ++i)
            {
                string itemValue = ((ChartFinalizer.InterpretedValue)values.get(i)).sVal;
                TinyElement pt = literal.addElement("http://schemas.openxmlformats.org/drawingml/2006/chart", "c:pt");
                pt.addAttribute("idx", Integer.toString(i));
                TinyElement value = pt.addElement("http://schemas.openxmlformats.org/drawingml/2006/chart", "c:v");
                value.setText(itemValue);
            }
        }
        
        /// <summary>
        /// Does nothing unless the chart names a data sheet, a document is present and its header
        /// marks it as an Excel template. Otherwise it walks the body elements in order. At the
        /// first ElementWorksheet whose name equals the chart's sheet name, it takes the element
        /// right after it as that sheet's table and stores it on the chart. With no matching
        /// worksheet, the chart is left untouched.
        /// </summary>
        public virtual void assignWorksheetData(ElementChartBase chart)
        {
            if (StringUtils.isNullOrEmpty(chart.getExcelDataSheetName()) || null == document || false == document.getHeader().isExcelTemplate())
            {
                return;
            }
            Iterator iter = document.getBody().iterator();
            while (iter.hasNext())
            {
                Element elem = (Element)iter.next();
                if (elem is ElementWorksheet && String.instancehelper_equals(((ElementWorksheet)elem).getName(), chart.getExcelDataSheetName()))
                {
                    chart.setChartWorksheet((ElementTable)iter.next());
                    break;
                }
            }
        }
        
        /// <summary>
        /// Strips $ markers from a single A1-style reference: one $ just before the first digit and
        /// one at the very start. "$B$5" traces as i = 3 and chars "$B$", then "$B", then "B", with
        /// digits "5", giving "B5". "AB12" comes back unchanged, and text with no digit is returned
        /// as is.
        /// </summary>
        private static string simpleRef(string form)
        {
            int i;
            for (i = 0; i < String.instancehelper_length(form); ++i)
            {
                if (Character.isDigit(String.instancehelper_charAt(form, i)))
                {
                    break;
                }
            }
            if (i == String.instancehelper_length(form))
            {
                return form;
            }
            string chars = String.instancehelper_substring(form, 0, i);
            if ('$' == String.instancehelper_charAt(chars, String.instancehelper_length(chars) - 1))
            {
                chars = String.instancehelper_substring(chars, 0, String.instancehelper_length(chars) - 1);
            }
            if ('$' == String.instancehelper_charAt(chars, 0))
            {
                chars = String.instancehelper_substring(chars, 1);
            }
            string digits = String.instancehelper_substring(form, i);
            return String.instancehelper_concat(chars, digits);
        }
        
        /// <summary>
        /// Appends the values that a c:numRef (preferred) or c:strRef points at, reading cells from
        /// dataTable, and returns the type reported for the last cell read. With no reference it
        /// logs and returns "" with nothing added; with no table it falls back to the reference's
        /// cached points.
        /// </summary>
        private static string loadReferenceAxisValues(TinyElement chartMLAxis, ArrayList values, ElementTable dataTable)
        {
            TinyElement rawValues = (TinyElement)chartMLAxis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:numRef");
            if (null == rawValues)
            {
                rawValues = (TinyElement)chartMLAxis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:strRef");
            }
            if (null == rawValues)
            {
                log.error("No 'ref' element.");
                return "";
            }
            if (null == dataTable)
            {
                log.warn("No external data.  Using cached values.");
                return loadCachedAxisValues(rawValues, values);
            }
            string formula = rawValues.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:f").getText();
            string valueType = null;
            int xStart = String.instancehelper_indexOf(formula, 33);
            int xEnd = String.instancehelper_indexOf(formula, 58, xStart);
            string xForm;
            if (-1 != xEnd)
            {
                xForm = String.instancehelper_substring(formula, xStart + 1, xEnd);
            }
            else
            {
                xForm = String.instancehelper_substring(formula, xStart + 1);
            }
            string form = simpleRef(xForm);
            // A range's corners are normalized so that range[0] holds the smaller column and row
            // and range[1] the larger, so a reversed range such as B5:B2 reads the same as B2:B5.
            // Cells are then read row by row, left to right within each row, so a two-column range
            // interleaves its columns.
            if (-1 != xEnd)
            {
                string xForm1 = simpleRef(String.instancehelper_substring(formula, xEnd + 1));
                ExcelReference.Cell[] range = ExcelReference.parseFormula(String.instancehelper_concat(form, String.instancehelper_concat(":", xForm1)));
                int hold = Math.max(range[0].getX().getDimen(), range[1].getX().getDimen());
                range[0].getX().setDimen(Math.min(range[0].getX().getDimen(), range[1].getX().getDimen()));
                range[1].getX().setDimen(hold);
                hold = Math.max(range[0].getY().getDimen(), range[1].getY().getDimen());
                range[0].getY().setDimen(Math.min(range[0].getY().getDimen(), range[1].getY().getDimen()));
                range[1].getY().setDimen(hold);
                int minY = range[0].getY().getDimen();
                int maxY = range[1].getY().getDimen();
                int minX = range[0].getX().getDimen();
                int maxX = range[1].getX().getDimen();
                for (int y = minY; y <= maxY; ++y)
                {
                    ElementRow dataRow = dataTable.getRow(y);
                    for (int x = minX; x <= maxX; ++x)
                    {
                        ElementCell dataCell = dataRow.getTrueCell(x);
                        valueType = processCellValue(values, dataCell);
                    }
                }
            }
            else
            {
                // A single-cell reference appends exactly one value.
                ExcelReference.Cell cell = new ExcelReference.Cell(form);
                ElementRow dataRow = dataTable.getRow(cell.getY().getDimen());
                ElementCell dataCell = dataRow.getCell(cell.getX().getDimen());
                valueType = processCellValue(values, dataCell);
            }
            return valueType;
        }
        
        /// <summary>
        /// Reads the cached c:pt/c:v texts of a reference, preferring c:strCache over c:numCache.
        /// Each text is wrapped in a new ElementCell so it passes through processCellValue like a
        /// worksheet cell. Returns "" when there is no cache or no points, otherwise the type of
        /// the last value.
        /// </summary>
        private static string loadCachedAxisValues(TinyElement chartMLAxis, ArrayList values)
        {
            TinyElement cache = (TinyElement)chartMLAxis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:strCache");
            if (null == cache)
            {
                cache = (TinyElement)chartMLAxis.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:numCache");
            }
            if (null == cache)
            {
                log.warn("No cache.");
                return "";
            }
            TinyList rawValues = cache.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:pt/c:v");
            if (null == rawValues)
            {
                log.error("Cache has no values.");
                return "";
            }
            string valueType = "";
            Iterator iter = rawValues.iterator();
            while (iter.hasNext())
            {
                string val = ((TinyElement)iter.next()).getText();
                ElementCell dataCell = new ElementCell(val);
                valueType = processCellValue(values, dataCell);
            }
            return valueType;
        }
        
        /// <summary>
        /// Classifies one cell and appends its value. A cell of type 1 whose calculated number
        /// format is 14 becomes a date from its numeric text, any other type-1 cell goes through
        /// interpretNumberValue, and every other cell keeps its text with type "category". The
        /// returned string describes this cell only.
        /// </summary>
        private static string processCellValue(ArrayList values, ElementCell dataCell)
        {
            if (1 == dataCell.getCellType() && 14 == dataCell.getProps().getCalculatedNumFormat())
            {
                string cellValue = GetCellValueAsString(dataCell);
                // Non-numeric text makes Double.valueOf throw here; this branch does not catch it.
                Double d = Double.valueOf(cellValue);
                IxriZa wdateTime = IxriZa.fromExcelDatetime(d.doubleValue(), true);
                values.add(new ChartFinalizer.InterpretedValue(cellValue, wdateTime));
                return "date";
            }
            else if (1 == dataCell.getCellType())
            {
                return interpretNumberValue(dataCell, values);
            }
            else
            {
                string cellValue = GetCellValueAsString(dataCell);
                values.add(new ChartFinalizer.InterpretedValue(cellValue, cellValue));
                return "category";
            }
        }
        
        /// <summary>
        /// Falls back from the cell's value string to its text and finally to "", so callers never
        /// get null.
        /// </summary>
        private static string GetCellValueAsString(ElementCell dataCell)
        {
            string val = dataCell.getValueAsString();
            if (null == val)
            {
                val = dataCell.getText();
                if (null == val)
                {
                    val = "";
                }
            }
            return val;
        }
        
        /// <summary>
        /// Parses the cell text as a Double. An empty cell becomes 0.0 with the text "0.0" but
        /// reports "category". Other unparsable text is logged and stored with a null number, which
        /// readChartData drops as a point while keeping its position. Failures that do not map to a
        /// Java Exception are rethrown.
        /// </summary>
        private static string interpretNumberValue(ElementCell dataCell, List values)
        {
            string cellValue = GetCellValueAsString(dataCell);
            Double num = null;
            try
            {
                num = Double.valueOf(cellValue);
            }
            catch (global::System.Exception e)
            {
                if (ByteCodeHelper.MapException<Exception>(e, ByteCodeHelper.MapFlags.Unused) == null)
                {
                    throw;
                }
                if (StringUtils.isNullOrEmpty(cellValue))
                {
                    values.add(new ChartFinalizer.InterpretedValue("0.0", Double.valueOf(0.0)));
                    return "category";
                }
                log.warn("Invalid value encountered in chart data: " + cellValue + ". Expected a number.");
            }
            values.add(new ChartFinalizer.InterpretedValue(cellValue, num));
            return "number";
        }
        
        /// <summary>
        /// Pairs a value's source text, which convertToLiteral writes back, with its typed form
        /// (Double, IxriZa date or String) used as a plot coordinate.
        /// </summary>
        internal class InterpretedValue : java.lang.Object
        {
            
            internal string sVal;
            
            internal object oVal;
            
            internal InterpretedValue(string value, object oVal)
            {
                this.sVal = value;
                this.oVal = oVal;
            }
        }
    }
}
