using System;
using System.Collections;

namespace net.obteren.tags
{
	[Serializable()]
	public class ChartTag : BaseTag
	{
        private static readonly Hashtable subtypeAliasMap;
        private static readonly Hashtable defaultSubtypeMap;
        private static readonly ArrayList v4Types;
        private static readonly Hashtable v4TypeMap;

        static ChartTag()
        {
            subtypeAliasMap = new Hashtable();
            defaultSubtypeMap = new Hashtable();
            v4Types = new ArrayList();
            v4TypeMap = new Hashtable();

            subtypeAliasMap[FULLTYPE_BAR_STANDARD] = "clustered";
            subtypeAliasMap[FULLTYPE_COL_STANDARD] = "clustered";

            defaultSubtypeMap[TYPE_CHART_AREA] = "standard";
            defaultSubtypeMap["bar"] = "clustered";
            defaultSubtypeMap[TYPE_CHART_BUBBLE] = "standard";
            defaultSubtypeMap["column"] = "clustered";
            defaultSubtypeMap[TYPE_CHART_DOUGHNUT] = "standard";
            defaultSubtypeMap["line"] = "standard";
            defaultSubtypeMap[TYPE_CHART_PIE] = "standard";
            defaultSubtypeMap[TYPE_CHART_RADAR] = "standard";
            defaultSubtypeMap[TYPE_CHART_STOCK] = SUBTYPE_STOCK_HLC;
            defaultSubtypeMap[TYPE_CHART_SURFACE] = "standard";
            defaultSubtypeMap[TYPE_CHART_XY] = "markers";

            v4Types.Add(TYPEV4_AREA);
            v4Types.Add(TYPEV4_BAR);
            v4Types.Add(TYPEV4_BAR3D);
            v4Types.Add(TYPEV4_LINE);
            v4Types.Add(TYPEV4_LINE3D);
            v4Types.Add(TYPEV4_PIE);
            v4Types.Add(TYPEV4_PIE3D);

            v4TypeMap[TYPEV4_AREA] = TYPE_CHART_AREA;
            v4TypeMap["BARhorizontal"] = "bar";
            v4TypeMap["BARvertical"] = "column";
            v4TypeMap["BAR3Dhorizontal"] = FULLTYPE_BAR_3D_CLUSTERED;
            v4TypeMap["BAR3Dvertical"] = FULLTYPE_COL_3D_CLUSTERED;
            v4TypeMap[TYPEV4_LINE] = "line";
            v4TypeMap[TYPEV4_LINE3D] = FULLTYPE_LINE_3D_STANDARD;
            v4TypeMap[TYPEV4_PIE] = TYPE_CHART_PIE;
            v4TypeMap[TYPEV4_PIE3D] = FULLTYPE_PIE_3D_STANDARD;
        }

        /// <summary> Returns true if the graph is an area chart</summary>
        /// <param name="graph">graph number (0 based). </param>
        public virtual bool isArea(int graph) {
            return (TYPE_CHART_AREA == chartBaseType(graph));
        }

        /// <summary> Returns true if the graph is an bar chart</summary>
        /// <param name="graph">graph number (0 based). </param>
        public virtual bool isBar(int graph) {
            return ("bar" == chartBaseType(graph));
        }

        /// <summary> Returns true if the graph is an bubble chart</summary>
        /// <param name="graph">graph number (0 based). </param>
        public virtual bool isBubble(int graph) {
            return (TYPE_CHART_BUBBLE == chartBaseType(graph));
        }

        /// <summary> Returns true if the graph is an column chart</summary>
        /// <param name="graph">graph number (0 based). </param>
        public virtual bool isColumn(int graph) {
            return ("column" == chartBaseType(graph));
        }

        /// <summary> Returns true if the graph is an doughnut chart</summary>
        /// <param name="graph">graph number (0 based). </param>
        public virtual bool isDoughnut(int graph) {
            return (TYPE_CHART_DOUGHNUT == chartBaseType(graph));
        }

        /// <summary> Returns true if the graph is an line chart</summary>
        /// <param name="graph">graph number (0 based). </param>
        public virtual bool isLine(int graph) {
            return ("line" == chartBaseType(graph));
        }

        /// <summary> Returns true if the graph is an pie chart</summary>
        /// <param name="graph">graph number (0 based). </param>
        public virtual bool isPie(int graph) {
            return (TYPE_CHART_PIE == chartBaseType(graph));
        }

        /// <summary> Returns true if the graph is an radar chart</summary>
        /// <param name="graph">graph number (0 based). </param>
        public virtual bool isRadar(int graph) {
            return (TYPE_CHART_RADAR == chartBaseType(graph));
        }

        /// <summary> Returns true if the graph is an stock chart</summary>
        /// <param name="graph">graph number (0 based). </param>
        public virtual bool isStock(int graph) {
            return (TYPE_CHART_STOCK == chartBaseType(graph));
        }

        /// <summary> Returns true if the graph is an XY chart (also known as SCATTER)</summary>
        /// <param name="graph">graph number (0 based). </param>
        public virtual bool isXY(int graph) {
            return (TYPE_CHART_XY == (chartBaseType(graph)));
        }

