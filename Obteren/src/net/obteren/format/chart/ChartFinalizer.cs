/*
 * Reads the series data of a DrawingML chart and stores it on the chart as a StandardChartDataSet.
 * Values come from three places: literal points in the chart XML, cells of the chart's worksheet
 * table, or the cached points inside c:strRef/c:numRef when the chart has no table. readChartData
 * walks each chart-type element of the plot area and each of its series, and calls the static
 * helpers, which append InterpretedValue pairs to per-axis lists and return a "date", "number" or
 * "category" tag for the axis. When asked, referenced data is rewritten as literal points and the
 * edited XML is saved back to the chart. assignWorksheetData separately links a chart to the
 * worksheet table whose name matches the chart's data sheet name.
 */
using System;

namespace net.obteren.format.chart
{
    /// <summary>
    /// Holds the report and document passed to its constructor; only the document is read here, for
    /// picture lookups and worksheet matching. Every helper is static and works only on the XML
    /// elements and lists it is given.
    /// </summary>
    public class ChartFinalizer : java.lang.Object
    {
        /// <summary>
        /// Returns the series name: either the literal c:tx/c:v text, or the text of the worksheet
        /// cell that c:tx/c:strRef points at. Returns null when the series has neither. The
        /// referenced cell is read from srcTable, or from the cached c:strCache text when
        /// srcTable is null.
        /// </summary>
        private static string convertSerTextToLiteral(net.obteren.env.xml.TinyElement serObj, net.obteren.document.element.table.ElementTable srcTable)
        {
            // A c:strRef means the name is linked to a cell; when it is absent, the name can only
            // be a literal c:v.
            net.obteren.env.xml.TinyElement strRef = (net.obteren.env.xml.TinyElement)serObj.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:tx/c:strRef");
            if (strRef == null)
            {
                net.obteren.env.xml.TinyElement literal = (net.obteren.env.xml.TinyElement)serObj.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:tx/c:v");
                if (literal == null)
                {
                    return null;
                }
                return literal.getText();
            }
            else
            {
                // The c:f formula holds a sheet-qualified cell reference. The cell part is the
                // text after the first character with code 33, up to the next character with code
                // 58 if one follows. If code 33 is absent, sheetEnd is -1 and the cell part starts
                // at index 0.
                string formula = strRef.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:f").getText();
                int sheetEnd = java.lang.String.instancehelper_indexOf(formula, 33);
                int rangeSeparator = java.lang.String.instancehelper_indexOf(formula, 58, sheetEnd);
                string cellRef;
                if (rangeSeparator != -1)
                {
                    cellRef = java.lang.String.instancehelper_substring(formula, sheetEnd + 1, rangeSeparator);
                }
                else
                {
                    cellRef = java.lang.String.instancehelper_substring(formula, sheetEnd + 1);
                }
                // simpleRef strips the dollar signs so that ExcelReference.Cell receives a plain
                // reference such as "B7".
                string refstr = ChartFinalizer.simpleRef(cellRef);
                net.obteren.util.ExcelReference.Cell cell = new net.obteren.util.ExcelReference.Cell(refstr);
                int rowIndex = cell.getY().getDimen();
                int columnIndex = cell.getX().getDimen();
                // A reference that cannot be resolved to a row and column gives the spreadsheet
                // error text instead of a name.
                if (rowIndex == -1 || columnIndex == -1)
                {
                    return "#REF!";
                }
                // With no worksheet table, only the first cached point of the strRef is used; null
                // is returned if the cache has none.
                if (srcTable == null)
                {
                    net.obteren.env.xml.TinyElement cachedName = (net.obteren.env.xml.TinyElement)strRef.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:strCache/c:pt/c:v");
                    return cachedName == null ? null : cachedName.getText();
                }
                // Row and column come straight from the parsed reference and are used as indexes
                // into the table with no bounds check.
                net.obteren.document.element.table.ElementRow row = srcTable.getRow(rowIndex);
                net.obteren.document.element.table.ElementCell sourceCell = row.getCell(columnIndex);
                string text = sourceCell.getValueAsString();
                // A cell with no value string may still hold rich content. Each paragraph in it is
                // scanned for its first ElementText. The break only leaves the inner loop, so a
                // later paragraph that also holds text overwrites the result, and the text of the
                // last such paragraph is returned.
                if (text == null)
                {
                    java.util.ListIterator cellIterator = sourceCell.iterator();
                    while (cellIterator.hasNext())
                    {
                        net.obteren.document.element.Element element = (net.obteren.document.element.Element)cellIterator.next();
                        if (element is net.obteren.document.element.ElementPara)
                        {
                            java.util.Iterator paraIterator = ((net.obteren.document.element.ElementPara)element).getElementBody().iterator();
                            while (paraIterator.hasNext())
                            {
                                net.obteren.document.element.Element paraElement = (net.obteren.document.element.Element)paraIterator.next();
                                if (paraElement is net.obteren.document.element.ElementText)
                                {
                                    text = ((net.obteren.document.element.ElementText)paraElement).getText();
                                    break;
                                }
                            }
                        }
                    }
                }
                return text;
            }
        }

