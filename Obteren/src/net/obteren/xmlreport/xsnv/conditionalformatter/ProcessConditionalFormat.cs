/*
 * Applies one format, such as "bold!!yes", to a ProcessFormatState. It parses the format into a
 * FormatRule and resolves a "=" formula code into its value, and the rule then changes the state's
 * character or cell.
 */
using Object = java.lang.Object;
using String = java.lang.String;

namespace net.obteren.xmlreport.xsnv.conditionalformatter
{
    using FormatRule = net.obteren.xmlreport.xsnv.conditionalformatter.rules.FormatRule;
    using FormatRuleParser = net.obteren.xmlreport.xsnv.conditionalformatter.rules.FormatRuleParser;
    using ProcessFormatState = net.obteren.report.data.ProcessFormatState;
    using OutTag = net.obteren.tags.OutTag;
    public class ProcessConditionalFormat : Object
    {
        public ProcessConditionalFormat()
        {
        }

        public virtual void applyFormatConditionCodeToElement(string format, OutTag tag, ProcessFormatState state, object rawValue)
        {
            // The tag is stored before evaluation because the macro is evaluated with state.tag.
            state.tag = tag;
            state.rawValue = rawValue;

            FormatRuleParser parser = new FormatRuleParser();
            FormatRule rule = parser.parseFormatRule(format);
            // A format code starting with "=" is evaluated as a macro, and its result replaces the
            // code before the rule is applied.
            if (String.instancehelper_startsWith(rule.getFormatCode(), "="))
            {
                string val = state.evaluateMacro(rule.getFormatCode(), state.tag);
                rule.setFormatCode(val);
            }
            rule.applyRule(state);
        }
    }
}
