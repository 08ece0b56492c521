using System;
using System.Runtime.CompilerServices;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.format.chartml;
using net.obteren.tags;
using DocHeader = net.obteren.document.DocHeader;

namespace net.obteren.format {

/**
 * Utility functions for Charts tags.
 */
public partial class ChartUtils {

  /**
   * Transfer the data we scraped from the embedded data to the various Axis.
   *
   * @param doc chartxml document for which we are updating the cached values.
   * @param graphs all graphs we want to process.
   * @return the chart info for each graph.
   */
  [MethodImpl(MethodImplOptions.NoInlining)]
  private static java.util.List prepareChartXml(TinyDocument doc, DataGraph[] graphs)
  {
    // Every later XPath in this method is relative to this plot area, so a template without
    // /c:chartSpace/c:chart/c:plotArea leaves it null and the first use throws.
    TinyElement ndPlotArea = (TinyElement)doc.selectSingleNode("c", CHART_NAMESPACE, "/c:chartSpace/" + "c:chart/c:plotArea");

    // Starts as every axis ID in the plot area; the closing loop deletes each ID still listed
    // here, so whatever claims an axis in between must take its ID out of this list.
    java.util.List axesInUse = getAllAxisIDs(ndPlotArea);

    java.util.ArrayList chartInfos = new java.util.ArrayList();
    java.util.ArrayList allAxisSets = new java.util.ArrayList();

    java.util.ArrayList mlTypeNodes = getChartElements(ndPlotArea, allAxisSets);
    // Insertion point for reused and new chart-type elements; it is -1 when the template has no
    // chart-type element at all.
    int firstChartmlIndex = mlTypeNodes.size() != 0 ? ((ChartMLElementAndIndex)mlTypeNodes.get(0)).getIndex() : -1;

    for (int i = 0; i < graphs.Length; i++)
    {
      String tagTypeStr = graphs[i].getGraphBaseType();
      String tagSubtypeStr = graphs[i].getGraphSubtype();
      ChartTagToChartmlTypeMappingInfo mapInfo;
      // Pie-of-pie and bar-of-pie take a fixed mapping; every other type is looked up by base type
      // and must be in chartTypeMap, or mapInfo is null and the match loop throws.
      if (ChartTag.isOfPie(tagTypeStr, tagSubtypeStr))
        mapInfo = ofPieElement;
      else
        mapInfo = (ChartTagToChartmlTypeMappingInfo)chartTypeMap.get(tagTypeStr);

      ChartMLElementAndIndex matchingElement = null;
      int matchingElementIndex = -1;
      // First match wins, and a matched element is removed from mlTypeNodes below, so two graphs
      // of one type take two separate template elements in order.
      for (int j = 0; j < mlTypeNodes.size(); j++)
      {
        ChartMLElementAndIndex p = (ChartMLElementAndIndex)mlTypeNodes.get(j);

        bool elementNameMatches = p.getName().Equals(mapInfo.getChartmlElement());
        bool subtypeElementValueMatches = false;
        if (mapInfo.getChartmlSubtypeElement() == null)
          subtypeElementValueMatches = true;
        else if ("grouping".Equals(mapInfo.getChartmlSubtypeElement()))
        {
          // Only return true if this is the correct grouping type
          TinyElement ndGrouping = (TinyElement)p.getElement().selectSingleNode("c", CHART_NAMESPACE, "c:grouping");
          if (ndGrouping != null && ndGrouping.containsAttribute("val"))
          {
            // A grouping-based mapping needs a subtype; a null subtype makes the map lookup below
            // return null and its Equals throw.
            if (tagSubtypeStr == null)
              TRAP.trap();
            subtypeElementValueMatches = mapInfo.getChartTagToChartmlSubtypeMap().get(tagSubtypeStr).Equals(ndGrouping.getAttribute("val"));
          }
        }
        else if ("scatterStyle".Equals(mapInfo.getChartmlSubtypeElement()))
        {
          // Only return true if this is the correct scatterStyle type
          TinyElement ndScatterStyle = (TinyElement)p.getElement().selectSingleNode("c", CHART_NAMESPACE, "c:scatterStyle");
          if (ndScatterStyle != null && ndScatterStyle.containsAttribute("val"))
          {
            // A "markers" scatter matches only a template whose first series has a:ln/a:noFill;
            // any other subtype matches only one whose line is drawn. A template series without
            // c:spPr matches neither.
            if ("markers".Equals(tagSubtypeStr))
            {
              // Chart calls for only markers but no lines - first of 'scatter' charts should have no lines.
              TinyElement ld = (TinyElement)p.getElement().selectSingleNode("c", CHART_NAMESPACE, "c:ser/c:spPr");
              if (ld != null)
                subtypeElementValueMatches = ld.selectSingleNode("a", DRAWING_MAIN_NAMESPACE, "a:ln/a:noFill") != null;
            }
            else
            {
              TinyElement ln = (TinyElement)p.getElement().selectSingleNode("c", CHART_NAMESPACE, "c:ser/c:spPr");
              if (ln != null)
                subtypeElementValueMatches = ln.selectSingleNode("a", DRAWING_MAIN_NAMESPACE, "a:ln/a:noFill") == null;
            }
          }
        }
        if (elementNameMatches && subtypeElementValueMatches)
        {
          matchingElement = p;
          matchingElementIndex = j;
          break;
        }
      }

      DataGraph g = graphs[i];
      if (g.getAxisSet() != null)
      {
        // fromChart reads the ranges of the matched template element; with no match, the axis sets
        // of graphs already handled this call are copied instead, so the graph order changes which
        // ranges a new chart inherits.
        if (matchingElement != null)  // If exsting axis didn't match this chart, no info to grab
          g.getAxisSet().fromChart(ndPlotArea, (TinyElement)matchingElement.getElement(), axesInUse);
        else
        {
          // This is a new chart which will go into a new plot area.  The data comes
          // from a chart given by the document but not in the main plot area.  (because
          // we removed matching plot areas in the previous step).  Thus we grab the info
          // from whatever graph was already used to set the range on the axes.
          java.util.Iterator k = allAxisSets.iterator();
          while (k.hasNext())
          {
            AxisSet axisset = (AxisSet)k.next();
            g.getAxisSet().fromAxisSet(axisset, axesInUse);
          }
        }
      }

      ChartInfo ci = new ChartInfo(null, null);
      // We are using an old plot area.
      if (matchingElementIndex != -1)
      {
        // The matched element moves to firstChartmlIndex so that reused elements sit in graph
        // order at the front, where the crossBetween handling further on expects them.
        if (matchingElementIndex != 0)
        {
          // Move first chart-type element to the front of the document.  This is
          // important later for inserting CrossBetween...
          TRAP.trap();
          matchingElement = (ChartMLElementAndIndex)mlTypeNodes.get(matchingElementIndex);
          matchingElement.getElement().remove();
          ndPlotArea.insertElement(firstChartmlIndex, matchingElement.getElement());
        }
        // Removing the element from mlTypeNodes keeps it out of later matches and out of the
        // clean-up loop that deletes unused template elements.
        ci.ndChart = ((ChartMLElementAndIndex)mlTypeNodes.get(matchingElementIndex)).getElement();
        mlTypeNodes.remove(matchingElementIndex);
        // The old series' formatting is saved in ci.series before the nodes go, so new series can
        // reuse it; the old axId links are dropped so doAxes can write fresh ones.
        stripStoreSeries(ci);
        stripAxes(ci);
      }

      // If no ChartML element, use default one.
      if (ci.ndChart == null)
      {
        // No template element fit, so a default one for this type goes in at the current insertion
        // point.
        ci.ndChart = ndPlotArea.insertElementFromOtherDoc(firstChartmlIndex, ChartTypeConverter.defaultChartml(tagTypeStr, tagSubtypeStr));
      }
      else
      {
        // Ensure the barDir matches the type specified in the tag
        setBarDirection(ci.ndChart, "bar".Equals(tagTypeStr));
      }

      if (g.getAxisSet() != null)
      {
        g.getAxisSet().doAxes(ndPlotArea, ci.ndChart);
        // Kept so that later graphs with no matching template element can copy this graph's axis
        // ranges.
        allAxisSets.add(g.getAxisSet());
      }

      // Area charts always get midCat. Other charts with axes get "between" only when their first
      // axis is a c:catAx, so date axes keep whatever value they had.
      if ("area".Equals(tagTypeStr))
        setCrossBetween(ndPlotArea, ci, "midCat");
      else if (g.getAxisSet() != null)
      {
        // If cat axis is date (not text) crossBetween must be "between", otherwise it should be left as "midCat"
        TinyElement ndAxCross = (TinyElement)ci.ndChart.selectSingleNode("c", CHART_NAMESPACE, "c:axId[1]");
        String categoryAxisId = ndAxCross.getAttribute("val");
        TinyElement ndCatAx = (TinyElement)(ndPlotArea.selectSingleNode("c", CHART_NAMESPACE, "c:catAx[c:axId/@val='" + categoryAxisId + "']"));
        if (ndCatAx != null)
          setCrossBetween(ndPlotArea, ci, "between");
      }

      chartInfos.add(ci);

      // Every graph, whether it reused an element or got a new one, takes the next slot, so the
      // chart-type elements end up in the order of graphs.
      firstChartmlIndex++;
    }

    // Now remove all unused graphs from original chartml we pulled from original doc...
    for (int i = 0; i < mlTypeNodes.size(); i++)
      ((ChartMLElementAndIndex)mlTypeNodes.get(i)).getElement().remove();
    // Anything still in mlTypeNodes matched no graph and is deleted from the document.
    mlTypeNodes.clear();

    // Also remove all axes we didn't use earlier...
    java.util.Iterator axIt = axesInUse.iterator();
    while (axIt.hasNext())
    {
      String axisId = (String)axIt.next();
      TinyElement ndAx = (TinyElement)(ndPlotArea.selectSingleNode("c", CHART_NAMESPACE, "./*[c:axId/@val='" + axisId + "' and c:axPos]"));
      // Each ID still listed was claimed by no chart; an ID with no axis element carrying c:axPos
      // makes ndAx null and throws here.
      ndAx.remove();
    }
    return chartInfos;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private static void sortDates(DataGraph[] graphs)
  {
    for (int i = 0; i < graphs.Length; i++)
    {
      DataGraph g = graphs[i];
      for (int j = 0; j < g.getNumSeries(); j++)
      {
        DataSeries ds = g.getSeries(j);
        ds.sortDates();
      }
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private static bool isDate1904(TinyDocument doc, int templateVersion)
  {
    // Below 14 the template's date1904 flag is ignored and dates count from 1900.
    if (templateVersion < 14)
      return false;

    TinyElement ndDate1904 = (TinyElement)doc.selectSingleNode("c", CHART_NAMESPACE, "/c:chartSpace/c:date1904");
    // A c:date1904 element with an empty or absent val counts as on; only true, on or 1 turn it on
    // when val is set.
    return (ndDate1904 != null && onOffAttribute(ndDate1904.getAttribute("val"), true));
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private static void adjustDate1904Node(int templateVersion, TinyDocument doc)
  {
    // For these templates the flag is forced to 0, which matches isDate1904 returning false for
    // them.
    if (templateVersion < 14)
    {
      TinyElement ndDate1904 = (TinyElement)doc.selectSingleNode("c", CHART_NAMESPACE, "/c:chartSpace/c:date1904");
      if (ndDate1904 != null)
      {
        ndDate1904.removeAttribute("val");
        ndDate1904.addAttribute("val", "0");
      }
      else
      {
        TinyElement ndChartSpace = (TinyElement)doc.selectSingleNode("c", CHART_NAMESPACE, "/c:chartSpace");
        // Put at position 0 so that it comes before the other children of chartSpace.
        ndDate1904 = ndChartSpace.insertElement(0, CHART_NAMESPACE, "c:date1904");
        ndDate1904.addAttribute("val", "0");
      }
    }
  }

  /// <summary>
  /// Child elements are added in schema order: axId, scaling, delete, axPos, tickLblPos, crossAx,
  /// then crosses. Changing this order yields invalid ChartML.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  private static TinyElement makeAxis(TinyElement ndAxis, String axisTypeStr, String axisIdStr, String crossringAxis, String axPos, bool isHidden, bool maxCross)
  {
    int iHidden = isHidden ? 1 : 0;
    int iMaxCross = maxCross ? 1 : 0;
    // Note: order of these elements matters - we want each new element inserted *before* the c:spPr element.
    int nn = 0;
    java.util.Iterator it = ndAxis.children().iterator();
    while (it.hasNext())
    {
      TinyElement el = (TinyElement)it.next();
      if ("spPr".Equals(el.getLocalName()))
        break;
      nn++;
    }
    // With no c:spPr child, nn ends at the child count and the axis is appended at the end.
    TinyElement ndCurAx = ndAxis.insertElement(nn, CHART_NAMESPACE, "c:" + axisTypeStr);

    TinyElement ndAxId = ndCurAx.addElement(CHART_NAMESPACE, "c:axId");
    ndAxId.addAttribute("val", axisIdStr);

    TinyElement ndScaling = ndCurAx.addElement(CHART_NAMESPACE, "c:scaling");
    TinyElement ndOrientation = ndScaling.addElement(CHART_NAMESPACE, "c:orientation");
    ndOrientation.addAttribute("val", "minMax");

    TinyElement ndDelete = ndCurAx.addElement(CHART_NAMESPACE, "c:delete");
    // An axis is hidden by writing delete=1, so its element stays in the XML.
    ndDelete.addAttribute("val", iHidden == 0 ? "0" : "1");

    TinyElement ndAxPos = ndCurAx.addElement(CHART_NAMESPACE, "c:axPos");
    ndAxPos.addAttribute("val", axPos);

    TinyElement ndTickLblPos = ndCurAx.addElement(CHART_NAMESPACE, "c:tickLblPos");
    ndTickLblPos.addAttribute("val", "nextTo");

    TinyElement ndCrossAx = ndCurAx.addElement(CHART_NAMESPACE, "c:crossAx");
    ndCrossAx.addAttribute("val", crossringAxis);

    // crosses=max puts the crossing axis at this axis's maximum; when it is absent the default
    // crossing applies.
    if (iMaxCross != 0)
    {
      TinyElement ndCrosses = ndCurAx.addElement(CHART_NAMESPACE, "c:crosses");
      ndCrosses.addAttribute("val", "max");
    }
    return ndCurAx;
  }

  /**
   * Pick a random integer.
   * @return a random integer.
   */
  [MethodImpl(MethodImplOptions.NoInlining)]
  private static String randIntStr()
  {
    // Axis IDs come from this value with no check against IDs already in use, and they can be
    // negative.
    return java.lang.Integer.toString(rnd.nextInt());
  }

  /**
   * Tell us if an xml ChartML element is for a specific subclass of charts.
   *
   * @param ndChart the xml element in ChartML.
   * @return true if it is a pie chart.
   */
  [MethodImpl(MethodImplOptions.NoInlining)]
  public static bool isPie(TinyElement ndChart)
  {
    return CHARTML_TYPE_PIE.Equals(ndChart.getLocalName()) || CHARTML_TYPE_PIE3D.Equals(ndChart.getLocalName());
  }

  /**
   * Convert an XML ChartML state attribute to a bool.
   * E.g. c:varyColors, c:c:y_val, etc.
   *
   * @param val: The 'val' attribute for our setting
   * @param defaultIfAbsent: should be true is default is true etc.
   * @return true if it is on / solid / visible.
   */
  [MethodImpl(MethodImplOptions.NoInlining)]
  private static bool onOffAttribute(String val, bool defaultIfAbsent)
  {
    int def = defaultIfAbsent ? 1 : 0;
    // In Excel 2007, this is an attribute on certain elements; in newer versions, each setting is
    // its own element, with the value corresponding to the attribute value in Excel 2007.
    if (val == null || val.Length == 0)
      return def != 0;
    // Returns true however the default is set; any other text, "false" and "0" included, returns
    // false.
    if (("true".Equals(val)) || ("on".Equals(val)) || ("1".Equals(val)))
      return def != 0 || true;
    return false;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private static DataRow[] getAllXVals(DataGraph[] graphs, String axSide)
  {
    java.util.ArrayList values = new java.util.ArrayList();
    int dataType = 0;
    bool dataTypeFound = false;

    for (int i = 0; i < graphs.Length; i++)
    {
      DataGraph g = graphs[i];
      // Skip this graph if it's on the wrong side
      if (!axSide.Equals(g.getGraphXAxSide()))
        continue;

      // Get the xAxis data type from the first axis we find
      if (!dataTypeFound && g.meta.Length > 0 && g.meta[0] != null)
      {
        dataType = g.meta[0].getDataType();
        dataTypeFound = true;
      }

      // Only types 2 and 3 are collected; every other type returns an empty array.
      if (dataType == 2 || dataType == 3)
      {
        // We only need to update the x-vals for date and numeric sets for now
        for (int r = 0; r < g.getNumSeries(); r++)
        {
          DataSeries ds = g.getSeries(r);
          for (int s = 0; s < ds.getNumRows(); s++)
          {
            DataRow dr = ds.getRow(s);
            bool alreadyThere = false;
            // Linear search keeps the first row for each distinct first-column value in order of
            // appearance, at O(n²) cost. A row whose value is null is added every time.
            for (int k = 0; k < values.size(); k++)
            {
              object test1 = ((DataRow)values.get(k)).getColumnActualVal(0);
              object test2 = dr.getColumnActualVal(0);
              if ((test1 != null) && test1.Equals(test2))
              {
                alreadyThere = true;
                break;
              }
            }
            if (!alreadyThere)
              values.add(dr);
          }
        }
      }
    }
    return (DataRow[])values.toArray(new DataRow[values.size()]);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private static java.util.List getAllAxisIDs(TinyElement ndArea)
  {
    java.util.ArrayList ret = new java.util.ArrayList();
    TinyList lax = ndArea.selectNodes("c", CHART_NAMESPACE, "./*[c:axPos]");
    java.util.Iterator it = lax.iterator();
    while (it.hasNext())
    {
      TinyElement ndXmlAxis = (TinyElement)it.next();
      TinyElement ndAxId = (TinyElement)ndXmlAxis.selectSingleNode("c", CHART_NAMESPACE, "./c:axId");
      // Every element with c:axPos is treated as an axis and must have a c:axId, or this throws.
      ret.add(ndAxId.getAttribute("val"));
    }
    return ret;
  }

  /**
   * Remove any stored formatting-series info.  We do this at the series (not the serlist) level as
   * we are removing plot areas and reusing their nodes...
   * @param chi the chart to be modified.
   */
  [MethodImpl(MethodImplOptions.NoInlining)]
  private static void stripStoreSeries(ChartInfo chi)
  {
    TinyList lax = chi.ndChart.selectNodes("c", CHART_NAMESPACE, "./c:ser");
    java.util.Iterator it = lax.iterator();
    while (it.hasNext())
    {
      TinyElement ndSer = (TinyElement)it.next();
      SeriesInfo si = new SeriesInfo(null);
      si.xmlProps = (TinyElement)ndSer.selectSingleNode("c", CHART_NAMESPACE, "./c:spPr");
      si.xmlMarker = (TinyElement)ndSer.selectSingleNode("c", CHART_NAMESPACE, "./c:marker");
      si.xmlInvert = (TinyElement)ndSer.selectSingleNode("c", CHART_NAMESPACE, "./c:invertIfNegative");
      si.xmlPoint = ndSer.selectNodes("c", CHART_NAMESPACE, "./c:dPt");
      si.xmlLabel = (TinyElement)ndSer.selectSingleNode("c", CHART_NAMESPACE, "./c:dLbls");
      si.xmlSmooth = (TinyElement)ndSer.selectSingleNode("c", CHART_NAMESPACE, "./c:smooth");
      si.extLst = (TinyElement)ndSer.selectSingleNode("c", CHART_NAMESPACE, "./c:extLst");
      chi.series.add(si);
      // The series node is removed only after its child elements are saved, so the saved
      // SeriesInfo still holds their formatting.
      ndSer.remove();
    }
  }

  /**
   * Remove any xml references to chart axes.  We do this at the series (not the serlist)
   * level as we are removing plot areas and reusing their nodes...
   * @param chi the chart to be modified.
   */
  [MethodImpl(MethodImplOptions.NoInlining)]
  private static void stripAxes(ChartInfo chi)
  {
    TinyList lax = chi.ndChart.selectNodes("c", CHART_NAMESPACE, "./c:axId");
    java.util.Iterator it = lax.iterator();
    while (it.hasNext())
    {
      TinyElement ndAxId = (TinyElement)it.next();
      // Just remove it.
      ndAxId.remove();
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private static void setBarDirection(TinyElement ndChart, bool isBar)
  {
    int iIsBar = isBar ? 1 : 0;
    if (!CHARTML_TYPE_BAR.Equals(ndChart.getLocalName()) && !CHARTML_TYPE_BAR3D.Equals(ndChart.getLocalName()))
      return;

    // Get or create the barDir node
    TinyElement ndBarDir = (TinyElement)ndChart.selectSingleNode("c", CHART_NAMESPACE, "./c:barDir");
    if (ndBarDir == null)
      ndBarDir = ndChart.insertElement(0, CHART_NAMESPACE, "c:barDir");

    if (ndBarDir.containsAttribute("val"))
      ndBarDir.removeAttribute("val");
    ndBarDir.addAttribute("val", iIsBar == 0 ? "col" : "bar");
  }
  [MethodImpl(MethodImplOptions.NoInlining)]
  private static void setCrossBetween(TinyElement ndPlotArea, ChartInfo chi, String attrVal)
  {
    // The value axis is the second c:axId of the chart element, which therefore needs at least two
    // axis IDs.
    TinyElement ndAxId = (TinyElement)chi.ndChart.selectSingleNode("c", CHART_NAMESPACE, "c:axId[2]");
    String value = ndAxId.getAttribute("val");
    TinyElement ndAx = (TinyElement)ndPlotArea.selectSingleNode("c", CHART_NAMESPACE, "c:valAx[c:axId/@val='" + value + "']");
    if (ndAx != null)
    {
      TinyElement ndCrossBetween = (TinyElement)ndAx.selectSingleNode("c", CHART_NAMESPACE, "c:crossBetween");
      if (ndCrossBetween == null)
      {
        int i = 0;
        int crossAxInd = 0;
        int crossesInd = -1, crossesAtInd = -1;
        java.util.Iterator it = ndAx.children().iterator();

        while (it.hasNext())
        {
          TinyNode node = (TinyNode)it.next();
          String localName = node.getLocalName();

          if ("crossAx".Equals(localName))
            crossAxInd = i;
          else if ("crosses".Equals(localName))
          {
            crossesInd = i;
            break;
          }
          else if ("crossesAt".Equals(localName))
          {
            crossesAtInd = i;
            break;
          }

          i++;
        }

        // crossBetween goes just after crossAx, or one further when crosses or crossesAt comes
        // next, because the schema orders them crossAx, crosses/crossesAt, crossBetween. The count
        // assumes crosses follows crossAx directly.
        int ndInsIndex = crossAxInd + 1;
        if ((crossesInd != -1) || (crossesAtInd != -1))
          ndInsIndex++;

        ndCrossBetween = ndAx.insertElement(ndInsIndex, CHART_NAMESPACE, "c:crossBetween");
      }

      if (ndCrossBetween.containsAttribute("val"))
        ndCrossBetween.removeAttribute("val");

      ndCrossBetween.addAttribute("val", attrVal);
    }
  }

  /**
   * Read the text properties from a ChartML text properties element, the default run
   * properties first, then any properties of the run itself.
   *
   * @param header the translation specific information.
   * @param ndSerTxPr the text properties element.
   * @return the text properties.
   */
  [MethodImpl(MethodImplOptions.NoInlining)]
  private static String getTextProperties(DocHeader header, TinyElement ndSerTxPr)
  {
    java.lang.StringBuffer sb = new java.lang.StringBuffer();

    TinyElement pNode = (TinyElement)ndSerTxPr.selectSingleNode("a", DRAWING_MAIN_NAMESPACE, "./a:p");
    TinyElement prNode = (TinyElement)pNode.selectSingleNode("a", DRAWING_MAIN_NAMESPACE, "./a:pPr/a:defRPr");
    // Default run properties are written first, then any a:r/a:rPr run properties are added after
    // them, so later values override earlier ones. ndSerTxPr must contain an a:p, or pNode is null
    // and this throws.
    TRAP.trap(prNode == null);
    if (prNode != null)
      textProps(header, prNode, sb);

    // Override default props with any specific props for this run (if they exist)
    prNode = (TinyElement)pNode.selectSingleNode("a", DRAWING_MAIN_NAMESPACE, "./a:r/a:rPr");
    if (prNode != null)
      textProps(header, prNode, sb);

    return sb.toString();
  }
}
}
