/*
 * Reads a chart's data-label settings from a dLbls XML element and exposes them through getters.
 * The constructor does all the parsing. Each show flag and the delete flag are read first from the
 * dLbls element. When that value is missing or false, the flag is read from the element's first
 * dLbl child instead. Number format, text properties, position, separator and shape properties
 * come only from the dLbls level. Flags are stored as nullable Booleans, so has-methods report
 * whether a flag was present while is-methods treat a missing flag as false.
 */
using ikvm.@internal;
using java.lang;
using net.obteren.document.xml;
using net.obteren.env.xml;
using net.obteren.format.drawingml.color;
using net.obteren.format.drawingml.ole;
using net.obteren.format.drawingml.shape;
using net.obteren.format.drawingml.text;
using net.obteren.format.drawingml.theme;

namespace net.obteren.format.chartml
{
    /// <summary>
    /// some data label properties.
    /// </summary>
    public class DataLabelProps : java.lang.Object
    {
        /// <summary>
        /// Kept for getTextProperties, which later borrows the data-label text properties from this
        /// style; may be null, in which case no borrowing happens.
        /// </summary>
        private ChartStyle chartStyle;
        private ShapeProps shapeProps;
        private string dlblPos;
        private ChartML.NumberFormat numFmt;
        /// <summary>
        /// Tri-state flags: null means the element appeared at neither the dLbls nor the dLbl
        /// level; otherwise the value is true only for "1", "on" or "true".
        /// </summary>
        private java.lang.Boolean showVal;
        private java.lang.Boolean showPercent;
        private java.lang.Boolean showCatName;
        private java.lang.Boolean showSerName;
        /// <summary>
        /// Stays null when no c:separator element exists; when the element exists but its text is
        /// empty, the constructor replaces it with a default.
        /// </summary>
        private string separator;
        private java.lang.Boolean delete;
        private TextProperties defTxProps;

        /// <summary>
        /// True when at least one of value, percent, category name or series name is shown; flags
        /// that were never given count as false.
        /// </summary>
        public virtual bool isShowSomething()
        {
            return this.isShowCatName() || this.isShowPercent() || this.isShowSerName() || this.isShowVal();
        }

        public virtual bool hasDefTxProps()
        {
            return this.getTextProperties() != null;
        }

        /// <summary>
        /// Returns the parsed c:txPr properties, first copying run properties from the chart
        /// style's dataLabelStyle when they are missing. Filling happens only when defTxProps
        /// exists, so without a c:txPr element this returns null and hasDefTxProps is false. The
        /// copied run properties are stored in defTxProps, so later calls return the same
        /// already-filled object.
        /// </summary>
        public virtual TextProperties getTextProperties()
        {
            if (this.defTxProps == null || this.defTxProps.getRunProperties() == null)
            {
                if (this.chartStyle != null && this.chartStyle.dataLabelStyle != null && this.defTxProps != null)
                {
                    ChartStyle.StyleDefinition dataLabelStyle = this.chartStyle.dataLabelStyle;
                    this.defTxProps.setRunProperties(dataLabelStyle.getTextProperties());
                }
            }
            return this.defTxProps;
        }

        public virtual string getDlblPos()
        {
            return this.dlblPos;
        }

        public virtual string getSeparator()
        {
            return this.separator;
        }

        /// <summary>
        /// has-methods tell whether a flag was given at all, which lets callers tell an explicit
        /// false apart from a missing element; the matching is-methods fold both cases into false.
        /// </summary>
        public virtual bool hasShowSerName()
        {
            return this.showSerName != null;
        }

        public virtual bool isShowSerName()
        {
            if (this.showSerName == null)
            {
                return false;
            }
            return this.showSerName.booleanValue();
        }

        public virtual bool hasShowCatName()
        {
            return this.showCatName != null;
        }

        public virtual bool isShowCatName()
        {
            if (this.showCatName == null)
            {
                return false;
            }
            return this.showCatName.booleanValue();
        }

        public virtual bool hasShowVal()
        {
            return this.showVal != null;
        }

        public virtual bool isShowVal()
        {
            if (this.showVal == null)
            {
                return false;
            }
            return this.showVal.booleanValue();
        }

        public virtual bool hasShowPercent()
        {
            return this.showPercent != null;
        }

        public virtual bool isShowPercent()
        {
            if (this.showPercent == null)
            {
                return false;
            }
            return this.showPercent.booleanValue();
        }