        /// <summary>
        /// Reads c:numLit or c:strLit points into values, one InterpretedValue per c:pt, in
        /// document order. A numeric point becomes a date when the axis is a dateAx, when a catAx
        /// has a c:numFmt whose formatCode does not contain "general", or when the literal's own
        /// c:formatCode does not. For example, "mm-dd-yy" gives a date and "General" gives a
        /// number, because the code is lower-cased before the check. The tag of the last point is
        /// returned, or null when there are no points.
        /// </summary>
        private static string loadLiteralAxisValues(net.obteren.env.xml.TinyElement serObj, java.util.ArrayList values, net.obteren.env.xml.TinyElement axisObj, int valueCount, int colnum)
        {
            net.obteren.env.TRAP.trap();
            string result = null;
            bool isNumeric = true;
            // c:numLit is tried first; when it is missing, the points are read as plain strings.
            net.obteren.env.xml.TinyElement literal = (net.obteren.env.xml.TinyElement)serObj.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:numLit");
            if (literal == null)
            {
                isNumeric = false;
                literal = (net.obteren.env.xml.TinyElement)serObj.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:strLit");
            }
            // Each point's c:v text is read as it stands; for numbers, Double.valueOf throws if
            // that text does not parse.
            net.obteren.env.xml.TinyList points = literal.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:pt");
            java.util.Iterator iterator = points.iterator();
            while (iterator.hasNext())
            {
                net.obteren.env.xml.TinyElement point = (net.obteren.env.xml.TinyElement)iterator.next();
                net.obteren.env.xml.TinyElement valueElem = (net.obteren.env.xml.TinyElement)point.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:v");
                string text = valueElem.getText();
                if (isNumeric)
                {
                    // The date check is repeated for every point, although it depends only on the
                    // axis and the literal element.
                    bool isDate = axisObj != null && java.lang.String.instancehelper_equals("dateAx", axisObj.getLocalName());
                    net.obteren.env.xml.TinyElement formatElem;
                    if (!isDate && axisObj != null && java.lang.String.instancehelper_equals("catAx", axisObj.getLocalName()))
                    {
                        formatElem = (net.obteren.env.xml.TinyElement)axisObj.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:numFmt");
                        if (formatElem != null)
                        {
                            string formatCode = formatElem.getAttribute("formatCode");
                            isDate = formatCode != null && !net.obteren.util.StringUtils.strContains(java.lang.String.instancehelper_toLowerCase(formatCode), "general");
                        }
                    }
                    if (!isDate)
                    {
                        formatElem = (net.obteren.env.xml.TinyElement)literal.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:formatCode");
                        if (formatElem != null && formatElem.getText() != null && !net.obteren.util.StringUtils.strContains(java.lang.String.instancehelper_toLowerCase(formatElem.getText()), "general"))
                        {
                            isDate = true;
                        }
                    }
                    if (isDate)
                    {
                        // Dates keep the original text in sVal, and the converted value from
                        // IxriZa.fromExcelDatetime in oVal.
                        java.lang.Double number = java.lang.Double.valueOf(text);
                        net.obteren.util.datetime.IxriZa oVal = net.obteren.util.datetime.IxriZa.fromExcelDatetime(number.doubleValue(), true);
                        values.add(new ChartFinalizer.InterpretedValue(text, oVal));
                        result = "date";
                    }
                    else
                    {
                        java.lang.Double number = java.lang.Double.valueOf(text);
                        values.add(new ChartFinalizer.InterpretedValue(text, number));
                        result = "number";
                    }
                }
                else
                {
                    // String points use the same text for both the display value and the plotted
                    // value.
                    ChartFinalizer.InterpretedValue interpretedValue = new ChartFinalizer.InterpretedValue(text, text);
                    values.add(interpretedValue);
                    result = "category";
                }
            }
            return result;
        }

        /// <summary>
        /// Loads values for a c:numRef or c:strRef child of a series. numRef is preferred when both
        /// exist. With no table, the values come from the cache. Otherwise each cell of the
        /// referenced range, or the single referenced cell, is read through processCellValue. The
        /// tag of the last cell read is returned. An empty string is returned when no reference
        /// element exists.
        /// </summary>
        private static string loadReferenceAxisValues(net.obteren.env.xml.TinyElement serObj, java.util.ArrayList values, net.obteren.document.element.table.ElementTable srcTable)
        {
            net.obteren.env.xml.TinyElement refElem = (net.obteren.env.xml.TinyElement)serObj.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:numRef");
            if (refElem == null)
            {
                refElem = (net.obteren.env.xml.TinyElement)serObj.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:strRef");
            }
            if (refElem == null)
            {
                ChartFinalizer.log.error("No 'ref' element.");
                return "";
            }
            // No table means no live data, so the snapshot stored in the chart XML is used
            // instead.
            if (srcTable == null)
            {
                ChartFinalizer.log.warn("No external data.  Using cached values.");
                return ChartFinalizer.loadCachedAxisValues(refElem, values);
            }
            string formula = refElem.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:f").getText();
            string result = null;
            // The formula is split the same way as in convertSerTextToLiteral: the first character
            // with code 33 ends the sheet part, and a later character with code 58 separates the
            // two ends of a range.
            int sheetEnd = java.lang.String.instancehelper_indexOf(formula, 33);
            int rangeSeparator = java.lang.String.instancehelper_indexOf(formula, 58, sheetEnd);
            string startRef;
            if (rangeSeparator != -1)
            {
                startRef = java.lang.String.instancehelper_substring(formula, sheetEnd + 1, rangeSeparator);
            }
            else
            {
                startRef = java.lang.String.instancehelper_substring(formula, sheetEnd + 1);
            }
            string refstr = ChartFinalizer.simpleRef(startRef);
            if (rangeSeparator != -1)
            {
                // The second end of the range is also stripped of dollar signs and then re-joined,
                // so that parseFormula receives a plain "A1:B5" form.
                string refstr2 = ChartFinalizer.simpleRef(java.lang.String.instancehelper_substring(formula, rangeSeparator + 1));
                net.obteren.util.ExcelReference.Cell[] range = net.obteren.util.ExcelReference.parseFormula(refstr + ":" + refstr2);
                // The two corners are put in order so that index 0 holds the smaller column and
                // row. For example, "C5:A2" is iterated as A2 to C5, columns 0 to 2 and rows 1 to
                // 4 if the dimensions are zero-based.
                int max = System.Math.Max(range[0].getX().getDimen(), range[1].getX().getDimen());
                range[0].getX().setDimen(System.Math.Min(range[0].getX().getDimen(), range[1].getX().getDimen()));
                range[1].getX().setDimen(max);
                max = System.Math.Max(range[0].getY().getDimen(), range[1].getY().getDimen());
                range[0].getY().setDimen(System.Math.Min(range[0].getY().getDimen(), range[1].getY().getDimen()));
                range[1].getY().setDimen(max);
                int firstRow = range[0].getY().getDimen();
                int lastRow = range[1].getY().getDimen();
                int firstColumn = range[0].getX().getDimen();
                int lastColumn = range[1].getX().getDimen();
                // Cells are read row by row, left to right within a row. The values list therefore
                // follows that order, and the plot points built later use the same order.
                for (int rowIndex = firstRow; rowIndex <= lastRow; rowIndex++)
                {
                    net.obteren.document.element.table.ElementRow row = srcTable.getRow(rowIndex);
                    for (int columnIndex = firstColumn; columnIndex <= lastColumn; columnIndex++)
                    {
                        net.obteren.document.element.table.ElementCell trueCell = row.getTrueCell(columnIndex);
                        result = ChartFinalizer.processCellValue(values, trueCell);
                    }
                }
            }
            else
            {
                net.obteren.env.TRAP.trap();
                // A single-cell reference adds exactly one value.
                net.obteren.util.ExcelReference.Cell cell = new net.obteren.util.ExcelReference.Cell(refstr);
                net.obteren.document.element.table.ElementRow row = srcTable.getRow(cell.getY().getDimen());
                net.obteren.document.element.table.ElementCell sourceCell = row.getCell(cell.getX().getDimen());
                result = ChartFinalizer.processCellValue(values, sourceCell);
            }
            return result;
        }

