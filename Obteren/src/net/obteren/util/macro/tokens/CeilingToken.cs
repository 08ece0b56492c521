using System;
using System.Text;
using net.obteren.datasource;
using net.obteren.xmlreport;
using net.obteren.util.number;
using net.obteren.env;

using StringBuilder = System.Text.StringBuilder;
using Number = java.lang.Number;

namespace net.obteren.util.macro.tokens
{
    /**
     * Ceiling token
     */
    public class CeilingToken : FuncToken
    {
        /**
         * Create new token.
         */
        public CeilingToken()
            : base(1)
        {
            functionName = "CEILING";
            functionFullName = "CEILING(number,significance)";
            functionDescription = "Returns a number rounded up,away from zero to the nearest integer or to the nearest multiple of significance.";
            numberOfArguments = java.lang.Integer.valueOf(1);
            argumentName = new String[] { "Number", "Significance" };
            argumentDescription = new String[] { "is the number, any real number." };
            argumentType = new String[] { "number", "number" };
            category = "Math & Trig";
        }

        /**
         * True if unary operator.  Not applicable to most functions.
         * (+,-)
         *
         * @return true/false
         */
        public override bool isUnary()
        {
            return true;
        }

        /**
         * Evaluate in the context of the node passed.  Works with DOM document support.
         *
         * @param n        node to get value from.
         * @param attrs  array of node attributes.
         * @param locale  locale for resource ura
         * @param prop  report properties, used in many eval()s
         * @return evaluated object
         * @throws EquationException thrown if any errors occur during evaluation.
         */
        internal override Object evalIn(DataSourceNode n, DataSourceNode[] attrs, java.util.Locale locale, ReportProperties prop)
        {
            if (tokens.size() < 1)
                throw new EquationException("Missing parameter for CEILING()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
            Object val = getToken(0).evalScalar(n, attrs, locale, prop);
            string ret = isErrorParams(val);
            if (ret != null)
                return ret;

            // With a significance argument the result is ceiling(number / significance) *
            // significance, e.g. 7 and 3 gives ceiling(2.33) = 3, then 9.
            if (tokens.size() > 1)
            {
                Object val2 = getToken(1).evalScalar(n, attrs, locale, prop);
                // If either argument is non-numeric, control falls through to the value error.
                if (val is Number && val2 is Number)
                {
                    Number num = NumberUtils.ceiling(NumberUtils.divide((Number)val, (Number)val2, prop.getBoolean("use.decimal")), prop.getBoolean("use.decimal"));
                    return NumberUtils.multiply(num, (Number)val2, prop.getBoolean("use.decimal"));
                }
            }
            else if (val is Number)
                return NumberUtils.ceiling((Number)val, prop.getBoolean("use.decimal"));
            return "#VALUE!";
        }   // evalIn()
    }   // class
}   // namespace net.obteren.util.macro.tokens
