/*
 * Matches, copies and creates pairs of chart axes in a chart XML tree, and also holds factories
 * that construct axis sets and a holder for XML fragments of one series. An XYCatAxisSet keeps
 * axis ids, axis elements and requested c:axPos sides in parallel arrays of two slots. Slot 0
 * holds a CHARTML_AX_CAT or CHARTML_AX_DATE element, and slot 1 holds a CHARTML_AX_VAL element.
 * First, fromChart or fromAxisSet claim compatible existing axes and remove their ids from the
 * caller's list of free ids. Then doAxes creates whatever is missing, links the pair to each other
 * and appends both ids to the chart element.
 */
namespace net.obteren.format {
    using global::net.obteren.chart;
    using global::net.obteren.env.xml;
    using global::net.obteren.util;

    public partial class ChartUtils : java.lang.Object {
        internal partial class ScatterAxisSetFactory : net.obteren.format.ChartUtils.AxisSetFactory {
            /// <summary>
            /// Passes a null AccessMarker only to select the base constructor overload that takes
            /// one.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(773)]
            private ScatterAxisSetFactory()
                : base((net.obteren.format.ChartUtils.AccessMarker) null) {
            }

            /// <summary>
            /// This parameterless override builds a ScatterAxisSet without metadata or sides. The
            /// three-argument overload below forwards both to ScatterAxisSet's matching
            /// constructor.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(775)]
            protected internal override net.obteren.format.ChartUtils.AxisSet newInstance() {
                return (net.obteren.format.ChartUtils.AxisSet)new net.obteren.format.ChartUtils.ScatterAxisSet();
            }

            /// <summary>
            /// Declared virtual rather than override, so it adds a new overload alongside the base
            /// newInstance().
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(779)]
            protected internal virtual net.obteren.format.ChartUtils.AxisSet newInstance(net.obteren.chart.ChartColumnMetaData[] columnMetaData, string indSide, string depSide) {
                return (net.obteren.format.ChartUtils.AxisSet)new net.obteren.format.ChartUtils.ScatterAxisSet(columnMetaData, indSide, depSide);
            }

            /// <summary>
            /// The type initializer calls AxisSetFactory.initStatics before this factory is first
            /// used.
            /// </summary>
            [global::IKVM.Attributes.HideFromJava]
            static ScatterAxisSetFactory() {
                global::net.obteren.format.ChartUtils.AxisSetFactory.initStatics();
            }
        }

