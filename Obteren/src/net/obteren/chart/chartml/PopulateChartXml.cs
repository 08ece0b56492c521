/*
 * Fills a chart's XML with the chart's data and builds the worksheet that the chart's formulas
 * point at. populate runs the steps in order: it copies series order from the XML onto the data,
 * and getNormalizedChartData, built on buildPointsMatrix, turns the data into per-graph GraphData
 * that share X lists. It then clones or deletes c:ser nodes so their count follows the data, maps
 * each series to its horizontal axis, and calls writeData once per axis. writeData appends a block
 * to the ElementTable: a header row of series names, one row per X value with the X in column 0,
 * and Y, high and low columns per series. Through writeDataToChartReferenceNodes it points each
 * series' title, reference formulas, cached points and custom error bars at those cells.
 * getAxisInfo and writeData walk c:ser nodes in step with the data series, so the node count must
 * be adjusted first.
 */
using java.lang;
using java.util;
using java.util.function;
using java.util.stream;
using net.obteren.chart.chartml.plotdata;
using net.obteren.chart.datasource;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.util.datetime;
using net.obteren.util.number;

namespace net.obteren.chart.chartml
{
    /// <summary>
    /// Keeps one per-instance sheet counter, so each chart populated by the same instance gets a
    /// distinct data sheet name; no other state survives between calls.
    /// </summary>
    public class PopulateChartXml : object
    {
        /// <summary>
        /// Each step reads what the step before it left behind. Series orders must be on the data
        /// before normalizing copies them. c:ser nodes must be cloned or removed before getAxisInfo
        /// pairs them with series. Literal caches are cleared before writeData adds references. The
        /// chart's XML string is replaced only at the end, so an exception part way through leaves
        /// the stored XML string unchanged.
        /// </summary>
        public virtual void populate(ElementChart chart)
        {
            ChartTag tag = (ChartTag) chart.getTag();

            // The counter starts at 1 and advances on every call, so the first chart handled by
            // this instance gets suffix 1 and the next gets 2; the same name goes into every
            // formula written below.
            string sheetName = "Contoso_ChartData_" + this.worksheetNumber++;
            chart.setExcelDataSheetName(sheetName);

            TinyDocument xml = TinyDocument.loadFromUtf8String(chart.getChartXml());

            // Must run before getNormalizedChartData, which copies each series' order into
            // SeriesData.order for SortGraphData to use.
            setSeriesOrders(xml, chart.getChartData());

            java.util.List graphdata = getNormalizedChartData(chart.getChartData());
            
            // Brings the number of c:ser nodes in line with the data series, which getAxisInfo and
            // writeData rely on when they advance through c:ser nodes one per series.
            adjustSeriesToMatchData(xml, graphdata, tag);

            PopulateChartXml.AxisAndSeriesInfo axisAndSeriesInfo = getAxisInfo(graphdata, xml);
            // The worksheet is attached to the chart while still empty; every writeData call
            // appends rows to this same object.
            ElementTable sourceSpreadsheet = new ElementTable();
            chart.setChartWorksheet(sourceSpreadsheet);

            // clear any existing data.
            TinyList list = xml.selectNodes(ChartConvert.mapNamespaces, "//c:ser");
            for (java.util.Iterator iterator = list.iterator(); iterator.hasNext();)
            {
                TinyElement curSeries = (TinyElement) iterator.next();
                // Only the literal strLit/numLit data goes; the strRef/numRef elements stay, so
                // writeDataToChartReferenceNodes can rewrite their formulas and caches in place.
                curSeries.removeChildren(ChartConvert.mapNamespaces, "c:cat/c:strLit | c:cat/c:numLit | c:val/c:strLit"
                                                                     + " | c:val/c:numLit | c:xVal/c:strLit | c:xVal/c:numLit"
                                                                     + " | c:yVal/c:strLit | c:yVal/c:numLit");
            }

            // One block of rows is written per distinct horizontal axis; each writeData call
            // starts its block at the worksheet's current row count, so the blocks stack without
            // overlapping.
            for (java.util.Iterator iterator = axisAndSeriesInfo.listAxis.iterator(); iterator.hasNext();)
            {
                PopulateChartXml.AxisInfo axisInfo = (PopulateChartXml.AxisInfo) iterator.next();
                writeData(sheetName, xml, graphdata, axisInfo, axisAndSeriesInfo.listSeries
                    , sourceSpreadsheet);
            }

            chart.getDataTable().setRowCellIndexes();
            // The edited document is serialized back into the chart only after every block has
            // been written.
            chart.updateChartXml(xml.buildString(false));
            chart.setPopulated(true);
        }

