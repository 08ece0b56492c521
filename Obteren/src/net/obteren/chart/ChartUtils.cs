/*
 * Turns a template chart XML part and a chart data set into a new chart XML part, with the user's
 * data written as literal point caches. ChartBuilder.build parses the template and copies the data
 * into DataGraph, DataSeries and DataRow objects through buildDataGraphs. It then aligns X labels
 * across series with syncDataRows and optionally sorts them by date. Next, prepareChartXml matches
 * each data graph to a chart element in c:plotArea, reusing, moving or creating it, and lets an
 * AxisSet reuse or create its two axes. buildInternal writes one c:ser per series after the
 * chart's leading settings, reapplies formatting saved from the template's stripped series, and
 * finally applyMaxPointLimit may drop whole series. The static tables built in the static
 * constructor (namespaces, ChartType layouts, tag-to-ChartML mappings) are shared by all of these
 * steps, and the steps must run in this order because ChartInfo carries the saved template series
 * from prepareChartXml to series writing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using net.obteren.util;
using net.obteren.util.number;
using net.obteren.util.datetime;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.tags;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.chart.chartml;
using net.obteren.chart.datasource;
using net.obteren.chart.datasource.thumbnail;

namespace net.obteren.chart {

    /**
    * Update the ChartML for basic Tags functionality.
    */
    public partial class ChartUtils
    {
	/// <summary>
	/// Single shared generator behind randIntStr; every new axis ID produced in this class is drawn
	/// from it.
	/// </summary>
	private static Random rnd = new Random();

	/**
	 * These are the namespaces that exist in a ChartEx package.
	 */

	public const String CHART_NAMESPACE = "http://schemas.openxmlformats.org/drawingml/2006/chart";
	public const String CHART_DRAWING_NAMESPACE = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing";
	public const String DRAWING_MAIN_NAMESPACE = "http://schemas.openxmlformats.org/drawingml/2006/main";
	public const String DRAWING_WORDML_NAMESPACE = "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing";
	public const String COMPATIBILITY_NAMESPACE = "http://schemas.openxmlformats.org/markup-compatibility/2006";

	public const String CHART_C14_Style_NAMESPACE = "http://schemas.microsoft.com/office/drawing/2007/8/2/chart";

	/// <summary>
	/// XPath that selects every c:f formula element anywhere in a document, using the c prefix
	/// registered in namespaces.
	/// </summary>
	public const String XPATH_ALL_FORMULAS = "//c:f";

	/// <summary>
	/// Prefix-to-URI table for the mc, c and c14 prefixes. It is filled once by the static
	/// constructor and handed out as the same instance by namespaceMap.
	/// </summary>
	internal static java.util.HashMap namespaces;

	/// <summary>
	/// Local names of the four axis element kinds. makeAxis prefixes them with c:, and the axis
	/// sets compare them against getLocalName of existing axes.
	/// </summary>
	public const String CHARTML_AX_CAT = "catAx";
	public const String CHARTML_AX_DATE = "dateAx";
	public const String CHARTML_AX_SER = "serAx";
	public const String CHARTML_AX_VAL = "valAx";

	/// <summary>
	/// Values of c:axPos. The DataGraph constructor and both axis sets keep sides in this
	/// one-letter form, while getXAxSide and getAxisSide translate them into words such as top or
	/// left.
	/// </summary>
	public const String CHARTML_AX_SIDE_LEFT = "l";
	public const String CHARTML_AX_SIDE_RIGHT = "r";
	public const String CHARTML_AX_SIDE_BOTTOM = "b";
	public const String CHARTML_AX_SIDE_TOP = "t";

	/// <summary>
	/// Values of the data-label position attribute, kept as the short tokens that appear in the
	/// XML.
	/// </summary>
	public const String CHARTML_DATALABEL_BOT = "b";
	public const String CHARTML_DATALABEL_BEST = "bestFit";
	public const String CHARTML_DATALABEL_CTR = "ctr";
	public const String CHARTML_DATALABEL_INBASE = "inBase";
	public const String CHARTML_DATALABEL_INEND = "inEnd";
	public const String CHARTML_DATALABEL_LEFT = "l";
	public const String CHARTML_DATALABEL_OUTEND = "outEnd";
	public const String CHARTML_DATALABEL_RIGHT = "r";
	public const String CHARTML_DATALABEL_TOP = "t";

	/// <summary>
	/// Local names of chart-type elements that can sit under c:plotArea. They key allChartTypes,
	/// the AxisSetFactory map and the membership lists below, and chartmlType returns one of them
	/// for each chart tag base type.
	/// </summary>
	public const String CHARTML_TYPE_AREA = "areaChart";
	public const String CHARTML_TYPE_AREA3D = "area3DChart";
	public const String CHARTML_TYPE_BAR = "barChart";
	public const String CHARTML_TYPE_BAR3D = "bar3DChart";
	public const String CHARTML_TYPE_BUBBLE = "bubbleChart";
	public const String CHARTML_TYPE_DOUGHNUT = "doughnutChart";
	public const String CHARTML_TYPE_LINE = "lineChart";
	public const String CHARTML_TYPE_LINE3D = "line3DChart";
	public const String CHARTML_TYPE_PIE = "pieChart";
	public const String CHARTML_TYPE_PIE3D = "pie3DChart";
	public const String CHARTML_TYPE_OFPIE = "ofPieChart";
	public const String CHARTML_TYPE_RADAR = "radarChart";
	public const String CHARTML_TYPE_SCATTER = "scatterChart";
	public const String CHARTML_TYPE_STOCK = "stockChart";
	public const String CHARTML_TYPE_SURFACE = "surfaceChart";
	public const String CHARTML_TYPE_SURFACE3D = "surface3DChart";

	public const String CHARTML_NEWLINE = "%WR_NEW_LINE%";

	/// <summary>
	/// Membership lists tested by local name only. chartmlIndDep holds the area, bar and line types
	/// in 2D and 3D form, chartmlXisCategory only the two bar types, and chartmlScat scatter and
	/// bubble.
	/// </summary>
	static java.util.ArrayList chartmlIndDep;	// ChartML chart types for independent series axis - for fixing
	static java.util.ArrayList chartmlXisCategory;	// ChartML chart types with X axis being a category
	static java.util.ArrayList chartmlScat;	// ChartML chart types for scatter - for fixing

	/// <summary>
	/// Values of c:grouping. The grouping map in the static constructor translates chart tag
	/// subtypes into these, for example 100-stacked into percentStacked.
	/// </summary>
	public const String CHARTML_GROUPING_STANDARD = "standard";
	public const String CHARTML_GROUPING_CLUSTERED = "clustered";
	public const String CHARTML_GROUPING_STACKED = "stacked";
	public const String CHARTML_GROUPING_PCTSTACKED = "percentStacked";

	/// <summary>
	/// Maps a ChartML local name to its ChartType. A hit here is how getChartElements decides that
	/// a plot-area child is a chart, and how buildInternal finds a chart's leading elements and
	/// data element names. Names missing from it, such as ofPieChart, are treated as non-charts.
	/// </summary>
	private static java.util.Map allChartTypes;
	/// <summary>
	/// Maps a chart tag base type (for example area, column, xy) to the ChartML element, subtype
	/// element and subtype value table that prepareChartXml uses when matching template charts.
	/// </summary>
	private static java.util.Map chartTypeMap;

	private static ChartType area3DChart;
	private static ChartType areaChart;
	private static ChartType bar3DChart;
	private static ChartType barChart;
	private static ChartType bubbleChart;
	private static ChartType doughnutChart;
	private static ChartType line3DChart;
	private static ChartType lineChart;
	private static ChartType pie3DChart;
	private static ChartType pieChart;
	private static ChartType radarChart;
	private static ChartType scatterChart;
	private static ChartType stockChart;
	private static ChartType surface3DChart;
	private static ChartType surfaceChart;

	/// <summary>
	/// Mapping for of-pie charts, kept outside chartTypeMap because prepareChartXml selects it
	/// through ChartTag.isOfPie rather than by base type. Its ofPieType subtype takes the value bar
	/// or pie.
	/// </summary>
	private static ChartTagToChartmlTypeMappingInfo ofPieElement;

	// column data type codes as returned by ChartColumnMetaData.getDataType()
	private const int TYPE_NOT_SET = -1;
	/// <summary>
	/// TYPE_NOT_SET (-1) means no type is fixed, so resolveChartDataType must look at the values.
	/// It is also what a null value resolves to, so nulls cast no vote. TYPE_GENERIC stands for
	/// mixed or unrecognized values.
	/// </summary>
	private const int TYPE_GENERIC = 0;
	private const int TYPE_NUMERIC = 1;
	private const int TYPE_STRING = 2;
	private const int TYPE_DATE = 3;

	/// <summary>
	/// Builds every shared table before any method runs. Some mapping objects share one subtype map
	/// instance, so the order of the puts below decides which keys each entry sees.
	/// </summary>
	static ChartUtils()
	{
		namespaces = new java.util.HashMap();
		namespaces.put("mc", COMPATIBILITY_NAMESPACE);
		namespaces.put("c", CHART_NAMESPACE);
		namespaces.put("c14", CHART_C14_Style_NAMESPACE);

		chartmlIndDep = new java.util.ArrayList();
		chartmlIndDep.add(CHARTML_TYPE_AREA);
		chartmlIndDep.add(CHARTML_TYPE_AREA3D);
		chartmlIndDep.add(CHARTML_TYPE_BAR);
		chartmlIndDep.add(CHARTML_TYPE_BAR3D);
		chartmlIndDep.add(CHARTML_TYPE_LINE);
		chartmlIndDep.add(CHARTML_TYPE_LINE3D);

		chartmlXisCategory = new java.util.ArrayList();
		chartmlXisCategory.add(CHARTML_TYPE_BAR);
		chartmlXisCategory.add(CHARTML_TYPE_BAR3D);

		chartmlScat = new java.util.ArrayList();
		chartmlScat.add(CHARTML_TYPE_SCATTER);
		chartmlScat.add(CHARTML_TYPE_BUBBLE);

		// Each ChartType records four things: the element names that may precede c:ser inside the
		// chart element (buildInternal skips over them to find where series go), the qualified
		// chart element name, the element that holds each data column in order, and the names that
		// follow the series. Bubble lists three columns: c:xVal, c:yVal and c:bubbleSize.
		area3DChart = new ChartType(new String[] { "grouping", "varyColors" }, "c:area3DChart", new String[] { "c:cat", "c:val" }, new String[0]);
		areaChart = new ChartType(new String[] { "grouping", "varyColors" }, "c:areaChart", new String[] { "c:cat", "c:val" }, new String[0]);
		bar3DChart = new ChartType(new String[] { "barDir", "grouping" }, "c:bar3DChart", new String[] { "c:cat", "c:val" }, new String[0]);
		barChart = new ChartType(new String[] { "barDir", "grouping", "varyColors" }, "c:barChart", new String[] { "c:cat", "c:val" }, new String[] { "dLbls", "gapWidth", "overlap" });
		bubbleChart = new ChartType(new String[] { "varyColors" }, "c:bubbleChart", new String[] { "c:xVal", "c:yVal", "c:bubbleSize" }, new String[0]);
		doughnutChart = new ChartType(new String[] { "varyColors" }, "c:doughnutChart", new String[] { "c:cat", "c:val" }, new String[0]);
		line3DChart = new ChartType(new String[] { "barDir", "grouping", "varyColors" }, "c:line3DChart", new String[] { "c:cat", "c:val" }, new String[0]);
		lineChart = new ChartType(new String[] { "grouping", "varyColors" }, "c:lineChart", new String[] { "c:cat", "c:val" }, new String[0]);
		pie3DChart = new ChartType(new String[] { "varyColors" }, "c:pie3DChart", new String[] { "c:cat", "c:val" }, new String[0]);
		pieChart = new ChartType(new String[] { "varyColors" }, "c:pieChart", new String[] { "c:cat", "c:val" }, new String[0]);
		radarChart = new ChartType(new String[] { "radarStyle", "varyColors" }, "c:radarChart", new String[] { "c:cat", "c:val" }, new String[0]);
		scatterChart = new ChartType(new String[] { "scatterStyle", "varyColors" }, "c:scatterChart", new String[] { "c:xVal", "c:yVal" }, new String[0]);
		stockChart = new ChartType(new String[0], "c:stockChart", new String[] { "c:cat", "c:val" }, new String[0]);
		surface3DChart = new ChartType(new String[] { "wireframe" }, "c:surface3DChart", new String[] { "c:cat", "c:val" }, new String[0]);
		surfaceChart = new ChartType(new String[] { "wireframe" }, "c:surfaceChart", new String[] { "c:cat", "c:val" }, new String[0]);

		allChartTypes = new java.util.HashMap();
		allChartTypes.put(CHARTML_TYPE_AREA3D, area3DChart);
		allChartTypes.put(CHARTML_TYPE_AREA, areaChart);
		allChartTypes.put(CHARTML_TYPE_BAR3D, bar3DChart);
		allChartTypes.put(CHARTML_TYPE_BAR, barChart);
		allChartTypes.put(CHARTML_TYPE_BUBBLE, bubbleChart);
		allChartTypes.put(CHARTML_TYPE_DOUGHNUT, doughnutChart);
		allChartTypes.put(CHARTML_TYPE_LINE3D, line3DChart);
		allChartTypes.put(CHARTML_TYPE_LINE, lineChart);
		allChartTypes.put(CHARTML_TYPE_PIE3D, pie3DChart);
		allChartTypes.put(CHARTML_TYPE_PIE, pieChart);
		allChartTypes.put(CHARTML_TYPE_RADAR, radarChart);
		allChartTypes.put(CHARTML_TYPE_SCATTER, scatterChart);
		allChartTypes.put(CHARTML_TYPE_STOCK, stockChart);
		allChartTypes.put(CHARTML_TYPE_SURFACE3D, surface3DChart);
		allChartTypes.put(CHARTML_TYPE_SURFACE, surfaceChart);

		// This first subtypes map stays empty and is given to bubble below. Bubble's null subtype
		// element means the map is never consulted, either when matching or in insertNewChartElem.
		java.util.HashMap subtypes = new java.util.HashMap();
		chartTypeMap = new java.util.HashMap();

		// shared by the area, bar, column and line types
		java.util.HashMap grouping = new java.util.HashMap();
		// Tag grouping subtypes are on the left and c:grouping values on the right. Only
		// 100-stacked is renamed; the rest pass through unchanged.
		grouping.put("100-stacked", CHARTML_GROUPING_PCTSTACKED);
		grouping.put(CHARTML_GROUPING_STACKED, CHARTML_GROUPING_STACKED);
		grouping.put(CHARTML_GROUPING_CLUSTERED, CHARTML_GROUPING_CLUSTERED);
		grouping.put(CHARTML_GROUPING_STANDARD, CHARTML_GROUPING_STANDARD);
		chartTypeMap.put("area", new ChartTagToChartmlTypeMappingInfo(CHARTML_TYPE_AREA, "grouping", grouping));
		chartTypeMap.put("area:3d", new ChartTagToChartmlTypeMappingInfo(CHARTML_TYPE_AREA3D, "grouping", grouping));
		chartTypeMap.put("bar", new ChartTagToChartmlTypeMappingInfo(CHARTML_TYPE_BAR, "grouping", grouping));
		chartTypeMap.put("bar:3d", new ChartTagToChartmlTypeMappingInfo(CHARTML_TYPE_BAR3D, "grouping", grouping));
		chartTypeMap.put("column", new ChartTagToChartmlTypeMappingInfo(CHARTML_TYPE_BAR, "grouping", grouping));
		chartTypeMap.put("column:3d", new ChartTagToChartmlTypeMappingInfo(CHARTML_TYPE_BAR3D, "grouping", grouping));
		// These puts happen after area, bar and column have taken a reference to the same grouping
		// map, so the marker keys are present in those mappings as well. For example, a bar
		// subtype of line-markers would resolve to standard.
		grouping.put("line-markers", CHARTML_GROUPING_STANDARD);
		grouping.put("stacked-markers", CHARTML_GROUPING_STACKED);
		grouping.put("100-stacked-markers", CHARTML_GROUPING_PCTSTACKED);
		chartTypeMap.put("line", new ChartTagToChartmlTypeMappingInfo(CHARTML_TYPE_LINE, "grouping", grouping));
		chartTypeMap.put("line:3d", new ChartTagToChartmlTypeMappingInfo(CHARTML_TYPE_LINE3D, "grouping", grouping));

		chartTypeMap.put("bubble", new ChartTagToChartmlTypeMappingInfo(CHARTML_TYPE_BUBBLE, null, subtypes));

		// A fresh map with standard mapped to 1, shared by bubble:3d, doughnut, pie and pie:3d.
		// Only bubble:3d names a subtype element (c:bubble3D), so for the other three the map is
		// carried but not read.
		subtypes = new java.util.HashMap();
		subtypes.put(CHARTML_GROUPING_STANDARD, "1");
		chartTypeMap.put("bubble:3d", new ChartTagToChartmlTypeMappingInfo(CHARTML_TYPE_BUBBLE, "bubble3D", subtypes));
		chartTypeMap.put("doughnut", new ChartTagToChartmlTypeMappingInfo(CHARTML_TYPE_DOUGHNUT, null, subtypes));
		chartTypeMap.put("pie", new ChartTagToChartmlTypeMappingInfo(CHARTML_TYPE_PIE, null, subtypes));
		chartTypeMap.put("pie:3d", new ChartTagToChartmlTypeMappingInfo(CHARTML_TYPE_PIE3D, null, subtypes));

		// Of-pie subtypes become c:ofPieType values: bar stays bar, and pie-pie becomes pie.
		subtypes = new java.util.HashMap();
		subtypes.put("bar", "bar");
		subtypes.put("pie-pie", "pie");
		ofPieElement = new ChartTagToChartmlTypeMappingInfo(CHARTML_TYPE_OFPIE, "ofPieType", subtypes);

		// Radar subtypes become c:radarStyle values, with markers turned into marker. Stock and
		// surface reuse this map but have no subtype element, so it has no effect on them.
		subtypes = new java.util.HashMap();
		subtypes.put("filled", "filled");
		subtypes.put("markers", "marker");
		subtypes.put(CHARTML_GROUPING_STANDARD, CHARTML_GROUPING_STANDARD);
		chartTypeMap.put("radar", new ChartTagToChartmlTypeMappingInfo(CHARTML_TYPE_RADAR, "radarStyle", subtypes));
		chartTypeMap.put("stock", new ChartTagToChartmlTypeMappingInfo(CHARTML_TYPE_STOCK, null, subtypes));
		chartTypeMap.put("surface", new ChartTagToChartmlTypeMappingInfo(CHARTML_TYPE_SURFACE, null, subtypes));

		// Scatter subtypes become c:scatterStyle values. For example, markers-smooth becomes
		// smoothMarker and straight becomes line.
		subtypes = new java.util.HashMap();
		subtypes.put("straight", "line");
		subtypes.put("markers-straight", "lineMarker");
		subtypes.put("markers", "marker");
		subtypes.put("smooth", "smooth");
		subtypes.put("markers-smooth", "smoothMarker");
		chartTypeMap.put("xy", new ChartTagToChartmlTypeMappingInfo(CHARTML_TYPE_SCATTER, "scatterStyle", subtypes));
	}

	/**
	 * The prefix to namespace mapping used in the ChartML.
	 */
	public static java.util.HashMap namespaceMap
	{
		// Returns the shared namespaces map itself rather than a copy, so changes made through
		// this property are seen by every later caller.
		get { return namespaces; }
	}

	//Check the in-dep
	public static bool isIndDep(TinyElement ndChart)
	{
		// True for area, bar and line charts in 2D or 3D form. The element's prefix is ignored
		// because only the local name is compared.
		return chartmlIndDep.contains(ndChart.getLocalName());
	}

	//Check if the element being added is the scat or bubble one for fixing
    public static bool isScat(TinyElement ndChart)
	{
		// True for scatterChart and bubbleChart only.
		return chartmlScat.contains(ndChart.getLocalName());
	}

	/**
	 * Tests if a chart is a doughnut chart.
	 */
	public static bool isDoughnut(TinyElement ndChart)
	{
		// Exact, case-sensitive local-name match against doughnutChart; isPie covers the pie
		// types.
		return (String.Equals(CHARTML_TYPE_DOUGHNUT, ndChart.getLocalName()));
	}

	/// <summary>
	/// Reads one attribute from the first node matching xpath relative to element, with the c
	/// prefix bound to the chart namespace. A missing node, a missing attribute and an empty value
	/// all give null, so callers such as isBar and isColumn need only a null check.
	/// </summary>
	public static String getSubAttr(TinyElement element, String xpath, String attr)
	{
	    element = (TinyElement) element.selectSingleNode("c", CHART_NAMESPACE, xpath);
	    if (element == null || !element.containsAttribute(attr))
	        return null;
	    // Excel apparently can save bad data.
	    String value = element.getAttribute(attr);
                if (value == null || value.Length == 0)
	        return null;
	    return value;
	}

	/// <summary>
	/// Maps a chart tag type to its ChartML chart element using only the first part returned by
	/// ChartTag.effectiveType. Bar and column both yield barChart, whose direction is set later
	/// through c:barDir, and no 3D name is ever returned. Any other base type throws
	/// IllegalArgumentException, which also stops the DataGraph constructor.
	/// </summary>
	public static String chartmlType(String type)
	{
		String tagType = ChartTag.effectiveType(type)[0];
		if (String.Equals("area", tagType))
			return CHARTML_TYPE_AREA;
		if (String.Equals("bar", tagType))
			return CHARTML_TYPE_BAR;
		if (String.Equals("bubble", tagType))
			return CHARTML_TYPE_BUBBLE;
		if (String.Equals("column", tagType))
			return CHARTML_TYPE_BAR;
		if (String.Equals("doughnut", tagType))
			return CHARTML_TYPE_DOUGHNUT;
		if (String.Equals("line", tagType))
			return CHARTML_TYPE_LINE;
		if (String.Equals("pie", tagType))
			return CHARTML_TYPE_PIE;
		if (String.Equals("radar", tagType))
			return CHARTML_TYPE_RADAR;
		if (String.Equals("stock", tagType))
			return CHARTML_TYPE_STOCK;
		if (String.Equals("surface", tagType))
			return CHARTML_TYPE_SURFACE;
		if (String.Equals("xy", tagType))
			return CHARTML_TYPE_SCATTER;
		throw new java.lang.IllegalArgumentException("Invalid chart tag type.");
	}

	/**
	 * Check if it's one of the 'category x axis' types of chart.
	 */
	public static bool isXaxisCategory(TinyElement ndChart)
	{
		// True only for barChart and bar3DChart.
		return chartmlXisCategory.contains(ndChart.getLocalName());
	}

	/**
	 * Get the side of the chart the x axis is on, for 2+ dimensional charts.
	 * @return bottom, top, null (not applicable)
	 */
	public static String getXAxSide(TinyElement ndPlotArea, TinyElement ndChart)
	{
		// Pie and doughnut charts have no axes, so they return null before any axis lookup.
		if (isPie(ndChart) || isDoughnut(ndChart))
		    return null;

	    TinyElement ndChild = (TinyElement) ndPlotArea.selectSingleNode("c", CHART_NAMESPACE, "./*[contains(name(),'Chart')]");
	    TinyElement ndAxId = (TinyElement) ndChild.selectSingleNode("c", CHART_NAMESPACE, "c:axId[1]");
	    ndAxId.getAttribute("val");

	    // The first c:axId of the chart names its independent axis. Chart-type elements also carry
	    // c:axId children, so the XPath also requires c:axPos to pick the axis element itself.
	    ndAxId = (TinyElement) ndChart.selectSingleNode("c", CHART_NAMESPACE, "c:axId[1]");
	    String valab = ndAxId.getAttribute("val");

	    TinyElement ndAx = (TinyElement) ndPlotArea.selectSingleNode("c", CHART_NAMESPACE, "./*[c:axId/@val='" + valab + "' and c:axPos]");
	    TinyElement ndAxPos = (TinyElement) ndAx.selectSingleNode("c", CHART_NAMESPACE, "c:axPos");
	    String side = ndAxPos.getAttribute("val");

	    // Both r and t report top. For horizontal bar charts the independent axis is placed at l
	    // or r (see the DataGraph constructor), so r plays the part that t plays for other charts.
	    // Any other value, including b and l, reports bottom.
	    if (String.Equals(CHARTML_AX_SIDE_RIGHT, side) || String.Equals(CHARTML_AX_SIDE_TOP, side))
	        return "top";

	    return "bottom";
	}

	/**
	 * Get the side of the chart the value axis is on, for 2+ dimensional charts.
	 * @return left, right, null (not applicable)
	 */
	public static String getAxisSide(TinyElement ndPlotArea, TinyElement ndChart)
	{
		if (isPie(ndChart) || isDoughnut(ndChart))
		    return null;

	    // The second c:axId of the chart names its value axis. As in getXAxSide, c:axPos in the
	    // XPath keeps chart elements out of the match.
	    TinyElement ndAxId = (TinyElement) ndChart.selectSingleNode("c", CHART_NAMESPACE, "c:axId[2]");
	    String valab = ndAxId.getAttribute("val");

	    TinyElement ndAx = (TinyElement) ndPlotArea.selectSingleNode("c", CHART_NAMESPACE, "./*[c:axId/@val='" + valab + "' and c:axPos]");
	    TinyElement ndAxPos = (TinyElement) ndAx.selectSingleNode("c", CHART_NAMESPACE, "c:axPos");
	    String side = ndAxPos.getAttribute("val");

	    // Both r and t report right, because a horizontal bar chart puts its value axis at b or t.
	    // Everything else reports left.
	    if (String.Equals(CHARTML_AX_SIDE_RIGHT, side) || String.Equals(CHARTML_AX_SIDE_TOP, side))
	        return "right";

	    return "left";
	}

	/// <summary>
	/// Chooses the data type for one column of a series, and a type fixed by the tag wins outright.
	/// Otherwise each row's actual value votes: nulls are skipped, the first typed value sets the
	/// type, and the first value of a different type ends the scan with TYPE_GENERIC. A column with
	/// no typed values, including an empty series, is treated as text. Example: [null, 3, 4.5]
	/// gives numeric, while [3, "x"] gives generic.
	/// </summary>
	private static int resolveChartDataType(int tagDefined, DataSeries dataSeries, int col)
	{
		if (tagDefined != TYPE_NOT_SET)
			return tagDefined;

		int numWithType = TYPE_NOT_SET;
		for (int k = 0; k < dataSeries.getNumAllRows(); k++)
		{
			Object val = dataSeries.getRow(k).getColumnActualVal(col);

			int type = resolveChartDataType(TYPE_NOT_SET, val);

			if (type == TYPE_NOT_SET)
				continue;

			if (numWithType == TYPE_NOT_SET)
			{
				numWithType = type;
				continue;
			}
			if (numWithType == type)
				continue;

			// if we get here, we have mixed data types - treat as generic and be done with it
			return TYPE_GENERIC;
		}

		return numWithType != TYPE_NOT_SET ? numWithType : TYPE_STRING;
	}

	/// <summary>
	/// Sets the text of an axis title, choosing the axis by its c:axPos side. Null or empty text
	/// leaves the document unchanged, as does an axis that has no rich-text title.
	/// </summary>
	private static void updateAxisTitle(TinyDocument document, String text, char axSide)
	{
		if (text == null || text.Length == 0)
			return;

		String fullName = "name()";
		String name = "'Ax'";

		// Builds an ends-with test, which XPath 1.0 lacks, by comparing 'Ax' with the last two
		// characters of name(). For c:catAx, name() has length 7, so the substring starts at 7 - 2
		// + 1 = 6 and gives Ax; catAx, valAx, dateAx and serAx all pass.
		String test = java.lang.String.format("%s = substring(%s, string-length(%s)- string-length(%s) +1)", new object[] { name, fullName, fullName, name });
		TinyElement element = (TinyElement) document.selectSingleNode("c", CHART_NAMESPACE, java.lang.String.format("/c:chartSpace/c:chart/c:plotArea//*[%s][./c:axPos[@val='" + axSide + "']]/c:title/c:tx/c:rich", new object[] { test }));
		if (element == null)
			return;
		// Only the first run of the first paragraph receives the text; any further runs keep their
		// old text.
		element = (TinyElement) element.selectSingleNode("a", DRAWING_MAIN_NAMESPACE, "./a:p/a:r/a:t");
		if (element != null)
			element.setText(text);
	}

	/**
	 * Match each data graph to a chart in the template ChartML (or create one) and set up its axes.
	 * @return A ChartInfo for each data graph, in the same order.
	 */
	static private java.util.List prepareChartXml(TinyDocument document, DataGraph[] dataGraphs) {
		// The steps run in this order. First every existing axis ID is collected, then the
		// template's chart elements and their axis sets. Then each data graph finds a matching
		// template chart, configures its axes, and moves or creates its element. Finally unmatched
		// charts and any axis that no data graph kept are deleted.
		TinyElement ndPlotArea = (TinyElement) document.selectSingleNode("c", CHART_NAMESPACE, "/c:chartSpace/c:chart/c:plotArea");
		// axisIDs starts as every template axis ID. Each time an axis set reuses an axis it
		// removes that ID, and whatever is left at the end is deleted from the plot area. IDs
		// created later by randIntStr are never in this list, so new axes are not removed.
		java.util.List axisIDs = getAllAxisIDs(ndPlotArea);

		// We crossmatch the charts in the template's ChartML with the new element(s).

		java.util.ArrayList chartInfoList = new java.util.ArrayList();

		java.util.ArrayList axisSetList = new java.util.ArrayList();	// could be 0, 1 or 2+ when done
		// Besides returning the chart elements, this fills axisSetList with an axis set read from
		// each template chart. Data graphs without a matching chart can borrow axes from these
		// sets.
		java.util.List elements = getChartElements(ndPlotArea, axisSetList);
		// Plot-area index of the first template chart, or -1 when the template has none. Matched
		// and new chart elements are inserted at this index, one step further for each data graph,
		// so the output charts follow the order of dataGraphs.
		int axInsert = elements.size() != 0 ? ((ChartMLElementAndIndex) elements.get(0)).getIndex() : -1;

		// for each chart generated by a tag, merge it into existing set of charts
		for (int chartOn=0; chartOn<dataGraphs.Length; chartOn++) {
			String graphBaseType = dataGraphs[chartOn].getGraphBaseType();
			String graphSubtype = dataGraphs[chartOn].getGraphSubtype();
			// Of-pie graphs use ofPieElement. Every other graph is looked up in chartTypeMap by
			// its base type, and a base type with no entry yields null here.
			ChartTagToChartmlTypeMappingInfo cttcmi = !ChartTag.isOfPie(graphBaseType,graphSubtype) ? (ChartTagToChartmlTypeMappingInfo)chartTypeMap.get(graphBaseType) : ofPieElement;

			ChartMLElementAndIndex matchElem = null;
			int matchIndex = -1;
			for (int testOn=0; testOn<elements.size(); testOn++) {
				ChartMLElementAndIndex test = (ChartMLElementAndIndex) elements.get(testOn);

				// a 3D chart matches its 2D type
				bool match = String.Equals(test.getName().Replace("3D",""), cttcmi.getChartmlElement());
				bool matchSubType = false;
				// Types whose mapping has no subtype element, such as pie, doughnut and bubble,
				// match on element name alone. Mappings whose subtype element is radarStyle,
				// ofPieType or bubble3D fall through every branch below and so leave matchSubType
				// false.
				if (cttcmi.getChartmlSubtypeElement() == null)
					matchSubType = true;
				else if (String.Equals("grouping", cttcmi.getChartmlSubtypeElement())) {
					TinyElement node = (TinyElement) test.getElement().selectSingleNode("c", CHART_NAMESPACE, "c:grouping");
					if (node != null && node.containsAttribute("val")) {
						if (graphSubtype == null)
							TRAP.trap();	// because grouping does not exist on line or pie, only bar or area
						matchSubType = cttcmi.getChartTagToChartmlSubtypeMap().get(graphSubtype).Equals(node.getAttribute("val"));
					}

				} else if (String.Equals("scatterStyle", cttcmi.getChartmlSubtypeElement())) {
					TinyElement node = (TinyElement) test.getElement().selectSingleNode("c", CHART_NAMESPACE, "c:scatterStyle");
					if (node != null && node.containsAttribute("val")) {
						if (String.Equals("markers", graphSubtype)) {
							TinyElement spPr = (TinyElement) test.getElement().selectSingleNode("c", CHART_NAMESPACE, "c:ser/c:spPr");
							if (spPr != null)
								matchSubType = (spPr.selectSingleNode("a", DRAWING_MAIN_NAMESPACE, "a:ln/a:noFill") == null ? false : true);
						} else {
							TinyElement spPr = (TinyElement) test.getElement().selectSingleNode("c", CHART_NAMESPACE, "c:ser/c:spPr");
							if (spPr != null)
								matchSubType = (spPr.selectSingleNode("a", DRAWING_MAIN_NAMESPACE, "a:ln/a:noFill") != null ? false : true);
						}
					}
				}

				// The first matching template chart wins; later candidates are ignored for this
				// data graph.
				if (match && matchSubType) {
					matchElem = test;
					matchIndex = testOn;
					break;
				}
			}

			// With a matched chart, the axis set takes that chart's axes directly. Without one, it
			// tries every axis set seen so far, from the template and from earlier data graphs, in
			// list order. XYCatAxisSet lets each compatible set overwrite the previous pick,
			// whereas ScatterAxisSet only fills slots that are still empty.
			if (dataGraphs[chartOn].axisSet != null) {
				if (matchElem != null) {
					dataGraphs[chartOn].axisSet.fromChart(ndPlotArea, matchElem.getElement(), axisIDs);
				} else {
					java.util.Iterator it = axisSetList.iterator();
					while (it.hasNext()) {
						AxisSet axisSet = (AxisSet) it.next();
						dataGraphs[chartOn].axisSet.fromAxisSet(axisSet, axisIDs);
					}
				}
			}

			// Starts with no element. It is set from the matched template chart, or from a default
			// element inserted below.
			ChartInfo ci = new ChartInfo(null);	// where we will store the info we get - or create
			if (matchIndex != -1) {
				// A matched chart that is not first in the list is moved to axInsert. setElement
				// points the list entry at the node returned by insertElement, so the lines below
				// use the node now in the tree. The stored index of that entry is not updated.
				if (matchIndex != 0) {
					matchElem = (ChartMLElementAndIndex) elements.get(matchIndex);
					matchElem.getElement().remove();
					TinyElement newElement = ndPlotArea.insertElement(axInsert, matchElem.getElement());
					matchElem.setElement(newElement);
				}
				// Removing the entry keeps one template chart from serving two data graphs. The
				// chart's series are then saved and removed, and its axis references removed, so
				// that buildInternal and doAxes can write fresh ones.
				ci.setElementChart(((ChartMLElementAndIndex) elements.get(matchIndex)).getElement());
				elements.remove(matchIndex);		// so it can only be used once
				stripStoreSeries(ci);
				stripAxes(ci);
			}

			if (ci.getElementChart() == null) {
			    // When no template chart matched, default markup for the type from
			    // ChartTypeConverter is inserted at axInsert. For a reused chart only the bar
			    // direction is refreshed: base type bar gives bar, anything else gives col, and
			    // setBarDirection ignores non-bar elements.
			    ci.setElementChart(ndPlotArea.insertElementFromOtherDoc(axInsert, ChartTypeConverter.defaultChartml(graphBaseType,graphSubtype)));
		    } else
			    setBarDirection(ci.getElementChart(), String.Equals("bar", graphBaseType));

			if (dataGraphs[chartOn].axisSet != null) {
				// doAxes writes the chart's c:axId pair and creates missing axes. The set is then
				// added to axisSetList, so later data graphs without a template match can share
				// these axes.
				dataGraphs[chartOn].axisSet.doAxes(ndPlotArea, ci.getElementChart());
				axisSetList.add(dataGraphs[chartOn].axisSet);
			}
			if (String.Equals("area", graphBaseType)) {			// if we are an area chart, have us always on next to axis
				setCrossBetween(ndPlotArea, ci, "midCat");
			} else if (dataGraphs[chartOn].axisSet != null) {
				 // Non-area charts whose first axis is a category axis get crossBetween set to
				 // between; date and value first axes are left as they are. The first c:axId read
				 // here is the one doAxes has just written.
				 TinyElement ndAddat = (TinyElement) ci.getElementChart().selectSingleNode("c", CHART_NAMESPACE, "c:axId[1]");
				 String valab = ndAddat.getAttribute("val");

				  TinyElement ndCatAx = (TinyElement) ndPlotArea.selectSingleNode("c", CHART_NAMESPACE, "c:catAx[c:axId/@val='" + valab + "']");
				if (ndCatAx != null)
					setCrossBetween(ndPlotArea, ci, "between");
			}

			chartInfoList.add(ci);

			// Offset each subsequent chart by one index.
			axInsert++;
		}

		// Template charts that no data graph claimed are removed together with their series.
		for (int elemOn=0; elemOn<elements.size(); elemOn++)
		    ((ChartMLElementAndIndex) elements.get(elemOn)).getElement().remove();

		// remove axes not used in the new graph
		elements.clear();
		// Each ID still listed belongs to a template axis that nobody reused. The axis element is
		// found by its ID and c:axPos and removed.
		java.util.Iterator iterator = axisIDs.iterator();
		while (iterator.hasNext()) {
			String id = (String) iterator.next();
			TinyElement ndAx = (TinyElement) ndPlotArea.selectSingleNode("c", CHART_NAMESPACE, "./*[c:axId/@val='" + id + "' and c:axPos]");
			ndAx.remove();
		}
		// Entry i belongs to dataGraphs[i]; buildInternal relies on this order.
		return chartInfoList;
	}

	/**
	 * Sort all the date series by their dates.
	 */
	static private void sortDates(DataGraph[] dataGraphs) {
		// Sorts the rows of every series of every graph by their first column. DateComparator
		// casts that column to IxriZa, so this must only run when the X values are dates.
		for (int graphOn=0; graphOn<dataGraphs.Length; graphOn++) {
			DataGraph dataGraph = dataGraphs[graphOn];
			for (int seriesOn=0; seriesOn<dataGraph.getNumSeries(); seriesOn++) {
				DataSeries dataSeries = dataGraph.getSeries(seriesOn);
				dataSeries.sortDates();
			}
		}
	}

	/**
	 * Check if the underlying xml chart uses dates from 1900 or 1904.
	 **/
	private static bool isDate1904(TinyDocument document, int officeVersion) {
		// 1904 is only possible in later versions of Excel
		if (officeVersion < 14)
			return false;

		// Below version 14 the result is false whatever the XML says. Otherwise a c:date1904
		// element means 1904 dates when its val is true, on or 1, or when val is missing or empty,
		// because onOffAttribute is given true as its default. No element means 1900 dates.
		TinyElement element = (TinyElement) document.selectSingleNode("c", CHART_NAMESPACE, "/c:chartSpace/c:date1904");
		return element != null && onOffAttribute(element.getAttribute("val"), true);
	}

	/// <summary>
	/// For templates below version 14, forces c:date1904 to val 0, creating the element as the
	/// first child of c:chartSpace when it is absent; newer templates are left untouched.
	/// buildInternal calls this before isDate1904, so the written node and the date conversion
	/// agree.
	/// </summary>
	private static void adjustDate1904Node(int officeVersion, TinyDocument document) {
		// 1904 is only possible in later versions of Excel
		if (officeVersion >= 14)
			return;

		//<c:date1904 val="{true, 1, false, 0, on, off}"/>
		TinyElement element = (TinyElement) document.selectSingleNode("c", CHART_NAMESPACE, "/c:chartSpace/c:date1904");
		if (element != null) {
			element.removeAttribute("val");
			element.addAttribute("val", "0");
		} else {
			TinyElement parent = (TinyElement) document.selectSingleNode("c", CHART_NAMESPACE, "/c:chartSpace");
			parent.insertElement(0, CHART_NAMESPACE, "c:date1904").addAttribute("val", "0");
		}
	}

	/// <summary>
	/// Creates an axis element in the plot area and returns it. The children are written in schema
	/// order: axId, scaling/orientation minMax, delete, axPos, tickLblPos nextTo, crossAx, and
	/// crosses max only when isCross is set. The new axis is inserted before the plot area's first
	/// c:spPr, or appended when there is none.
	/// </summary>
	static private TinyElement makeAxis(TinyElement parent, String elemName, String axId, String crosses, String pos, bool isDel, bool isCross) {
		int del = isDel ? 1 : 0;
		int crossMax = isCross ? 1 : 0;

		// must be in correct order
		int index = 0;
		// Counts children up to the first spPr. Without one, index ends equal to the child count,
		// which places the axis last.
		java.util.Iterator i = parent.children().iterator();
		while (i.hasNext()) {
			TinyElement child = (TinyElement)i.next();
			if (String.Equals("spPr", child.getLocalName()))
				break;
			index++;
		}

		TinyElement element = parent.insertElement(index, CHART_NAMESPACE, "c:" + elemName);
		element.addElement(CHART_NAMESPACE, "c:axId").addAttribute("val",  axId);
		 element.addElement(CHART_NAMESPACE, "c:scaling").addElement(CHART_NAMESPACE, "c:orientation").addAttribute("val" , "minMax");
		element.addElement(CHART_NAMESPACE, "c:delete").addAttribute("val" , del == 0 ? "0" : "1");
		  element.addElement(CHART_NAMESPACE, "c:axPos").addAttribute("val" , pos);
		element.addElement(CHART_NAMESPACE, "c:tickLblPos").addAttribute("val" , "nextTo");
		element.addElement(CHART_NAMESPACE, "c:crossAx").addAttribute("val" , crosses);
		// c:crosses max is added only when isCross is set. Both axis sets set it for axes placed
		// at t or r.
		if (crossMax != 0)
			element.addElement(CHART_NAMESPACE, "c:crosses").addAttribute("val" , "max");
		return element;
	}

	private static String randIntStr() {
	    // Random.Next gives a non-negative int below int.MaxValue, written in decimal, for example
	    // 1204937715.
	    return rnd.Next().ToString();
	}

	public static bool isPie(TinyElement ndChart)
	{
	    // True for pieChart and pie3DChart; ofPieChart and doughnutChart are not counted.
	    return String.Equals(CHARTML_TYPE_PIE, ndChart.getLocalName())
		|| String.Equals(CHARTML_TYPE_PIE3D, ndChart.getLocalName());
	}

	private static bool onOffAttribute(String attrValue, bool defaultVal) {
		// Reads an on/off attribute. Null or empty returns the default. Only the exact strings
		// true, on and 1 return true, so false, off, 0 and differently cased values such as True
		// all return false.
		int def = defaultVal ? 1 : 0;
		if (attrValue == null || attrValue.Length == 0)
			return def != 0;
		if (String.Equals(attrValue, "true") || String.Equals(attrValue, "on") || String.Equals(attrValue, "1"))
			return true;
		return false;
	}

	/// <summary>
	/// Single-value form, used by buildDataGraphs and by the per-column vote above. The tag type
	/// wins. Otherwise null gives TYPE_NOT_SET, numbers give numeric, IxriZa, Date and Calendar
	/// give date, character sequences give string, and anything else gives generic. The checks run
	/// in that order, so the first one that applies decides.
	/// </summary>
	private static int resolveChartDataType(int tagDefined, object val) {
		if (tagDefined != TYPE_NOT_SET)
			return tagDefined;

 		if (val == null)
			return TYPE_NOT_SET;

		if (val is java.lang.Number)
			return TYPE_NUMERIC;

		if (val is IxriZa || val is java.util.Date || val is java.util.Calendar)
			return TYPE_DATE;

		if (java.lang.CharSequence.IsInstance(val))
			return TYPE_STRING;

		return TYPE_GENERIC;
	}

	/**
	 * Get all the "all rows" for a data graph - one that uses non-numeric data.
	 * @param dataGraphs
	 * @param side
	 * @return
	 */
	static private DataRow[] getAllXVals(DataGraph[] dataGraphs,  String side) {
		// The type comes only from the first graph on this side with a first column and is kept
		// for later graphs. Only text or date X values are collected.
		List<DataRow> rows = new List<DataRow>();
		// If no graph on this side has first-column metadata, type stays generic, nothing is
		// collected, and an empty array is returned.
		int type = TYPE_GENERIC;
		bool typeFound = false;

		for (int graphOn=0; graphOn<dataGraphs.Length; graphOn++) {
			DataGraph dataGraph = dataGraphs[graphOn];
	        if (!String.Equals(side, dataGraph.getGraphXAxSide()))
	            continue;

	        // typeFound locks the type after the first graph on this side that has metadata. A
	        // later graph of a different type on the same side is therefore judged by that first
	        // type.
	        if (!typeFound && dataGraph.meta.Length > 0 && dataGraph.meta[0] != null)
	        {
				type = dataGraph.meta[0].getDataType();
				typeFound = true;
	        }

			// no need to sync if they are numeric - we only need this to revalidate the x axis to  match up on dates
			if (type == TYPE_STRING || type == TYPE_DATE) {
				for (int seriesOn=0; seriesOn<dataGraph.getNumSeries(); seriesOn++) {
					DataSeries series = dataGraph.getSeries(seriesOn);
					for (int rowOn = 0; rowOn < series.getNumRows(); rowOn++) {
						DataRow row = series.getRow(rowOn);

						// Duplicates are detected by Equals on the actual value of column 0,
						// keeping the first row seen, so the result is in first-seen order across
						// graphs and series. Example: series [Jan, Feb] and [Feb, Mar] give [Jan,
						// Feb, Mar]. A row whose value is null is never treated as a duplicate.
						bool exists = false;
						for (int existingOn=0; existingOn<rows.Count; existingOn++) {
						    Object test = rows[existingOn].getColumnActualVal(0);
						    Object what = row.getColumnActualVal(0);
							if (test != null && test.Equals(what)) {
								exists = true;
								break;
							}
						}
						if (!exists)
							rows.Add(row);
					}
				}
			}
		}
		return rows.ToArray();
	}

	/// <summary>
	/// Every direct child of the plot area that has c:axPos is taken as an axis, and its first
	/// c:axId val is recorded. Chart-type elements carry c:axId but no c:axPos, so they are left
	/// out. The returned list is mutable and is edited by the axis sets during prepareChartXml.
	/// </summary>
	private static java.util.List getAllAxisIDs(TinyElement elemPlot) {
	    java.util.ArrayList ids = new java.util.ArrayList();
	    TinyList axNodes = elemPlot.selectNodes("c", CHART_NAMESPACE, "./*[c:axPos]");
	    java.util.Iterator i = axNodes.iterator();
	    while (i.hasNext()) {
			TinyElement node = (TinyElement) i.next();
			TinyElement axId = (TinyElement) node.selectSingleNode("c", CHART_NAMESPACE, "./c:axId");
			ids.add(axId.getAttribute("val"));
		}
	    return ids;
	}

	/**
	 * Get all the charts that exist in the chartml.
	 * @param elemPlot The plot portion of the chart XML.
	 * @param axisSets If passed in (not null) the AxisSet objects from the chart XML are added here.
	 * @return List of the chart elements - with their index in the plot node.
	 */
	static public java.util.List getChartElements(TinyElement elemPlot, java.util.ArrayList axisSets) {
		TinyList nodes = elemPlot.selectNodes("c", CHART_NAMESPACE, "./*");
		// index counts every element child of the plot area, not only charts, so it is a position
		// that insertElement can use.
		int index = 0;
		java.util.ArrayList elements = new java.util.ArrayList();
		java.util.Iterator i = nodes.iterator();
		while (i.hasNext()) {
			TinyElement elem = (TinyElement) i.next();
			// Children whose local name is not in allChartTypes, such as layouts, axes and
			// ofPieChart, are skipped but still advance index.
			ChartType type = (ChartType)allChartTypes.get(elem.getLocalName());
			if (type != null) {
				elements.add(new ChartMLElementAndIndex(index, elem.getLocalName(), elem));
				if (axisSets != null) {
					// Axis sets exist only for the types in AxisSetFactory's map; for 3D, pie and
					// other charts, create returns null and no set is added. fromChart gets a null
					// ID list, so the template ID list in prepareChartXml is not touched here.
					AxisSet axisSet = AxisSetFactory.create(elem.getLocalName());
					if (axisSet != null) {
						axisSet.fromChart(elemPlot, elem, null);
						// fromChart marks each slot it takes as reused. Those flags are cleared
						// again here, so a template scatter set enters axisSets with both flags
						// false.
						if (axisSet is ScatterAxisSet) {
							for (int k=0; k < ((ScatterAxisSet) axisSet).axisReuse.Length; k++)
								((ScatterAxisSet) axisSet).axisReuse[k] = false;
						}
						axisSets.add(axisSet);
					}
				}
			}
			index++;
		}

		return elements;
	}

	/**
	 * Strip all the data from a series and store it for missing data, or to reuse it.
	 * @param ci The chart whose series are stripped.
	 */
	static private void stripStoreSeries(ChartInfo ci) {
		// Each series is stored in document order, so the i-th SeriesInfo later dresses the i-th
		// new series of this chart. The saved parts are element references taken before the c:ser
		// is removed. Absent parts are stored as null and are skipped when reapplied.
		TinyList serNodes = ci.getElementChart().selectNodes("c", CHART_NAMESPACE, "./c:ser");
		java.util.Iterator i = serNodes.iterator();
		while (i.hasNext()) {
			TinyElement serNode = (TinyElement) i.next();
			SeriesInfo si = new SeriesInfo();
			si.xmlProps = (TinyElement) serNode.selectSingleNode("c", CHART_NAMESPACE, "./c:spPr");
			// occurs 0 or 1 times in a series
			si.xmlMarker = (TinyElement) serNode.selectSingleNode("c", CHART_NAMESPACE, "./c:marker");
			si.xmlInvert = (TinyElement) serNode.selectSingleNode("c", CHART_NAMESPACE, "./c:invertIfNegative");
			// occurs 0 or more times in a series
			si.xmlPoint = serNode.selectNodes("c", CHART_NAMESPACE, "./c:dPt");
			si.xmlLabel = (TinyElement) serNode.selectSingleNode("c", CHART_NAMESPACE, "./c:dLbls");
			si.xmlSmooth = (TinyElement) serNode.selectSingleNode("c", CHART_NAMESPACE, "./c:smooth");
			si.extLst = (TinyElement) serNode.selectSingleNode("c", CHART_NAMESPACE, "./c:extLst");
			ci.getSerInfoList().add(si);
			serNode.remove();
		}
	}

	static private void stripAxes(ChartInfo ci) {
		// Removes every c:axId directly under the chart element. doAxes later appends the new
		// pair, so old references left in place would sit beside the new ones.
		TinyList axNodes = ci.getElementChart().selectNodes("c", CHART_NAMESPACE, "./c:axId");
		java.util.Iterator i = axNodes.iterator();
		while (i.hasNext()) {
			TinyElement axId = (TinyElement) i.next();
			axId.remove();
		}
	}

	static private void setBarDirection(TinyElement barChartElem, bool bar) {
		// Only barChart and bar3DChart are touched. c:barDir is created as the first child when
		// missing, and its val is replaced with bar for horizontal bars or col otherwise; isBar
		// and isColumn read this value back.
		int isBar = bar ? 1 : 0;
		if (!String.Equals(barChartElem.getLocalName(), CHARTML_TYPE_BAR) && !String.Equals(barChartElem.getLocalName(), CHARTML_TYPE_BAR3D))
			return;

		TinyElement newElem = (TinyElement) barChartElem.selectSingleNode("c", CHART_NAMESPACE, "./c:barDir");
		if (newElem == null)
			newElem = barChartElem.insertElement(0, CHART_NAMESPACE, "c:barDir");
		if (newElem.containsAttribute("val"))
			newElem.removeAttribute("val");
		newElem.addAttribute("val",  isBar == 0 ? "col" : "bar");
	}

	/**
	 * if an X axis is marked as midCat here it doesn't show up when an area chart is added to a chart of other types. To prevent
	 * this we need to explictly set it to not be midCat.
	 * @param ndPlotArea
	 * @param ci
	 */
	static private void setCrossBetween(TinyElement ndPlotArea, ChartInfo ci, String newValue) {
		TinyElement node = (TinyElement) ci.getElementChart().selectSingleNode("c", CHART_NAMESPACE, "c:axId[2]"); // assume 2nd axis is dependent
	    String valab = node.getAttribute("val");
	    TinyElement valAxNode = (TinyElement) ndPlotArea.selectSingleNode("c", CHART_NAMESPACE, "c:valAx[c:axId/@val='" + valab + "']");
		// When no valAx carries that ID, for example when the second axis is a category axis,
		// nothing changes. Otherwise an existing c:crossBetween simply gets the new value.
		if (valAxNode != null) {
			TinyElement crossBetwNode = (TinyElement) valAxNode.selectSingleNode("c", CHART_NAMESPACE, "c:crossBetween");
			if (crossBetwNode == null) {
				// Without a c:crossBetween, one is inserted right after c:crossAx, or one place
				// further when c:crosses or c:crossesAt follows. Example, for an axis built by
				// makeAxis with crosses: axId 0, scaling 1, delete 2, axPos 3, tickLblPos 4,
				// crossAx 5, crosses 6 gives index 5 + 1 + 1 = 7, just after crosses. With no
				// c:crossAx, indexAxId stays 0 and the node goes at 1 or 2.
				int index = 0;
				int indexAxId = 0;
				int crosses = -1;
				int crossesAt = -1;
				java.util.Iterator i = valAxNode.children().iterator();
				while (i.hasNext()) {
					TinyNode child = (TinyNode) i.next();
					String childName = child.getLocalName();
					if (String.Equals("crossAx", childName)) {
						indexAxId = index;
					} else if (String.Equals("crosses", childName)) {
						crosses = index;
						break;
					} else if (String.Equals("crossesAt", childName)) {
						crossesAt = index;
						break;
					}
					index++;
				}

				index = indexAxId + 1;
				if (crosses != -1 || crossesAt != -1)
					index++;

				crossBetwNode = valAxNode.insertElement(index, CHART_NAMESPACE, "c:crossBetween");
			}

			if (crossBetwNode.containsAttribute("val"))
				crossBetwNode.removeAttribute("val");
			crossBetwNode.addAttribute("val",  newValue);
		}
	}


	/**
 * Take a ChartML for an existing 'base' chart, merge the passed in all-text-form data into it as
 * ChartML and return that ChartML.
 *
 * @param chartXmlString XML data for chart being filled in.
 * @param tag Tag with all the data this chart loads.
 * @param chartData Data from the user to fill in the chart.
 * @return A new ChartML for the passed in information.
 */
	static public String updateChart(String chartXmlString, ChartTag tag, IChartDataSet chartData, int templateOfficeVersion) {
		// Thin wrapper over ChartBuilder with no point limit set, so no series are trimmed. The
		// removal counts in the result are discarded and only the serialized document is returned.
		// It throws whatever build throws, including for a null tag.
		ChartBuilderResult result = new ChartBuilder().setChartXml(chartXmlString)
			.setTag(tag).setChartDataSet(chartData).setTemplateOfficeVersion(templateOfficeVersion).build();
		return result.document.buildString(false);
	}

  	public static void syncDataRows(DataGraph[] dataGraphs) {
		// Makes the X labels of all string-keyed and date-keyed graphs agree, one side at a time:
		// bottom-axis graphs are synced with each other, then top-axis graphs. For each such
		// series a new series is built in the merged order, reusing existing rows matched by label
		// and inserting placeholder rows for missing labels. Rows whose label is not in the merged
		// list are left out. Example: merged [Jan, Feb, Mar] and series [Jan, Mar] give [Jan,
		// empty Feb, Mar].
		String[] sides = new String[] { "bottom", "top" };
		for (int side = 0; side < sides.Length; side++) {

			// if we have multiple x axes, we must do a slow but safe synch across the whole dataset we have
			DataRow[] allRows = getAllXVals(dataGraphs, sides[side]);

			for (int graphOn=0; graphOn<dataGraphs.Length; graphOn++) {
				DataGraph dataGraph = dataGraphs[graphOn];
				// Graphs without first-column metadata have no known X type and are skipped.
				if (dataGraph.meta.Length == 0 || dataGraph.meta[0] == null)
					continue;

				if (!String.Equals(sides[side], dataGraph.getGraphXAxSide()))
					continue;

				// no need to sync if they are numeric - we only need this to revalidate the x axis to  match up on dates
				if (dataGraph.meta[0].getDataType() == TYPE_STRING  || dataGraph.meta[0].getDataType() == TYPE_DATE) {
					for (int seriesOn=0; seriesOn<dataGraph.getNumSeries(); seriesOn++) {
						DataSeries series = dataGraph.getSeries(seriesOn);
						DataSeries newSeries = new DataSeries(series.title, series.ohlvc);

						for (int rowOn = 0; rowOn < allRows.Length; rowOn++) {
							DataRow dataRow = allRows[rowOn];

	                        String rowstrval = dataRow.getColumnStringVal(0);
	                        // Matching here uses the string label of column 0, whereas getAllXVals
	                        // merged by actual value.
	                        int existingRowOn = series.indexOf(rowstrval);
							if (existingRowOn == -1) {
								// The placeholder goes into both series. The old series gets one
								// at rowOn using its own column count. The new series gets a
								// separate row with the column count of the old series' first row.
								// Columns after the label are null and are written as #N/A later.
								series.insertNullData(rowOn, rowstrval, dataRow.getColumnActualVal(0));
								newSeries.insertNullData(rowOn, rowstrval, dataRow.getColumnActualVal(0), series.getRow(0).getNumColumns());
							} else {
								// ensure it is the same instance as that in 'series'.
								DataRow row = series.getRow(existingRowOn);
								newSeries.addRow(row);
							}
						}
						// The rebuilt series replaces the old one at the same position in the
						// graph's list.
						dataGraph.series.set(seriesOn, newSeries);
					}
				}
		   }
		}
	}

	static private TinyElement insertNewChartElem(TinyElement ndParent, int index, String seriesStyleType, ChartTagToChartmlTypeMappingInfo chartTagToChartmlMap) {
		// Builds a chart-type element from a mapping and inserts it at index under ndParent. The
		// subtype element is added only when the mapping has one and seriesStyleType maps to a
		// value. Names containing pie or doughnut (including pie3DChart and ofPieChart) get
		// varyColors 1, and doughnut also gets holeSize 50. Names containing line or scatter
		// (including line3DChart) get marker and smooth flags.
		TRAP.trap(String.Equals(chartTagToChartmlMap.getChartmlElement(), CHARTML_TYPE_AREA3D));
		TRAP.trap(String.Equals(chartTagToChartmlMap.getChartmlElement(), CHARTML_TYPE_STOCK));
		TRAP.trap(String.Equals(chartTagToChartmlMap.getChartmlElement(), CHARTML_TYPE_SURFACE3D));
		TRAP.trap(String.Equals(chartTagToChartmlMap.getChartmlElement(), CHARTML_TYPE_SURFACE));

		TinyElement chartmlType = ndParent.insertElement(index, CHART_NAMESPACE, "c:" + chartTagToChartmlMap.getChartmlElement());

		if (chartTagToChartmlMap.getChartmlSubtypeElement() != null) {
			String chartmlSubtypeElementVal = (String)chartTagToChartmlMap.getChartTagToChartmlSubtypeMap().get(seriesStyleType);
			TRAP.trap(chartmlSubtypeElementVal == null);
			if (chartmlSubtypeElementVal != null)
				chartmlType.addElement(CHART_NAMESPACE, "c:" + chartTagToChartmlMap.getChartmlSubtypeElement()).addAttribute("val",  chartmlSubtypeElementVal);
		}

		if (chartTagToChartmlMap.getChartmlElement().IndexOf("pie") != -1 || chartTagToChartmlMap.getChartmlElement().IndexOf("doughnut") != -1) {
			chartmlType.addElement(CHART_NAMESPACE, "c:varyColors").addAttribute("val",  "1"); // pie/doughnut charts require that this element be here
			if (chartTagToChartmlMap.getChartmlElement().IndexOf("doughnut") != -1)
				chartmlType.addElement(CHART_NAMESPACE, "c:holeSize").addAttribute("val", "50"); // 50 percent hole size for doughnut
		}

		if (chartTagToChartmlMap.getChartmlElement().IndexOf("line") != -1 || chartTagToChartmlMap.getChartmlElement().IndexOf("scatter") != -1) {
			// marker and smooth are set from substrings of the style. markers-smooth gives 1 and
			// 1, straight gives 0 and 0, and a null style gives 0 for both.
			String marker = "0";
			String smooth = "0";
			if (seriesStyleType != null) {
				if (seriesStyleType.IndexOf("markers") != -1)
					marker = "1";
				if (seriesStyleType.IndexOf("smooth") != -1)
					smooth = "1";
			}
			chartmlType.addElement(CHART_NAMESPACE, "c:marker").addAttribute("val",  marker);
			chartmlType.addElement(CHART_NAMESPACE, "c:smooth").addAttribute("val",  smooth);
		}
		return chartmlType;
	}
	/**
	 * Pull all the 'a:t' elements from anywhere in this draw element.
	 * @param element
	 * @return
	 */
	static public String getRunText(TinyElement element) {
		// Concatenates the text of the first a:t in every a:r below element, in document order,
		// with no separator between runs or paragraphs. No runs gives an empty string.
		StringBuilder buf = new StringBuilder();

		TinyList pNodes = element.selectNodes("a", DRAWING_MAIN_NAMESPACE, ".//a:r");
		java.util.Iterator i = pNodes.iterator();
		while (i.hasNext()) {
			element = (TinyElement) i.next();
			element = (TinyElement) element.selectSingleNode("a", DRAWING_MAIN_NAMESPACE, "./a:t");
			if (element != null)
				buf.Append(element.getText());
		}
		return buf.ToString();
	}

	/*
	 * Color is either a CT_SRgbColor(<srgbClr val="rgb"/>) or a CT_SchemeColor(<schemeClr val="schemeColorValue"/>).
	 */
	static private String getPropColor(DocHeader docHeader, TinyElement color) {
	    // Resolves a color element to a hex string. An a:srgbClr child is parsed from its hex val,
	    // and an unparsable value returns null. Otherwise, and only when docHeader is given, an
	    // a:schemeClr is resolved through the theme's color map. With neither, the method returns
	    // null.
	    RgbColor val = null;

        TinyElement rgbNode = (TinyElement) color.selectSingleNode("a", DRAWING_MAIN_NAMESPACE, "./a:srgbClr");
	    if (rgbNode != null) {
		    try {
		        String str = rgbNode.getAttribute("val");
				val= new RgbColor("0x" + str);
	        }
	        catch(java.lang.NumberFormatException) {
				TRAP.trap();
				return null;
			}
        } else if (docHeader != null) {
			// via http://msdn.microsoft.com/en-us/library/documentformat.openxml.drawing.schemecolor_members.aspx
			rgbNode = (TinyElement) color.selectSingleNode("a", DRAWING_MAIN_NAMESPACE, "./a:schemeClr");
			if (rgbNode != null) {
			    String str = rgbNode.getAttribute("val");
			    val = docHeader.getTheme().getColorFromClrMap(str);
			}
		}
	    //<xsd:complexType name="CT_SRgbColor">
	    //  <xsd:sequence>
	    //    <xsd:group ref="EG_ColorTransform" minOccurs="0" maxOccurs="unbounded"/>
	    //  </xsd:sequence>
	    //  <xsd:attribute name="val" type="ST_HexColorRGB" use="required"/>
	    //</xsd:complexType>
	    //
	    //<xsd:group name="EG_ColorTransform">
	    //  <xsd:choice>
	    //    <xsd:element name="tint" type="CT_PositiveFixedPercentage"/>
	    //    <xsd:element name="shade" type="CT_PositiveFixedPercentage"/>
	    //    <xsd:element name="comp" type="CT_ComplementTransform"/>
	    //    <xsd:element name="inv" type="CT_InverseTransform"/>
	    //    <xsd:element name="gray" type="CT_GrayscaleTransform"/>
	    //    <xsd:element name="alpha" type="CT_PositiveFixedPercentage"/>
	    //    <xsd:element name="alphaOff" type="CT_FixedPercentage"/>
	    //    <xsd:element name="alphaMod" type="CT_Percentage"/>
	    //    <xsd:element name="hue" type="CT_PositiveFixedAngle"/>
	    //    <xsd:element name="hueOff" type="CT_Angle"/>
	    //    <xsd:element name="hueMod" type="CT_PositivePercentage"/>
	    //    <xsd:element name="sat" type="CT_Percentage"/>
	    //    <xsd:element name="satOff" type="CT_Percentage"/>
	    //    <xsd:element name="satMod" type="CT_Percentage"/>
	    //    <xsd:element name="lum" type="CT_Percentage"/>
	    //    <xsd:element name="lumOff" type="CT_Percentage"/>
	    //    <xsd:element name="lumMod" type="CT_Percentage"/>
	    //    <xsd:element name="red" type="CT_Percentage"/>
	    //    <xsd:element name="redOff" type="CT_Percentage"/>
	    //    <xsd:element name="redMod" type="CT_Percentage"/>
	    //    <xsd:element name="green" type="CT_Percentage"/>
	    //    <xsd:element name="greenOff" type="CT_Percentage"/>
	    //    <xsd:element name="greenMod" type="CT_Percentage"/>
	    //    <xsd:element name="blue" type="CT_Percentage"/>
	    //    <xsd:element name="blueOff" type="CT_Percentage"/>
	    //    <xsd:element name="blueMod" type="CT_Percentage"/>
	    //  </xsd:choice>
	    //</xsd:group>
	    if (val == null)
	        return null;

	    // Transforms are read from the same color child that produced val. They are applied in a
	    // fixed order (tint, lumMod, lumOff, satMod, satOff), each through an HSLColor round trip,
	    // whatever their order in the XML. Each transform that is present replaces val with the
	    // adjusted color.
	    TinyElement rgbNode2 = (TinyElement) rgbNode.selectSingleNode("a", DRAWING_MAIN_NAMESPACE, "./a:tint");
	    if (rgbNode2 != null) {
	        HSLColor hslColor = new HSLColor(val);
	        hslColor.setTintPercentage(rgbNode2.getAttribute("val"));
	        val =hslColor.getRGBColor();
	    }

	    rgbNode2 = (TinyElement) rgbNode.selectSingleNode("a", DRAWING_MAIN_NAMESPACE, "./a:lumMod");
	    if (rgbNode2 != null) {
	        HSLColor hslColor = new HSLColor(val);
	        // The lumMod, lumOff, satMod and satOff values are parsed as integers, so a
	        // non-integer val throws NumberFormatException here; only the srgbClr parse above is
	        // caught.
	        hslColor.applyLumMod(java.lang.Integer.parseInt(rgbNode2.getAttribute("val")));
	        val =hslColor.getRGBColor();
	    }

	    rgbNode2 = (TinyElement) rgbNode.selectSingleNode("a", DRAWING_MAIN_NAMESPACE, "./a:lumOff");
	    if (rgbNode2 != null) {
	        HSLColor hslColor = new HSLColor(val);
	        hslColor.applyLumOff(java.lang.Integer.parseInt(rgbNode2.getAttribute("val")));
	        val =hslColor.getRGBColor();
	    }

	    rgbNode2 = (TinyElement) rgbNode.selectSingleNode("a", DRAWING_MAIN_NAMESPACE, "./a:satMod");
	    if (rgbNode2 != null) {
	        HSLColor hslColor = new HSLColor(val);
	        hslColor.applySatModRestricted(java.lang.Integer.parseInt(rgbNode2.getAttribute("val")));
	        val=hslColor.getRGBColor();
	    }

	    rgbNode2 = (TinyElement) rgbNode.selectSingleNode("a", DRAWING_MAIN_NAMESPACE, "./a:satOff");
	    if (rgbNode2 != null) {
	        TRAP.trap();
	        HSLColor hslColor = new HSLColor(val);
	        hslColor.applySatOff(java.lang.Integer.parseInt(rgbNode2.getAttribute("val")));
	        val=hslColor.getRGBColor();
	    }
	    return val.toHexString();
	}

	/**
	 * Check if a chart is a column type
	 */
	 public static bool isColumn( TinyElement chartElement ) {
		 // Column charts are bar charts whose c:barDir val is col. A missing c:barDir gives false
		 // here and in isBar.
		 String dir = ChartUtils.getSubAttr(chartElement, "./c:barDir", "val");
		 if (dir != null && String.Equals(dir, "col"))
			 return true;
		 return false;
	 }

	/**
	 * Check if a chart is a bar type
	 */
	 public static bool isBar( TinyElement chartElement ) {
		 String dir = ChartUtils.getSubAttr(chartElement, "./c:barDir", "val");
		 if (dir != null && String.Equals(dir, "bar"))
			 return true;
		 return false;
	 }

	/**
	 * Used for passing a tag to a unit test rather than a document.
	 * @deprecated
	 */
	public static String updateTag(String drawingElementXml, BaseTag tag) {
		try {
			// Parses the drawing XML as UTF-8 and edits the first wp:docPr found anywhere: a
			// non-empty descr is removed, and when a tag is given its text is written as the new
			// descr. Any exception during parsing or editing returns the input unchanged.
			TinyDocument document = TinyDocument.load(new java.io.ByteArrayInputStream(Encoding.UTF8.GetBytes(drawingElementXml)));
			TinyElement spNode = (TinyElement) document.selectSingleNode("wp", DRAWING_WORDML_NAMESPACE, "//wp:docPr");
			if (spNode != null) {
				String descr = spNode.getAttribute("descr");
				if (descr != null && descr.Length > 0)
					spNode.removeAttribute("descr");
				if (tag != null) {
					TRAP.trap();
					spNode.addAttribute("descr", tag.toText());
				}
			}
			return document.buildString(false);
		} catch ( Exception ) {
			return drawingElementXml;
		}
	}

	/**
	 * Take a ChartML for an existing 'base' chart, merge the passed in all-text-form data into it as
	 * ChartML and return that ChartML.
	 *
	 * @param tag Tag with all the data this chart loads.
	 * @param chartData Data from the user to fill in the chart.
	 * @return A new ChartML for the passed in information.
	 */
	public static IChartMLCarrier toChartML(ChartTag tag, IChartDataSet chartData, int templateOfficeVersion) {
        // Only a tag whose data is an ElementChart with non-empty chart XML is accepted. Anything
        // else, including a null tag, ends in TagException 28.
        String xml = null;
        if (tag != null && tag.getData() is ElementChart)
            xml = ((ElementChart)tag.getData()).getChartXml();

        if (StringUtils.isNullOrEmpty(xml))
            throw new TagException(28, "Chart tags must be a chart (not text)", tag);

		String updatedChartXml = updateChart(xml, tag, chartData, templateOfficeVersion);
		  TinyChartML chartml = new TinyChartML(updatedChartXml);
		  // The updated XML is parsed into a TinyChartML and serialized again before being wrapped
		  // in a ChartMLCarrier built from the tag's data.
		  updatedChartXml = chartml.buildString();

		net.obteren.format.ChartMLCarrier carrier = new net.obteren.format.ChartMLCarrier((ElementChartBase)tag.getData());
		carrier.setChartXml("", updatedChartXml);
		return (carrier);
	}

  public static void main(String[] args)
  {
      // Command-line driver. It reads the input file line by line, joining lines with the platform
      // newline, and runs updateChart with an empty thumbnail data set and template version 14.
      // The result is written as UTF-8 without a byte-order mark. Debug mode is switched on for
      // the run and restored at the end.
      bool debugMode = TRAP.isDebugMode();

      TRAP.setDebugMode(true);

	// This is not fully written, but is better than no test at all.

	if (args.Length != 2) {
	    System.Console.WriteLine( "usage: xml_in xml_out" );
	    return;
	  }

	// read and decode file
	StringBuilder buffer = new StringBuilder();
	StreamReader buffinput = new StreamReader(args[0]);
	String inputLine;
	String newline = System.Environment.NewLine;
	    while ((inputLine = buffinput.ReadLine()) != null)
	    {
	      buffer.Append(inputLine);
	      buffer.Append(newline);
	    }
	  String theString = buffer.ToString();

	    // Empty dataset for thumbnails.
	    ThumbnailDataSet chartData = new ThumbnailDataSet("column:clustered");

		String updatedChartXml = updateChart(theString, null, chartData, 14);

	  // write that string back out
       StreamWriter buffoutput = new StreamWriter(args[1], false, new UTF8Encoding(false));
      buffoutput.Write(updatedChartXml);
      buffoutput.Close();

	  TRAP.setDebugMode(debugMode);
  }

  /**
   * memory data storage for a Chart Graph
   */
  public class DataGraph {
	/// <summary>
	/// Working copy of one graph of a data set. numColumns counts the data columns, one fewer than
	/// the source reports, and meta holds one metadata entry per data column. The constructor hands
	/// the meta array itself to the axis set while it is still all nulls; buildDataGraphs later
	/// fills it in place, and the axis set sees those entries.
	/// </summary>
	internal int numColumns;
	String graphBaseType, graphSubtype;
	String graphYAxSide;
	String graphXAxSide;
	String dateRange;
	internal ChartColumnMetaData[] meta;

	internal java.util.List series;

	internal AxisSet axisSet;

	internal DataGraph(IGraphDataSet src) {
		numColumns = src.getNumColumns() - 1;
		graphBaseType = src.getGraphBaseType();
		graphSubtype = src.getGraphSubtype();
		graphYAxSide = src.getGraphYAxSide();
		graphXAxSide = src.getGraphXAxSide();
		dateRange = src.getDateRange();

		meta = new ChartColumnMetaData[numColumns];

		// chartmlType throws for an unknown base type. Bar, column, area and line get an
		// XYCatAxisSet, xy and bubble get a ScatterAxisSet, and every other type gets null,
		// meaning the graph has no axes of its own.
		axisSet = AxisSetFactory.create(chartmlType(graphBaseType));
		if (axisSet != null)
			axisSet.setInDataGraph(true);
		if (axisSet is XYCatAxisSet) {
			// Horizontal bars swap the roles of the sides: the independent axis goes to l or r and
			// the value axis to b or t. Example: Y side left and X side bottom give X at l and Y
			// at b, while Y side right and X side top give X at r and Y at t.
			if (String.Equals("bar", graphBaseType)) {
				String axSideY = !String.Equals("left", graphYAxSide) ? CHARTML_AX_SIDE_TOP : CHARTML_AX_SIDE_BOTTOM;
				String axSideX = !String.Equals("bottom", graphXAxSide) ? CHARTML_AX_SIDE_RIGHT : CHARTML_AX_SIDE_LEFT;
				((XYCatAxisSet) axisSet).ctor(meta,  axSideX, axSideY);
			} else {
				// For other category charts, Y side left gives l and anything else r; X side
				// bottom gives b and anything else t.
				String axSideY = !String.Equals("left", graphYAxSide) ? CHARTML_AX_SIDE_RIGHT : CHARTML_AX_SIDE_LEFT;
				String axSideX = !String.Equals("bottom", graphXAxSide) ? CHARTML_AX_SIDE_TOP : CHARTML_AX_SIDE_BOTTOM;
				((XYCatAxisSet) axisSet).ctor(meta,  axSideX, axSideY);
			}
		} else if (axisSet is ScatterAxisSet) {
			// Scatter and bubble graphs always put X at b; only the Y side follows the graph.
			String axSideY = !String.Equals("left", graphYAxSide) ? CHARTML_AX_SIDE_RIGHT : CHARTML_AX_SIDE_LEFT;
			((ScatterAxisSet) axisSet).ctor(meta,  CHARTML_AX_SIDE_BOTTOM, axSideY);
		}

		series = new java.util.ArrayList();
	}

	public int getNumSeries() {
		return series.size();
	}

	public DataSeries getSeries(int index) {
		return (DataSeries)series.get(index);
	}

	public void addSeries(DataSeries seriesAdd) {
		series.add(seriesAdd);
	}

	public String getGraphXAxSide() {
		return graphXAxSide;
	}

	public String getGraphYAxSide() {
		return graphYAxSide;
	}

	public String getGraphBaseType() {
		return graphBaseType;
	}

	public String getGraphSubtype() {
		return graphSubtype;
	}

	public String getDateRange() {
		return dateRange;
	}


	 public String getGraphFullType() {
		// Base type and subtype joined by a colon, for example line:standard. A null subtype gives
		// a trailing colon, as in line:.
		return graphBaseType + ":" + graphSubtype;
	}
  }

  /**
   * memory data storage for a Chart Data Set
   */
  public class DataSeries {
	// title of the series
	internal String title;
	/// <summary>
	/// Working copy of one series: its title, the ohlvc value from the source series, and its rows
	/// in display order. syncDataRows may replace a DataSeries with a rebuilt one.
	/// </summary>
	internal String ohlvc;
	java.util.List rows;

	internal DataSeries(String title, String ohlvc) {
		this.title = title;
		this.ohlvc = ohlvc;
		rows = new java.util.ArrayList();
	}

	/**
	 * Sorts this series in date order.
	 */
	public void sortDates() {
		// Copies the rows out, sorts them with DateComparator and writes them back into the same
		// list, so existing references to this series see the new order.
		List<DataRow> unsorted = new List<DataRow>();
		for (int rowOn = 0; rowOn < rows.size(); rowOn++)
			unsorted.Add((DataRow)rows.get(rowOn));
		// OrderBy keeps rows with equal dates in their order
		List<DataRow> sorted = unsorted.OrderBy(r => r, new DateComparator(this)).ToList();
		rows.clear();
		foreach (DataRow row in sorted)
			rows.add(row);
	}

	public int getNumAllRows() {
		return rows.size();
	}

	public DataRow getRow(int index) {
		return (DataRow)rows.get(index);
	}

	public void addRow(DataRow row) {
		rows.add(row);
	}

	/**
	 * Get the 1st row matching the passed in label.
	 * @param label
	 * @return Index matching the 1st matching row that is found, or -1 if none of the rows match.
	 */
	public int indexOf(String label) {
		// Compares only the string form of column 0; rows with a null label are skipped rather
		// than matched.
		for (int rowOn=0; rowOn<rows.size(); rowOn++) {
			String test = getRow(rowOn).getColumnStringVal(0);
			if (test != null && test.Equals(label))
		        return rowOn;
		}
		return -1;
	}

	public void insertNullData(int indexInsert, String label, Object actualVal) {
		// Inserts a placeholder row at indexInsert, shifting later rows down. Its width is taken
		// from row 0, so the series must already hold a row. Column 0 gets the label and actual
		// value, and every other column gets null.
		int numCols = getRow(0).getNumColumns();
		DataRow dataRow = new DataRow(numCols);
		dataRow.setColumnValue(0, label, actualVal);
		for (int colOn=1; colOn<numCols; colOn++)
			dataRow.setColumnValue(colOn, null, null);

		rows.add(indexInsert, dataRow);
	}

	public void insertNullData(int indexInsert, String label, Object actualVal, int numCols) {
		// Same as above, but with the width given by the caller, for a series that may still be
		// empty. syncDataRows uses this for the series it is building.
		DataRow dataRow = new DataRow(numCols);
		dataRow.setColumnValue(0, label, actualVal);
		for (int colOn=1; colOn<numCols; colOn++)
			dataRow.setColumnValue(colOn, null, null);

		rows.add(indexInsert, dataRow);
	}

	public int getNumRows() {
		return rows.size();
	}

	public bool hasErrorBars() {
	    // Decided by the first row alone, and only by its upper value; later rows and errDown are
	    // not checked.
	    return (rows.size() > 0 && ((DataRow)rows.get(0)).getErrUp() != null);
	}

	public double[] getErrUps() {
	    // One entry per row. Rows without an upper value leave 0.0, so errUps of [0.5, null] write
	    // 0.5 and 0.0.
	    double[] vals = new double[rows.size()];
	    for (int i=0; i<rows.size(); i++) {
            if (((DataRow)rows.get(i)).getErrUp() != null)
    	        vals[i] = ((DataRow)rows.get(i)).getErrUp().doubleValue();
        }
		return vals;
	}

	public double[] getErrDowns() {
	    double[] vals = new double[rows.size()];
	    for (int i=0; i<rows.size(); i++) {
            if (((DataRow)rows.get(i)).getErrDown() != null)
    	        vals[i] = ((DataRow)rows.get(i)).getErrDown().doubleValue();
        }
		return vals;
	}

	  internal class DateComparator : IComparer<DataRow> {
		  internal DataSeries parent;
		internal DateComparator(DataSeries parent) { this.parent = parent; }
		/// <summary>
		/// Orders rows by the actual value of column 0, and null rows compare as equal. The left
		/// value is unboxed and cast to IxriZa, so a non-date X value throws InvalidCastException.
		/// The right value is unboxed and passed to compareTo.
		/// </summary>
		public int Compare( DataRow a, DataRow b ) {
            if (a == null || b == null)
	            return 0;

	        return ((IxriZa)ObterenWrapper.unbox(a.getColumnActualVal(0))).compareTo(ObterenWrapper.unbox(b.getColumnActualVal(0)));
		}

	  }
  }

  /**
   * memory data storage for a Chart Data Set row (one or more columns)
   */
  public class DataRow {
	/// <summary>
	/// One row of a series. The string values are what buildInternal writes into c:v, with null
	/// meaning #N/A. The actual values feed type detection, duplicate merging and date sorting.
	/// Error bar values are nullable and default to null.
	/// </summary>
	internal String[] columnStringVals;
	Object[] columnActualVals;

	java.lang.Double errUp;
	java.lang.Double errDown;

	internal DataRow(int numColumns) {
		columnStringVals = new String[numColumns];
		columnActualVals = new Object[numColumns];
	}

	public void setErrorBars(java.lang.Double errUp, java.lang.Double errDown) {
	    this.errUp = errUp;
	    this.errDown = errDown;
    }

	   public void setColumnValue(int index, String stringVal, Object actualVal ) {
		columnStringVals[index] = stringVal;
		columnActualVals[index] = actualVal;
	}

	public String getColumnStringVal(int index) {
		return columnStringVals[index];
	}

	public Object getColumnActualVal(int index) {
		return columnActualVals[index];
	}

	  public int getNumColumns() {
		return columnStringVals.Length;
	}


	public java.lang.Double getErrUp() {
		return errUp;
	}

	public java.lang.Double getErrDown() {
		return errDown;
	}
  }

  /**
    * Create a set of DataGraphs that match (are of the same type) as the  DataGraph's from the passed in chartData. This acts as a way for us to copy the data from that data set so
    * we can sort it, process it, etc.
    * @param isDate1904 If true, the document uses 1904 as the base year for dates - else 1900.
    */
  public static DataGraph[] buildDataGraphs(IChartDataSet chartData, bool isDate1904) {
	// adjust is 1 for documents using 1904-based dates and selects the day shift applied to date
	// values below.
	int adjust = isDate1904 ? 1 : 0;

	DataGraph[] dataGraphs = new DataGraph[chartData.graphs().size()];

	for (int i = 0; i < chartData.graphs().size(); i++) {
		IGraphDataSet graphDataSet =
				(IGraphDataSet)chartData.graphs().get(i);
		 // The source reports its columns including a first one that is not copied. Data column k
		 // of a row holds plot point value k and uses source metadata k + 1, so each DataRow has
		 // numCols - 1 slots.
		 int numCols = graphDataSet.getNumColumns();
		dataGraphs[i] = new DataGraph(graphDataSet);

		java.util.Iterator seriesIter = graphDataSet.getSeries().iterator();
		while (seriesIter.hasNext()) {
			IChartSeries chartSeries = (IChartSeries)seriesIter.next();
			DataSeries series = new DataSeries(chartSeries.getTitle(), chartSeries.getOHLCV());
			dataGraphs[i].addSeries(series);

			for (int j = 0; j < chartSeries.getPlotPoints().Length; j++) {
				IChartPlotPoint plotPoint = chartSeries.getPlotPoints()[j];

				DataRow dataRow = new DataRow(numCols - 1);
				series.addRow(dataRow);

				dataRow.setErrorBars(plotPoint.getErrUp(), plotPoint.getErrDown());

				for (int k = 0; k < numCols - 1; k++) {
					ChartColumnMetaData columnMetaData = graphDataSet.getColumnMetaData()[k + 1];

					// Metadata is recorded at the first point of a series, and only when the slot
					// is still empty. A graph with no series, or only empty series, keeps null
					// metadata, which makes syncDataRows and buildInternal skip it or its columns.
					if (j == 0 && dataGraphs[i].meta[k] == null)
						dataGraphs[i].meta[k] = columnMetaData;

					String resultString;
					// Each value is typed on its own unless the column metadata fixes the type.
					int type = resolveChartDataType(columnMetaData.getDataType(), plotPoint.getObject(k));
					switch (type) {
					case TYPE_GENERIC:
					case TYPE_STRING: {
						TRAP.trap(type == TYPE_GENERIC);
						Object obj = plotPoint.getObject(k);
						resultString = obj != null ? obj.ToString() : null;
						break;
					}
					case TYPE_DATE:
						// date type
						try {
						    IxriZa val = plotPoint.getDate(k);
						    if (val == null)
						        resultString = null;
						    else {
						        double xlsTime = val.getExcelDatetime(true);

						        // dates in a 1904 based document are 1462 days smaller
						        if (0!=adjust) xlsTime -= 1462d;

						        // The day number from getExcelDatetime is stored as decimal text.
						        // With adjust set, for example, 45000 becomes 43538.
						        resultString = java.lang.Double.toString(xlsTime);
						    }
						} catch(IllegalOperationException e) {
				            // A value that cannot be read as a date is rethrown as a
				            // RuntimeException with the cause attached.
				            String str = "Unexpected non-date value. {C71990F3-EDC5-4718-A996-4087E0796B05}";
							throw new java.lang.RuntimeException(str, e);
						}
						break;
					case TYPE_NUMERIC:
						// numeric type
                        try {
       						java.lang.Number val = plotPoint.getNumber(k);
						    // Null, infinite and NaN numbers become a null string, which is later
						    // written as #N/A.
						    resultString = val != null && !NumberUtils.isInfinite(val) && !NumberUtils.isNaN(val) ? val.toString() : null;
						} catch(IllegalOperationException e) {
				            String str = "Unexpected non-number value. {0442716D-5314-4787-BE76-0D740E207CB1}";
							throw new java.lang.RuntimeException(str, e);
						}
						break;
					default: {
						 Object obj = plotPoint.getObject(k);
						resultString = obj != null ? obj.ToString() : null;
						break;
					}
					}
					// The raw object from getObject is kept alongside the string form, whatever
					// the type.
					dataRow.setColumnValue(k, resultString, plotPoint.getObject(k));
				}
			}
		}
	}
	return dataGraphs;
  }

  internal class ChartInfo {
	  /// <summary>
	  /// Per-chart state carried from prepareChartXml to buildInternal: the chart element, the
	  /// template series saved from it, and seriesOn, the position of the next saved series to
	  /// reapply.
	  /// </summary>
	  private TinyElement elementChart;
	  java.util.List serInfoList;
	  int seriesOn;

	  internal ChartInfo(TinyElement elementChart ) {
		  this.elementChart = elementChart;
		  serInfoList = new java.util.ArrayList();
	  }

	  internal TinyElement getElementChart() {
		return elementChart;
	}

	internal TinyElement setElementChart(TinyElement elementChart) {
		this.elementChart = elementChart;
		  return elementChart;
	}

	internal java.util.List getSerInfoList() {
		return serInfoList;
	}

	internal int getSeriesOn() {
		return seriesOn;
	}

	internal int incSeriesOn() {
		 // Returns the old value and then advances, like a post-increment.
		 int res = seriesOn;
		  seriesOn = seriesOn + 1;
		  return res;
	}
  }
  public class ChartMLElementAndIndex {
	/// <summary>
	/// A template chart element with its name and the plot-area position it had when collected.
	/// prepareChartXml reads only the first entry's index, and indexes are not updated when
	/// elements move.
	/// </summary>
	private int index;
	private String name;
	private TinyElement element;
	public int getIndex() {
		return index;
	}
	public String getName() {
		return name;
	}
	public TinyElement getElement() {
		return element;
	}

	internal TinyElement setElement(TinyElement ndChart) {
		element = ndChart;
		return ndChart;
	}

	internal ChartMLElementAndIndex(int index, String name, TinyElement element)  {
		this.index = index;
		this.name = name;
		this.element = element;
	}
  }

  /**
   * Maps a chart tag type to the ChartML chart element, its subtype element and the
   * chart tag subtype to ChartML subtype values.
   */
  internal class ChartTagToChartmlTypeMappingInfo {
	String chartmlElement;
	String chartmlSubtypeElement;
	/// <summary>
	/// The subtype map may be shared with other mappings, as set up in the static constructor, so
	/// changing it through one mapping changes the others.
	/// </summary>
	java.util.Map chartTagToChartmlSubtypeMap;

	public String getChartmlElement() {
		return chartmlElement;
	}
	public String getChartmlSubtypeElement() {
		return chartmlSubtypeElement;
	}

	public java.util.Map getChartTagToChartmlSubtypeMap() {
		return chartTagToChartmlSubtypeMap;
	}

	internal ChartTagToChartmlTypeMappingInfo(String chartmlElement, String chartmlSubtypeElement, java.util.Map chartTagToChartmlSubtypeMap) {
		this.chartmlElement = chartmlElement;
		this.chartmlSubtypeElement = chartmlSubtypeElement;
		this.chartTagToChartmlSubtypeMap = chartTagToChartmlSubtypeMap;
	}
  }

  internal class ChartType {

	/// <summary>
	/// Layout of one chart-type element: the elements allowed before c:ser, the qualified element
	/// name, the data element used for each column, and the elements after the series.
	/// </summary>
	internal String[] prevDataElements;
	internal String series;
	internal String[] axisData;
	internal String[] postDataElements;

	internal ChartType(String[] prevDataElements, String series, String[] axisData, String[] postDataElements) {
		this.prevDataElements = prevDataElements;
		this.series = series;
		this.axisData = axisData;
		this.postDataElements = postDataElements;
	}
  }

  /**
   * Stores all the data from an existing ChartML chart before we remove it.
   */
  internal class SeriesInfo {
	/// <summary>
	/// Each field holds the matching child of a removed c:ser, or null when that child was absent;
	/// xmlPoint holds every c:dPt.
	/// </summary>
	public TinyElement xmlProps;
	public TinyElement xmlMarker;
	public TinyElement xmlInvert;
	public TinyList xmlPoint;
	public TinyElement xmlLabel;
	public TinyElement xmlSmooth;
	public TinyElement extLst;
  }

internal abstract class AxisSet {
    /// <summary>
    /// Axis handling for one chart element. A set is filled either from a template chart by
    /// fromChart or by borrowing from another set with fromAxisSet; doAxes then creates any missing
    /// axes and writes the chart's c:axId pair. _inDataGraph is true for sets built for a data
    /// graph and false for sets read from the template.
    /// </summary>
    bool _inDataGraph;
	public abstract void fromChart(TinyElement ndPlot, TinyElement ndChart, java.util.List axisIDs);
	public abstract void fromAxisSet(AxisSet axisSet, java.util.List axisIDs);
	public abstract void doAxes(TinyElement ndPlot, TinyElement ndChart);

	public virtual void setInDataGraph(bool inDataGraph) {
		// The bool passes through an int and back unchanged.
		int inDG = inDataGraph ? 1 : 0;
		this._inDataGraph = inDG != 0;
	}

	public virtual bool inDataGraph() {
		return _inDataGraph;
	}
}

  internal class XYCatAxisSet : AxisSet {
	/// <summary>
	/// Axes of category-style charts. Slot 0 is the independent (category or date) axis and slot 1
	/// the value axis. axIDs and axNodes are filled when an axis is reused or created, and
	/// axisSides holds requested or discovered c:axPos values, or null when unknown.
	/// </summary>
	private const int NUM_AX = 2;

	const int IND_AX = 0;
	const int DEP_AX = 1;

	string[] axIDs = new string[NUM_AX];
	 TinyElement[] axNodes = new TinyElement[NUM_AX];
	string[] axisSides = new string[NUM_AX];
	ChartColumnMetaData[] colMetadata;

	public XYCatAxisSet() {
	}

	public XYCatAxisSet(ChartColumnMetaData[] colMetadata, String axSideX, String axSideY) {
		ctor(colMetadata, axSideX, axSideY);
	}

	 public virtual void ctor(ChartColumnMetaData[] colMetadata, String axSideX, String axSideY) {
		this.colMetadata = colMetadata;
        axisSides[IND_AX] = axSideX;
        axisSides[DEP_AX] = axSideY;
	}

	private static bool isCompatible(TinyElement ndAxOld, int axisID, ChartColumnMetaData colMetadata, String[] axisSides) {
		// An old axis fits the independent slot when the requested independent side is unknown,
		// the old side is unknown, or the two are equal; its element type is not checked. It fits
		// the value slot only when the same side rule holds for the value side and the old axis is
		// a valAx. Example: with sides b and l, an old catAx at b fits slot 0, but an old valAx at
		// r does not fit slot 1.
		String chartmlAxType = ndAxOld.getLocalName();
		String oldAxSide = null;
		TinyElement node = (TinyElement) ndAxOld.selectSingleNode("c", CHART_NAMESPACE, "c:axPos");
		if (node != null)
			oldAxSide = node.getAttribute("val");

        int chkAtomicY = axisSides[IND_AX] != null && oldAxSide != null && !String.Equals(axisSides[IND_AX], oldAxSide) ? 0 : 1;
        int chkAtomicX = axisSides[DEP_AX] != null && oldAxSide != null && !String.Equals(axisSides[DEP_AX], oldAxSide) ? 0 : 1;

        if (axisID == IND_AX) {
		    return chkAtomicY != 0;
		}

        if (chkAtomicX == 0)
            return false;

        // relax data type matching
		return String.Equals(CHARTML_AX_VAL, chartmlAxType);
	}

		/**
	 * Make each of the two axes cross the other one.
	 */
	private void setCrossAx() {
		// Runs only when both axes are known, replacing each c:crossAx val with the other slot's
		// ID. Both axes need a c:crossAx child, which makeAxis always writes.
		if (axNodes[IND_AX] != null && axNodes[DEP_AX] != null) {
			TinyElement nd = (TinyElement) axNodes[IND_AX].selectSingleNode("c", CHART_NAMESPACE, "c:crossAx");
			TinyElement nd2 = (TinyElement) axNodes[DEP_AX].selectSingleNode("c", CHART_NAMESPACE, "c:crossAx");
			nd.removeAttribute("val");
			nd.addAttribute("val", axIDs[DEP_AX]);
			nd2.removeAttribute("val");
			nd2.addAttribute("val", axIDs[IND_AX]);
		}
	}

	public override void fromChart(TinyElement ndPlot, TinyElement ndChart, java.util.List axisIDs) {
	    // Takes the chart's first c:axId as the independent axis and the second as the value axis,
	    // so the chart must carry at least two. Each compatible axis is kept, its side is read
	    // from the document when none was requested, and its ID is removed from axisIDs so that
	    // prepareChartXml keeps it. axisIDs is null when this is called while collecting template
	    // charts.
	    TinyList axNodes = ndChart.selectNodes("c", CHART_NAMESPACE, "./c:axId");

        java.util.Iterator i = axNodes.iterator();

	    TinyElement node = (TinyElement) i.next();
	    String id = node.getAttribute("val");
	    TinyElement ndAx = (TinyElement) ndPlot.selectSingleNode("c", CHART_NAMESPACE, "./*[c:axId/@val='" + id + "' and c:axPos]");

		if (isCompatible(ndAx, IND_AX, ArrayUtils.isNullOrShort(colMetadata, IND_AX+1) ? null : colMetadata[IND_AX], axisSides)) {
			 // since we are going to use it, keep it
			axIDs[IND_AX] = id;
			this.axNodes[IND_AX] = ndAx;

			// get axisside from document if available
			if (axisSides[IND_AX] == null) {
				TinyElement axpos = (TinyElement) ndAx.selectSingleNode("c", CHART_NAMESPACE, "c:axPos");
				axisSides[IND_AX] = axpos.getAttribute("val");
			}

			if (axisIDs != null && axisIDs.contains(this.axIDs[IND_AX])) {
				axisIDs.remove(this.axIDs[IND_AX]); // if we are reusing it, it won't be a new one
			}
		}

	    node = (TinyElement) i.next();
	    id = node.getAttribute("val");
	    ndAx = (TinyElement) ndPlot.selectSingleNode("c", CHART_NAMESPACE, "./*[c:axId/@val='" + id + "' and c:axPos]");
		if (isCompatible(ndAx, DEP_AX, ArrayUtils.isNullOrShort(colMetadata, DEP_AX+1) ? null : colMetadata[DEP_AX], axisSides)) {
			 // since we are going to use it, keep it
			axIDs[DEP_AX] = id;
			this.axNodes[DEP_AX] = ndAx;

			// get axisside from document if available
			if (axisSides[DEP_AX] == null) {
				TinyElement axpos = (TinyElement) ndAx.selectSingleNode("c", CHART_NAMESPACE, "c:axPos");
				axisSides[DEP_AX] = axpos.getAttribute("val");
			}


			if (axisIDs != null && axisIDs.contains(this.axIDs[DEP_AX])) {
				axisIDs.remove(this.axIDs[DEP_AX]); // if we are reusing it, it won't be a new one
			}
		}

		// Runs even when only one axis was taken, in which case setCrossAx does nothing.
		setCrossAx();
	}

	public override void fromAxisSet(AxisSet axisSet, java.util.List axisIDs) {
		// Borrows compatible axes from another category set; sets of any other kind are ignored.
		// Unlike fromChart, a slot that is already filled is overwritten by each compatible set,
		// and axisIDs must not be null.
		if (!(axisSet is XYCatAxisSet))
			return;
		XYCatAxisSet catAxisSet = (XYCatAxisSet) axisSet;

		for (int i=0; i<NUM_AX; i++) {
			if (isCompatible(catAxisSet.axNodes[i], i, ArrayUtils.isNullOrShort(colMetadata, 2) ? null : colMetadata[i], axisSides)) {
				axIDs[i] = catAxisSet.axIDs[i];
				axNodes[i] = catAxisSet.axNodes[i];
				if (axisIDs.contains(axIDs[i])) {
					axisIDs.remove(axIDs[i]); // if we are reusing it, it won't be a new one
				}
			}
		}
		setCrossAx();
	}

	public override void doAxes(TinyElement ndPlot, TinyElement ndChart) {
		// Slots without an ID get a new random ID. Missing sides fall back by chart direction: b
		// and l for columns and other charts, l and b for horizontal bars. A new independent axis
		// is a dateAx when the first column holds dates and a catAx otherwise; a new value axis is
		// a valAx. Axes on r or t are created with crosses max.
		int chkX = axIDs[IND_AX] == null ? 0 : 1;
		int chkY = axIDs[DEP_AX] == null ? 0 : 1;

		String indId = chkX == 0 ? randIntStr() : axIDs[IND_AX];
		String depId = chkY == 0 ? randIntStr() : axIDs[DEP_AX];

		// isBar reads c:barDir, which prepareChartXml has already set for reused bar charts before
		// calling doAxes.
		int isBar = ChartUtils.isBar(ndChart) ? 1 : 0;

		String axSideX = axisSides[IND_AX] != null ? axisSides[IND_AX] : isBar == 0 ? CHARTML_AX_SIDE_BOTTOM : CHARTML_AX_SIDE_LEFT;
		String axSideY = axisSides[DEP_AX] != null ? axisSides[DEP_AX] : isBar == 0 ? CHARTML_AX_SIDE_LEFT : CHARTML_AX_SIDE_BOTTOM;

		int chkSideX = String.Equals(CHARTML_AX_SIDE_RIGHT, axSideX) || String.Equals(CHARTML_AX_SIDE_TOP, axSideX) ? 1 : 0;
		int chkSideY = String.Equals(CHARTML_AX_SIDE_RIGHT, axSideY) || String.Equals(CHARTML_AX_SIDE_TOP, axSideY) ? 1 : 0;

		if (chkX == 0) { // if we are reusing, don't create a new one
			String axType = CHARTML_AX_CAT;
			if (!ArrayUtils.isNullOrShort(colMetadata, 1) && colMetadata[IND_AX].getDataType() == TYPE_DATE) {
				axType = CHARTML_AX_DATE;
			}
			axNodes[IND_AX] = makeAxis(ndPlot, axType, indId, depId, axSideX, false, chkSideX != 0);
			axIDs[IND_AX] = indId;
		} else if (isBar != 0 && axNodes[IND_AX] != null) {
			TinyElement posNode = (TinyElement) axNodes[IND_AX].selectSingleNode("c", CHART_NAMESPACE, "c:axPos");
			if (posNode.containsAttribute("val"))
				posNode.removeAttribute("val");
			posNode.addAttribute("val",  "l");
		}

		if (chkY == 0) { // if we are reusing, don't create a new one
			axNodes[DEP_AX] = makeAxis(ndPlot, CHARTML_AX_VAL, depId, indId, axSideY, false, chkSideY != 0);
			axIDs[DEP_AX] = depId;
		} else if (isBar != 0 && axNodes[DEP_AX] != null) {
			TinyElement posNode = (TinyElement) axNodes[DEP_AX].selectSingleNode("c", CHART_NAMESPACE, "c:axPos");
			if (posNode.containsAttribute("val"))
				posNode.removeAttribute("val");
			posNode.addAttribute("val",  "b");
		}

		setCrossAx();

		// a new independent axis is hidden for these combinations of sides
		if (axNodes[IND_AX] != null && axNodes[DEP_AX] != null && chkX == 0) {
			// Example: X at b with Y at r, or X at l with Y at t, sets c:delete to 1 on the new
			// independent axis; any other pair leaves it visible.
			int showLabels = ((String.Equals(CHARTML_AX_SIDE_BOTTOM, axSideX) && String.Equals(CHARTML_AX_SIDE_RIGHT, axSideY)) ||
				(String.Equals(CHARTML_AX_SIDE_LEFT, axSideX) && String.Equals(CHARTML_AX_SIDE_TOP, axSideY))) ? 1 : 0;
			if (showLabels != 0) {
				TinyElement node = (TinyElement) axNodes[IND_AX].selectSingleNode("c", CHART_NAMESPACE, "c:delete");
				node.removeAttribute("val");
				node.addAttribute("val", "1");
			}
		}

		// The pair is appended in the order independent, then value. getXAxSide, getAxisSide and
		// setCrossBetween rely on this order when they read c:axId[1] and c:axId[2].
		ndChart.addElement(CHART_NAMESPACE, "c:axId").addAttribute("val", indId);
		ndChart.addElement(CHART_NAMESPACE, "c:axId").addAttribute("val", depId);
	}
  }

  internal class XYCatAxisSetFactory : AxisSetFactory {
	/// <summary>
	/// Registered in AxisSetFactory for area, bar and line charts; create calls only the
	/// parameterless newInstance.
	/// </summary>
	protected internal override AxisSet newInstance() { // for type ok
		return new XYCatAxisSet();
	}
	protected internal virtual AxisSet newInstance(ChartColumnMetaData[] colMetadata, String axSideX, String axSideY) { // for type ok
		return new XYCatAxisSet(colMetadata, axSideX, axSideY);
	}
  }

  internal class ScatterAxisSet : AxisSet {
	/// <summary>
	/// Axes of scatter and bubble charts, both of them value axes: slot 0 for X and slot 1 for Y.
	/// axisReuse marks slots whose existing axis is kept as is; doAxes creates a new axis with a
	/// fresh ID for any slot not marked.
	/// </summary>
	private const int NUM_AX = 2;

	protected internal const int X_AX = 0;
	protected internal const int Y_AX = 1;

	protected internal String[] axIDs = new String[NUM_AX];
	protected internal ChartColumnMetaData[] colMetadata;
	protected internal String[] axisSides = new String[NUM_AX];
	protected internal bool[] axisReuse = new bool[NUM_AX];

	public virtual void ctor(ChartColumnMetaData[] colMetadata, String axSideX, String axSideY) {
		this.colMetadata = colMetadata;
        axisSides[X_AX] = axSideX;
        axisSides[Y_AX] = axSideY;
	}

	protected internal static bool isCompatible(int axisID, TinyElement ndAxOld, ChartColumnMetaData colMetadata, String[] axisSides) {
		// A category axis offered for the X slot raises BadElementException, since X holds values
		// here. Otherwise the old axis fits only when it is a valAx and its side agrees with the
		// requested side of that slot, with unknown sides counting as agreement. Example: with
		// requested X side b, an old valAx at b fits slot 0, but an old valAx at t does not.
		String chartmlAxType = ndAxOld.getLocalName();
		String oldAxSide = null;
		TinyElement node = (TinyElement) ndAxOld.selectSingleNode("c", CHART_NAMESPACE, "c:axPos");
		if (node != null)
			oldAxSide = node.getAttribute("val");
        int chkAtomicY = axisSides[X_AX] != null && oldAxSide != null && !String.Equals(axisSides[X_AX], oldAxSide) ? 0 : 1;
        int chkAtomicX = axisSides[Y_AX] != null && oldAxSide != null && !String.Equals(axisSides[Y_AX], oldAxSide) ? 0 : 1;

		// in scatter/bubble charts the X axis holds values, so it cannot be a category axis
		if (String.Equals(CHARTML_AX_CAT, chartmlAxType) && axisID == X_AX)
			throw new com.itextpdf.text.BadElementException("X-Axis of Scatter Chart cannot be of type Category Axis.");

		// relax data type matching
		return String.Equals(CHARTML_AX_VAL, chartmlAxType) && (axisID == X_AX && chkAtomicY != 0 || axisID == Y_AX && chkAtomicX != 0);
	}

	protected internal virtual void fromAxisSet(ScatterAxisSet axisSet, java.util.List axisIDs, int numAx) {
		// Fills only slots that are still empty, checking sides alone. The reuse flag is true when
		// the source came from the template, so that axis is kept. When the source belongs to an
		// earlier data graph, the ID is copied but reuse stays false, and doAxes then creates a
		// new axis with a fresh ID for that slot.
		for (int i=0; i<numAx; i++) {
			if (axIDs[i] == null && isCompatible(i, axisSet)) {
				axIDs[i] = axisSet.axIDs[i];
				axisReuse[i] = !axisSet.inDataGraph();
				if (axisReuse[i] && axisIDs.contains(axIDs[i])) {
					axisIDs.remove(axIDs[i]);
				}
			}
		}
	}

	protected internal virtual bool isCompatible(int axisID, ScatterAxisSet axisSet) {
	    // Sides agree when either is unknown or both are equal; the axis type is not checked.
	    int chkAtomic = axisSides[axisID] != null && axisSet.axisSides[axisID] != null && !String.Equals(axisSides[axisID], axisSet.axisSides[axisID]) ? 0 : 1;
	    return chkAtomic != 0;
	}

	public ScatterAxisSet() {
	}

	public ScatterAxisSet(ChartColumnMetaData[] colMetadata, String axSideX, String axSideY) {
		ctor(colMetadata, axSideX, axSideY);
	}

	public override void fromChart(TinyElement ndPlot, TinyElement ndChart, java.util.List axisIDs) {
		// The first c:axId is X and the second is Y, so at least two are required. Each compatible
		// axis is marked for reuse, its side is read from the document when none was requested,
		// and its ID is taken off axisIDs.
		TinyList axNodes = ndChart.selectNodes("c", CHART_NAMESPACE, "./c:axId");
		java.util.Iterator i = axNodes.iterator();

		TinyElement node = (TinyElement) i.next();
		String id = node.getAttribute("val");
		TinyElement ndAx = (TinyElement) ndPlot.selectSingleNode("c", CHART_NAMESPACE, "./*[c:axId/@val='" + id + "' and c:axPos]");
		if (isCompatible(X_AX, ndAx, ArrayUtils.isNullOrShort(colMetadata, X_AX+1) ? null : colMetadata[X_AX], axisSides)) {
			axIDs[X_AX] = id;
			axisReuse[X_AX] = true;

			// get axisside from document if available
			if (axisSides[X_AX] == null) {
				TinyElement axpos = (TinyElement) ndAx.selectSingleNode("c", CHART_NAMESPACE, "c:axPos");
				String axis = axpos.getAttribute("val");
				axisSides[X_AX] = axis;
			}
			if (axisIDs != null && axisIDs.contains(this.axIDs[X_AX])) {
				axisIDs.remove(this.axIDs[X_AX]);
			}
		}

		node = (TinyElement) i.next();
		id = node.getAttribute("val");
		ndAx = (TinyElement) ndPlot.selectSingleNode("c", CHART_NAMESPACE, "./*[c:axId/@val='" + id + "' and c:axPos]");
		if (isCompatible(Y_AX, ndAx, ArrayUtils.isNullOrShort(colMetadata, Y_AX+1) ? null : colMetadata[Y_AX], axisSides)) {
			axIDs[Y_AX] = id;
			axisReuse[Y_AX] = true;

			// get axisside from document if available
			if (axisSides[Y_AX] == null) {
				TinyElement axpos = (TinyElement) ndAx.selectSingleNode("c", CHART_NAMESPACE, "c:axPos");
				String axis = axpos.getAttribute("val");
				axisSides[Y_AX] = axis;
			}

			if (axisIDs != null && axisIDs.contains(this.axIDs[Y_AX])) {
				axisIDs.remove(this.axIDs[Y_AX]);
			}
		}
	}

	public override void fromAxisSet(AxisSet axisSet, java.util.List axisIDs) {
		if (!(axisSet is ScatterAxisSet))
			return;
		ScatterAxisSet catAxisSet = (ScatterAxisSet) axisSet;
		fromAxisSet(catAxisSet, axisIDs, NUM_AX);
	}

	public override void doAxes(TinyElement ndPlot, TinyElement ndChart) {
		// Reused slots keep their IDs and all others get fresh random IDs; missing sides default
		// to b and l. New X axes at t and new Y axes at r are created with crosses max. The final
		// IDs are appended to the chart in X, Y order.
		int chkX = axIDs[X_AX] == null ? 0 : 1;
		int chkY = axIDs[Y_AX] == null ? 0 : 1;
		// bothGone is 0 only when neither slot has an ID. When at least one does, a new axis gets
		// c:delete 1 for a slot that already held a copied ID and 0 for a slot that was empty;
		// when neither does, both new axes are visible. Example: X's ID copied from an earlier
		// graph and Y empty gives a hidden new X axis and a visible new Y axis.
		int bothGone = chkX == 0 && chkY == 0 ? 0 : 1;

		String axIDx = !axisReuse[X_AX] ? randIntStr() : axIDs[X_AX];
		String axIDy = !axisReuse[Y_AX] ? randIntStr() : axIDs[Y_AX];

		String axSideX = axisSides[X_AX] != null ? axisSides[X_AX] : "b";
		String axSideY = axisSides[Y_AX] != null ? axisSides[Y_AX] : "l";

		int chkSideX = String.Equals("t", axSideX) ? 1 : 0;
		int chkSideY = String.Equals("r", axSideY) ? 1 : 0;

		if (bothGone != 0) {
			// In this branch the Y axis is created before X. makeAxis inserts each one before the
			// first c:spPr, so new axes appear in creation order.
			if (!axisReuse[Y_AX]) {
				makeAxis(ndPlot, CHARTML_AX_VAL, axIDy, axIDx, axSideY, chkY != 0, chkSideY != 0);
				axIDs[Y_AX] = axIDy;
			}

			if (!axisReuse[X_AX]) {
				makeAxis(ndPlot, CHARTML_AX_VAL, axIDx, axIDy, axSideX, chkX != 0, chkSideX != 0);
				axIDs[X_AX] = axIDx;
			}
		} else {
			if (!axisReuse[X_AX]) {
				makeAxis(ndPlot, CHARTML_AX_VAL, axIDx, axIDy, axSideX, false, chkSideX != 0);
				axIDs[X_AX] = axIDx;
			}
			if (!axisReuse[Y_AX]) {
				makeAxis(ndPlot, CHARTML_AX_VAL, axIDy, axIDx, axSideY, false, chkSideY != 0);
				axIDs[Y_AX] = axIDy;
			}
		}

		ndChart.addElement(CHART_NAMESPACE, "c:axId").addAttribute("val", axIDx);
		ndChart.addElement(CHART_NAMESPACE, "c:axId").addAttribute("val", axIDy);
	}
  }

  internal class ScatterAxisSetFactory : AxisSetFactory {
	protected internal override AxisSet newInstance() { // for type ok
		return new ScatterAxisSet();
	}
	protected internal virtual AxisSet newInstance(ChartColumnMetaData[] colMetadata, String axSideX, String axSideY) { // for type ok
		return new ScatterAxisSet(colMetadata, axSideX, axSideY);
	}
  }

  internal abstract class AxisSetFactory {
	  /// <summary>
	  /// Maps ChartML element names to axis set factories: area, bar and line get category sets,
	  /// and scatter and bubble get scatter sets. create returns null for any other name, including
	  /// 3D types, pie and radar. Each call returns a new set with no sides or metadata configured.
	  /// </summary>
	  protected internal abstract AxisSet newInstance(); // for type ok

	private static java.util.HashMap map;

		static AxisSetFactory() {
		map = new java.util.HashMap();
		XYCatAxisSetFactory xyCatFac = new XYCatAxisSetFactory();
		map.put(ChartUtils.CHARTML_TYPE_AREA, xyCatFac);
		map.put(ChartUtils.CHARTML_TYPE_BAR, xyCatFac);
		map.put(ChartUtils.CHARTML_TYPE_LINE, xyCatFac);

		ScatterAxisSetFactory scatFac = new ScatterAxisSetFactory();
		map.put(ChartUtils.CHARTML_TYPE_SCATTER, scatFac);
		map.put(ChartUtils.CHARTML_TYPE_BUBBLE, scatFac);
	}

	public static AxisSet create(String type) {
		if (!map.containsKey(type))
			return null;
		return ((AxisSetFactory)map.get(type)).newInstance();
	}
  }

  public partial class ChartBuilder {
	  /// <summary>
	  /// Fluent builder for one chart update. The setters only store values; build validates them
	  /// and runs buildInternal, which parses chartXmlString into chartXml and edits it. The
	  /// removal counters are fields and are not reset, so a second build on the same builder adds
	  /// to the earlier counts.
	  /// </summary>
	  private String chartXmlString;
	  private ChartTag tag;
	  private IChartDataSet chartData;
	  private int templateOfficeVersion;
	  private TinyDocument chartXml;
	  private int maxPointLimit;

	  private int totalPointsRemoved;
	  private int totalSeriesRemoved;

	  public ChartBuilder setChartXml(String chartXmlString) {
		  this.chartXmlString = chartXmlString;
		  return this;
	  }

	  public ChartBuilder setTag(ChartTag tag) {
		  this.tag = tag;
		  return this;
	  }

	  public ChartBuilder setChartDataSet(IChartDataSet chartData) {
		  this.chartData = chartData;
		  return this;
	  }

	  public ChartBuilder setTemplateOfficeVersion(int templateOfficeVersion) {
		  this.templateOfficeVersion = templateOfficeVersion;
		  return this;
	  }

      //Can only call chartBuilder once due to xml in memory so setters are useless
      public ChartBuilderResult build() {
	      // Empty XML raises IllegalArgumentException. A missing tag or data set, and a negative
	      // point limit, raise NullPointerException. A limit of 0 passes and means no trimming.
	      if (chartXmlString == null || chartXmlString.Length == 0)
	          throw new java.lang.IllegalArgumentException("Chart xml input is required");
		  if (this.tag == null)
			  throw new java.lang.NullPointerException("ChartTag is required");
		  if (this.chartData == null)
			  throw new java.lang.NullPointerException("ChartData is required");
		  if (this.maxPointLimit < 0)
			  throw new java.lang.NullPointerException("MaxPoint limit must be non-zero");

		  return buildInternal();
	  }

      private ChartBuilderResult buildInternal() {
		  // Parsed fresh from chartXmlString; every step below edits this tree in place.
		  this.chartXml = createDocument();

			// templates from before Office 2010 must not use 1904 based dates
			adjustDate1904Node(templateOfficeVersion, chartXml);

			// convert data to internal form
			DataGraph[] dataGraphs = buildDataGraphs(chartData, isDate1904(chartXml, templateOfficeVersion));

			// Excel requires that all X values be present in a series, using #N/A if there is no valid value. So this
			// goes through a synchs all the X values that the user has passed us to make sure they are there - and that
			// they are in the same order while at it.
			syncDataRows(dataGraphs);

		// Sorting runs after the sync, so rows inserted as nulls are placed by date too.
		// DateComparator casts column 0 to IxriZa, so this is only valid when the X
		// column holds dates.
		if (tag.isDateBased()) {
			sortDates(dataGraphs);
		}

        // the chart element for each data graph
		java.util.List chartInfoList = prepareChartXml(chartXml, dataGraphs);

		TinyElement title;

		// The chart title is replaced only when the new title is non-empty and the template
		// already has a rich-text title; no title element is created.
		if (chartData.getChartTitle() != null && chartData.getChartTitle().Length > 0) {
			title = (TinyElement) chartXml.selectSingleNode("c", CHART_NAMESPACE, "/c:chartSpace/c:chart/c:title/c:tx/c:rich");
			if (title != null) {
				TRAP.trap();
				TinyList pNodes = title.selectNodes("a", DRAWING_MAIN_NAMESPACE, "//a:r");
			    bool first = true;
				java.util.Iterator i = pNodes.iterator();
				while (i.hasNext() && first == true) {
				    first = false;
				    i.next();
				}

				// Only the first run of the first paragraph receives the new title, so any other
				// runs keep their text.
				title = (TinyElement) title.selectSingleNode("a", DRAWING_MAIN_NAMESPACE, "./a:p/a:r/a:t");
				if (title != null)
					title.setText(chartData.getChartTitle());
			}
		}
		// Axis titles are matched by side: the X title goes to the axis at b, the Y title to l,
		// and the Z title to r. For a horizontal bar chart the axis at b is the value axis, and
		// axes at t get no title.
		updateAxisTitle(chartXml, chartData.getXAxisTitle(), 'b');
		updateAxisTitle(chartXml, chartData.getYAxisTitle(), 'l');
		updateAxisTitle(chartXml, chartData.getZAxisTitle(), 'r');

	    // Counts series across all charts, so c:idx and c:order are unique in the whole chart
	    // part.
	    int seriesOnSer = 0;
        for (var chartOn=0; chartOn<dataGraphs.Length; chartOn++)
		{
			DataGraph dataGraph = dataGraphs[chartOn];
			ChartInfo ci = (ChartInfo) chartInfoList.get(chartOn);
			TinyElement ndChart =ci.getElementChart();

			// Elements outside allChartTypes, ofPieChart among them, get no series.
			ChartType ct = (ChartType) allChartTypes.get(ndChart.getLocalName());
			if (ct == null)
				continue;

			TRAP.trap (String.Equals(ndChart.getLocalName(),CHARTML_TYPE_AREA3D));
			TRAP.trap(String.Equals(ndChart.getLocalName(), CHARTML_TYPE_STOCK));
			TRAP.trap(String.Equals(ndChart.getLocalName(), CHARTML_TYPE_SURFACE3D));
			TRAP.trap(String.Equals(ndChart.getLocalName(), CHARTML_TYPE_SURFACE));

			// loc ends just past the leading settings and any series still present. The walk
			// counts c:ser and names in prevDataElements and stops at the first other child.
			// Example: a barChart with barDir, grouping, varyColors, gapWidth, axId, axId gives
			// loc 3, so series go before gapWidth.
			int loc = 0;
			TinyList cNodes = ndChart.selectNodes("c", CHART_NAMESPACE, "./*");
			java.util.Iterator i = cNodes.iterator();
			while (i.hasNext()) {
				TinyElement node = (TinyElement) i.next();
				if (String.Equals(node.getLocalName(), "ser")) {
					loc++;
					continue;
				}

				bool found = false;
				for (int j=0; j<ct.prevDataElements.Length; j++) {
					if (String.Equals(ct.prevDataElements[j], node.getLocalName()))
					{
						found = true;
						break;
					}
				}
				if (!found)
					break;
				loc++;
			}

			i = dataGraph.series.iterator();
			while (i.hasNext()) {
				DataSeries dataSeries = (DataSeries) i.next();
				// Each new c:ser is inserted at loc, and loc grows by one per series below, so
				// series keep the data order.
				TinyElement ndSer = ndChart.insertElement(loc, CHART_NAMESPACE, "c:ser");
		              ndSer.addElement(CHART_NAMESPACE, "c:idx").addAttribute("val",  seriesOnSer.ToString());
				ndSer.addElement(CHART_NAMESPACE, "c:order").addAttribute("val",  seriesOnSer.ToString());

				// The title is written as a literal c:tx/c:v; a null title becomes an empty
				// string.
				ndSer.addElement(CHART_NAMESPACE, "c:tx").addElement(CHART_NAMESPACE, "c:v")
						.setText(dataSeries.title != null ? dataSeries.title : "");

				if (ChartTag.isExploded(dataGraph.getGraphFullType())) {
					ndSer.addElement(CHART_NAMESPACE, "c:explosion").addAttribute("val", "25");
				}

				// add any ser info
				if (ci.getSeriesOn() < ci.getSerInfoList().size()) {
					SeriesInfo si = (SeriesInfo) ci.getSerInfoList().get(ci.getSeriesOn());

					if (si.xmlProps != null)
						ndSer.addElement(si.xmlProps);
					if (si.xmlMarker != null)
						ndSer.addElement(si.xmlMarker);
					if (si.xmlInvert != null)
						ndSer.addElement(si.xmlInvert);
					if (si.xmlPoint != null) {
						java.util.Iterator i2 = si.xmlPoint.iterator();
						while (i2.hasNext()) {
							TinyElement node = (TinyElement) i2.next();
							ndSer.addElement(node);
						}
					}
					if (si.xmlLabel != null)
						ndSer.addElement(si.xmlLabel);
					if (si.extLst != null)
						ndSer.addElement(si.extLst);
				}  else {
					if (String.Equals("line:standard", dataGraph.getGraphFullType())) {
					   TinyElement node = ndSer.addElement(CHART_NAMESPACE, "c:marker");
					   node.addElement(CHART_NAMESPACE, "c:symbol").addAttribute("val",  "none");
				   }
				}


				// A markers-only scatter series gets a:ln/a:noFill under c:spPr, with each level
				// created as needed. This is the same mark prepareChartXml looks for when matching
				// scatter templates.
				if (String.Equals("xy:markers", dataGraph.getGraphFullType())) {
					TinyElement spPr = (TinyElement) ndSer.selectSingleNode("c", CHART_NAMESPACE, "c:spPr");
					if (spPr == null)
						spPr = ndSer.addElement(CHART_NAMESPACE, "c:spPr");
					TinyElement ln = (TinyElement) spPr.selectSingleNode("a", DRAWING_MAIN_NAMESPACE, "a:ln");
					if (ln == null)
						ln = spPr.addElement(DRAWING_MAIN_NAMESPACE, "a:ln");
					TinyElement noFill = (TinyElement) ln.selectSingleNode("a", DRAWING_MAIN_NAMESPACE, "a:noFill");
					if (noFill == null)
						ln.addElement(DRAWING_MAIN_NAMESPACE, "a:noFill");
				}

				// For marker-less types, a series without its own c:marker gets symbol none, but
				// only when the chart-level c:marker val is 0.
				if (ChartTag.isMarkersOffType(dataGraph.getGraphBaseType(), dataGraph.getGraphSubtype())) {
					TinyElement node = (TinyElement) ndSer.selectSingleNode("c", CHART_NAMESPACE, "c:marker");
					if (node == null) {
					 TinyElement testnd = (TinyElement) ndChart.selectSingleNode("c", CHART_NAMESPACE, "c:marker");
					  if (testnd != null && String.Equals(testnd.getAttribute("val"),"0")) {
					      node = ndSer.addElement(CHART_NAMESPACE, "c:marker");
					      node.addElement(CHART_NAMESPACE, "c:symbol").addAttribute("val",  "none");
					  }
					}
				}


                // Writes custom error bars in both directions as literal lists, with one point per
                // row. Rows without a value write 0.0, from the defaults in getErrUps and
                // getErrDowns.
                if (dataSeries.hasErrorBars()) {
                    TinyElement node = ndSer.addElement(CHART_NAMESPACE, "c:errBars");
                    node.addElement(CHART_NAMESPACE, "c:errBarType").addAttribute("val", "both");
                    node.addElement(CHART_NAMESPACE, "c:errValType").addAttribute("val", "cust");
                    node.addElement(CHART_NAMESPACE, "c:noEndCap").addAttribute("val", "0");

                    TinyElement pos = node.addElement(CHART_NAMESPACE, "c:plus").addElement(CHART_NAMESPACE, "c:numLit");
                    pos.addElement(CHART_NAMESPACE, "c:formatCode").setText("General");
                    double[] err = dataSeries.getErrUps();
                    pos.addElement(CHART_NAMESPACE, "c:ptCount").addAttribute("val", "" + err.Length);
                    for (int j = 0; j < err.Length; j++) {
                        TinyElement ptNode = pos.addElement(CHART_NAMESPACE, "c:pt");
                        ptNode.addAttribute("idx", "" + j);
                        ptNode.addElement(CHART_NAMESPACE, "c:v").setText(java.lang.Double.toString(err[j]));
                    }

                    TinyElement neg = node.addElement(CHART_NAMESPACE, "c:minus").addElement(CHART_NAMESPACE, "c:numLit");
                    neg.addElement(CHART_NAMESPACE, "c:formatCode").setText("General");
                    double[] err2 = dataSeries.getErrDowns();
                    neg.addElement(CHART_NAMESPACE, "c:ptCount").addAttribute("val", "" + err2.Length);
                    for (int j = 0; j < err2.Length; j++) {
                        TinyElement ptNode = neg.addElement(CHART_NAMESPACE, "c:pt");
                        ptNode.addAttribute("idx", "" + j);
                        ptNode.addElement(CHART_NAMESPACE, "c:v").setText(java.lang.Double.toString(err2[j]));
                    }
                }

				/*
				 * This goes:
				 * ndSer - => c:ser
				 *      [axisData[i] ] - one of c:cat, c:val, c:xVal, c:yVal or c:bubbleSize
				 *          c:strLit or c:numLit
				 *          c:pt/c:v
				 */
				for (int colOn=0; colOn<dataGraph.numColumns; colOn++) {
					ChartColumnMetaData meta = dataGraph.meta[colOn];
					if (meta == null)
						continue;

					TinyElement ndType = ndSer.addElement(CHART_NAMESPACE, ct.axisData[colOn]);

					// The column type is fixed by the tag or voted from this series' values. Dates
					// are written as numbers with format code m/d/yyyy, numbers with General, and
					// text or mixed values as a string literal.
					int dataType = resolveChartDataType(meta.getDataType(), dataSeries, colOn);
					TinyElement ndData;
					switch (dataType) {
					case TYPE_GENERIC:
					case TYPE_STRING:
						TRAP.trap(dataType == TYPE_GENERIC);
						ndData = ndType.addElement(CHART_NAMESPACE, "c:strLit");
						break;
					case TYPE_DATE:
						ndData = ndType.addElement(CHART_NAMESPACE, "c:numLit");
                        ndData.addElement(CHART_NAMESPACE, "c:formatCode").setText("m/d/yyyy");
						break;
					case TYPE_NUMERIC:
						ndData = ndType.addElement(CHART_NAMESPACE, "c:numLit");
                        ndData.addElement(CHART_NAMESPACE, "c:formatCode").setText("General");
						break;
					default:
						ndData = ndType.addElement(CHART_NAMESPACE, "c:strLit");
						break;
					}
					int numAllRows = dataSeries.getNumAllRows();
					// c:ptCount equals the row count and every row is written, so a null string,
					// such as a placeholder from syncDataRows, becomes a point with #N/A. Example:
					// rows "4", null, "7" give points 0, 1 and 2 with values 4, #N/A and 7.
					ndData.addElement(CHART_NAMESPACE, "c:ptCount").addAttribute("val", numAllRows.ToString());

					for (int rowOn=0; rowOn<dataSeries.getNumAllRows(); rowOn++) {
						DataRow dataStructRow = dataSeries.getRow(rowOn);
						String value = dataStructRow.columnStringVals[colOn];
				             TinyElement pt;
						if (value != null) {
							pt = ndData.addElement(CHART_NAMESPACE, "c:pt").addAttribute("idx",  rowOn.ToString());
						    pt.addElement(CHART_NAMESPACE, "c:v").setText(value);
						} else {
							pt = ndData.addElement(CHART_NAMESPACE, "c:pt").addAttribute("idx",  rowOn.ToString());
							pt.addElement(CHART_NAMESPACE, "c:v").setText("#N/A");
						}
			                  }
				}

                // Smooth handling runs in three passes. First, a saved template c:smooth is
                // reused; or, when a template series existed at this position but had none, line
                // and xy series get smooth 0. Next, line and xy series still without c:smooth copy
                // a chart-level smooth 0. Finally, xy series have their val forced by
                // isSmoothScatter.
                if (ci.getSeriesOn() < ci.getSerInfoList().size()) {
                    SeriesInfo si = (SeriesInfo) ci.getSerInfoList().get(ci.getSeriesOn());
                    if (si.xmlSmooth != null) {
                        ndSer.addElement(si.xmlSmooth);
                    } else {
                        String gt = dataGraph.getGraphBaseType();
                        if (String.Equals("line", gt) || String.Equals("xy", gt)) {
	                        ndSer.addElement(CHART_NAMESPACE, "c:smooth").addAttribute("val",  "0");
                        }
                    }
                }

				if (String.Equals("line", dataGraph.getGraphBaseType()) || String.Equals("xy", dataGraph.getGraphBaseType())) {
					TinyElement node = (TinyElement) ndSer.selectSingleNode("c", CHART_NAMESPACE, "c:smooth");
					if (node == null) {
					 TinyElement testnd = (TinyElement) ndChart.selectSingleNode("c", CHART_NAMESPACE, "c:smooth");
					  if (testnd != null && String.Equals(testnd.getAttribute("val"),"0")) {
					     ndSer.addElement(CHART_NAMESPACE, "c:smooth").addAttribute("val",  "0");
					  }
					}
				}

				/*
				 *  'smooth' is required for xy, unlike line. But it can be set to zero and
				 *  ignored.
				 */
				if (String.Equals("xy", dataGraph.getGraphBaseType())) {
					TinyElement node = (TinyElement) ndSer.selectSingleNode("c", CHART_NAMESPACE, "c:smooth");
					if (node == null)
						node = ndSer.addElement(CHART_NAMESPACE, "c:smooth");
			             if (node.containsAttribute("val"))
						node.removeAttribute("val");
					if (ChartTag.isSmoothScatter(dataGraph.getGraphBaseType(), dataGraph.getGraphSubtype()))
						node.addAttribute("val",  "1");
					else
						node.addAttribute("val",  "0");
				}

				// Moves the insertion point past this series and advances the template formatting
				// cursor.
				loc++;
				seriesOnSer++;
				ci.incSeriesOn();
			}
		}

		// Trimming runs after every series is written, so the count covers category, value and
		// error-bar points alike.
		if (maxPointLimit > 0) {
			applyMaxPointLimit();
		}

		// The result carries the edited document and the removal totals, which stay 0 when no
		// limit applies.
		return new ChartBuilderResult(this.chartXml, this.totalSeriesRemoved, this.totalPointsRemoved);
	}

      private TinyDocument createDocument() {
		  // The XML string is encoded as UTF-8 bytes before parsing.
		  return TinyDocument.load(new java.io.ByteArrayInputStream(Encoding.UTF8.GetBytes(this.chartXmlString)));
	  }

	  /**
	   * Limits the number of points in a chart, as Excel fails in strange ways with very large charts.
	   * Whole series are removed until the chart is at or below the point limit.
	   */
	  private void applyMaxPointLimit() {
		  // 1. Find and count the number of points per series.
		  java.util.Stack pointStack = new java.util.Stack();
		  // Walks the tree depth-first with a stack, starting from the root. currentSeries is set
		  // when a c:ser is popped; because a series' descendants are popped before anything
		  // pushed earlier, every c:pt met below it is counted for that series. seriesInfo maps
		  // each series to a list with one entry per point, so the list size is its point count.
		  java.util.HashMap seriesInfo = new java.util.HashMap();

		  int numPoints = 0;

		  pointStack.add(chartXml.getRootElement());
		  TinyNode currentSeries = null;

		   while (!pointStack.isEmpty()) {
			  TinyNode current = (TinyNode) pointStack.pop();

			  if (String.Equals(current.getLocalName(), "ser")) {
				  currentSeries = current;
			  }

			  java.util.Iterator children = current.children().iterator();
			  while (children.hasNext()) {
				  TinyNode childNode = (TinyNode)children.next();
				  if (String.Equals(childNode.getLocalName(), "pt")) {
					  java.util.List s = (java.util.List)seriesInfo.get(currentSeries);
					  if (s == null) {
						  s = new java.util.ArrayList();
						  seriesInfo.put(currentSeries, s);
					  }
					  s.add((TinyElement)currentSeries);
					  numPoints++;
					  continue;
				  }

				  pointStack.add(childNode);
			  }
		  }

		// 2. Remove series until we stop over targetMaxPoints
		int pointsToRemove = numPoints - maxPointLimit;
		// Series are removed whole, in HashMap key order rather than document order, until the
		// excess is covered. Example: with a limit of 100 and 130 points counted in series of 20
		// points each, the first removal leaves 10 to remove and the second leaves -10, so 2
		// series and 40 points are removed.
		if (pointsToRemove <= 0) {
			return;
		}
		 java.util.ArrayList keys = new java.util.ArrayList(seriesInfo.keySet());
		for (int i=0; i<keys.size(); ++i) {
			TinyNode seriesKey = ((TinyNode) keys.get(i));
			java.util.List seriesChildren = ((java.util.List)seriesInfo.get(seriesKey));

			// Remove the series itself, with all its points.
			seriesKey.remove();

			pointsToRemove -= seriesChildren.size();
			++totalSeriesRemoved;
			this.totalPointsRemoved += seriesChildren.size();

			if (pointsToRemove <= 0) {
				break;
			}
		}
	}
  /// <summary>
  /// 0, the default, turns trimming off; build rejects negative values.
  /// </summary>
  public ChartBuilder setMaxPointLimit(int maxPointLimit) {
	this.maxPointLimit = maxPointLimit;
	return this;
  }
  }

/// <summary>
/// Outcome of one build: the edited document, plus how many series and points the point limit
/// removed.
/// </summary>
public class ChartBuilderResult {

  public ChartBuilderResult(TinyDocument document, int totalSeriesRemoved, int totalPointsRemoved) {
	this.document = document;
	this.totalSeriesRemoved = totalSeriesRemoved;
	this.totalPointsRemoved = totalPointsRemoved;
  }

  public TinyDocument document { get;  private set; }

  public int totalSeriesRemoved { get;  private set; }

  public int totalPointsRemoved { get;  private set; }
     }
	}
}
