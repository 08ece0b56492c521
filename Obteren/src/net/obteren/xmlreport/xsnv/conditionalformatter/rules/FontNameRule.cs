/*
 * Sets the current character's font from the name in the format code. When the state is an
 * XsnvProcessFormatState, the name is also passed to its fontAdded.
 */
namespace net.obteren.xmlreport.xsnv.conditionalformatter.rules
{
    using ProcessFormatState = net.obteren.report.data.ProcessFormatState;
    internal class FontNameRule : CharFormatRule
    {
        public FontNameRule(string a) : base(a)
        {
            name = "fontname";
        }

        protected internal override void applyCharRule(ProcessFormatState state)
        {
            state.charOn.setFont(new net.obteren.document.FontProperty(getFormatCode()));
            if ((state is XsnvProcessFormatState))
                ((XsnvProcessFormatState)state).fontAdded(getFormatCode());
        }
    }
}
