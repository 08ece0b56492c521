/*
 * Defines the REPLACE macro function, which replaces every literal occurrence of a search text
 * within a text. evalIn requires exactly four arguments, evaluates each with string values
 * enabled, and returns "#N/A" at the first null. It then compiles the pattern with
 * Pattern.LITERAL, adding CASE_INSENSITIVE when the fourth argument reads as true. The replacement
 * is quoted so that it is inserted exactly as written.
 */
using java.util;
using java.util.regex;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
/**
 * Replaces each literal occurrence of a pattern in a String.
 */
public class ReplaceToken : FuncToken
{
    /** Set up. */
    public ReplaceToken()
        : base(1)
    {
        this.functionName = "REPLACE";
        this.functionFullName = this.functionName + "(text, pattern, replacement, ignoreCase)";
        this.functionDescription = "Replaces each substring of the text with the replacement.";
        this.argumentName = new string[4]
                                {"Text", "Pattern", "Replacement", "IgnoreCase"};
        this.argumentDescription = new string[4]
                                       {
                                           "the text to search within", "the text to search for",
                                           "the text to replace with", "ignore pattern case while searching"
                                       };
        this.argumentType = new string[4]{"text", "text", "text", "boolean"};

        // The required count is tied to the number of argument names, so adding a name also raises
        // the count that evalIn demands.
        this.numberOfArguments =
            java.lang.Integer.valueOf(this.argumentName.Length);
        this.category = "Text";
    }

        internal override object evalIn(DataSourceNode n, DataSourceNode[] context, Locale locale,
                                    ReportProperties reportProperties)
    {
        int argCount = getTokenCount();
        // Exactly four tokens are required, and there is no default for ignoreCase.
        if (argCount != this.numberOfArguments.intValue())
                throw new EquationException("Missing parameter for " + this.functionName + "()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
            ArrayList arrayList = new ArrayList(argCount);
            for (int index = 0; index < argCount; ++index)
            {
                Token token = getToken(index);
                token.setUseStringVal(true);
                object scalar = token.evalScalar(n, context, locale, reportProperties);
                if (scalar == null)
                    return "#N/A";
                arrayList.add(index, scalar);
            }
            string text = java.lang.Object.instancehelper_toString(arrayList.get(0));
            string pattern = java.lang.Object.instancehelper_toString(arrayList.get(1));
            string replacement = java.lang.Object.instancehelper_toString(arrayList.get(2));
            // parseBoolean is true only for the text "true", in any letter case; anything else,
            // such as "yes" or "1", keeps the search case-sensitive.
            bool ignoreCase = java.lang.Boolean.parseBoolean(java.lang.Object.instancehelper_toString(arrayList.get(3)));
            // LITERAL makes regex metacharacters in the pattern plain text, so "a.b" matches only
            // "a.b" and not "axb".
            int flags = Pattern.LITERAL;
            flags |= ignoreCase ? Pattern.CASE_INSENSITIVE : 0;
            Pattern regex = Pattern.compile(pattern, flags);
            // quoteReplacement escapes $ and \ so a replacement like "$1" is inserted literally
            // rather than read as a group reference. An empty pattern matches at every position,
            // so replacing "" with "-" in "ab" gives "-a-b-".
            string transformedString = regex.matcher(java.lang.CharSequence.Cast(text)).replaceAll(Matcher.quoteReplacement(replacement));
            return transformedString;
        }
}
}
