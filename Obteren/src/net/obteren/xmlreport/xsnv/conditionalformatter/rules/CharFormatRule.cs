/*
 * Base for rules that change the current character. applyRule is sealed and returns early when
 * getCharOn() is null, so applyCharRule implementations may read state.charOn directly.
 */
namespace net.obteren.xmlreport.xsnv.conditionalformatter.rules
{
    using ProcessFormatState = net.obteren.report.data.ProcessFormatState;
    public abstract class CharFormatRule : FormatRule
    {
        public CharFormatRule(string rule) : base(rule)
        {
            categoryName = "Text";
        }

        public sealed override void applyRule(ProcessFormatState state)
        {
            if ((state.getCharOn() == null))
                return;
            applyCharRule(state);
        }

        protected internal abstract void applyCharRule(ProcessFormatState pfs);
    }
}
