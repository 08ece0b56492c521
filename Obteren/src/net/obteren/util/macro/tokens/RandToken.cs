/*
 * Defines the RAND macro function, which takes no arguments and returns an evenly distributed
 * random number in the range [0, 1). The constructor fills in the function's descriptive metadata.
 * evalIn rejects any argument tokens, draws a value from Math.random, and converts it through
 * NumberUtils according to the report's use.decimal setting.
 */
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.number;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
/**
 * Implements the Rand() function.
 */
public class RandToken : FuncToken
{
    /** Set up. */
    public RandToken() : base(1)
    {
        this.functionName = "RAND";
        this.functionFullName = "RAND";
        this.functionDescription = "Returns an evenly distributed random real number greater than or equal to 0 and less than 1.";
        // Zero arguments; evalIn throws if any argument token is present at evaluation time.
        this.numberOfArguments = java.lang.Integer.valueOf(0);
        this.argumentName = new string[0];
        this.argumentDescription = new string[0];
        this.argumentType = new string[0];
        this.category = "Math & Trig";
    }

    /** Since it can never need params it is both */
    public override bool isUnary()
    {
            return (true);
        }

    /** Returns a random number */
    internal override object evalIn(DataSourceNode n, DataSourceNode[] context, Locale locale, ReportProperties reportProperties)
    {
        if (this.tokens.size() != 0)
                throw new EquationException("Missing parameter for Rand()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
            // The report property use.decimal is passed to NumberUtils.valueOf along with the
            // double, and that flag chooses the numeric form of the result.
            return NumberUtils.valueOf(java.lang.Double.valueOf(java.lang.Math.random()), reportProperties.getBoolean("use.decimal"));
    }
}

}
