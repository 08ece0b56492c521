/*
 * Sorts a DrawingML chart-type element into a two-part type name, a base plus a subtype, and
 * builds small chart-type XML back from such a name. tagGraphType picks a resolver by the
 * element's local name from a static map. Each resolver reads child elements such as grouping,
 * barDir, marker, explosion or scatterStyle and maps their val attributes through its own static
 * tables. defaultChartml goes the other way: it looks up a 'base:subtype' key in a second static
 * map of XML snippets and parses the match into an element. Both maps and every resolver table are
 * filled in static constructors, so they are ready before any static method runs, and the shown
 * code only reads them afterwards.
 */
namespace net.obteren.chart.chartml
{
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// All public operations are static and share the two lookup maps, so the public constructor
    /// creates an instance that holds no state of its own.
    /// </summary>
    public class ChartTypeConverter : global::java.lang.Object
    {
        
        /// <summary>
        /// Maps a chart-type element's local name, such as barChart, to the Resolver that sorts it.
        /// Eight names are registered. Any other name, including the 3D area, bar and line elements
        /// and surfaceChart, has no entry.
        /// </summary>
        private static global::java.util.HashMap resolverMap;
        
        /// <summary>
        /// Each default snippet is one chart-type element that declares the c namespace inline, so
        /// it parses on its own. The three area forms differ only in the grouping val.
        /// </summary>
        private const string DEF_CHARTML_AREA_STANDARD = "<c:areaChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:groupi" +
            "ng val=\"standard\"/></c:areaChart>";
        
        private const string DEF_CHARTML_AREA_STACKED = "<c:areaChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:groupi" +
            "ng val=\"stacked\"/></c:areaChart>";
        
        private const string DEF_CHARTML_AREA_PCTSTACKED = "<c:areaChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:groupi" +
            "ng val=\"percentStacked\"/></c:areaChart>";
        
        private const string DEF_CHARTML_AREA_3D_STANDARD = "<c:area3DChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:grouping val=\"standard\"/></c:area3DChart>";
        
        private const string DEF_CHARTML_AREA_3D_STACKED = "<c:area3DChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:grouping val=\"stacked\"/></c:area3DChart>";
        
        private const string DEF_CHARTML_AREA_3D_PCTSTACKED = "<c:area3DChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:grouping val=\"percentStacked\"/></c:area3DChart>";
        
        /// <summary>
        /// The bar snippets set barDir to bar. The stacked and percent-stacked 2D forms add overlap
        /// 100, which puts the series segments fully over each other, while the clustered form
        /// leaves overlap out.
        /// </summary>
        private const string DEF_CHARTML_BAR_CLUSTERED = "<c:barChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:ba" +
            "rDir val=\"bar\"/><c:grouping val=\"clustered\"/></c:barChart>";
        
        private const string DEF_CHARTML_BAR_STACKED = "<c:barChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:ba" +
            "rDir val=\"bar\"/><c:grouping val=\"stacked\"/><c:overlap val=\"100\"/></c:barChart>";
        
        private const string DEF_CHARTML_BAR_PCTSTACKED = "<c:barChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:ba" +
            "rDir val=\"bar\"/><c:grouping val=\"percentStacked\"/><c:overlap val=\"100\"/></c:ba" +
            "rChart>";
        
        /// <summary>
        /// The 3D bar snippets carry no overlap element, and the static constructor reuses them for
        /// the cylinder, cone and pyramid bar subtypes.
        /// </summary>
        private const string DEF_CHARTML_BAR_3D_CLUSTERED = "<c:bar3DChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:barDir val=\"bar\"/><c:grouping val=\"clustered\"/></c:bar3DChart>";
        
        private const string DEF_CHARTML_BAR_3D_STACKED = "<c:bar3DChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:barDir val=\"bar\"/><c:grouping val=\"stacked\"/></c:bar3DChart>";
        
        private const string DEF_CHARTML_BAR_3D_PCTSTACKED = "<c:bar3DChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:barDir val=\"bar\"/><c:grouping val=\"percentStacked\"/></c:bar3DChart>";
        
        /// <summary>
        /// The bubble snippet keeps varyColors off, and the 3D bubble snippet is an empty element.
        /// </summary>
        private const string DEF_CHARTML_BUBBLE_STANDARD = "<c:bubbleChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:varyColors val=\"0\"/></c:bubbleChart>";
        
        private const string DEF_CHARTML_BUBBLE_3D_STANDARD = "<c:bubble3DChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"></c:bubble3DChart>";
        
        /// <summary>
        /// The column snippets mirror the bar ones with barDir col, the value that makes
        /// BarResolver choose column over bar.
        /// </summary>
        private const string DEF_CHARTML_COL_CLUSTERED = "<c:barChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:ba" +
            "rDir val=\"col\"/><c:grouping val=\"clustered\"/></c:barChart>";
        
        private const string DEF_CHARTML_COL_STACKED = "<c:barChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:ba" +
            "rDir val=\"col\"/><c:grouping val=\"stacked\"/><c:overlap val=\"100\"/></c:barChart>";
        