        /// <summary>
        /// True only when dLblPos is exactly "bestFit", compared case-sensitively; a null position
        /// gives false.
        /// </summary>
        public virtual bool isLayoutBestfit()
        {
            return java.lang.String.instancehelper_equals("bestFit", this.dlblPos);
        }

        public virtual bool hasNumFmt()
        {
            return this.numFmt != null;
        }

        public virtual ChartML.NumberFormat getNumFmt()
        {
            return this.numFmt;
        }

        public virtual ShapeProps getShapeProps()
        {
            return this.shapeProps;
        }

        public virtual bool hasDelete()
        {
            return this.delete != null;
        }

        /// <summary>
        /// Unlike the other is-methods there is no null default here; delete is null when no
        /// c:delete element was found at either level, so call this only after hasDelete returns
        /// true.
        /// </summary>
        public virtual bool isDelete()
        {
            return this.delete.booleanValue();
        }

        /// <summary>
        /// ndDLbls is the container element; only its first c:dLbl child is consulted for fallback
        /// flags, and every lookup uses the chart namespace bound to the prefix "c".
        /// </summary>
        public DataLabelProps(TinyElement ndDLbls, ChartStyle chartStyle)
        {
            this.chartStyle = chartStyle;
            TinyElement ndDLbl = (TinyElement)ndDLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:dLbl");
            TinyElement ndDLblShowVal = null;
            TinyElement ndDLblShowPercent = null;
            TinyElement ndDLblShowCatName = null;
            TinyElement ndDLblShowSerName = null;
            TinyElement ndDLblDelete = null;
            // Without a dLbl child these stay null, so each fallback step below is skipped.
            if (ndDLbl != null)
            {
                ndDLblShowVal = (TinyElement)ndDLbl.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:showVal");
                ndDLblShowPercent = (TinyElement)ndDLbl.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:showPercent");
                ndDLblShowCatName = (TinyElement)ndDLbl.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:showCatName");
                ndDLblShowSerName = (TinyElement)ndDLbl.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:showSerName");
                ndDLblDelete = (TinyElement)ndDLbl.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:delete");
            }
            TinyElement ndNumFmt = (TinyElement)ndDLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:numFmt");
            if (ndNumFmt != null)
            {
                this.numFmt = new ChartML.NumberFormat(ndNumFmt);
            }
            TinyElement ndShowVal = (TinyElement)ndDLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:showVal");
            if (ndShowVal != null)
            {
                string attribute = ndShowVal.getAttribute("val");
                // Parsing rule shared by every flag: "1", "on" and "true" give true; any other
                // value, such as "0" or "false", gives false rather than null.
                this.showVal = java.lang.Boolean.valueOf(java.lang.String.instancehelper_equals(attribute, "1") || java.lang.String.instancehelper_equals(attribute, "on") || java.lang.String.instancehelper_equals(attribute, "true"));
            }
            // Fallback: if the container value is missing or false, the dLbl value replaces it, so
            // true at either level wins. Example: container val="0" and dLbl val="1" give true;
            // container val="1" means the dLbl value is never read; no container element and dLbl
            // val="0" give false, not null.
            if (this.showVal == null || !this.showVal.booleanValue())
            {
                if (ndDLblShowVal != null)
                {
                    string attribute = ndDLblShowVal.getAttribute("val");
                    this.showVal = java.lang.Boolean.valueOf(java.lang.String.instancehelper_equals(attribute, "1") || java.lang.String.instancehelper_equals(attribute, "on") || java.lang.String.instancehelper_equals(attribute, "true"));
                }
            }
            // Percent follows the same container-first, dLbl-fallback rule as showVal.
            TinyElement ndShowPercent = (TinyElement)ndDLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:showPercent");
            if (ndShowPercent != null)
            {
                string attribute = ndShowPercent.getAttribute("val");
                this.showPercent = java.lang.Boolean.valueOf(java.lang.String.instancehelper_equals(attribute, "1") || java.lang.String.instancehelper_equals(attribute, "on") || java.lang.String.instancehelper_equals(attribute, "true"));
            }
            if (this.showPercent == null || !this.showPercent.booleanValue())
            {
                if (ndDLblShowPercent != null)
                {
                    string attribute = ndDLblShowPercent.getAttribute("val");
                    this.showPercent = java.lang.Boolean.valueOf(java.lang.String.instancehelper_equals(attribute, "1") || java.lang.String.instancehelper_equals(attribute, "on") || java.lang.String.instancehelper_equals(attribute, "true"));
                }
            }
            // Category name follows the same rule.
            TinyElement ndShowCatName = (TinyElement)ndDLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:showCatName");
            if (ndShowCatName != null)
            {
                string attribute = ndShowCatName.getAttribute("val");
                this.showCatName = java.lang.Boolean.valueOf(java.lang.String.instancehelper_equals(attribute, "1") || java.lang.String.instancehelper_equals(attribute, "on") || java.lang.String.instancehelper_equals(attribute, "true"));
            }
            if (this.showCatName == null || !this.showCatName.booleanValue())
            {
                if (ndDLblShowCatName != null)
                {
                    string attribute = ndDLblShowCatName.getAttribute("val");
                    this.showCatName = java.lang.Boolean.valueOf(java.lang.String.instancehelper_equals(attribute, "1") || java.lang.String.instancehelper_equals(attribute, "on") || java.lang.String.instancehelper_equals(attribute, "true"));
                }
            }
            // Series name follows the same rule.
            TinyElement ndShowSerName = (TinyElement)ndDLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:showSerName");
            if (ndShowSerName != null)
            {
                string attribute = ndShowSerName.getAttribute("val");
                this.showSerName = java.lang.Boolean.valueOf(java.lang.String.instancehelper_equals(attribute, "1") || java.lang.String.instancehelper_equals(attribute, "on") || java.lang.String.instancehelper_equals(attribute, "true"));
            }
            if (this.showSerName == null || !this.showSerName.booleanValue())
            {
                if (ndDLblShowSerName != null)
                {
                    string attribute = ndDLblShowSerName.getAttribute("val");
                    this.showSerName = java.lang.Boolean.valueOf(java.lang.String.instancehelper_equals(attribute, "1") || java.lang.String.instancehelper_equals(attribute, "on") || java.lang.String.instancehelper_equals(attribute, "true"));
                }
            }
            // delete follows the same rule, so a true value at either level marks the labels as
            // deleted.
            TinyElement ndDelete = (TinyElement)ndDLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:delete");
            if (ndDelete != null)
            {
                string attribute = ndDelete.getAttribute("val");
                this.delete = java.lang.Boolean.valueOf(java.lang.String.instancehelper_equals(attribute, "1") || java.lang.String.instancehelper_equals(attribute, "on") || java.lang.String.instancehelper_equals(attribute, "true"));
            }
            if (this.delete == null || !this.delete.booleanValue())
            {
                if (ndDLblDelete != null)
                {
                    string attribute = ndDLblDelete.getAttribute("val");
                    this.delete = java.lang.Boolean.valueOf(java.lang.String.instancehelper_equals(attribute, "1") || java.lang.String.instancehelper_equals(attribute, "on") || java.lang.String.instancehelper_equals(attribute, "true"));
                }
            }
            // createFromXml deserialises the element's XML string into a TextProperties object;
            // its run properties may still be missing and are filled later by getTextProperties.
            TinyElement ndTxPr = (TinyElement)ndDLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:txPr");
            if (ndTxPr != null)
            {
                this.defTxProps = (TextProperties)BaseXmlProperty.createFromXml(ndTxPr.getXmlString(), ClassLiteral<TextProperties>.Value);
            }
            // The position is kept as the raw val attribute; isLayoutBestfit is the only
            // interpretation of it in this class.
            TinyElement ndDLblPos = (TinyElement)ndDLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:dLblPos");
            if (ndDLblPos != null)
            {
                this.dlblPos = ndDLblPos.getAttribute("val");
            }
            // The separator must be read after the show flags, because its default depends on
            // them.
            TinyElement ndSeparator = (TinyElement)ndDLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:separator");
            if (ndSeparator != null)
            {
                this.separator = ndSeparator.getText();
                if (net.obteren.util.StringUtils.isNullOrEmpty(this.separator))
                {
                    // Example: category name and percent shown with value and series name hidden
                    // gives "\n"; any other combination, including nothing shown, gives ", ".
                    if (this.isShowCatName() && this.isShowPercent() && !this.isShowSerName() && !this.isShowVal())
                    {
                        this.separator = "\n";
                    }
                    else
                    {
                        this.separator = ", ";
                    }
                }
            }
            // Shape properties are deserialised the same way as the text properties and stay null
            // when c:spPr is missing.
            TinyElement ndSpPr = (TinyElement)ndDLbls.selectSingleNode("c", "http://schemas.openxmlformats.org/drawingml/2006/chart", "c:spPr");
            if (ndSpPr != null)
            {
                this.shapeProps = (ShapeProps)BaseXmlProperty.createFromXml(ndSpPr.getXmlString(), ClassLiteral<ShapeProps>.Value);
            }
        }
    }
}
