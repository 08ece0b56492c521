/*
 * Implements WEEKNUM(date). evalIn checks that the argument count matches the declared
 * numberOfArguments, evaluates the one argument as a scalar and requires a non-null IxriZa. It
 * returns the ISO week of the week-based year, from 1 to 53, as a java Integer.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.extensions;
using java.lang;
using java.time;
using java.time.temporal;
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.datetime;
using net.obteren.xmlreport;


namespace net.obteren.util.macro.tokens
{
    public class WeekNumToken : FuncToken
    {
        [LineNumberTable(new byte[] { 159, 160, 105, 107, 107, 107, 108, 116, 116, 116, 107 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WeekNumToken()
            : base(1)
        {
            functionName = "WEEKNUM";
            functionFullName = "WEEKNUM(date)";
            functionDescription = "Returns the week number of a specific date.";
            numberOfArguments = Integer.valueOf(1);
            argumentName = new string[1] { "date" };
            argumentDescription = new string[1] { "is the date to extract the week number from." };
            argumentType = new string[1] { "number" };
            category = "Date & Time";
        }

        public override bool isUnary()
        {
            return false;
        }

        [LineNumberTable(new byte[] {
            159, 176, 120, 159, 27, 114, 99, 113, 104, 159,
            17, 103
        })]
        [Throws(new string[] { "net.obteren.env.EquationException" })]
        internal override object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
        {
            // The expected count comes from numberOfArguments, set to 1 in the constructor, so
            // this check follows the declared signature.
            if (tokens.size() != numberOfArguments.intValue())
                throw new EquationException("Invalid number of parameters for WeekNum() (need 1; found " + tokens.size() + ")", EquationException.WRONG_NUMBER_OF_PARAMETERS);
            object date = getToken(0).evalScalar(topNode, nodeStack, locale, properties);
            // Null and non-date values both throw, with the same codes that WEEKDAY uses.
            if (date == null)
                throw new EquationException("Passed in value was no data", 4);
            if (!(date is IxriZa))
                throw new EquationException("The passed in parameter needs to be a Date. Passed in value is a " + date.getClass().getName(), 1);
            // Only the week is returned, not the week-based year. So Monday 2019-12-30 yields 1,
            // because its week holds Thursday 2020-01-02, and Thursday 2020-12-31 yields 53.
            var date1 = (IxriZa)date;
            // Keeps the value's offset, as WEEKDAY does; ISO weeks start Monday and week 1 holds the
            // year's first Thursday, so 2021-01-01, a Friday, is week 53.
            return Integer.valueOf(date1.getZonedDateTime().get(IsoFields.WEEK_OF_WEEK_BASED_YEAR));
        }
    }
}