        private const string DEF_CHARTML_COL_PCTSTACKED = "<c:barChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:ba" +
            "rDir val=\"col\"/><c:grouping val=\"percentStacked\"/><c:overlap val=\"100\"/></c:barCh" +
            "art>";
        
        private const string DEF_CHARTML_COL_3D_CLUSTERED = "<c:bar3DChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:barDir val=\"col\"/><c:grouping val=\"clustered\"/></c:bar3DChart>";
        
        private const string DEF_CHARTML_COL_3D_STACKED = "<c:bar3DChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:barDir val=\"col\"/><c:grouping val=\"stacked\"/></c:bar3DChart>";
        
        private const string DEF_CHARTML_COL_3D_PCTSTACKED = "<c:bar3DChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:barDir val=\"col\"/><c:grouping val=\"percentStacked\"/></c:bar3DChart>";
        
        /// <summary>
        /// The standard and exploded doughnut snippets are the same text, both with holeSize 50, so
        /// the subtype is not carried by the default XML.
        /// </summary>
        private const string DEF_CHARTML_DOUGHNUT_STANDARD = "<c:doughnutChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:varyColors val=\"1\"/><c:holeSize val=\"50\"/></c:doughnutChart>";
        
        private const string DEF_CHARTML_DOUGHNUT_EXPLODED = "<c:doughnutChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:varyColors val=\"1\"/><c:holeSize val=\"50\"/></c:doughnutChart>";
        
        /// <summary>
        /// The line snippets pair a grouping with marker 0 here and marker 1 in the three marker
        /// variants. LineResolver reads that same marker val to choose between its two tables.
        /// </summary>
        private const string DEF_CHARTML_LINE_STANDARD = "<c:lineChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:gr" +
            "ouping val=\"standard\"/><c:varyColors val=\"0\"/><c:marker val=\"0\"/><c:smooth val=\"0\"/></" +
            "c:lineChart>";
        
        private const string DEF_CHARTML_LINE_STACKED = "<c:lineChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:gr" +
            "ouping val=\"stacked\"/><c:varyColors val=\"0\"/><c:marker val=\"0\"/><c:smooth val=\"0\"/></c" +
            ":lineChart>";
        
        private const string DEF_CHARTML_LINE_PCTSTACKED = "<c:lineChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:gr" +
            "ouping val=\"percentStacked\"/><c:varyColors val=\"0\"/><c:marker val=\"0\"/><c:smooth val=\"0\"" +
            "/></c:lineChart>";
        
        private const string DEF_CHARTML_LINE_MARKERS = "<c:lineChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:gr" +
            "ouping val=\"standard\"/><c:varyColors val=\"0\"/><c:marker val=\"1\"/><c:smooth val=\"0\"/></" +
            "c:lineChart>";
        
        private const string DEF_CHARTML_LINE_STACKMARKERS = "<c:lineChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:gr" +
            "ouping val=\"stacked\"/><c:varyColors val=\"0\"/><c:marker val=\"1\"/><c:smooth val=\"0\"/></c" +
            ":lineChart>";
        
        private const string DEF_CHARTML_LINE_PCTSTKMARKERS = "<c:lineChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:gr" +
            "ouping val=\"percentStacked\"/><c:varyColors val=\"0\"/><c:marker val=\"1\"/><c:smooth val=\"" +
            "0\"/></c:lineChart>";
        
        /// <summary>
        /// The 3D line snippet is an empty element with no grouping or marker children.
        /// </summary>
        private const string DEF_CHARTML_LINE_3D_STANDARD = "<c:line3DChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"></c:line3DChart>";
        
        /// <summary>
        /// The pie snippets turn varyColors on, and the exploded forms match the standard ones
        /// character for character.
        /// </summary>
        private const string DEF_CHARTML_PIE_STANDARD = "<c:pieChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:va" +
            "ryColors val=\"1\"/></c:pieChart>";
        
        private const string DEF_CHARTML_PIE_EXPLODED = "<c:pieChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:va" +
            "ryColors val=\"1\"/></c:pieChart>";
        
        private const string DEF_CHARTML_PIE_3D_STANDARD = "<c:pie3DChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:varyColors val=\"1\"/></c:pie3DChart>";
        
        private const string DEF_CHARTML_PIE_3D_EXPLODED = "<c:pie3DChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:varyColors val=\"1\"/></c:pie3DChart>";
        
        /// <summary>
        /// This one surface snippet, with wireframe 0, serves all four surface keys in the static
        /// constructor.
        /// </summary>
        private const string DEF_CHARTML_SURFACE_STANDARD = "<c:surfaceChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:wireframe val=\"0\"/></c:surfaceChart>";
        
        /// <summary>
        /// The scatter snippets differ only in scatterStyle. lineMarker backs markers,
        /// markers-straight and straight, and smoothMarker backs markers-smooth and smooth.
        /// </summary>
        private const string DEF_CHARTML_XY_MARKERS = "<c:scatterChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:scatterStyle val=\"lineMarker\"/><c:varyColors val=\"0\"/></c:scatterChart>";
        
        private const string DEF_CHARTML_XY_MARKERSSMTH = "<c:scatterChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:scatterStyle val=\"smoothMarker\"/><c:varyColors val=\"0\"/></c:scatterChart>";
        
