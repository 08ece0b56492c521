namespace net.obteren.xmlreport.xsnv.conditionalformatter.rules
{
    using ProcessFormatState = net.obteren.report.data.ProcessFormatState;

    /// <summary>
    /// One format of a conditional format ("name!!value"): its name says what it changes (bold,
    /// a colour, a border...), its format code is the value it sets.
    /// </summary>
    public abstract class FormatRule : java.lang.Object
    {
        /// <summary>The rule's name, e.g. "bold" or "topborder".</summary>
        protected internal string name;

        /// <summary>What the rule formats ("Text" for the character and cell rules).</summary>
        protected internal string categoryName;

        private string formatCode;

        /// <param name="name">the rule's name as the format gives it</param>
        public FormatRule(string name)
        {
            this.name = name;
        }

        public virtual string getName()
        {
            return name;
        }

        /// <summary>The value the rule sets (a colour, a font name, "yes"/"no"...).</summary>
        public virtual string getFormatCode()
        {
            return formatCode;
        }

        public virtual void setFormatCode(string formatCode)
        {
            this.formatCode = formatCode;
        }

        /// <summary>Applies the rule to the text or cell being written.</summary>
        public abstract void applyRule(ProcessFormatState state);
    }
}