        /// <summary>Converts the specificed node type into the full effective type.
        /// Ex: "bar:100-percent-stacked" -> {"bar","100-percent-stacked"}.</summary>
        /// <remarks>If the node subtype is not specified the defualt is used. Ex: "bar" -> {"bar","clustered"}</remarks>
        /// <param name="typeSpec">the type of a node specified in XML.</param>
        /// <returned>the effective type, {baseType, subType}.
        /// </returned>
        /// <seealso cref="BaseTag.PROP_GRAPH_TYPE">
        /// </seealso>
        /// <seealso cref="GetProperty(string, java.util.Map, string, int )">
        /// </seealso>
        public static String[] effectiveType(String typeSpec) {
            // Null or blank input falls back to column clustered, the same default used for a
            // graph with no type attribute.
            typeSpec = typeSpec == null ? null : typeSpec.Trim();
            if ((System.Object) typeSpec == null || typeSpec.Length < 1)
                return new System.String[] { "column", "clustered" };
            int i = typeSpec.IndexOf((System.Char) ':');
            System.String baseType = (i != - 1?typeSpec.Substring(0, (i) - (0)).Trim():typeSpec.Trim());
            // Only the first colon splits the spec, so "a:b:c" gives base "a" and subtype "b:c".
            System.String subtype = (i != - 1?typeSpec.Substring(i + 1).Trim():null);

            System.String myBaseType = baseType;
            // "scatter" is folded into the XY base type so both names select the same defaults and
            // checks.
            if (TYPE_CHART_SCATTER.Equals(baseType)) myBaseType = TYPE_CHART_XY;
            System.String mySubType;
            
            // With no subtype, the default comes from defaultSubtypeMap; a base type missing from
            // that map yields a null subtype.
            if (null == subtype)
                mySubType = ((System.String) defaultSubtypeMap[myBaseType]);
            else
                mySubType = convertSubtypeAlias(myBaseType, subtype);
            return new System.String[] { myBaseType, mySubType };
        }

        /// <summary> Returns true if the graph has date based values at its category level, else it is
        /// based on Category Text.</summary>
        public virtual bool isDateBased() {
            return (containsAttribute(indexProperty(PROP_GRAPH_COORD_TYPE, 0, 0)) && (String.Compare("date", getAttribute(indexProperty(PROP_GRAPH_COORD_TYPE, 0, 0)), StringComparison.OrdinalIgnoreCase) == 0));
        }

        /// <summary>Returns true if the 2 graphs can show on the same graph.</summary>
        /// <param name="baseType0">the base type (column, line, pie, etc) of the first graph.</param>
        /// <param name="subtype0">the subtype (standard, stacked, 100-stacked) of the first graph.</param>
        /// <param name="yAx0">the Y axis (left or right) of the first graph, may be null.</param>
        /// <param name="xAx0">the X axis (bottom or top) of the first graph, may be null.</param>
        /// <param name="baseType1">the base type (column, line, pie, etc) of the second graph.</param>
        /// <param name="subtype1">the subtype (standard, stacked, 100-stacked) of the second graph.</param>
        /// <param name="yAx1">the Y axis (left or right) of the second graph, may be null.</param>
        /// <param name="xAx1">the X axis (bottom or top) of the second graph, may be null.</param>
        public static bool isGraphCompatible(System.String baseType0, System.String subtype0, System.String yAx0, System.String xAx0, System.String baseType1, System.String subtype1, System.String yAx1, System.String xAx1) {

            //we do not need a new object if one is a standard and one is a SUBTYPE_LINE_MARKERS,
            //just treat both as the same subtype.
            if ((subtype0.Equals(SUBTYPE_LINE_MARKERS) && subtype1.Equals("standard")) || (subtype1.Equals(SUBTYPE_LINE_MARKERS) && subtype0.Equals("standard")))
                subtype0 = subtype1;

            bool chartGrTypeEq = baseType0.Equals(baseType1) && subtype0.Equals(subtype1);

            //assume default is left
            if (yAx0 == null) yAx0 = "left";
            if (yAx1 == null) yAx1 = "left";
            //assume default is bottom
            if (xAx0 == null) xAx0 = "bottom";
            if (xAx1 == null) xAx1 = "bottom";

            // Missing axes count as left and bottom, so an unset axis matches one set to those
            // sides, ignoring case.
            bool axesPropsEq = (String.Compare(yAx0, yAx1, StringComparison.OrdinalIgnoreCase) == 0) && (String.Compare(xAx0, xAx1, StringComparison.OrdinalIgnoreCase) == 0);
            bool isComptaible = chartGrTypeEq && axesPropsEq;

            return isComptaible;
        }
        /// <summary> Returns an array containing the effective base and sub types of a
        /// graph. This differs from the chart-type attribute, in that the sub type is expanded to
        /// it's full spec and the chart type is limited to the base chart types.
        /// Ex: "bar:100-percent-stacked" -> {"bar", "100-percent-stacked"}
        /// If not specified the effective type for an undefined node is <code>{"column", "clustered"}.</code></returns>
        /// <param name="graph">graph number (0 based). </param>
        /// <seealso cref="BaseTag.PROP_GRAPH_TYPE">
        /// </seealso>
        public virtual String[] chartFullType(int graph) {
            System.String typeSpec = getAttribute(indexProperty(PROP_GRAPH_TYPE, graph));

            return effectiveType(typeSpec);
        }