        private const string DEF_CHARTML_XY_SMOOTH = "<c:scatterChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:scatterStyle val=\"smoothMarker\"/><c:varyColors val=\"0\"/></c:scatterChart>";
        
        private const string DEF_CHARTML_XY_MARKERSSTRT = "<c:scatterChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:scatterStyle val=\"lineMarker\"/><c:varyColors val=\"0\"/></c:scatterChart>";
        
        private const string DEF_CHARTML_XY_STRAIGHT = "<c:scatterChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:scatterStyle val=\"lineMarker\"/><c:varyColors val=\"0\"/></c:scatterChart>";
        
        /// <summary>
        /// Maps a 'base:subtype' key, in the same shape tagGraphTypeStr produces, to the XML text
        /// that defaultChartml parses. Several keys share one snippet.
        /// </summary>
        private static global::java.util.HashMap defaultChartmlMap;
        
        /// <summary>
        /// Sorts a chart-type element by handing it to the resolver registered for its local name.
        /// It returns that resolver's array, base at index 0 and subtype at index 1. An
        /// unregistered name throws ChartTypeConversionException naming the element. The subtype
        /// can be null when a resolver's table lacks the val it read.
        /// </summary>
        public static string[] tagGraphType(global::net.obteren.env.xml.TinyElement ndChart) {
            // Only the local name is used, so the element's namespace prefix has no effect on the
            // lookup.
            string chartType = ndChart.getLocalName();
            // The cast is needed because the Java HashMap returns Object. A null result means the
            // name was never registered.
            global::net.obteren.chart.chartml.ChartTypeConverter.Resolver resolver = ((global::net.obteren.chart.chartml.ChartTypeConverter.Resolver)(global::net.obteren.chart.chartml.ChartTypeConverter.resolverMap.get(chartType)));
            if ((resolver == null)) {
                string msg = ("No chart type conversion resolver for " 
                            + chartType);
                throw new global::net.obteren.chart.chartml.ChartTypeConverter.ChartTypeConversionException(msg);
            }
            return resolver.getFullType(ndChart);
        }
        
        public ChartTypeConverter() {
        }
        
        /// <summary>
        /// Joins the two parts with a colon, giving the key form that defaultChartml builds. For
        /// example, a barChart with barDir bar and grouping percentStacked gives 'bar:100-stacked'.
        /// Any ChartTypeConversionException from tagGraphType passes through. C# concatenation
        /// turns a null subtype into an empty string, so the result would be 'bar:'.
        /// </summary>
        public static string tagGraphTypeStr(global::net.obteren.env.xml.TinyElement ndChart) {
            string[] tagType = global::net.obteren.chart.chartml.ChartTypeConverter.tagGraphType(ndChart);
            return tagType[0] + ":" + tagType[1];
        }
        
        /// <summary>
        /// Builds the key 'baseType:subtype', fetches its snippet and parses it, returning the root
        /// chart-type element. Each call parses the text again, so each call yields a separately
        /// loaded document. An unknown key such as 'bar:standard' throws RuntimeException before
        /// any parsing happens.
        /// </summary>
        public static global::net.obteren.env.xml.TinyElement defaultChartml(string baseType, string subtype) {
            string mapKey = baseType + ":" + subtype;
            string xml = ((string)(global::net.obteren.chart.chartml.ChartTypeConverter.defaultChartmlMap.get(mapKey)));
            if ((xml == null)) {
                string msg = ("Unknown chart type: " 
                            + mapKey);
                throw new global::java.lang.RuntimeException(msg);
            }
            global::net.obteren.env.xml.TinyDocument td;
            try {
                // The snippet is turned into UTF-8 bytes and wrapped in an in-memory stream, which
                // is the form handed to TinyDocument.load.
                td = global::net.obteren.env.xml.TinyDocument.load(new global::java.io.ByteArrayInputStream(global::java.lang.String.instancehelper_getBytes(xml, "UTF8")));
            }
            catch (global::java.io.UnsupportedEncodingException ) {
                string msg = "Internal error in ChartTypeConverter loading default chartml; encoding" +
                    " error.";
                throw new global::java.lang.RuntimeException(msg);
            }
            catch (global::net.obteren.env.xml.TinyException ) {
                string msg = "Internal error in ChartTypeConverter loading default chartml; encoding" +
                    " error.";
                throw new global::java.lang.RuntimeException(msg);
            }
            // The root is the chart-type element itself, for example barChart for every bar key,
            // with the children shown in its snippet.
            return td.getRootElement();
        }
        
