/*
 * Sets up ChartUtils' shared lookup tables once, in a static constructor. It also defines the
 * axis-set base type, a factory that picks an axis set by chartml type, and the input checks
 * ChartBuilder runs before building. The factory's static map sends area, bar and line to one
 * XYCatAxisSetFactory, and scatter and bubble to one ScatterAxisSetFactory; any other type gets
 * null. ChartBuilder collects its inputs through chained setters, and build validates them before
 * it calls buildInternal. The static constructor fills paired forward and reverse code maps,
 * per-type ChartType descriptors, default label positions, and chartTypeMap, which maps tag chart
 * names to chartml types and value-translation maps.
 */
using java.lang;
using java.util;
using net.obteren.env.xml;

namespace net.obteren.format
{
    public partial class ChartUtils : Object
    {
        /// <summary>
        /// Returns the adrv object itself, which the static constructor fills with the prefixes mc,
        /// c and c14, so a put made through this property is seen by every other user of the map.
        /// </summary>
        public static HashMap namespaceMap { get=> adrv; }

        /// <summary>
        /// Its only state is the in-data-graph flag. All other behaviour is left to the three
        /// abstract methods, and instances are obtained through AxisSetFactory.create.
        /// </summary>
        internal abstract class AxisSet : Object
        {
            /// <summary>
            /// Starts false, the bool field default, and changes only through setInDataGraph.
            /// </summary>
            private bool _inDataGraph;

            public AxisSet()
            {
            }

            public virtual void setInDataGraph(bool inGraph)
            {
                _inDataGraph = inGraph;
            }

            public virtual bool inDataGraph()
            {
                return _inDataGraph;
            }

            public abstract void fromChart(TinyElement xmlChart, TinyElement xmlPlotArea,
                List chartmlTypeList);

            public abstract void fromAxisSet(AxisSet everythingBefore, List chartmlTypeList);

            public abstract void doAxes(TinyElement parentEl, TinyElement priorEl);
        }

        // Subclasses override methods to create a new instance of AxisSet
        internal abstract class AxisSetFactory : Object
        {
            /// <summary>
            /// Keyed by chartml type string. Several keys share one factory instance, so any state
            /// a factory kept would be shared between those chart types.
            /// </summary>
            private static HashMap map = new HashMap();

            /// <summary>
            /// Registers exactly five types: area, bar, line, scatter and bubble. The 3D variants,
            /// pie, doughnut, radar, stock and surface are not registered, so create returns null
            /// for them.
            /// </summary>
            static AxisSetFactory()
            {
                XYCatAxisSetFactory xyCatFactory = new XYCatAxisSetFactory();
                map.put((object) ChartUtils.CHARTML_TYPE_AREA, (object) xyCatFactory);
                map.put((object) ChartUtils.CHARTML_TYPE_BAR, (object) xyCatFactory);
                map.put((object) ChartUtils.CHARTML_TYPE_LINE, (object) xyCatFactory);
                ScatterAxisSetFactory scatterAxisSetFactory = new ScatterAxisSetFactory();
                map.put((object) ChartUtils.CHARTML_TYPE_SCATTER, (object) scatterAxisSetFactory);
                map.put((object) ChartUtils.CHARTML_TYPE_BUBBLE, (object) scatterAxisSetFactory);
            }

            public AxisSetFactory()
            {
            }

            /// <summary>
            /// Looks the type up and calls newInstance on the shared factory registered for it. For
            /// example, CHARTML_TYPE_BUBBLE reaches the scatter factory, while CHARTML_TYPE_AREA3D
            /// returns null because only 2D area is registered, so callers must handle a null
            /// result.
            /// </summary>
            public static AxisSet create(string chartmlType)
            {
                if (!map.containsKey((object) chartmlType)) return null;
                return ((AxisSetFactory) map.get(chartmlType)).newInstance();
            }

            /// <summary>
            /// Called by create once per create call, on the factory registered for the requested
            /// type.
            /// </summary>
            protected internal abstract AxisSet newInstance();
        }