        /// <summary>
        /// Pairs series with c:ser nodes purely by position: the c:order value of the n-th c:ser in
        /// document order goes onto the n-th series from getAllSeriesData. A series with no
        /// matching c:ser or no c:order keeps its current order; a val that is not an integer makes
        /// Integer.parseInt throw.
        /// </summary>
        private void setSeriesOrders(TinyDocument chartXml, IChartDataSet chartdata)
        {
            java.util.List graphList = chartdata.getAllSeriesData();

            // XPath positions are 1-based, so the counter starts at 1 for the first series.
            int i = 1;
            for (java.util.Iterator iter = graphList.iterator();
                 iter.hasNext();)
            {
                IChartSeries series = ((IChartSeries) iter.next());

                TinyElement order = (TinyElement) chartXml
                    .selectSingleNode(ChartConvert.mapNamespaces,
                        "(//c:ser)[" + i + "]/c:order");

                if (null != order)
                {
                    int seriesOrder = Integer.parseInt(order
                        .getAttribute("val"));

                    series.setOrder(seriesOrder);
                }
                i++;
            }
        }
        /// <summary>
        /// Converts raw chart data into normalized per-graph data that shares the X values of its axis.
        /// </summary>
        /// <param name="chartdata">Chart data to convert</param>
        /// <returns>An ArrayList containing instances of ChartConvert.GraphData</returns>
        public static java.util.List getNormalizedChartData(IChartDataSet chartdata)
        {
            // Returns one GraphData per graph, in graphs() order, each holding one SeriesData per
            // series whose plotPointData has exactly one slot per X value of the graph's side.
            ArrayList arrayList = new ArrayList();
            ArrayList cords = new ArrayList();
            ArrayList xVals = new ArrayList();
            // first holds the top-axis (X, points) tuples and second holds the bottom-axis tuples.
            // Each tuple's own first is its X value.
            TwoTuple points = buildPointsMatrix(chartdata);

            TwoTuple point;

            // xVals takes the top-axis X values and cords the bottom-axis ones; each is built once
            // and shared by reference by every graph on that side, so those graphs get the same X
            // rows.
            for (java.util.Iterator iter = ((java.util.List) points.first).iterator(); iter.hasNext();
            )
            {
                point = (TwoTuple) iter.next();
                xVals.add(point.first);
            }
            for (java.util.Iterator iter = ((java.util.List) points.second).iterator(); iter.hasNext();
            )
            {
                point = (TwoTuple) iter.next();
                cords.add(point.first);
            }

            // Counts series across all graphs in the same graph and series order buildPointsMatrix
            // used, so it selects this series' slot in each per-X point list.
            int seriesIndex = 0;

            for (java.util.Iterator graphIter = chartdata.graphs().iterator(); graphIter.hasNext();)
            {
                IGraphDataSet graph = (IGraphDataSet) graphIter.next();
                ChartConvert.GraphData coupleChartGraphData = new ChartConvert.GraphData();
                arrayList.add(coupleChartGraphData);

                // Any X side other than "top" counts as bottom, matching buildPointsMatrix.
                bool metaAxXTop = String.instancehelper_equals("top", graph.getGraphXAxSide());
                coupleChartGraphData.xValues = metaAxXTop ? xVals : cords;
                java.util.List dataGraph = metaAxXTop ? (java.util.List) points.first : (java.util.List) points.second;
                coupleChartGraphData.xAxisBottom = !metaAxXTop;
                // yAxisLeft is true unless the Y side is exactly "right".
                coupleChartGraphData.yAxisLeft = (String.instancehelper_equals("right",
                    graph.getGraphYAxSide()) ? 0 : 1) != 0;
                coupleChartGraphData.obterenChartType = graph.getGraphFullType();
                coupleChartGraphData.excelChartType = ChartConvert
                    .ConvertTagToExcelChartType(graph.getGraphFullType());
                coupleChartGraphData.metadata = graph.getColumnMetaData();

                for (java.util.Iterator seriesIter = graph.getSeries().iterator(); seriesIter.hasNext();)
                {
                    IChartSeries series = (IChartSeries) seriesIter.next();
                    ChartConvert.SeriesData seriesData = new ChartConvert.SeriesData();
                    seriesData.name = series.getTitle();
                    seriesData.order = series.getOrder();
                    coupleChartGraphData.addYSeries(seriesData);

                    // numPlotPoints gets the getLength of the first plot point, the number of
                    // fields per point (X plus the Y fields), not the number of points; writeData
                    // uses it to count Y reference columns. A series with no points gets 0.
                    if (series.getPlotPoints().Length > 0)
                        seriesData.numPlotPoints = series.getPlotPoints()[0].getLength();
                    else
                    {
                        TRAP.trap();
                        seriesData.numPlotPoints = 0;
                    }

                    // One slot per X value of the side, pre-filled with null, so slot i lines up
                    // with xValues[i] and X values this series has no point for stay null.
                    seriesData.plotPointData = new ArrayList(Collections.nCopies(coupleChartGraphData.xValues.size(), null));

                    for (int i = 0; i < coupleChartGraphData.xValues.size(); i++)
                    {
                        // buildPointsMatrix padded every per-X list to the total series count, so
                        // this get stays in range; null means no point at that X. Example: series
                        // A at x 1,2 and B at x 2,3 give lists [A1,null], [A2,B2], [null,B3], so
                        // A's slots become [A1,A2,null] and B's [null,B2,B3].
                        IChartPlotPoint plotPointObject = (IChartPlotPoint) ((java.util.List) ((TwoTuple) dataGraph.get(i)).second).get(seriesIndex);
                        if (null == plotPointObject)
                            continue;

                        // Every field is copied, field 0 being the X value itself, so writeData
                        // reads the X from data[0] and the Y values from data[1] onward.
                        ArrayList pointValues = new ArrayList();
                        for (int offset = 0; offset < plotPointObject.getLength(); ++offset)
                        {
                            object field = plotPointObject.getObject(offset);
                            pointValues.add(ObterenWrapper.box(field));
                        }
                        seriesData.plotPointData
                            .set(i, new ChartConvert.PlotPointData(pointValues, plotPointObject
                                .getErrUp(), plotPointObject.getErrDown()));
                    }
                    ++seriesIndex;
                }
            }

            return arrayList;
        }
        /// <summary>
        /// Ensures there are the same number of series present in the chart as there are actual data series in chart data
        /// </summary>
        /// <param name="chartXml">Chart XML document</param>
        /// <param name="graphdata">Normalized chart data</param>
        /// <param name="tag">Tag originating this call</param>
        private void adjustSeriesToMatchData(TinyDocument chartXml, java.util.List graphdata, ChartTag tag)
        {
            // Works on 1-based c:ser positions in document order, updating totalExcelSeries after
            // each clone or removal so later graphs see the current count. Example without
            // series-per-graph: a template of 3 c:ser and one graph of 5 series clones the third
            // c:ser twice, each copy inserted right after it.
            ArrayList arrayList = new ArrayList();

            // series-per-graph, written like "[2,3]", gives how many template c:ser nodes belong
            // to each graph in turn; graphs beyond the list, or a value not in brackets, use the
            // count-based rule below.
            string seriesPerGraph = tag.getAttribute("series-per-graph");

            if (!StringUtils.isNullOrEmpty(seriesPerGraph)
                && String.instancehelper_charAt(seriesPerGraph, 0) == '['
                && String.instancehelper_charAt(seriesPerGraph,
                    String.instancehelper_length(seriesPerGraph) - 1) == ']')
            {
                string[] seriesPerGraphArray = String.instancehelper_split(String.instancehelper_substring(
                    seriesPerGraph, 1, String.instancehelper_length(seriesPerGraph) - 1), ",");

                string[] strArray = seriesPerGraphArray;
                for (int i = 0; i < strArray.Length; i++)
                {
                    string aSeriesPerGraph = strArray[i];
                    // Empty pieces are skipped, so "[2,,3]" yields the list [2,3]; other pieces go
                    // through Integer.parseInt and throw unless they are plain integers.
                    if (String.instancehelper_length(aSeriesPerGraph) > 0)
                        arrayList.add(Integer.valueOf(Integer.parseInt(aSeriesPerGraph)));
                }

            }

            int totalExcelSeries;
            TinyList list = chartXml.selectNodes(ChartConvert.mapNamespaces, ("//c:ser"));
            totalExcelSeries = list.size();

            int totalWindwardSeries = 0;
            int dummySeries = 0;
            // graphCount is the number of data series in the graphs before the current one, i.e.
            // the 0-based c:ser position where the current graph's series begin.
            int graphCount = 0;

            for (int i = 0; i < graphdata.size(); ++i)
            {
                ChartConvert.GraphData graph = (ChartConvert.GraphData) graphdata.get(i);

                totalWindwardSeries += graph.ySeries.size();

                int numberOfSeries;
                int targetExcelSeries;
                int seriesCountAtGraphStart;

                if (arrayList.size() <= i)
                {
                    // Without a per-graph count, the graph may use every template series not yet
                    // claimed by earlier graphs and needs more only if it has more series than
                    // that; this branch never removes, and clones the c:ser that was last when the
                    // graph started.
                    numberOfSeries = Math.max(0, graph.ySeries.size() - (totalExcelSeries - graphCount));
                    targetExcelSeries = seriesCountAtGraphStart = totalExcelSeries;
                    TRAP.trap(numberOfSeries < 0);
                }
                else
                {
                    // With a per-graph count n, a positive difference clones the graph's last
                    // template series (1-based position graphCount+n, capped at the total). A
                    // negative difference deletes the extras that follow its wanted series,
                    // starting at 1-based position graphCount+size+1.
                    numberOfSeries = graph.ySeries.size() - ((Integer) arrayList.get(i)).intValue();
                    targetExcelSeries = Math.min(totalExcelSeries,
                        graphCount + ((Integer) arrayList.get(i)).intValue());
                    seriesCountAtGraphStart = Math
                        .max(0, graphCount + graph.ySeries.size());
                }

                graphCount += graph.ySeries.size();
                if (numberOfSeries == 0)
                    continue;

                // Set when any graph reached a clone or removal; it alone decides whether idx and
                // order are renumbered below, so removals made only by the trailing loop leave
                // them as they were.
                dummySeries = 1;
                int localSeriesToRemove;

                // Example: series-per-graph [3,2], graphs of 1 and 2 series, template of 5 c:ser.
                // Graph 0 gives -2 and deletes position 2 twice, removing template series 2 and 3;
                // graph 1 then has graphCount 1 and difference 0, leaving 3 c:ser for 3 series.
                if (numberOfSeries < 0)
                {
                    for (localSeriesToRemove = numberOfSeries; localSeriesToRemove < 0
                                                                   ; ++localSeriesToRemove)
                    {
                        // The same position is deleted each time because each removal shifts the
                        // following series down one place.
                        TinyNode seriesToDelete = chartXml.selectSingleNode(ChartConvert.mapNamespaces,
                            "(//c:ser)[" + (seriesCountAtGraphStart + 1) + "]");
                        seriesToDelete.remove();
                        --totalExcelSeries;
                    }
                }
                else
                {
                    for (localSeriesToRemove = numberOfSeries; localSeriesToRemove > 0
                                                                   ; --localSeriesToRemove)
                    {
                        // The original at targetExcelSeries is cloned every time and each copy
                        // goes directly after it, so the copies sit between it and the next
                        // graph's template series.
                        TinyElement seriesToClone = (TinyElement) chartXml.selectSingleNode(ChartConvert.mapNamespaces,
                            "(//c:ser)[" + targetExcelSeries + "]");
                        TinyElement cloneOfSeries = seriesToClone.duplicate();

                        TinyElement parent = (TinyElement) seriesToClone.getParent();

                        parent.insertAfterElement(seriesToClone, cloneOfSeries);
                        ++totalExcelSeries;
                    }
                }
            }

            // Drops surplus c:ser from the end of the document until their count equals the total
            // of data series, for example template series no graph claimed.
            while (totalExcelSeries > totalWindwardSeries)
            {
                TinyNode seriesToDelete = chartXml.selectSingleNode(ChartConvert.mapNamespaces,
                    "(//c:ser)[" + totalExcelSeries + "]");
                seriesToDelete.remove();
                --totalExcelSeries;
            }

            if (dummySeries != 0)
            {
                // Renumbers c:idx and c:order of every series 0, 1, 2 in document order, so clones
                // no longer repeat the idx and order of the series they were copied from.
                int seriesNumber = 0;
                list = chartXml.selectNodes(ChartConvert.mapNamespaces, ("//c:ser"));

                for (java.util.Iterator iter = list.iterator(); iter.hasNext();)
                {
                    TinyElement element = (TinyElement) iter.next();
                    TinyElement idx = (TinyElement) element.selectSingleNode(ChartConvert.mapNamespaces, "c:idx");
                    string text = Integer.toString(seriesNumber);
                    idx.addAttribute("val", text);
                    idx = (TinyElement) element.selectSingleNode(ChartConvert.mapNamespaces, "c:order");
                    idx.addAttribute("val", text);
                    ++seriesNumber;
                }
            }
        }
        /// <summary>
        /// Returns the number of axis and series for this chart
        /// </summary>
        /// <param name="chartdata">Normalized chart data</param>
        /// <param name="chartXml">Chart XML document</param>
        /// <returns>An instance of PopulateChartXml.AxisAndSeriesInfo containing metadata about the axis/series.</returns>
        private PopulateChartXml.AxisAndSeriesInfo getAxisInfo(java.util.List chartdata, TinyDocument chartXml)
        {
            // Pairs each data series, graph by graph, with the next c:ser in document order, so it
            // needs at least as many c:ser as series. listSeries gets one entry per series.
            // listAxis gets one entry per distinct horizontal axis, in the order the axes are
            // first met, holding the graph of the first series on it.
            PopulateChartXml.AxisAndSeriesInfo info = new PopulateChartXml.AxisAndSeriesInfo();
            HashMap hashMap = new HashMap();
            TinyList list = chartXml.selectNodes(ChartConvert.mapNamespaces, ("//c:ser"));
            java.util.Iterator excelIter = list.iterator();

            for (java.util.Iterator graphIter = chartdata.iterator(); graphIter.hasNext();)
            {
                ChartConvert.GraphData graph = (ChartConvert.GraphData) graphIter.next();
                for (int i = 0; i < graph.ySeries.size(); ++i)
                {
                    TinyElement excelNode = ((TinyElement) excelIter.next());
                    // In the chart schema the parent of c:ser is the chart-type element, such as
                    // c:barChart or c:lineChart; its local name is the key into mapChartNodeInfo
                    // and is kept for writeData.
                    string parentName = excelNode.getParent().getLocalName();

                    info.listSeries.add(new PopulateChartXml.SeriesInfo(parentName));
                    ChartConvert.ChartNodeInfo node = (ChartConvert.ChartNodeInfo)
                        ChartConvert.mapChartNodeInfo.get(parentName);

                    int axisIndex;
                    // Chart types without axes put all their series on axis index 0.
                    if (!node.hasAxis())
                    {
                        axisIndex = 0;
                    }
                    else
                    {
                        string axId = null;
                        // Of the axis ids on the chart-type element, the first that names a catAx,
                        // dateAx, serAx or valAx at position bottom or top wins. The query starts
                        // with //, so it searches the whole document even though it runs from the
                        // series node.
                        java.util.Iterator axIdIter = excelNode.getParent()
                                .selectNodes(ChartConvert.mapNamespaces, ("c:axId"))
                            .iterator();
                        for (
                            ; axIdIter.hasNext();
                            )
                        {
                            string val = ((TinyElement) axIdIter.next()).getAttribute("val");
                            // The id is inserted unquoted, so the XPath compares it as a number;
                            // val 500 becomes c:axId/@val = 500.
                            string query = String.format(PopulateChartXml.selectAxis
                                , new object[]
                                {
                                    val
                                });
                            TinyNode axNode = excelNode.selectSingleNode(ChartConvert.mapNamespaces, query);
                            if (axNode != null)
                            {
                                axId = val;
                                break;
                            }
                        }

                        // A series whose chart type has axes but no horizontal one among its ids
                        // stops the whole population with this exception.
                        if (axId == null)
                        {
                            string s = "Cannot find axis for series in chart";
                            throw new IllegalArgumentException(s);
                        }

                        // Axis ids get consecutive indexes in first-seen order; a later series on
                        // a known id reuses its index.
                        if (!hashMap.containsKey(axId))
                            hashMap.put(axId, Integer.valueOf(info.listAxis.size()));

                        axisIndex = ((Integer) hashMap.get(axId)).intValue();
                    }

                    // Indexes grow one at a time, so an AxisInfo is added exactly when a new index
                    // appears; the no-axis case adds one only while the list is still empty.
                    if (info.listAxis.size() <= axisIndex)
                        info.listAxis.add(new PopulateChartXml.AxisInfo(graph));
                }
            }
            return info;
        }
        /// <summary>
        /// Writes series names, X axis values and series plot points into cat or val chart.xml nodes
        /// </summary>
        /// <param name="excelSheetName">Name of the 'source' spreadsheet</param>
        /// <param name="chartXml">Main chart xml document</param>
        /// <param name="chartdata">Chart source data</param>
        /// <param name="axisInfo">Selected axis</param>
        /// <param name="seriesInfo">Series and axis metadata</param>
        /// <param name="sourceSpreadsheet">'Source' spreadsheet to write value to</param>
        private void writeData(string excelSheetName, TinyDocument chartXml, java.util.List chartdata, PopulateChartXml.AxisInfo axisInfo, java.util.List seriesInfo,
            ElementTable sourceSpreadsheet)
        {
            // Each call appends one block starting at the worksheet's current row count: a header
            // row, then one row per X value of the axis' graph. Every series of every graph then
            // gets its own columns in the block, and its c:tx, references and error bars are
            // pointed at them.
            int headerRow = sourceSpreadsheet.getNumRows();

            sourceSpreadsheet.addRow(new ElementRow());

            // Column 0 of the header row stays empty above the X column, so the first series
            // starts at column 1.
            sourceSpreadsheet.getLastRow().addCell(new ElementCell(null));

            int xAxisDataType = axisInfo.graphData.getXDataType();

            ArrayList xValues = (ArrayList) axisInfo.graphData.xValues;
            // Only its size is used, for padding rows below; sorting works on a copy, so the
            // shared xValues list of the graph keeps its order.
            ArrayList unsortedXValues = (ArrayList) ((ArrayList) axisInfo.graphData.xValues).clone();

            // For X data type 3, any c:auto under a c:dateAx also gets val 0.
            if (xAxisDataType == 3)
            {
                ArrayList xValuesSorted = (ArrayList) xValues.clone();
                Collections.sort(xValuesSorted);

                xValues = xValuesSorted;

                TinyNode autoNode = chartXml.selectSingleNode(ChartConvert.mapNamespaces,
                    "//c:chartSpace//c:chart//c:plotArea//c:dateAx//c:auto");
                if (autoNode is TinyElement)
                {
                    ((TinyElement) autoNode).addAttribute("val", "0");
                }
            }

            // Maps each X value to every row position it holds, in order; nulls and values that
            // print as empty are left out. Example: xValues [1,2,1] gives {1:[0,2], 2:[1]}, so
            // repeated X values, possible for xy graphs with markers, keep separate rows.
            HashMap map = new HashMap();
            for (int i = 0; i < xValues.size(); ++i)
            {
                object val = xValues.get(i);
                if (val != null && !map.containsKey(val) && !String.instancehelper_isEmpty(Object.instancehelper_toString(val)))
                {
                    map.put(val, new ArrayList());
                }

                if (map.containsKey(val))
                {
                    ArrayList entry = (ArrayList) map.get(val);
                    entry.add(Integer.valueOf(i));
                    map.put(val, entry);
                }
            }
            
            // X rows are written in the order of xValues, which is sorted for date data. Row
            // headerRow+1+k holds xValues[k].
            for (java.util.Iterator xIter = xValues.iterator(); xIter.hasNext();)
            {
                object xValue = xIter.next();

                ElementRow currentRow = new ElementRow();
                sourceSpreadsheet.addRow(currentRow);

                currentRow.addCell(new ElementCell(ObterenWrapper.unbox(xValue)));
            }

            // The last used column. It starts at 0, the X column, and grows as each series'
            // columns are written, so each series starts right after the previous one.
            int finalColumn = sourceSpreadsheet.getRow(headerRow).getNumCells() - 1;
            
            TinyList list = chartXml.selectNodes(ChartConvert.mapNamespaces, ("//c:ser"));
            java.util.Iterator chartXMLIterator = list.iterator();

            // Series are taken graph by graph in order of each graph's lowest series order, each
            // paired with the next c:ser in document order.
            java.util.List newGraphData = SortGraphData(chartdata);
            int seriesNumber = 0;
            for (java.util.Iterator graphIter = newGraphData.iterator(); graphIter.hasNext();)
            {
                ChartConvert.GraphData graph = (ChartConvert.GraphData) graphIter.next();
                for (int i = 0; i < graph.ySeries.size(); i++)
                {
                    ChartConvert.SeriesData seriesData = (ChartConvert.SeriesData) graph.ySeries.get(i);
                    TinyElement chartXMLSeries = (TinyElement) chartXMLIterator.next();

                    int columnStart = finalColumn + 1;

                    // Counts how often this series has met each X value, so its k-th point at a
                    // repeated X goes to the k-th row listed for that value in map.
                    HashMap xValPosMap = new HashMap();
                    // Series names go in the block's header row.
                    sourceSpreadsheet.getRow(headerRow).addCell(new ElementCell(seriesData.name));
                    
                    for (int j = 0; j < seriesData.plotPointData.size(); j++)
                    {
                        ChartConvert.PlotPointData plotPointData = (ChartConvert.PlotPointData) seriesData.plotPointData.get(j);

                        // Null slots, meaning no point at that X, are skipped, leaving this
                        // series' cells in that row empty.
                        if (plotPointData == null || plotPointData.data == null)
                            continue;
                        if (plotPointData.data.size() == 0)
                            continue;
                        object mmm = plotPointData.data.get(0);
                        if (xValPosMap.containsKey(mmm))
                        {
                            xValPosMap.put(mmm,
                                Integer.valueOf(((Integer) xValPosMap.get(mmm)).intValue() + 1));
                        }
                        else
                        {
                            xValPosMap.put(mmm, Integer.valueOf(0));
                        }

                        int plotPosition = ((Integer) xValPosMap.get(mmm)).intValue();
                        // Values missing from map, null or printing empty, fall back to the first
                        // index of the value in xValues.
                        int placeInArrayList = map.get(mmm) == null ? xValues.indexOf(mmm) : ((Integer) ((ArrayList) map.get(mmm)).get(plotPosition)).intValue();

                        // Example: headerRow 0 and placeInArrayList 2 select worksheet row 3, the
                        // row of the third X value.
                        ElementRow row = sourceSpreadsheet.getRow(headerRow + placeInArrayList + 1);

                        for (int l = 1; l < plotPointData.data.size(); ++l)
                        {
                            // Fields 1 onward go to consecutive columns from columnStart; when the
                            // X value is null or prints empty, 0 is written in place of each
                            // field.
                            object aux = mmm != null && !String.instancehelper_isEmpty(Object.instancehelper_toString(mmm)) ? plotPointData.data.get(l) : Integer.valueOf(0);
                            writeDataToElementRow(row, columnStart + l - 1, aux);
                        }

                        // Example: columnStart 1 and data [x, y] write y to column 1 and raise
                        // finalColumn to 1.
                        finalColumn = Math.max(finalColumn, columnStart + plotPointData.data.size() - 2);
                        
                        // High and low take the two columns right after the Y fields; with
                        // columnStart 1 and data [x, y] they land in columns 2 and 3, the same
                        // columns the error-bar formulas below compute.
                        if (plotPointData.hasRange())
                        {
                            int cell = columnStart + plotPointData.data.size() - 1;
                            
                            writeDataToElementRow(row, cell, plotPointData.rangeHigh);
                            writeDataToElementRow(row, cell + 1, plotPointData.rangeLow);
                            finalColumn = Math.max(finalColumn, cell + 1);
                        }
                    }
                    
                    // Pads the header row and every X row of the block up to finalColumn, so rows
                    // without a point for this series still hold cells there and the next series'
                    // name lands at its own columnStart.
                    for (int rowIndex = headerRow; rowIndex <= headerRow + unsortedXValues.size(); ++rowIndex)
                    {
                        ElementRow row = sourceSpreadsheet.getRow(rowIndex);

                        for (; row.getNumCells() <= finalColumn; row.addCell(new ElementCell(null)))
                        {
                        }
                    }

                    TinyElement serTxElement = (TinyElement) chartXMLSeries.selectSingleNode(ChartConvert.mapNamespaces,
                        ("c:tx"));

                    if (serTxElement != null)
                    {
                        TinyElement seriesRefElement =
                            (TinyElement) serTxElement.selectSingleNode(ChartConvert.mapNamespaces, ("*/c:f"));
                        
                        // The series title points at the block's header row of the series' first
                        // column, which is where its name was written above.
                        if (seriesRefElement != null)
                            seriesRefElement
                                .setText(ExcelReference.makeAbsoluteFormula(excelSheetName, headerRow,
                                    columnStart));

                        // The name is written to the first c:v found under c:tx at one of these
                        // depths, or to a new c:v added under c:tx; a null or empty name leaves
                        // the cached text as it was.
                        if (!StringUtils.isNullOrEmpty(seriesData.name))
                        {
                            TinyElement serName =
                                (TinyElement) serTxElement.selectSingleNode(ChartConvert.mapNamespaces,
                                    ("*/*/*/c:v | c:tx/c:v | c:v"));

                            if (null == serName)
                            {
                                serName = serTxElement.addElement(ChartConvert.mapNamespaces, ("c:v"));
                            }
                            serName.setText(seriesData.name);
                        }
                    }
                    else
                    {
                        TRAP.trap();
                    }
                    
                    // The series' existing reference elements. One iterator is shared by the X
                    // call and then each Y field call, each taking the next element, so they must
                    // come as the X reference first, then Y fields in order.
                    TinyList numericReferenceNodes =
                        chartXMLSeries.selectNodes(ChartConvert.mapNamespaces,
                            "c:cat/c:strRef | c:cat/c:numRef | c:cat/c:multiLvlStrRef | c:val/c:numRef "
                            + "| c:xVal/c:strRef | c:xVal/c:numRef | c:xVal/c:multiLvlStrRef "
                            + "| c:yVal/c:numRef | c:bubbleSize/c:numRef");

                    java.util.Iterator numericReferenceNodesIter = numericReferenceNodes.iterator();
                    // Writes the X values from column 0, rows headerRow+1 onward, as category
                    // data, with nulls kept as empty text. The node name is data node 0 of the
                    // series' chart type. The returned map of X values tells the Y and error-bar
                    // calls which points get an idx.
                    java.util.Map mapObjectToRow = writeDataToChartReferenceNodes(excelSheetName, chartXMLSeries,
                        numericReferenceNodesIter,
                        new PointInt(0, headerRow + 1),
                        new XPlotData(graph.xValues),
                        ((ChartConvert.ChartNodeInfo) ChartConvert.mapChartNodeInfo
                                .get(((PopulateChartXml.SeriesInfo) seriesInfo.get(seriesNumber)).chartType))
                            .getDataNodes()[0], graph.metadata[1].isNumOrDate(), true, null);

                    // Error bars are filled only when the series has ranges and its XML already
                    // holds c:errBars.
                    if (seriesData.hasRange())
                    {
                        TinyElement errBars = (TinyElement) chartXMLSeries.selectSingleNode(ChartConvert.mapNamespaces,
                            ("c:errBars"));

                        if (errBars != null)
                        {
                            bool isPlus = seriesData.hasPlus();
                            int localHasMinus = (seriesData.hasMinus()) ? 1 : 0;
                            TinyElement errBarType =
                                (TinyElement) errBars.selectSingleNode(ChartConvert.mapNamespaces,
                                    ("c:errBarType"));

                            if (null == errBarType)
                            {
                                TRAP.trap();
                                errBarType = errBars.insertElement(0, "http://schemas.openxmlformats.org/drawingml/2006/chart",
                                    "c:errBarType");
                            }
                            TRAP.trap(!(isPlus && localHasMinus != 0));
                            // "both" when plus and minus are both present, otherwise "minus" when
                            // there is no plus and "plus" when there is no minus.
                            errBarType.addAttribute("val",
                                isPlus && localHasMinus != 0 ? "both" : (!isPlus ? "minus" : "plus"));
                            
                            errBarType = (TinyElement) errBars.selectSingleNode(ChartConvert.mapNamespaces,
                                ("c:errValType"));
                            
                            if (null == errBarType)
                            {
                                TRAP.trap();
                                errBarType = errBars.insertElement(1,"http://schemas.openxmlformats.org/drawingml/2006/chart",
                                    "c:errValType");
                            }

                            // cust makes the bar lengths come from the c:plus and c:minus
                            // references written below.
                            errBarType.addAttribute("val", "cust");
                            // The first column after the Y fields, where rangeHigh was written;
                            // rangeLow sits one further right. Example: columnStart 1 with two
                            // fields gives column 2 for plus and 3 for minus.
                            int numMarkers = columnStart + seriesData.numPlotPoints - 1;
                            TinyElement spPr = (TinyElement) errBars.selectSingleNode(ChartConvert.mapNamespaces,
                                ("c:spPr"));

                            if (isPlus)
                            {
                                if (errBars.selectSingleNode(ChartConvert.mapNamespaces,
                                    ("c:plus")) == null)
                                {
                                    // When c:spPr exists the new element goes before it, keeping
                                    // plus and minus ahead of spPr as the chart schema orders
                                    // error-bar children.
                                    if (null == spPr)
                                    {
                                        TRAP.trap();
                                        errBars.addElement(ChartConvert.mapNamespaces, ("c:plus"));
                                    }
                                    else
                                    {
                                        errBars.insertBeforeElement(spPr, "http://schemas.openxmlformats.org/drawingml/2006/chart",
                                            "c:plus");
                                    }
                                }

                                // Old references are removed so that
                                // writeDataToChartReferenceNodes, given no iterator, finds c:plus
                                // and adds one fresh c:numRef.
                                errBars.removeChildren(ChartConvert.mapNamespaces, ("c:plus/c:numRef"));
                                writeDataToChartReferenceNodes(excelSheetName, errBars, null,
                                    new PointInt(numMarkers, headerRow + 1),
                                    new ErrPlotData(seriesData.plotPointData, -1), ("plus"), true,
                                    false, mapObjectToRow);
                            }

                            if (localHasMinus != 0)
                            {
                                if (errBars.selectSingleNode(ChartConvert.mapNamespaces,
                                    ("c:minus")) == null)
                                {
                                    if (null == spPr)
                                    {
                                        TRAP.trap();
                                        errBars.addElement(ChartConvert.mapNamespaces, ("c:minus"));
                                    }
                                    else
                                    {
                                        errBars.insertBeforeElement(spPr, "http://schemas.openxmlformats.org/drawingml/2006/chart",
                                            "c:minus");
                                    }
                                }

                                errBars.removeChildren(ChartConvert.mapNamespaces, ("c:minus/c:numRef"));
                                writeDataToChartReferenceNodes(excelSheetName, errBars, null,
                                    new PointInt(numMarkers + 1, headerRow + 1),
                                    new ErrPlotData(seriesData.plotPointData, -1), ("minus"), true,
                                    false, mapObjectToRow);
                            }
                            else
                            {
                                TRAP.trap();
                            }
                        }
                    }

                    // One reference per Y field, 1 to numPlotPoints-1, each named by that index of
                    // the chart type's data nodes and typed numeric or not by metadata entry j2+1.
                    for (int j2 = 1; j2 < seriesData.numPlotPoints; j2++)
                    {
                        int col = j2;
                        // Y field j2 is given origin column columnStart+j2-1, where its values
                        // were written.
                        writeDataToChartReferenceNodes(excelSheetName, chartXMLSeries, numericReferenceNodesIter,
                            new PointInt(columnStart + j2 - 1, headerRow + 1),
                            new YPlotData(seriesData.plotPointData, col),
                            ((ChartConvert.ChartNodeInfo) ChartConvert.mapChartNodeInfo
                                    .get(((PopulateChartXml.SeriesInfo) seriesInfo.get(seriesNumber)).chartType))
                                .getDataNodes()[j2], graph.metadata[j2 + 1].isNumOrDate(), false,
                            mapObjectToRow);
                    }
                    
                    ++seriesNumber;
                }
            }
        }