        /// <summary>
        /// Runs once before any static member is first used, so both maps are complete before
        /// tagGraphType or defaultChartml reads them. The resolver instances have no instance
        /// fields and are shared by all calls.
        /// </summary>
        static ChartTypeConverter() {
            resolverMap = new java.util.HashMap();
            // Keys must match the element's local name exactly, case included, because HashMap
            // lookup compares strings for equality.
            resolverMap.put("areaChart", new AreaResolver());
            resolverMap.put("barChart", new BarResolver());
            resolverMap.put("bubbleChart", new BubbleResolver());
            resolverMap.put("doughnutChart", new DoughnutResolver());
            resolverMap.put("lineChart", new LineResolver());
            resolverMap.put("pieChart", new PieResolver());
            resolverMap.put("pie3DChart", new Pie3DResolver());
            resolverMap.put("scatterChart", new ScatterResolver());
            defaultChartmlMap = new java.util.HashMap();
            // Keys use the same base and subtype strings the resolvers return. A tagGraphTypeStr
            // result that appears here can be split at the colon and passed back to
            // defaultChartml.
            defaultChartmlMap.put("area:standard", DEF_CHARTML_AREA_STANDARD);
            defaultChartmlMap.put("area:stacked", DEF_CHARTML_AREA_STACKED);
            defaultChartmlMap.put("area:100-stacked", DEF_CHARTML_AREA_PCTSTACKED);
            defaultChartmlMap.put("area:3d-standard", DEF_CHARTML_AREA_3D_STANDARD);
            defaultChartmlMap.put("area:3d-stacked", DEF_CHARTML_AREA_3D_STACKED);
            defaultChartmlMap.put("area:3d-100-stacked", DEF_CHARTML_AREA_3D_PCTSTACKED);
            defaultChartmlMap.put("bar:clustered", DEF_CHARTML_BAR_CLUSTERED);
            defaultChartmlMap.put("bar:stacked", DEF_CHARTML_BAR_STACKED);
            defaultChartmlMap.put("bar:100-stacked", DEF_CHARTML_BAR_PCTSTACKED);
            defaultChartmlMap.put("bar:3d-clustered", DEF_CHARTML_BAR_3D_CLUSTERED);
            defaultChartmlMap.put("bar:3d-stacked", DEF_CHARTML_BAR_3D_STACKED);
            defaultChartmlMap.put("bar:3d-100-stacked", DEF_CHARTML_BAR_3D_PCTSTACKED);
            // The cylinder, cone and pyramid shapes get the plain 3D bar snippets, so the shape
            // itself is not written into the default XML.
            defaultChartmlMap.put("bar:cylinder-clustered", DEF_CHARTML_BAR_3D_CLUSTERED);
            defaultChartmlMap.put("bar:cylinder-stacked", DEF_CHARTML_BAR_3D_STACKED);
            defaultChartmlMap.put("bar:cylinder-100-stacked", DEF_CHARTML_BAR_3D_PCTSTACKED);
            defaultChartmlMap.put("bar:cone-clustered", DEF_CHARTML_BAR_3D_CLUSTERED);
            defaultChartmlMap.put("bar:cone-stacked", DEF_CHARTML_BAR_3D_STACKED);
            defaultChartmlMap.put("bar:cone-100-stacked", DEF_CHARTML_BAR_3D_PCTSTACKED);
            defaultChartmlMap.put("bar:pyramid-clustered", DEF_CHARTML_BAR_3D_CLUSTERED);
            defaultChartmlMap.put("bar:pyramid-stacked", DEF_CHARTML_BAR_3D_STACKED);
            defaultChartmlMap.put("bar:pyramid-100-stacked", DEF_CHARTML_BAR_3D_PCTSTACKED);
            defaultChartmlMap.put("bubble:standard", DEF_CHARTML_BUBBLE_STANDARD);
            defaultChartmlMap.put("bubble:3d-standard", DEF_CHARTML_BUBBLE_3D_STANDARD);
            defaultChartmlMap.put("column:clustered", DEF_CHARTML_COL_CLUSTERED);
            defaultChartmlMap.put("column:stacked", DEF_CHARTML_COL_STACKED);
            defaultChartmlMap.put("column:100-stacked", DEF_CHARTML_COL_PCTSTACKED);
            defaultChartmlMap.put("column:3d-clustered", DEF_CHARTML_COL_3D_CLUSTERED);
            defaultChartmlMap.put("column:3d-stacked", DEF_CHARTML_COL_3D_STACKED);
            defaultChartmlMap.put("column:3d-100-stacked", DEF_CHARTML_COL_3D_PCTSTACKED);
            defaultChartmlMap.put("column:cylinder-clustered", DEF_CHARTML_COL_3D_CLUSTERED);
            defaultChartmlMap.put("column:cylinder-stacked", DEF_CHARTML_COL_3D_STACKED);
            defaultChartmlMap.put("column:cylinder-100-stacked", DEF_CHARTML_COL_3D_PCTSTACKED);
            defaultChartmlMap.put("column:cone-clustered", DEF_CHARTML_COL_3D_CLUSTERED);
            defaultChartmlMap.put("column:cone-stacked", DEF_CHARTML_COL_3D_STACKED);
            defaultChartmlMap.put("column:cone-100-stacked", DEF_CHARTML_COL_3D_PCTSTACKED);
            defaultChartmlMap.put("column:pyramid-clustered", DEF_CHARTML_COL_3D_CLUSTERED);
            defaultChartmlMap.put("column:pyramid-stacked", DEF_CHARTML_COL_3D_STACKED);
            defaultChartmlMap.put("column:pyramid-100-stacked", DEF_CHARTML_COL_3D_PCTSTACKED);
            // The doughnut, pie and xy entries use inline literals equal to the matching constants
            // instead of referring to those constants.
            defaultChartmlMap.put("doughnut:standard", "<c:doughnutChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart" +
                    "\"><c:varyColors val=\"1\"/><c:holeSize val=\"50\"/></c:doughnutChart>");
            defaultChartmlMap.put("doughnut:exploded", "<c:doughnutChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart" +
                    "\"><c:varyColors val=\"1\"/><c:holeSize val=\"50\"/></c:doughnutChart>");
            defaultChartmlMap.put("line:standard", DEF_CHARTML_LINE_STANDARD);
            defaultChartmlMap.put("line:stacked", DEF_CHARTML_LINE_STACKED);
            defaultChartmlMap.put("line:100-stacked", DEF_CHARTML_LINE_PCTSTACKED);
            defaultChartmlMap.put("line:line-markers", DEF_CHARTML_LINE_MARKERS);
            defaultChartmlMap.put("line:stacked-markers", DEF_CHARTML_LINE_STACKMARKERS);
            defaultChartmlMap.put("line:100-stacked-markers", DEF_CHARTML_LINE_PCTSTKMARKERS);
            defaultChartmlMap.put("line:3d-standard", DEF_CHARTML_LINE_3D_STANDARD);
            defaultChartmlMap.put("pie:standard", "<c:pieChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:var" +
                    "yColors val=\"1\"/></c:pieChart>");
            defaultChartmlMap.put("pie:exploded", "<c:pieChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:var" +
                    "yColors val=\"1\"/></c:pieChart>");
            defaultChartmlMap.put("pie:3d-standard", "<c:pie3DChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c" +
                    ":varyColors val=\"1\"/></c:pie3DChart>");
            defaultChartmlMap.put("pie:3d-exploded", "<c:pie3DChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c" +
                    ":varyColors val=\"1\"/></c:pie3DChart>");
            defaultChartmlMap.put("surface:standard", DEF_CHARTML_SURFACE_STANDARD);
            defaultChartmlMap.put("surface:wireframe-standard", DEF_CHARTML_SURFACE_STANDARD);
            defaultChartmlMap.put("surface:contour", DEF_CHARTML_SURFACE_STANDARD);
            defaultChartmlMap.put("surface:wireframe-contour", DEF_CHARTML_SURFACE_STANDARD);
            defaultChartmlMap.put("xy:markers", "<c:scatterChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart" +
                    "\"><c:scatterStyle val=\"lineMarker\"/><c:varyColors val=\"0\"/></c:scatterChart>");
            defaultChartmlMap.put("xy:markers-smooth", "<c:scatterChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart" +
                    "\"><c:scatterStyle val=\"smoothMarker\"/><c:varyColors val=\"0\"/></c:scatterChart>");
            defaultChartmlMap.put("xy:smooth", "<c:scatterChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart" +
                    "\"><c:scatterStyle val=\"smoothMarker\"/><c:varyColors val=\"0\"/></c:scatterChart>");
            defaultChartmlMap.put("xy:markers-straight", "<c:scatterChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart" +
                    "\"><c:scatterStyle val=\"lineMarker\"/><c:varyColors val=\"0\"/></c:scatterChart>");
            defaultChartmlMap.put("xy:straight", "<c:scatterChart  xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart" +
                    "\"><c:scatterStyle val=\"lineMarker\"/><c:varyColors val=\"0\"/></c:scatterChart>");
        }
        
