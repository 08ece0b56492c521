/*
 * Implements EVEN, rounding a number away from zero to the nearest even integer. The value is
 * first rounded away from zero to an integer with ceiling or floor. An odd result is then moved
 * one step further from zero. The "use.decimal" property is passed through to each NumberUtils
 * call.
 */
using java.lang;
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.number;
using net.obteren.xmlreport;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.util.macro.tokens
{
    public class EvenToken : FuncToken
    {
        public EvenToken() : base(1)
        {
            this.functionName = "EVEN";
            this.functionFullName = "EVEN(number)";
            this.functionDescription = "Returns number rounded up to the nearest even integer.";
            this.numberOfArguments = Integer.valueOf(1);
            this.argumentName = new string[] { "Number" };
            this.argumentDescription = new string[] { "is the number, any real number." };
            this.argumentType = new string[] { "number" };
            this.category = "Math & Trig";
        }

        internal override object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
        {
        	if (this.tokens.size() < 1)
				 throw new EquationException("Missing parameter for EVEN()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
				 
        	object val = ((Token) this.tokens.get(0)).evalScalar(topNode, nodeStack, locale, properties);
        	string sError = this.isErrorParams(val);
        	if (sError != null)
        		return sError;
        
        	if (!(val is Number))
        			return "#VALUE!";
        	// Every Number is narrowed to double first, so BigDecimal input loses any precision
        	// beyond a double.
        	Double dVal = Double.valueOf(((Number) val).doubleValue());
        	Number rounded;
        
        	//Find out if it is even.
        	if (dVal.doubleValue() >= 0.0)
        		rounded = net.obteren.util.number.NumberUtils.ceiling(dVal, properties.getBoolean("use.decimal"));
        	else
        		rounded = net.obteren.util.number.NumberUtils.floor(dVal, properties.getBoolean("use.decimal"));
        	// Worked cases: 1.5 gives 2, 3 gives 4, -1.5 gives -2, -3 gives -4, and 0 stays 0. For
        	// a negative odd value, % yields -1, which still counts as odd.
        	if (rounded.longValue() % 2L != 0L)
        	{
        		// The sign of the integer picks the direction, so the result keeps moving away
        		// from zero.
        		if (rounded.longValue() >= 0L)
        			rounded = net.obteren.util.number.NumberUtils.add(rounded, Integer.valueOf(1), properties.getBoolean("use.decimal"));
        		else
        			rounded = net.obteren.util.number.NumberUtils.subtract(rounded, Integer.valueOf(1), properties.getBoolean("use.decimal"));
        	}
			return rounded;
        }

        public override bool isUnary()
        {
            return true;
        }
    }
}