        public partial class ChartBuilder : Object
        {
            public ChartBuilder()
            {
            }

            /// <summary>
            /// Must be non-null and non-empty by the time build runs, or build throws
            /// IllegalArgumentException.
            /// </summary>
            private string chartXmlString;

            private net.obteren.chart.ChartDataSet chartData;
            /// <summary>
            /// Stored without any check; it stays 0 unless setTemplateOfficeVersion is called.
            /// </summary>
            private int templateOfficeVersion;


            /// <summary>
            /// Each setter assigns its field and returns this, so calls can be chained. Calling a
            /// setter again overwrites the earlier value.
            /// </summary>
            public virtual ChartUtils.ChartBuilder setChartXml(string chartXmlString)
            {
                this.chartXmlString = chartXmlString;
                return this;
            }

            public virtual ChartUtils.ChartBuilder setTag(net.obteren.tags.ChartTag tag)
            {
                this.tag = tag;
                return this;
            }

            public virtual ChartUtils.ChartBuilder setChartDataSet(net.obteren.chart.ChartDataSet chartData)
            {
                this.chartData = chartData;
                return this;
            }

            public virtual ChartUtils.ChartBuilder setTemplateOfficeVersion(int templateOfficeVersion)
            {
                this.templateOfficeVersion = templateOfficeVersion;
                return this;
            }


            /// <summary>
            /// Checks run in a fixed order and the first failure wins: the XML string (null or
            /// length 0 throws IllegalArgumentException), then tag, then chart data, then
            /// maxPointLimit, each of which throws NullPointerException. Only a negative
            /// maxPointLimit is rejected, and zero passes. For example, a builder given only
            /// setChartXml("") throws IllegalArgumentException before tag is ever examined.
            /// </summary>
            public virtual ChartBuilderResult build()
            {
                if (chartXmlString == null || chartXmlString.Length == 0)
                {
                    string message = "Chart xml input is required";
                    throw new IllegalArgumentException(message);
                }

                if (tag == null)
                {
                    string message = "ChartTag is required";
                    throw new NullPointerException(message);
                }

                if (chartData == null)
                {
                    string message = "ChartData is required";
                    throw new NullPointerException(message);
                }

                if (maxPointLimit < 0)
                {
                    string message = "MaxPoint limit must be non-zero";
                    throw new NullPointerException(message);
                }

                return buildInternal();
            }

            /// <summary>
            /// Defaults to 0, which passes the limit check in build.
            /// </summary>
            private int maxPointLimit;
            private int totalPointsRemoved;
            private int totalSeriesRemoved;
            private TinyDocument chartXml;
        }

