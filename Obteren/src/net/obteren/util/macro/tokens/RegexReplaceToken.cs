/*
 * Implements REGEXREPLACE. The text, pattern and replacement arguments are evaluated in that order
 * as scalars and converted to strings, and every match of the compiled pattern in the text is then
 * replaced. The result is the replaced text, the unchanged input when nothing matches, or "#N/A"
 * if any argument is null. evalIn only requires at least three argument tokens, and a fourth or
 * later one is never evaluated.
 */
using java.util;
using java.util.regex;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
/**
 * Replaces a String match a regex.
 */
public class RegexReplaceToken : FuncToken
{
    /** Set up. */
    public RegexReplaceToken()
        : base(1)
    {
        this.functionName = "REGEXREPLACE";
        this.functionFullName = "REGEXREPLACE(text,text,text)";
        this.functionDescription =
            "Replaces part of a text string with a different text string using regular expression.";
        this.numberOfArguments = java.lang.Integer.valueOf(3);
        this.argumentName = new string[3]{"Text", "Text", "Text"};
        this.argumentDescription = new string[3]
                                      {
                                          "is the main text string",
                                          "is the regular expression text string.", "Replacing text string."
                                      };
        this.argumentType = new string[3]{"text", "text", "text"};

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
        if (this.tokens.size() < 3)
                throw new EquationException("Missing parameter for REGEXREPLACE()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
            object arg = getToken(0).evalScalar(n, context, locale, reportProperties);
            // Any null argument yields "#N/A" before the pattern is compiled.
            if (arg == null)
                return "#N/A";
            string input = java.lang.Object.instancehelper_toString(arg);
            arg = getToken(1).evalScalar(n, context, locale, reportProperties);
            if (arg == null)
                return "#N/A";
            string pattern = java.lang.Object.instancehelper_toString(arg);
            arg = getToken(2).evalScalar(n, context, locale, reportProperties);
            if (arg == null)
                return "#N/A";
            // The replacement is not quoted, so it follows Java replacement syntax: $1 inserts
            // group 1, and a lone $ or a trailing backslash throws. REPLACE quotes its replacement
            // instead.
            string replacement = java.lang.Object.instancehelper_toString(arg);
            // An invalid pattern throws PatternSyntaxException.
            Pattern compiledPattern = Pattern.compile(pattern);
            Matcher matcher = compiledPattern.matcher(java.lang.CharSequence.Cast(input));
            // find() only decides whether to replace at all. replaceAll resets the matcher and
            // scans from the start, so the first match is replaced too. Example: "a1b22" with
            // pattern \d+ and replacement # gives "a#b#".
            if (matcher.find())
                return matcher.replaceAll(replacement);
            // With no match the input text is returned as-is.
            return input;
        }
}
}
