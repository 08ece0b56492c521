/*
 * Defines the MONTH macro function, which evaluates its single argument and returns that date's
 * month number as a java.lang.Integer. The constructor fills in the function's metadata: name,
 * signature, description, argument name, type and category. evalIn checks the argument count,
 * evaluates the argument as a scalar, requires an IxriZa and reads the month from its offset
 * date-time.
 */
using net.obteren.xmlreport;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.datetime;
using net.obteren.util.macro;

namespace net.obteren.util.macro.tokens
{
    /// <summary>
    /// Returns the month of a date (January=1...December=12)
    /// </summary>
	public class MonthToken : FuncToken
	{
        /// <summary>
        /// constructor
        /// </summary>
        public MonthToken()
            : base(1)
        {
            functionName = "MONTH";
            functionFullName = functionName + "(date)";
            functionDescription = "Returns the month of the given date.";
            numberOfArguments = java.lang.Integer.valueOf(1);
            argumentName = new string[1];
            argumentDescription = new string[1];
            argumentType = new string[1];
            argumentName[0] = "Date";
            argumentDescription[0] = "is the date to extract the month from.";
            argumentType[0] = "number";
            category = "Date & Time";
        }

        public override bool isUnary()
        {
            return false;

        }

        internal override object evalIn(DataSourceNode dataNode, DataSourceNode[] context, java.util.Locale locale, ReportProperties context2)
        {
            // Exactly one argument is required, so both zero arguments and two or more raise
            // WRONG_NUMBER_OF_PARAMETERS.
            if (tokens.size() != 1)
                throw new EquationException("Invalid number of parameters for Month() (need 1; found " + tokens.size() + ")", EquationException.WRONG_NUMBER_OF_PARAMETERS);

            object parm = getToken(0).evalScalar(dataNode, context, locale, context2);

            // Only IxriZa values pass this check, so a null argument also fails here, and the
            // message reports "null" in place of a type name.
            if (!(parm is IxriZa))
                throw new EquationException("The passed in parameter needs to be a Date. Passed in value is a " + (parm == null ? "null" : parm.GetType().FullName), 1);

            IxriZa dt = (IxriZa)parm;

            // The month comes from the offset date-time's calendar month, so a date in March
            // yields 3.
            return java.lang.Integer.valueOf(dt.getOffsetDateTime().getMonth().getValue());

        }
	}
}