        /// <summary>
        /// Gets the name of the axis side, which by default (if not specified) is "left".
        /// </summary>
        /// <param name="graph"></param>
        /// <returns></returns>
        public virtual System.String getAxisSide(int graph)
        {
            System.String axis = getAttribute(indexProperty(PROP_GRAPH_AXIS, graph));
            if (axis == null)
                return "left";
            axis = axis.Trim();
            if (axis.Length < 1)
                return "left";
            return axis;
        }

        /// <summary>
        /// Gets the name of the x axis side, which by default (if not specified) is "bottom".
        /// </summary>
        /// <param name="graph"></param>
        /// <returns></returns>
        public virtual System.String getXAxisSide(int graph)
        {
            System.String xaxis = getAttribute(indexProperty(PROP_GRAPH_XAXIS, graph));
            if (xaxis == null)
                return "bottom";
            xaxis = xaxis.Trim();
            if (xaxis.Length < 1)
                return "bottom";
            return xaxis;
        }

        /// <summary> Returns true if the chart type is a category type graph.</summary>
        /// <returns> true if the chart type is a category type graph.
        /// </returns>
        public virtual System.Boolean isCategoryType(int index)
        {
            return isArea(index) || isBar(index) || isColumn(index) || isDoughnut(index) || isLine(index) || isPie(index);
        }

        /// <summary> Returns the chart subtype (standard, stacked, 100-stacked) of the specified graph. If not specified
        /// the default for that type (standard) is return.
        /// </summary>
        /// <param name="graph">graph number (0 based). </param>
        /// <returns> on of "standard", "stacked", "100-stacked" (and maybe later "bubble"), or null if graph is null.
        /// </returns>
        /// <seealso cref="BaseTag.PROP_GRAPH_TYPE">
        /// </seealso>
        public virtual System.String chartSubtype(int graph)
        {
            return chartFullType(graph)[1];
        }

        /// <summary>Removes all attributes that contain data that belongs in objects instead of tags.
        /// This is used to determine if the tag contains any visual attributes that would cause it
        /// to be put into it's own chart object instead of just placing the chart into an
        /// existing object. </summary>
        public override void reduceToObjectAttributes()
        {
            // The attributes are removed through the iterator itself, which allows removal while
            // looping over the map.
            java.util.Iterator i = attributes.entrySet().iterator();
            while (i.hasNext())
            {
                java.util.Map.Entry e = (java.util.Map.Entry) i.next();
                var key = (string) e.getKey();
                if ((key.StartsWith("layout") || key.StartsWith(PROP_FORMAT)) || key.StartsWith(PROP_STYLE))
                    i.remove();
                else if (key.StartsWith("graph"))
                {
                    // Graph type keys, per-coordinate data keys such as "graph0-data1-select", and
                    // select keys are kept because they add data and affect print areas; all other
                    // graph keys are removed.
                    if (key.EndsWith("-type"))
                        continue;

                    if (System.Text.RegularExpressions.Regex.IsMatch(key, @"\Agraph\d+-data\d+-.*\z"))
                        continue;

                    if (!key.Contains("select")) // ${select} adds data and so does ${row. and that affects print areas.
                        i.remove();
                }

            }
        }

        /// <summary> Returns true if the type is of a pie, false otherwise
        /// </summary>
        /// <param name="baseType">the base type (column, line, pie, etc).
        /// </param>
        /// <param name="subtype">the subtype (standard, stacked, 100-stacked).
        /// </param>
        public static System.Boolean isOfPie(System.String baseType, System.String subtype)
        {
            return (baseType.Equals(TYPE_CHART_PIE) && ("bar".Equals(subtype) || SUBTYPE_PIE_PIE.Equals(subtype)));
        }

        /// <summary> Returns a duplicate of this tag. This does a deep copy of all properties.
        /// 
        /// </summary>
        /// <param name="copyProps">defines the type of data to copy,
        /// minus 1, preferences (as template, default, and field), fields (File, Image, Boolean, ...), then images. 
        /// PROP_COPY_TEMPLATE, PROP_COPY_DEFAULT, or PROP_COPY_CURRENT
        /// </param>
        /// <param name="copyBody">defined what to copy. PROP_COPY_LAYOUT, PROP_COPY_TEXT or PROP_COPY_TAGS
        /// </param>
        /// <returns> the new tag
        /// </returns>
        public virtual ChartTag duplicate(int copyProps, int copyBody)
        {
            return new ChartTag(this);
        }

