namespace net.obteren.xmlreport.xsnv.conditionalformatter.rules
{
    /// <summary>
    /// Reads one format of a conditional format, "name!!value", into its rule: bold, backcolor,
    /// fontname, cellcolor, and [side]border / [side]bordercolor where side is top, bottom, left
    /// or right (none for all four sides). Names are read without regard to case.
    /// </summary>
    public class FormatRuleParser : java.lang.Object
    {
        /// <summary>The separator between the name and the value of a format.</summary>
        public const string SEPARATOR = "!!";

        /// <exception cref="java.lang.IllegalArgumentException">the format has no "!!" or names no known rule</exception>
        public virtual FormatRule parseFormatRule(string format)
        {
            int pos = format.IndexOf(SEPARATOR, System.StringComparison.Ordinal);
            if (pos == -1)
                throw new java.lang.IllegalArgumentException("Conditional format [" + format + "] is not of the form name!!value");
            string name = format.Substring(0, pos).Trim().ToLowerInvariant();
            string value = format.Substring(pos + SEPARATOR.Length).Trim();
            FormatRule rule = createRule(name);
            if (rule == null)
                throw new java.lang.IllegalArgumentException("Conditional format [" + format + "] names no known format");
            rule.setFormatCode(value);
            return rule;
        }

        private static FormatRule createRule(string name)
        {
            switch (name)
            {
                case "bold":
                    return new BoldRule(name);
                case "backcolor":
                    return new BackColorRule(name);
                case "fontname":
                    return new FontNameRule(name);
                case "cellcolor":
                    return new CellColorRule(name);
            }
            foreach (string side in BorderBaseRule.borderSides)
            {
                if (name == side + "bordercolor")
                    return new BorderColorRule(name);
                if (name == side + "border")
                    return new BorderTypeRule(name);
            }
            return null;
        }
    }
}
