/*
 * Implements the REGEXMATCH macro function. Its two arguments are evaluated as scalars in order
 * and turned into text. The second is compiled as a regular expression and searched for in the
 * first. The result is Boolean TRUE or FALSE, or the "#N/A" text when either value is null. The
 * constructor only sets the function's descriptive metadata; evalIn does the work and requires at
 * least two argument tokens.
 */
using java.util;
using java.util.regex;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
/**
 * Does a String match a regex.
 */
public class RegexMatchToken : FuncToken
{
    /** Set up. */
    public RegexMatchToken()
        : base(1)
    {
        this.functionName = "REGEXMATCH";
        this.functionFullName = "REGEXMATCH(text,text)";
        this.functionDescription = "Whether a piece of text matches a regular expression.";
        // Two arguments are declared, but evalIn only rejects fewer than two, so any extra
        // arguments are never evaluated.
        this.numberOfArguments = java.lang.Integer.valueOf(2);
        this.argumentName = new string[2]{"Text", "Text"};
        this.argumentDescription = new string[2]
                                      {
                                          "is the main text string",
                                          "is the regular expression text string."
                                      };
        this.argumentType = new string[2]{"text", "text"};

        this.category = "Text";
    }

    public
        override bool isUnary()
    {
            return (false);
        }

        internal override object evalIn(DataSourceNode n, DataSourceNode[] context, Locale locale,
                                    ReportProperties reportProperties)
    {
        if (tokens.size() < 2)
                throw new EquationException("Missing parameter for REGEXMATCH()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
            object scalar = getToken(0).evalScalar(n, context, locale, reportProperties);
            // A null argument yields the "#N/A" text instead of a Boolean.
            if (scalar == null)
                return "#N/A";
            // Values are converted with toString, so the number 12 is searched as the text "12".
            string text = java.lang.Object.instancehelper_toString(scalar);
            // The pattern is evaluated only after the text proved non-null, so a null text skips
            // this evaluation.
            scalar = getToken(1).evalScalar(n, context, locale, reportProperties);
            if (scalar == null)
                return "#N/A";
            string pattern = java.lang.Object.instancehelper_toString(scalar);
            // An invalid pattern throws PatternSyntaxException.
            Pattern compiledPattern = Pattern.compile(pattern);
            Matcher matcher = compiledPattern.matcher(java.lang.CharSequence.Cast(text));
            // find() matches anywhere in the text, so "b" matches "abc"; anchors are needed to
            // match the whole text.
            if (matcher.find())
                return java.lang.Boolean.TRUE;

            return java.lang.Boolean.FALSE;

        }
}
}