        /// <summary>This takes an graph tag and groups them into graph that can be shown together (ie. line and column) and having the same axis.
        /// DO NOT EVER call this directly. It is meant only to be called by class LayoutTable.
        /// </summary>
        /// <param name="tag">a fully loaded graph tag</param>
        /// <returns>
        /// Returns a list of graph groups. Each group is a list of 1 or more compatible graph indexes.
        /// </returns>
        /// <seealso cref="isGraphCompatible(ChartTag, int, ChartTag, int)"/>
        public static java.util.LinkedList compatibleGraphGroups(ChartTag tag)
        {
            // Each graph joins only the first group that takes it: a later graph is compared only
            // with a group's first graph, and joined graphs never start a group.
            int graphCnt = tag.getNumGraphs();
            System.Collections.Generic.HashSet<System.Int32> joinedToSet = new System.Collections.Generic.HashSet<System.Int32>();
            java.util.LinkedList tagGraphGroups = new java.util.LinkedList();
            for (int i = 0; i < graphCnt; ++i)
            {
                if (joinedToSet.Contains(i)) continue;
                java.util.LinkedList graphGroup = new java.util.LinkedList();
                graphGroup.add(java.lang.Integer.valueOf(i));
                for (int j = i + 1; j < graphCnt; ++j)
                {
                    // Compatibility is checked against graph i only, not every member already in
                    // the group.
                    if (isGraphCompatible(tag, i, tag, j))
                    {
                        graphGroup.add(java.lang.Integer.valueOf(j));
                        joinedToSet.Add(j);
                    }
                }
                tagGraphGroups.add(graphGroup);
            }
            return tagGraphGroups;
        }

        /// <summary> Returns the effective chart type of the specified graph in the format base:subtype. If not specified
        /// the default for that type (standard) is return.
        /// </summary>
        /// <param name="graph">graph number (0 based). </param>
        /// <returns> the effective chart type of the specified graph in the format base:subtype, ie. (<code>column:11)</code>
        /// 
        /// </returns>
        public virtual System.String chartFullTypeStr(int graph)
        {
            System.String[] fullType = chartFullType(graph);
            return fullType[0] + ":" + fullType[1];
        }


        /// <summary> Returns the number of graphs in the <c> ChartTag</c>.</summary>
        /// <returns> the number of graphs in the <c> ChartTag</c>.
        /// </returns>
        public virtual int getNumGraphs()
        {
            var i = 0;
            // Graphs must be numbered without gaps; counting stops at the first index with no
            // select attribute.
            while(containsAttribute(indexProperty(PROP_GRAPH_SELECT, i))){i++;}
            return i;
        }

        /// <summary> Returns the chart type (area, bar, column, doughnut, line, pie, radar, etc.) of the specife graph. If the
        /// attribute is not present, <c> column</c> is returned.
        /// 
        /// </summary>
        /// <param name="graph">graph number (0 based). </param>
        /// <returns> the base chart type, such as area, bar, column, doughnut, line, pie or radar.
        /// </returns>
        /// <seealso cref="BaseTag.PROP_GRAPH_TYPE">
        /// </seealso>
        public virtual System.String chartBaseType(int graph)
        {
            return chartFullType(graph)[0];
        }

        /// <summary>Returns the data type of the axis. </summary>
        /// <param name="axis">which axis. 0=x (bottom), 1=y (left), 2=y (right)
        /// </param>
        /// <returns> "category", "date", "number", "text", or "other".
        /// </returns>
        public virtual System.String getDataType(int axis)
        {
            // The axis index must be 0, 1 or 2; anything else throws from the array lookup.
            System.String[] NETTAGS = {"bottom", "left", "right"};
            //really can't graph on a pie with 2 coords, but not our problem
            int[] JAVACNT = {0, 1, 1};

            System.String id = NETTAGS[axis];
            int coord = JAVACNT[axis];
            int g;
            // The first graph whose Y side or X side matches the requested axis is used; if none
            // matches, g equals the graph count and that index's coordinate type, or "category",
            // is returned.
            for (g = 0; g < getNumGraphs() && !id.Equals(getAxisSide(g)); g++)
            {
                if (id.Equals(getXAxisSide(g))) break;
            }

            return getDataType(g, coord);
        }

