/*
 * Implements DEGREES, converting one numeric argument from radians to degrees with Math.toDegrees.
 * The report property "use.decimal" picks the result type, either a Double or a BigDecimal.
 * Non-numeric input gives "#VALUE!", and error values from the argument are returned as they are.
 */
using System.Runtime.CompilerServices;
using java.math;
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.number;
using net.obteren.xmlreport;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace net.obteren.util.macro.tokens
{
    public class DegreesToken : FuncToken
    {
        public DegreesToken() : base(1)
        {
            this.functionName = "DEGREES";
            this.functionFullName = "DEGREES(number)";
            this.functionDescription = "Return degrees of a radian angle,Converts radians into degrees.";
            this.numberOfArguments = Integer.valueOf(1);
            this.argumentName = new string[] { "Number" };
            this.argumentDescription = new string[] { "is the number, any real number." };
            this.argumentType = new string[] { "number" };
            this.category = "Math & Trig";
        }

        internal override object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
        {
        
        	// Only the first argument is read; any further ones are ignored.
        	if (this.tokens.size() < 1)
				 throw new EquationException("Missing parameter for DEGREES()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
        
        	object val = ((Token) this.tokens.get(0)).evalScalar(topNode, nodeStack, locale, properties);
        	string sError = this.isErrorParams(val);
        	if (sError != null)
        		return sError;
        
        	if (val is Number)
        	{
        		// Every Number subtype, BigDecimal included, is first narrowed to double, so the
        		// BigDecimal branch carries no more precision than the Double branch.
        		Double d = Double.valueOf(((Number) val).doubleValue());
        		if (!properties.getBoolean("use.decimal"))
        			return Double.valueOf(Math.toDegrees(d.doubleValue()));
        		// new BigDecimal(double) keeps the exact binary value of the double; for example,
        		// Math.PI gives exactly 180.
        		return new BigDecimal(Math.toDegrees(d.doubleValue()));
        	}
            return "#VALUE!";
        }

        public override bool isUnary()
        {
            return true;
        }
    }
}
