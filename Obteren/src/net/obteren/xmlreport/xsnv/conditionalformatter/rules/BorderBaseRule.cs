/*
 * Base for cell border rules whose text is an optional side prefix followed by a base code set by
 * the subclass, as in "topborder" or "leftbordercolor".
 */
using CharSequence = java.lang.CharSequence;
using StringBuilder = java.lang.StringBuilder;
using String = java.lang.String;

namespace net.obteren.xmlreport.xsnv.conditionalformatter.rules
{
    using Border = net.obteren.document.Border;
    internal abstract class BorderBaseRule : CellFormatRule
    {
        public BorderBaseRule(string a) : base(a)
        {
            // Removes every occurrence of the base code from a: "leftbordercolor" with base
            // "bordercolor" gives "left", and "border" with base "border" gives "", meaning all
            // sides. The abstract getBorderBaseCode runs here, before subclass constructor bodies,
            // so overrides must not depend on subclass fields.
            this.side = String.instancehelper_replace(a, CharSequence.Cast(getBorderBaseCode()), CharSequence.Cast(""));
        }

        /// <summary>
        /// Rebuilds the rule name from side plus the base code, e.g. "top" + "border" gives
        /// "topborder".
        /// </summary>
        public override string getName()
        {
            return new StringBuilder().append(side).append(getBorderBaseCode()).toString();
        }

        protected internal virtual int getBorderType()
        {
            return Border.stringToBorderType(getFormatCode());
        }

        /// <summary>
        /// An empty side means the rule targets every side of the cell.
        /// </summary>
        protected internal virtual bool isAllSides()
        {
            return String.instancehelper_equals(side, "");
        }
        static BorderBaseRule()
        {
            string[] array = new string[5];
            array[0] = "right";
            array[1] = "left";
            array[2] = "bottom";
            array[3] = "top";
            array[4] = "";
            // The four side prefixes, plus "" for all sides.
            BorderBaseRule.borderSides = array;
        }
        public static string[] borderSides;
        protected internal string side;
        protected internal abstract string getBorderBaseCode();
    }
}
