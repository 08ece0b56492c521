/*
 * Defines the RIGHT macro function, which returns the last characters of a text. evalIn reads the
 * text as a string value and takes the character count from an optional second argument,
 * defaulting to 1. A count above the length is clamped to the whole text. The result is "#N/A" for
 * a null text, a count that is missing or not a number, or a negative count.
 */
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
/**
 * Implements the Right(num) function.
 */
public class RightToken : FuncToken
{
    /** Set up. */
    public RightToken()
        : base(1)
    {
        this.functionName = "RIGHT";
        this.functionFullName = "RIGHT(text,num_chars)";
        this.functionDescription = "Returns the characters from the right of a text string, given a length.";
        // evalIn also accepts a single argument and then uses a count of 1.
        this.numberOfArguments = java.lang.Integer.valueOf(2);

        this.argumentName = new string[2]{"Text", "Num_chars"};
        this.argumentDescription = new string[2]
                                       {
                                           "is the text string from which you want to extract characters.",
                                           "specifies how many characters to return from the right of Text."
                                       };
        this.argumentType = new string[2]{"text", "number"};
        this.category = "Text";
    }

    public
        override bool isUnary()
    {
            return (false);
        }

        /** Returns the given number of characters from the right of the text. */
    internal override object evalIn(DataSourceNode n, DataSourceNode[] context, Locale locale, ReportProperties reportProperties)
    {
        // Only an empty argument list throws here.
        if (this.tokens.size() == 0)
                throw new EquationException("Missing parameter for RIGHT()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
            Token token = getToken(0);
            token.setUseStringVal(true);
            object value = token.evalScalar(n, context, locale, reportProperties);
            if (value == null)
                return "#N/A";
            string s = java.lang.Object.instancehelper_toString(value);
            int count = 1;
            if (this.tokens.size() == 2)
            {
                token = getToken(1);
                token.setUseStringVal(true);
                object countValue = token.evalScalar(n, context, locale, reportProperties);
                // A count that does not evaluate to a Number gives "#N/A" rather than an
                // exception.
                if (countValue == null || !(countValue is java.lang.Number))
                    return "#N/A";
                java.lang.Number number = (java.lang.Number) countValue;
                // intValue truncates a fractional count, so 2.9 becomes 2.
                count = number.intValue();
            }
            // With "report", which is 6 characters long, a count of 10 is clamped to 6 and returns
            // the whole text. A count of 2 returns "rt", and a count of 0 returns an empty string.
            if (count > java.lang.String.instancehelper_length(s))
                count = java.lang.String.instancehelper_length(s);
            else if (count < 0)
                return "#N/A";
            // The substring runs from length minus count to the end of the text.
            return java.lang.String.instancehelper_substring(s, java.lang.String.instancehelper_length(s) - count);
        }
}
}
