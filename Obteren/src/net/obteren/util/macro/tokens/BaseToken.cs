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
     * Base token
     */
    public class BaseToken : FuncToken
    {

        /**
         * Create new token.
         */
        public BaseToken()
            : base(1)
        {
            functionName = "Base";
            functionFullName = "Base(number,radix,min_length)";
            functionDescription = "Converts a number into a text representation with the given radix (base).";
            numberOfArguments = java.lang.Integer.valueOf(2);
            argumentName = new String[] { "Number", "Radix", "Min_length" };
            argumentDescription = new String[] { "is the base number, any integer number greater than or equal 0 and less than 2^53.",
            "is the base number, any integer number from 2 to 16 inclusive.",
            "Optional.The minimum length of the returned string. Must be an integer greater than or equal to 0." };
            argumentType = new String[] { "number", "number", "number" };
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
            // Number and radix are both required; the minimum length is optional.
            if (tokens.size() < 2)
                throw new EquationException("Missing parameter for BASE()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
            Object val1 = getToken(0).evalScalar(n, attrs, locale, prop);
            Object val2 = getToken(1).evalScalar(n, attrs, locale, prop);
            string ret = isErrorParams(val1, val2);
            if (ret != null)
                return ret;

            Object val3 = null;
            if (tokens.size() > 2)
            {
                val3 = getToken(2).evalScalar(n, attrs, locale, prop);
                // When present, the minimum length must be numeric, otherwise the value error is
                // returned.
                if (!(val3 is Number))
                    return "#VALUE!";
            }

            if (val1 is Number && val2 is Number)
            {
                // Fractions are truncated by longValue before the range checks.
                Int64 num = ((Number)val1).longValue();
                // The upper limit is 2^53, and valid numbers are 0 up to but not including it.
                Int64 maxRadix = (Int64)Math.Pow(2, 53);
                Int64 radix = ((Number)val2).longValue();
                // Without a third argument the minimum length is 1, so zero prints as "0".
                Int64 min_length = 1;
                if (val3 != null)
                    min_length = ((Number)val3).intValue();
                if (num < 0 || num >= maxRadix)
                    return "#NUM!";
                if (radix < 2 || radix > 16)
                    return "#NUM!";
                if (min_length < 0)
                    return "#NUM!";

                string digits = java.lang.Long.toString(num, (int)radix);
                // Left-pads with zeros to the minimum length, e.g. 5 in radix 2 with length 6
                // gives "000101"; longer results are never truncated.
                min_length -= digits.Length;
                while (min_length-- > 0)
                    digits = "0" + digits;
                return digits;
            }
            else
                return "#VALUE!";
        }   // evalIn()
    }   // class
}   // namespace net.obteren.util.macro.tokens
