/*
 * Holds the alternative fill elements that XML binding sets from the solidFill, pattFill,
 * gradFill, blipFill and noFill children, and reduces them to a single effective fill for a
 * DrawingML property.
 */
namespace net.obteren.format.drawingml
{
    using javax.xml.bind.annotation;

    using net.obteren.document.xml;
    using net.obteren.format.drawingml.color;

    public class FillableProperty : BaseXmlProperty
    {
        [XmlElement(name = "solidFill")]
        private SolidFill solidFill;

        [XmlElement(name = "pattFill")]
        private PatternFill patternFill;

        [XmlElement(name = "gradFill")]
        private GradientFill gradiantFill;

        [XmlElement(name = "blipFill")]
        private BlipFill blipFill;

        [XmlElement(name = "noFill")]
        private BaseFill noFill;

        /// <summary>
        /// Priority runs noFill, pattern, gradient, blip, then solid. A set noFill yields
        /// BaseFill.createTransparentFill() rather than the bound object, and null comes back when
        /// no fill element was set.
        /// </summary>
        public virtual BaseFill getFill()
        {
            if (noFill != null)
            {
                return BaseFill.createTransparentFill();
            }
            if (patternFill != null)
            {
                return patternFill;
            }
            if (gradiantFill != null)
            {
                return gradiantFill;
            }
            if (blipFill != null)
            {
                return blipFill;
            }
            return solidFill;
        }

        public FillableProperty()
        {
        }
    }
}