        /// <summary>
        /// Sorts an areaChart as base 'area' with a subtype taken from the grouping val, and a
        /// missing grouping counts as standard. For example, grouping percentStacked gives ['area',
        /// '100-stacked']. A val absent from the table yields a null subtype.
        /// </summary>
        internal class AreaResolver : global::java.lang.Object, ChartTypeConverter.Resolver
        {
            
            /// <summary>
            /// Translates grouping val to subtype name, and only percentStacked is renamed.
            /// </summary>
            private static global::java.util.HashMap groupingSubtypeMap;
            
            internal AreaResolver() {
            }
            
            public virtual string[] getFullType(global::net.obteren.env.xml.TinyElement ch) {
                string t = "area";
                // The grouping lookup uses the c prefix bound to the chart namespace, the same
                // binding the default snippets declare.
                global::net.obteren.env.xml.TinyElement gr = ((global::net.obteren.env.xml.TinyElement)(ch.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:grouping")));
                string val = ((gr != null) ? gr.getAttribute("val") : "standard");
                string subtype = ((string)(global::net.obteren.chart.chartml.ChartTypeConverter.AreaResolver.groupingSubtypeMap.get(val)));
                return new string[] {
                        t,
                        subtype};
            }
            
            static AreaResolver() {
                global::net.obteren.chart.chartml.ChartTypeConverter.AreaResolver.groupingSubtypeMap = new java.util.HashMap();
                global::net.obteren.chart.chartml.ChartTypeConverter.AreaResolver.groupingSubtypeMap.put("standard", "standard");
                global::net.obteren.chart.chartml.ChartTypeConverter.AreaResolver.groupingSubtypeMap.put("stacked", "stacked");
                global::net.obteren.chart.chartml.ChartTypeConverter.AreaResolver.groupingSubtypeMap.put("percentStacked", "100-stacked");
            }
        }
        
        /// <summary>
        /// Serves barChart for both orientations. A barDir val of exactly 'bar' gives base 'bar',
        /// and any other value gives 'column'. The base then selects a grouping table. For example,
        /// barDir col with grouping stacked gives ['column', 'stacked'].
        /// </summary>
        internal class BarResolver : global::java.lang.Object, ChartTypeConverter.Resolver
        {
            
            /// <summary>
            /// The bar and column tables hold the same three entries, clustered, stacked and
            /// percentStacked, with percentStacked renamed to 100-stacked.
            /// </summary>
            private static global::java.util.HashMap barGroupingSubtypeMap;
            
            private static global::java.util.HashMap colGroupingSubtypeMap;
            
            /// <summary>
            /// Keyed by base type, so getFullType picks the grouping table from the same string it
            /// returns.
            /// </summary>
            private static global::java.util.HashMap baseMap;
            
            internal BarResolver() {
            }
            
            public virtual string[] getFullType(global::net.obteren.env.xml.TinyElement ch) {
                global::net.obteren.env.xml.TinyElement dirEl = ((global::net.obteren.env.xml.TinyElement)(ch.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:barDir")));
                // barDir is read without a null check, unlike grouping, so this resolver expects a
                // barDir child to be present.
                string dir = dirEl.getAttribute("val");
                // A null or unexpected dir falls to column, because only an exact 'bar' match
                // selects bar.
                string t = ("bar".Equals(dir) ? "bar" : "column");
                global::java.util.HashMap grpMap = ((global::java.util.HashMap)(global::net.obteren.chart.chartml.ChartTypeConverter.BarResolver.baseMap.get(t)));
                global::net.obteren.env.xml.TinyElement gr = ((global::net.obteren.env.xml.TinyElement)(ch.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:grouping")));
                string val = ((gr != null) ? gr.getAttribute("val") : "standard");
                // grpMap is never null here, since t is always bar or column and both are keys in
                // baseMap.
                string subtype = ((string)(grpMap.get(val)));
                return new string[] {
                        t,
                        subtype};
            }
            
            static BarResolver() {
                global::net.obteren.chart.chartml.ChartTypeConverter.BarResolver.barGroupingSubtypeMap = new java.util.HashMap();
                global::net.obteren.chart.chartml.ChartTypeConverter.BarResolver.barGroupingSubtypeMap.put("clustered", "clustered");
                global::net.obteren.chart.chartml.ChartTypeConverter.BarResolver.barGroupingSubtypeMap.put("stacked", "stacked");
                global::net.obteren.chart.chartml.ChartTypeConverter.BarResolver.barGroupingSubtypeMap.put("percentStacked", "100-stacked");
                global::net.obteren.chart.chartml.ChartTypeConverter.BarResolver.colGroupingSubtypeMap = new java.util.HashMap();
                global::net.obteren.chart.chartml.ChartTypeConverter.BarResolver.colGroupingSubtypeMap.put("clustered", "clustered");
                global::net.obteren.chart.chartml.ChartTypeConverter.BarResolver.colGroupingSubtypeMap.put("stacked", "stacked");
                global::net.obteren.chart.chartml.ChartTypeConverter.BarResolver.colGroupingSubtypeMap.put("percentStacked", "100-stacked");
                global::net.obteren.chart.chartml.ChartTypeConverter.BarResolver.baseMap = new java.util.HashMap();
                global::net.obteren.chart.chartml.ChartTypeConverter.BarResolver.baseMap.put("bar", global::net.obteren.chart.chartml.ChartTypeConverter.BarResolver.barGroupingSubtypeMap);
                global::net.obteren.chart.chartml.ChartTypeConverter.BarResolver.baseMap.put("column", global::net.obteren.chart.chartml.ChartTypeConverter.BarResolver.colGroupingSubtypeMap);
            }
        }
        
        /// <summary>
        /// Returns ['bubble', 'standard'] for every bubbleChart without reading the element, so no
        /// input produces the bubble '3d-standard' key.
        /// </summary>
        internal class BubbleResolver : global::java.lang.Object, ChartTypeConverter.Resolver
        {
            
            internal BubbleResolver() {
            }
            
            public virtual string[] getFullType(global::net.obteren.env.xml.TinyElement ch) {
                return new string[] {
                        "bubble",
                        "standard"};
            }
        }
        
        /// <summary>
        /// Thrown by tagGraphType when no resolver is registered for an element's local name. It
        /// extends the Java exception type and carries the Serializable attribute, and the
        /// protected constructor below rebuilds it from serialized data.
        /// </summary>
        [global::System.SerializableAttribute()]
        public class ChartTypeConversionException : java.lang.Exception
        {
            
            public ChartTypeConversionException(string message) : 
                    base(message) {
            }
            
            public ChartTypeConversionException() : 
                    base() {
            }
            
            public ChartTypeConversionException(string message, global::System.Exception cause) : 
                    base(message, cause) {
            }
            
            public ChartTypeConversionException(global::System.Exception cause) : 
                    base(cause) {
            }
            
            protected ChartTypeConversionException(SerializationInfo info, StreamingContext context) : 
                    base(info, context) {
            }
        }
        
        /// <summary>
        /// Gives base 'doughnut' and subtype 'exploded' when an explosion element under a series
        /// has a nonzero val, and 'standard' otherwise. For example, explosion val 25 gives
        /// exploded, while val 0 or no explosion gives standard.
        /// </summary>
        internal class DoughnutResolver : global::java.lang.Object, ChartTypeConverter.Resolver
        {
            
            internal DoughnutResolver() {
            }
            
            public virtual string[] getFullType(global::net.obteren.env.xml.TinyElement ch) {
                string t = "doughnut";
                // The path reaches explosion directly through c:ser, so explosion elements nested
                // deeper under a series, such as per data point, do not match it.
                global::net.obteren.env.xml.TinyElement expTE = ((global::net.obteren.env.xml.TinyElement)(ch.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:ser/c:explosion")));
                // parseInt throws NumberFormatException on a non-numeric val. A negative value
                // counts as exploded, because only zero maps to standard.
                int exp = ((expTE == null) ? 0 : global::java.lang.Integer.parseInt(expTE.getAttribute("val")));
                string subtype = ((exp != 0) ? "exploded" : "standard");
                return new string[] {
                        t,
                        subtype};
            }
        }
        
        /// <summary>
        /// Combines two readings of a lineChart: whether markers are shown, and the grouping.
        /// Markers count as on when the chart has a marker child with val 1, unless a series marker
        /// symbol is 'none'. The grouping then indexes the marker or no-marker table. For example,
        /// marker 1 with no symbol and grouping percentStacked gives ['line',
        /// '100-stacked-markers'], and the same with symbol none gives ['line', '100-stacked'].
        /// </summary>
        internal class LineResolver : global::java.lang.Object, ChartTypeConverter.Resolver
        {
            
            /// <summary>
            /// The no-marker table keeps the grouping names except percentStacked. The marker table
            /// adds a markers suffix, and standard becomes line-markers.
            /// </summary>
            private static global::java.util.HashMap noMkrGrpSubtypeMap;
            
            private static global::java.util.HashMap mkrGrpSubtypeMap;
            
            internal LineResolver() {
            }
            
            public virtual string[] getFullType(global::net.obteren.env.xml.TinyElement ch) {
                string t = "line";
                int mkrFlag = 0;
                // The predicate matches only val '1', so marker val 0 or no marker leaves mkrFlag
                // at 0 and skips the series check.
                global::net.obteren.env.xml.TinyElement gr = ((global::net.obteren.env.xml.TinyElement)(ch.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:marker[@val = \'1\']")));
                if ((gr != null)) {
                    mkrFlag = 1;
                    // The series symbol is read only while chart-level markers are on, and it can
                    // only turn them off. Symbol none clears the flag, while any other value or a
                    // null val keeps it at 1.
                    global::net.obteren.env.xml.TinyElement sym = ((global::net.obteren.env.xml.TinyElement)(ch.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:ser/c:marker/c:symbol")));
                    if ((sym != null)) {
                        string symVal = sym.getAttribute("val");
                        mkrFlag = (((symVal != null) 
                                    && symVal.Equals("none")) ? 0 : 1);
                    }
                }
                // gr is reused for the grouping element, and its absence means standard.
                gr = ((global::net.obteren.env.xml.TinyElement)(ch.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:grouping")));
                string val = ((gr != null) ? gr.getAttribute("val") : "standard");
                global::java.util.HashMap map = ((mkrFlag == 0) ? global::net.obteren.chart.chartml.ChartTypeConverter.LineResolver.noMkrGrpSubtypeMap : global::net.obteren.chart.chartml.ChartTypeConverter.LineResolver.mkrGrpSubtypeMap);
                string subtype = ((string)(map.get(val)));
                return new string[] {
                        t,
                        subtype};
            }
            
            static LineResolver() {
                global::net.obteren.chart.chartml.ChartTypeConverter.LineResolver.noMkrGrpSubtypeMap = new java.util.HashMap();
                global::net.obteren.chart.chartml.ChartTypeConverter.LineResolver.noMkrGrpSubtypeMap.put("standard", "standard");
                global::net.obteren.chart.chartml.ChartTypeConverter.LineResolver.noMkrGrpSubtypeMap.put("stacked", "stacked");
                global::net.obteren.chart.chartml.ChartTypeConverter.LineResolver.noMkrGrpSubtypeMap.put("percentStacked", "100-stacked");
                global::net.obteren.chart.chartml.ChartTypeConverter.LineResolver.mkrGrpSubtypeMap = new java.util.HashMap();
                global::net.obteren.chart.chartml.ChartTypeConverter.LineResolver.mkrGrpSubtypeMap.put("standard", "line-markers");
                global::net.obteren.chart.chartml.ChartTypeConverter.LineResolver.mkrGrpSubtypeMap.put("stacked", "stacked-markers");
                global::net.obteren.chart.chartml.ChartTypeConverter.LineResolver.mkrGrpSubtypeMap.put("percentStacked", "100-stacked-markers");
            }
        }
        
        /// <summary>
        /// Handles pie3DChart with the same series-explosion test as PieResolver but returns
        /// subtypes with a 3d prefix. For example, a pie3DChart with explosion val 10 becomes
        /// ['pie', '3d-exploded']. Both pie resolvers share base 'pie', so only the subtype tells
        /// 2D from 3D.
        /// </summary>
        internal class Pie3DResolver : global::java.lang.Object, ChartTypeConverter.Resolver
        {
            
            internal Pie3DResolver() {
            }
            
            public virtual string[] getFullType(global::net.obteren.env.xml.TinyElement ch) {
                string t = "pie";
                global::net.obteren.env.xml.TinyElement expTE = ((global::net.obteren.env.xml.TinyElement)(ch.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:ser/c:explosion")));
                int exp = ((expTE == null) ? 0 : global::java.lang.Integer.parseInt(expTE.getAttribute("val")));
                string subtype = ((exp != 0) ? "3d-exploded" : "3d-standard");
                return new string[] {
                        t,
                        subtype};
            }
        }
        
        /// <summary>
        /// Sorts a pieChart as ['pie', 'exploded'] when a series explosion val is nonzero and as
        /// ['pie', 'standard'] otherwise. It parses val as DoughnutResolver does, so a non-numeric
        /// val throws NumberFormatException.
        /// </summary>
        internal class PieResolver : global::java.lang.Object, ChartTypeConverter.Resolver
        {
            
            internal PieResolver() {
            }
            
            public virtual string[] getFullType(global::net.obteren.env.xml.TinyElement ch) {
                string t = "pie";
                global::net.obteren.env.xml.TinyElement expTE = ((global::net.obteren.env.xml.TinyElement)(ch.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:ser/c:explosion")));
                int exp = ((expTE == null) ? 0 : global::java.lang.Integer.parseInt(expTE.getAttribute("val")));
                string subtype = ((exp != 0) ? "exploded" : "standard");
                return new string[] {
                        t,
                        subtype};
            }
        }
        
        /// <summary>
        /// Returns ['xy', 'markers'] when a series shape has a line with noFill, so no connecting
        /// line is drawn, whatever the scatterStyle is. Otherwise it maps the chart's scatterStyle
        /// val through styleTypeMap; for example, smoothMarker gives ['xy', 'markers-smooth']. A
        /// val missing from the table gives a null subtype.
        /// </summary>
        internal class ScatterResolver : global::java.lang.Object, ChartTypeConverter.Resolver
        {
            
            /// <summary>
            /// Both 'marker' and 'none' map to markers. The two marker-bearing styles map to
            /// markers-straight and markers-smooth, and plain line and smooth carry no markers
            /// part.
            /// </summary>
            private static global::java.util.HashMap styleTypeMap;
            
            internal ScatterResolver() {
            }
            
            public virtual string[] getFullType(global::net.obteren.env.xml.TinyElement ch) {
                // The series shape properties are checked first. The nested lookup switches to the
                // a prefix bound to the DrawingML main namespace, because ln and noFill belong
                // there and not to the chart namespace.
                global::net.obteren.env.xml.TinyElement lnTE = ((global::net.obteren.env.xml.TinyElement)(ch.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "./c:ser/c:spPr")));
                if ((lnTE != null)) {
                    lnTE = ((global::net.obteren.env.xml.TinyElement)(lnTE.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "./a:ln/a:noFill")));
                    if ((lnTE != null)) {
                        return new string[] {
                                "xy",
                                "markers"};
                    }
                }
                string t = "xy";
                // getSubAttr receives the scatterStyle path and the attribute name val, and its
                // result becomes the key into styleTypeMap.
                string val = global::net.obteren.chart.ChartUtils.getSubAttr(ch, "./c:scatterStyle", "val");
                string subtype = ((string)(global::net.obteren.chart.chartml.ChartTypeConverter.ScatterResolver.styleTypeMap.get(val)));
                return new string[] {
                        t,
                        subtype};
            }
            
            static ScatterResolver() {
                global::net.obteren.chart.chartml.ChartTypeConverter.ScatterResolver.styleTypeMap = new java.util.HashMap();
                global::net.obteren.chart.chartml.ChartTypeConverter.ScatterResolver.styleTypeMap.put("line", "straight");
                global::net.obteren.chart.chartml.ChartTypeConverter.ScatterResolver.styleTypeMap.put("lineMarker", "markers-straight");
                global::net.obteren.chart.chartml.ChartTypeConverter.ScatterResolver.styleTypeMap.put("marker", "markers");
                global::net.obteren.chart.chartml.ChartTypeConverter.ScatterResolver.styleTypeMap.put("none", "markers");
                global::net.obteren.chart.chartml.ChartTypeConverter.ScatterResolver.styleTypeMap.put("smooth", "smooth");
                global::net.obteren.chart.chartml.ChartTypeConverter.ScatterResolver.styleTypeMap.put("smoothMarker", "markers-smooth");
            }
        }
        
        /// <summary>
        /// The contract for per-element classifiers. getFullType receives the chart-type element
        /// and returns a two-element array, base at index 0 and subtype at index 1, which
        /// tagGraphTypeStr joins with a colon.
        /// </summary>
        internal interface Resolver
        {
            
            string[] getFullType(global::net.obteren.env.xml.TinyElement ch);
        }
    }
}
