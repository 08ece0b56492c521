using System;
using net.obteren.util.number;
using net.obteren.datasource;
using net.obteren.xmlreport;

using Number = java.lang.Number;

namespace net.obteren.util.macro.tokens {
    /**
     * Average token
     */
    public class AverageToken : FuncToken {
        /// <summary>
        /// Field rather than local, so it is reset at the start of every evaluation.
        /// </summary>
        private int numTerms = 0;
      
        /**
         * Create new token.
         */
        public AverageToken():base(1) {
            functionName = "AVERAGE";
            functionFullName = "AVERAGE(number1,number2,...)";
            functionDescription = "Returns the average (arithmetic mean) of its arguments, which can be numbers of names, arrays, or references that contain numbers.";
            numberOfArguments = java.lang.Integer.valueOf(-255);
            argumentName = new String[] {"Number"};
            argumentDescription = new String[] {"number1,number2,... are 1 to 255 numeric arguments for which you want the average."};
            argumentType = new String[] {"number"};
            category = "Statistical";
        }
      
        /**
         * True if unary operator.  Not applicable to most functions.
         * (+,-)
         *
         * @return true/false
         */
        public override bool isUnary() {
            return true;
        }
      
        /**
         * Evaluate in the context of the node passed.  Works with DOM document support.
         *
         * @param n        node to get value from.
         * @param attrs  array of node attributes.
         * @param locale  locale for resourceura
         * @param prop  report properties, used in many eval()s
         * @return evaluated object
         * @throws EquationException thrown if any errors occur during evaluation.
         */
        internal override Object evalIn(DataSourceNode n, DataSourceNode[] attrs, java.util.Locale locale, ReportProperties prop) {
            numTerms = 0;
            // NumberExtender accumulates the mixed Number types under the report's number
            // settings.
            NumberExtender tot = new NumberExtender(NumberExtender.OP_SUM, prop);
         
            for (int i = 0; i < tokens.size(); i++) {
	            Token token = (Token)tokens.get(i);
	            if (token is NullToken)
	                continue;       // empty parameters() will return an Object[0].

	            Object[] values = token.evalArray(n, attrs, locale, prop);
                for (int j = 0; j < values.Length; j++)
                {
	                Object val = values[j];
	                string ret = isErrorParams(val);
	                if (ret != null)
	                    return ret;
	                // Non-numeric values, such as text, are ignored and not counted in the
	                // divisor.
	                if (val is Number) {
		                tot.add((Number)val);
		                numTerms++;
		                continue;
	                }
	            }
            }
         
            // With no numeric arguments the spreadsheet divide-by-zero error is returned instead
            // of dividing.
            if (numTerms == 0)
                return "#DIV/0!";
            // The use.decimal property decides whether the division is done in decimal arithmetic.
            return NumberUtils.divide(tot.sum(), java.lang.Integer.valueOf(numTerms), prop.getBoolean("use.decimal"));
        }   //  evalIn()
    }   // class
}   // namespace
