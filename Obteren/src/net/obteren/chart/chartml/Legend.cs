namespace net.obteren.chart.chartml
{
    using java.util;
    using javax.xml.bind.annotation;
    using net.obteren.document.xml;
    using net.obteren.format.drawingml.shape;
    using net.obteren.format.drawingml.text;
    using System;
    using System.Runtime.CompilerServices;

    ///  Contains legend-related properties.
    [XmlRootElement(name="legend")]
    public class Legend : BaseXmlProperty
    {
        /// Visual shape properties that should be applied to the legend.
        [XmlElement(name="spPr")]
        private ShapeProps shapeProps = new ShapeProps();
        /// Legend position.
        [XmlElement(name="legendPos")]
        private XmlValueProperty legendPosition;
        ///  Determines if the chart is to be displayed over the legend or vice versa.
        [XmlElement(name="overlay")]
        private XmlValueProperty overlay;
        ///  Text properties that should be applied to the legend text.
        [XmlElement(name="txPr")]
        private TextProperties textProperties;
        /// List of entry properties.
        [XmlElement(name="legendEntry")]
        [IKVM.Attributes.Signature("Ljava/util/List<Lnet/obteren/chart/chartml/LegendEntryProperty;>;")]
        private List legendEntryList = new ArrayList();
        [XmlElement(name="layout")]
        private LegendLayout layout;

        public virtual bool isEntryDeleted(int index)
        {
            string indexText = java.lang.Integer.toString(index);
            Iterator iterator = this.legendEntryList.iterator();
            while (iterator.hasNext())
            {
                LegendEntryProperty entry = (LegendEntryProperty) iterator.next();
                // The index is matched as its decimal string, so an idx written with leading zeros
                // or spaces never matches and the entry counts as not deleted.
                if (java.lang.String.instancehelper_equals(indexText, entry.getIdx()))
                {
                    // Only the first entry with a matching idx decides; a later duplicate is never
                    // read. A delete value of "1" or "true" returns true; a missing delete element
                    // returns false here.
                    return java.lang.String.instancehelper_equals("1", entry.getDelete()) || java.lang.String.instancehelper_equals("true", entry.getDelete());
                }
            }
            return false;
        }

        public virtual string getLegendPos()
        {
            LayoutOverrides overrides1 = this.getLayoutOverrides();
            if ((overrides1 != null) && overrides1.isSet())
            {
                // A manual layout with any value set wins over legendPos, so callers get the
                // marker "OVERRIDDEN" instead of a position.
                return "OVERRIDDEN";
            }
            // Without a legendPos element the schema's default position, right ("r"), is
            // reported.
            return this.legendPosition == null ? "r" : this.legendPosition.getValue();
        }

        public virtual LayoutOverrides getLayoutOverrides()
        {
            if (this.layout == null)
            {
                return null;
            }
            return this.layout.overrides;
        }

        public virtual bool isLegendOverlay()
        {
            // A missing or unset overlay element means the legend does not overlay the chart.
            if ((this.overlay == null) || !this.overlay.isSet())
            {
                return false;
            }
            // Accepts the boolean spellings "on", "1" and "true"; any other text, such as "off" or
            // "0", counts as false.
            return ((java.lang.String.instancehelper_equals("on", this.overlay.getValue()) || java.lang.String.instancehelper_equals("1", this.overlay.getValue())) || java.lang.String.instancehelper_equals("true", this.overlay.getValue()));
        }

        public virtual TextProperties getDefTxProps()
        {
            return this.textProperties;
        }

        public virtual ShapeProps getShapeProperties()
        {
            return this.shapeProps;
        }

        internal class LegendLayout : java.lang.Object
        {
            [XmlElement(name="manualLayout")]
            public LayoutOverrides overrides;

            [MethodImpl(MethodImplOptions.NoInlining)]
            private LegendLayout()
            {
            }
        }
    }
}

namespace net.obteren.chart.chartml
{
    using javax.xml.bind.annotation;
    using net.obteren.document.xml;
    using System;
    using System.Runtime.CompilerServices;

    ///  Chart Properties for a legend entry.
    [XmlRootElement(name="LegendEntryProperty")]
    public class LegendEntryProperty : BaseXmlProperty
    {
        /// Index of dataset.
        [XmlElement(name="idx")]
        private XmlValueProperty idx;
        ///  User has deleted this entry.
        [XmlElement(name="delete")]
        private XmlValueProperty delete;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getIdx()
        {
            // Throws when the entry has no idx element, since idx is then null.
            return this.idx.getValue();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getDelete()
        {
            if (this.delete != null)
            {
                return this.delete.getValue();
            }
            // An absent delete element reads as empty, which isEntryDeleted treats as not deleted.
            return "";
        }
    }
}
