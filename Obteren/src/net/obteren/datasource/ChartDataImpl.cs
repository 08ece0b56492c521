/*
 * Turns a chart tag and a data source node into an in-memory chart model of titles, graphs, series
 * and plot points, plus series styling read from chart markup. The constructor builds a
 * ChartDataSetImpl, which runs each graph select as a for-each over series nodes. Each select
 * either joins an existing GraphDataSetImpl with a compatible type and axis sides or creates a new
 * one, and GraphSelectProcessor turns every series node into a ChartSeriesImpl that holds
 * ChartPlotPointImpl rows. Attribute expressions are evaluated through convertSelect, which has
 * the node evaluate them like an out tag and coerces the result to a number or date when asked.
 * One list of unnamed series and one map of named series are shared by all graphs of a chart, and
 * are updated as series are created and merged; applyChartML styles the finished series, so it
 * only has effect after construction.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;
using net.obteren.chart;
using net.obteren.env;

namespace net.obteren.datasource
{
    public partial class ChartDataImpl : Object
    {
        /// <summary>Logger</summary>
        public static Logger log;

        /// <summary>Report properties.</summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private net.obteren.xmlreport.ReportProperties properties;

        /// <summary>Data for this chart.</summary>
        private ChartDataSetImpl chartData;

        /// <summary>
        /// All chart evaluation happens eagerly in this constructor: titles, every graph select,
        /// every series and every row are evaluated before it returns. A TagException raised while
        /// building the data set is wrapped in DataSourceException with the tag exception kept as
        /// the cause. A DataSourceException raised inside passes through unchanged, so callers only
        /// have to handle that one checked type.
        /// </summary>
        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        [LineNumberTable(new byte[] { 13, 104, 168, 191, 3, 2, 97, 153 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ChartDataImpl(DataSourceNode node, net.obteren.tags.ChartTag tag, DataSourceNode[] nodeStack, Locale locale, net.obteren.xmlreport.ReportProperties properties)
        {
            // The properties are stored before the data set is built, so the field is set even
            // when the construction below fails and the constructor throws.
            this.properties = properties;
            try
            {
                this.chartData = new ChartDataSetImpl(node, tag, nodeStack, locale);
            }
            catch (net.obteren.tags.TagException e)
            {
                throw new DataSourceException(e.getMessage(), e, 22);
            }
        }

        /// <summary>
        /// Does no evaluation of its own and returns the set built in the constructor, including
        /// any styling applied to it since through applyChartML.
        /// </summary>
        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        public virtual ChartDataSet getData()
        {
            return this.chartData;
        }

        /// <summary>
        /// Public entry point for evaluating one attribute expression. The work is done by
        /// _convertSelect, and this wrapper adds a single retry on failure. Because _convertSelect
        /// reports every Java failure as DataSourceException, any failed evaluation reaches the
        /// retry below, and the caller sees the exception only when the quoted retry also fails.
        /// </summary>
        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        [LineNumberTable(new byte[] { 45, 127, 2, 97 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object convertSelect(DataSourceNode node, string datasource, string select, DataSourceNode[] stack, string dataType, Locale locale)
        {
            try
            {
                return ObterenWrapper.unbox(ChartDataImpl._convertSelect(node, datasource, select, stack, dataType, locale));
            }
            catch (DataSourceException)
            {
                // If the first attempt fails, the select is retried with a leading quote, so text
                // that fails as an expression is evaluated a second time as a literal string. A
                // failure on this retry is passed on to the caller.
                return ObterenWrapper.unbox(ChartDataImpl._convertSelect(node, datasource, "'" + select, stack, dataType, locale));
            }
        }

        /// <summary>
        /// Converts text to a Number for getNumber when a column does not already hold one. For
        /// example, "42" gives Long 42, "1.5" gives Double 1.5, and "abc" makes Long.decode fail,
        /// which the catch turns into an IllegalArgumentException with the message "Could not
        /// convert abc to a number".
        /// </summary>
        [LineNumberTable(new byte[] { 164, 184, 107, 106, 107, 105, 127, 6, 97 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Number stringToNumber(string value)
        {
            try
            {
                // Null or empty text is read as the number 0.
                if (value == null || value.Length == 0)
                    return Long.valueOf(0L);
                // Values without a dot are parsed with Long.decode, which also accepts "0x" and
                // "#" hex and leading-zero octal. For example, "010" gives 8. Values with a dot
                // become a Double.
                if (value.IndexOf('.') == -1)
                    return Long.decode(value);
                // Only text that contains a dot reaches this line. Exponent text without a dot,
                // such as "1e3", goes to Long.decode above instead, is rejected there, and ends in
                // the IllegalArgumentException below.
                return Double.valueOf(value);
            }
            catch (System.Exception ex)
            {
                // MapException turns the .NET exception into its Java counterpart. When it yields
                // null, the exception has no Java form, and the original is rethrown unchanged
                // rather than wrapped.
                java.lang.Exception exception = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (exception == null)
                    throw;
                throw new IllegalArgumentException(new StringBuilder().append("Could not convert ").append(value).append(" to a number").toString(), exception);
            }
        }

        /// <summary>
        /// Does the actual evaluation. It builds the attribute map of an out tag, which holds the
        /// select, the optional type and the optional datasource, and has the node evaluate it
        /// against the node stack and locale. It then coerces the result according to dataType.
        /// Both select and datasource are read with Length, so they must be non-null. A null result
        /// is returned as null whatever the type.
        /// </summary>
        [Throws(new string[] {"net.obteren.env.DataSourceException"})]
        [LineNumberTable(new byte[] { 159, 114, 131, 104, 134, 102, 109, 110, 110, 105, 141, 100, 199, 120, 112, 103, 127, 11, 104, 103, 155, 127, 14, 104, 103, 104, 118, 104, 115, 152, 127, 25, 98, 123, 98, 105, 109 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object _convertSelect(DataSourceNode node, string datasource, string select, DataSourceNode[] stack, string dataType, Locale locale)
        {
            // An empty select returns "" without querying the node.
            if (select.Length == 0)
                return "";
            // The map carries the same attributes an out tag in a template would have, so the
            // select is evaluated with out-tag rules. The type and datasource keys are added only
            // when they are non-empty.
            HashMap hashMap = new HashMap();
            ((Map) hashMap).put((object) "select", (object) select);
            if (dataType != null && dataType.Length > 0)
                ((Map) hashMap).put((object) "type", (object) dataType);
            if (datasource.Length > 0)
                ((Map) hashMap).put((object) "datasource", (object) datasource);
            // A null locale is replaced here, so both getOut and the dataToRaw conversions below
            // always receive a locale.
            if (locale == null)
                locale = net.obteren.xmlreport.ObriTro.getDefaultLocale();
            try
            {
                // Evaluation goes through the node that was passed in, so the same select text can
                // give different values for different series or row nodes of the same stack.
                object value = ObterenWrapper.unbox(node.getOut(new net.obteren.tags.OutTag((Map) hashMap, true, false), stack, locale, null));
                // With no dataType the raw evaluated value is returned. Titles, series names and
                // text columns are evaluated this way, because their callers pass null as the
                // type.
                if (value == null || dataType == null || dataType.Length == 0)
                    return value;
                // The NUMBER, CURRENCY and PERCENT types share one path. For example, a value that
                // is already a Long comes back unchanged, while the string "12" is handed to
                // dataToRaw as "12" with type NUMBER and converted from its text.
                if (dataType.Equals("NUMBER") || dataType.Equals("CURRENCY") || dataType.Equals("PERCENT"))
                {
                    // A value of the wanted type is returned unchanged. Any other value is
                    // converted from its text.
                    if (value is Number)
                        return value;
                    return net.obteren.util.StringTagFormatter.dataToRaw(value.ToString(), dataType, "", locale, false);
                }
                // The DATE, TIME and BOTH types share one path. A value that is already an IxriZa
                // is kept, a Date or a Calendar is wrapped in a new IxriZa, and anything else is
                // converted from its ToString text by dataToRaw.
                if (dataType.Equals("DATE") || dataType.Equals("TIME") || dataType.Equals("BOTH"))
                {
                    if (value is net.obteren.util.datetime.IxriZa)
                        return value;
                    if (value is Date)
                        return new net.obteren.util.datetime.IxriZa((Date) value);
                    if (value is Calendar)
                        return new net.obteren.util.datetime.IxriZa((Calendar) value);
                    return net.obteren.util.StringTagFormatter.dataToRaw(value.ToString(), dataType, "", locale, false);
                }
                // A dataType that matches none of the names above leaves the evaluated value
                // unchanged.
                return value;
            }
            catch (net.obteren.tags.TagException e)
            {
                // A TagException, whether from building the OutTag or from evaluation, is reported
                // as DataSourceException. That is the type convertSelect catches to trigger its
                // quoted retry.
                throw new DataSourceException(e.getMessage(), e, 21);
            }
            catch (System.Exception ex)
            {
                java.lang.Exception exception = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (exception == null)
                    throw;
                // An existing DataSourceException is rethrown as it is, so its code is kept, and
                // any other Java exception is wrapped below. As a result, every failure in this
                // method reaches callers as DataSourceException.
                if (exception is DataSourceException)
                    throw;
                throw new DataSourceException(exception.getMessage(), exception, 22);
            }
        }

        [LineNumberTable((ushort) 45)]
        static ChartDataImpl()
        {
            // The logger is created once, when the class is first used, and is shared by every
            // instance and by the nested classes.
            ChartDataImpl.log = Logger.getLogger(ikvm.@internal.ClassLiteral<ChartDataImpl>.Value);
        }

        [InnerClass(null, Modifiers.Private | Modifiers.Static)]
        internal class ChartDataSetImpl : BaseChartDataSet
        {
            /// <summary>
            /// Starts empty and grows by one element each time a select finds no compatible graph.
            /// The element order is the creation order, and graphs() returns this array itself.
            /// </summary>
            private GraphDataSetImpl[] graphDataSets;
            private string chartTitle;
            private string xAxisTitle;
            private string yAxisTitle;
            private string zAxisTitle;
            /// <summary>
            /// Holds every series created with a null name, across all graphs of this chart, in
            /// creation order. processSelect removes a series from it once that series has been
            /// merged into an existing one.
            /// </summary>
            private java.util.ArrayList nullSerNameImplList;
            /// <summary>
            /// Maps each series name to the list of series created with that name, across all
            /// graphs of this chart. A series merged into an existing one is removed from its
            /// name's list.
            /// </summary>
            private java.util.HashMap seriesNameImplMap;

            /// <summary>
            /// Stores the four titles exactly as given, and any of them may be null.
            /// </summary>
            public override void setTitles(string chartTitle, string xAxisTitle, string yAxisTitle, string zAxisTitle)
            {
                this.chartTitle = chartTitle;
                this.xAxisTitle = xAxisTitle;
                this.yAxisTitle = yAxisTitle;
                this.zAxisTitle = zAxisTitle;
            }

            /// <summary>
            /// Builds the whole chart data set. The titles are evaluated first, then each graph
            /// select is run as a for-each over series nodes and routed into a compatible graph or
            /// a new one, and finally, for date-based charts, every series is sorted by date. The
            /// stack must be non-empty, because the titles are evaluated against its last node
            /// rather than against node.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [Throws(new string[] {"net.obteren.env.DataSourceException", "net.obteren.tags.TagException"})]
            [LineNumberTable(new byte[] { 119, 232, 53, 236, 69, 203, 171, 127, 2, 127, 8, 127, 8, 127, 9, 127, 1, 51, 165, 99, 116, 136, 140, 103, 127, 0, 114, 110, 179, 191, 9, 2, 98, 187, 131, 139, 99, 110, 115, 131, 127, 2, 226, 59, 232, 72, 100, 112, 118, 127, 7, 172, 100, 42, 100, 137, 231, 27, 235, 106, 104, 110, 46, 136 })]
            public ChartDataSetImpl(DataSourceNode node, net.obteren.tags.ChartTag tag, DataSourceNode[] stack, Locale locale)
            {
                this.graphDataSets = new GraphDataSetImpl[0];
                this.nullSerNameImplList = new java.util.ArrayList();
                this.seriesNameImplMap = new java.util.HashMap();
                // Titles are evaluated against the innermost node on the stack, stack[stack.Length
                // - 1], and not against the node parameter, which is used below for the graph
                // iterations.
                object title = ChartDataImpl.convertSelect(stack[stack.Length - 1], tag.getDatasource(), tag.getAttribute("chart-title"), stack, null, locale);
                object xTitle = ChartDataImpl.convertSelect(stack[stack.Length - 1], tag.getDatasource(), tag.getAttribute(net.obteren.tags.BaseTag.indexProperty("label-axis{0}", 0)), stack, null, locale);
                object yTitle = ChartDataImpl.convertSelect(stack[stack.Length - 1], tag.getDatasource(), tag.getAttribute(net.obteren.tags.BaseTag.indexProperty("label-axis{0}", 1)), stack, null, locale);
                object zTitle = ChartDataImpl.convertSelect(stack[stack.Length - 1], tag.getDatasource(), tag.getAttribute(net.obteren.tags.BaseTag.indexProperty("label-axis{0}", 2)), stack, null, locale);
                // A title that evaluates to null stays null, and any other value is stored through
                // ToString.
                this.setTitles(title != null ? title.ToString() : (string) null, xTitle != null ? xTitle.ToString() : (string) null, yTitle != null ? yTitle.ToString() : (string) null, zTitle != null ? zTitle.ToString() : (string) null);
                int numGraphs = 0;
                // Graphs are counted from graph0 up to the first missing index. Any index after a
                // gap is ignored.
                while (tag.containsAttribute(net.obteren.tags.BaseTag.indexProperty("graph{0}-select", numGraphs)))
                    ++numGraphs;
                for (int graphIndex = 0; graphIndex < numGraphs; ++graphIndex)
                {
                    // Each graph select is wrapped as a for-each tag whose loop variable is
                    // "series", so every node it yields becomes one series of the graph.
                    HashMap hashMap = new HashMap();
                    ((Map) hashMap).put((object) "select", (object) tag.getAttribute(net.obteren.tags.BaseTag.indexProperty("graph{0}-select", graphIndex)));
                    ((Map) hashMap).put((object) "var", (object) "series");
                    if (tag.getDatasource().Length > 0)
                        ((Map) hashMap).put((object) "datasource", (object) tag.getDatasource());
                    net.obteren.tags.ForEachTag forEachTag;
                    try
                    {
                        // The third argument is one more than the current stack depth, matching
                        // the stack the series nodes are later placed on.
                        forEachTag = new net.obteren.tags.ForEachTag((Map) hashMap, false, stack.Length + 1, false);
                    }
                    catch (net.obteren.tags.TagException e)
                    {
                        throw new DataSourceException(e.getMessage(), e, 21);
                    }
                    DataSourceIterator iterator = (DataSourceIterator) null;
                    try
                    {
                        // The iterator yields series nodes. Whichever branch runs below consumes
                        // it, because the GraphDataSetImpl constructor also calls processSelect.
                        iterator = node.iterator(forEachTag, stack);
                        bool found = false;
                        // A select joins the first existing graph whose type and axis sides are
                        // compatible with it. Otherwise it starts a new graph. Graph order follows
                        // the first appearance of each distinct type.
                        for (int index = 0; index < this.graphDataSets.Length; ++index)
                        {
                            if (this.graphDataSets[index].isGraphCompatible(tag, graphIndex))
                            {
                                found = true;
                                // The same shared name registries are passed to every graph, so
                                // series registration spans the whole chart and not just one
                                // graph.
                                this.graphDataSets[index].processSelect(iterator, graphIndex, stack, this.nullSerNameImplList, this.seriesNameImplMap, locale);
                                break;
                            }
                        }
                        if (!found)
                        {
                            // The array is grown by copying into a new array one element longer,
                            // and the new graph goes at the end.
                            GraphDataSetImpl[] newGraphs = new GraphDataSetImpl[this.graphDataSets.Length + 1];
                            ByteCodeHelper.arraycopy((object) this.graphDataSets, 0, (object) newGraphs, 0, this.graphDataSets.Length);
                            newGraphs[newGraphs.Length - 1] = new GraphDataSetImpl(tag, iterator, graphIndex, stack, this.nullSerNameImplList, this.seriesNameImplMap, locale);
                            this.graphDataSets = newGraphs;
                        }
                    }
                    finally
                    {
                        // The iterator is closed here on every path, including failures.
                        // processSelect also closes it on success and ignores a
                        // DataSourceException from that call.
                        if (iterator != null)
                            iterator.close();
                    }
                    node.getIterator();
                }
                // For date-based charts the points are sorted by date only after all graphs are
                // built, because series merged later add points.
                if (tag.isDateBased())
                {
                    for (int index = 0; index < this.graphDataSets.Length; ++index)
                        this.graphDataSets[index].sortDates();
                }
            }

            public override string getChartTitle()
            {
                return this.chartTitle;
            }

            public override string getXAxisTitle()
            {
                return this.xAxisTitle;
            }

            public override string getYAxisTitle()
            {
                return this.yAxisTitle;
            }

            public override string getZAxisTitle()
            {
                return this.zAxisTitle;
            }

            /// <summary>
            /// Flattens all series into one new list, graph by graph in graph order, and within
            /// each graph in that graph's series order. The cast on each element requires every
            /// stored series to be a ChartSeries.
            /// </summary>
            [Signature("()Ljava/util/List<Lnet/obteren/chart/ChartSeries;>;")]
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 160, 167, 102, 108, 110, 104, 244, 61, 230, 70 })]
            public override List getAllSeriesData()
            {
                java.util.ArrayList arrayList = new java.util.ArrayList();
                for (int index = 0; index < this.graphDataSets.Length; ++index)
                {
                    Iterator iterator = this.graphDataSets[index].getSeries();
                    while (iterator.hasNext())
                        ((List) arrayList).add((object) (ChartSeries) iterator.next());
                }
                return (List) arrayList;
            }

            /// <summary>
            /// Copies series styling from chart markup onto the series already built. The markup is
            /// parsed from the carrier's chart XML text, and on a load failure a warning is logged
            /// and nothing is changed. For each chart element in the plot area, a graph is chosen
            /// by type and axis-side compatibility, and each c:ser element's fill, line, marker,
            /// smoothing and point colours are read. These values are then written to every series
            /// of that graph whose name matches.
            /// </summary>
            [LineNumberTable(new byte[] { 160, 186, 130, byte.MaxValue, 26, 73, 226, 56, 97, 101, 103, 237, 69, 226, 60, 98, 101, 103, 174, 124, 120, 117, 206, 99, 113, 107, 130, 189, 2, 98, 146, 107, 107, 191, 16, 226, 51, 235, 81, 120, 117, 142, 99, 99, 99, 99, 99, 99, 99, 99, 167, 125, 135, 125, 100, 110, 125, 103, 110, 110, 125, 100, 131, 125, 100, 110, 125, 100, 238, 69, 125, 103, 103, 125, 100, 110, 148, 125, 103, 113, 125, 125, 243, 70, 104, 103, 119, 142, 142, 107, 115, 99, 175, 130, 98, 125, 100, 238, 70, 125, 100, 174, 120, 117, 110, 125, 152, 125, 100, 125, 100, 122, 184, 165, 125, 112, 112, 122, 174, 109, 145, 144, 100, 130, 106, 106, 106, 106, 106, 106, 106, 106, 105, 101, 101, 101 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override void applyChartML(net.obteren.format.IChartMLCarrier carrier, net.obteren.document.DocHeader docHeader)
            {
                net.obteren.env.xml.TinyDocument document = (net.obteren.env.xml.TinyDocument) null;
                try
                {
                    // The XML text is encoded with the Java charset name "UTF8" before parsing.
                    // The UnsupportedEncodingException caught below belongs to that call.
                    document = net.obteren.env.xml.TinyDocument.load((InputStream) new ByteArrayInputStream(String.instancehelper_getBytes(carrier.getChartXml(), "UTF8")));
                }
                catch (net.obteren.env.xml.TinyException ex)
                {
                    net.obteren.env.TRAP.trap();
                    ChartDataImpl.log.warn("Could not load chart XML to set series colors in chart data set. (XML exception.)", ex);
                }
                catch (UnsupportedEncodingException ex)
                {
                    net.obteren.env.TRAP.trap();
                    ChartDataImpl.log.warn("Could not load chart XML to set series colors in chart data set. (Encoding exception.)", ex);
                }
                if (document == null)
                    return;
                // The path is absolute from the chartSpace root element of the markup, using the c
                // prefix bound to the chart namespace.
                net.obteren.env.xml.TinyElement plotArea = (net.obteren.env.xml.TinyElement) document.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:chart/c:plotArea");
                // Selects every child of the plot area whose local name contains "Chart", so each
                // chart-type element, such as a bar or line chart element, is handled in turn.
                net.obteren.env.xml.TinyList chartList = plotArea.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "*[contains(local-name(),'Chart')]");
                Iterator chartIterator = chartList.iterator();
                while (chartIterator.hasNext())
                {
                    net.obteren.env.xml.TinyElement chartElement = (net.obteren.env.xml.TinyElement) chartIterator.next();
                    GraphDataSetImpl graph = (GraphDataSetImpl) null;
                    // If no graph is compatible, graph ends up as the last graph, because the loop
                    // leaves the last one assigned. With no graphs at all, graph is null.
                    for (int index = 0; index < this.graphDataSets.Length; ++index)
                    {
                        graph = this.graphDataSets[index];
                        string[] graphType;
                        try
                        {
                            // tagGraphType returns the base type in element 0 and the subtype in
                            // element 1. A conversion failure becomes an unchecked
                            // ObterenRuntimeException, which ends applyChartML with the series
                            // only partly styled.
                            graphType = net.obteren.format.chartml.ChartTypeConverter.tagGraphType(chartElement);
                        }
                        catch (net.obteren.format.chartml.ChartTypeConverter.ChartTypeConversionException ex)
                        {
                            throw new net.obteren.env.ObterenRuntimeException("Error applying chartml.", ex);
                        }
                        // The axis sides are read from the markup and passed, with the types, to
                        // the same ChartTag.isGraphCompatible test used when graphs were built, so
                        // a markup chart pairs with the graph its data went into.
                        string axisSide = net.obteren.format.ChartUtils.getAxisSide(plotArea, chartElement);
                        string xAxisSide = net.obteren.format.ChartUtils.getXAxSide(plotArea, chartElement);
                        if (net.obteren.tags.ChartTag.isGraphCompatible(graph.graphBaseType, graph.graphSubtype, graph.graphYAxSide, graph.graphXAxSide, graphType[0], graphType[1], axisSide, xAxisSide))
                            break;
                    }
                    net.obteren.env.xml.TinyList seriesList = chartElement.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:ser");
                    Iterator seriesIterator = seriesList.iterator();
                    while (seriesIterator.hasNext())
                    {
                        net.obteren.env.xml.TinyElement seriesElement = (net.obteren.env.xml.TinyElement) seriesIterator.next();
                        // Every style value is reset for each c:ser element. Because the
                        // assignments further down are unconditional, a property absent from the
                        // markup sets the matched series' field back to null or to the default.
                        string fillColor = (string) null;
                        string borderColor = (string) null;
                        string dash = (string) null;
                        // Lines and markers are on unless the markup turns them off. With no
                        // marker element at all, the marker stays on.
                        int lineOn = 1;
                        string lineWeight = (string) null;
                        string smooth = (string) null;
                        int markerOn = 1;
                        byte[] symbol = (byte[]) null;
                        java.util.ArrayList ptColors = new java.util.ArrayList();
                        net.obteren.env.xml.TinyElement shapeProps = (net.obteren.env.xml.TinyElement) seriesElement.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr");
                        if (shapeProps != null)
                        {
                            // The colour is kept as the text of the val attribute of a solid RGB
                            // fill, and is not parsed here.
                            net.obteren.env.xml.TinyElement fill = (net.obteren.env.xml.TinyElement) shapeProps.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:solidFill/a:srgbClr");
                            if (fill != null)
                                fillColor = fill.getAttribute("val");
                            net.obteren.env.xml.TinyElement line = (net.obteren.env.xml.TinyElement) shapeProps.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:ln");
                            if (line != null)
                            {
                                // The line width attribute is kept as text, and stays null when
                                // the line element has no width.
                                if (line.containsAttribute("w"))
                                    lineWeight = line.getAttribute("w");
                                // An a:noFill element inside the line properties turns the line
                                // off. Otherwise lineOn keeps its initial value of 1.
                                if ((net.obteren.env.xml.TinyElement) line.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:noFill") != null)
                                    lineOn = 0;
                                net.obteren.env.xml.TinyElement lineFill = (net.obteren.env.xml.TinyElement) line.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:solidFill/a:srgbClr");
                                if (lineFill != null)
                                    borderColor = lineFill.getAttribute("val");
                                net.obteren.env.xml.TinyElement presetDash = (net.obteren.env.xml.TinyElement) line.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:prstDash");
                                if (presetDash != null)
                                    dash = presetDash.getAttribute("val");
                            }
                        }
                        net.obteren.env.xml.TinyElement marker = (net.obteren.env.xml.TinyElement) seriesElement.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:marker");
                        if (marker != null)
                        {
                            // A marker that has no symbol element counts as a square, so it stays
                            // on.
                            string symbolName = "square";
                            net.obteren.env.xml.TinyElement symbolElement = (net.obteren.env.xml.TinyElement) marker.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:symbol");
                            if (symbolElement != null)
                                symbolName = symbolElement.getAttribute("val");
                            // Only the symbol name "none" turns the marker off. Any other name,
                            // including "picture", leaves it on.
                            markerOn = symbolName.Equals("none") ? 0 : 1;
                            net.obteren.env.xml.TinyElement markerProps = (net.obteren.env.xml.TinyElement) marker.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr");
                            if (markerProps != null)
                            {
                                // For a picture marker, the relationship id in the embed attribute
                                // is looked up among the carrier's referenced pictures. The map
                                // value of the matching key is a picture index into docHeader, and
                                // that picture's bytes become the series symbol. With no map, no
                                // matching key or no docHeader, symbol stays null.
                                if ("picture".Equals(symbolName))
                                {
                                    net.obteren.env.xml.TinyElement blipFill = (net.obteren.env.xml.TinyElement) markerProps.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:blipFill");
                                    string embedId = ((net.obteren.env.xml.TinyElement) blipFill.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:blip")).getAttribute("embed", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
                                    Map referencedPics = carrier.getReferencedPics();
                                    if (referencedPics != null)
                                    {
                                        Iterator picIterator = referencedPics.entrySet().iterator();
                                        while (picIterator.hasNext())
                                        {
                                            Map.Entry entry = (Map.Entry) picIterator.next();
                                            string key = (string) entry.getKey();
                                            if (key.Equals(embedId))
                                            {
                                                int pictureIndex = ((Integer) entry.getValue()).intValue();
                                                if (docHeader != null)
                                                    symbol = docHeader.getPicture(pictureIndex).getData();
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // For a marker that is not a picture, a solid fill colour on
                                    // the marker replaces the fill colour read from the series'
                                    // own c:spPr above, so the marker colour wins.
                                    net.obteren.env.xml.TinyElement markerFill = (net.obteren.env.xml.TinyElement) markerProps.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:solidFill/a:srgbClr");
                                    if (markerFill != null)
                                        fillColor = markerFill.getAttribute("val");
                                }
                            }
                        }
                        // The smooth val attribute is kept as text, and stays null when the series
                        // has no c:smooth element.
                        net.obteren.env.xml.TinyElement smoothElement = (net.obteren.env.xml.TinyElement) seriesElement.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:smooth");
                        if (smoothElement != null)
                            smooth = smoothElement.getAttribute("val");
                        net.obteren.env.xml.TinyList dataPoints = seriesElement.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:dPt");
                        Iterator pointIterator = dataPoints.iterator();
                        while (pointIterator.hasNext())
                        {
                            net.obteren.env.xml.TinyElement pointElement = (net.obteren.env.xml.TinyElement) pointIterator.next();
                            net.obteren.env.xml.TinyElement idxElement = (net.obteren.env.xml.TinyElement) pointElement.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:idx");
                            // The c:idx val attribute is parsed as a decimal integer. Non-numeric
                            // text throws NumberFormatException, which is not caught in this
                            // method.
                            Integer pointIndex = new Integer(idxElement.getAttribute("val"));
                            net.obteren.env.xml.TinyElement pointProps = (net.obteren.env.xml.TinyElement) pointElement.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr");
                            if (pointProps != null)
                            {
                                net.obteren.env.xml.TinyElement pointFill = (net.obteren.env.xml.TinyElement) pointProps.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:solidFill/a:srgbClr");
                                if (pointFill != null)
                                {
                                    // Point colors are parsed from the hex RGB value into an
                                    // integer. For example, "FF0000" becomes 16711680.
                                    Integer color = Integer.valueOf(Integer.parseInt(pointFill.getAttribute("val"), 16));
                                    // Each entry is an [index, colour] pair, which setPtColors
                                    // later unpacks with casts to Integer.
                                    ptColors.add((object) new object[2]
                                    {
                                        (object) pointIndex,
                                        (object) color
                                    });
                                }
                            }
                        }
                        // The series name in the markup is the text of c:tx/c:v. It is trimmed
                        // below, which matches the trimmed names produced when the series were
                        // built.
                        net.obteren.env.xml.TinyElement titleElement = (net.obteren.env.xml.TinyElement) seriesElement.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:tx/c:v");
                        string seriesName = titleElement != null ? titleElement.getText() : (string) null;
                        seriesName = seriesName == null ? (string) null : String.instancehelper_trim(seriesName);
                        Iterator graphSeries = graph.seriesArray.iterator();
                        while (graphSeries.hasNext())
                        {
                            ChartDataImpl.ChartSeriesImpl series = (ChartDataImpl.ChartSeriesImpl) graphSeries.next();
                            bool matches;
                            // A series with no title or a blank title in the markup styles every
                            // unnamed series. Otherwise the name must match exactly after
                            // trimming.
                            if (seriesName == null || seriesName.Length == 0)
                                matches = series.seriesName == null;
                            else
                                matches = seriesName.Equals(series.seriesName);
                            if (!matches)
                                continue;
                            // Every matched series receives the same values, including nulls, so
                            // earlier styling of that series is fully replaced.
                            series.fillColor = fillColor;
                            series.borderColor = borderColor;
                            series.dash = dash;
                            series.lineOn = lineOn != 0;
                            series.lineWeight = lineWeight;
                            series.smoothProp = smooth;
                            series.lineMarkerOn = markerOn != 0;
                            series.symbol = symbol;
                            // The same colour list object is given to each matched series, and
                            // each series applies it only to its own plot points.
                            series.setPtColors(ptColors);
                        }
                    }
                }
            }

            /// <summary>
            /// Returns the internal array itself and not a copy, so changes a caller makes to its
            /// elements are seen by this data set.
            /// </summary>
            public override GraphDataSet[] graphs()
            {
                return this.graphDataSets;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 161, 106, 108, 45, 134 })]
            public override void close()
            {
                // Closes each graph in order. GraphDataSetImpl.close has an empty body, so this
                // call releases nothing.
                for (int index = 0; index < this.graphDataSets.Length; ++index)
                    this.graphDataSets[index].close();
            }
        }

        [InnerClass(null, Modifiers.Private | Modifiers.Static)]
        [Implements(new string[] {"net.obteren.chart.ChartPlotPoint", "java.lang.Comparable"})]
        internal class ChartPlotPointImpl : Object, ChartPlotPoint, Comparable
        {
            // Holds one row of column values copied from the list given to the constructor. It is
            // internal so that the merging code can overwrite a column value in place.
            internal object[] data;
            // Set by setPtColors from the chart markup, and null for points the markup gives no
            // colour.
            internal Integer color;
            private Double errUp;
            private Double errDown;

            // Trims string columns in place and leaves every other value untouched. Because this
            // runs in the constructor, before any comparison, " A " and "A" count as the same key
            // when points are merged.
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 164, 163, 108, 111, 26, 166 })]
            private void trimStrings()
            {
                for (int index = 0; index < this.data.Length; ++index)
                {
                    if (this.data[index] is string)
                        this.data[index] = (object) String.instancehelper_trim((string) this.data[index]);
                }
            }

            // An index at or past the end gives null rather than an exception, so getType and
            // getNumber also handle it. A negative index still throws.
            [LineNumberTable(new byte[] { 164, 78, 106, 98 })]
            public virtual object getObject(int i)
            {
                if (i >= this.data.Length)
                    return (object) null;
                return this.data[i];
            }

            // A null or Number column is returned as it is. Any other value is parsed from its
            // text, so for example a string "42" yields Long 42, and unparseable text raises
            // IllegalArgumentException.
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 164, 101, 104, 107, 103 })]
            public virtual Number getNumber(int i)
            {
                object obj = this.getObject(i);
                if (obj == null || obj is Number)
                    return (Number) obj;
                return ChartDataImpl.stringToNumber(obj.ToString());
            }

            [Signature("(Ljava/util/List<Ljava/lang/Object;>;Ljava/lang/Double;Ljava/lang/Double;)V")]
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 164, 55, 104, 119, 198, 103, 103 })]
            public ChartPlotPointImpl(List list, Double errUp, Double errDown)
            {
                // toArray copies the list's elements into a new array, so later changes to the
                // list do not affect this point.
                this.data = list.toArray(new object[list.size()]);
                this.trimStrings();
                this.errUp = errUp;
                this.errDown = errDown;
            }

            // Returns 2 for a string, 1 for a Number, and 3 for anything else, including null, a
            // Date and an index past the end. These codes match the ones the graph constructor
            // assigns for the "number", "date" and default column types.
            [LineNumberTable(new byte[] { 164, 70, 104 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual int getType(int i)
            {
                object obj = this.getObject(i);
                if (obj is string)
                    return 2;
                else if (obj is Number)
                    return 1;
                else
                    return !(obj is Date) ? 3 : 3;
            }

            // Unlike getObject, this method indexes the array directly, so an index past the end
            // throws. A null column gives "".
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 164, 90, 106, 134 })]
            public virtual string getString(int i)
            {
                if (this.data[i] == null)
                    return "";
                return this.data[i].ToString();
            }

            // Indexes the array directly, so an index past the end throws rather than answering
            // true.
            [LineNumberTable((ushort) 1235)]
            public virtual bool isNull(int i)
            {
                return this.data[i] == null;
            }

            // Goes through getNumber, so text columns are parsed first and unparseable text raises
            // IllegalArgumentException.
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable((ushort) 1246)]
            public virtual double getDouble(int i)
            {
                return this.getNumber(i).doubleValue();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable((ushort) 1251)]
            public virtual long getLong(int i)
            {
                return this.getNumber(i).longValue();
            }

            // Hands the raw column value to IxriZa.parse. DateComparator allows for this returning
            // null and sorts such points first.
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable((ushort) 1255)]
            public virtual net.obteren.util.datetime.IxriZa getDate(int i)
            {
                return net.obteren.util.datetime.IxriZa.parse(this.getObject(i));
            }

            [LineNumberTable((ushort) 1259)]
            public virtual int getLength()
            {
                return this.data.Length;
            }

            public virtual Integer getColor()
            {
                return this.color;
            }

            public virtual Double getErrUp()
            {
                return this.errUp;
            }

            public virtual Double getErrDown()
            {
                return this.errDown;
            }

            // The natural ordering used by ChartSeriesImpl.sortPlotPoints. Comparing with any
            // object that is not a point gives 0, so such objects never reorder the array.
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 164, 144, 104, 98, 103, 116, 105, 126, 101, 130, 127, 8, 104, 98, 104, 226, 55, 233, 75 })]
            public virtual int compareTo(object o)
            {
                if (!(o is ChartDataImpl.ChartPlotPointImpl))
                    return 0;
                ChartDataImpl.ChartPlotPointImpl other = (ChartDataImpl.ChartPlotPointImpl) o;
                // Only the columns both points have are compared. For example, [x, 1] and [x, 1,
                // 9] compare as equal.
                int num = Math.min(this.data.Length, other.data.Length);
                // Column 0 is skipped, and the points are ordered by the numeric columns that
                // follow, in order. For example, [x, 1, 5] comes before [x, 1, 7]. A non-numeric
                // column makes the two points compare as equal.
                for (int index = 1; index < num; ++index)
                {
                    if (!(this.data[index] is Number) || !(other.data[index] is Number))
                    {
                        net.obteren.env.TRAP.trap();
                        return 0;
                    }
                    // The difference is computed in double, so two Long values that differ beyond
                    // double precision can compare as equal.
                    double difference = ((Number) this.data[index]).doubleValue() - ((Number) other.data[index]).doubleValue();
                    if (difference < 0.0)
                        return -1;
                    if (difference > 0.0)
                        return 1;
                }
                return 0;
            }

            // Lists each column as index:value. For example, data ["A", 3] gives "0:A,1:3".
            [LineNumberTable(new byte[] { 164, 173, 102, 108, 63, 25, 134, 111 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override string toString()
            {
                StringBuilder stringBuilder = new StringBuilder();
                for (int index = 0; index < this.data.Length; ++index)
                    stringBuilder.append(new StringBuilder().append(index).append(":").append(this.data[index]).append(",").toString());
                // This removes the trailing comma. With no data it throws, because the builder is
                // empty.
                stringBuilder.deleteCharAt(stringBuilder.length() - 1);
                return stringBuilder.toString();
            }

            // Bridges the .NET IComparable interface to compareTo, so both the Java and the .NET
            // sort paths use the same ordering.
            int System.IComparable.CompareTo(object o)
            {
                return this.compareTo(o);
            }
        }

        [InnerClass(null, Modifiers.Private | Modifiers.Static)]
        internal class ChartSeriesImpl : Object, ChartSeries
        {
            [Modifiers(Modifiers.Private | Modifiers.Final)]
            private net.obteren.xmlreport.ReportProperties properties;
            private string axisSide;
            /// <summary>
            /// Read directly by applyChartML to match markup series to this series, and by
            /// processSelect through getTitle for merging.
            /// </summary>
            internal string seriesName;
            /// <summary>
            /// These styling fields keep their defaults, null or false, until applyChartML assigns
            /// all of them together for a series whose name matches the markup.
            /// </summary>
            internal string fillColor;
            internal string borderColor;
            internal string dash;
            internal bool lineOn;
            internal string lineWeight;
            internal string smoothProp;
            internal bool lineMarkerOn;
            internal byte[] symbol;
            /// <summary>
            /// Replaced, not resized, by addPlotPoint. The order is insertion order until
            /// sortPlotPoints or sortDates reorders it.
            /// </summary>
            private ChartPlotPoint[] plotPoints;
            /// <summary>
            /// Holds the stock subtype string for stock graphs, and "" otherwise, as set by
            /// processNode.
            /// </summary>
            private string ohlvc;
            /// <summary>
            /// Only stored and returned here, with no effect on any ordering in this class.
            /// </summary>
            private int order;

            /// <summary>
            /// Applies each [index, colour] pair to the point at that index. A later pair for the
            /// same index overwrites an earlier one. The cast means every stored point must be a
            /// ChartPlotPointImpl.
            /// </summary>
            [LineNumberTable(new byte[] { 163, 180, 111, 113, 110, 105, 106, 116, 98 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void setPtColors(java.util.ArrayList attenuationColors)
            {
                Iterator iterator = attenuationColors.iterator();
                while (iterator.hasNext())
                {
                    object[] objArray = (object[]) iterator.next();
                    int index = ((Integer) objArray[0]).intValue();
                    Integer color = (Integer) objArray[1];
                    // Point indexes from the markup that lie past the end of this series are
                    // ignored.
                    if (this.plotPoints.Length > index)
                        ((ChartDataImpl.ChartPlotPointImpl) this.plotPoints[index]).color = color;
                }
            }

            [Signature("(Ljava/lang/String;Ljava/lang/String;[Lnet/obteren/chart/ChartPlotPoint;Ljava/lang/String;Lnet/obteren/xmlreport/ReportProperties;)V")]
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 163, 123, 104, 104, 103, 109, 103, 104 })]
            public ChartSeriesImpl(string axisSide, string seriesName, ChartPlotPoint[] plotPoints, string ohlcvString, net.obteren.xmlreport.ReportProperties properties)
            {
                this.properties = properties;
                this.axisSide = axisSide;
                this.seriesName = seriesName != null ? seriesName : (string) null;
                this.plotPoints = plotPoints;
                this.ohlvc = ohlcvString;
            }

            public virtual string getAxisSide()
            {
                return this.axisSide;
            }

            public virtual string getTitle()
            {
                return this.seriesName;
            }

            public virtual void setFillColor(string value)
            {
                this.fillColor = value;
            }

            public virtual string getFillColor()
            {
                return this.fillColor;
            }

            public virtual void setBorderColor(string value)
            {
                this.borderColor = value;
            }

            public virtual string getBorderColor()
            {
                return this.borderColor;
            }

            public virtual string getDash()
            {
                return this.dash;
            }

            public virtual bool isLineOn()
            {
                return this.lineOn;
            }

            public virtual string getLineWeight()
            {
                return this.lineWeight;
            }

            public virtual string getSmoothProp()
            {
                return this.smoothProp;
            }

            public virtual bool isLineMarkerOn()
            {
                return this.lineMarkerOn;
            }

            public virtual byte[] getSymbol()
            {
                return this.symbol;
            }

            /// <summary>
            /// Always returns null, so no series built here carries an identifier.
            /// </summary>
            public virtual string getUID()
            {
                return (string) null;
            }

            public virtual ChartPlotPoint[] getPlotPoints()
            {
                return this.plotPoints;
            }

            public virtual string getOHLCV()
            {
                return this.ohlvc;
            }

            /// <summary>
            /// Sorts in place with ChartPlotPointImpl.compareTo, which skips column 0 and orders by
            /// the numeric columns that follow.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 163, 205, 109 })]
            public virtual void sortPlotPoints()
            {
                Arrays.sort((object[]) this.plotPoints);
            }

            /// <summary>
            /// Returns -1 for every index, so no per-column type is reported at series level.
            /// </summary>
            public virtual int getColType(int index)
            {
                return -1;
            }

            public virtual void setOrder(int _order)
            {
                this.order = _order;
            }

            public virtual int getOrder()
            {
                return this.order;
            }

            /// <summary>
            /// Merges points from another series with the same title into this one. Without
            /// combining, the new points are appended. With combining, each new point is looked up
            /// among the points this series already had, and a match has its last column summed
            /// into the old point. The points left unmatched are appended in their original order.
            /// processSelect calls this only with a non-empty array, which the access to element 0
            /// requires.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 158, 120, 98, 127, 2, 99, 112, 117, 113, 103, 193, 130, 107, 108, 166, 113, 144, 99, 104, 121, 99, 226, 61, 232, 69, 100, 162, 127, 15, 100, 101, 226, 48, 235, 60, 254, 90, 226, 61, 97, 229, 69, 101, 99, 97, 112, 118, 105, 105, 102, 15, 168, 104 })]
            public virtual void addPlotPoint(ChartPlotPoint[] newPlotPoints, bool combineValues)
            {
                // The point is appended without merging unless combining is on and the last column
                // of the first new point is numeric. Only the first point is checked.
                if (!combineValues || !(newPlotPoints[0].getObject(newPlotPoints[0].getLength() - 1) is Number))
                {
                    ChartPlotPoint[] allPoints = new ChartPlotPoint[this.plotPoints.Length + newPlotPoints.Length];
                    ByteCodeHelper.arraycopy((object) this.plotPoints, 0, (object) allPoints, 0, this.plotPoints.Length);
                    ByteCodeHelper.arraycopy((object) newPlotPoints, 0, (object) allPoints, this.plotPoints.Length, newPlotPoints.Length);
                    this.plotPoints = allPoints;
                    return;
                }
                int numCombined = 0;
                try
                {
                    // The last column index is taken from the first new point only, so all new
                    // points are treated as having that same length.
                    int last = newPlotPoints[0].getLength() - 1;
                    for (int newIndex = 0; newIndex < newPlotPoints.Length; ++newIndex)
                    {
                        ChartPlotPoint newPoint = newPlotPoints[newIndex];
                        // Only the points this series had before the call are searched, because
                        // plotPoints is not updated during the loop. Two new points with the same
                        // key therefore both add into the same old point if one matches, and
                        // neither is merged with the other if none does.
                        for (int oldIndex = 0; oldIndex < this.plotPoints.Length; ++oldIndex)
                        {
                            ChartDataImpl.ChartPlotPointImpl oldPoint = (ChartDataImpl.ChartPlotPointImpl) this.plotPoints[oldIndex];
                            bool match = true;
                            // Points match when every column except the last one is equal. For
                            // example, [cat "A", 3] and [cat "A", 4] merge into [cat "A", 7].
                            for (int column = 0; column < last; ++column)
                            {
                                if (!Object.instancehelper_equals(newPoint.getObject(column), oldPoint.getObject(column)))
                                {
                                    match = false;
                                    break;
                                }
                            }
                            if (match)
                            {
                                // NumberUtils.add is used here, not double addition, so the
                                // "use.decimal" report property decides the precision.
                                oldPoint.data[last] = net.obteren.util.number.NumberUtils.add(oldPoint.getNumber(last), newPoint.getNumber(last), this.properties.getBoolean("use.decimal"));
                                ++numCombined;
                                newPlotPoints[newIndex] = (ChartPlotPoint) null;
                                break;
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // Exceptions without a Java form are rethrown. For Java exceptions the loop
                    // simply stops, and the points merged and nulled so far stay that way when the
                    // array is rebuilt below.
                    if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None) == null)
                        throw;
                    net.obteren.env.TRAP.trap();
                }
                // A matched new point is nulled in the caller's array. It is counted in
                // numCombined and skipped when the array is rebuilt.
                int numAdded = newPlotPoints.Length - numCombined;
                if (numAdded == 0)
                    return;
                // The rebuilt array holds the old points first, then the unmatched new points in
                // their original order.
                ChartPlotPoint[] mergedPoints = new ChartPlotPoint[this.plotPoints.Length + numAdded];
                ByteCodeHelper.arraycopy((object) this.plotPoints, 0, (object) mergedPoints, 0, this.plotPoints.Length);
                int nextIndex = this.plotPoints.Length;
                for (int index = 0; index < newPlotPoints.Length; ++index)
                {
                    if (newPlotPoints[index] != null)
                        mergedPoints[nextIndex++] = newPlotPoints[index];
                }
                this.plotPoints = mergedPoints;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 164, 44, 115 })]
            public virtual void sortDates()
            {
                // Arrays.sort on objects is a stable sort, so points with equal dates keep their
                // relative order.
                Arrays.sort((object[]) this.plotPoints, (Comparator) new ChartDataImpl.ChartSeriesImpl.DateComparator());
            }

            internal class DateComparator : Object, Comparator
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                [LineNumberTable(new byte[] { 164, 35, 110, 105, 98, 105, 98 })]
                public virtual int compare(object o, object o1)
                {
                    // Both arguments are cast to ChartPlotPointImpl, so the comparator only works
                    // on arrays of those points. getDate is called again on every comparison and
                    // is not cached.
                    ChartDataImpl.ChartPlotPointImpl point1 = (ChartDataImpl.ChartPlotPointImpl) o;
                    ChartDataImpl.ChartPlotPointImpl point2 = (ChartDataImpl.ChartPlotPointImpl) o1;
                    // Points without a date in column 0 sort first. If both lack one, they compare
                    // as equal.
                    if (point1.getDate(0) == null)
                        return point2.getDate(0) == null ? 0 : -1;
                    if (point2.getDate(0) == null)
                        return 1;
                    return point1.getDate(0).compareTo(point2.getDate(0));
                }

                /// <summary>
                /// This and the members below forward to the Comparator interface's default methods
                /// so the class satisfies the interface on .NET. They add no ordering of their own.
                /// </summary>
                [HideFromJava]
                public virtual Comparator thenComparing(Comparator other)
                {
                    return Comparator.__DefaultMethods.thenComparing(this, other);
                }

                [HideFromJava]
                public virtual Comparator reversed()
                {
                    return Comparator.__DefaultMethods.reversed(this);
                }

                [HideFromJava]
                public virtual Comparator thenComparing(java.util.function.Function keyExtractor, Comparator keyComparator)
                {
                    return Comparator.__DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
                }

                [HideFromJava]
                public virtual Comparator thenComparing(java.util.function.Function keyExtractor)
                {
                    return Comparator.__DefaultMethods.thenComparing(this, keyExtractor);
                }

                [HideFromJava]
                public virtual Comparator thenComparingInt(java.util.function.ToIntFunction keyExtractor)
                {
                    return Comparator.__DefaultMethods.thenComparingInt(this, keyExtractor);
                }

                [HideFromJava]
                public virtual Comparator thenComparingLong(java.util.function.ToLongFunction keyExtractor)
                {
                    return Comparator.__DefaultMethods.thenComparingLong(this, keyExtractor);
                }

                [HideFromJava]
                public virtual Comparator thenComparingDouble(java.util.function.ToDoubleFunction keyExtractor)
                {
                    return Comparator.__DefaultMethods.thenComparingDouble(this, keyExtractor);
                }

                /// <summary>
                /// Explicit bridge for Comparator.equals, and it uses this object's own equals.
                /// </summary>
                bool Comparator.equals(object obj)
                {
                    return this.equals(obj);
                }
            }
        }

        [InnerClass(null, Modifiers.Private | Modifiers.Static)]
        [Implements(new string[] {"net.obteren.chart.GraphDataSet"})]
        internal partial class GraphDataSetImpl : Object, GraphDataSet
        {
            // Titles for metadata columns 1 to 3. Columns from 4 on are named from their index
            // instead.
            private static string[] axisTitles;
            [Signature("Ljava/util/List<Lnet/obteren/chart/ChartSeries;>;")]
            internal List seriesArray;
            // One entry per column. Column 0 describes the series name, and column c describes the
            // point value at c-1.
            private ChartColumnMetaData[] colMetaData;
            // Taken from the graph's data0 date attribute, and null when the tag does not have
            // one.
            private string dateRange;
            // The type and the axis sides are fixed by the select that created the graph. Later
            // compatible selects that join the graph do not change them.
            internal string graphBaseType;
            internal string graphSubtype;
            internal string graphYAxSide;
            internal string graphXAxSide;
            // A column is marked true once its type is settled, either declared in the tag or
            // inferred once in processSelect, so each column is inferred at most once.
            private bool[] metaDataIsGood;

            // Reads the select's full type and axis sides from the tag and compares them with this
            // graph's stored values, using the same ChartTag.isGraphCompatible test that
            // applyChartML uses for markup.
            [LineNumberTable(new byte[] { 162, 48, 104, 100, 100, 104, 137 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual bool isGraphCompatible(net.obteren.tags.ChartTag tag, int index)
            {
                string[] strArray = tag.chartFullType(index);
                string baseType = strArray[0];
                string subType = strArray[1];
                string axisSide = tag.getAxisSide(index);
                string xAxisSide = tag.getXAxisSide(index);
                return net.obteren.tags.ChartTag.isGraphCompatible(this.graphBaseType, this.graphSubtype, this.graphYAxSide, this.graphXAxSide, baseType, subType, axisSide, xAxisSide);
            }

            // Adds the series of one select to this graph. A GraphSelectProcessor reads all series
            // nodes first. Each new series is then either appended or, when a series with the same
            // title exists, merged into it and dropped from the name registries. The iterator is
            // closed, and every column whose type is not yet settled is typed from the points now
            // in the graph.
            [Throws(new string[] {"net.obteren.env.DataSourceException", "net.obteren.tags.TagException"})]
            [LineNumberTable(new byte[] { 161, 180, 173, 106, 107, 190, 114, 173, 99, 118, 110, 107, 100, 130, 162, 100, 110, 197, 118, 111, 105, 140, 117, 170, 165, 177, 2, 225, 69, 113, 107, 101, 106, 99, 127, 8, 158, 109, 101, 100, 105, 162, 102, 130, 99, 226, 51, 232, 79, 105, 98, 101, 240, 40, 235, 90 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void processSelect(DataSourceIterator iterator, int index, DataSourceNode[] stack, java.util.ArrayList nullSerNames, HashMap seriesNameMap, Locale locale)
            {
                bool isCategory = this.tag.isCategoryType(index);
                // The stack is extended by one free slot, and processNode writes each series node
                // into that last slot.
                DataSourceNode[] extendedStack = new DataSourceNode[stack.Length + 1];
                ByteCodeHelper.arraycopy((object) stack, 0, (object) extendedStack, 0, stack.Length);
                // The column count is this graph's, fixed by its first select, so every select
                // joining the graph reads that same number of data columns.
                ChartDataImpl.GraphSelectProcessor processor = new ChartDataImpl.GraphSelectProcessor(iterator, index, this.tag, extendedStack, locale, stack, nullSerNames, seriesNameMap, this.colMetaData.Length, isCategory);
                Iterator newSeries = processor.iterator();
                while (newSeries.hasNext())
                {
                    ChartSeries chartSeries = (ChartSeries) newSeries.next();
                    ChartSeries existingSeries = (ChartSeries) null;
                    Iterator seriesIterator = this.seriesArray.iterator();
                    while (seriesIterator.hasNext())
                    {
                        ChartSeries candidate = (ChartSeries) seriesIterator.next();
                        if (ChartDataImpl.GraphDataSetImpl.isSeriesTitlesMatch(chartSeries, candidate))
                        {
                            existingSeries = candidate;
                            break;
                        }
                    }
                    // Titles are matched exactly. Both-null titles count as equal, and null never
                    // matches a non-null title.
                    if (existingSeries == null)
                        this.seriesArray.add((object) chartSeries);
                    else if (chartSeries.getPlotPoints().Length > 0 && chartSeries.getPlotPoints().Length > 0)
                    {
                        // The category flag doubles as the combine flag, so for category graphs
                        // points with equal keys are summed instead of appended.
                        existingSeries.addPlotPoint(chartSeries.getPlotPoints(), isCategory);
                        if (chartSeries.getTitle() == null)
                            nullSerNames.remove((object) chartSeries);
                        else
                            ((java.util.ArrayList) seriesNameMap.get((object) chartSeries.getTitle())).remove((object) chartSeries);
                    }
                }
                try
                {
                    // A close failure is ignored here. ChartDataSetImpl's finally block closes the
                    // same iterator again.
                    iterator.close();
                }
                catch (DataSourceException)
                {
                }
                // Columns whose type was declared in the tag are skipped. The others are typed
                // from the data: the first point's type is used while every point agrees, and 0 is
                // used when they mix.
                for (int column = 0; column < this.metaDataIsGood.Length; ++column)
                {
                    if (!this.metaDataIsGood[column])
                    {
                        this.metaDataIsGood[column] = true;
                        // -1 means no point has been seen yet. A column with no points in any
                        // series keeps -1 and is set to that.
                        int dataType = -1;
                        Iterator seriesIterator = this.seriesArray.iterator();
                        while (seriesIterator.hasNext())
                        {
                            ChartSeries chartSeries = (ChartSeries) seriesIterator.next();
                            ChartPlotPoint[] points = chartSeries.getPlotPoints();
                            int numPoints = points.Length;
                            for (int pointIndex = 0; pointIndex < numPoints; ++pointIndex)
                            {
                                ChartPlotPoint point = points[pointIndex];
                                // The metadata column is offset by one from the point column.
                                // Column 0 is the series name, so metadata column c reads point
                                // value c-1.
                                int type = point.getType(column - 1);
                                if (dataType == -1)
                                {
                                    dataType = type;
                                    // A text first value settles the column as text at once.
                                    // Otherwise scanning continues across all points of all
                                    // series, and a mismatch gives 0. For example, types 1, 1 give
                                    // 1, types 1, 3 give 0, and a first type of 2 gives 2 whatever
                                    // follows.
                                    if (dataType == 2)
                                        break;
                                    else if (dataType != 0)
                                        continue;
                                    else
                                        break;
                                }
                                else if (dataType == type)
                                    continue;
                                else
                                {
                                    dataType = 0;
                                    break;
                                }
                            }
                            if (dataType == 2)
                                break;
                            else if (dataType == 0)
                                break;
                        }
                        this.colMetaData[column].setDataType(dataType);
                    }
                }
            }

            // Fixes the graph's type and axis sides from the select at this index, builds column
            // metadata from the tag, reads the optional date range, and then processes the
            // select's series straight away.
            [Throws(new string[] {"net.obteren.env.DataSourceException", "net.obteren.tags.TagException"})]
            [LineNumberTable(new byte[] { 161, 135, 232, 45, 235, 84, 135, 104, 105, 137, 109, 141, 114, 114, 115, 137, 111, 111, 104, 116, 118, 141, byte.MaxValue, 25, 57, 233, 74, 110, 106, 142, 114 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public GraphDataSetImpl(net.obteren.tags.ChartTag tag, DataSourceIterator iterator, int index, DataSourceNode[] stack, java.util.ArrayList nullSerNames, HashMap seriesNameMap, Locale locale)
            {
                this.seriesArray = (List) new java.util.ArrayList();
                // The tag is kept because processSelect asks it later whether a select is
                // category-typed.
                this.tag = tag;
                string[] strArray = tag.chartFullType(index);
                this.graphBaseType = strArray[0];
                this.graphSubtype = strArray[1];
                this.graphYAxSide = tag.getAxisSide(index);
                this.graphXAxSide = tag.getXAxisSide(index);
                // There is one column more than the number of data selects. Column 0 holds the
                // series name.
                this.colMetaData = new ChartColumnMetaData[ChartDataImpl.GraphDataSetImpl.getNumColumns(tag, index)];
                this.metaDataIsGood = new bool[this.colMetaData.Length];
                this.colMetaData[0] = new ChartColumnMetaData(2, "series");
                this.metaDataIsGood[0] = true;
                for (int column = 1; column < this.colMetaData.Length; ++column)
                {
                    // Metadata column c reads the type attribute of data column c-1.
                    string typeKey = net.obteren.tags.BaseTag.indexProperty("graph{0}-data{1}-type", index, column - 1);
                    string attribute = tag.getAttribute(typeKey);
                    // The type attribute is only marked as known when it is non-empty. A missing
                    // attribute still reaches Equals below, so it has to be non-null.
                    this.metaDataIsGood[column] = !net.obteren.util.StringUtils.isNullOrEmpty(attribute);
                    int type;
                    // "number" maps to 1, "date" to 3, and every other value to 2, the same codes
                    // that getType reports for values.
                    if (attribute.Equals("number"))
                        type = 1;
                    else if (attribute.Equals("date"))
                        type = 3;
                    else
                        type = 2;
                    // Columns 1 to 3 are titled X, Y and Z. From column 4 on, the title is "data
                    // N".
                    this.colMetaData[column] = new ChartColumnMetaData(type, column >= 4 ? "data " + column : ChartDataImpl.GraphDataSetImpl.axisTitles[column - 1]);
                }
                // Only data column 0 of this graph is checked for a date range.
                string dateKey = net.obteren.tags.BaseTag.indexProperty("graph{0}-data{1}-date", index, 0);
                if (tag.containsAttribute(dateKey))
                    this.dateRange = tag.getAttribute(dateKey);
                // The first select is processed here, so the iterator passed in is consumed before
                // the constructor returns.
                this.processSelect(iterator, index, stack, nullSerNames, seriesNameMap, locale);
            }

            [LineNumberTable(new byte[] { 162, 2, 116, 108, 102, 98 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void sortDates()
            {
                // Sorts each series of this graph in place by the date in column 0.
                Iterator iterator = this.seriesArray.iterator();
                while (iterator.hasNext())
                {
                    ChartDataImpl.ChartSeriesImpl chartSeriesImpl = (ChartDataImpl.ChartSeriesImpl) iterator.next();
                    chartSeriesImpl.sortDates();
                }
            }

            [LineNumberTable((ushort) 641)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual Iterator getSeries()
            {
                return this.seriesArray.iterator();
            }

            // Has nothing to release, because the graph holds no open iterators or nodes.
            public virtual void close()
            {
            }

            // Counts consecutive data selects from data0 and stops at the first missing index. For
            // example, with data0 and data1 present and data2 missing, the count is 2 and the
            // result is 3, because column 0 holds the series name.
            [LineNumberTable(new byte[] { 162, 90, 98, 116, 102 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            private static int getNumColumns(net.obteren.tags.ChartTag tag, int index)
            {
                int count;
                for (count = 0; tag.containsAttribute(net.obteren.tags.BaseTag.indexProperty("graph{0}-data{1}-select", index, count)); ++count)
                {
                }
                return count + 1;
            }

            [LineNumberTable(new byte[] { 162, 97, 117, 127, 9 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            private static bool isSeriesTitlesMatch(ChartSeries chartSeries1, ChartSeries chartSeries2)
            {
                bool bothNull = chartSeries2.getTitle() == null && chartSeries1.getTitle() == null;
                bool bothEqual = chartSeries2.getTitle() != null && chartSeries1.getTitle() != null && chartSeries2.getTitle().Equals(chartSeries1.getTitle());
                return bothNull || bothEqual;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable((ushort) 649)]
            public virtual int getNumSeries()
            {
                // Counts the series left after merging by title, not the number of series nodes
                // read.
                return this.seriesArray.size();
            }

            [LineNumberTable((ushort) 653)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual string getGraphFullType()
            {
                // Joins the base type and the subtype with a colon. For base type B and subtype S,
                // the result is "B:S", and a null subtype appears as the text "null".
                return new StringBuilder().append(this.graphBaseType).append(":").append(this.graphSubtype).toString();
            }

            public virtual string getGraphBaseType()
            {
                return this.graphBaseType;
            }

            public virtual string getGraphSubtype()
            {
                return this.graphSubtype;
            }

            public virtual string getGraphYAxSide()
            {
                return this.graphYAxSide;
            }

            public virtual string getGraphXAxSide()
            {
                return this.graphXAxSide;
            }

            [LineNumberTable((ushort) 695)]
            public virtual int getNumColumns()
            {
                return this.colMetaData.Length;
            }

            public virtual ChartColumnMetaData[] getColumnMetaData()
            {
                return this.colMetaData;
            }

            public virtual string getDateRange()
            {
                return this.dateRange;
            }

            [LineNumberTable((ushort) 483)]
            static GraphDataSetImpl()
            {
                // Fills axisTitles once, when the class is first used.
                ChartDataImpl.GraphDataSetImpl.axisTitles = new string[3]
                {
                    "X",
                    "Y",
                    "Z"
                };
            }

            // Uses the interface's default behaviour and adds nothing here.
            [HideFromJava]
            public virtual bool useSeriesTitle()
            {
                return GraphDataSet.defaultUseSeriesTitle((GraphDataSet) this);
            }
        }

        [InnerClass(null, Modifiers.Private | Modifiers.Static)]
        internal class GraphSelectProcessor : Object
        {
            /// <summary>
            /// Holds one ChartSeriesImpl per series node, in iteration order. It is filled
            /// completely in the constructor.
            /// </summary>
            internal java.util.ArrayList seriesList;

            /// <summary>
            /// Reads every series node from the iterator eagerly. stack is the extended stack whose
            /// last slot is free for the series node, and stack2 is the caller's original stack,
            /// used only to size nested for-each tags.
            /// </summary>
            [Throws(new string[] {"net.obteren.env.DataSourceException", "net.obteren.tags.TagException"})]
            [LineNumberTable(new byte[] { 158, 214, 131, 104, 139, 104, 159, 15 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public GraphSelectProcessor(DataSourceIterator iterator, int index, net.obteren.tags.ChartTag tag, DataSourceNode[] stack, Locale locale, DataSourceNode[] stack2, java.util.ArrayList nullSerNames, HashMap seriesNameMap, int length, bool isCategory)
            {
                this.seriesList = new java.util.ArrayList();
                while (iterator.hasNext())
                    this.seriesList.add((object) this.processNode((DataSourceNode) iterator.next(), index, tag, stack, locale, stack2, nullSerNames, seriesNameMap, length, isCategory));
            }

            [LineNumberTable((ushort) 752)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual Iterator iterator()
            {
                return this.seriesList.iterator();
            }

            /// <summary>
            /// Builds one series from one series node. The series name is evaluated and optionally
            /// formatted, and points are collected either from the node itself or from its rows.
            /// String values are then inferred as dates or numbers, and the series is registered in
            /// the shared name registries before it is returned.
            /// </summary>
            [Throws(new string[] {"net.obteren.env.DataSourceException", "net.obteren.tags.TagException"})]
            [LineNumberTable(new byte[] { 158, 208, 131, 108, 108, 140, 137, 122, 159, 7, 109, 191, 7, 2, 98, 179, 135, 105, 215, 103, 115, 156, 116, 114, 110, 147, 245, 71, 110, 149, 236, 69, 108, 142, 105, 105, 182, 105, 110, 106, 115, 132, 74, 98, 162, 103, 105, 137, 172, 110, 149, 127, 0, 100, 140, 107, 112, 106, 98, 103, 106, 172 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            private ChartDataImpl.ChartSeriesImpl processNode(DataSourceNode node, int index, net.obteren.tags.ChartTag tag, DataSourceNode[] stack, Locale locale, DataSourceNode[] stack2, java.util.ArrayList nullSerNames, HashMap seriesNameMap, int length, bool isCategory)
            {
                string seriesSelectKey = net.obteren.tags.BaseTag.indexProperty("graph{0}-series-select", index);
                string seriesFormatKey = net.obteren.tags.BaseTag.indexProperty("graph{0}-series-format", index);
                string rowsSelectKey = net.obteren.tags.BaseTag.indexProperty("graph{0}-rows-select", index);
                // The last stack slot is reused for each series node. The caller sized the array
                // one larger than its own stack so this slot is free.
                stack[stack.Length - 1] = node;
                // The series name is evaluated with no type, so the raw value is used, and then
                // trimmed to null when empty below.
                object seriesValue = ChartDataImpl.convertSelect(node, tag.getDatasource(), tag.getAttribute(seriesSelectKey), stack, null, locale);
                // An empty series name is normalised to null, so it is grouped with the unnamed
                // series.
                string seriesName = seriesValue != null ? (!seriesValue.ToString().Equals("") ? seriesValue.ToString() : (string) null) : (string) null;
                try
                {
                    // The format is applied only to non-null names. A formatting EquationException
                    // becomes a DataSourceException.
                    if (seriesName != null && tag.containsAttribute(seriesFormatKey))
                        seriesName = net.obteren.util.StringTagFormatter.rawToText((object) seriesName, tag.getAttribute(seriesFormatKey), locale);
                }
                catch (net.obteren.env.EquationException ex)
                {
                    throw new net.obteren.env.DataSourceException("process chart data", ex, 1);
                }
                java.util.ArrayList points = new java.util.ArrayList();
                // Without a rows-select, the series node itself provides exactly one row, giving
                // one point, or none if its first column is null.
                if (!tag.containsAttribute(rowsSelectKey))
                    this.addPlotPoint(points, node, stack, length, index, tag, locale, isCategory);
                else
                {
                    HashMap hashMap = new HashMap();
                    // A leading "!" is removed before the expression is used as the row select.
                    if (String.instancehelper_startsWith(tag.getAttribute(rowsSelectKey), "!"))
                        ((Map) hashMap).put((object) "select", (object) tag.getAttribute(rowsSelectKey).Substring(1));
                    else
                        ((Map) hashMap).put((object) "select", (object) tag.getAttribute(rowsSelectKey));
                    ((Map) hashMap).put((object) "var", (object) "data");
                    if (tag.getDatasource().Length > 0)
                        ((Map) hashMap).put((object) "datasource", (object) tag.getDatasource());
                    // The nesting level is taken from the caller's original stack, which matches
                    // the depth of the stack row nodes are placed on.
                    net.obteren.tags.ForEachTag forEachTag = new net.obteren.tags.ForEachTag((Map) hashMap, false, stack2.Length + 1, false);
                    DataSourceIterator rowIterator;
                    // Literal nodes carry no rows of their own, so the rows are iterated from the
                    // parent node one level down the stack.
                    if (node.isLiteralDataSourceNode() && stack.Length > 1)
                        rowIterator = stack[stack.Length - 2].iterator(forEachTag, stack);
                    else
                        rowIterator = node.iterator(forEachTag, stack);
                    try
                    {
                        // The row stack is one slot longer than the series stack, so the series
                        // node keeps its slot and each row node takes the last one.
                        DataSourceNode[] rowStack = new DataSourceNode[stack.Length + 1];
                        ByteCodeHelper.arraycopy((object) stack, 0, (object) rowStack, 0, stack.Length);
                        // An empty row set still produces one point whose columns are all null.
                        // The series then has a point, and setPtColors and the merging code have
                        // data to index.
                        if (!rowIterator.hasNext())
                        {
                            object[] emptyValues = new object[length];
                            ((List) points).add((object) new ChartDataImpl.ChartPlotPointImpl(Arrays.asList(emptyValues), (Double) null, (Double) null));
                        }
                        while (rowIterator.hasNext())
                        {
                            DataSourceNode rowNode = (DataSourceNode) rowIterator.next();
                            rowStack[rowStack.Length - 1] = rowNode;
                            this.addPlotPoint(points, rowNode, rowStack, length, index, tag, locale, isCategory);
                        }
                    }
                    finally
                    {
                        // The row iterator is closed even when evaluating a row throws.
                        rowIterator.close();
                    }
                }
                string ohlcv = "";
                // Stock graphs carry their subtype as the OHLCV string, and other graphs get "".
                if (tag.isStock(index))
                    ohlcv = tag.chartSubtype(index);
                // The returned list is either a new list of converted points or the original list
                // itself.
                List inferredPoints = this.inferPointType(points, locale);
                ChartPlotPoint[] plotPoints = (ChartPlotPoint[]) inferredPoints.toArray((object[]) new ChartPlotPoint[inferredPoints.size()]);
                // The data source provider's properties go to the series. addPlotPoint later reads
                // "use.decimal" from them when merging.
                ChartDataImpl.ChartSeriesImpl chartSeriesImpl = new ChartDataImpl.ChartSeriesImpl(tag.getAxisSide(index), seriesName, plotPoints, ohlcv, node.getDataSourceProvider().getProperties());
                // Every series built here is registered, and processSelect removes those it merges
                // into an existing series.
                if (seriesName == null)
                {
                    nullSerNames.add((object) chartSeriesImpl);
                }
                else
                {
                    java.util.ArrayList namedSeries;
                    if (seriesNameMap.containsKey((object) seriesName))
                    {
                        namedSeries = (java.util.ArrayList) seriesNameMap.get((object) seriesName);
                        namedSeries.add((object) chartSeriesImpl);
                    }
                    else
                    {
                        namedSeries = new java.util.ArrayList();
                        namedSeries.add((object) chartSeriesImpl);
                        seriesNameMap.put((object) seriesName, (object) namedSeries);
                    }
                }
                return chartSeriesImpl;
            }

            /// <summary>
            /// Evaluates one row into a point. Each data column is evaluated with the type its type
            /// attribute names, and text columns get their optional format. Error bars are read
            /// when both keys exist. The point is then either appended or, in category mode, summed
            /// into earlier points with the same first column.
            /// </summary>
            [Throws(new string[] {"net.obteren.env.DataSourceException"})]
            [LineNumberTable(new byte[] { 158, 166, 67, 102, 101, 105, 111, 111, 143, 203, 117, 127, 4, 149, 191, 4, 149, 107, 191, 14, 2, 98, 147, 233, 41, 233, 91, 99, 131, 111, 111, 118, 127, 16, 223, 16, 120, 108, 99, 102, 112, 111, 106, 98, 119, 131, byte.MaxValue, 10, 57, 235, 75, 100, 137 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            private void addPlotPoint(List list, DataSourceNode node, DataSourceNode[] stack, int length, int index, net.obteren.tags.ChartTag tag, Locale locale, bool combineValues)
            {
                java.util.ArrayList values = new java.util.ArrayList();
                int numData = length - 1;
                for (int dataIndex = 0; dataIndex < numData; ++dataIndex)
                {
                    string selectKey = net.obteren.tags.BaseTag.indexProperty("graph{0}-data{1}-select", index, dataIndex);
                    string typeKey = net.obteren.tags.BaseTag.indexProperty("graph{0}-data{1}-type", index, dataIndex);
                    string formatKey = net.obteren.tags.BaseTag.indexProperty("graph{0}-data{1}-format", index, dataIndex);
                    string select = tag.getAttribute(selectKey);
                    // The type attribute is read with Equals, so each data column needs a non-null
                    // type attribute. "number" is evaluated as NUMBER and "date" as BOTH.
                    if (tag.getAttribute(typeKey).Equals("number"))
                        ((List) values).add(ChartDataImpl.convertSelect(node, tag.getDatasource(), select, stack, "NUMBER", locale));
                    else if (tag.getAttribute(typeKey).Equals("date"))
                    {
                        ((List) values).add(ChartDataImpl.convertSelect(node, tag.getDatasource(), select, stack, "BOTH", locale));
                    }
                    else
                    {
                        // Text columns are evaluated raw, and the format, when present, is applied
                        // by rawToText. A formatting failure becomes a DataSourceException.
                        object value = ChartDataImpl.convertSelect(node, tag.getDatasource(), select, stack, (string) null, locale);
                        try
                        {
                            if (tag.containsAttribute(formatKey))
                                value = net.obteren.util.StringTagFormatter.rawToText(value, tag.getAttribute(formatKey), locale);
                        }
                        catch (System.Exception ex)
                        {
                            java.lang.Exception exception = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                            if (exception == null)
                                throw;
                            throw new DataSourceException("process chart plot point", exception, 1);
                        }
                        ((List) values).add(value);
                    }
                }
                Double errUp = (Double) null;
                Double errDown = (Double) null;
                // The error bar keys use data index 1, whatever the number of data columns.
                string errUpKey = net.obteren.tags.BaseTag.indexProperty("graph{0}-data{1}-errup", index, 1);
                string errDownKey = net.obteren.tags.BaseTag.indexProperty("graph{0}-data{1}-errdown", index, 1);
                // Error bars are read only when both the up and the down attribute exist. They
                // always come from the data1 keys. A non-numeric or null result fails the Number
                // cast.
                if (tag.containsAttribute(errUpKey) && tag.containsAttribute(errDownKey))
                {
                    errUp = Double.valueOf(((Number) ChartDataImpl.convertSelect(node, tag.getDatasource(), tag.getAttribute(errUpKey), stack, "NUMBER", locale)).doubleValue());
                    errDown = Double.valueOf(((Number) ChartDataImpl.convertSelect(node, tag.getDatasource(), tag.getAttribute(errDownKey), stack, "NUMBER", locale)).doubleValue());
                }
                // A row whose first column evaluates to null makes no point at all. So does a
                // graph with no data columns.
                if (((List) values).size() > 0 && ((List) values).get(0) != null)
                {
                    // The new point copies the values and trims string columns, so the key
                    // comparison below sees trimmed text.
                    ChartDataImpl.ChartPlotPointImpl chartPlotPointImpl = new ChartDataImpl.ChartPlotPointImpl((List) values, errUp, errDown);
                    bool combined = false;
                    if (combineValues)
                    {
                        for (int pointIndex = 0; pointIndex < list.size(); ++pointIndex)
                        {
                            ChartDataImpl.ChartPlotPointImpl existing = (ChartDataImpl.ChartPlotPointImpl) list.get(pointIndex);
                            // Keys are compared with equals on column 0. For example, an existing
                            // point ["A", 2] and a new row ["A", 3] leave the existing column 1 as
                            // Double 5.0, and the new point is dropped.
                            if (existing.getObject(0) != null && Object.instancehelper_equals(existing.getObject(0), chartPlotPointImpl.getObject(0)))
                            {
                                combined = true;
                                // Rows that share the same first column have their column 1 values
                                // summed as doubles. A non-numeric column 1 makes getNumber throw
                                // IllegalArgumentException. Every earlier point with that key is
                                // updated, not only the first one.
                                existing.data[1] = (object) Double.valueOf(existing.getNumber(1).doubleValue() + chartPlotPointImpl.getNumber(1).doubleValue());
                            }
                        }
                    }
                    if (!combined)
                        list.add((object) chartPlotPointImpl);
                }
            }

            /// <summary>
            /// For each point, tries to convert every string column into a date or a number. A new
            /// list of converted points is returned only when every point has at least one string
            /// column and each converted point has the same column types as the first one.
            /// Otherwise the original list comes back unchanged.
            /// </summary>
            [Signature("(Ljava/util/List<Lnet/obteren/chart/ChartPlotPoint;>;Ljava/util/Locale;)Ljava/util/List<Lnet/obteren/chart/ChartPlotPoint;>;")]
            [LineNumberTable(new byte[] { 162, 236, 102, 126, 113, 99, 109, 106, 107, 107, 134, 233, 58, 232, 72, 164, 136, 98, 114, 169, 110, 190, 235, 60, 232, 71, 101, 150, 97 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            private List inferPointType(List points, Locale locale)
            {
                try
                {
                    java.util.ArrayList result = new java.util.ArrayList();
                    Iterator pointIterator = points.iterator();
                    while (pointIterator.hasNext())
                    {
                        ChartPlotPoint chartPlotPoint = (ChartPlotPoint) pointIterator.next();
                        java.util.ArrayList values = new java.util.ArrayList(chartPlotPoint.getLength());
                        int numInferred = 0;
                        for (int index = 0; index < chartPlotPoint.getLength(); ++index)
                        {
                            object target = chartPlotPoint.getObject(index);
                            // Only columns that getType reports as strings are converted. Numbers
                            // and other values are copied as they are.
                            if (chartPlotPoint.getType(index) == 2)
                            {
                                target = this.inferObjectType(target, locale);
                                ++numInferred;
                            }
                            ((List) values).add(target);
                        }
                        // If any point has no string column, the original list is returned as is.
                        // Points already converted into the result are then dropped, so inference
                        // is all or nothing per series.
                        if (numInferred == 0)
                            return points;
                        // The converted point keeps the original point's error bar values.
                        ChartDataImpl.ChartPlotPointImpl chartPlotPointImpl = new ChartDataImpl.ChartPlotPointImpl((List) values, chartPlotPoint.getErrUp(), chartPlotPoint.getErrDown());
                        ((List) result).add((object) chartPlotPointImpl);
                        for (int column = 0; column < chartPlotPointImpl.getLength(); ++column)
                        {
                            // Every point is checked against the first converted point, column by
                            // column. A type mismatch in any column aborts the whole inference
                            // through the catch below.
                            if (((ChartPlotPoint) ((List) result).get(0)).getType(column) != chartPlotPointImpl.getType(column))
                                throw new UnsupportedOperationException();
                        }
                    }
                    return result;
                }
                catch (UnsupportedOperationException)
                {
                    return points;
                }
            }

            /// <summary>
            /// Tries a date first and a number second, so text that both parsers accept becomes a
            /// date. Numbers are parsed with the given locale.
            /// </summary>
            [Signature("(Ljava/lang/Object;Ljava/util/Locale;)Ljava/lang/Object;")]
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 163, 24, 103, 100, 162, 109, 99, 130 })]
            private object inferObjectType(object target, Locale locale)
            {
                object parsedDate = net.obteren.util.datetime.IxriZa.tryParse(target);
                // tryParse hands back the same instance when it cannot parse. A reference
                // inequality therefore means a date was found.
                if (parsedDate != target)
                    return parsedDate;
                Number number = net.obteren.util.number.NumberUtils.tryParse(target.ToString(), locale);
                if (number != null)
                    return (object) number;
                // This is thrown when text is neither a date nor a number. inferPointType catches
                // it and returns the original points, so one unparseable value keeps the whole
                // series as text.
                throw new UnsupportedOperationException();
            }
        }
    }
}