        /// <summary>
        /// Orders graphs by the smallest order among their series; a graph with no series gets
        /// int.MaxValue and sorts last. Keys go into a map, so when graphs share a minimum, put
        /// keeps only the later one. Example: graph A with orders {2,3} and graph B with {0,1} give
        /// keys 2 and 0 and return [B, A].
        /// </summary>
        private java.util.List SortGraphData(java.util.List unorderedGraphData)
        {
            LinkedHashMap sortedMap = new LinkedHashMap();

            for (int i = 0; i < unorderedGraphData.size(); ++i)
            {
                ChartConvert.GraphData graph = (ChartConvert.GraphData) unorderedGraphData.get(i);
                
                int minOrderNumber = int.MaxValue;

                for (int j = 0; j < graph.ySeries.size(); j++)
                {
                    ChartConvert.SeriesData seriesData = (ChartConvert.SeriesData) graph.ySeries.get(j);
                    if (seriesData.order < minOrderNumber)
                    {
                        minOrderNumber = seriesData.order;
                    }
                }
                sortedMap.put(Integer.valueOf(minOrderNumber), graph);
            }
            
            // Sorting by key into a LinkedHashMap keeps ascending order when read back; keys are
            // already unique, so the keep-first merge is never needed.
            java.util.Map cool = (java.util.Map) sortedMap.entrySet()
                .stream()
                .sorted(java.util.Map.Entry.comparingByKey())
                .collect(Collectors.toMap(new EntryKeyFunction(), new EntryValueFunction(), new KeepFirstOperator(), new LinkedHashMapSupplier()));

            ArrayList a = new ArrayList();

            for (java.util.Iterator iter = cool.keySet().iterator(); iter.hasNext();)
            {
                Integer l = (Integer) iter.next();
                a.add(cool.get(l));
            }

            return a;
        }

