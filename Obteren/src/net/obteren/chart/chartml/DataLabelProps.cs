/*
 * Reads the data-label settings of a chart series from a c:dLbls element, and those of single
 * points from its c:dLbl children, all inside the constructor. Each child is built by the same
 * constructor with the same chart style and global text properties, and only children that carry a
 * c:idx are kept, so getPointLabelProps can return a point's own settings or fall back to the
 * series object. The getters then answer from the parsed fields: show flags read as false when
 * absent, getSeparator fills in a default when no separator element was given, and
 * getTextProperties borrows run properties from the chart's data-label style on first use. The
 * show flags are parsed before the separator, because the separator default depends on them.
 */
using System.Runtime;
using IKVM.Attributes;

namespace net.obteren.chart.chartml
{

    /// <summary>
    /// Data-label settings read from a c:dLbls or c:dLbl element. Every show flag stays null unless
    /// its element is present, so the has* methods can tell an absent setting from one that is set
    /// to false.
    /// </summary>
    public class DataLabelProps : global::java.lang.Object
    {
        /// <summary>
        /// Holds the value of c:idx, or -1 when the element had none. getPointLabelProps matches
        /// children by this number.
        /// </summary>
        private int index;

        /// <summary>
        /// May be null. getTextProperties checks it before reading dataLabelStyle.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private global::net.obteren.chart.chartml.ChartStyle chartStyle;

        /// <summary>
        /// Parsed from c:spPr, and null when that element is absent.
        /// </summary>
        private global::net.obteren.format.drawingml.shape.ShapeProps shapeProps;

        /// <summary>
        /// Holds the raw val of c:dLblPos, and stays null when the element is absent.
        /// </summary>
        private string dlblPos;

        /// <summary>
        /// Built from c:numFmt, and null when absent, which hasNumFmt reports.
        /// </summary>
        private global::net.obteren.chart.chartml.ChartML.NumberFormat numFmt;

        private global::java.lang.Boolean showVal;

        private global::java.lang.Boolean showPercent;

        private global::java.lang.Boolean showCatName;

        private global::java.lang.Boolean showSerName;

        /// <summary>
        /// Null when there is no c:separator element. When set, it holds the element's text, or a
        /// default in its place when that text was null or empty.
        /// </summary>
        private string separator;

        /// <summary>
        /// Set only when c:delete is present. isDelete unboxes it, so hasDelete must be true first.
        /// </summary>
        private global::java.lang.Boolean delete;

        /// <summary>
        /// Holds the shared globalTxPr, a fresh object, or one parsed from this element's own
        /// c:txPr. getTextProperties may add run properties to it.
        /// </summary>
        private global::net.obteren.format.drawingml.text.TextProperties defTxProps;

