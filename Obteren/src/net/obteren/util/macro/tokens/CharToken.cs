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
     * Char token
     */
    public class CharToken : FuncToken
    {
        /**
         * Create new token.
         */
        public CharToken()
            : base(1)
        {
            functionName = "CHAR";
            functionFullName = "CHAR(num)";
            functionDescription = "Returns the character specified by a number.";
            numberOfArguments = java.lang.Integer.valueOf(1);
            argumentName = new String[] { "Number" };
            argumentDescription = new String[] { "is the number between 1 & 255" };
            argumentType = new String[] { "number" };
            category = "Text";
        }

        /**
         * True if unary operator.  Not applicable to most functions.
         * (+,-)
         *
         * @return true/false
         */
        public override bool isUnary()
        {
            return false;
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
                throw new EquationException("Missing parameter for CHAR()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
            Object val = getToken(0).evalScalar(n, attrs, locale, prop);
            string ret = isErrorParams(val);
            if (ret != null)
                return ret;

            // Only Long values are accepted; a Double such as 65.0 returns the value error.
            if (val is java.lang.Long)
            {
                int intVal = ((Number)val).intValue();
                // Codes from 0 through 255 are allowed; out-of-range codes give the number error
                // wrapped in an array, unlike the plain string errors elsewhere.
                if (intVal < 0 || intVal > 255)
                    return new Object[] { "#NUM!" };
                return java.lang.Character.valueOf((char)intVal);
            }
            return "#VALUE!";
        }   // evalIn()
    }   // class
}   // namespace net.obteren.util.macro.tokens
