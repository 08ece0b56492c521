/*
 * Implements WEEKDAY(date). evalIn requires exactly one argument and evaluates it as a scalar. It
 * rejects null and any value that is not an IxriZa with EquationException. It returns the
 * day-of-week number as a java Integer.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.extensions;
using java.lang;
using java.time;
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.datetime;
using net.obteren.xmlreport;


namespace net.obteren.util.macro.tokens
{
    public class WeekDayToken : FuncToken
    {
        [LineNumberTable(new byte[] { 159, 158, 105, 107, 107, 107, 108, 116, 116, 116, 107 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WeekDayToken()
            : base(1)
        {
            functionName = "WEEKDAY";
            functionFullName = "WEEKDAY(date)";
            functionDescription = "Returns a Variant (Integer) containing a whole number representing the day of the week.";
            numberOfArguments = Integer.valueOf(1);
            argumentName = new string[1] { "date" };
            argumentDescription = new string[1] { "is the date to extract the weekday from." };
            argumentType = new string[1] { "number" };
            category = "Date & Time";
        }

        public override bool isUnary()
        {
            return false;
        }

        [Throws(new string[] { "net.obteren.env.EquationException" })]
        [LineNumberTable(new byte[]
        {
            159, 174, 110, 159, 27, 114, 99, 113, 104, 159,
            17, 103
        })]
        internal override object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
        {
            // Exactly one child token is required, so zero arguments and several arguments both
            // raise WRONG_NUMBER_OF_PARAMETERS.
            if (tokens.size() != 1)
                throw new EquationException("Invalid number of parameters for Day() (need 1; found " + tokens.size() + ")", EquationException.WRONG_NUMBER_OF_PARAMETERS);
            object parameter = getToken(0).evalScalar(topNode, nodeStack, locale, properties);
            // A missing value is an error here, unlike VALUE(), which returns "#N/A".
            if (parameter == null)
                throw new EquationException("Passed in value was no data", 4);
            // Only IxriZa is accepted; numbers or text dates are not converted.
            if (!(parameter is IxriZa))
                throw new EquationException("The passed in parameter needs to be a Date. Passed in value is a " + parameter.getClass().getName(), 1);
            var ixriZa = (IxriZa)parameter;
            // The day is taken from the value's OffsetDateTime and numbered ISO style from Monday
            // 1 to Sunday 7, so Friday 2021-01-01 gives 5 and any Sunday gives 7.
            return Integer.valueOf(ixriZa.getOffsetDateTime().getDayOfWeek().getValue());
        }
    }
}
