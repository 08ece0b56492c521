/*
 * Implements the / operator element by element over two operand lists prepared by
 * ArithToken.getParameters, which also reports argument errors. When the lists differ in length,
 * the shorter one repeats its last element. A single result is returned unwrapped, while several
 * come back as a Number array.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.number;
using net.obteren.xmlreport;
using java.lang;
using java.util;

namespace net.obteren.util.macro.tokens
{
    public class DivToken : ArithToken
    {
        public DivToken() : base(2)
        {
        }

        internal override object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
        {
            ArithToken.Parameters opStack = this.getParameters(topNode, nodeStack, locale, NUMBER_OK, properties);
				if (opStack.errors != null)
            		return opStack.errors;
            int iLen1 = opStack.@params[0].size();
            int iLen2 = opStack.@params[1].size();
            Number[] output = new Number[Math.max(iLen1, iLen2)];
            for (int i = 0; i < output.Length; i++)
            {
                // Math.min clamps the index, so with dividends [10, 20, 30] and divisor [2] every
                // quotient uses 2, giving [5, 10, 15].
                Number val2 = (Number) opStack.@params[1].get(Math.min(i, iLen2 - 1));
                // A zero divisor anywhere stops the loop and replaces the whole result, including
                // values already computed, with one "#DIV/0!". With dividends [10, 20] and
                // divisors [2, 0], the first quotient 5 is discarded.
                if ((double) val2.doubleValue() == 0.0)
                    return new object[1] {"#DIV/0!"}; // divide by zero
					 output[i] = NumberUtils.divide((Number) opStack.@params[0].get(Math.min(i, iLen1 - 1)), val2, properties.getBoolean("use.decimal"));
            }
            if (output.Length == 1)
                return output[0];
            return output;
        }

        public override string toString()
        {
            return "/";
        }
    }
}
