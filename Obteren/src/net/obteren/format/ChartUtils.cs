/*
 * Builds a chart tag from chart XML in the DrawingML chart namespace. getCombinedTag copies an
 * existing tag, parses the XML and writes style, title, legend, area, axis and per-graph
 * attributes onto the copy; attributes it never writes keep their copied values. Chart-level
 * layout flags are gathered into one semicolon-separated layout-chart string, while formatting
 * goes into separate format-* attributes built by getTextProperties and getAreaProperties. Each
 * chart element under the plot area is paired in order with a group of compatible graph numbers,
 * and every number in a group gets the same settings. Smaller helpers classify chart elements by
 * local name, read one attribute, map a tag type to a chart element name and set an axis title.
 */
using System.Text;
using java.io;
using java.lang;
using java.util;
using net.obteren.env;
using net.obteren.tags;

#pragma warning disable 1591

namespace net.obteren.format {

    public partial class ChartUtils {

        // Returns chart tag, given existing/original chart tag (copied, not modified) and the desired xml for
        // the chart (which is usually also the chart, but with changes in <ser> and <dPt> nodes).
        // This allows as much of the existing workbook tag to be preserved as possible (and replace only the
        // stuff that actually changes).
        // Needed mostly for styles.
        public static ChartTag getCombinedTag(global::net.obteren.document.DocHeader hdr, ChartTag tag, string xmlChart) {
            // Every attribute write below goes to this copy, and the copy is what the method
            // returns.
            tag = tag.duplicate(1, 0);
            // The XML string is loaded through a stream of its UTF-8 bytes, and every query below
            // runs against this single document.
            global::net.obteren.env.xml.TinyDocument doc = global::net.obteren.env.xml.TinyDocument.load(new ByteArrayInputStream(Encoding.UTF8.GetBytes(xmlChart)));

            // A style value directly under chartSpace wins, and the fallback below is read only
            // when that element or its val attribute is missing.
            global::net.obteren.env.xml.TinyElement node = (global::net.obteren.env.xml.TinyElement)doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:style");
            if (node != null && node.containsAttribute("val")) {
                tag.getAttributes().put("style", node.getAttribute("val"));
            }
            else {
                // Second try: the style inside mc:AlternateContent/mc:Fallback, with the mc prefix
                // bound to ALT_CONTEXT_NAMESPACE. If neither place has a val, style keeps whatever
                // the copied tag held.
                node = (global::net.obteren.env.xml.TinyElement)doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace");
                node = (global::net.obteren.env.xml.TinyElement)node.selectSingleNode("mc", ALT_CONTEXT_NAMESPACE, "./mc:AlternateContent/mc:Fallback");
                if (node != null) {
                    node = (global::net.obteren.env.xml.TinyElement)node.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:style");
                    if (node != null && node.containsAttribute("val")) {
                        tag.getAttributes().put("style", node.getAttribute("val"));
                    }
                }
            }

            // Title text comes from c:tx. An empty run text leaves chart-title as copied, but
            // format-title is still read from the rich text.
            node = (global::net.obteren.env.xml.TinyElement)doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:chart/c:title/c:tx");
            if (node != null) {
                string text = getRunText(node);
                if (text.Length > 0)
                    tag.getAttributes().put("chart-title", text);

                // The search is now relative to the tx element, so c:rich is looked for as its
                // direct child.
                node = (global::net.obteren.env.xml.TinyElement)node.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:rich");
                if (node != null) {
                    string text2 = getTextProperties(hdr, node);
                    if (text2 != null && text2.Length > 0)
                        tag.getAttributes().put("format-title", text2);
                }
            } else if (doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:chart/c:title") != null) {
                // A title with no tx takes its text from series names across every chart type (the
                // * step). No series gives the literal "Chart Title", exactly one gives that
                // series' cached name, and two or more leave chart-title as copied.
                global::net.obteren.env.xml.TinyList seriesNames = doc.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:chart/c:plotArea/*/c:ser/c:tx/c:v");
                if (seriesNames.size() == 0)
                    tag.getAttributes().put("chart-title", "Chart Title");
                else if (seriesNames.size() == 1) {
                    node = (global::net.obteren.env.xml.TinyElement)seriesNames.iterator().next();
                    tag.getAttributes().put("chart-title", node.getText());
                }
            }

            // Collects layout flags as "key:value;" pairs. For example, a title whose overlay
            // onOffAttribute reads as on, no legendPos, and a plot area with noFill gives
            // "title:centered;legend:none;plot-area:hide;".
            StringBuffer stringBuffer = new StringBuffer();
            node = (global::net.obteren.env.xml.TinyElement)doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:chart/c:title");
            if (node == null)
                stringBuffer.append("title:none;");
            else {
                // A title with no c:overlay keeps val false, so it is laid out as "title:above;".
                global::net.obteren.env.xml.TinyElement ndovr = (global::net.obteren.env.xml.TinyElement)node.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:overlay");
                bool val = false;
                if (ndovr != null)
                    val = onOffAttribute(ndovr.getAttribute("val"), true);
                if (val)
                    stringBuffer.append("title:centered;");
                else
                    stringBuffer.append("title:above;");
            }

            // Only a position found in allLegendPos adds a legend flag; an unknown value adds none
            // but still lets format-legend be read. A missing legendPos or val gives
            // "legend:none;" even if c:legend exists, and then its txPr is not read.
            node = (global::net.obteren.env.xml.TinyElement)doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:chart/c:legend/c:legendPos");
            if (node != null && node.containsAttribute("val")) {
                string val2 = node.getAttribute("val");
                if (allLegendPos.containsKey(val2))
                    stringBuffer.append("legend:").append(allLegendPos.get(val2)).append(';');
                node = (global::net.obteren.env.xml.TinyElement)doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:chart/c:legend/c:txPr");
                if (node != null) {
                    string text2 = getTextProperties(hdr, node);
                    if (text2 != null && text2.Length > 0)
                        tag.getAttributes().put("format-legend", text2);
                }
            }
            else
                stringBuffer.append("legend:none;");

            // With no chartSpace spPr a fixed black border is written. With an spPr whose
            // properties come back empty, format-background keeps the copied value.
            node = (global::net.obteren.env.xml.TinyElement)doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:spPr");
            if (node != null) {
                string text2 = getAreaProperties(hdr, node);
                if (text2 != null && text2.Length > 0)
                    tag.getAttributes().put("format-background", text2);
            } else
                tag.getAttributes().put("format-background", "line-color:0x000000;line-width:15;");

            // A noFill plot area adds the hide flag, but its area properties are still read. This
            // differs from the floor and back wall, where noFill skips them.
            node = (global::net.obteren.env.xml.TinyElement)doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:chart/c:plotArea/c:spPr");
            if (node != null) {
                if (node.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "./a:noFill") != null)
                    stringBuffer.append("plot-area:hide;");
                string text2 = getAreaProperties(hdr, node);
                if (text2 != null && text2.Length > 0)
                    tag.getAttributes().put("format-plot", text2);
            }

            node = (global::net.obteren.env.xml.TinyElement)doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:chart/c:floor/c:spPr");
            if (node != null) {
                if (node.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "./a:noFill") != null)
                    stringBuffer.append("chart-floor:hide;");
                else {
                    string text2 = getAreaProperties(hdr, node);
                    if (text2 != null && text2.Length > 0)
                        tag.getAttributes().put("format-floor", text2);
                }
            }

            TRAP.trap(stringBuffer.toString().Contains("chart-floor"));

            node = (global::net.obteren.env.xml.TinyElement)doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:chart/c:backWall/c:spPr");
            if (node != null) {
                if (node.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "./a:noFill") != null)
                    stringBuffer.append("chart-wall:hide;");
                else {
                    string text2 = getAreaProperties(hdr, node);
                    if (text2 != null && text2.Length > 0)
                        tag.getAttributes().put("format-wall", text2);
                }
            }

            TRAP.trap(stringBuffer.toString().Contains("chart-wall"));

            // wrap up chart properties.
            if (stringBuffer.length() > 0)
                tag.getAttributes().put("layout-chart", stringBuffer.toString());

            // Axes are matched by position: bottom to index 0, left to 1, right to 2. Only the
            // first axis per position is used, and an axis at position t matches none of these
            // queries.
            node = (global::net.obteren.env.xml.TinyElement)doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:chart/c:plotArea/*[(name() = 'c:catAx' or name() = 'c:dateAx' or name() = 'c:valAx') and (./c:axPos/@val ='b')]");
            if (node != null)
                calcAxis(hdr, tag, node, 0);
            node = (global::net.obteren.env.xml.TinyElement)doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:chart/c:plotArea/*[(name() = 'c:catAx' or name() = 'c:dateAx' or name() = 'c:valAx') and (./c:axPos/@val ='l')]");
            if (node != null)
                calcAxis(hdr, tag, node, 1);
            node = (global::net.obteren.env.xml.TinyElement)doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:chart/c:plotArea/*[(name() = 'c:catAx' or name() = 'c:dateAx' or name() = 'c:valAx') and (./c:axPos/@val ='r')]");
            if (node != null)
                calcAxis(hdr, tag, node, 2);

            // Chart elements are plotArea children whose qualified name contains "Chart", such as
            // c:barChart. Axes and spPr are excluded.
            global::net.obteren.env.xml.TinyList xchartsList = doc.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:chart/c:plotArea/*[contains(name(), 'Chart')]");
            // The graph groups come from the tag, and rearrangeGroups reorders them against the
            // XML list so both iterators below advance in step.
            LinkedList linkedList = ChartTag.compatibleGraphGroups(tag);
            rearrangeGroups(linkedList, xchartsList, tag);
            Iterator iterator = linkedList.iterator();
            Iterator iterator2 = xchartsList.iterator();

            // Groups and chart elements are paired by position, and the loop stops at the shorter
            // list. Extra chart elements or groups receive nothing.
            while (iterator2.hasNext() && iterator.hasNext()) {
                LinkedList groupNums = (LinkedList)iterator.next();
                global::net.obteren.env.xml.TinyElement chartXml = (global::net.obteren.env.xml.TinyElement)iterator2.next();

                // Every graph number in this group gets identical settings, all read from the same
                // chartXml.
                Iterator iterator3 = groupNums.iterator();
                while (iterator3.hasNext()) {
                    Integer groupNum = (Integer)iterator3.next();
                    // Data-label position and number format are judged only on the first c:ser of
                    // the chart element.
                    node = (global::net.obteren.env.xml.TinyElement)chartXml.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:ser");
                    if (node != null) {
                        // The default label location is looked up by local name, for example
                        // "barChart". It is passed to both position reads below.
                        string defLabelLoc = (string)labelDefaults.get(chartXml.getLocalName());
                        // Despite their names, posSeries and numFmtSeries are read at the
                        // chart-element level. They serve only as fallbacks for the first series'
                        // own values.
                        string posSeries = getDataLabelPosition(chartXml, defLabelLoc);
                        string numFmtSeries = getDataLabelFormat(chartXml);

                        // The series' own position is used when it has one and it reads as
                        // non-empty. Otherwise the chart-level value is used, and if both are
                        // empty no data-label-option is written.
                        if (!hasDataLabelPosition(node)) {
                            if (posSeries.Length != 0)
                                tag.getAttributes().put(BaseTag.indexProperty("graph{0}-data-label-option", groupNum.intValue()), posSeries);
                        }
                        else {
                            string pos = getDataLabelPosition(node, defLabelLoc);
                            if (pos.Length != 0)
                                tag.getAttributes().put(BaseTag.indexProperty("graph{0}-data-label-option", groupNum.intValue()), pos);
                            else if (posSeries.Length != 0) {
                                tag.getAttributes().put(BaseTag.indexProperty("graph{0}-data-label-option", groupNum.intValue()), posSeries);
                            } 
                        }

                        // Number format uses the same precedence: the first series' format, then
                        // the chart-level one, otherwise nothing.
                        string numFmt = getDataLabelFormat(node);
                        if (numFmt.Length != 0) {
                            tag.getAttributes().put(BaseTag.indexProperty("graph{0}-data-label-number", groupNum.intValue()), numFmt);
                        }
                        else if (numFmtSeries != null && numFmtSeries.Length > 0) {
                            tag.getAttributes().put(BaseTag.indexProperty("graph{0}-data-label-number", groupNum.intValue()), numFmtSeries);
                        }

                        // This path returns the first txPr in document order under any series'
                        // dLbls. The chart-level dLbls txPr is read only when no series has one.
                        node = (global::net.obteren.env.xml.TinyElement)chartXml.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:ser/c:dLbls/c:txPr");
                        if (node != null) {
                            string txtPr = getTextProperties(hdr, node);
                            if (txtPr != null && txtPr.Length > 0)
                                tag.getAttributes().put(BaseTag.indexProperty("format-graph{0}-data-label", groupNum.intValue()), txtPr);
                        }
                        else {
                            node = (global::net.obteren.env.xml.TinyElement)chartXml.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:dLbls/c:txPr");
                            if (node != null) {
                                TRAP.trap();
                                string txtPr = getTextProperties(hdr, node);
                                if (txtPr != null && txtPr.Length > 0)
                                    tag.getAttributes().put(BaseTag.indexProperty("format-graph{0}-data-label", groupNum.intValue()), txtPr);
                            }
                        }
                    }
                    // Column formats are indexed across all series of this chart element in order.
                    // serIdx restarts at 0 for every chart element and every group number, so
                    // different chart elements write the same format-column keys.
                    global::net.obteren.env.xml.TinyList serChartXmlList = chartXml.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:ser");
                    int serIdx = 0;
                    for (Iterator serChartXmlListIter = serChartXmlList.iterator(); serChartXmlListIter.hasNext(); ) {
                        global::net.obteren.env.xml.TinyElement serChartXml = (global::net.obteren.env.xml.TinyElement)serChartXmlListIter.next();
                        // A series' own spPr is preferred. Without one, each data point's spPr is
                        // used, and each point takes its own index.
                        global::net.obteren.env.xml.TinyList spList = serChartXml.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:spPr");
                        if (spList == null || spList.size() == 0)
                            spList = serChartXml.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:dPt/c:spPr");
                        if (spList != null && spList.size() > 0) {
                            for (Iterator spListIter = spList.iterator(); spListIter.hasNext();) {
                                node = (global::net.obteren.env.xml.TinyElement)spListIter.next();
                                string text = getAreaProperties(hdr, node);
                                if (text != null && text.Length > 0)
                                    tag.getAttributes().put(BaseTag.indexProperty("format-column{0}", serIdx), text);
                                serIdx++;
                            }
                        }
                        // A series without shape properties still takes its own index. For
                        // example, series with 1, 0 and 2 shape properties write format-column0,
                        // then format-column2 and format-column3.
                        else
                            serIdx++;
                    }

                    // Gap and overlap are joined into one string. For example, gapWidth 150 and
                    // overlap 100 give "gap-width:150;series-overlap:100;" under format-graph{n}.
                    StringBuffer graphFormat = new StringBuffer();

                    node = (global::net.obteren.env.xml.TinyElement)chartXml.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:gapWidth");
                    if (node != null && node.containsAttribute("val"))
                        graphFormat.append("gap-width:").append(node.getAttribute("val")).append(';');

                    node = (global::net.obteren.env.xml.TinyElement)chartXml.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:overlap");
                    if (node != null && node.containsAttribute("val"))
                        graphFormat.append("series-overlap:").append(node.getAttribute("val")).append(';');

                    if (graphFormat.length() > 0)
                        tag.getAttributes().put(BaseTag.indexProperty("format-graph{0}", groupNum.intValue()), graphFormat.toString());

                    if (!chartXml.getLocalName().Equals(CHARTML_AX_CAT) && !chartXml.getLocalName().Equals(CHARTML_AX_DATE) && !chartXml.getLocalName().Equals(CHARTML_AX_VAL)) {
                        // Walks the axis ids in order. The first id naming a left axis removes
                        // graph{n}-axis, and the first naming a right axis sets "right"; either
                        // one ends the walk. An id matching neither, such as a bottom axis, moves
                        // on, and if none match the copied value stays.
                        serChartXmlList = chartXml.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:axId");
                        for (Iterator axChartXmlIter = serChartXmlList.iterator(); axChartXmlIter.hasNext();) {
                            string axId = ((global::net.obteren.env.xml.TinyElement)axChartXmlIter.next()).getAttribute("val");

                            // The id is inserted unquoted, so XPath compares it with @val as a
                            // number.
                            node = (global::net.obteren.env.xml.TinyElement)doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:chart/c:plotArea/*[(name() = 'c:catAx' or name() = 'c:dateAx' or name() = 'c:valAx') and (./c:axId/@val =" + axId + ") and (./c:axPos/@val ='l')]");
                            string graphKey = BaseTag.indexProperty("graph{0}-axis", groupNum.intValue());
                            if (node != null) {
                                if (tag.containsAttribute(graphKey))
                                    tag.getAttributes().remove(graphKey);
                                break;
                            }
                            else {
                                node = (global::net.obteren.env.xml.TinyElement)doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "/c:chartSpace/c:chart/c:plotArea/*[(name() = 'c:catAx' or name() = 'c:dateAx' or name() = 'c:valAx') and (./c:axId/@val =" + axId + ") and (./c:axPos/@val ='r')]");
                                if (node != null) {
                                    tag.getAttributes().put(graphKey, "right");
                                    break;
                                }
                            }
                        }
                    }

                    // When the chart element maps to no tag type, graph{n}-type keeps its copied
                    // value.
                    string tagType = tagTypeFromChartMLType(chartXml);
                    if (tagType == null)
                        TRAP.trap();
                    else
                        tag.getAttributes().put(BaseTag.indexProperty("graph{0}-type", groupNum.intValue()), tagType);
                }
            }

            return tag;
        }

        // If something depends on the other series.
        public static bool isIndDep(global::net.obteren.env.xml.TinyElement ndChart) {
            // Membership is tested on the local name only, so the namespace prefix plays no part.
            return chartmlIndDep.contains(ndChart.getLocalName());
        }

        public static bool isScat(global::net.obteren.env.xml.TinyElement ndChart) {
            return chartmlScat.contains(ndChart.getLocalName());
        }

        public static bool isDoughnut(global::net.obteren.env.xml.TinyElement ndChart) {
            // An exact match on the local name; no other chart type counts.
            return CHARTML_TYPE_DOUGHNUT.Equals(ndChart.getLocalName());
        }

        public static string getSubAttr(global::net.obteren.env.xml.TinyElement element, string xpath, string attr) {
            // The path is relative to element, with the c prefix bound to the chart namespace, and
            // only the first match is used.
            element = (global::net.obteren.env.xml.TinyElement)element.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", xpath);
            if (element == null || !element.containsAttribute(attr))
                return null;
            string val = element.getAttribute(attr);
            // An empty value is reported the same as a missing one, so callers need only check for
            // null.
            if (val == null || val.Length == 0)
                return null;
            return val;
        }

        public static string chartmlType(string type) {
            // Only the first entry of effectiveType is mapped. "bar" and "column" both give
            // "barChart", so that name alone does not tell them apart.
            string str = ChartTag.effectiveType(type)[0];
            if ("area".Equals(str))
                return "areaChart";
            if ("bar".Equals(str))
                return "barChart";
            if ("bubble".Equals(str))
                return "bubbleChart";
            if ("column".Equals(str))
                return "barChart";
            if ("doughnut".Equals(str))
                return "doughnutChart";
            if ("line".Equals(str))
                return "lineChart";
            if ("pie".Equals(str))
                return "pieChart";
            if ("radar".Equals(str))
                return "radarChart";
            if ("stock".Equals(str))
                return "stockChart";
            if ("surface".Equals(str))
                return "surfaceChart";
            if ("xy".Equals(str))
                return "scatterChart";
            // Any type not listed above, including an unrecognised one, ends in an exception and
            // not in a default.
            string msg = "Invalid chart tag type.";
            throw new IllegalArgumentException(msg);
        }

        public static bool isXaxisCategory(global::net.obteren.env.xml.TinyElement ndChart) {
            // The test is on the local name against the chartmlXisCategory set.
            return chartmlXisCategory.contains(ndChart.getLocalName());
        }

        private static void updateAxisTitle(global::net.obteren.env.xml.TinyDocument doc, string title, char axisPos) {
            // A null or empty title leaves the document untouched.
            if (title == null || title.Length == 0)
                return;
            TRAP.trap();
            string field = "name()";
            string field2 = "'Ax'";
            // XPath 1.0 has no ends-with, so this predicate tests whether name() ends with "Ax".
            // For "c:valAx", length 7, the substring starts at 7 - 2 + 1 = 6, which gives "Ax".
            string text = string.Format("{0} = substring({1}, string-length({2})- string-length({3}) +1)", field2, field, field, field2);
            // The position character is placed inside quotes, for example 'l'. The // step
            // searches all plotArea descendants, and only the first matching axis is used.
            global::net.obteren.env.xml.TinyElement xml = (global::net.obteren.env.xml.TinyElement)doc.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", string.Format("/c:chartSpace/c:chart/c:plotArea//*[{0}][./c:axPos[@val='" + axisPos + "']]/c:title/c:tx/c:rich", text));
            if (xml == null)
                return;
            // Only the first a:t in document order has its text replaced; other runs keep theirs.
            // When no run exists, nothing is created.
            xml = (global::net.obteren.env.xml.TinyElement)xml.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "./a:p/a:r/a:t");
            if (xml != null)
                xml.setText(title);
        }
    }
}