        /// <summary>
        /// Runs once, before ChartUtils is first used. Later steps depend on statement order,
        /// because the maps passed to ChartTagToChartmlTypeMappingInfo are mutated or replaced
        /// between constructions.
        /// </summary>
        static ChartUtils()
        {
            rnd = new Random();
            // chartmlIndDep holds area, bar and line in both 2D and 3D forms; chartmlXisCategory
            // below holds only bar and bar3D; chartmlScat holds scatter and bubble.
            chartmlIndDep = new ArrayList();
            chartmlIndDep.add((object) ChartUtils.CHARTML_TYPE_AREA);
            chartmlIndDep.add((object) ChartUtils.CHARTML_TYPE_AREA3D);
            chartmlIndDep.add((object) ChartUtils.CHARTML_TYPE_BAR);
            chartmlIndDep.add((object) ChartUtils.CHARTML_TYPE_BAR3D);
            chartmlIndDep.add((object) ChartUtils.CHARTML_TYPE_LINE);
            chartmlIndDep.add((object) ChartUtils.CHARTML_TYPE_LINE3D);
            chartmlXisCategory = new ArrayList();
            chartmlXisCategory.add((object) ChartUtils.CHARTML_TYPE_BAR);
            chartmlXisCategory.add((object) ChartUtils.CHARTML_TYPE_BAR3D);
            chartmlScat = new ArrayList();
            chartmlScat.add((object) ChartUtils.CHARTML_TYPE_SCATTER);
            chartmlScat.add((object)ChartUtils.CHARTML_TYPE_BUBBLE);
            adrv = new HashMap();
            adrv.put((object) "mc", (object) COMPATIBILITY_NAMESPACE);
            adrv.put((object) "c", (object) CHART_NAMESPACE);
            adrv.put((object) "c14", (object) CHART_C14_Style_NAMESPACE);
            // Gets the same value as COMPATIBILITY_NAMESPACE, the namespace registered under the
            // prefix "mc".
            ALT_CONTEXT_NAMESPACE = COMPATIBILITY_NAMESPACE;
            // The pattern gives a four-digit year, two-digit month and two-digit day, separated by
            // hyphens.
            sdf = new java.text.SimpleDateFormat("yyyy-MM-dd");

            // Each ChartType gets a name array, the c:-prefixed element name, the series data
            // element names, and a fourth array that is non-empty only for barChart. Every type
            // uses c:cat and c:val except scatter (c:xVal, c:yVal) and bubble, which also adds
            // c:bubbleSize. stockChart is the only type with an empty first array.
            area3DChart = new ChartType(new[] { "grouping", "varyColors" }, "c:area3DChart", new[] { "c:cat", "c:val" }, new string[0]);
            areaChart = new ChartType(new[] { "grouping", "varyColors" }, "c:areaChart", new[] { "c:cat", "c:val" }, new string[0]);
            bar3DChart = new ChartType(new[] { "barDir", "grouping" }, "c:bar3DChart", new[] { "c:cat", "c:val" }, new string[0]);
            barChart = new ChartType(new[] { "barDir", "grouping", "varyColors" }, "c:barChart", new[] { "c:cat", "c:val" }, new[] { "dLbls", "gapWidth", "overlap" });
            bubbleChart = new ChartType(new[] { "varyColors" }, "c:bubbleChart", new[] { "c:xVal", "c:yVal", "c:bubbleSize" }, new string[0]);
            doughnutChart = new ChartType(new[] { "varyColors" }, "c:doughnutChart", new[] { "c:cat", "c:val" }, new string[0]);
            line3DChart = new ChartType(new[] { "barDir", "grouping", "varyColors" }, "c:line3DChart", new[] { "c:cat", "c:val" }, new string[0]);
            lineChart = new ChartType(new[] { "grouping", "varyColors" }, "c:lineChart", new[] { "c:cat", "c:val" }, new string[0]);
            pie3DChart = new ChartType(new[] { "varyColors" }, "c:pie3DChart", new[] { "c:cat", "c:val" }, new string[0]);
            pieChart = new ChartType(new[] { "varyColors" }, "c:pieChart", new[] { "c:cat", "c:val" }, new string[0]);
            radarChart = new ChartType(new[] { "radarStyle", "varyColors" }, "c:radarChart", new[] { "c:cat", "c:val" }, new string[0]);
            scatterChart = new ChartType(new[] { "scatterStyle", "varyColors" }, "c:scatterChart", new[] { "c:xVal", "c:yVal" }, new string[0]);
            stockChart = new ChartType(new string[0], "c:stockChart", new[] { "c:cat", "c:val" }, new string[0]);
            surface3DChart = new ChartType(new[] { "wireframe" }, "c:surface3DChart", new[] { "c:cat", "c:val" }, new string[0]);
            surfaceChart = new ChartType(new[] { "wireframe" }, "c:surfaceChart", new[] { "c:cat", "c:val" }, new string[0]);

            // Fifteen chartml types map to the descriptors above. CHARTML_TYPE_OFPIE has no entry,
            // so looking it up here gives null.
            allChartTypes = new HashMap();
            allChartTypes.put((object) ChartUtils.CHARTML_TYPE_AREA3D, (object) area3DChart);
            allChartTypes.put((object) ChartUtils.CHARTML_TYPE_AREA, (object) areaChart);
            allChartTypes.put((object) ChartUtils.CHARTML_TYPE_BAR3D, (object) bar3DChart);
            allChartTypes.put((object) ChartUtils.CHARTML_TYPE_BAR, (object) barChart);
            allChartTypes.put((object) ChartUtils.CHARTML_TYPE_BUBBLE, (object) bubbleChart);
            allChartTypes.put((object) ChartUtils.CHARTML_TYPE_DOUGHNUT, (object) doughnutChart);
            allChartTypes.put((object) ChartUtils.CHARTML_TYPE_LINE3D, (object) line3DChart);
            allChartTypes.put((object) ChartUtils.CHARTML_TYPE_LINE, (object) lineChart);
            allChartTypes.put((object) ChartUtils.CHARTML_TYPE_PIE3D, (object) pie3DChart);
            allChartTypes.put((object) ChartUtils.CHARTML_TYPE_PIE, (object) pieChart);
            allChartTypes.put((object) ChartUtils.CHARTML_TYPE_RADAR, (object) radarChart);
            allChartTypes.put((object) ChartUtils.CHARTML_TYPE_SCATTER, (object) scatterChart);
            allChartTypes.put((object) ChartUtils.CHARTML_TYPE_STOCK, (object) stockChart);
            allChartTypes.put((object) ChartUtils.CHARTML_TYPE_SURFACE3D, (object) surface3DChart);
            allChartTypes.put((object) ChartUtils.CHARTML_TYPE_SURFACE, (object) surfaceChart);


            // Short code to hyphenated name. allDataLabelPos2 below is its exact inverse, with
            // nine entries each, so a code survives a round trip: "t" to "above" and back to "t".
            // A new position must be added to both maps.
            allDataLabelPos = new HashMap();
            allDataLabelPos.put((object) "b", (object) "below");
            allDataLabelPos.put((object) ChartUtils.CHARTML_DATALABEL_BEST, (object) "best-fit");
            allDataLabelPos.put((object) ChartUtils.CHARTML_DATALABEL_CTR, (object) "centered");
            allDataLabelPos.put((object) ChartUtils.CHARTML_DATALABEL_INBASE, (object) "inside-base");
            allDataLabelPos.put((object) ChartUtils.CHARTML_DATALABEL_INEND, (object) "inside-end");
            allDataLabelPos.put((object) "l", (object) "left");
            allDataLabelPos.put((object) ChartUtils.CHARTML_DATALABEL_OUTEND, (object) "outside-end");
            allDataLabelPos.put((object) "r", (object) "right");
            allDataLabelPos.put((object) "t", (object) "above");
            allDataLabelPos2 = new HashMap();
            allDataLabelPos2.put((object) "below", (object) "b");
            allDataLabelPos2.put((object) "best-fit", (object) ChartUtils.CHARTML_DATALABEL_BEST);
            allDataLabelPos2.put((object) "centered", (object) ChartUtils.CHARTML_DATALABEL_CTR);
            allDataLabelPos2.put((object) "inside-base", (object) ChartUtils.CHARTML_DATALABEL_INBASE);
            allDataLabelPos2.put((object) "inside-end", (object) ChartUtils.CHARTML_DATALABEL_INEND);
            allDataLabelPos2.put((object) "left", (object) "l");
            allDataLabelPos2.put((object) "outside-end", (object) ChartUtils.CHARTML_DATALABEL_OUTEND);
            allDataLabelPos2.put((object) "right", (object) "r");
            allDataLabelPos2.put((object) "above", (object) "t");
            // Five legend codes with the same forward and inverse pairing as the label maps, for
            // example "tr" to "top-right" and back.
            allLegendPos = new HashMap();
            allLegendPos.put((object) "b", (object) "bottom");
            allLegendPos.put((object) "l", (object) "left");
            allLegendPos.put((object) "r", (object) "right");
            allLegendPos.put((object) "t", (object) "top");
            allLegendPos.put((object) "tr", (object) "top-right");
            allLegendPos2 = new HashMap();
            allLegendPos2.put((object) "bottom", (object) "b");
            allLegendPos2.put((object) "left", (object) "l");
            allLegendPos2.put((object) "right", (object) "r");
            allLegendPos2.put((object) "top", (object) "t");
            allLegendPos2.put((object) "top-right", (object) "tr");
            // Maps each display-unit name to its multiplier as a decimal string, from 100 up to
            // 10^12. Only the trillions value is beyond the 32-bit int maximum of 2147483647.
            allDispUnits = new HashMap();
            allDispUnits.put((object) "billions", (object) "1000000000");
            allDispUnits.put((object) "hundredMillions", (object) "100000000");
            allDispUnits.put((object) "hundreds", (object) "100");
            allDispUnits.put((object) "hundredThousands", (object) "100000");
            allDispUnits.put((object) "millions", (object) "1000000");
            allDispUnits.put((object) "tenMillions", (object) "10000000");
            allDispUnits.put((object) "tenThousands", (object) "10000");
            allDispUnits.put((object) "thousands", (object) "1000");
            allDispUnits.put((object) "trillions", (object) "1000000000000");
            // Only the percent-stacked grouping is renamed, to "100-stacked"; the other three map
            // to themselves. The flags map built below is the inverse.
            barLineTypes = new HashMap();
            barLineTypes.put((object) ChartUtils.CHARTML_GROUPING_PCTSTACKED, (object) "100-stacked");
            barLineTypes.put((object) ChartUtils.CHARTML_GROUPING_STACKED, (object) ChartUtils.CHARTML_GROUPING_STACKED);
            barLineTypes.put((object) ChartUtils.CHARTML_GROUPING_CLUSTERED, (object) ChartUtils.CHARTML_GROUPING_CLUSTERED);
            barLineTypes.put((object) ChartUtils.CHARTML_GROUPING_STANDARD, (object) ChartUtils.CHARTML_GROUPING_STANDARD);


            // Five keys collapse onto three values: coneToMax becomes cone and pyramidToMax
            // becomes pyramid. This map therefore cannot be inverted without losing the ToMax
            // forms.
            barShapes = new HashMap();
            barShapes.put((object) "cone", (object) "cone");
            barShapes.put((object) "coneToMax", (object) "cone");
            barShapes.put((object) "cylinder", (object) "cylinder");
            barShapes.put((object) "pyramid", (object) "pyramid");
            barShapes.put((object) "pyramidToMax", (object) "pyramid");
            // Only "marker" changes, becoming the plural "markers". The radar map built later
            // reverses this.
            radarStyles = new HashMap();
            radarStyles.put((object) "filled", (object) "filled");
            radarStyles.put((object) "marker", (object) "markers");
            radarStyles.put((object) ChartUtils.CHARTML_GROUPING_STANDARD, (object) ChartUtils.CHARTML_GROUPING_STANDARD);
            // Both "marker" and "none" become "markers". The reverse map used for "xy" sends
            // "markers" back to "marker", so "none" does not survive a round trip.
            scatterStyles = new HashMap();
            scatterStyles.put((object) "line", (object) "straight");
            scatterStyles.put((object) "lineMarker", (object) "markers-straight");
            scatterStyles.put((object) "marker", (object) "markers");
            scatterStyles.put((object) "none", (object) "markers");
            scatterStyles.put((object) "smooth", (object) "smooth");
            scatterStyles.put((object) "smoothMarker", (object) "markers-smooth");
            // Covers the same fifteen types as allChartTypes. The values are hyphenated positions
            // found among allDataLabelPos values, so, for example, bar gives "outside-end", which
            // allDataLabelPos2 turns into CHARTML_DATALABEL_OUTEND.
            labelDefaults = new HashMap();
            labelDefaults.put((object) ChartUtils.CHARTML_TYPE_AREA3D, (object) "centered");
            labelDefaults.put((object) ChartUtils.CHARTML_TYPE_AREA, (object) "centered");
            labelDefaults.put((object) ChartUtils.CHARTML_TYPE_BAR3D, (object) "outside-end");
            labelDefaults.put((object) ChartUtils.CHARTML_TYPE_BAR, (object) "outside-end");
            labelDefaults.put((object) ChartUtils.CHARTML_TYPE_BUBBLE, (object) "right");
            labelDefaults.put((object) ChartUtils.CHARTML_TYPE_DOUGHNUT, (object) "best-fit");
            labelDefaults.put((object) ChartUtils.CHARTML_TYPE_LINE3D, (object) "right");
            labelDefaults.put((object) ChartUtils.CHARTML_TYPE_LINE, (object) "right");
            labelDefaults.put((object) ChartUtils.CHARTML_TYPE_PIE3D, (object) "best-fit");
            labelDefaults.put((object) ChartUtils.CHARTML_TYPE_PIE, (object) "best-fit");
            labelDefaults.put((object) ChartUtils.CHARTML_TYPE_RADAR, (object) "centered");
            labelDefaults.put((object) ChartUtils.CHARTML_TYPE_SCATTER, (object) "right");
            labelDefaults.put((object) ChartUtils.CHARTML_TYPE_STOCK, (object) "centered");
            labelDefaults.put((object) ChartUtils.CHARTML_TYPE_SURFACE3D, (object) "centered");
            labelDefaults.put((object) ChartUtils.CHARTML_TYPE_SURFACE, (object) "centered");
            // scatterMap starts empty and is later replaced with new maps instead of being added
            // to. Each mapping info keeps whatever map object was current when it was built, which
            // is why "bubble" receives this first, empty map.
            HashMap scatterMap = new HashMap();
            chartTypeMap = new HashMap();
            HashMap flags;
            // Inverse of barLineTypes: "100-stacked" maps to CHARTML_GROUPING_PCTSTACKED and the
            // rest map to themselves.
            flags = new HashMap();
            ((Map)flags).put((object)"100-stacked", (object)CHARTML_GROUPING_PCTSTACKED);
            ((Map)flags).put((object)CHARTML_GROUPING_STACKED, (object)CHARTML_GROUPING_STACKED);
            ((Map)flags).put((object)CHARTML_GROUPING_CLUSTERED, (object)CHARTML_GROUPING_CLUSTERED);
            ((Map)flags).put((object)CHARTML_GROUPING_STANDARD, (object)CHARTML_GROUPING_STANDARD);

            // Keys are tag chart names, with a ":3d" suffix for 3D forms. Each value holds the
            // chartml type, the name of the setting the tag value drives, here "grouping", and the
            // map that translates tag values. "bar" and "column" resolve to the same chartml
            // types.
            chartTypeMap.put((object) "area", (object) new ChartTagToChartmlTypeMappingInfo(ChartUtils.CHARTML_TYPE_AREA, "grouping", flags));
            chartTypeMap.put((object) "area:3d", (object) new ChartTagToChartmlTypeMappingInfo(ChartUtils.CHARTML_TYPE_AREA3D, "grouping", flags));
            chartTypeMap.put((object) "bar", (object) new ChartTagToChartmlTypeMappingInfo(ChartUtils.CHARTML_TYPE_BAR, "grouping", flags));
            chartTypeMap.put((object) "bar:3d", (object) new ChartTagToChartmlTypeMappingInfo(ChartUtils.CHARTML_TYPE_BAR3D, "grouping", flags));
            chartTypeMap.put((object) "column", (object) new ChartTagToChartmlTypeMappingInfo(ChartUtils.CHARTML_TYPE_BAR, "grouping", flags));
            chartTypeMap.put((object) "column:3d", (object) new ChartTagToChartmlTypeMappingInfo(ChartUtils.CHARTML_TYPE_BAR3D, "grouping", flags));
            ((Map)flags).put((object)"line-markers", (object)ChartUtils.CHARTML_GROUPING_STANDARD);
            ((Map)flags).put((object)"stacked-markers", (object)ChartUtils.CHARTML_GROUPING_STACKED);
            ((Map)flags).put((object)"100-stacked-markers", (object)CHARTML_GROUPING_PCTSTACKED);
            // The three "-markers" keys are put after the area, bar and column entries are built,
            // but into the same flags object those entries received. The line entries get that
            // same object, and the marker forms collapse onto standard, stacked and
            // percent-stacked.
            chartTypeMap.put((object) "line", (object) new ChartTagToChartmlTypeMappingInfo(ChartUtils.CHARTML_TYPE_LINE, "grouping", flags));
            chartTypeMap.put((object) "line:3d", (object) new ChartTagToChartmlTypeMappingInfo(ChartUtils.CHARTML_TYPE_LINE3D, "grouping", flags));
            // Gets a null setting name and the still-empty first scatterMap.
            chartTypeMap.put((object) "bubble", (object) new ChartTagToChartmlTypeMappingInfo(ChartUtils.CHARTML_TYPE_BUBBLE, null, scatterMap));
            scatterMap = new HashMap();
            ((Map)scatterMap).put((object)ChartUtils.CHARTML_GROUPING_STANDARD, (object)"1");
            // "bubble:3d" drives the setting bubble3D, with standard translated to "1". Doughnut,
            // pie and pie:3d share this map object but have a null setting name.
            chartTypeMap.put((object) "bubble:3d", (object) new ChartTagToChartmlTypeMappingInfo(ChartUtils.CHARTML_TYPE_BUBBLE, "bubble3D", scatterMap));
            chartTypeMap.put((object) "doughnut", (object) new ChartTagToChartmlTypeMappingInfo(ChartUtils.CHARTML_TYPE_DOUGHNUT, null, scatterMap));
            chartTypeMap.put((object) "pie", (object) new ChartTagToChartmlTypeMappingInfo(ChartUtils.CHARTML_TYPE_PIE, null, scatterMap));
            chartTypeMap.put((object) "pie:3d", (object) new ChartTagToChartmlTypeMappingInfo(ChartUtils.CHARTML_TYPE_PIE3D, null, scatterMap));
            scatterMap = new HashMap();
            ((Map)scatterMap).put((object)"bar", (object)"bar");
            ((Map)scatterMap).put((object)"pie-pie", (object)"pie");
            // Kept in its own field rather than in chartTypeMap, so no tag name resolves to ofPie
            // through chartTypeMap. "pie-pie" translates to "pie" and "bar" stays "bar".
            ofPieElement = new ChartTagToChartmlTypeMappingInfo(ChartUtils.CHARTML_TYPE_OFPIE, "ofPieType", scatterMap);
            scatterMap = new HashMap();
            ((Map)scatterMap).put((object)"filled", (object)"filled");
            ((Map)scatterMap).put((object)"markers", (object)"marker");
            ((Map)scatterMap).put((object)ChartUtils.CHARTML_GROUPING_STANDARD, (object)ChartUtils.CHARTML_GROUPING_STANDARD);
            // The radar map is the inverse of radarStyles, with "markers" going back to "marker".
            // Stock and surface share this object with a null setting name.
            chartTypeMap.put((object) "radar", (object) new ChartTagToChartmlTypeMappingInfo(ChartUtils.CHARTML_TYPE_RADAR, "radarStyle", scatterMap));
            chartTypeMap.put((object) "stock", (object) new ChartTagToChartmlTypeMappingInfo(ChartUtils.CHARTML_TYPE_STOCK, null, scatterMap));
            chartTypeMap.put((object) "surface", (object) new ChartTagToChartmlTypeMappingInfo(ChartUtils.CHARTML_TYPE_SURFACE, null, scatterMap));
            scatterMap = new HashMap();
            ((Map)scatterMap).put((object)"straight", (object)"line");
            ((Map)scatterMap).put((object)"markers-straight", (object)"lineMarker");
            ((Map)scatterMap).put((object)"markers", (object)"marker");
            ((Map)scatterMap).put((object)"smooth", (object)"smooth");
            ((Map)scatterMap).put((object)"markers-smooth", (object)"smoothMarker");
            // Only the key "xy" resolves to scatter. Its map inverts scatterStyles except for
            // "none", so, for example, the tag style "markers-smooth" becomes "smoothMarker".
            chartTypeMap.put((object)"xy", (object)new ChartTagToChartmlTypeMappingInfo(CHARTML_TYPE_SCATTER, "scatterStyle", scatterMap));
        }
    }
}