        /// <summary>
        /// Rewrites one series data child, such as c:val, so that it holds literal points instead
        /// of a reference. axisElem, the c:numRef or c:strRef element, is removed. A new element
        /// with "Ref" replaced by "Lit" in its name, for example c:numLit, is added in its place.
        /// This must run after loadReferenceAxisValues, because it writes values that were already
        /// read, and the cached data goes away with the removed element.
        /// </summary>
        private static void convertToLiteral(net.obteren.env.xml.TinyElement chartSeriesElem, net.obteren.env.xml.TinyElement axisElem, java.util.ArrayList values)
        {
            net.obteren.env.TRAP.trap();
            axisElem.remove();
            string text = axisElem.getLocalName();
            text = net.obteren.util.StringUtils.replace(text, "Ref", "Lit");
            net.obteren.env.xml.TinyElement literalElem = chartSeriesElem.addElement("http://schemas.openxmlformats.org/drawingml/2006/chart", "c:" + text);
            // The format code is looked up in the detached reference element and moved into the
            // new literal. loadLiteralAxisValues reads it there to tell dates from numbers on a
            // later pass.
            net.obteren.env.xml.TinyElement formatCode = (net.obteren.env.xml.TinyElement)axisElem.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:numCache/c:formatCode");
            if (formatCode != null)
            {
                formatCode.remove();
                literalElem.addElement(formatCode);
            }
            // ptCount equals the number of loaded values. Each value becomes a c:pt whose idx is
            // its list position. For example, three values give ptCount val="3" and points with
            // idx 0, 1 and 2.
            literalElem.addElement("http://schemas.openxmlformats.org/drawingml/2006/chart", "c:ptCount").addAttribute("val", java.lang.Integer.toString(values.size()));
            int i = 0;
            while (i < values.size())
            {
                string sVal = ((ChartFinalizer.InterpretedValue)values.get(i)).sVal;
                // sVal is written, not oVal, so dates keep their original serial text.
                literalElem.addElement("http://schemas.openxmlformats.org/drawingml/2006/chart", "c:pt").addAttribute("idx", java.lang.Integer.toString(i)).addElement("http://schemas.openxmlformats.org/drawingml/2006/chart", "c:v").setText(sVal);
                i++;
            }
        }

        /// <summary>
        /// Removes the dollar signs from the letter part of a cell reference, that is, everything
        /// before the first digit. Two checks are made: one just before the digit and one at the
        /// start. For example, "$B$7" becomes "B7", "B$7" becomes "B7" and "$AB$12" becomes "AB12".
        /// Text with no digit is returned unchanged.
        /// </summary>
        private static string simpleRef(string refstr)
        {
            int i;
            for (i = 0; i < java.lang.String.instancehelper_length(refstr); i++)
            {
                if (char.IsDigit(java.lang.String.instancehelper_charAt(refstr, i)))
                {
                    break;
                }
            }
            // No digit was found, so there is no row part to split off.
            if (i == java.lang.String.instancehelper_length(refstr))
            {
                return refstr;
            }
            string text = java.lang.String.instancehelper_substring(refstr, 0, i);
            if (java.lang.String.instancehelper_charAt(text, java.lang.String.instancehelper_length(text) - 1) == '$')
            {
                text = java.lang.String.instancehelper_substring(text, 0, java.lang.String.instancehelper_length(text) - 1);
            }
            if (java.lang.String.instancehelper_charAt(text, 0) == '$')
            {
                text = java.lang.String.instancehelper_substring(text, 1);
            }
            // The row part, from the first digit on, is kept as it is.
            string text2 = java.lang.String.instancehelper_substring(refstr, i);
            return text + text2;
        }

