/*
 * Implements EndsWith, which evaluates two arguments to scalars and converts each to text with
 * ToString. It returns Boolean.TRUE when the first text ends with the second. A null argument
 * value gives "#N/A" instead of a Boolean.
 */
using IKVM.Attributes;
using java.lang;
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
    public class EndsWithToken : FuncToken
    {
        public EndsWithToken() : base(1)
        {
            this.functionName = "EndsWith";
            this.functionFullName = "EndsWith(within_text,final_text)";
            this.functionDescription = "Returns whether one text string ends with another text string.";
            this.numberOfArguments = Integer.valueOf(2);
            this.argumentName = new string[] { "Within_text", "Final_text" };
            this.argumentDescription = new string[] { "is the full text that is checked.", "is the text you verify is at the end." };
            this.argumentType = new string[] { "text", "text" };
            this.category = "Text";
        }

        internal override object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
        {
            if (this.tokens.size() == 0)
                throw new EquationException("Missing parameter for contains()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
            object withinValue = ((Token)this.tokens.get(0)).evalScalar(topNode, nodeStack, locale, properties);
            // The first value is checked before the second is evaluated, so a null first argument
            // means the second is never evaluated.
            if (withinValue == null)
                return "#N/A";
            string withinText = withinValue.ToString();
            object finalValue = ((Token)this.tokens.get(1)).evalScalar(topNode, nodeStack, locale, properties);
            if (finalValue == null)
                return "#N/A";
            string finalText = finalValue.ToString();
            // The test is case-sensitive, and an empty final text matches any text, so
            // EndsWith("abc", "") is TRUE.
            return !java.lang.String.instancehelper_endsWith(withinText, finalText) ? Boolean.FALSE : Boolean.TRUE;
        }

        public override bool isUnary()
        {
            return false;
        }
    }
}
