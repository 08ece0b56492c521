/*
 * Defines the RANGEARRAY macro function, which builds an array that steps from a start value to an
 * end value, including the end. evalIn evaluates the optional step first, then the start and end,
 * and chooses a path from their runtime types. Whole numbers give a Long array, other numbers give
 * a Double array, and dates give an IxriZa array advanced in days, weeks, months, quarters or
 * years; plain Date values are first wrapped in IxriZa. A non-positive step is rejected only when
 * the range would not be empty, and mixed or other types raise an error.
 */
using java.time;
using java.time.chrono;
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.datetime;
using net.obteren.util.number;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
/**
 * Implements the RangeArray(start, end, [step], [unit]) function.
 */
public class RangeArrayToken : FuncToken
{
    /** Set up. */
    public RangeArrayToken()
        : base(1)
    {
        this.functionName = "RANGEARRAY";
        this.functionFullName = "RANGEARRAY(start,end,[step],[unit])";
        this.functionDescription = "Returns an array of objects defined by the passed in range.";
        // evalIn itself checks that there are between two and four argument tokens.
        this.numberOfArguments = java.lang.Integer.valueOf(-255);
        this.argumentName = new string[4]
                                {
                                    "Object", "Object", "Object", "text"
                                };
        this.argumentDescription = new string[4]
                                       {
                                           "The start of the range to create. Number or date.",
                                           "The end of the range to create. Number or date.",
                                           "The step between start and end (default 1).",
                                           "days, weeks, months, quarters, years"
                                       };
        this.argumentType = new string[4]{"Object", "Object", "Object", "text"};
        this.category = "Custom";
        // The result is an array of values rather than a single scalar.
        this.returnsArray = true;
    }

    public
        override bool isUnary()
    {
            return (true);
        }

        /** Returns an array of the values from start to end */
    internal override object evalIn(DataSourceNode n, DataSourceNode[] context, Locale locale, ReportProperties reportProperties)
    {
        if (this.tokens.size() < 2 || 4 < this.tokens.size())
                throw new EquationException("Missing parameter for RangeArray()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
        // The default step of 1 is used when the third argument is omitted, and the same step
        // value is reused as the date amount further down.
        java.lang.Number step = java.lang.Integer.valueOf(1);
        if (this.tokens.size() > 2)
        {
            // The step is evaluated before the start and end values, so a non-numeric step fails
            // before either bound is evaluated.
            object stepValue = getToken(2).evalScalar(n, context, locale, reportProperties);
            if (!(stepValue is java.lang.Number))
                    throw new EquationException("the step parameter must be a number.", EquationException.INVALID_PARAMETER_TYPE);
            step = (java.lang.Number) stepValue;
        }

        object startValue = getToken(0).evalScalar(n, context, locale, reportProperties);
        object endValue = getToken(1).evalScalar(n, context, locale, reportProperties);
        if (startValue is java.lang.Number && endValue is java.lang.Number)
        {
            java.lang.Number startNumber = (java.lang.Number) startValue;
            java.lang.Number endNumber = (java.lang.Number) endValue;
            // Two whole numbers with a whole step give a Long array; any fractional bound or step
            // switches to the Double path below.
            if (NumberUtils.isWhole(startNumber) && NumberUtils.isWhole(endNumber) && NumberUtils.isWhole(step))
            {
                // The step is whole here, so converting it to long keeps its value.
                long longStep = step.longValue();
                // A non-positive step fails only when start is at most end. With start above end
                // the loop never runs and an empty array comes back, so RANGEARRAY(5,1,0) returns
                // an empty Long array.
                if (longStep <= 0L && startNumber.longValue() <= endNumber.longValue())
                    throw new EquationException("the step parameter must be greater than zero.", 2);
                ArrayList arrayList = new ArrayList();
                // The end is inclusive whenever a step lands on it: start 1, end 7, step 3 yields
                // 1, 4, 7, because the next value, 10, exceeds 7.
                for (long j = startNumber.longValue(); j <= endNumber.longValue(); j += longStep)
                    arrayList.add(java.lang.Long.valueOf(j));
                return arrayList.toArray(new java.lang.Long[arrayList.size()]);
            }
            // This path is reached when any of start, end or step has a fraction; for example,
            // start 0, end 1, step 0.25 yields 0.0, 0.25, 0.5, 0.75, 1.0.
            double doubleStep = step.doubleValue();
            // The negated comparison also treats a NaN step as not positive.
            if (!(doubleStep > 0.0) && startNumber.doubleValue() <= endNumber.doubleValue())
                throw new EquationException("the step parameter must be greater than zero.", 2);
            ArrayList arrayList1 = new ArrayList();
            for (double value = startNumber.doubleValue(); value <= endNumber.doubleValue(); value += doubleStep)
                arrayList1.add(java.lang.Double.valueOf(value));
            return arrayList1.toArray(new java.lang.Double[arrayList1.size()]);
        }
        // Plain Dates are wrapped so they share the IxriZa path below.
        if (startValue is Date && endValue is Date)
        {
            TRAP.trap();
            startValue = new IxriZa((Date) startValue);
            endValue = new IxriZa((Date) endValue);
        }
        if (startValue is IxriZa && endValue is IxriZa)
        {
            IxriZa start = (IxriZa) startValue;
            IxriZa end = (IxriZa) endValue;
            // The unit defaults to days when the fourth argument is absent.
            string str = "days";
            if (this.tokens.size() >= 4)
            {
                object units = getToken(3).evalScalar(n, context, locale, reportProperties);
                if (!(units is string))
                            throw new EquationException("the units parameter must be a string.", EquationException.INVALID_PARAMETER_TYPE);
                        str = (string) units;
            }
            ArrayList arrayList = new ArrayList();
            ZonedDateTime current = start.getZonedDateTime();
            ZonedDateTime last = end.getZonedDateTime();
            // intValue truncates the step, so a fractional step such as 1.5 advances dates by 1
            // unit.
            int amount = step.intValue();
            if (amount <= 0 && current.compareTo(last) <= 0)
                throw new EquationException("the step parameter must be greater than zero.", 2);
            // Each pass adds the current date and then advances from it. Month-based steps follow
            // java.time clamping, so a start on day 31 lands on the last day of a shorter month,
            // and later steps continue from that clamped day.
            while (current.compareTo(last) <= 0)
            {
                arrayList.add(new IxriZa(current));
                // Unit names are compared case-sensitively, so "Days" throws. An unknown unit
                // throws on the first pass, after one element has been added, but it goes
                // unnoticed when start is after end because the loop body never runs.
                if ("days".Equals(str))
                            current = current.plusDays(amount);
                        else if ("weeks".Equals(str))
                            current = current.plusDays(amount * 7);
                else if ("months".Equals(str))
                    current = current.plusMonths(amount);
                else if ("quarters".Equals(str))
                    current = current.plusMonths(amount * 3);
                else if ("years".Equals(str))
                    current = current.plusYears(amount);
                else
                    throw new EquationException(
                              "the units parameter must be the value days, weeks, months, quarters, or years.", 2);
                    }
                    return arrayList.toArray(new IxriZa[arrayList.size()]);
        }
        // This is reached when the bounds differ in kind, such as a number start with a date end,
        // or when either bound is another type, such as a string.
        throw new EquationException("start & end parameters must both be numbers or both be dates.", EquationException.INVALID_PARAMETER_TYPE);
    }
}
}
