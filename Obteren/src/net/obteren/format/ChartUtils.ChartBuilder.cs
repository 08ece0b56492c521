/*
 * Builds the chart XML for a chart part from a template string and grouped chart data. It parses
 * the template, adjusts it for the template's Office version and copies in the chart and axis
 * titles. It then inserts one c:ser element per data series into each chart-type element, copying
 * per-series formatting kept in each ChartInfo's SeriesInfo list in order, with ChartInfo's
 * seriesOn cursor advancing after each series. If a positive point limit was set through
 * setMaxPointLimit before building, whole series are removed until the point count fits, and the
 * removal counts are returned with the document in a ChartBuilderResult.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.util;
using net.obteren.chart;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.tags;

namespace net.obteren.format
{
    public partial class ChartUtils : java.lang.Object
    {
        public partial class ChartBuilder : java.lang.Object
        {
			/// <summary>
			/// Runs the whole build against the chartXml field: parse, version fixup, data
			/// grouping, titles, series writing, then optional trimming. The ChartInfo list from
			/// getAllChartTypesAndSeries is read by graph index, so it has to line up one to one
			/// with the DataGraph array, or list.get fails for the later graphs.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Throws(new string[] {"net.windward.env.xml.TinyException", "java.io.IOException", "net.windward.env.DataSourceException"})]
			private ChartUtils.ChartBuilderResult buildInternal()
            {
                // chartXml is stored in the field, not a local, because applyMaxPointLimit and the
                // returned result both read it.
                chartXml = createDocument();
                // Must run before getGraphTypeFromChart below, which reads the same document and
                // so sees the adjusted markup.
                ChartUtils.fixupChartWithOlderVersions(templateOfficeVersion, chartXml);

				// The graph type read from the template decides how chartData is split into
				// DataGraph entries. Each entry is later paired with the chart-type element at the
				// same index.
				ChartUtils.DataGraph[] array = ChartUtils.buildDataGraphs(chartData, ChartUtils.getGraphTypeFromChart(chartXml, templateOfficeVersion));
                // Rows are synced across all graphs. Date-based tags get the second pass as well.
                ChartUtils.syncDataRows(array);
                if (tag.isDateBased())
                {
                    ChartUtils.syncDataRows2(array);
                }
                // One ChartInfo per chart-type element, each holding that element and the
                // template's per-series formatting for it.
                List list = ChartUtils.getAllChartTypesAndSeries(chartXml, array);
                // A null or empty title leaves the template's title text as it is.
                if (((chartData.getChartTitle() != null)) && (java.lang.String.instancehelper_length(chartData.getChartTitle()) > 0))
                {
                    // Only a rich-text title already in the template is updated. If the template
                    // has no c:title/c:tx/c:rich, no title is created.
                    TinyElement tinyElement = (TinyElement)chartXml.selectSingleNode("c", ChartUtils.CHART_NAMESPACE, "/c:chartSpace/c:chart/c:title/c:tx/c:rich");
                    if (tinyElement != null)
                    {
                        TRAP.trap();
                        TinyList tinyList = tinyElement.selectNodes("a", ChartUtils.DRAWING_MAIN_NAMESPACE, "//a:r");
                        int flag = 1;
                        Iterator iterator = tinyList.iterator();
                        while ((true))
                        {
                            if ((!iterator.hasNext() || flag == 0))
                            {
                                break;
                            }
                            flag = 0;
                            iterator.next();
                        }

                        // Only the a:t node returned for a:p/a:r/a:t gets the new text, so any
                        // further runs in the template title keep their old text.
                        tinyElement = (TinyElement)tinyElement.selectSingleNode("a", ChartUtils.DRAWING_MAIN_NAMESPACE, "./a:p/a:r/a:t");
                        if ((tinyElement) != null)
                        {
                            tinyElement.setText(chartData.getChartTitle());
                        }
                    }
                }
                // The X, Y and Z axis titles each go through updateOrCreateAxisTitle, with a
                // position letter passed per axis.
                ChartUtils.updateOrCreateAxisTitle(chartXml, chartData.getXAxisTitle(), 'b');
                ChartUtils.updateOrCreateAxisTitle(chartXml, chartData.getYAxisTitle(), 'l');
                ChartUtils.updateOrCreateAxisTitle(chartXml, chartData.getZAxisTitle(), 'r');
                // Running series number across all graphs, written to c:idx and c:order so they
                // are unique chart-wide. For example, graphs with 3 and 2 series get 0 to 2, then
                // 3 to 4.
                int num = 0;
                for (int graphIndex = 0; graphIndex < array.Length; graphIndex++)
                {
                    ChartUtils.DataGraph dataGraph = array[graphIndex];
                    ChartUtils.ChartInfo chartInfo = (ChartUtils.ChartInfo)list.get(graphIndex);
                    TinyElement tinyElement2 = ChartUtils.ChartInfo.getElementChart(chartInfo);
                    // A chart element whose local name has no ChartType mapping is skipped: none
                    // of its series are written and the running index does not advance.
                    ChartUtils.ChartType chartType = (ChartUtils.ChartType)ChartUtils.getGraphTypeToChartType().get(tinyElement2.getLocalName());
                    if (chartType == null)
                    {
                        continue;
                    }
                    TRAP.trap(java.lang.String.instancehelper_equals(tinyElement2.getLocalName(), ChartUtils.CHARTML_TYPE_AREA3D));
                    TRAP.trap(java.lang.String.instancehelper_equals(tinyElement2.getLocalName(), ChartUtils.CHARTML_TYPE_STOCK));
                    TRAP.trap(java.lang.String.instancehelper_equals(tinyElement2.getLocalName(), ChartUtils.CHARTML_TYPE_SURFACE3D));
                    TRAP.trap(java.lang.String.instancehelper_equals(tinyElement2.getLocalName(), ChartUtils.CHARTML_TYPE_SURFACE));
                    // Insertion point for new series. It counts the leading children that are
                    // either c:ser or named in prevDataElements, and stops at the first child that
                    // is neither. For example, with children barDir, grouping, varyColors, ser,
                    // dLbls and only the first three listed, num2 ends at 4, so new series go
                    // right before dLbls.
                    int num2 = 0;
                    TinyList tinyList2 = tinyElement2.selectNodes("c", ChartUtils.CHART_NAMESPACE, "./*");
                    Iterator iterator2 = tinyList2.iterator();
                    while ((iterator2.hasNext()))
                    {
                        TinyElement tinyElement3 = (TinyElement)iterator2.next();
                        if (!java.lang.String.instancehelper_equals(tinyElement3.getLocalName(), "ser"))
                        {
                            int flag = 0;
                            int index = 0;
                            while ((index < chartType.prevDataElements.Length))
                            {
                                if ((java.lang.String.instancehelper_equals(chartType.prevDataElements[index], tinyElement3.getLocalName())))
                                {
                                    flag = 1;
                                    break;
                                }
                                index++;
                            }
                            if (flag == 0)
                            {
                                break;
                            }
                        }
                        num2++;
                    }
                    // Each data series in this graph becomes one new c:ser element.
                    Iterator iterator3 = ChartUtils.DataGraph.getSeries(dataGraph).iterator();
                    while ((iterator3.hasNext()))
                    {
                        ChartUtils.DataSeries dataSeries = (ChartUtils.DataSeries)iterator3.next();
                        // Inserting at num2 and incrementing num2 after each series keeps the new
                        // series in data order.
                        TinyElement tinyElement4 = tinyElement2.insertElement(num2, ChartUtils.CHART_NAMESPACE, "c:ser");
                        tinyElement4.addElement(ChartUtils.CHART_NAMESPACE, "c:idx").addAttribute("val", java.lang.Integer.toString(num));
                        tinyElement4.addElement(ChartUtils.CHART_NAMESPACE, "c:order").addAttribute("val", java.lang.Integer.toString(num));
                        // A null series name is written as empty text rather than leaving out
                        // c:tx.
                        tinyElement4.addElement(ChartUtils.CHART_NAMESPACE, "c:tx").addElement(ChartUtils.CHART_NAMESPACE, "c:v").setText((ChartUtils.DataSeries.getSeriesName(dataSeries) != null) ? ChartUtils.DataSeries.getSeriesName(dataSeries) : "");
                        // Exploded chart types get a fixed explosion value of 25 on every series.
                        if (ChartTag.isExploded(dataGraph.getGraphFullType()))
                        {
                            tinyElement4.addElement(ChartUtils.CHART_NAMESPACE, "c:explosion").addAttribute("val", "25");
                        }
                        // seriesOn is this chart element's cursor into its template series
                        // formatting. Once the data has more series than the template, later
                        // series get no copied formatting. The only exception is line:standard,
                        // which then gets a marker with symbol none.
                        if ((ChartUtils.ChartInfo.getSeriesOn(chartInfo) < ChartUtils.ChartInfo.getSerInfoList(chartInfo).size()))
                        {
                            ChartUtils.SeriesInfo seriesInfo = (ChartUtils.SeriesInfo)ChartUtils.ChartInfo.getSerInfoList(chartInfo).get(ChartUtils.ChartInfo.getSeriesOn(chartInfo));
                            if (seriesInfo.xmlProps != null)
                            {
                                // The append order here (properties, marker, invert, data points,
                                // labels, extension list) sets the child order of the output
                                // c:ser, ahead of the error bars and data added further down.
                                tinyElement4.addElement(seriesInfo.xmlProps);
                            }
                            if (seriesInfo.xmlMarker != null)
                            {
                                tinyElement4.addElement(seriesInfo.xmlMarker);
                            }
                            if (seriesInfo.xmlInvert != null)
                            {
                                tinyElement4.addElement(seriesInfo.xmlInvert);
                            }
                            if (seriesInfo.xmlPoint != null)
                            {
                                Iterator iterator4 = seriesInfo.xmlPoint.iterator();
                                while (iterator4.hasNext())
                                {
                                    TinyElement tinyElement5 = (TinyElement)iterator4.next();
                                    tinyElement4.addElement(tinyElement5);
                                }
                            }
                            if (seriesInfo.xmlLabel != null)
                            {
                                tinyElement4.addElement(seriesInfo.xmlLabel);
                            }
                            if (seriesInfo.extLst != null)
                            {
                                tinyElement4.addElement(seriesInfo.extLst);
                            }
                        }
                        else
                        {
                            if ((java.lang.String.instancehelper_equals("line:standard", dataGraph.getGraphFullType())))
                            {
                                TinyElement tinyElement6 = tinyElement4.addElement(ChartUtils.CHART_NAMESPACE, "c:marker");
                                tinyElement6.addElement(ChartUtils.CHART_NAMESPACE, "c:symbol").addAttribute("val", "none");
                            }
                        }
                        // For xy:markers, the series' c:spPr/a:ln is found or created and given
                        // a:noFill, so no line is drawn and only markers show. Existing nodes are
                        // reused, so template formatting is not duplicated.
                        if ((java.lang.String.instancehelper_equals("xy:markers", dataGraph.getGraphFullType())))
                        {
                            TinyElement tinyElement7 = (TinyElement)tinyElement4.selectSingleNode("c", ChartUtils.CHART_NAMESPACE, "c:spPr");
                            if (tinyElement7 == null)
                            {
                                tinyElement7 = tinyElement4.addElement(ChartUtils.CHART_NAMESPACE, "c:spPr");
                            }
                            TinyElement tinyElement8 = (TinyElement)tinyElement7.selectSingleNode("a", ChartUtils.DRAWING_MAIN_NAMESPACE, "a:ln");
                            if (tinyElement8 == null)
                            {
                                tinyElement8 = tinyElement7.addElement(ChartUtils.DRAWING_MAIN_NAMESPACE, "a:ln");
                            }
                            TinyElement tinyElement9 = (TinyElement)tinyElement8.selectSingleNode("a", ChartUtils.DRAWING_MAIN_NAMESPACE, "a:noFill");
                            if (tinyElement9 == null)
                            {
                                tinyElement8.addElement(ChartUtils.DRAWING_MAIN_NAMESPACE, "a:noFill");
                            }
                        }
                        // For marker-off types, a series with no marker of its own gets symbol
                        // none, but only when the chart element itself has a c:marker with val 0.
                        if ((ChartTag.isMarkersOffType(dataGraph.getGraphBaseType(), dataGraph.getGraphSubtype())))
                        {
                            TinyElement tinyElement6 = (TinyElement)tinyElement4.selectSingleNode("c", ChartUtils.CHART_NAMESPACE, "c:marker");
                            if (tinyElement6 == null)
                            {
                                TinyElement tinyElement10 = (TinyElement)tinyElement2.selectSingleNode("c", ChartUtils.CHART_NAMESPACE, "c:marker");
                                if ((tinyElement10 != null && (java.lang.String.instancehelper_equals(tinyElement10.getAttribute("val"), "0"))))
                                {
                                    tinyElement6 = tinyElement4.addElement(ChartUtils.CHART_NAMESPACE, "c:marker");
                                    tinyElement6.addElement(ChartUtils.CHART_NAMESPACE, "c:symbol").addAttribute("val", "none");
                                }
                            }
                        }
                        // Error bars are written for both directions with custom literal values.
                        // Plus values come from getErrUps and minus values from getErrDowns, each
                        // with a ptCount equal to its array length and point indexes 0 to n-1. For
                        // example, ups of 1.5 and 2.0 give ptCount 2 with points idx 0 = 1.5 and
                        // idx 1 = 2.0.
                        if (dataSeries.hasErrorBars())
                        {
                            TinyElement tinyElement11 = tinyElement4.addElement(ChartUtils.CHART_NAMESPACE, "c:errBars");
                            tinyElement11.addElement(ChartUtils.CHART_NAMESPACE, "c:errBarType").addAttribute("val", "both");
                            tinyElement11.addElement(ChartUtils.CHART_NAMESPACE, "c:errValType").addAttribute("val", "cust");
                            tinyElement11.addElement(ChartUtils.CHART_NAMESPACE, "c:noEndCap").addAttribute("val", "0");
                            TinyElement tinyElement12 = tinyElement11.addElement(ChartUtils.CHART_NAMESPACE, "c:plus").addElement(ChartUtils.CHART_NAMESPACE, "c:numLit");
                            tinyElement12.addElement(ChartUtils.CHART_NAMESPACE, "c:formatCode").setText("General");
                            double[] array2 = dataSeries.getErrUps();
                            tinyElement12.addElement(ChartUtils.CHART_NAMESPACE, "c:ptCount").addAttribute("val", java.lang.String.instancehelper_concat("", "" + array2.Length));
                            int num4 = 0;
                            while (num4 < array2.Length)
                            {
                                TinyElement tinyElement13 = tinyElement12.addElement(ChartUtils.CHART_NAMESPACE, "c:pt");
                                tinyElement13.addAttribute("idx", java.lang.String.instancehelper_concat("", "" + num4));
                                tinyElement13.addElement(ChartUtils.CHART_NAMESPACE, "c:v").setText(new java.lang.StringBuilder().append("").append(array2[num4]).toString());
                                num4++;
                            }
                            TinyElement tinyElement14 = tinyElement11.addElement(ChartUtils.CHART_NAMESPACE, "c:minus").addElement(ChartUtils.CHART_NAMESPACE, "c:numLit");
                            tinyElement14.addElement(ChartUtils.CHART_NAMESPACE, "c:formatCode").setText("General");
                            double[] array3 = dataSeries.getErrDowns();
                            tinyElement14.addElement(ChartUtils.CHART_NAMESPACE, "c:ptCount").addAttribute("val", java.lang.String.instancehelper_concat("", "" + array3.Length));
                            int num5 = 0;
                            while (num5 < array3.Length)
                            {
                                TinyElement tinyElement15 = tinyElement14.addElement(ChartUtils.CHART_NAMESPACE, "c:pt");
                                tinyElement15.addAttribute("idx", java.lang.String.instancehelper_concat("", "" + num5));
                                tinyElement15.addElement(ChartUtils.CHART_NAMESPACE, "c:v").setText(new java.lang.StringBuilder().append("").append(array3[num5]).toString());
                                num5++;
                            }
                        }
                        // Each metadata column j becomes one child of the series, named by
                        // chartType.axisData[j]. Columns with null metadata are skipped, so
                        // axisData must have an entry for every index below getNumMeta.
                        for (int j = 0; j < ChartUtils.DataGraph.getNumMeta(dataGraph); j++)
                        {
                            ChartColumnMetaData chartColumnMetaData = dataGraph.meta[j];
                            if (chartColumnMetaData != null)
                            {
                                TinyElement tinyElement16 = tinyElement4.addElement(ChartUtils.CHART_NAMESPACE, chartType.axisData[j]);
                                TinyElement tinyElement17;
                                // Data types 0 and 2 are written as string literals. Type 3 is
                                // numeric with format m/d/yyyy, and type 1 is numeric with format
                                // General. Any other type throws RuntimeException and aborts the
                                // whole build.
                                switch (chartColumnMetaData.getDataType())
                                {
                                    case 0:
                                    case 2:
                                        TRAP.trap(chartColumnMetaData.getDataType() == 0);
                                        tinyElement17 = tinyElement16.addElement(ChartUtils.CHART_NAMESPACE, "c:strLit");
                                        break;
                                    case 3:
                                        tinyElement17 = tinyElement16.addElement(ChartUtils.CHART_NAMESPACE, "c:numLit");
                                        tinyElement17.addElement(ChartUtils.CHART_NAMESPACE, "c:formatCode").setText("m/d/yyyy");
                                        break;
                                    case 1:
                                        tinyElement17 = tinyElement16.addElement(ChartUtils.CHART_NAMESPACE, "c:numLit");
                                        tinyElement17.addElement(ChartUtils.CHART_NAMESPACE, "c:formatCode").setText("General");
                                        break;
                                    default:
                                        string s = new java.lang.StringBuilder().append("unknown data type ").append(chartColumnMetaData.getDataType()).toString();
                                        throw new RuntimeException(s);
                                }
                                // ptCount is the total row count, and every row emits a c:pt, so
                                // indexes are never skipped.
                                int num6 = dataSeries.getNumAllRows();
                                tinyElement17.addElement(ChartUtils.CHART_NAMESPACE, "c:ptCount").addAttribute("val", java.lang.Integer.toString(num6));
                                for (int num5 = 0; num5 < dataSeries.getNumAllRows(); num5++)
                                {
                                    ChartUtils.DataRow dataRow = dataSeries.getRow(num5);
                                    string text = ChartUtils.DataRow.getColumnValues(dataRow)[j];
                                    // A null cell is written as #N/A instead of being left out.
                                    // For example, values 4, null, 7 give points 0 = 4, 1 = #N/A,
                                    // 2 = 7.
                                    if (text != null)
                                    {
                                        TinyElement tinyElement18 = tinyElement17.addElement(ChartUtils.CHART_NAMESPACE, "c:pt").addAttribute("idx", java.lang.Integer.toString(num5));
                                        tinyElement18.addElement(ChartUtils.CHART_NAMESPACE, "c:v").setText(text);
                                    }
                                    else
                                    {
                                        TinyElement tinyElement19 = tinyElement17.addElement(ChartUtils.CHART_NAMESPACE, "c:pt").addAttribute("idx", java.lang.Integer.toString(num5));
                                        tinyElement19.addElement(ChartUtils.CHART_NAMESPACE, "c:v").setText("#N/A");
                                    }
                                }
                            }
                        }
                        // A template series' own c:smooth is copied when present. Otherwise line
                        // and xy series get smooth 0. Series beyond the template's list are
                        // handled by the next block.
                        if ((ChartUtils.ChartInfo.getSeriesOn(chartInfo) < ChartUtils.ChartInfo.getSerInfoList(chartInfo).size()))
                        {
                            ChartUtils.SeriesInfo seriesInfo = (ChartUtils.SeriesInfo)ChartUtils.ChartInfo.getSerInfoList(chartInfo).get(ChartUtils.ChartInfo.getSeriesOn(chartInfo));
                            if (seriesInfo.xmlSmooth != null)
                            {
                                tinyElement4.addElement(seriesInfo.xmlSmooth);
                            }
                            else
                            {
                                string text2 = dataGraph.getGraphBaseType();
                                if ((java.lang.String.instancehelper_equals("line", text2) || java.lang.String.instancehelper_equals("xy", text2)))
                                {
                                    tinyElement4.addElement(ChartUtils.CHART_NAMESPACE, "c:smooth").addAttribute("val", "0");
                                }
                            }
                        }
                        // A line or xy series still without c:smooth gets smooth 0, but only when
                        // the chart element carries c:smooth with val 0.
                        if ((java.lang.String.instancehelper_equals("line", dataGraph.getGraphBaseType()) || java.lang.String.instancehelper_equals("xy", dataGraph.getGraphBaseType())))
                        {
                            TinyElement tinyElement20 = (TinyElement)tinyElement4.selectSingleNode("c", ChartUtils.CHART_NAMESPACE, "c:smooth");
                            if (tinyElement20 == null)
                            {
                                TinyElement tinyElement10 = (TinyElement)tinyElement2.selectSingleNode("c", ChartUtils.CHART_NAMESPACE, "c:smooth");
                                if ((tinyElement10 != null && (java.lang.String.instancehelper_equals(tinyElement10.getAttribute("val"), "0"))))
                                {
                                    tinyElement4.addElement(ChartUtils.CHART_NAMESPACE, "c:smooth").addAttribute("val", "0");
                                }
                            }
                        }
                        // For xy, the series ends up with a c:smooth whose val comes from
                        // isSmoothScatter, replacing any value copied or added above.
                        if ((java.lang.String.instancehelper_equals("xy", dataGraph.getGraphBaseType())))
                        {
                            TinyElement tinyElement20 = (TinyElement)tinyElement4.selectSingleNode("c", ChartUtils.CHART_NAMESPACE, "c:smooth");
                            if (tinyElement20 == null)
                            {
                                tinyElement20 = tinyElement4.addElement(ChartUtils.CHART_NAMESPACE, "c:smooth");
                            }
                            if (tinyElement20.containsAttribute("val"))
                            {
                                tinyElement20.removeAttribute("val");
                            }
                            if (ChartTag.isSmoothScatter(dataGraph.getGraphBaseType(), dataGraph.getGraphSubtype()))
                            {
                                tinyElement20.addAttribute("val", "1");
                            }
                            else
                            {
                                tinyElement20.addAttribute("val", "0");
                            }
                        }
                        // Advance the insertion point, the chart-wide series index and this chart
                        // element's template cursor together, so the next series is placed,
                        // numbered and formatted consistently.
                        num2++;
                        num++;
                        ChartUtils.ChartInfo.incrementSeriesOn(chartInfo);
                    }
                }
                // A zero or negative limit means no trimming. totalSeriesRemoved and
                // totalPointsRemoved then keep whatever values the fields already hold.
                if ((maxPointLimit > 0))
                {
                    applyMaxPointLimit();
                }
                return new ChartUtils.ChartBuilderResult(chartXml, totalSeriesRemoved, totalPointsRemoved);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [Throws(new string[]{"net.windward.env.xml.TinyException", "java.io.IOException"})]
            [LineNumberTable(1817)]
			private TinyDocument createDocument()
            {
                // The template string is encoded as UTF-8 bytes so TinyDocument can load it from a
                // stream.
                ByteArrayInputStream inputstream = new ByteArrayInputStream(java.lang.String.instancehelper_getBytes(chartXmlString, "UTF8"));
                return TinyDocument.load(inputstream);
            }

            /// <summary>
            /// Walks chartXml depth first with an explicit stack and files every c:pt under the
            /// c:ser last popped, counting them all. This includes error-bar and data points alike.
            /// Because a series' descendants are all popped before any node pushed earlier, each
            /// point lands under its own series. Whole series are then removed until the total fits
            /// maxPointLimit, and the removals are added to totalSeriesRemoved and
            /// totalPointsRemoved.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
			[Throws(new string[] {"net.windward.env.xml.TinyException"})]
			private void applyMaxPointLimit()
            {
                Stack stack = new Stack();
                HashMap hashMap = new HashMap();
                int num = 0;
                ((Vector)stack).add(chartXml.getRootElement());
                TinyNode tinyNode = null;
                while ((!((Vector)stack).isEmpty()))
                {
                    TinyNode tinyNode2 = (TinyNode)stack.pop();
                    if ((java.lang.String.instancehelper_equals(tinyNode2.getLocalName(), "ser")))
                    {
                        tinyNode = tinyNode2;
                    }
                    Iterator iterator = tinyNode2.children().iterator();
                    while ((iterator.hasNext()))
                    {
                        TinyNode tinyNode3 = (TinyNode)iterator.next();
                        if ((java.lang.String.instancehelper_equals(tinyNode3.getLocalName(), "pt")))
                        {
                            List arrayList = (List)hashMap.get(tinyNode);
							
							if ((arrayList == null))
                            {
                                arrayList = new ArrayList();
                                hashMap.put(tinyNode, arrayList);
                            }
							arrayList.add(tinyNode3);
									
                            num++;
                        }
                        else
                        {
                            // Only non-pt children are pushed, so the walk never descends into
                            // point elements.
                            stack.add(tinyNode3);
                        }
                    }
                }
                // num2 is the excess over the limit. With none, the document is left untouched.
                int num2 = num - maxPointLimit;
                if ((num2 <= 0))
                {
                    return;
                }
                // Series are removed in HashMap key order, which is not document order, so the
                // series that drop out are not necessarily the last ones. Each removal takes a
                // whole series, and the loop stops once the excess is covered. For example, with
                // limit 100 and 130 points, removing a 40-point series first leaves excess -10 and
                // stops, with 1 series and 40 points counted as removed.
                ArrayList arrayList2 = new ArrayList((Collection)hashMap.keySet());
                int i = 0;
                while (i < arrayList2.size())
                {
                    TinyNode tinyNode4 = (TinyNode)arrayList2.get(i);
                    List arrayList3 = (List)hashMap.get(tinyNode4);
                    tinyNode4.remove();
                    num2 -= arrayList3.size();
                    totalSeriesRemoved++;
                    totalPointsRemoved += arrayList3.size();
                    if ((num2 <= 0))
                    {
                        break;
                    }
                    i++;
                }
            }

            /// <summary>
            /// Returns this so the call can be chained. It has to be called before building, since
            /// buildInternal reads maxPointLimit only at its end.
            /// </summary>
            public virtual ChartUtils.ChartBuilder setMaxPointLimit(int maxPointLimit)
            {
                this.maxPointLimit = maxPointLimit;
                return this;
            }
        }

        /// <summary>
        /// Carries the built document and the number of series and points dropped by the point
        /// limit. It is set once in the constructor, and the property setters are private.
        /// </summary>
        public class ChartBuilderResult : java.lang.Object
        {
            internal TinyDocument documentValue;

            internal int totalSeriesRemovedValue;

            internal int totalPointsRemovedValue;

			[MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[]
            {
                164, 240, 104, 103, 103, 103
            })]
            public ChartBuilderResult(TinyDocument document, int totalSeriesRemoved, int totalPointsRemoved)
            {
                documentValue = document;
                totalSeriesRemovedValue = totalSeriesRemoved;
                totalPointsRemovedValue = totalPointsRemoved;
            }

            [Modifiers(Modifiers.Public | Modifiers.Final)]
            public TinyDocument document
            {
                [HideFromJava]
                get
                {
                    return documentValue;
                }
                [HideFromJava]
                private set
                {
                    documentValue = value;
                }
            }

            [Modifiers(Modifiers.Public | Modifiers.Final)]
            public int totalSeriesRemoved
            {
                [HideFromJava]
                get
                {
                    return totalSeriesRemovedValue;
                }
                [HideFromJava]
                private set
                {
                    totalSeriesRemovedValue = value;
                }
            }

            [Modifiers(Modifiers.Public | Modifiers.Final)]
            public int totalPointsRemoved
            {
                [HideFromJava]
                get
                {
                    return totalPointsRemovedValue;
                }
                [HideFromJava]
                private set
                {
                    totalPointsRemovedValue = value;
                }
            }
        }

        /// <summary>
        /// Per chart-type element state used while writing series. It holds that element, the
        /// template's SeriesInfo list in order, and seriesOn, the index of the next SeriesInfo to
        /// apply.
        /// </summary>
        [InnerClass((string) null, Modifiers.Private | Modifiers.Static)]
        internal class ChartInfo : java.lang.Object
        {
            private TinyElement elementChart;

            [Signature("Ljava/util/List<Lnet/windward/format/ChartUtils$SeriesInfo;>;")]
            private List serInfoList;

            private int seriesOn;

            /// <summary>
            /// The extra access parameter only selects this constructor, which forwards to the
            /// private one.
            /// </summary>
            [LineNumberTable((ushort) 492), MethodImpl(MethodImplOptions.NoInlining), Modifiers(Modifiers.Synthetic)]
            internal ChartInfo(TinyElement elementChart, ChartUtils.SyntheticAccess access)
                : this(elementChart)
            {
            }

            /// <summary>
            /// Assigns the chart element and returns the value just assigned.
            /// </summary>
            [Modifiers(Modifiers.Static | Modifiers.Synthetic),
             LineNumberTable((ushort) 492)]
            internal static TinyElement setElementChart(ChartInfo chartInfo, TinyElement elementChart)
            {
                chartInfo.elementChart = elementChart;
                return elementChart;
            }

            [Modifiers(Modifiers.Static | Modifiers.Synthetic), LineNumberTable((ushort) 492)]
            internal static TinyElement getElementChart(ChartInfo chartInfo)
            {
                return chartInfo.elementChart;
            }

            [Modifiers(Modifiers.Static | Modifiers.Synthetic),
             LineNumberTable((ushort) 492)]
            internal static List getSerInfoList(ChartInfo chartInfo)
            {
                return chartInfo.serInfoList;
            }

            [Modifiers(Modifiers.Static | Modifiers.Synthetic), LineNumberTable((ushort) 492)]
            internal static int getSeriesOn(ChartInfo chartInfo)
            {
                return chartInfo.seriesOn;
            }

            /// <summary>
            /// Post-increment: the return value is the index before the increment, so seriesOn
            /// moves forward by one per written series.
            /// </summary>
            [Modifiers(Modifiers.Static | Modifiers.Synthetic),
             LineNumberTable((ushort) 492)]
            internal static int incrementSeriesOn(ChartInfo chartInfo)
            {
                return chartInfo.seriesOn++;
            }

            /// <summary>
            /// Starts with an empty SeriesInfo list and seriesOn at 0, so no template formatting
            /// applies until the list is filled.
            /// </summary>
            [LineNumberTable(new byte[]
             {
                 161, 134, 104, 103, 107
             }), MethodImpl(MethodImplOptions.NoInlining)]
            private ChartInfo(TinyElement elementChart)
            {
                this.elementChart = elementChart;
                serInfoList = new ArrayList();
            }
        }

        /// <summary>
        /// Read-only record pairing a ChartML element with an index and a name, all set once
        /// through the constructor.
        /// </summary>
        public class ChartMLElementAndIndex : java.lang.Object
        {
            private int index;

            private string @name;

            private TinyElement element;

            public virtual TinyElement getElement()
            {
                return element;
            }

            public virtual int getIndex()
            {
                return index;
            }

            public virtual string getName()
            {
                return @name;
            }

            /// <summary>
            /// The extra access parameter only selects this constructor, which forwards to the
            /// private one.
            /// </summary>
            [Modifiers(Modifiers.Synthetic),
             LineNumberTable((ushort) 3460),
             MethodImpl(MethodImplOptions.NoInlining)]
            internal ChartMLElementAndIndex(int index, string name, TinyElement element, ChartUtils.SyntheticAccess access)
                : this(index, name, element)
            {
            }

            [LineNumberTable(new byte[]
            {
                173, 23, 104, 103, 103, 103
            }), MethodImpl(MethodImplOptions.NoInlining)]
            private ChartMLElementAndIndex(int index, string name, TinyElement element)
            {
                this.index = index;
                this.name = name;
                this.element = element;
            }
        }

        /// <summary>
        /// Read-only mapping from a chart tag type to its ChartML element name, its subtype element
        /// name, and a map from tag subtypes to ChartML subtype values.
        /// </summary>
        [InnerClass((string) null, Modifiers.Private | Modifiers.Static)]
        internal class ChartTagToChartmlTypeMappingInfo : java.lang.Object
        {
            private string chartmlElement;

            private string chartmlSubtypeElement;

            private Map chartTagToChartmlSubtypeMap;

            public virtual string getChartmlElement()
            {
                return chartmlElement;
            }

            public virtual string getChartmlSubtypeElement()
            {
                return chartmlSubtypeElement;
            }

            public virtual Map getChartTagToChartmlSubtypeMap()
            {
                return chartTagToChartmlSubtypeMap;
            }

            /// <summary>
            /// The extra access parameter only selects this constructor, which forwards to the
            /// private one.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable((ushort) 414), Modifiers(Modifiers.Synthetic)]
            internal ChartTagToChartmlTypeMappingInfo(string chartmlElement, string chartmlSubtypeElement, Map chartTagToChartmlSubtypeMap, ChartUtils.SyntheticAccess access)
                : this(chartmlElement, chartmlSubtypeElement, chartTagToChartmlSubtypeMap)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining),
             LineNumberTable(new byte[]
             {
                 161, 59, 104, 103, 103, 103
             })]
            private ChartTagToChartmlTypeMappingInfo(string chartmlElement, string chartmlSubtypeElement, Map chartTagToChartmlSubtypeMap)
            {
                this.chartmlElement = chartmlElement;
                this.chartmlSubtypeElement = chartmlSubtypeElement;
                this.chartTagToChartmlSubtypeMap = chartTagToChartmlSubtypeMap;
            }
        }
    }
}