        /// <summary>
        /// Holds the XML pieces of one series in public fields, so callers read and set them
        /// directly; each field starts out null.
        /// </summary>
        [global::IKVM.Attributes.InnerClass((string) null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
        internal class SeriesInfo : java.lang.Object {
            public net.obteren.env.xml.TinyElement xmlProps;

            public net.obteren.env.xml.TinyElement xmlMarker;

            public net.obteren.env.xml.TinyElement xmlInvert;

            /// <summary>
            /// Unlike the other fields this is a TinyList, so it can carry several elements.
            /// </summary>
            public net.obteren.env.xml.TinyList xmlPoint;

            public net.obteren.env.xml.TinyElement xmlLabel;

            public net.obteren.env.xml.TinyElement xmlSmooth;

            public net.obteren.env.xml.TinyElement extLst;

            /// <summary>
            /// Ignores the marker and only chains to the private parameterless constructor, which
            /// lets code outside this class create an instance.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
            [global::IKVM.Attributes.LineNumberTable(466)]
            internal SeriesInfo(net.obteren.format.ChartUtils.AccessMarker marker)
                : this() {
            }

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(new byte[] { 161, 108, 104, 103, 127, 31 })]
            private SeriesInfo() {
                xmlPoint = (net.obteren.env.xml.TinyList) null;
                extLst = (net.obteren.env.xml.TinyElement) null;
                xmlSmooth = (net.obteren.env.xml.TinyElement) null;
                xmlLabel = (net.obteren.env.xml.TinyElement) null;
                xmlInvert = (net.obteren.env.xml.TinyElement) null;
                xmlMarker = (net.obteren.env.xml.TinyElement) null;
                xmlProps = (net.obteren.env.xml.TinyElement) null;
            }
        }

        /// <summary>
        /// Pairs an axis in slot 0 (IND_AX) with one in slot 1 (DEP_AX). Every method that fills
        /// axIDs[i] also fills axNodes[i], so the two arrays describe the same axis per slot.
        /// </summary>
        [global::IKVM.Attributes.InnerClass((string) null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
        internal class XYCatAxisSet : net.obteren.format.ChartUtils.AxisSet {
            /// <summary>
            /// Array length and the two slot indexes; the 0 and 1 used throughout this class refer
            /// to these slots.
            /// </summary>
            private const int NUM_AX = 2;

            private const int IND_AX = 0;

            private const int DEP_AX = 1;

            /// <summary>
            /// The c:axId val of each claimed or created axis; a slot stays null until one is
            /// claimed or created.
            /// </summary>
            private string[] axIDs;

            /// <summary>
            /// The axis elements themselves, either found under the plot area, copied from another
            /// set or returned by addAxis.
            /// </summary>
            private net.obteren.env.xml.TinyElement[] axNodes;

            /// <summary>
            /// Requested c:axPos codes. A null entry lets isCompatible accept any side, lets
            /// fromChart adopt the side of the axis it claims, and lets doAxes fall back to a
            /// default.
            /// </summary>
            private string[] axisSides;

            /// <summary>
            /// Column metadata. Entry 0 decides between CHARTML_AX_DATE and CHARTML_AX_CAT for slot
            /// 0, both when existing axes are matched and when a new one is created.
            /// </summary>
            private net.obteren.chart.ChartColumnMetaData[] colMetadata;

            [global::IKVM.Attributes.LineNumberTable(new byte[] { 162, 234, 103, 105, 105 })]
            public virtual void ctor(net.obteren.chart.ChartColumnMetaData[] columnMetaData, string indSide, string depSide) {
                colMetadata = columnMetaData;
                axisSides[0] = indSide;
                axisSides[1] = depSide;
            }

            /// <summary>
            /// Decides whether an existing axis element may fill slot axisIndex: its side must
            /// match first, then its element name must suit the slot. Slot 0 is checked against
            /// sides[0], and any other index against sides[1].
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(new byte[] { 163, 126, 231, 69, 98, 123, 99, 108, 120, 153, 99, 99, 98, 99, 98, 118, 98, 118, 98, 130, 100, 98 })]
            private static bool isCompatible(net.obteren.env.xml.TinyElement axisNode, int axisIndex, net.obteren.chart.ChartColumnMetaData columnMetaData, string[] sides) {
                string localName = axisNode.getLocalName();
                string text = null;
                // c:axPos is optional. When it is absent, text stays null and the side checks
                // below pass whatever side was requested.
                net.obteren.env.xml.TinyElement obj = (net.obteren.env.xml.TinyElement)axisNode.selectSingleNode("c", net.obteren.format.ChartUtils.CHART_NAMESPACE, "c:axPos");
                if (obj != null) {
                    text = obj.getAttribute("val");
                }

                // A null requested side also matches. Example: sides {"b", null} with axPos "l"
                // gives false here, while the next line gives true.
                bool indSideMatches = sides[0] == null || text == null || java.lang.String.instancehelper_equals(sides[0], (object)text);
                bool depSideMatches = sides[1] == null || text == null || java.lang.String.instancehelper_equals(sides[1], (object)text);
                if (axisIndex == 0) {
                    if (!indSideMatches) {
                        return false;
                    }

                    // Without metadata, the element name for slot 0 is not checked at all, so any
                    // element on a matching side is accepted.
                    if (columnMetaData == null) {
                        return true;
                    }

                    // Data type 3 requires a CHARTML_AX_DATE element and every other type requires
                    // CHARTML_AX_CAT; an element with any other name is rejected.
                    if (java.lang.String.instancehelper_equals(net.obteren.format.ChartUtils.CHARTML_AX_DATE, (object)localName) && columnMetaData.getDataType() == 3) {
                        return true;
                    }

                    if (java.lang.String.instancehelper_equals(net.obteren.format.ChartUtils.CHARTML_AX_CAT, (object)localName) && columnMetaData.getDataType() != 3) {
                        return true;
                    }

                    return false;
                }

                if (!depSideMatches) {
                    return false;
                }

                // Slot 1 accepts only CHARTML_AX_VAL elements, whatever the metadata says.
                return java.lang.String.instancehelper_equals(net.obteren.format.ChartUtils.CHARTML_AX_VAL, (object)localName);
            }

            /// <summary>
            /// Sets each axis's c:crossAx val to the id of the other axis, so the two elements
            /// refer to each other. It does nothing until both slots hold an element, and at that
            /// point both elements are expected to already have a c:crossAx child.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(new byte[] { 163, 104, 122, 127, 3, 127, 3, 107, 116, 107, 148 })]
            private void setCrossAx() {
                if (axNodes[0] != null && axNodes[1] != null) {
                    net.obteren.env.xml.TinyElement obj = (net.obteren.env.xml.TinyElement)axNodes[0].selectSingleNode("c", net.obteren.format.ChartUtils.CHART_NAMESPACE, "c:crossAx");
                    net.obteren.env.xml.TinyElement xmlCrossAx = (net.obteren.env.xml.TinyElement)axNodes[1].selectSingleNode("c", net.obteren.format.ChartUtils.CHART_NAMESPACE, "c:crossAx");
                    obj.removeAttribute("val");
                    obj.addAttribute("val", axIDs[1]);
                    xmlCrossAx.removeAttribute("val");
                    xmlCrossAx.addAttribute("val", axIDs[0]);
                }
            }

            /// <summary>
            /// Leaves colMetadata and both sides null. As a result isCompatible checks slot 0 only
            /// by side and accepts any side, and doAxes uses its default sides.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(new byte[] { 162, 225, 233, 59, 108, 108, 236, 69 })]
            public XYCatAxisSet()
                : base((net.obteren.format.ChartUtils.AccessMarker) null) {
                // The arrays are allocated in each constructor rather than at their declarations,
                // so every constructor must create them itself.
                axIDs = new string[2];
                axNodes = new net.obteren.env.xml.TinyElement[2];
                axisSides = new string[2];
            }

            /// <summary>
            /// Allocates the arrays before calling ctor; the other order would write into a null
            /// axisSides.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(new byte[] { 162, 229, 233, 55, 108, 108, 236, 72, 107 })]
            public XYCatAxisSet(net.obteren.chart.ChartColumnMetaData[] columnMetaData, string indSide, string depSide)
                : base((net.obteren.format.ChartUtils.AccessMarker) null) {
                axIDs = new string[2];
                axNodes = new net.obteren.env.xml.TinyElement[2];
                axisSides = new string[2];
                ctor(columnMetaData, indSide, depSide);
            }

            /// <summary>
            /// Claims existing axes from a chart element. The first two c:axId children of
            /// chartNode are resolved, in order, to the child of plotArea that carries that axId
            /// and a c:axPos. The first goes to slot 0 and the second to slot 1, each only if
            /// isCompatible accepts it. chartNode needs at least two c:axId children, because
            /// next() is called twice without checking hasNext. A claimed slot with no preset side
            /// takes the axis's own c:axPos value.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(new byte[] {
                        162, 240, 118, 167, 108, 108, 127, 28, 127, 13, 105, 106, 106, 125, 148, 115,
                        239, 69, 108, 108, 127, 28, 127, 13, 105, 106, 106, 125, 148, 115,
                        207, 104
                    })]
            public override void fromChart(net.obteren.env.xml.TinyElement plotArea, net.obteren.env.xml.TinyElement chartNode, global::java.util.List freeAxisIds) {
                net.obteren.env.xml.TinyList axisIdNodes = chartNode.selectNodes("c", net.obteren.format.ChartUtils.CHART_NAMESPACE, "./c:axId");
                global::java.util.Iterator iterator = axisIdNodes.iterator();
                net.obteren.env.xml.TinyElement xmlAxisId = (net.obteren.env.xml.TinyElement)iterator.next();
                string axisId = xmlAxisId.getAttribute("val");
                // The XPath predicate also requires a c:axPos child, so the element found always
                // has a side that can be read below.
                net.obteren.env.xml.TinyElement xmlAxis = (net.obteren.env.xml.TinyElement)plotArea.selectSingleNode("c", net.obteren.format.ChartUtils.CHART_NAMESPACE, new java.lang.StringBuilder().append("./*[c:axId/@val='").append(axisId).append("' and c:axPos]").toString());
                net.obteren.env.xml.TinyElement xmlAxisPositioning;
                // Slot 0 gets colMetadata[0] only when isNullOrShort(colMetadata, 1) is false;
                // otherwise null metadata is passed and only the side is checked.
                if (isCompatible(xmlAxis, 0, !net.obteren.util.ArrayUtils.isNullOrShort(colMetadata, 1) ? colMetadata[0] : null, axisSides)) {
                    axIDs[0] = axisId;
                    axNodes[0] = xmlAxis;
                    // A preset side wins; only a null side is filled in from the claimed axis.
                    if (axisSides[0] == null) {
                        xmlAxisPositioning = (net.obteren.env.xml.TinyElement)xmlAxis.selectSingleNode("c", net.obteren.format.ChartUtils.CHART_NAMESPACE, "c:axPos");
                        axisSides[0] = xmlAxisPositioning.getAttribute("val");
                    }

                    // A null freeAxisIds is tolerated here, unlike in fromAxisSet; an id that is
                    // not in the list is simply left alone.
                    if (freeAxisIds != null && freeAxisIds.contains((object)axIDs[0])) {
                        freeAxisIds.remove((object)axIDs[0]);
                    }
                }

                // The second c:axId goes through the same steps for slot 1, but the metadata test
                // now requires at least two entries.
                xmlAxisId = (net.obteren.env.xml.TinyElement)iterator.next();
                axisId = xmlAxisId.getAttribute("val");
                xmlAxis = (net.obteren.env.xml.TinyElement)plotArea.selectSingleNode("c", net.obteren.format.ChartUtils.CHART_NAMESPACE, new java.lang.StringBuilder().append("./*[c:axId/@val='").append(axisId).append("' and c:axPos]").toString());
                if (isCompatible(xmlAxis, 1, !net.obteren.util.ArrayUtils.isNullOrShort(colMetadata, 2) ? colMetadata[1] : null, axisSides)) {
                    axIDs[1] = axisId;
                    axNodes[1] = xmlAxis;
                    if (axisSides[1] == null) {
                        xmlAxisPositioning = (net.obteren.env.xml.TinyElement)xmlAxis.selectSingleNode("c", net.obteren.format.ChartUtils.CHART_NAMESPACE, "c:axPos");
                        axisSides[1] = xmlAxisPositioning.getAttribute("val");
                    }

                    if (freeAxisIds != null && freeAxisIds.contains((object)axIDs[1])) {
                        freeAxisIds.remove((object)axIDs[1]);
                    }
                }

                // Links the pair, which only takes effect if both slots were claimed.
                setCrossAx();
            }

