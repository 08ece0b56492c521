/*
 * Base for rules that change the enclosing table cell. applyRule is sealed and returns early when
 * the state has no cell, so applyCellRule always sees a non-null cellOn.
 */
namespace net.obteren.xmlreport.xsnv.conditionalformatter.rules
{
    using ProcessFormatState = net.obteren.report.data.ProcessFormatState;
    public abstract class CellFormatRule : FormatRule
    {
        public CellFormatRule(string rule) : base(rule)
        {
            categoryName = "Text";
        }

        public sealed override void applyRule(ProcessFormatState state)
        {
            if ((state.cellOn == null))
                return;
            applyCellRule(state);
        }

        protected internal abstract void applyCellRule(ProcessFormatState pfs);
    }
}