        /// <summary> Returns true if the type is exploded; so it is for pie, pie or doughnut charts.</summary>
        /// <param name="type">Can be FULLTYPE_PIE_EXPLODED, FULLTYPE_PIE_3D_EXPLODED, FULLTYPE_DOUGHNUT_EXPLODED.
        /// </param>
        /// <returns> true if the type is exploded; so it is for pie, pie or doughnut charts.
        /// </returns>
        public static bool isExploded(System.String type)
        {
            return FULLTYPE_PIE_EXPLODED.Equals(type) || FULLTYPE_PIE_3D_EXPLODED.Equals(type) ||
                   FULLTYPE_DOUGHNUT_EXPLODED.Equals(type);
        }
        /// <summary> Returns true if the type does not automatically support drawing markers. This has been changed
        /// in later releases so it basically retains backward capability.
        /// <blockquote>VERSION 2.4.4: Line markers did not work
        /// VERSION 2.6.0: Line markers are always drawn.
        /// VERSION 2.7.3: Line markers can be obtained if they are in a marker-range</blockquote>
        /// 
        /// </summary>
        /// <param name="baseType">the base type (column, line, pie, etc).
        /// </param>
        /// <param name="subtype">the subtype (standard, stacked, 100-stacked).
        /// </param>
        /// <returns>whether or not this subtype supports markers. This has been changed
        /// in later releases so it basically retains backward capability.
        /// <blockquote>VERSION 2.4.4: Line markers did not work
        /// VERSION 2.6.0: Line markers are always drawn.
        /// VERSION 2.7.3: Line markers can be obtained if they are in a marker-range</blockquote>
        /// 
        /// </returns>
        public static bool isMarkersOffType(System.String baseType, System.String subtype)
        {
            if ("line".Equals(baseType))
            {
                return "standard".Equals(subtype) || "stacked".Equals(subtype) || "100-stacked".Equals(subtype);
            }
            else if (TYPE_CHART_XY.Equals(baseType))
            {
                return SUBTYPE_XY_SMOOTH.Equals(subtype) || SUBTYPE_XY_STRAIGHT.Equals(subtype);
            }
            //all other cases
            return false;
        }

        /// <summary> Returns true if the type is a smoothed scatter graph.
        /// 
        /// </summary>
        /// <param name="baseType">the base type (column, line, pie, etc).
        /// </param>
        /// <param name="subtype">the subtype (standard, stacked, 100-stacked).
        /// </param>
        public static bool isSmoothScatter(System.String baseType, System.String subtype)
        {
            return TYPE_CHART_XY.Equals(baseType) && (SUBTYPE_XY_SMOOTH.Equals(subtype) || SUBTYPE_XY_MARKERS_SMOOTH.Equals(subtype));
        }