        /// <summary>
        /// Turns the cached points of a reference into values. c:strCache is tried before
        /// c:numCache. Each cached c:v text is wrapped in a new ElementCell, so that
        /// processCellValue can treat cache entries and real table cells the same way. The tag of
        /// the last entry is returned, or "" when the cache, or all of its entries, are missing.
        /// </summary>
        private static string loadCachedAxisValues(net.obteren.env.xml.TinyElement dataObj, java.util.ArrayList values)
        {
            net.obteren.env.xml.TinyElement cache = (net.obteren.env.xml.TinyElement)dataObj.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:strCache");
            if (cache == null)
            {
                cache = (net.obteren.env.xml.TinyElement)dataObj.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:numCache");
            }
            if (cache == null)
            {
                ChartFinalizer.log.warn("No cache.");
                return "";
            }
            net.obteren.env.xml.TinyList cachedValues = cache.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:pt/c:v");
            if (cachedValues == null)
            {
                ChartFinalizer.log.error("Cache has no values.");
                return "";
            }
            string text = "";
            java.util.Iterator iterator = cachedValues.iterator();
            while (iterator.hasNext())
            {
                string text2 = ((net.obteren.env.xml.TinyElement)iterator.next()).getText();
                net.obteren.document.element.table.ElementCell cell = new net.obteren.document.element.table.ElementCell(text2);
                text = ChartFinalizer.processCellValue(values, cell);
            }
            return text;
        }

        /// <summary>
        /// Classifies one cell, appends one InterpretedValue to values and returns the tag for that
        /// cell. A numeric cell (type 1) with calculated number format 14 is read as a date. Any
        /// other numeric cell goes through interpretNumberValue. All other cells are stored as
        /// text, tagged "category".
        /// </summary>
        private static string processCellValue(java.util.ArrayList values, net.obteren.document.element.table.ElementCell cell)
        {
            string result;
            if (cell.getCellType() == 1 && cell.getProps().getCalculatedNumFormat() == 14)
            {
                // The date path parses the text with Double.valueOf and throws if the text is not
                // numeric; only interpretNumberValue catches that case.
                string value = ChartFinalizer.GetCellValueAsString(cell);
                java.lang.Double number = java.lang.Double.valueOf(value);
                net.obteren.util.datetime.IxriZa oVal = net.obteren.util.datetime.IxriZa.fromExcelDatetime(number.doubleValue(), true);
                values.add(new ChartFinalizer.InterpretedValue(value, oVal));
                result = "date";
            }
            else if (cell.getCellType() == 1)
            {
                result = ChartFinalizer.interpretNumberValue(cell, values);
            }
            else
            {
                string text = ChartFinalizer.GetCellValueAsString(cell);
                values.add(new ChartFinalizer.InterpretedValue(text, text));
                result = "category";
            }
            return result;
        }

        /// <summary>
        /// Falls back from the value string to the cell's text and then to "". The callers
        /// therefore never receive null, and Double.valueOf fails on "" instead of on null.
        /// </summary>
        private static string GetCellValueAsString(net.obteren.document.element.table.ElementCell cell)
        {
            string text = cell.getValueAsString();
            if (text == null)
            {
                text = cell.getText();
                if (text == null)
                {
                    text = "";
                }
            }
            return text;
        }

        /// <summary>
        /// Parses a numeric cell. On success, it adds the text and its Double and returns "number".
        /// Empty text adds "0.0" with value 0.0 but returns "category". Other text that does not
        /// parse is logged and added with a null number, still tagged "number". readChartData skips
        /// points whose y value is null, so that point is dropped from the plot.
        /// </summary>
        private static string interpretNumberValue(net.obteren.document.element.table.ElementCell cell, java.util.List values)
        {
            string stringValue = ChartFinalizer.GetCellValueAsString(cell);
            java.lang.Double number = null;
            try
            {
                number = java.lang.Double.valueOf(stringValue);
            }
            catch (java.lang.Exception)
            {
                // GetCellValueAsString returns "" instead of null, so in practice this branch
                // handles empty cells.
                if (net.obteren.util.StringUtils.isNullOrEmpty(stringValue))
                {
                    values.add(new ChartFinalizer.InterpretedValue("0.0", java.lang.Double.valueOf(0.0)));
                    return "category";
                }
                ChartFinalizer.log.warn("Invalid value encountered in chart data: " + stringValue + ". Expected a number.");
            }
            values.add(new ChartFinalizer.InterpretedValue(stringValue, number));
            return "number";
        }

        /// <summary>
        /// document may be null; assignWorksheetData checks for that before using it.
        /// </summary>
        public ChartFinalizer(net.obteren.xmlreport.ProcessReport report, net.obteren.document.Document document)
        {
            this.report = report;
            this.document = document;
        }