        /// <summary>
        /// Holds per-point settings with idx 0 or more, in document order. It is null when the
        /// element has no c:dLbl children.
        /// </summary>
        [global::IKVM.Attributes.Signature("Ljava/util/ArrayList<Lnet/windward/chart/chartml/DataLabelProps;>;")]
        private global::java.util.ArrayList plotLabelProps;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable((ushort)159)]
        public virtual bool isShowSomething()
        {
            // True when at least one of the four show flags is explicitly true. For example,
            // showVal 0 with showPercent 1 gives true, and no flags at all gives false.
            return (!isShowCatName() && !isShowPercent() && !isShowSerName() && !isShowVal()) ? false : true;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable((ushort)219)]
        public virtual bool hasDefTxProps()
        {
            // Goes through getTextProperties, so this check can itself copy the style's run
            // properties into defTxProps.
            return (getTextProperties() != null) ? true : false;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            160,
            109,
            117,
            135,
            125,
            108,
            177
        })]
        public virtual global::net.obteren.format.drawingml.text.TextProperties getTextProperties()
        {
            // Text properties that already carry run properties are used as they are, and the
            // style is not consulted.
            if (defTxProps != null && defTxProps.getRunProperties() != null)
            {
                return defTxProps;
            }
            // Otherwise the chart's data-label style fills in the run properties. This changes
            // defTxProps in place, and when the element had no txPr that object is the globalTxPr
            // passed to the constructor, so the change is seen by everyone sharing it. After this
            // call, later calls take the first branch.
            if (chartStyle != null && chartStyle.dataLabelStyle != null && defTxProps != null)
            {
                global::net.obteren.chart.chartml.ChartStyle.StyleDefinition dataLabelStyle = chartStyle.dataLabelStyle;
                defTxProps.setRunProperties(dataLabelStyle.getTextProperties());
            }
            // Without a chart style or a data-label style, defTxProps is returned with whatever
            // run properties it had, possibly none.
            return defTxProps;
        }

        public virtual string getDlblPos()
        {
            return dlblPos;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            80,
            66,
            168,
            127,
            4,
            134,
            166
        })]
        public virtual string getSeparator(bool isPieChart)
        {
            // With no c:separator element, the default depends on the chart type. A pie chart
            // showing only category name and percent gets a line break, and any other case gets a
            // comma and a space: those two flags alone give "\n" on a pie chart but ", " on any
            // other chart. The constructor's default for an empty element ignores the chart type.
            if (separator == null)
            {
                if (isPieChart && isShowCatName() && isShowPercent() && !isShowSerName() && !isShowVal())
                {
                    return "\n";
                }
                return ", ";
            }
            else
            {
                // A separator from the file was already normalised in the constructor, including
                // the empty-text default, which is a comma followed by a space.
                return separator;
            }
        }

        public virtual bool hasShowSerName()
        {
            return (showSerName != null) ? true : false;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            160,
            91,
            104,
            98
        })]
        public virtual bool isShowSerName()
        {
            // Null, meaning there was no c:showSerName element, gives false here, the same result
            // as val 0.
            if (showSerName == null)
            {
                return false;
            }
            return showSerName.booleanValue();
        }

        public virtual bool hasShowCatName()
        {
            return (showCatName != null) ? true : false;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            160,
            81,
            104,
            98
        })]
        public virtual bool isShowCatName()
        {
            if (showCatName == null)
            {
                return false;
            }
            return showCatName.booleanValue();
        }

        public virtual bool hasShowVal()
        {
            return (showVal != null) ? true : false;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            125,
            104,
            98
        })]
        public virtual bool isShowVal()
        {
            if (showVal == null)
            {
                return false;
            }
            return showVal.booleanValue();
        }

        public virtual bool hasShowPercent()
        {
            return (showPercent != null) ? true : false;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            160,
            71,
            104,
            98
        })]
        public virtual bool isShowPercent()
        {
            if (showPercent == null)
            {
                return false;
            }
            return showPercent.booleanValue();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            100,
            127,
            5,
            98
        })]
        public virtual global::net.obteren.chart.chartml.DataLabelProps getPointLabelProps(int index)
        {
            // A series with no c:dLbl children skips the search and answers with its own settings.
            if (plotLabelProps != null)
            {
                // The list only holds entries with idx of 0 or more, because the constructor drops
                // the rest.
                for (int i = plotLabelProps.size() - 1; i >= 0; i--)
                {
                    // Walking from the last entry means that when two children share an idx, the
                    // later one in the document is returned.
                    global::net.obteren.chart.chartml.DataLabelProps pointProps = (global::net.obteren.chart.chartml.DataLabelProps)plotLabelProps.get(i);
                    if (pointProps != null && pointProps.index == index)
                    {
                        // A matching child is returned whole and does not fall back to the series
                        // for flags it lacks. A series with showVal 1 and a point dLbl without
                        // showVal therefore reports false for that point.
                        return pointProps;
                    }
                }
            }
            // When no child matches, the series-level settings apply.
            return this;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable((ushort)239)]
        public virtual bool isLayoutBestfit()
        {
            // The comparison is case-sensitive and exact. A null position gives false.
            return global::java.lang.String.instancehelper_equals("bestFit", dlblPos);
        }

        public virtual bool hasNumFmt()
        {
            return (numFmt != null) ? true : false;
        }

        public virtual global::net.obteren.chart.chartml.ChartML.NumberFormat getNumFmt()
        {
            // Null whenever hasNumFmt is false.
            return numFmt;
        }

        public virtual global::net.obteren.format.drawingml.shape.ShapeProps getShapeProps()
        {
            // Null when the element had no c:spPr.
            return shapeProps;
        }

        public virtual bool hasDelete()
        {
            return (delete != null) ? true : false;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable((ushort)215)]
        public virtual bool isDelete()
        {
            // Unboxes the flag with no null check, so callers must test hasDelete first. Without a
            // c:delete element this call fails.
            return delete.booleanValue();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159,
            187,
            104,
            145,
            135,
            123,
            99,
            157,
            135,
            123,
            99,
            236,
            72,
            155,
            99,
            109,
            191,
            26,
            124,
            100,
            110,
            191,
            26,
            156,
            100,
            110,
            223,
            26,
            124,
            100,
            110,
            191,
            26,
            156,
            100,
            110,
            191,
            26,
            124,
            100,
            156,
            124,
            100,
            178,
            124,
            103,
            109,
            141,
            127,
            21,
            141,
            171,
            114,
            203,
            124,
            100,
            188,
            119,
            116,
            107,
            114,
            110,
            107,
            116,
            111,
            117,
            130
        })]
        public DataLabelProps(global::net.obteren.env.xml.TinyElement ndDLbls, global::net.obteren.chart.chartml.ChartStyle chartStyle, global::net.obteren.format.drawingml.text.TextProperties globalTxPr)
        {
            // When there is no global text, a fresh TextProperties object is used, so defTxProps
            // is never null here. A c:txPr below replaces it.
            this.defTxProps = ((globalTxPr == null) ? new global::net.obteren.format.drawingml.text.TextProperties() : globalTxPr);
            // Kept for getTextProperties and passed on unchanged to every per-point child.
            this.chartStyle = chartStyle;
            // Every lookup uses the DrawingML chart namespace bound to the prefix c. A missing
            // element leaves its field at the default, which is null, or -1 for the index.
            global::net.obteren.env.xml.TinyElement idxElement = (global::net.obteren.env.xml.TinyElement)ndDLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:idx");
            if (idxElement != null)
            {
                // A non-numeric val makes Integer.valueOf throw NumberFormatException, and a null
                // val fails the same way.
                index = global::java.lang.Integer.valueOf(idxElement.getAttribute("val")).intValue();
            }
            else
            {
                // -1 marks the whole-series settings. Children with this index are dropped further
                // down.
                index = -1;
            }
            global::net.obteren.env.xml.TinyElement numFmtElement = (global::net.obteren.env.xml.TinyElement)ndDLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:numFmt");
            if (numFmtElement != null)
            {
                // The NumberFormat is built from the element itself, and this is the only place
                // that makes hasNumFmt true.
                numFmt = new global::net.obteren.chart.chartml.ChartML.NumberFormat(numFmtElement);
            }
            global::net.obteren.env.xml.TinyElement showValElement = (global::net.obteren.env.xml.TinyElement)ndDLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:showVal");
            if (showValElement != null)
            {
                string attribute = showValElement.getAttribute("val");
                // Only "1", "on" and "true" read as true, matched case-sensitively. Any other
                // text, "0" included, reads as false, and the flag still counts as present.
                showVal = global::java.lang.Boolean.valueOf(global::java.lang.String.instancehelper_equals(attribute, "1") || global::java.lang.String.instancehelper_equals(attribute, "on") || global::java.lang.String.instancehelper_equals(attribute, "true"));
            }
            global::net.obteren.env.xml.TinyElement showPercentElement = (global::net.obteren.env.xml.TinyElement)ndDLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:showPercent");
            if (showPercentElement != null)
            {
                string attribute = showPercentElement.getAttribute("val");
                // Read by the same rule as showVal, so "TRUE" or "yes" gives false, although
                // hasShowPercent still reports the flag as set.
                showPercent = global::java.lang.Boolean.valueOf(global::java.lang.String.instancehelper_equals(attribute, "1") || global::java.lang.String.instancehelper_equals(attribute, "on") || global::java.lang.String.instancehelper_equals(attribute, "true"));
            }
            global::net.obteren.env.xml.TinyElement showCatNameElement = (global::net.obteren.env.xml.TinyElement)ndDLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:showCatName");
            if (showCatNameElement != null)
            {
                string attribute = showCatNameElement.getAttribute("val");
                showCatName = global::java.lang.Boolean.valueOf(global::java.lang.String.instancehelper_equals(attribute, "1") || global::java.lang.String.instancehelper_equals(attribute, "on") || global::java.lang.String.instancehelper_equals(attribute, "true"));
            }
            global::net.obteren.env.xml.TinyElement showSerNameElement = (global::net.obteren.env.xml.TinyElement)ndDLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:showSerName");
            if (showSerNameElement != null)
            {
                string attribute = showSerNameElement.getAttribute("val");
                // Same rule again. A true series-name flag rules out the line-break separator
                // defaults.
                showSerName = global::java.lang.Boolean.valueOf(global::java.lang.String.instancehelper_equals(attribute, "1") || global::java.lang.String.instancehelper_equals(attribute, "on") || global::java.lang.String.instancehelper_equals(attribute, "true"));
            }
            global::net.obteren.env.xml.TinyElement deleteElement = (global::net.obteren.env.xml.TinyElement)ndDLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:delete");
            if (deleteElement != null)
            {
                string attribute = deleteElement.getAttribute("val");
                // delete follows the same rule, so a present c:delete with val 0 leaves hasDelete
                // true and isDelete false.
                delete = global::java.lang.Boolean.valueOf(global::java.lang.String.instancehelper_equals(attribute, "1") || global::java.lang.String.instancehelper_equals(attribute, "on") || global::java.lang.String.instancehelper_equals(attribute, "true"));
            }
            global::net.obteren.env.xml.TinyElement txPrElement = (global::net.obteren.env.xml.TinyElement)ndDLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:txPr");
            if (txPrElement != null)
            {
                // A local c:txPr replaces the global text properties entirely. Nothing is merged.
                defTxProps = (global::net.obteren.format.drawingml.text.TextProperties)global::net.obteren.document.xml.BaseXmlProperty.createFromXml(txPrElement.getXmlString(), global::ikvm.@internal.ClassLiteral<global::net.obteren.format.drawingml.text.TextProperties>.Value);
            }
            global::net.obteren.env.xml.TinyElement dLblPosElement = (global::net.obteren.env.xml.TinyElement)ndDLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:dLblPos");
            if (dLblPosElement != null)
            {
                // Kept as raw text, and isLayoutBestfit compares it against "bestFit".
                dlblPos = dLblPosElement.getAttribute("val");
            }
            global::net.obteren.env.xml.TinyElement separatorElement = (global::net.obteren.env.xml.TinyElement)ndDLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:separator");
            if (separatorElement != null)
            {
                // The show flags must already be parsed at this point, because the empty-separator
                // default depends on them.
                separator = separatorElement.getText();
                // The test covers both missing and empty text, so an empty c:separator element
                // takes a default here.
                if (global::net.obteren.util.StringUtils.isNullOrEmpty(separator))
                {
                    // An empty separator becomes a line break when only category name and percent
                    // are shown. Otherwise it becomes a comma followed by a space.
                    if (isShowCatName() && isShowPercent() && !isShowSerName() && !isShowVal())
                    {
                        separator = "\n";
                    }
                    else
                    {
                        separator = ", ";
                    }
                }
                // This marker is turned into a real line break.
                if (global::java.lang.String.instancehelper_equals(separator, "%WR_NEW_LINE%"))
                {
                    separator = "\n";
                }
            }
            global::net.obteren.env.xml.TinyElement spPrElement = (global::net.obteren.env.xml.TinyElement)ndDLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr");
            if (spPrElement != null)
            {
                // Like txPr, the shape properties are parsed from the element's XML text into a
                // new object.
                shapeProps = (global::net.obteren.format.drawingml.shape.ShapeProps)global::net.obteren.document.xml.BaseXmlProperty.createFromXml(spPrElement.getXmlString(), global::ikvm.@internal.ClassLiteral<global::net.obteren.format.drawingml.shape.ShapeProps>.Value);
            }
            // Each c:dLbl child is parsed into its own per-point settings object.
            global::net.obteren.env.xml.TinyList tinyList = ndDLbls.selectNodes("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:dLbl");
            if (tinyList != null && tinyList.size() > 0)
            {
                // Created only when there is at least one c:dLbl, so plotLabelProps stays null
                // otherwise and getPointLabelProps returns this.
                plotLabelProps = new global::java.util.ArrayList();
                global::java.util.Iterator iterator = tinyList.iterator();
                while (iterator.hasNext())
                {
                    // Each child receives the global text properties, not this element's txPr, so
                    // a point does not inherit the series-level text unless it has its own txPr.
                    global::net.obteren.chart.chartml.DataLabelProps dataLabelProps = new global::net.obteren.chart.chartml.DataLabelProps((global::net.obteren.env.xml.TinyElement)iterator.next(), chartStyle, globalTxPr);
                    // Children without c:idx get index -1 and are discarded, since
                    // getPointLabelProps could never match them.
                    if (dataLabelProps.index >= 0)
                    {
                        plotLabelProps.add(dataLabelProps);
                    }
                }
            }
        }
    }
}