        /// <summary>
        /// Any missing cells before colNum are filled with empty cells first. Then, if colNum is
        /// the next free column, a new cell is appended; otherwise the existing cell's chart data
        /// is replaced.
        /// </summary>
        private void writeDataToElementRow(ElementRow row, int colNum, object value)
        {
            for (; colNum > row.getNumCells(); row.addCell(new ElementCell(null)))
            {
                TRAP.trap();
            }

            value = ObterenWrapper.unbox(value);
            
            if (colNum >= row.getNumCells())
            {
                row.addCell(new ElementCell(value));
            }
            else
            {
                TRAP.trap();
                row.getCell(colNum).setChartData(value);
            }
        }

        /// <summary>
        /// Points one reference element at a single worksheet column and rebuilds its point cache.
        /// The element is the iterator's next one, or else a new c:numRef or c:strRef, chosen by
        /// isNumeric, added under the c:&lt;name&gt; child. If neither exists, nothing is written
        /// and the incoming map is returned as it was.
        /// </summary>
        private java.util.Map writeDataToChartReferenceNodes(string excelSheetName, TinyElement xChartSeriesNode,
            java.util.Iterator existingNodesIterator, PointInt origin, PlotData dataObject, string refenceNodeName,
            bool isNumeric, bool isCat, java.util.Map mapObjectToRow)
        {
            java.util.Map objectToRow = mapObjectToRow;
            // X data (xVal or cat) fills the value-to-index map; all other data only reads it.
            bool xCoordNodesIn = String.instancehelper_equals("xVal", refenceNodeName)
                                 || String.instancehelper_equals("cat", refenceNodeName);
            TinyElement refNode = null;
            TinyElement existingNode;

            if (existingNodesIterator != null && existingNodesIterator.hasNext())
            {
                refNode = (TinyElement) existingNodesIterator.next();
            }
            else
            {
                existingNode = (TinyElement) xChartSeriesNode
                    .selectSingleNode(ChartConvert.mapNamespaces, ("c:" + refenceNodeName));

                if (existingNode != null)
                {
                    string refNodeName = isNumeric ? "c:numRef" : "c:strRef";
                    refNode = existingNode.addElement(ChartConvert.mapNamespaces, (refNodeName));
                }
            }

            if (refNode != null)
            {
                existingNode = (TinyElement) refNode.selectSingleNode(ChartConvert.mapNamespaces, ("c:f"));
                if (null == existingNode)
                {
                    existingNode = refNode.addElement(ChartConvert.mapNamespaces, ("c:f"));
                }
                // The formula spans column origin.getX() from row origin.getY() down size rows;
                // origin (1, 5) with 3 values covers rows 5 to 7 of column 1.
                existingNode
                    .setText(ExcelReference.makeAbsoluteFormula(excelSheetName, origin.getY(),
                        origin.getX(), origin.getY() + dataObject.size() - 1,
                        origin.getX()));

                TinyElement existingRow =
                    (TinyElement) refNode.selectSingleNode(ChartConvert.mapNamespaces,
                        ("c:strCache | c:numCache"));

                // A missing cache is created to match the reference: numCache under numRef,
                // strCache otherwise.
                if (null == existingRow)
                {
                    string cacheNodeName =
                        String.instancehelper_equals(refNode.getLocalName(), ("numRef"))
                            ? "c:numCache"
                            : "c:strCache";

                    existingRow = refNode.addElement(ChartConvert.mapNamespaces, (cacheNodeName));
                }

                TinyElement uniqueCount =
                    (TinyElement) existingRow.selectSingleNode(ChartConvert.mapNamespaces,
                        ("c:ptCount"));

                if (null == uniqueCount)
                {
                    uniqueCount = existingRow.addElement(ChartConvert.mapNamespaces, ("c:ptCount"));
                }
                // ptCount is the full data length, including null values skipped below, so point
                // indexes can run up to size-1 with gaps.
                uniqueCount.addAttribute("val", Integer.toString(dataObject.size()));
                existingRow.removeChildren(ChartConvert.mapNamespaces, ("c:pt"));

                if (objectToRow == null)
                {
                    objectToRow = new HashMap();
                }

                int seriesIndex = 0;

                for (int i = 0; i < dataObject.size(); ++i)
                {
                    object k = ObterenWrapper.unbox(dataObject.get(i));
                    // A null value is skipped for value data but kept as an empty string for
                    // category data, so category slots stay aligned with their indexes.
                    if (k == null)
                    {
                        if (!isCat)
                            continue;
                        k = "";
                    }

                    if (xCoordNodesIn)
                    {
                        // Only the first index of each X value is stored; a repeated X value keeps
                        // that first index.
                        if (!objectToRow.containsKey(k))
                            objectToRow.put(k, Integer.valueOf(seriesIndex));
                    }
                    TinyElement ptElement = existingRow.addElement(ChartConvert.mapNamespaces, ("c:pt"));
                    // X points are numbered by the count written so far, which equals i because X
                    // nulls are never skipped. Other points take their own index i, but only when
                    // their X value was recorded by the X call; otherwise the c:pt gets no idx.
                    if (xCoordNodesIn)
                    {

                        ptElement.addAttribute("idx", Integer.toString(seriesIndex));
                    }
                    else
                    {
                        object xVal = ObterenWrapper.unbox(((YPlotData) dataObject).getXVal(i));

                        if (objectToRow.containsKey(xVal))
                        {
                            int seriesIndx = i;
                            ptElement.addAttribute("idx", Integer.toString(seriesIndx));
                        }
                    }

                    TinyElement vElement = ptElement.addElement(ChartConvert.mapNamespaces, ("c:v"));
                    // IxriZa values are written as short localized text in a string cache and as
                    // getExcelDatetime(true) numbers in a numeric cache; anything else uses
                    // toString.
                    if (k is IxriZa)
                    {
                        if (String.instancehelper_equals(existingRow.getLocalName(), ("strCache")))
                        {
                            vElement.setText(((IxriZa) k).toLocalizedString(java.time.format.FormatStyle.SHORT));
                        }
                        else
                        {
                            vElement.setText(Double.toString(((IxriZa) k).getExcelDatetime(true)));
                        }
                    }
                    else if (k != null)
                    {
                        vElement.setText(Object.instancehelper_toString(k));
                    }

                    ++seriesIndex;
                }
            }

            return objectToRow;
        }

