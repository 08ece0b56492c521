/*
 * Defines the RANGE macro function, which evaluates every argument token in order into an object
 * array and unboxes that array through ObterenWrapper. It then re-parses leading String or Integer
 * values as macro expressions and returns the array.
 */
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
/**
 * Implements the Range(a, b, ....) function.
 */
public class RangeToken : FuncToken
{
    /** Set up. */
    public RangeToken()
        : base(1)
    {
        this.functionName = "RANGE";
        this.functionFullName = "RANGE(object1,object2,....)";
        this.functionDescription = "Returns an array of objects.";
        this.numberOfArguments = java.lang.Integer.valueOf(-255);
        this.argumentName = new string[1]{"Object"};
        this.argumentDescription = new string[1]{"is a Range holding one or more object data."};
        this.argumentType = new string[1]{"Object"};
        this.category = "Custom";
    }

    public
        override bool isUnary()
    {
            return (true);
        }

        /** Returns the array of evaluated objects */
    internal override object evalIn(DataSourceNode n, DataSourceNode[] context, Locale locale, ReportProperties reportProperties)
    {
        // With no argument tokens the result is an empty array.
        object[] values = new object[this.tokens.size()];
        int i = 0;
        while (i < values.Length)
        {
            values[i] = getToken(i).evalScalar(n, context, locale, reportProperties);
            i++;
        }
        ObterenWrapper.unbox(values);
        // Only the leading run of String or Integer values is re-parsed, and the loop stops at the
        // first other type. In ("A1", 2.5, "B1") only "A1" is re-evaluated.
        for (i = 0;
             i < values.Length && (values[i] is string || values[i] is java.lang.Integer);
             i++)
        {
            // The value's text is built into a new token by MacroEvaluator, and that token's
            // scalar result replaces the original entry in place.
            Token token = MacroEvaluator.createToken(java.lang.Object.instancehelper_toString(values[i]), true, false, reportProperties);
            values[i] = token.evalScalar(n, context, locale, reportProperties);
        }
        return values;
    }
}
}
