/*
 * Builds static lookup tables that translate between chart type names written as "family:variant"
 * tags, xl-prefixed chart type names and the names of chart XML elements, and holds the data
 * objects that carry one chart's series and points. The static constructor fills the namespace map
 * first and then calls initChartTypeConversions, so every table is filled before any static member
 * of ChartConvert can be read. ConvertTagToExcelChartType and ConvertExcelToTagChartType are plain
 * lookups in two mirrored maps. GraphData collects SeriesData objects, each a list of
 * PlotPointData, and keeps them sorted by their order field while recording where each one landed.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using net.obteren.chart.datasource;

namespace net.obteren.chart.chartml
{
	/// <summary>
	/// Holds only static state: every map is filled once by the static constructor and is then
	/// shared by all callers. Nothing here locks the maps or changes them after they are filled.
	/// </summary>
	public class ChartConvert : Object
    {
        /// <summary>
        /// Maps the XML namespace prefixes "a", "c", "c16r2" and "r" to their namespace URIs for
        /// drawing, chart and relationship markup. It is public and mutable, so anything added by
        /// other code is seen by every user of the map.
        /// </summary>
        [Signature("Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;")]
        public static HashMap mapNamespaces;

        /// <summary>
        /// Keyed by chart XML element name, for example "bar3DChart". The values record whether X
        /// values are sorted, whether the chart has axes, whether it has a single axis, and which
        /// data child nodes a series carries.
        /// </summary>
        [Signature("Ljava/util/HashMap<Ljava/lang/String;Lnet/obteren/chart/chartml/ChartConvert$ChartNodeInfo;>;")]
        internal static HashMap mapChartNodeInfo;

        /// <summary>
        /// Keyed by the family part of a tag, the text before the colon in keys such as
        /// "bar:clustered". Several families share one element: "bar" and "column" both give
        /// "barChart", and "scatter" and "xy" both give "scatterChart".
        /// </summary>
        [Signature("Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;")]
        internal static HashMap mapTagToXmlChartType;

        /// <summary>
        /// Keyed by xl-prefixed names, with the chart XML element name as the value. Unlike
        /// mapTagToXmlChartType it tells 3D variants apart, so "xl3DColumnClustered" gives
        /// "bar3DChart" while the tag family "column" alone gives "barChart".
        /// </summary>
        [Signature("Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;")]
        internal static HashMap mapExcelToChartType;

        /// <summary>
        /// Holds the same pairs as mapTypeTagToExcel with key and value swapped. Both maps have 69
        /// entries, so a name converted one way converts back to the text it started from.
        /// </summary>
        [Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
        private static Map mapTypeExcelToTag;

        /// <summary>
        /// Keys are "family:variant" strings such as "column:3d-stacked"; values are xl-prefixed
        /// names. The lookup is exact and case-sensitive, so "Column:3D-Stacked" finds nothing.
        /// </summary>
        [Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
        private static Map mapTypeTagToExcel;

        public ChartConvert()
        {
        }

        public static void __clinit()
        {
        }

        /// <summary>
        /// Fills mapChartNodeInfo, mapTagToXmlChartType, mapExcelToChartType and both tag maps with
        /// new HashMap instances. A second call would swap in new maps but not mapNamespaces, which
        /// only the static constructor creates.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            160,
            166,
            106,
            127,
            16,
            127,
            16,
            127,
            16,
            127,
            16,
            127,
            24,
            127,
            16,
            127,
            16,
            127,
            16,
            127,
            16,
            127,
            16,
            127,
            16,
            127,
            16,
            127,
            16,
            191,
            16,
            106,
            117,
            117,
            117,
            117,
            117,
            117,
            117,
            117,
            117,
            117,
            117,
            181,
            106,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            149,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            149,
            117,
            117,
            117,
            117,
            117,
            117,
            149,
            117,
            117,
            117,
            117,
            117,
            181,
            117,
            117,
            149,
            117,
            117,
            117,
            149,
            117,
            117,
            117,
            181,
            117,
            117,
            117,
            117,
            181,
            138,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            149,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            149,
            117,
            117,
            117,
            117,
            117,
            117,
            149,
            117,
            117,
            117,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            117,
            117,
            149,
            117,
            117,
            117,
            149,
            117,
            117,
            117,
            117,
            117,
            138,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            149,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            149,
            117,
            117,
            117,
            117,
            117,
            117,
            149,
            117,
            117,
            117,
            117,
            117,
            149,
            117,
            117,
            149,
            117,
            117,
            117,
            149,
            117,
            117,
            117,
            149,
            117,
            117,
            117,
            117,
            117
        })]
        internal static void initChartTypeConversions()
        {
            // Only these fourteen element names get node info. "radarChart" and "stockChart" are
            // reachable through the other maps but have no entry here, so looking them up in this
            // map returns null.
            ChartConvert.mapChartNodeInfo = new HashMap();
            // Argument order is sortX, axis, singleAxis, dataNodes. Category charts such as this
            // one use the "cat" and "val" data nodes.
            ChartConvert.mapChartNodeInfo.put("areaChart", new ChartConvert.ChartNodeInfo(false, true, false, new string[]
            {
                "cat",
                "val"
            }));
            ChartConvert.mapChartNodeInfo.put("area3DChart", new ChartConvert.ChartNodeInfo(false, true, true, new string[]
            {
                "cat",
                "val"
            }));
            ChartConvert.mapChartNodeInfo.put("barChart", new ChartConvert.ChartNodeInfo(false, true, false, new string[]
            {
                "cat",
                "val"
            }));
            ChartConvert.mapChartNodeInfo.put("bar3DChart", new ChartConvert.ChartNodeInfo(false, true, true, new string[]
            {
                "cat",
                "val"
            }));
            // Bubble and scatter are the only entries whose sortX is true. They also use X/Y value
            // nodes in place of "cat"/"val", and bubble adds "bubbleSize" as a third node.
            ChartConvert.mapChartNodeInfo.put("bubbleChart", new ChartConvert.ChartNodeInfo(true, true, false, new string[]
            {
                "xVal",
                "yVal",
                "bubbleSize"
            }));
            // Doughnut, ofPie, pie and pie3D are the only entries with axis set to false; all
            // other entries set it to true.
            ChartConvert.mapChartNodeInfo.put("doughnutChart", new ChartConvert.ChartNodeInfo(false, false, false, new string[]
            {
                "cat",
                "val"
            }));
            ChartConvert.mapChartNodeInfo.put("lineChart", new ChartConvert.ChartNodeInfo(false, true, false, new string[]
            {
                "cat",
                "val"
            }));
            ChartConvert.mapChartNodeInfo.put("line3DChart", new ChartConvert.ChartNodeInfo(false, true, true, new string[]
            {
                "cat",
                "val"
            }));
            ChartConvert.mapChartNodeInfo.put("ofPieChart", new ChartConvert.ChartNodeInfo(false, false, false, new string[]
            {
                "cat",
                "val"
            }));
            ChartConvert.mapChartNodeInfo.put("pieChart", new ChartConvert.ChartNodeInfo(false, false, false, new string[]
            {
                "cat",
                "val"
            }));
            // singleAxis is true only for the 3D entries: area3D, bar3D, line3D, pie3D and
            // surface3D.
            ChartConvert.mapChartNodeInfo.put("pie3DChart", new ChartConvert.ChartNodeInfo(false, false, true, new string[]
            {
                "cat",
                "val"
            }));
            ChartConvert.mapChartNodeInfo.put("scatterChart", new ChartConvert.ChartNodeInfo(true, true, false, new string[]
            {
                "xVal",
                "yVal"
            }));
            ChartConvert.mapChartNodeInfo.put("surfaceChart", new ChartConvert.ChartNodeInfo(false, true, false, new string[]
            {
                "cat",
                "val"
            }));
            ChartConvert.mapChartNodeInfo.put("surface3DChart", new ChartConvert.ChartNodeInfo(false, true, true, new string[]
            {
                "cat",
                "val"
            }));
            // Maps a tag family to an element without looking at the variant. "bar:3d-clustered"
            // reduced to "bar" yields "barChart" here, while going through mapTypeTagToExcel and
            // then mapExcelToChartType yields "bar3DChart".
            ChartConvert.mapTagToXmlChartType = new HashMap();
            ChartConvert.mapTagToXmlChartType.put("area", "areaChart");
            ChartConvert.mapTagToXmlChartType.put("bar", "barChart");
            ChartConvert.mapTagToXmlChartType.put("bubble", "bubbleChart");
            // Column charts share the bar element; direction is not part of the element name these
            // maps produce.
            ChartConvert.mapTagToXmlChartType.put("column", "barChart");
            ChartConvert.mapTagToXmlChartType.put("doughnut", "doughnutChart");
            ChartConvert.mapTagToXmlChartType.put("line", "lineChart");
            ChartConvert.mapTagToXmlChartType.put("pie", "pieChart");
            // "radarChart" and "stockChart" have no entry in mapChartNodeInfo, so code that
            // follows this value into that map gets null for these two families.
            ChartConvert.mapTagToXmlChartType.put("radar", "radarChart");
            ChartConvert.mapTagToXmlChartType.put("scatter", "scatterChart");
            ChartConvert.mapTagToXmlChartType.put("stock", "stockChart");
            ChartConvert.mapTagToXmlChartType.put("surface", "surfaceChart");
            ChartConvert.mapTagToXmlChartType.put("xy", "scatterChart");
            // Holds 69 keys, the same names that appear as values in mapTypeTagToExcel. Cylinder,
            // cone and pyramid shapes all fall back to the flat "barChart" element, not
            // "bar3DChart".
            ChartConvert.mapExcelToChartType = new HashMap();
            ChartConvert.mapExcelToChartType.put("xlArea", "areaChart");
            ChartConvert.mapExcelToChartType.put("xlAreaStacked", "areaChart");
            ChartConvert.mapExcelToChartType.put("xlAreaStacked100", "areaChart");
            // Every xl3D-prefixed key maps to a 3D element name; the shaped bar and column
            // variants below do not, even though their tags lack a "3d" prefix too.
            ChartConvert.mapExcelToChartType.put("xl3DArea", "area3DChart");
            ChartConvert.mapExcelToChartType.put("xl3DAreaStacked", "area3DChart");
            ChartConvert.mapExcelToChartType.put("xl3DAreaStacked100", "area3DChart");
            ChartConvert.mapExcelToChartType.put("xlBarClustered", "barChart");
            ChartConvert.mapExcelToChartType.put("xlBarStacked", "barChart");
            ChartConvert.mapExcelToChartType.put("xlBarStacked100", "barChart");
            ChartConvert.mapExcelToChartType.put("xl3DBarClustered", "bar3DChart");
            ChartConvert.mapExcelToChartType.put("xl3DBarStacked", "bar3DChart");
            ChartConvert.mapExcelToChartType.put("xl3DBarStacked100", "bar3DChart");
            ChartConvert.mapExcelToChartType.put("xlCylinderBarClustered", "barChart");
            ChartConvert.mapExcelToChartType.put("xlCylinderBarStacked", "barChart");
            ChartConvert.mapExcelToChartType.put("xlCylinderBarStacked100", "barChart");
            ChartConvert.mapExcelToChartType.put("xlConeBarClustered", "barChart");
            ChartConvert.mapExcelToChartType.put("xlConeBarStacked", "barChart");
            ChartConvert.mapExcelToChartType.put("xlConeBarStacked100", "barChart");
            ChartConvert.mapExcelToChartType.put("xlPyramidBarClustered", "barChart");
            ChartConvert.mapExcelToChartType.put("xlPyramidBarStacked", "barChart");
            ChartConvert.mapExcelToChartType.put("xlPyramidBarStacked100", "barChart");
            ChartConvert.mapExcelToChartType.put("xlBubble", "bubbleChart");
            ChartConvert.mapExcelToChartType.put("xlBubble3DEffect", "bubbleChart");
            ChartConvert.mapExcelToChartType.put("xlColumnClustered", "barChart");
            ChartConvert.mapExcelToChartType.put("xlColumnStacked", "barChart");
            ChartConvert.mapExcelToChartType.put("xlColumnStacked100", "barChart");
            ChartConvert.mapExcelToChartType.put("xl3DColumnClustered", "bar3DChart");
            ChartConvert.mapExcelToChartType.put("xl3DColumnStacked", "bar3DChart");
            ChartConvert.mapExcelToChartType.put("xl3DColumnStacked100", "bar3DChart");
            ChartConvert.mapExcelToChartType.put("xlCylinderColClustered", "barChart");
            ChartConvert.mapExcelToChartType.put("xlCylinderColStacked", "barChart");
            ChartConvert.mapExcelToChartType.put("xlCylinderColStacked100", "barChart");
            ChartConvert.mapExcelToChartType.put("xlConeColClustered", "barChart");
            ChartConvert.mapExcelToChartType.put("xlConeColStacked", "barChart");
            ChartConvert.mapExcelToChartType.put("xlConeColStacked100", "barChart");
            ChartConvert.mapExcelToChartType.put("xlPyramidColClustered", "barChart");
            ChartConvert.mapExcelToChartType.put("xlPyramidColStacked", "barChart");
            ChartConvert.mapExcelToChartType.put("xlPyramidColStacked100", "barChart");
            ChartConvert.mapExcelToChartType.put("xlDoughnut", "doughnutChart");
            ChartConvert.mapExcelToChartType.put("xlDoughnutExploded", "doughnutChart");
            ChartConvert.mapExcelToChartType.put("xlLine", "lineChart");
            ChartConvert.mapExcelToChartType.put("xlLineStacked", "lineChart");
            ChartConvert.mapExcelToChartType.put("xlLineStacked100", "lineChart");
            ChartConvert.mapExcelToChartType.put("xlLineMarkers", "lineChart");
            ChartConvert.mapExcelToChartType.put("xlLineMarkersStacked", "lineChart");
            ChartConvert.mapExcelToChartType.put("xlLineMarkersStacked100", "lineChart");
            ChartConvert.mapExcelToChartType.put("xl3DLine", "line3DChart");
            ChartConvert.mapExcelToChartType.put("xlPie", "pieChart");
            ChartConvert.mapExcelToChartType.put("xlPieExploded", "pieChart");
            // Bar-of-pie and pie-of-pie both map to "pieChart" here, not to "ofPieChart", which is
            // in mapChartNodeInfo but is the value of no entry in this map.
            ChartConvert.mapExcelToChartType.put("xlBarOfPie", "pieChart");
            ChartConvert.mapExcelToChartType.put("xlPieOfPie", "pieChart");
            ChartConvert.mapExcelToChartType.put("xl3DPie", "pie3DChart");
            ChartConvert.mapExcelToChartType.put("xl3DPieExploded", "pie3DChart");
            ChartConvert.mapExcelToChartType.put("xlRadar", "radarChart");
            ChartConvert.mapExcelToChartType.put("xlRadarFilled", "radarChart");
            ChartConvert.mapExcelToChartType.put("xlRadarMarkers", "radarChart");
            ChartConvert.mapExcelToChartType.put("xlStockHLC", "stockChart");
            ChartConvert.mapExcelToChartType.put("xlStockOHLC", "stockChart");
            ChartConvert.mapExcelToChartType.put("xlStockVHLC", "stockChart");
            ChartConvert.mapExcelToChartType.put("xlStockVOHLC", "stockChart");
            // Surface is the one family where the plain name "xlSurface" gives the 3D element and
            // the top-view variants give the flat "surfaceChart".
            ChartConvert.mapExcelToChartType.put("xlSurface", "surface3DChart");
            ChartConvert.mapExcelToChartType.put("xlSurfaceTopView", "surfaceChart");
            ChartConvert.mapExcelToChartType.put("xlSurfaceTopViewWireframe", "surfaceChart");
            ChartConvert.mapExcelToChartType.put("xlSurfaceWireframe", "surface3DChart");
            ChartConvert.mapExcelToChartType.put("xlXYScatter", "scatterChart");
            ChartConvert.mapExcelToChartType.put("xlXYScatterLines", "scatterChart");
            ChartConvert.mapExcelToChartType.put("xlXYScatterLinesNoMarkers", "scatterChart");
            ChartConvert.mapExcelToChartType.put("xlXYScatterSmooth", "scatterChart");
            ChartConvert.mapExcelToChartType.put("xlXYScatterSmoothNoMarkers", "scatterChart");
            // Tags are built as family, colon, variant. Variants with "3d" in them map to names
            // containing "3D"; for example "area:3d-100-stacked" gives "xl3DAreaStacked100".
            ChartConvert.mapTypeTagToExcel = new HashMap();
            ChartConvert.mapTypeTagToExcel.put("area:standard", "xlArea");
            ChartConvert.mapTypeTagToExcel.put("area:stacked", "xlAreaStacked");
            ChartConvert.mapTypeTagToExcel.put("area:100-stacked", "xlAreaStacked100");
            ChartConvert.mapTypeTagToExcel.put("area:3d-standard", "xl3DArea");
            ChartConvert.mapTypeTagToExcel.put("area:3d-stacked", "xl3DAreaStacked");
            ChartConvert.mapTypeTagToExcel.put("area:3d-100-stacked", "xl3DAreaStacked100");
            ChartConvert.mapTypeTagToExcel.put("bar:clustered", "xlBarClustered");
            ChartConvert.mapTypeTagToExcel.put("bar:stacked", "xlBarStacked");
            ChartConvert.mapTypeTagToExcel.put("bar:100-stacked", "xlBarStacked100");
            ChartConvert.mapTypeTagToExcel.put("bar:3d-clustered", "xl3DBarClustered");
            ChartConvert.mapTypeTagToExcel.put("bar:3d-stacked", "xl3DBarStacked");
            ChartConvert.mapTypeTagToExcel.put("bar:3d-100-stacked", "xl3DBarStacked100");
            ChartConvert.mapTypeTagToExcel.put("bar:cylinder-clustered", "xlCylinderBarClustered");
            ChartConvert.mapTypeTagToExcel.put("bar:cylinder-stacked", "xlCylinderBarStacked");
            ChartConvert.mapTypeTagToExcel.put("bar:cylinder-100-stacked", "xlCylinderBarStacked100");
            ChartConvert.mapTypeTagToExcel.put("bar:cone-clustered", "xlConeBarClustered");
            ChartConvert.mapTypeTagToExcel.put("bar:cone-stacked", "xlConeBarStacked");
            ChartConvert.mapTypeTagToExcel.put("bar:cone-100-stacked", "xlConeBarStacked100");
            ChartConvert.mapTypeTagToExcel.put("bar:pyramid-clustered", "xlPyramidBarClustered");
            ChartConvert.mapTypeTagToExcel.put("bar:pyramid-stacked", "xlPyramidBarStacked");
            ChartConvert.mapTypeTagToExcel.put("bar:pyramid-100-stacked", "xlPyramidBarStacked100");
            ChartConvert.mapTypeTagToExcel.put("bubble:standard", "xlBubble");
            ChartConvert.mapTypeTagToExcel.put("bubble:3d-standard", "xlBubble3DEffect");
            ChartConvert.mapTypeTagToExcel.put("column:clustered", "xlColumnClustered");
            ChartConvert.mapTypeTagToExcel.put("column:stacked", "xlColumnStacked");
            ChartConvert.mapTypeTagToExcel.put("column:100-stacked", "xlColumnStacked100");
            ChartConvert.mapTypeTagToExcel.put("column:3d-clustered", "xl3DColumnClustered");
            ChartConvert.mapTypeTagToExcel.put("column:3d-stacked", "xl3DColumnStacked");
            ChartConvert.mapTypeTagToExcel.put("column:3d-100-stacked", "xl3DColumnStacked100");
            ChartConvert.mapTypeTagToExcel.put("column:cylinder-clustered", "xlCylinderColClustered");
            ChartConvert.mapTypeTagToExcel.put("column:cylinder-stacked", "xlCylinderColStacked");
            ChartConvert.mapTypeTagToExcel.put("column:cylinder-100-stacked", "xlCylinderColStacked100");
            ChartConvert.mapTypeTagToExcel.put("column:cone-clustered", "xlConeColClustered");
            ChartConvert.mapTypeTagToExcel.put("column:cone-stacked", "xlConeColStacked");
            ChartConvert.mapTypeTagToExcel.put("column:cone-100-stacked", "xlConeColStacked100");
            ChartConvert.mapTypeTagToExcel.put("column:pyramid-clustered", "xlPyramidColClustered");
            ChartConvert.mapTypeTagToExcel.put("column:pyramid-stacked", "xlPyramidColStacked");
            ChartConvert.mapTypeTagToExcel.put("column:pyramid-100-stacked", "xlPyramidColStacked100");
            ChartConvert.mapTypeTagToExcel.put("doughnut:standard", "xlDoughnut");
            ChartConvert.mapTypeTagToExcel.put("doughnut:exploded", "xlDoughnutExploded");
            ChartConvert.mapTypeTagToExcel.put("line:standard", "xlLine");
            ChartConvert.mapTypeTagToExcel.put("line:stacked", "xlLineStacked");
            ChartConvert.mapTypeTagToExcel.put("line:100-stacked", "xlLineStacked100");
            ChartConvert.mapTypeTagToExcel.put("line:line-markers", "xlLineMarkers");
            ChartConvert.mapTypeTagToExcel.put("line:stacked-markers", "xlLineMarkersStacked");
            ChartConvert.mapTypeTagToExcel.put("line:100-stacked-markers", "xlLineMarkersStacked100");
            ChartConvert.mapTypeTagToExcel.put("line:3d-standard", "xl3DLine");
            ChartConvert.mapTypeTagToExcel.put("pie:standard", "xlPie");
            ChartConvert.mapTypeTagToExcel.put("pie:exploded", "xlPieExploded");
            ChartConvert.mapTypeTagToExcel.put("pie:pie-pie", "xlPieOfPie");
            ChartConvert.mapTypeTagToExcel.put("pie:bar", "xlBarOfPie");
            ChartConvert.mapTypeTagToExcel.put("pie:3d-standard", "xl3DPie");
            ChartConvert.mapTypeTagToExcel.put("pie:3d-exploded", "xl3DPieExploded");
            ChartConvert.mapTypeTagToExcel.put("radar:standard", "xlRadar");
            ChartConvert.mapTypeTagToExcel.put("radar:filled", "xlRadarFilled");
            ChartConvert.mapTypeTagToExcel.put("radar:markers", "xlRadarMarkers");
            ChartConvert.mapTypeTagToExcel.put("stock:hlc", "xlStockHLC");
            ChartConvert.mapTypeTagToExcel.put("stock:ohlc", "xlStockOHLC");
            // Here the tag puts the volume letter last ("hlcv") while the xl name puts it first
            // ("VHLC"), so the two strings cannot be derived from each other by spelling alone.
            ChartConvert.mapTypeTagToExcel.put("stock:hlcv", "xlStockVHLC");
            ChartConvert.mapTypeTagToExcel.put("stock:ohlcv", "xlStockVOHLC");
            ChartConvert.mapTypeTagToExcel.put("surface:standard", "xlSurface");
            ChartConvert.mapTypeTagToExcel.put("surface:contour", "xlSurfaceTopView");
            ChartConvert.mapTypeTagToExcel.put("surface:wireframe-standard", "xlSurfaceTopViewWireframe");
            ChartConvert.mapTypeTagToExcel.put("surface:wireframe-contour", "xlSurfaceWireframe");
            ChartConvert.mapTypeTagToExcel.put("xy:markers", "xlXYScatter");
            ChartConvert.mapTypeTagToExcel.put("xy:markers-smooth", "xlXYScatterSmooth");
            ChartConvert.mapTypeTagToExcel.put("xy:smooth", "xlXYScatterSmoothNoMarkers");
            ChartConvert.mapTypeTagToExcel.put("xy:markers-straight", "xlXYScatterLines");
            ChartConvert.mapTypeTagToExcel.put("xy:straight", "xlXYScatterLinesNoMarkers");
            // Built entry for entry as the reverse of mapTypeTagToExcel. An entry added to one map
            // needs its mirror in the other, or round trips through the two convert methods stop
            // matching.
            ChartConvert.mapTypeExcelToTag = new HashMap();
            ChartConvert.mapTypeExcelToTag.put("xlArea", "area:standard");
            ChartConvert.mapTypeExcelToTag.put("xlAreaStacked", "area:stacked");
            ChartConvert.mapTypeExcelToTag.put("xlAreaStacked100", "area:100-stacked");
            ChartConvert.mapTypeExcelToTag.put("xl3DArea", "area:3d-standard");
            ChartConvert.mapTypeExcelToTag.put("xl3DAreaStacked", "area:3d-stacked");
            ChartConvert.mapTypeExcelToTag.put("xl3DAreaStacked100", "area:3d-100-stacked");
            ChartConvert.mapTypeExcelToTag.put("xlBarClustered", "bar:clustered");
            ChartConvert.mapTypeExcelToTag.put("xlBarStacked", "bar:stacked");
            ChartConvert.mapTypeExcelToTag.put("xlBarStacked100", "bar:100-stacked");
            ChartConvert.mapTypeExcelToTag.put("xl3DBarClustered", "bar:3d-clustered");
            ChartConvert.mapTypeExcelToTag.put("xl3DBarStacked", "bar:3d-stacked");
            ChartConvert.mapTypeExcelToTag.put("xl3DBarStacked100", "bar:3d-100-stacked");
            ChartConvert.mapTypeExcelToTag.put("xlCylinderBarClustered", "bar:cylinder-clustered");
            ChartConvert.mapTypeExcelToTag.put("xlCylinderBarStacked", "bar:cylinder-stacked");
            ChartConvert.mapTypeExcelToTag.put("xlCylinderBarStacked100", "bar:cylinder-100-stacked");
            ChartConvert.mapTypeExcelToTag.put("xlConeBarClustered", "bar:cone-clustered");
            ChartConvert.mapTypeExcelToTag.put("xlConeBarStacked", "bar:cone-stacked");
            ChartConvert.mapTypeExcelToTag.put("xlConeBarStacked100", "bar:cone-100-stacked");
            ChartConvert.mapTypeExcelToTag.put("xlPyramidBarClustered", "bar:pyramid-clustered");
            ChartConvert.mapTypeExcelToTag.put("xlPyramidBarStacked", "bar:pyramid-stacked");
            ChartConvert.mapTypeExcelToTag.put("xlPyramidBarStacked100", "bar:pyramid-100-stacked");
            ChartConvert.mapTypeExcelToTag.put("xlBubble", "bubble:standard");
            ChartConvert.mapTypeExcelToTag.put("xlBubble3DEffect", "bubble:3d-standard");
            ChartConvert.mapTypeExcelToTag.put("xlColumnClustered", "column:clustered");
            ChartConvert.mapTypeExcelToTag.put("xlColumnStacked", "column:stacked");
            ChartConvert.mapTypeExcelToTag.put("xlColumnStacked100", "column:100-stacked");
            ChartConvert.mapTypeExcelToTag.put("xl3DColumnClustered", "column:3d-clustered");
            ChartConvert.mapTypeExcelToTag.put("xl3DColumnStacked", "column:3d-stacked");
            ChartConvert.mapTypeExcelToTag.put("xl3DColumnStacked100", "column:3d-100-stacked");
            ChartConvert.mapTypeExcelToTag.put("xlCylinderColClustered", "column:cylinder-clustered");
            ChartConvert.mapTypeExcelToTag.put("xlCylinderColStacked", "column:cylinder-stacked");
            ChartConvert.mapTypeExcelToTag.put("xlCylinderColStacked100", "column:cylinder-100-stacked");
            ChartConvert.mapTypeExcelToTag.put("xlConeColClustered", "column:cone-clustered");
            ChartConvert.mapTypeExcelToTag.put("xlConeColStacked", "column:cone-stacked");
            ChartConvert.mapTypeExcelToTag.put("xlConeColStacked100", "column:cone-100-stacked");
            ChartConvert.mapTypeExcelToTag.put("xlPyramidColClustered", "column:pyramid-clustered");
            ChartConvert.mapTypeExcelToTag.put("xlPyramidColStacked", "column:pyramid-stacked");
            ChartConvert.mapTypeExcelToTag.put("xlPyramidColStacked100", "column:pyramid-100-stacked");
            ChartConvert.mapTypeExcelToTag.put("xlDoughnut", "doughnut:standard");
            ChartConvert.mapTypeExcelToTag.put("xlDoughnutExploded", "doughnut:exploded");
            ChartConvert.mapTypeExcelToTag.put("xlLine", "line:standard");
            ChartConvert.mapTypeExcelToTag.put("xlLineStacked", "line:stacked");
            ChartConvert.mapTypeExcelToTag.put("xlLineStacked100", "line:100-stacked");
            ChartConvert.mapTypeExcelToTag.put("xlLineMarkers", "line:line-markers");
            ChartConvert.mapTypeExcelToTag.put("xlLineMarkersStacked", "line:stacked-markers");
            ChartConvert.mapTypeExcelToTag.put("xlLineMarkersStacked100", "line:100-stacked-markers");
            ChartConvert.mapTypeExcelToTag.put("xl3DLine", "line:3d-standard");
            ChartConvert.mapTypeExcelToTag.put("xlPie", "pie:standard");
            ChartConvert.mapTypeExcelToTag.put("xlPieExploded", "pie:exploded");
            ChartConvert.mapTypeExcelToTag.put("xlPieOfPie", "pie:pie-pie");
            ChartConvert.mapTypeExcelToTag.put("xlBarOfPie", "pie:bar");
            ChartConvert.mapTypeExcelToTag.put("xl3DPie", "pie:3d-standard");
            ChartConvert.mapTypeExcelToTag.put("xl3DPieExploded", "pie:3d-exploded");
            ChartConvert.mapTypeExcelToTag.put("xlRadar", "radar:standard");
            ChartConvert.mapTypeExcelToTag.put("xlRadarFilled", "radar:filled");
            ChartConvert.mapTypeExcelToTag.put("xlRadarMarkers", "radar:markers");
            ChartConvert.mapTypeExcelToTag.put("xlStockHLC", "stock:hlc");
            ChartConvert.mapTypeExcelToTag.put("xlStockOHLC", "stock:ohlc");
            ChartConvert.mapTypeExcelToTag.put("xlStockVHLC", "stock:hlcv");
            ChartConvert.mapTypeExcelToTag.put("xlStockVOHLC", "stock:ohlcv");
            ChartConvert.mapTypeExcelToTag.put("xlSurface", "surface:standard");
            ChartConvert.mapTypeExcelToTag.put("xlSurfaceTopView", "surface:contour");
            ChartConvert.mapTypeExcelToTag.put("xlSurfaceTopViewWireframe", "surface:wireframe-standard");
            ChartConvert.mapTypeExcelToTag.put("xlSurfaceWireframe", "surface:wireframe-contour");
            ChartConvert.mapTypeExcelToTag.put("xlXYScatter", "xy:markers");
            ChartConvert.mapTypeExcelToTag.put("xlXYScatterLines", "xy:markers-straight");
            ChartConvert.mapTypeExcelToTag.put("xlXYScatterLinesNoMarkers", "xy:straight");
            ChartConvert.mapTypeExcelToTag.put("xlXYScatterSmooth", "xy:markers-smooth");
            ChartConvert.mapTypeExcelToTag.put("xlXYScatterSmoothNoMarkers", "xy:smooth");
        }

        /// <summary>
        /// Exact lookup; a tag missing from the map, or a null argument, yields null because
        /// HashMap.get returns null for an absent key. For example "xy:markers-straight" returns
        /// "xlXYScatterLines".
        /// </summary>
        [LineNumberTable(55)]
        public static string ConvertTagToExcelChartType(string tagChartType)
        {
            return (string)ChartConvert.mapTypeTagToExcel.get(tagChartType);
        }

        /// <summary>
        /// Reverse of ConvertTagToExcelChartType over the mirrored map. "xlStockVOHLC" returns
        /// "stock:ohlcv"; unknown names return null instead of throwing.
        /// </summary>
        [LineNumberTable(64)]
        public static string ConvertExcelToTagChartType(string excelChartType)
        {
            return (string)ChartConvert.mapTypeExcelToTag.get(excelChartType);
        }

        /// <summary>
        /// The C# runtime runs this before the first access to any static member of ChartConvert,
        /// so the convert methods never see unfilled maps.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159,
            182,
            106,
            117,
            117,
            117,
            149,
            103
        })]
        static ChartConvert()
        {
            // mapNamespaces is created here and not in initChartTypeConversions, so calling that
            // method again leaves the namespace map unchanged.
            ChartConvert.mapNamespaces = new HashMap();
			ChartConvert.mapNamespaces.put("a", "http://schemas.openxmlformats.org/drawingml/2006/main");
			ChartConvert.mapNamespaces.put("c", "http://schemas.openxmlformats.org/drawingml/2006/chart");
			ChartConvert.mapNamespaces.put("c16r2", "http://schemas.microsoft.com/office/drawing/2015/06/chart");
			ChartConvert.mapNamespaces.put("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
			// Must come after the field setup above it only by convention; the chart maps do not
			// read mapNamespaces.
			ChartConvert.initChartTypeConversions();
        }

		/// <summary>
		/// Immutable record of how one chart XML element is laid out; instances are created only
		/// inside ChartConvert and shared through mapChartNodeInfo.
		/// </summary>
		public sealed class ChartNodeInfo : Object
        {
            [LineNumberTable(new byte[]
            {
                159,
                81,
                166,
                104,
                103,
                103,
                103,
                104
            })]
            internal ChartNodeInfo(bool sortX, bool axis, bool singleAxis, string[] dataNodes)
                : base()
            {
				// The array is stored as passed, and getDataNodes returns that same array, so a
				// caller who writes into it changes the shared entry for every later lookup.
				this.sortX = sortX;
				this.axis = axis;
				this.singleAxis = singleAxis;
				this.dataNodes = dataNodes;
            }

            /// <summary>
            /// Returns the data node names in the order given to the constructor, for example
            /// "xVal", "yVal", "bubbleSize" for bubble charts.
            /// </summary>
            public string[] getDataNodes()
            {
                return this.dataNodes;
            }

            public bool isSortX()
            {
                return this.sortX;
            }

            public bool hasAxis()
            {
                return this.axis;
            }

            public bool isSingleAxis()
            {
                return this.singleAxis;
            }

            /// <summary>
            /// The four fields are set once in the constructor and only read afterward.
            /// </summary>
            [Modifiers(Modifiers.Private | Modifiers.Final)]
            private bool sortX;

            [Modifiers(Modifiers.Private | Modifiers.Final)]
            private bool axis;

            [Modifiers(Modifiers.Private | Modifiers.Final)]
            private bool singleAxis;

            [Modifiers(Modifiers.Private | Modifiers.Final)]
            private string[] dataNodes;
        }
        
		/// <summary>
		/// Collects one chart's X values, column metadata and Y series. ySeries is kept sorted by
		/// SeriesData.order, and yMapOffset lets a caller find where the n-th added series now sits
		/// in that sorted list.
		/// </summary>
		public class GraphData : Object
		{
			/// <summary>
			/// Only the two Y lists are created here; xValues and metadata stay null until a caller
			/// assigns them, and the two boolean flags start false.
			/// </summary>
			public GraphData()
			{
				this.ySeries = new ArrayList();
				this.yMapOffset = new ArrayList();
			}

			/// <summary>
			/// Raw X values of any type; this class neither sorts nor checks them.
			/// </summary>
			[Signature("Ljava/util/List<Ljava/lang/Object;>;")]
			public List xValues;

			public string obterenChartType;

			public string excelChartType;

			/// <summary>
			/// Must be assigned before getXDataType is called, since that method reads its Length
			/// without a null check.
			/// </summary>
			public ChartColumnMetaData[] metadata;

			/// <summary>
			/// Sorted by SeriesData.order in ascending order, with ties kept in the order they were
			/// added; addYSeries maintains this.
			/// </summary>
			[Signature("Ljava/util/List<Lnet/obteren/chart/chartml/ChartConvert$SeriesData;>;")]
			public List ySeries;

			/// <summary>
			/// Entry n is the current index in ySeries of the n-th series passed to addYSeries.
			/// Inserting a series ahead of earlier ones shifts their stored indexes up by one.
			/// </summary>
			[Signature("Ljava/util/List<Ljava/lang/Integer;>;")]
			public List yMapOffset;

			public bool xAxisBottom;

			public bool yAxisLeft;

			/// <summary>
			/// Keeps ySeries sorted and yMapOffset current in one pass. Trace: add A with order 2,
			/// giving ySeries [A] and offsets [0]; add B with order 1, which goes to index 0,
			/// giving [B, A] and offsets [1, 0]; add C with order 2, which goes after both, giving
			/// [B, A, C] and offsets [1, 0, 2].
			/// </summary>
			[LineNumberTable(new byte[]
			{
				47,
				103,
				98,
				127,
				8,
				102,
				173,
				146,
				114,
				121,
				31,
				11,
				166
			})]
			public virtual void addYSeries(ChartConvert.SeriesData ser)
			{
				// Series built with the default constructor have order -1, so a run of them keeps
				// insertion order and sorts ahead of any series with order 0 or more.
				int order = ser.order;
				int i = 0;
				// Using <= rather than < places a new series after all existing ones with the same
				// order, which makes the sort stable.
				while (i < this.ySeries.size() && ((ChartConvert.SeriesData)this.ySeries.get(i)).order <= order)
				{
					i++;
				}
				// Inserting at i moves every series at index i or later one place to the right,
				// which is why older offsets are patched below.
				this.ySeries.add(i, ser);
				// Appended before the patch loop so that this series' own offset lands at the last
				// position.
				this.yMapOffset.add(Integer.valueOf(i));
				// Stops one short of the end so the offset just appended, which already equals i,
				// is not bumped to i + 1.
				for (int j = 0; j < this.yMapOffset.size() - 1; j++)
				{
					// Only offsets at or past the insert point moved; those before i still point
					// at the same series.
					if (((Integer)this.yMapOffset.get(j)).intValue() >= i)
					{
						this.yMapOffset.set(j, Integer.valueOf(((Integer)this.yMapOffset.get(j)).intValue() + 1));
					}
				}
			}

			/// <summary>
			/// Finds the data type of the X column by its metadata name, so column order in
			/// metadata does not matter.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				62,
				116,
				114,
				9,
				230,
				70
			})]
			public virtual int getXDataType()
			{
                // Scans in array order and stops at the first match, so if two columns are named
                // "X" the earlier one wins.
                for (int i = 0; i < this.metadata.Length; i++)
				{
					ChartColumnMetaData chartColumnMetaData = this.metadata[i];
					// Comparison is exact and case-sensitive, so a column named "x" is not
					// matched; calling Equals on the literal also means a null name yields false
					// rather than an exception.
					if ("X".Equals(chartColumnMetaData.getName()))
					{
						return chartColumnMetaData.getDataType();
					}
				}
				// -1 signals that no column is named "X"; callers must tell it apart from any real
				// data type code.
				return -1;
			}
		}

		/// <summary>
		/// One point of a series: its raw values plus optional upper and lower range bounds, each
		/// of which may be null.
		/// </summary>
		public class PlotPointData : Object
		{
			[LineNumberTable(new byte[]
			{
				160,
				78,
				104,
				103,
				103,
				103
			})]
			[Signature("(Ljava/util/List<Ljava/lang/Object;>;Ljava/lang/Double;Ljava/lang/Double;)V")]
			public PlotPointData(List data, Double rangeHigh, Double rangeLow)
			{
				this.data = data;
				this.rangeHigh = rangeHigh;
				this.rangeLow = rangeLow;
			}

			/// <summary>
			/// True when at least one bound is set, so a point with only rangeHigh counts as having
			/// a range.
			/// </summary>
			public virtual bool hasRange()
			{
				return this.rangeHigh != null || this.rangeLow != null;
			}

			/// <summary>
			/// Uses the same test as hasRange: true when either bound is non-null.
			/// </summary>
			public virtual bool hasPlus()
			{
				return this.rangeHigh != null || this.rangeLow != null;
			}

			public virtual bool hasMinus()
			{
				return this.rangeHigh != null || this.rangeLow != null;
			}

			/// <summary>
			/// Stored as passed; the list is not copied, so later changes by the caller show
			/// through.
			/// </summary>
			[Signature("Ljava/util/List<Ljava/lang/Object;>;")]
			public List data;

			/// <summary>
			/// Boxed Double so that null can stand for "no bound", which is what the three
			/// has-methods test.
			/// </summary>
			public Double rangeHigh;

			public Double rangeLow;
		}

		/// <summary>
		/// One Y series of a chart: its name, its points and its sort key used by
		/// GraphData.addYSeries.
		/// </summary>
		public class SeriesData : Object
		{
			/// <summary>
			/// Leaves plotPointData null; it must be assigned before hasRange, hasPlus or hasMinus
			/// is called, since those iterate it without a null check.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				76,
				232,
				112
			})]
			public SeriesData()
			{
				// -1 is the default sort key, so unordered series sort ahead of any series given
				// an order of 0 or more.
				this.order = -1;
			}

			/// <summary>
			/// True as soon as one point reports a range, and false for an empty list; null entries
			/// in the list are skipped, not treated as errors.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				82,
				127,
				1,
				107,
				34,
				130
			})]
			public virtual bool hasRange()
			{
				Iterator iterator = this.plotPointData.iterator();
				while (iterator.hasNext())
				{
					ChartConvert.PlotPointData plotPointData = (ChartConvert.PlotPointData)iterator.next();
					// The null check lets the list hold gaps, for example a missing point, without
					// stopping the scan.
					if (plotPointData != null && plotPointData.hasRange())
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Same scan as hasRange, asking each non-null point for hasPlus instead.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				93,
				127,
				1,
				107,
				34,
				130
			})]
			public virtual bool hasPlus()
			{
				Iterator iterator = this.plotPointData.iterator();
				while (iterator.hasNext())
				{
					ChartConvert.PlotPointData plotPointData = (ChartConvert.PlotPointData)iterator.next();
					if (plotPointData != null && plotPointData.hasPlus())
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Same scan again, asking each non-null point for hasMinus; an empty list gives false.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				104,
				127,
				1,
				107,
				34,
				130
			})]
			public virtual bool hasMinus()
			{
				Iterator iterator = this.plotPointData.iterator();
				while (iterator.hasNext())
				{
					ChartConvert.PlotPointData plotPointData = (ChartConvert.PlotPointData)iterator.next();
					if (plotPointData != null && plotPointData.hasMinus())
					{
						return true;
					}
				}
				return false;
			}

			public string name;

			/// <summary>
			/// Set by callers; nothing in this class compares it with the size of plotPointData.
			/// </summary>
			public int numPlotPoints;

			[Signature("Ljava/util/List<Lnet/obteren/chart/chartml/ChartConvert$PlotPointData;>;")]
			public List plotPointData;

			/// <summary>
			/// Sort key read by GraphData.addYSeries; lower values come first and equal values keep
			/// the order in which they were added.
			/// </summary>
			public int order;
		}
    }
}