        /// <summary>
        /// Collects every series' points per side. Each X value on a side gets one list indexed by
        /// the global series number, holding that series' point at that X or null. Returns
        /// TwoTuple(top tuples, bottom tuples), each tuple being (X, list), sorted by X unless a
        /// graph on that side has a type that does not sort X.
        /// </summary>
        private static TwoTuple buildPointsMatrix(IChartDataSet chartdata)
        {
            ArrayList topXValues = new ArrayList();
            ArrayList topPoints = new ArrayList();
            ArrayList bottomXValues = new ArrayList();
            ArrayList bottomPoints = new ArrayList();
            bool sortBottom = true;
            bool sortTop = true;
            int seriesIndex = 0;

            for (java.util.Iterator iter = chartdata.graphs().iterator();
                 iter.hasNext();)
            {
                IGraphDataSet graph = ((IGraphDataSet) iter.next());

                // 0 marks a top X axis; any other side value, including null, counts as bottom.
                int graphXTags = String.instancehelper_equals("top", graph.getGraphXAxSide()) ? 0 : 1;
                java.util.List xCoords = graphXTags == 0 ? topXValues : bottomXValues;
                java.util.List pointLists = graphXTags == 0 ? topPoints : bottomPoints;

                // For xy graphs with markers every point opens a new X entry even when that X was
                // already seen, so each point keeps its own row; otherwise equal X values share
                // one entry.
                bool hasMarkers = String.instancehelper_equals("xy", graph.getGraphBaseType()) &&
                                  graph.getGraphSubtype().Contains("markers");

                for (java.util.Iterator iter2 = graph.getSeries().iterator(); iter2.hasNext();)
                {
                    IChartSeries serie = ((IChartSeries) iter2.next());

                    IChartPlotPoint[] points = serie.getPlotPoints();

                    for (int i = 0; i < points.Length; ++i)
                    {
                        IChartPlotPoint point = points[i];
                        object text = ObterenWrapper.box(point.getObject(0));

                        java.util.List pointsAtX;
                        if (hasMarkers || !xCoords.contains(text))
                        {
                            xCoords.add(text);
                            pointsAtX = new ArrayList();
                            pointLists.add(pointsAtX);
                        }
                        else
                        {
                            pointsAtX = (java.util.List) pointLists.get(xCoords.indexOf(text));
                        }

                        // Pads with null up to the global series index so set puts the point in
                        // this series' slot; without markers, a later point of the same series at
                        // the same X replaces the earlier one.
                        while (pointsAtX.size() <= seriesIndex)
                        {
                            pointsAtX.add(null);
                        }

                        pointsAtX.set(seriesIndex, point);
                    }

                    ++seriesIndex;
                }

                // A side is sorted only if every graph on it has a chart type whose node info
                // sorts X.
                ChartConvert.ChartNodeInfo node = (ChartConvert.ChartNodeInfo)
                    ChartConvert.mapChartNodeInfo.get(ChartConvert.mapTagToXmlChartType.get(graph.getGraphBaseType()));

                if (!node.isSortX())
                {
                    if (graphXTags != 0)
                        sortBottom = false;
                    else
                        sortTop = false;
                }
            }

            // Pads every per-X list to the total series count, so getNormalizedChartData can read
            // any series' slot without running past the end.
            if (topPoints.size() > 0)
            {
                for (java.util.Iterator iter = topPoints.iterator(); iter.hasNext();)
                {
                    ArrayList xValues = (ArrayList) iter.next();
                    while (xValues.size() < seriesIndex)
                    {
                        xValues.add(null);
                    }
                }

            }

            if (bottomPoints.size() > 0)
            {
                for (java.util.Iterator iter = bottomPoints.iterator(); iter.hasNext();)
                {
                    ArrayList xValues = (ArrayList) iter.next();
                    while (xValues.size() < seriesIndex)
                    {
                        xValues.add(null);
                    }
                }
            }
            
            ArrayList coupleXYTupleList = new ArrayList();
            int topIndex = 0;
            while (topIndex < topXValues.size())
            {
                coupleXYTupleList.add(new TwoTuple(topXValues.get(topIndex), topPoints.get(topIndex)));
                topIndex++;
            }

            ArrayList bottomTupleList = new ArrayList();
            int bottomIndex = 0;
            while (bottomIndex < bottomXValues.size())
            {
                bottomTupleList.add(new TwoTuple(bottomXValues.get(bottomIndex), bottomPoints.get(bottomIndex)));
                bottomIndex++;
            }
            
            // Sorting the tuples moves each X together with its point list; CompareX orders them
            // by the X value.
            if (sortTop)
            {
                 coupleXYTupleList.sort(new PopulateChartXml.CompareX());
            }

            if (sortBottom)
            {
                bottomTupleList.sort(new PopulateChartXml.CompareX());
            }

            return new TwoTuple(coupleXYTupleList, bottomTupleList);
        }