            /// <summary>
            /// Copies compatible axes from another XYCatAxisSet, judged against this set's own
            /// sides and metadata; a source of any other type leaves this set unchanged. The copied
            /// entries are the same element objects the source holds, so both sets then point at
            /// one XML node. Unlike fromChart, it does not adopt sides, and freeAxisIds must not be
            /// null.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(new byte[] {
                        163, 23, 104, 129, 103, 105, 127, 16, 112, 112, 112, 239, 59, 233, 73, 104
                    })]
            public override void fromAxisSet(net.obteren.format.ChartUtils.AxisSet source, global::java.util.List freeAxisIds) {
                if (!(source is net.obteren.format.ChartUtils.XYCatAxisSet)) {
                    return;
                }

                net.obteren.format.ChartUtils.XYCatAxisSet other = (net.obteren.format.ChartUtils.XYCatAxisSet)source;
                for (int i = 0; i < 2; i++) {
                    // Metadata is used for both slots only when isNullOrShort(colMetadata, 2) is
                    // false. isCompatible reads the node directly, so each source slot is expected
                    // to hold an element.
                    if (isCompatible(other.axNodes[i], i, !net.obteren.util.ArrayUtils.isNullOrShort(colMetadata, 2) ? colMetadata[i] : null, axisSides)) {
                        axIDs[i] = other.axIDs[i];
                        axNodes[i] = other.axNodes[i];
                        if (freeAxisIds.contains((object)axIDs[i])) {
                            freeAxisIds.remove((object)axIDs[i]);
                        }
                    }
                }

                // A set that ends up with only one slot filled keeps its previous c:crossAx
                // values, because setCrossAx needs both.
                setCrossAx();
            }

            /// <summary>
            /// Completes the axis pair for a chart element and registers it. Missing slots get
            /// fresh ids from newAxisId and new elements from addAxis. For bar charts, existing
            /// elements are forced onto side "l" for slot 0 and "b" for slot 1. The pair is then
            /// linked, a slot 0 axis created here may get c:delete set, and both ids are appended
            /// to chartNode with slot 0 first, which is the order in which fromChart reads them
            /// back.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(new byte[] {
                        163, 40, 111, 143, 115, 147, 104, 127, 7, 127, 7, 127, 3, 159, 3, 99,
                        103, 126, 103, 119, 105, 130, 100, 106, 127, 4, 110, 108, 242, 69, 99, 122,
                        171, 100, 106, 127, 4, 110, 108, 242, 69, 134, 154, 102, 127, 31, 100, 127,
                        4, 108, 242, 69, 124, 124
                    })]
            public override void doAxes(net.obteren.env.xml.TinyElement plotArea, net.obteren.env.xml.TinyElement chartNode) {
                // Whether each slot was already filled is captured before anything is created; the
                // c:delete test further down depends on this earlier value.
                int hasIndAxis = axIDs[0] == null ? 0 : 1;
                int hasDepAxis = axIDs[1] == null ? 0 : 1;
                // Both ids are settled before any axis is created, because each new axis is given
                // the other one's id in its addAxis call.
                string indAxisId = hasIndAxis == 0 ? net.obteren.format.ChartUtils.newAxisId() : axIDs[0];
                string depAxisId = hasDepAxis == 0 ? net.obteren.format.ChartUtils.newAxisId() : axIDs[1];
                int isBarChart = net.obteren.format.ChartUtils.isBar(chartNode) ? 1 : 0;
                // Defaults are "b" for slot 0 and "l" for slot 1, swapped for bar charts. Example:
                // a bar chart with no preset sides gets indSide "l" and depSide "b".
                string indSide = axisSides[0] != null ? axisSides[0] : ((isBarChart == 0) ? "b" : "l");
                string depSide = axisSides[1] != null ? axisSides[1] : ((isBarChart == 0) ? "l" : "b");
                // Sides "r" and "t" set the flag passed as the last argument of addAxis; "b" and
                // "l" clear it.
                int indOpposite = (!java.lang.String.instancehelper_equals("r", (object)indSide) && !java.lang.String.instancehelper_equals("t", (object)indSide)) ? 0 : 1;
                int depOpposite = (!java.lang.String.instancehelper_equals("r", (object)depSide) && !java.lang.String.instancehelper_equals("t", (object)depSide)) ? 0 : 1;
                if (hasIndAxis == 0) {
                    string axisType = net.obteren.format.ChartUtils.CHARTML_AX_CAT;
                    // Data type 3 in colMetadata[0] makes the new slot 0 element CHARTML_AX_DATE,
                    // the same name isCompatible requires for that type.
                    if (!net.obteren.util.ArrayUtils.isNullOrShort(colMetadata, 1) && colMetadata[0].getDataType() == 3) {
                        axisType = net.obteren.format.ChartUtils.CHARTML_AX_DATE;
                    }

                    axNodes[0] = net.obteren.format.ChartUtils.addAxis(plotArea, axisType, indAxisId, depAxisId, indSide, false, indOpposite != 0);
                    axIDs[0] = indAxisId;
                } else if (isBarChart != 0 && axNodes[0] != null) {
                    net.obteren.env.xml.TinyElement indAxisPos = (net.obteren.env.xml.TinyElement)axNodes[0].selectSingleNode("c", net.obteren.format.ChartUtils.CHART_NAMESPACE, "c:axPos");
                    if (indAxisPos.containsAttribute("val")) {
                        indAxisPos.removeAttribute("val");
                    }

                    indAxisPos.addAttribute("val", "l");
                }

                if (hasDepAxis == 0) {
                    // The new slot 1 axis is always CHARTML_AX_VAL, and the two ids are passed in
                    // the opposite order from the slot 0 call.
                    axNodes[1] = net.obteren.format.ChartUtils.addAxis(plotArea, net.obteren.format.ChartUtils.CHARTML_AX_VAL, depAxisId, indAxisId, depSide, false, depOpposite != 0);
                    axIDs[1] = depAxisId;
                } else if (isBarChart != 0 && axNodes[1] != null) {
                    net.obteren.env.xml.TinyElement depAxisPos = (net.obteren.env.xml.TinyElement)axNodes[1].selectSingleNode("c", net.obteren.format.ChartUtils.CHART_NAMESPACE, "c:axPos");
                    if (depAxisPos.containsAttribute("val")) {
                        depAxisPos.removeAttribute("val");
                    }

                    depAxisPos.addAttribute("val", "b");
                }

                // Linking again after creation also updates an existing axis that has just been
                // paired with a new one.
                setCrossAx();
                // Only a slot 0 axis created in this call can be changed here. Its c:delete val
                // becomes "1" when the sides are "b" with "r" or "l" with "t". Example: the
                // default "b" and "l" leave it untouched, while preset sides "b" and "r" set it.
                // The element is expected to have a c:delete child.
                if (axNodes[0] != null && axNodes[1] != null && hasIndAxis == 0) {
                    int hideIndAxis = ((java.lang.String.instancehelper_equals("b", (object)indSide) && java.lang.String.instancehelper_equals("r", (object)depSide)) || (java.lang.String.instancehelper_equals("l", (object)indSide) && java.lang.String.instancehelper_equals("t", (object)depSide))) ? 1 : 0;
                    if (hideIndAxis != 0) {
                        net.obteren.env.xml.TinyElement xmlDelete = (net.obteren.env.xml.TinyElement)axNodes[0].selectSingleNode("c", net.obteren.format.ChartUtils.CHART_NAMESPACE, "c:delete");
                        xmlDelete.removeAttribute("val");
                        xmlDelete.addAttribute("val", "1");
                    }
                }

                // The id for slot 0 is written first; fromChart treats the first c:axId as slot 0
                // and the second as slot 1.
                net.obteren.env.xml.TinyElement xmlIndAxisId = chartNode.addElement(net.obteren.format.ChartUtils.CHART_NAMESPACE, "c:axId");
                xmlIndAxisId.addAttribute("val", indAxisId);
                net.obteren.env.xml.TinyElement xmlDepAxisId = chartNode.addElement(net.obteren.format.ChartUtils.CHART_NAMESPACE, "c:axId");
                xmlDepAxisId.addAttribute("val", depAxisId);
            }
        }

        /// <summary>
        /// Factory that hands out XYCatAxisSet instances, either empty or preset with metadata and
        /// sides.
        /// </summary>
        [global::IKVM.Attributes.InnerClass((string) null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
        internal class XYCatAxisSetFactory : net.obteren.format.ChartUtils.AxisSetFactory {
            /// <summary>
            /// This empty initStatics hides the base's static method of the same name; the type
            /// initializer below still calls the base version explicitly.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::System.Runtime.CompilerServices.SpecialName]
            public static new void initStatics() {
            }

            /// <summary>
            /// Ignores the marker and chains to the private constructor, which gives code outside
            /// this class a way to create the factory.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
            [global::IKVM.Attributes.LineNumberTable(763)]
            internal XYCatAxisSetFactory(net.obteren.format.ChartUtils.AccessMarker marker)
                : this() {
            }

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(763)]
            private XYCatAxisSetFactory()
                : base((net.obteren.format.ChartUtils.AccessMarker) null) {
            }

            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(765)]
            protected internal override net.obteren.format.ChartUtils.AxisSet newInstance() {
                return (net.obteren.format.ChartUtils.AxisSet)new net.obteren.format.ChartUtils.XYCatAxisSet();
            }

            /// <summary>
            /// New virtual overload that forwards the metadata and both sides unchanged to the
            /// three-argument XYCatAxisSet constructor.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(769)]
            protected internal virtual net.obteren.format.ChartUtils.AxisSet newInstance(net.obteren.chart.ChartColumnMetaData[] columnMetaData, string indSide, string depSide) {
                return (net.obteren.format.ChartUtils.AxisSet)new net.obteren.format.ChartUtils.XYCatAxisSet(columnMetaData, indSide, depSide);
            }

            /// <summary>
            /// Runs AxisSetFactory.initStatics when this type is first used.
            /// </summary>
            [global::IKVM.Attributes.HideFromJava]
            static XYCatAxisSetFactory() {
                global::net.obteren.format.ChartUtils.AxisSetFactory.initStatics();
            }
        }
    }
}