        /// <summary>Creates a chart tag from its attributes, converting the older attribute names and
        /// chart types to the current ones.</summary>
        /// <param name="map">the attributes of the tag.
        /// </param>
        /// <param name="selfContained">true if the tag is self contained.
        /// </param>
        /// <param name="ignoreError">true to not throw if the tag is not self contained.
        /// </param>
        public ChartTag(java.util.Map map, bool selfContained, bool ignoreError) : base(map, 15, 0)
        {
            java.util.HashMap newAttributes = new java.util.HashMap();
            System.String select = null;
            java.util.Iterator it = attributes.entrySet().iterator();
            while (it.hasNext())
            {
                java.util.Map.Entry entry = (java.util.Map.Entry) it.next();
                System.String key = (System.String) entry.getKey();
                System.String value = (System.String) entry.getValue();

                int pos;
                // The scans run until no match remains, so every occurrence is rewritten,
                // including several in one value; the 5 and 8 are the lengths of "${row" and
                // "${column", so whatever follows the old name is kept after the new variable
                // name.
                while ((pos = value.IndexOf("${row", StringComparison.Ordinal)) != -1)
                    value = value.Substring(0, pos) + "${" + ROW_VAR + value.Substring(pos + 5);
                while ((pos = value.IndexOf("${column", StringComparison.Ordinal)) != -1)
                    value = value.Substring(0, pos) + "${" + COLUMN_VAR + value.Substring(pos + 8);

                // The orientation and plain layout keys are dropped here; the orientation is still
                // read from the old attributes when the "type" key is converted, so the order of
                // entries does not matter.
                if (key.Equals(V4PROP_ORIENT) || key.Equals("layout"))
                    continue;

                if (key.Equals("x-label"))
                    newAttributes.put(indexProperty(PROP_LABEL_AXIS, 0), value);
                else if (key.Equals("y-label"))
                    newAttributes.put(indexProperty(PROP_LABEL_AXIS, 1), value);
                else if (key.Equals("z-label"))
                    newAttributes.put(indexProperty(PROP_LABEL_AXIS, 2), value);
                else if (key.Equals("layout-data-labels-number"))
                    newAttributes.put(indexProperty(PROP_DATA_LABEL_NUMBER, 0), value);
                else if (key.Equals("format-x-axis"))
                    newAttributes.put(indexProperty(PROP_FORMAT_AXIS, 0), value);
                else if (key.Equals("format-y-axis"))
                    newAttributes.put(indexProperty(PROP_FORMAT_AXIS, 1), value);
                else if (key.Equals("format-z-axis"))
                {
                    net.obteren.env.TRAP.trap();
                    newAttributes.put(indexProperty(PROP_FORMAT_AXIS, 2), value);
                }
                else if (key.Equals("format-label"))
                    newAttributes.put(indexProperty(PROP_FORMAT_AXIS_LABEL, 0), value);
                else if (key.Equals("layout-format"))
                {
                    // The old combined layout value is split into the chart-wide layout override
                    // and one option string per axis; keys that are not listed below are dropped.
                    System.String[][] pairs = BreakOutPairs(value);
                    System.Text.StringBuilder layout = new System.Text.StringBuilder();
                    System.Text.StringBuilder xAxis = new System.Text.StringBuilder();
                    System.Text.StringBuilder yAxis = new System.Text.StringBuilder();
                    System.Text.StringBuilder zAxis = new System.Text.StringBuilder();
                    foreach (System.String[] pair in pairs)
                    {
                        // Each pair is rebuilt as "name:value;" so the layout override keeps the
                        // same pair format that BreakOutPairs reads.
                        System.String text = pair[0] + ':' + pair[1] + ';';
                        if (pair[0].Equals("title") || pair[0].Equals("legend") || pair[0].Equals("plot-area") || pair[0].Equals("chart-wall") || pair[0].Equals("chart-floor"))
                            layout.Append(text);
                        else if (pair[0].Equals("layout-data-labels-number"))
                        {
                            net.obteren.env.TRAP.trap();
                            newAttributes.put(indexProperty(PROP_DATA_LABEL_NUMBER, 0), "label:" + pair[1] + ';');
                        }
                        else if (pair[0].Equals("data-labels"))
                            newAttributes.put(indexProperty(PROP_DATA_LABEL_OPTION, 0), "label:" + pair[1] + ';');
                        else if (pair[0].Equals("title-x"))
                            xAxis.Append("title:").Append(pair[1]).Append(';');
                        else if (pair[0].Equals("title-y"))
                            yAxis.Append("title:").Append(pair[1]).Append(';');
                        else if (pair[0].Equals("title-z"))
                        {
                            net.obteren.env.TRAP.trap();
                            zAxis.Append("title:").Append(pair[1]).Append(';');
                        }
                        else if (pair[0].Equals("axis-x"))
                            xAxis.Append("axis:").Append(pair[1]).Append(';');
                        else if (pair[0].Equals("axis-y"))
                            yAxis.Append("axis:").Append(pair[1]).Append(';');
                        else if (pair[0].Equals("axis-z"))
                        {
                            net.obteren.env.TRAP.trap();
                            zAxis.Append("axis:").Append(pair[1]).Append(';');
                        }
                    }
                    // An attribute is written only when at least one pair went into it, so an old
                    // layout without axis pairs adds no empty axis options.
                    if (layout.Length > 0)
                        newAttributes.put(PROP_LAYOUT_OVERRIDE, layout.ToString());
                    if (xAxis.Length > 0)
                        newAttributes.put(indexProperty(PROP_LAYOUT_AXIS_OPTION, 0), xAxis.ToString());
                    if (yAxis.Length > 0)
                        newAttributes.put(indexProperty(PROP_LAYOUT_AXIS_OPTION, 1), yAxis.ToString());
                    if (zAxis.Length > 0)
                        newAttributes.put(indexProperty(PROP_LAYOUT_AXIS_OPTION, 2), zAxis.ToString());
                }
                else if (key.Equals("select"))
                    select = value;
                else if (key.Equals("type"))
                {
                    // A "BAR" type combined with orient "horizontal" becomes "bar" and with
                    // "vertical" becomes "column"; without an orient value the lookup key is plain
                    // "BAR", which may have no mapping, and then the stored type is null.
                    System.String orient = attributes.containsKey(V4PROP_ORIENT) ? (System.String) attributes.get(V4PROP_ORIENT) : null;
                    newAttributes.put(indexProperty(PROP_GRAPH_TYPE, 0), convertV4Type(value, orient));
                    // Old pie types get a numeric first coordinate so the converted graph reads
                    // its values as numbers rather than categories.
                    if (value.Equals(TYPEV4_PIE) || value.Equals(TYPEV4_PIE3D))
                        newAttributes.put("graph0-data0-type", "number");
                }
                else if (key.Equals("schema"))
                    newAttributes.put(PROP_STYLE, value);
                else if (key.Equals("data-type"))
                {
                    if (value.Equals("CATEGORY"))
                        newAttributes.put("graph0-data1-type", "number");
                    else if (value.Equals("XY"))
                    {
                        newAttributes.put("graph0-data0-type", "number");
                        newAttributes.put("graph0-data1-type", "number");
                    }
                    else if (value.Equals(TYPE_DATE))
                    {
                        newAttributes.put("graph0-data0-type", "date");
                        newAttributes.put("graph0-data1-type", "number");
                    }
                }
                else if (key.Equals("date"))
                    newAttributes.put("graph0-data0-date", value.ToLower());
                else if (key.Equals("row-title"))
                    newAttributes.put("graph0-series-select", value);
                else if (key.Equals("column-select"))
                    newAttributes.put("graph0-rows-select", value);
                else if (key.Equals("x-value"))
                {
                    newAttributes.put("graph0-data0-select", value);
                    // X values alone are numeric only when no Y values exist and no earlier key
                    // already set the type; when Y values exist, the X data keeps its category
                    // default.
                    if (!newAttributes.containsKey("graph0-data0-type") && !attributes.containsKey("y-value"))
                        newAttributes.put("graph0-data0-type", "number");
                }
                else if (key.Equals("x-format"))
                    newAttributes.put("graph0-data0-format", value);
                else if (key.Equals("y-value"))
                {
                    newAttributes.put("graph0-data1-select", value);
                    newAttributes.put("graph0-data1-type", "number");
                }
                else if (key.Equals("y-format"))
                    newAttributes.put("graph0-data1-format", value);
                else
                    newAttributes.put(key, value);
            }

            // Graphs are counted on the old attributes, before they are replaced, so a "scatter:"
            // type written under the new name is still found; the count stops at the first index
            // with no type.
            int numGraphs = 0;
            while (containsAttribute(indexProperty(PROP_GRAPH_TYPE, numGraphs)))
                numGraphs++;
            for (int graph = 0; graph < numGraphs; graph++)
            {
                System.String typeKey = indexProperty(PROP_GRAPH_TYPE, graph);
                System.String type = (System.String) attributes.get(typeKey);
                // Old "scatter:sub" becomes "xy:sub"; the 8 is the length of "scatter:", so for
                // "scatter:smooth" the stored value is "xy:smooth".
                if (type != null && type.StartsWith("scatter:"))
                    newAttributes.put(typeKey, "xy:" + type.Substring(8));
            }

            // From here on, every lookup sees only the converted attributes; keys that were
            // skipped above are gone.
            attributes = newAttributes;
            if (select != null)
            {
                // One old "select" value is copied to every graph, and at least to graph 0 when no
                // graph type was counted, because getNumGraphs counts graphs by their select
                // attribute and would otherwise report none.
                for (int graph = 0; graph < Math.Max(1, numGraphs); graph++)
                    attributes.put(indexProperty(PROP_GRAPH_SELECT, graph), select);
            }

            // The exception is thrown only after conversion, so the tag it carries already holds
            // the new attributes.
            if (!selfContained && !ignoreError)
                throw new TagException(12, this);
        }