        /// <summary>
        /// Merge rule for equal keys in SortGraphData's toMap: the graph already stored is kept.
        /// </summary>
        private static ChartConvert.GraphData keepFirstGraph(ChartConvert.GraphData event1, ChartConvert.GraphData event2)
        {
            return event1;
        }

        /// <summary>
        /// Returns the ChartConvert.ChartNodeInfo object for the specified chart type.
        /// </summary>
        /// <param name="xlChartType">The xl chart type.</param>
        public static ChartConvert.ChartNodeInfo getChartNodeInfoFromXlType(string xlChartType)
        {
            // Resolves in two steps: Excel chart type to chart.xml type name through
            // mapExcelToChartType, then to node info through mapChartNodeInfo. An unknown name at
            // either step throws IllegalArgumentException naming it, or "null".
            if (ChartConvert.mapExcelToChartType.containsKey(xlChartType) == false)
            {
                string aa = "Unrecognized XlChartType " + (xlChartType ?? "null");
                throw new IllegalArgumentException(aa);
            }

            object xml = ChartConvert.mapExcelToChartType.get(xlChartType);
            string xmlt = (string)xml;
            if (ChartConvert.mapChartNodeInfo.containsKey(xmlt) == false)
            {
                string aa = "Unrecognized chart.xml type " + (xmlt ?? "null");
                throw new IllegalArgumentException(aa);
            }

            return (ChartConvert.ChartNodeInfo) ChartConvert.mapChartNodeInfo.get(xmlt);
        }

