/*
 * Holds the properties bound from an spPr element: an outline from ln, an effect list, and a fill
 * handled by the FillableProperty base, plus an ordered array of override ShapeProps. getColor
 * turns the fill's colour into an RGB value against the document theme, and returns null when
 * there is no fill. add parses the XML of another spPr element into a new ShapeProps and appends
 * it to the override array. setPieChartOverride and getPieChartOverride set and return that array
 * as it is.
 */
using System.Runtime.CompilerServices;
using net.obteren.env.xml;
using net.obteren.format.drawingml.color;
using net.obteren.format.drawingml.text;
using net.obteren.util;
using net.obteren.document;
using net.obteren.document.xml;
using net.obteren.rendering;
using javax.xml.bind.annotation;

namespace net.obteren.format.drawingml.shape
{
    // The document theme; drawingml's own Theme reads only a colour scheme.
    using Theme = net.obteren.document.Theme;

    [XmlRootElement(name = "spPr")]
    public class ShapeProps : FillableProperty
    {
        /// <summary>
        /// Optional override of the main piece properties.
        /// </summary>
        private ShapeProps[] pieChartOverride;

        [XmlElement(name = "ln")]

        private OutlineProps outlineProps;

        [XmlElement(name = "effectLst")]
        public java.util.List effects;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RgbColor getColor(Theme theme)
        {
            var fill = getFill();
            // The theme is passed through to getRgbColor together with a null second argument.
            return fill == null ? null : fill.getColor().getRgbColor(theme, null);
        }

        public virtual OutlineProps getOutlineProps()
        {
            return outlineProps;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isFillSet()
        {
            return getFill() == null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ShapeProps()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void add(TinyElement spPr)
        {
            // The array is copied into a list because arrays cannot grow. A null array starts an
            // empty list, so the first add gives a one-element array. With two overrides, the
            // array becomes three long, and the new one is last.
            java.util.ArrayList overrides = this.pieChartOverride != null ? new java.util.ArrayList(java.util.Arrays.asList(pieChartOverride)) : new java.util.ArrayList();
            // The element's XML string is parsed into a new ShapeProps.
            overrides.add(BaseXmlProperty.createFromXml(spPr.getXmlString(), ikvm.@internal.ClassLiteral<ShapeProps>.Value));
            this.setPieChartOverride((ShapeProps[])overrides.toArray(new ShapeProps[overrides.size()]));
        }

        public virtual void setPieChartOverride(ShapeProps[] props)
        {
            this.pieChartOverride = props;
        }

        /// <returns>the overriden ShapeProps</returns>
        public virtual ShapeProps[] getPieChartOverride()
        {
            return pieChartOverride;
        }
    }
}