        /// <summary>Creates a copy of the specified tag. </summary>
        /// <param name="src">tag to copy.
        /// </param>
        public ChartTag(ChartTag src) : base(src) { }

        /// <summary>Returns true if the 2 graphs can show on the same graph.</summary>
        /// <param name="tag0">        the first graph tag
        /// </param>
        /// <param name="graphInd0">   the first graph tag index, XMLHelper.getGraphGroups may be
        /// used to get the proper value for if it is
        /// on a multi-graph tag.
        /// </param>
        /// <param name="tag1">        the second graph tag
        /// </param>
        /// <param name="graphInd1">   the second graph tag index, XMLHelper.getGraphGroups may be
        /// used to get the proper value for if it is
        /// on a multi-graph tag.
        /// </param>
        /// <returns>  true if the graphs are compatible to be placed into the same directions.
        /// 
        /// </returns>
        public static bool isGraphCompatible(ChartTag tag0, int graphInd0, ChartTag tag1, int graphInd1)
        {
            System.String[] fullType0 = tag0.chartFullType(graphInd0);
            System.String[] fullType1 = tag1.chartFullType(graphInd1);

            var yAx0 = tag0.getAttribute(indexProperty(PROP_GRAPH_AXIS, graphInd0));
            var yAx1 = tag1.getAttribute(indexProperty(PROP_GRAPH_AXIS, graphInd1));

            System.Object graphXAxis0 = tag0.getAttribute(indexProperty(PROP_GRAPH_XAXIS, graphInd0));
            System.Object graphXAxis1 = tag1.getAttribute(indexProperty(PROP_GRAPH_XAXIS, graphInd1));

            return isGraphCompatible(fullType0[0], fullType0[1], yAx0, (string)graphXAxis0, fullType1[0], fullType1[1], yAx1, (string)graphXAxis1);
        }

        /// <summary>Converts aliases in subtypes, usually used create backward compatiblity.</summary>
        /// <param name="baseType">the base type (column, line, pie, etc).</param>
        /// <param name="subtype">the subtype (standard, stacked, 100-stacked).</param>
        /// <returns>the actual subtype to use.</returns>
        public static System.String convertSubtypeAlias(System.String baseType, System.String subtype)
        {
            // Aliases are keyed by "base:subtype", so a subtype is rewritten only for the base
            // type it is listed with.
            if (subtypeAliasMap.ContainsKey(baseType + ':' + subtype))
            {
                return (System.String) subtypeAliasMap[baseType + ':' + subtype];
            }
            return subtype;
        }

        /// <summary>Breaks out a list of name, value pairs.</summary>
        /// <param name="props">the name, value pairs in the format <code>name:value;name:value;...</code></param>
        /// <returns>A string[n][2] of name, value pairs.</returns>
        public static System.String[][] BreakOutPairs(System.String props)
        {
            var list = new System.Collections.ArrayList(0);
            // Empty entries are skipped and entries without a colon are dropped; only the first
            // colon splits, so "a:b:c" gives name "a" and value "b:c".
            System.String[] attrib = props.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach(var att in attrib)
            {
                var colon = att.IndexOf(':');
                if (colon < 0)
                    continue;
                var pair = new System.String[] {att.Substring(0, (colon) - (0)).Trim(),att.Substring(colon + 1).Trim()};
                list.Add(pair);
            }
            return (System.String[][])list.ToArray(typeof(System.String[]));
        }
        /// <summary>Converts the old "type" values from XLSReports version 2 use.</summary>
        /// <param name="v4type">version 2 "type" attribute's value.</param>
        /// <param name="v4Orient">version 2 "orient" attribute's value.</param>
        /// <returns>value the new version 4 chart-type or null if no match was found.</returns>
        public static System.String convertV4Type(System.String v4type, System.String v4Orient)
        {
            System.String typeName = v4type;
            // Only the old BAR and 3D bar types are combined with their orientation; other types ignore it.
            if ((TYPEV4_BAR.Equals(v4type) || TYPEV4_BAR3D.Equals(v4type)) && v4Orient != null)
                typeName += v4Orient;

            if (!v4TypeMap.ContainsKey(typeName))
                return null;

            return (String)v4TypeMap[typeName];
        }
        /// <summary> Returns the data type of the X, Y (and Z if pie) dimensions.
        /// 
        /// </summary>
        /// <param name="graph">the graph index
        /// </param>
        /// <param name="coord">the coord index (0=x, 1=y, 2=z)
        /// </param>
        /// <returns> "category", "date", "number", "text", or "other".
        /// </returns>
        
