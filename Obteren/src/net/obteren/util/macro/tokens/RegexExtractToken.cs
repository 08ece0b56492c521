/*
 * Defines the REGEXEXTRACT macro function, which finds every match of a java.util.regex pattern in
 * a text. Both arguments are evaluated and turned into strings, and a null in either gives "#N/A".
 * The pattern is compiled on every call and the matches are collected in order. The result shape
 * depends on the number of matches: an empty string for none, the single string for one, and an
 * object array for more.
 */
using java.util;
using java.util.regex;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
/**
 * Extracts substring(s) that match a regex.
 */
public class RegexExtractToken : FuncToken
{
    /** Set up. */
    public RegexExtractToken()
        : base(1)
    {
        this.functionName = "REGEXEXTRACT";
        this.functionFullName = "REGEXEXTRACT(text,text)";
        this.functionDescription = "Extracts matching substrings according to a regular expression.";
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
        // Only fewer than two arguments are rejected; any tokens after the second are never
        // evaluated.
        if (this.tokens.size() < 2)
                throw new EquationException("Missing parameter for REGEXEXTRACT()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
            object arg = getToken(0).evalScalar(n, context, locale, reportProperties);
            if (arg == null)
                return "#N/A";
            string text = java.lang.Object.instancehelper_toString(arg);
            arg = getToken(1).evalScalar(n, context, locale, reportProperties);
            if (arg == null)
                return "#N/A";
            string pattern = java.lang.Object.instancehelper_toString(arg);
            // The second argument is a full regular expression, so a malformed pattern makes
            // Pattern.compile throw PatternSyntaxException.
            Pattern compiledPattern = Pattern.compile(pattern);
            Matcher matcher = compiledPattern.matcher(java.lang.CharSequence.Cast(text));
            ArrayList arrayList = new ArrayList();
            // Each find resumes after the previous match, so matches never overlap; for example,
            // pattern \d+ on "a12b3" collects "12" and then "3".
            while (matcher.find())
                ((java.util.List) arrayList).add(matcher.group());
            if (((java.util.List) arrayList).size() == 0)
                return "";
            // Callers get a plain string for one match but an array for two or more, so the result
            // type depends on the data.
            if (((java.util.List) arrayList).size() == 1)
                return ((java.util.List) arrayList).get(0);
            return ((java.util.List) arrayList).toArray();
        }
}
}