        public PopulateChartXml()
        {
            worksheetNumber = 1;
        }

        /// <summary>
        /// Numbers the data sheets of charts populated by this instance; the constructor sets it to
        /// 1 and populate advances it.
        /// </summary>
        private int worksheetNumber;

        /// <summary>
        /// Selects a horizontal axis (position 'b' or 't') of any of the four axis kinds whose
        /// c:axId equals the id String.format inserts at %1$s.
        /// </summary>
        private const string selectAxis
            = "//c:plotArea/c:catAx[c:axId/@val = %1$s and (c:axPos/@val='b' or c:axPos/@val='t')] | //c:plotArea/c:dateAx[c:axId/@val = %1$s and (c:axPos/@val='b' or c:axPos/@val='t')] | //c:plotArea/c:serAx[c:axId/@val = %1$s and (c:axPos/@val='b' or c:axPos/@val='t')] | //c:plotArea/c:valAx[c:axId/@val = %1$s and (c:axPos/@val='b' or c:axPos/@val='t')]";

        /// <summary>
        /// Result of getAxisInfo: listAxis holds AxisInfo entries indexed by axis number,
        /// listSeries one SeriesInfo per series in data order.
        /// </summary>
        internal class AxisAndSeriesInfo : object
        {
            internal java.util.List listAxis;
            internal java.util.List listSeries;

