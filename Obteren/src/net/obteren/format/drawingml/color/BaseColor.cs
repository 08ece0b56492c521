/*
 * Turns DrawingML colour elements into DrawingColorProperty values. BaseColor.getColor builds a
 * property from the lumMod, lumOff, satMod, shade and tint settings inherited from
 * ColorTransformation, keeps it in a field and reapplies this element's transformation on each
 * call. Each nested subclass, bound to an element by its XmlRootElement name, calls that base
 * method first and then sets the colour itself: a preset name resolved through System.Drawing, a
 * theme name, a hex RGB string, or a system colour name with fallbacks.
 */
using System;
using javax.xml.bind.annotation;

namespace net.obteren.format.drawingml.color
{

    public class BaseColor : ColorTransformation
    {
        public static net.obteren.env.Logger log = net.obteren.env.Logger.getLogger(typeof(BaseColor));

        /// <summary>
        /// Built on the first getColor call and replaced by the dupSetTransformation result on
        /// every call after that.
        /// </summary>
        private net.obteren.chart.DrawingColorProperty color = null;

        public BaseColor()
        {
        }

        virtual public net.obteren.chart.DrawingColorProperty getColor()
        {
            if (this.color == null)
            {
                // Each transformation that is not set is passed as null, so the property can tell
                // an absent setting from an explicit value such as zero.
                this.color = new net.obteren.chart.DrawingColorProperty(!this.lumMod.isSet() ? null : java.lang.Integer.valueOf(this.lumMod.getValue()), !this.lumOff.isSet() ? null : java.lang.Integer.valueOf(this.lumOff.getValue()), !this.satMod.isSet() ? null : java.lang.Integer.valueOf(this.satMod.getValue()), !this.shade.isSet() ? null : java.lang.Integer.valueOf(this.shade.getValue()), !this.tint.isSet() ? null : tint.getValue());
            }
            // Runs on every call, not only the first, so the returned property always carries this
            // element's current transformation settings.
            this.color = this.color.dupSetTransformation(this);
            return this.color;
        }

        [XmlRootElement(name = "prstClr")]
        public class PresetColor : BaseColor
        {
            [XmlAttribute(name = "val")]
            private String presetColorName;

            virtual public String getPresetColorName()
            {
                return presetColorName;
            }

            override
            public net.obteren.chart.DrawingColorProperty getColor()
            {
                net.obteren.chart.DrawingColorProperty color = base.getColor();
                // Preset names are the CSS colour names, some shortened to dk, lt or med (dkBlue
                // is darkBlue) or spelt grey; System.Drawing knows the long gray forms in any case.
                // A name it does not know gives black.
                String name = presetColorName.Replace("Grey", "Gray").Replace("grey", "gray");
                // Worked examples: "dkBlue" becomes "darkBlue", "ltGrey" becomes "ltGray" and then
                // "lightGray", and "medSeaGreen" becomes "mediumSeaGreen". The "medium" check
                // leaves "mediumBlue" as it is; without it the name would turn into
                // "mediumiumBlue".
                if (name.StartsWith("dk"))
                    name = "dark" + name.Substring(2);
                else if (name.StartsWith("lt"))
                    name = "light" + name.Substring(2);
                else if (name.StartsWith("med") && !name.StartsWith("medium"))
                    name = "medium" + name.Substring(3);
                System.Drawing.Color known = System.Drawing.Color.FromName(name);
                // Only the red, green and blue channels are copied across, so the alpha of the
                // System.Drawing colour is dropped.
                color = color.dupRgb(new java.awt.Color(known.R, known.G, known.B));
                return color;
            }
        }

        [XmlRootElement(name = "schemeClr")]
        public class SchemeColor : BaseColor
        {
            [XmlAttribute(name = "val")]
            public String themeName;

            override
            public net.obteren.chart.DrawingColorProperty getColor()
            {
                net.obteren.chart.DrawingColorProperty color = base.getColor();
                // Only the theme name is recorded here; this method does not resolve it to an RGB
                // value.
                color = color.dupThemeColor(this.themeName);
                return color;
            }

            /// <summary>
            /// Copies the inherited transformation settings first and then the theme name, so the
            /// copy refers to the same theme entry.
            /// </summary>
            public virtual void assign(SchemeColor transformation)
            {
                base.assign(transformation);
                themeName = transformation.themeName;
            }
        }

        [XmlRootElement(name = "srgbClr")]
        public class SrgbColor : BaseColor
        {
            [XmlAttribute(name = "val")]
            public String srgbValColor;

            override
            public net.obteren.chart.DrawingColorProperty getColor()
            {
                net.obteren.chart.DrawingColorProperty color = base.getColor();
                // The val attribute is passed on as the hex string it was read as, with no parsing
                // here.
                color = color.dupRgb(this.srgbValColor);
                return color;
            }

            public virtual String getSrgbValue()
            {
                return srgbValColor;
            }

            public virtual void setSrgbValue(String srgbValColor)
            {
                this.srgbValColor = srgbValColor;
            }
        }

        [XmlRootElement(name = "sysClr")]
        public class SystemColor : BaseColor
        {
            [XmlAttribute(name = "val")]
            public String systemColorName;
            [XmlAttribute(name = "lastClr")]
            public String lastClr;

            private static java.util.Map colorMap = new java.util.HashMap();

            override
            public net.obteren.chart.DrawingColorProperty getColor()
            {
                net.obteren.chart.DrawingColorProperty color = base.getColor();

                // Lookup order is the static map first, then the lastClr attribute, then black
                // with a warning. For example, a name with no map entry and lastClr "FFFFFF" gives
                // FFFFFF.
                if (colorMap.containsKey(systemColorName))
                    color = color.dupRgb((java.awt.Color)colorMap.get(systemColorName));
                else if (!net.obteren.util.StringUtils.isNullOrEmpty(lastClr))
                    color = color.dupRgb(lastClr);
                else
                {
                    BaseColor.log.warn("No system color for the value " + systemColorName + ". Using 000000 instead.");
                    color = color.dupRgb("000000");
                }

                return color;
            }
        }
    }
}