        public virtual System.String getDataType(int graph, int coord)
        {
            // A coordinate with no stored type is reported as "category".
            System.String attributeName = indexProperty(PROP_GRAPH_COORD_TYPE, graph, coord);
            if (containsAttribute(attributeName))
                return getAttribute(attributeName);
            return "category";
        }
        public override bool isControl()
        {
            return false;
        }

        /// <summary> Given the type, return the effective type.
        /// 
        /// </summary>
        /// <param name="typeSpec">The specified type
        /// </param>
        /// <returns> the effective type, {baseType, subType}.
        /// </returns>
        /// <seealso cref="BaseTag.PROP_GRAPH_TYPE">
        /// </seealso>
        /// <seealso cref="GetProperty(string, Hashtable, string, int )">
        /// </seealso>
        public static System.String effectiveTypeStr(System.String typeSpec)
        {
            System.String[] type = effectiveType(typeSpec);
            return type[0] + ":" + type[1];
        }

        /// <summary>Determines if the type is one used by XLSReports 2.x.</summary>
        /// <param name="type">type value.</param>
        /// <returns>true if the type is one used by XLSReports 2.x.</returns>
        public static bool isV4Type(System.String type)
        {
            return v4Types.Contains(type);
        }

        /// <summary> Returns the whole tag reduced to just the attributes that effect the object.
        /// This is used to determine if the tag contains any visual attributes that would cause it
        /// to be put into it's own chart object instead of just placing the chart into an
        /// existing object. <code>toString</code>, <code>getReportText</code> and
        /// <code>getReportText(boolean)</code> should all produce the same results.
        /// 
        /// </summary>
        public override System.String textTagInObject()
        {
            // The reduction works on a copy so this tag keeps all its attributes.
            ChartTag newTag = new ChartTag(this);
            newTag.reduceToObjectAttributes();
            return newTag.getFullTag(); // yes - attached up with leading space...
        }

        /// <summary> Gets the command text. If null, then the node is assumed to not be there. It may also be blank.
        /// </summary>
        protected internal virtual System.String getModeText()
        {
            return "graph0-select"; //NOI18N - if this changes, we have big problems!
        }

        /// <summary> Returns the whole tag (if possible) as a string WITHOUT resolving properties.
        /// 
        /// </summary>
        /// <param name="obfuscatePasswords">if true then any password is "*". Otherwise, it is right.
        /// </param>
        protected internal override System.String toText(System.Boolean obfuscatePasswords)
        {
            return toTagText("<wr:chart", 15, true, obfuscatePasswords);
        }

        /// <summary>The tag name. </summary>
        public override System.String tagNodeName()
        {
            return "Chart";
        }

        /// <summary> Returns the class string. This is just the class and is used in toString and converting to XML.
        /// 
        /// </summary>
        public override System.String toDisplay(System.Int32 type)
        {
            return toDisplay(type, "[chart]");
        }

        /// <summary>The XML type of this tag as defined in net.obteren.xml.IXMLTags.SUB_XXXXX. </summary>
        public override int getXmlType()
        {
            return 15;
        }

        ///<summary>Returns a string representation of the object. </summary>
        public override System.String toString()
        {
            return "<wr:chart />";
        }

        /// <summary> Returns true if the graph is a surface chart.
        /// 
        /// </summary>
        /// <param name="graph">graph number (0 based). </param>
        /// <returns> true if the graph is a surface chart.
        /// </returns>
        public virtual bool isSurface(int graph)
        {
            return TYPE_CHART_SURFACE.Equals(chartBaseType(graph));
        }

        /// <summary> Returns true if the graph is to be 3D.
        /// 
        /// </summary>
        /// <param name="graph">graph number (0 based). </param>
        /// <returns> true if the graph is to be 3D.
        /// </returns>
        public virtual bool is3D(int graph)
        {
            System.String name = indexProperty(PROP_GRAPH_TYPE, graph);
            // The check matches "3d" anywhere in the raw type text and is case sensitive.
            return containsAttribute(name) && getAttribute(name).IndexOf("3d") != -1;
        }
    }
}