            internal AxisAndSeriesInfo()
            {
                listAxis = new ArrayList();
                listSeries = new ArrayList();
            }
        }

        internal sealed class AxisInfo : object
        {
            public AxisInfo(ChartConvert.GraphData graphData1)
            {
                graphData = graphData1;
            }

            /// <summary>
            /// Graph whose X values become the rows of this axis' worksheet block.
            /// </summary>
            internal   ChartConvert.GraphData graphData;
        }

        /// <summary>
        /// Orders (X, points) tuples by X: numbers with NumberUtils.compare, dates by wrapping them
        /// in IxriZa, and IxriZa values with compareTo. Any other pair, including mixed kinds, is
        /// compared as strings. A null tuple or null X compares as equal to anything.
        /// </summary>
        internal class CompareX : object, Comparator
        {
            internal CompareX()
            {
            }

            public virtual int compare(TwoTuple arg0, TwoTuple arg1)
            {
                if (arg0 == null || arg1 == null)
                {
                    return 0;
                }

                object left = arg0.first;
                object right = arg1.first;

                if (left == null || right == null)
                {
                    return 0;
                }

                left = ObterenWrapper.unbox(left);
                right = ObterenWrapper.unbox(right);

                if (left is Number && right is Number)
                {
                    return NumberUtils.compare((Number) left, (Number) right, true);
                }

                if (left is Date && right is Date)
                {
                    left = new IxriZa((Date) left);
                    right = new IxriZa((Date) right);
                }

                if (left is IxriZa && right is IxriZa)
                {
                    return ((IxriZa) left).compareTo(right);
                }

                TRAP.trap();
                return String.instancehelper_compareTo(Object.instancehelper_toString(left), Object.instancehelper_toString(right));
            }

            /// <summary>
            /// Untyped overload called through the raw Comparator interface; it casts both
            /// arguments to TwoTuple.
            /// </summary>
            public virtual int compare(object arg0, object arg1)
            {
                return this.compare((TwoTuple) arg0, (TwoTuple) arg1);
            }

            /// <summary>
            /// This and the following members forward to the Comparator interface's default
            /// implementations.
            /// </summary>
            public virtual Comparator thenComparing(Comparator parameter_1)
            {
                return Comparator.__DefaultMethods.thenComparing(this, parameter_1);
            }

            public virtual Comparator reversed()
            {
                return Comparator.__DefaultMethods.reversed(this);
            }

            public virtual Comparator thenComparing(Function parameter_1, Comparator parameter_2)
            {
                return Comparator.__DefaultMethods.thenComparing(this, parameter_1, parameter_2);
            }

            public virtual Comparator thenComparing(Function parameter_1)
            {
                return Comparator.__DefaultMethods.thenComparing(this, parameter_1);
            }

            public virtual Comparator thenComparingInt(ToIntFunction parameter_1)
            {
                return Comparator.__DefaultMethods.thenComparingInt(this, parameter_1);
            }

            public virtual Comparator thenComparingLong(ToLongFunction parameter_1)
            {
                return Comparator.__DefaultMethods.thenComparingLong(this, parameter_1);
            }

            public virtual Comparator thenComparingDouble(ToDoubleFunction parameter_1)
            {
                return Comparator.__DefaultMethods.thenComparingDouble(this, parameter_1);
            }

            /// <summary>
            /// Equality is delegated to Object equality on this comparator.
            /// </summary>
            bool Comparator.equals(object obj)
            {
                return Object.instancehelper_equals(this, obj);
            }
        }

        internal sealed class SeriesInfo : object
        {
            public SeriesInfo(string chartType1)
            {
                chartType = chartType1;
            }

            /// <summary>
            /// Local name of the chart-type element holding the series' c:ser; writeData uses it as
            /// the key into mapChartNodeInfo to find the series' data node names.
            /// </summary>
            internal   string chartType;
        }

        /// <summary>
        /// Key extractor for SortGraphData's toMap: the Integer minimum order of a map entry.
        /// </summary>
        private sealed class EntryKeyFunction : Function
        {
            internal EntryKeyFunction()
            {
            }

            public object apply(object entry)
            {
                return (Integer) ((java.util.Map.Entry) entry).getKey();
            }

            public Function compose(Function before)
            {
                return Function.__DefaultMethods.compose(this, before);
            }

            public Function andThen(Function after)
            {
                return Function.__DefaultMethods.andThen(this, after);
            }
        }

        /// <summary>
        /// Value extractor for SortGraphData's toMap: the GraphData of a map entry.
        /// </summary>
        private sealed class EntryValueFunction : Function
        {
            internal EntryValueFunction()
            {
            }

            public object apply(object entry)
            {
                return (ChartConvert.GraphData) ((java.util.Map.Entry) entry).getValue();
            }

            public Function compose(Function before)
            {
                return Function.__DefaultMethods.compose(this, before);
            }

            public Function andThen(Function after)
            {
                return Function.__DefaultMethods.andThen(this, after);
            }
        }

        /// <summary>
        /// Merge function for equal keys in toMap, delegating to keepFirstGraph.
        /// </summary>
        private sealed class KeepFirstOperator : BinaryOperator
        {
            internal KeepFirstOperator()
            {
            }

            public object apply(object first, object second)
            {
                return PopulateChartXml.keepFirstGraph((ChartConvert.GraphData) first, (ChartConvert.GraphData) second);
            }

            public BiFunction andThen(Function after)
            {
                return BiFunction.__DefaultMethods.andThen(this, after);
            }
        }

        /// <summary>
        /// Map factory for toMap, so the collected map keeps the sorted insertion order.
        /// </summary>
        private sealed class LinkedHashMapSupplier : Supplier
        {
            internal LinkedHashMapSupplier()
            {
            }

            public object get()
            {
                return new LinkedHashMap();
            }
        }
    }
}
