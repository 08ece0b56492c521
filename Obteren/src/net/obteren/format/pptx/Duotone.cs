/*
 * Holds the two colours of a duotone effect and the elements they came from. The applyPhColor
 * method resolves each colour from its element. When the element names the placeholder colour, the
 * given colour is converted to HSL, adjusted by any shade, tint and satMod children in that order,
 * and converted back. Otherwise the stored colour is kept. ndColor1 and ndColor2 must be set
 * before applyPhColor is called, as it reads them without a null check.
 */
using System;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.document;

namespace net.obteren.format.pptx
{
    public class Duotone
    {
        public TinyElement ndDuotone;
        public TinyElement ndColor1;
        public TinyElement ndColor2;
        private RgbColor color1;
        private RgbColor color2;

        public virtual void applyPhColor(RgbColor phColor)
        {
            color1 = applyPhColor(phColor, ndColor1, color1);
            color2 = applyPhColor(phColor, ndColor2, color2);
        }

        public virtual RgbColor getColor1()
        {
            return color1;
        }

        public virtual RgbColor getColor2()
        {
            return color2;
        }

        /// <summary>
        /// Modifier values are in thousandths of a percent. A shade val of 50000 becomes 50000 /
        /// 100000.0 = 0.5 before it reaches shade, while satMod is passed unscaled.
        /// </summary>
        private static RgbColor applyPhColor(RgbColor phColor, TinyElement el, RgbColor orgColor)
        {
            if (el.containsAttribute("val") && el.getAttribute("val").Equals("phClr"))
            {
                var tmpClr = new HSLColor(phColor);
                // The relative path searches only the children of el, so a shade elsewhere
                // cannot match.
                var nd = (TinyElement)el.selectSingleNode(PptxControl.pptxNamespaces, "a:shade");
                if (nd != null)
                {
                    var val = nd.getAttribute("val");
                    tmpClr.shade(Convert.ToInt32(val) / 100000.0);
                }
                nd = (TinyElement)el.selectSingleNode(PptxControl.pptxNamespaces, "a:tint");
                if (nd != null)
                {
                    var val = nd.getAttribute("val");
                    tmpClr.tint(Convert.ToInt32(val) / 100000.0);
                }
                nd = (TinyElement)el.selectSingleNode(PptxControl.pptxNamespaces, "a:satMod");
                if (nd != null)
                {
                    var val = nd.getAttribute("val");
                    tmpClr.applySatModRestricted(Convert.ToInt32(val));
                }

                return tmpClr.getRGBColor();
            }
            return orgColor;
        }

        public virtual void setColor1(RgbColor c)
        {
            // Stores a copy, so later changes to the caller's colour do not reach this duotone.
            color1 = new RgbColor(c);
        }

        public virtual void setColor2(RgbColor c)
        {
            color2 = new RgbColor(c);
        }
    }
}