        /// <summary>
        /// Parses the chart XML and rebuilds the chart data from it. buildData and writeAsLiteral
        /// are checked only together, as a pair: when either is true, the data set is built and
        /// assigned. writeAsLiteral also turns every referenced series value into literal points
        /// and saves the edited XML back to the chart. TinyException from XML handling is rethrown
        /// as a RuntimeException.
        /// </summary>
        public virtual void readChartData(net.obteren.document.element.ElementChartBase chart, bool buildData, bool writeAsLiteral)
        {
            if (!buildData && !writeAsLiteral)
            {
                return;
            }
            net.obteren.env.TRAP.trap(writeAsLiteral);
            net.obteren.env.TRAP.trap(chart is net.obteren.document.element.ElementChart);
            try
            {
                // All later lookups and rewrites act on this in-memory copy; the chart sees the
                // changes only through updateChartXml at the end.
                net.obteren.env.xml.TinyDocument doc = net.obteren.env.xml.TinyDocument.loadFromUtf8String(chart.getChartXml());
                net.obteren.env.xml.TinyElement titleElem = (net.obteren.env.xml.TinyElement)doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:chart/c:title/c:tx");
                string strtitle = null;
                if (titleElem != null)
                {
                    strtitle = ChartUtils.getRunText(titleElem);
                }
                net.obteren.env.xml.TinyElement plotArea = (net.obteren.env.xml.TinyElement)doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:chart/c:plotArea");
                // Each entry is one chart-type element of the plot area, such as a bar or line
                // chart element. Each one becomes one StandardGraphDataSet.
                java.util.ArrayList chartElements = ChartUtils.getChartElements(plotArea, null);
                java.util.ArrayList graphDataSets = new java.util.ArrayList();
                int seriesIndex = 0;
                java.util.Iterator chartIterator = chartElements.iterator();
                while (chartIterator.hasNext())
                {
                    object next = chartIterator.next();
                    net.obteren.env.xml.TinyElement element = ((ChartUtils.ChartMLElementAndIndex)next).getElement();
                    // The axis side and x-axis side are worked out per chart-type element and
                    // shared by all of its series.
                    string axisSide = ChartUtils.getAxisSide(plotArea, element);
                    string xAxSide = ChartUtils.getXAxSide(plotArea, element);
                    net.obteren.env.xml.TinyList axisIdNodes = element.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:axId");
                    java.util.ArrayList axes = new java.util.ArrayList();
                    java.util.ArrayList axisIds = new java.util.ArrayList();
                    java.util.Iterator axisIdIterator = axisIdNodes.iterator();
                    while (axisIdIterator.hasNext())
                    {
                        net.obteren.env.xml.TinyElement axisIdElem = (net.obteren.env.xml.TinyElement)axisIdIterator.next();
                        string axisId = axisIdElem.getAttribute("val");
                        axisIds.add(axisId);
                        // Each c:axId of the chart element is matched to the plot-area child that
                        // has the same c:axId value and also a c:axPos. That excludes the
                        // chart-type elements, which also carry c:axId. The found axes keep the
                        // order of the ids. The first axis is then used for x values and the
                        // second for y values.
                        net.obteren.env.xml.TinyElement axis = (net.obteren.env.xml.TinyElement)plotArea.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./*[c:axId/@val='" + axisId + "' and c:axPos]");
                        axes.add(axis);
                    }
                    // seriesIndex is not changed inside this loop, so every series receives the id
                    // text of its starting value.
                    net.obteren.env.xml.TinyList seriesNodes = element.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:ser");
                    java.util.ArrayList seriesList = new java.util.ArrayList();
                    java.util.Iterator seriesIterator = seriesNodes.iterator();
                    while (seriesIterator.hasNext())
                    {
                        net.obteren.env.xml.TinyElement serObj = (net.obteren.env.xml.TinyElement)seriesIterator.next();
                        string seriesId = java.lang.Integer.toString(seriesIndex);
                        // The series name is read from the chart's data table, or from its cache
                        // when there is no table.
                        string strserCat = ChartFinalizer.convertSerTextToLiteral(serObj, chart.getDataTable());
                        string fillColor = null;
                        string lineColor = null;
                        string lineStyle = null;
                        bool showLine = true;
                        string lineWidth = null;
                        string smooth = null;
                        bool showMarker = true;
                        net.obteren.format.drawingml.shape.ShapeProps shapeProps = null;
                        byte[] chartPic = null;
                        // Series shape properties supply the fill color, the line width, the line
                        // color and dash, and whether the line is shown. An a:noFill inside a:ln
                        // hides the line.
                        net.obteren.env.xml.TinyElement spPr = (net.obteren.env.xml.TinyElement)serObj.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr");
                        if (spPr != null)
                        {
                            // The whole c:spPr is also kept as ShapeProps. A later c:dPt block
                            // replaces it with a new object built from the data-point properties.
                            shapeProps = (net.obteren.format.drawingml.shape.ShapeProps)net.obteren.document.xml.BaseXmlProperty.createFromXml(spPr.getXmlString(), ikvm.@internal.ClassLiteral<net.obteren.format.drawingml.shape.ShapeProps>.Value);
                            net.obteren.env.xml.TinyElement fill = (net.obteren.env.xml.TinyElement)spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:solidFill/a:srgbClr");
                            if (fill != null)
                            {
                                fillColor = fill.getAttribute("val");
                            }
                            net.obteren.env.xml.TinyElement line = (net.obteren.env.xml.TinyElement)spPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:ln");
                            if (line != null)
                            {
                                if (line.containsAttribute("w"))
                                {
                                    lineWidth = line.getAttribute("w");
                                }
                                net.obteren.env.xml.TinyElement noFill = (net.obteren.env.xml.TinyElement)line.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:noFill");
                                if (noFill != null)
                                {
                                    showLine = false;
                                }
                                net.obteren.env.xml.TinyElement lineFill = (net.obteren.env.xml.TinyElement)line.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:solidFill/a:srgbClr");
                                if (lineFill != null)
                                {
                                    lineColor = lineFill.getAttribute("val");
                                }
                                net.obteren.env.xml.TinyElement dash = (net.obteren.env.xml.TinyElement)line.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:prstDash");
                                if (dash != null)
                                {
                                    lineStyle = dash.getAttribute("val");
                                }
                            }
                        }
                        net.obteren.env.xml.TinyElement marker = (net.obteren.env.xml.TinyElement)serObj.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:marker");
                        if (marker != null)
                        {
                            // A marker element with no c:symbol counts as "square", so the marker
                            // stays visible; only "none" hides it.
                            string symbol = "square";
                            net.obteren.env.xml.TinyElement symbolElem = (net.obteren.env.xml.TinyElement)marker.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:symbol");
                            if (symbolElem != null)
                            {
                                symbol = symbolElem.getAttribute("val");
                            }
                            showMarker = !java.lang.String.instancehelper_equals(symbol, "none");
                            net.obteren.env.xml.TinyElement markerSpPr = (net.obteren.env.xml.TinyElement)marker.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr");
                            if (markerSpPr != null)
                            {
                                // A picture marker names its image through an r:embed id. The id
                                // is resolved in the chart's relationship XML and then matched
                                // against the files the chart references.
                                if (java.lang.String.instancehelper_equals("picture", symbol))
                                {
                                    net.obteren.env.xml.TinyElement blipFill = (net.obteren.env.xml.TinyElement)markerSpPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:blipFill");
                                    net.obteren.env.xml.TinyElement blip = (net.obteren.env.xml.TinyElement)blipFill.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:blip");
                                    string embedId = blip.getAttribute("embed", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
                                    net.obteren.env.xml.TinyDocument relsDocument;
                                    try
                                    {
                                        // The rels string is turned into UTF-8 bytes for
                                        // TinyDocument.load. A failure to load is rethrown
                                        // unchecked.
                                        relsDocument = net.obteren.env.xml.TinyDocument.load(new java.io.ByteArrayInputStream(java.lang.String.instancehelper_getBytes(chart.getChartRelsXmlString(), "UTF8")));
                                    }
                                    catch (java.lang.Exception ex)
                                    {
                                        throw new java.lang.RuntimeException(ex);
                                    }
                                    net.obteren.env.xml.TinyElement relationship = (net.obteren.env.xml.TinyElement)relsDocument.selectSingleNode("r", "http://schemas.openxmlformats.org/package/2006/relationships", "//r:Relationship[@Id = '" + embedId + "']");
                                    string target = net.obteren.util.FileUtils.standardize(relationship.getAttribute("Target"));
                                    // A leading "..\" in the target is cut by two characters, so
                                    // "..\media\x.png" becomes "\media\x.png". This is then
                                    // matched as a substring of the part names.
                                    if (java.lang.String.instancehelper_startsWith(target, "..\\"))
                                    {
                                        target = java.lang.String.instancehelper_substring(target, 2);
                                    }
                                    net.obteren.env.TRAP.trap();
                                    // Every referenced file is checked and the loop does not stop
                                    // early, so the last part whose name contains the target
                                    // supplies the picture bytes.
                                    java.util.Iterator fileIterator = chart.getReferencedFiles().iterator();
                                    while (fileIterator.hasNext())
                                    {
                                        ContentTypeAndFileContents contentTypeAndFileContents = (ContentTypeAndFileContents)fileIterator.next();
                                        net.obteren.env.TRAP.trap();
                                        string partName = net.obteren.util.FileUtils.standardize(contentTypeAndFileContents.getPartName());
                                        if (net.obteren.util.StringUtils.strContains(partName, target))
                                        {
                                            net.obteren.env.TRAP.trap();
                                            chartPic = contentTypeAndFileContents.getFileContents();
                                        }
                                        else
                                        {
                                            net.obteren.env.TRAP.trap();
                                        }
                                    }
                                    // When no referenced part matches, the target's bare file name
                                    // is looked up among the document header's pictures. chartPic
                                    // stays null if that also fails.
                                    if (chartPic == null)
                                    {
                                        string name = new java.io.File(target).getName();
                                        net.obteren.document.DocHeader.PictData picture = this.document.getHeader().getPicture(name);
                                        if (picture != null)
                                        {
                                            chartPic = picture.getData();
                                        }
                                    }
                                }
                                else
                                {
                                    // For markers that are not pictures, a solid marker fill
                                    // overrides the fill color taken from the series c:spPr.
                                    net.obteren.env.xml.TinyElement markerFill = (net.obteren.env.xml.TinyElement)markerSpPr.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:solidFill/a:srgbClr");
                                    if (markerFill != null)
                                    {
                                        fillColor = markerFill.getAttribute("val");
                                    }
                                }
                            }
                        }
                        net.obteren.env.xml.TinyElement smoothElem = (net.obteren.env.xml.TinyElement)serObj.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:smooth");
                        if (smoothElem != null)
                        {
                            smooth = smoothElem.getAttribute("val");
                        }
                        net.obteren.env.xml.TinyList dataPoints = serObj.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:dPt");
                        // Per-point c:spPr blocks are collected into a fresh ShapeProps. When at
                        // least one c:dPt exists, this discards the series-level ShapeProps built
                        // earlier.
                        if (dataPoints != null && dataPoints.size() > 0)
                        {
                            shapeProps = new net.obteren.format.drawingml.shape.ShapeProps();
                            java.util.Iterator dataPointIterator = dataPoints.iterator();
                            while (dataPointIterator.hasNext())
                            {
                                net.obteren.env.xml.TinyElement dataPoint = (net.obteren.env.xml.TinyElement)dataPointIterator.next();
                                net.obteren.env.xml.TinyElement dataPointSpPr = (net.obteren.env.xml.TinyElement)dataPoint.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr");
                                if (dataPointSpPr != null)
                                {
                                    shapeProps.add(dataPointSpPr);
                                }
                            }
                        }
                        // Each data child of the series is routed by its local name: cat and xVal
                        // go to the x list, val and yVal to the y list, and bubbleSize to the size
                        // list. Any other child is skipped. Values are appended, so two children
                        // of the same kind would add to the same list.
                        net.obteren.env.xml.TinyList children = serObj.children();
                        java.util.ArrayList xValues = new java.util.ArrayList();
                        java.util.ArrayList yValues = new java.util.ArrayList();
                        java.util.ArrayList sizeValues = new java.util.ArrayList();
                        int xMetaDataType = -1;
                        int yMetaDataType = -1;
                        int sizeMetaDataType = -1;
                        int colnum = 0;
                        java.util.Iterator childIterator = children.iterator();
                        while (childIterator.hasNext())
                        {
                            net.obteren.env.xml.TinyElement child = (net.obteren.env.xml.TinyElement)childIterator.next();
                            net.obteren.env.xml.TinyElement axisObj = null;
                            java.util.ArrayList axisValues;
                            if (java.lang.String.instancehelper_equals(child.getLocalName(), "cat") || java.lang.String.instancehelper_equals(child.getLocalName(), "xVal"))
                            {
                                axisValues = xValues;
                                if (axes.size() > 0)
                                {
                                    axisObj = (net.obteren.env.xml.TinyElement)axes.get(0);
                                }
                            }
                            else if (java.lang.String.instancehelper_equals(child.getLocalName(), "val") || java.lang.String.instancehelper_equals(child.getLocalName(), "yVal"))
                            {
                                axisValues = yValues;
                                if (axes.size() > 0)
                                {
                                    axisObj = (net.obteren.env.xml.TinyElement)axes.get(1);
                                }
                            }
                            else
                            {
                                if (!java.lang.String.instancehelper_equals(child.getLocalName(), "bubbleSize"))
                                {
                                    continue;
                                }
                                axisValues = sizeValues;
                            }
                            // Only the first child of the data element is examined. A name ending
                            // in "Lit" is read as literal points; anything else is treated as a
                            // reference.
                            net.obteren.env.xml.TinyElement dataElem = (net.obteren.env.xml.TinyElement)child.children().iterator().next();
                            string localName = dataElem.getLocalName();
                            string axisRange;
                            if (java.lang.String.instancehelper_equals(localName, "numLit") || java.lang.String.instancehelper_equals(localName, "strLit"))
                            {
                                axisRange = ChartFinalizer.loadLiteralAxisValues(child, axisValues, axisObj, graphDataSets.size(), colnum);
                            }
                            else
                            {
                                axisRange = ChartFinalizer.loadReferenceAxisValues(child, axisValues, chart.getDataTable());
                                // Only referenced data is rewritten, because literal data is
                                // already in the target form.
                                if (writeAsLiteral)
                                {
                                    ChartFinalizer.convertToLiteral(child, dataElem, axisValues);
                                }
                            }
                            // Each list's meta-data type comes from the tag returned for the last
                            // child loaded into that list, mapped through
                            // getChartColumnMetaDataType. A list with no data keeps -1.
                            if (axisValues == xValues)
                            {
                                xMetaDataType = net.obteren.document.element.ElementChartBase.getChartColumnMetaDataType(axisRange);
                            }
                            else if (axisValues == yValues)
                            {
                                yMetaDataType = net.obteren.document.element.ElementChartBase.getChartColumnMetaDataType(axisRange);
                            }
                            else if (axisValues == sizeValues)
                            {
                                sizeMetaDataType = net.obteren.document.element.ElementChartBase.getChartColumnMetaDataType(axisRange);
                            }
                            colnum++;
                        }
                        java.util.ArrayList plotPoints = new java.util.ArrayList();
                        // Without x values, the point's position in the y list serves as its x
                        // coordinate, so the y values are plotted at 0, 1, 2 and so on.
                        bool hasXValues = xValues.size() > 0;
                        int index = 0;
                        while (index < yValues.size())
                        {
                            object yValue = ((ChartFinalizer.InterpretedValue)yValues.get(index)).oVal;
                            // A y value that is null or equal to "" produces no point. Indexes
                            // still advance, so x and size values stay paired with the y value at
                            // the same position. For example, if y is [1, null, 3], points are
                            // made for indexes 0 and 2 only.
                            if (yValue != null && !java.lang.Object.instancehelper_equals(yValue, ""))
                            {
                                object xValue;
                                if (!hasXValues)
                                {
                                    xValue = new java.lang.Integer(index);
                                }
                                else
                                {
                                    xValue = ((ChartFinalizer.InterpretedValue)xValues.get(index)).oVal;
                                }
                                net.obteren.chart.StandardChartPlotPoint standardChartPlotPoint;
                                // A series with no bubble sizes gives two-coordinate points.
                                // Otherwise the size at the same index is read as a Number and
                                // stored as a Double third coordinate.
                                if (sizeValues.size() < 1)
                                {
                                    standardChartPlotPoint = new net.obteren.chart.StandardChartPlotPoint(new net.obteren.chart.StandardChartCoordinateValue(xMetaDataType, xValue), new net.obteren.chart.StandardChartCoordinateValue(yMetaDataType, yValue));
                                }
                                else
                                {
                                    // The cast assumes a numeric size value. A category string
                                    // here would cause a ClassCastException.
                                    java.lang.Number size = (java.lang.Number)((ChartFinalizer.InterpretedValue)sizeValues.get(index)).oVal;
                                    standardChartPlotPoint = new net.obteren.chart.StandardChartPlotPoint(new net.obteren.chart.StandardChartCoordinateValue(xMetaDataType, xValue), new net.obteren.chart.StandardChartCoordinateValue(yMetaDataType, yValue), new net.obteren.chart.StandardChartCoordinateValue(sizeMetaDataType, java.lang.Double.valueOf(size.doubleValue())));
                                }
                                plotPoints.add(standardChartPlotPoint);
                            }
                            index++;
                        }
                        // The series bundles the style values, the picture bytes, the id and the
                        // plot points. Any style value that was not found stays null, or true for
                        // showLine and showMarker.
                        net.obteren.chart.StandardChartSeries standardChartSeries = new net.obteren.chart.StandardChartSeries(axisSide, strserCat, fillColor, lineColor, lineStyle, showLine, lineWidth, smooth, showMarker, chartPic, seriesId, plotPoints, shapeProps);
                        seriesList.add(standardChartSeries);
                    }
                    string[] graphType;
                    try
                    {
                        // The chart-type element yields two type strings, which are passed in
                        // order as the first two arguments of the graph data set. A conversion
                        // failure stops the whole read as a TemplateParseException.
                        graphType = net.obteren.format.chartml.ChartTypeConverter.tagGraphType(element);
                    }
                    catch (net.obteren.format.chartml.ChartTypeConverter.ChartTypeConversionException ex)
                    {
                        throw new TemplateParseException("Could not get chart-tag graph type of chartml chart while updating native chart.", ex, 2);
                    }
                    net.obteren.chart.StandardGraphDataSet standardGraphDataSet = new net.obteren.chart.StandardGraphDataSet(graphType[0], graphType[1], axisSide, xAxSide, seriesList, axisIds);
                    graphDataSets.add(standardGraphDataSet);
                }
                net.obteren.chart.StandardChartDataSet standardChartDataSet = new net.obteren.chart.StandardChartDataSet(graphDataSets);
                // The axes are found by position: bottom ("b"), left ("l") and right ("r"),
                // counting only catAx, dateAx and valAx elements. Their titles fill axisTitles in
                // that order, and setTitles receives them in that order.
                string[] axisPaths = new string[]
                {
                    "/c:chartSpace/c:chart/c:plotArea/*[(name() = 'c:catAx' or name() = 'c:dateAx' or name() = 'c:valAx') and (./c:axPos/@val ='b')]",
                    "/c:chartSpace/c:chart/c:plotArea/*[(name() = 'c:catAx' or name() = 'c:dateAx' or name() = 'c:valAx') and (./c:axPos/@val ='l')]",
                    "/c:chartSpace/c:chart/c:plotArea/*[(name() = 'c:catAx' or name() = 'c:dateAx' or name() = 'c:valAx') and (./c:axPos/@val ='r')]"
                };
                string[] axisTitles = new string[3];
                for (int i = 0; i < axisPaths.Length; i++)
                {
                    // A missing axis, or a title with empty run text, leaves its slot null.
                    axisTitles[i] = null;
                    net.obteren.env.xml.TinyElement axisElem = (net.obteren.env.xml.TinyElement)doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", axisPaths[i]);
                    if (axisElem != null)
                    {
                        net.obteren.env.xml.TinyElement axisTitleElem = (net.obteren.env.xml.TinyElement)axisElem.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:title/c:tx");
                        if (axisTitleElem != null)
                        {
                            net.obteren.env.TRAP.trap();
                            string runText = ChartUtils.getRunText(axisTitleElem);
                            if (java.lang.String.instancehelper_length(runText) > 0)
                            {
                                axisTitles[i] = runText;
                            }
                            else
                            {
                                net.obteren.env.TRAP.trap();
                            }
                        }
                        else if (axisElem.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:title") != null)
                        {
                            // An axis with a c:title but no c:tx text gets the placeholder "Axis
                            // Title", so the title is still shown.
                            axisTitles[i] = "Axis Title";
                        }
                    }
                }
                standardChartDataSet.setTitles(strtitle, axisTitles[0], axisTitles[1], axisTitles[2]);
                chart.setChartData(standardChartDataSet);
                // The edited XML is written back only when literals were requested, because only
                // then were changes made to doc.
                if (writeAsLiteral)
                {
                    chart.updateChartXml(doc.buildString(false));
                }
            }
            catch (net.obteren.env.xml.TinyException ex)
            {
                throw new java.lang.RuntimeException(java.lang.Throwable.instancehelper_getMessage(ex), ex);
            }
        }

        /// <summary>
        /// Attaches a worksheet table to the chart when the document is an Excel template and the
        /// chart names a data sheet. The body is searched for the first ElementWorksheet with that
        /// name. The body element right after it is cast to ElementTable and stored with
        /// setChartWorksheet. Nothing happens if no name matches.
        /// </summary>
        public virtual void assignWorksheetData(net.obteren.document.element.ElementChartBase chart)
        {
            if (net.obteren.util.StringUtils.isNullOrEmpty(chart.getExcelDataSheetName()) || this.document == null || !this.document.getHeader().isExcelTemplate())
            {
                return;
            }
            java.util.Iterator iterator = this.document.getBody().iterator();
            while (iterator.hasNext())
            {
                net.obteren.document.element.Element element = (net.obteren.document.element.Element)iterator.next();
                if (element is net.obteren.document.element.excel.ElementWorksheet && java.lang.String.instancehelper_equals(((net.obteren.document.element.excel.ElementWorksheet)element).getName(), chart.getExcelDataSheetName()))
                {
                    // This relies on the worksheet's table being the next element in the body;
                    // another element type there would fail the cast.
                    chart.setChartWorksheet((net.obteren.document.element.table.ElementTable)iterator.next());
                    break;
                }
            }
        }

        /// <summary>
        /// Fills mapNamespaces with the a, c, c16r2 and r prefixes. The XPath calls in this class
        /// pass their prefix and namespace directly.
        /// </summary>
        static ChartFinalizer()
        {
            ChartFinalizer.mapNamespaces.put("a", "http://schemas.openxmlformats.org/drawingml/2006/main");
            ChartFinalizer.mapNamespaces.put("c", "http://schemas.openxmlformats.org/drawingml/2006/chart");
            ChartFinalizer.mapNamespaces.put("c16r2", "http://schemas.microsoft.com/office/drawing/2015/06/chart");
            ChartFinalizer.mapNamespaces.put("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
        }

        private net.obteren.xmlreport.ProcessReport report;
        private net.obteren.document.Document document;
        /// <summary>
        /// A prefix-to-namespace URI map shared by all instances and filled once, in the static
        /// constructor.
        /// </summary>
        private static java.util.HashMap mapNamespaces = new java.util.HashMap();
        private static net.obteren.env.Logger log = net.obteren.env.Logger.getLogger(ikvm.@internal.ClassLiteral<ChartFinalizer>.Value);

        /// <summary>
        /// Pairs one value's original text with its interpreted form. sVal is what convertToLiteral
        /// writes into c:v, and oVal is what the plot points use.
        /// </summary>
        internal class InterpretedValue : java.lang.Object
        {
            internal InterpretedValue(string sVal, object oVal)
            {
                this.sVal = sVal;
                this.oVal = oVal;
            }
            internal string sVal;
            /// <summary>
            /// A Double, an IxriZa date, a String, or null when a numeric cell's text did not
            /// parse.
            /// </summary>
            internal object oVal;
        }
    }
}
