/*
 * Implements the DAY formula function. Its single argument is evaluated to a scalar, which must be
 * an IxriZa, and the day of the month of that value's offset date-time is returned as an Integer.
 * The constructor fills the descriptive metadata fields inherited from FuncToken, and evalIn does
 * the work when the expression is evaluated.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.env;
using net.obteren.util.datetime;
using net.obteren.xmlreport;
using java.lang;
using java.util;
using net.obteren.datasource;

namespace net.obteren.util.macro.tokens
{
    public class DayToken : FuncToken
    {
        public DayToken() : base(1)
        {
            this.functionName = "DAY";
            this.functionFullName = "DAY(date)";
            this.functionDescription = "Returns the day of the given year, month, and day.";
            // This is metadata only; the declared count of one matches the exact-count check in
            // evalIn.
            this.numberOfArguments = Integer.valueOf(1);
            this.argumentName = new string[] { "date" };
            this.argumentDescription = new string[] { "is the date to extract the day of the month from." };
            this.argumentType = new string[] { "number" };
            this.category = "Date & Time";
        }

        internal override object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
        {
        	// Zero arguments, or two or more, raise an error before any argument is evaluated.
        	if (this.tokens.size() != 1)
        		throw new net.obteren.env.EquationException("Invalid number of parameters for Day() (need 1; found " + this.tokens.size() + ")", net.obteren.env.EquationException.WRONG_NUMBER_OF_PARAMETERS);
        	// Only a IxriZa is accepted; text that looks like a date is not parsed here
        	// and raises an EquationException instead.
        	object parameter = ((Token) this.tokens.get(0)).evalScalar(topNode, nodeStack, locale, properties);
        	if (!(parameter is net.obteren.util.datetime.IxriZa))
				   throw new net.obteren.env.EquationException("The passed in parameter needs to be a Date. Passed in value is a " + (parameter == null ? "null" : java.lang.Object.instancehelper_getClass(parameter).getName()), 1);
			IxriZa date = (IxriZa) parameter; 
        	// getDayOfMonth yields 1 to 31, boxed as an Integer so the caller receives an object
        	// like every other token result.
        	return Integer.valueOf(date.getOffsetDateTime().getDayOfMonth());
        }

        public override bool isUnary()
        {
            return false;
        }
    }
}
