/*
 * Implements a case-insensitive SEARCH function that finds the first argument inside the second
 * and returns its 1-based position. It returns "#N/A" when either text is null, when the optional
 * start is not a number or is out of range, or when there is no match. Both text arguments are
 * flagged with setUseStringVal and then read through getStringToken. getStringToken takes the
 * stringVal of numeric literal tokens directly and evaluates any other token as a scalar. Matching
 * lower-cases both texts and searches the remainder after the start position, adding the skipped
 * count back to the match index.
 */
using System;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.number;
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace net.obteren.util.macro.tokens
{
    public class SearchToken : net.obteren.util.macro.tokens.FuncToken
    {
        [LineNumberTable(new byte[] { 159, 159, 105, 107, 107, 107, 108, 127, 5, 127, 5, 127, 5, 107 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SearchToken()
            : base(1)
        {
            functionName = "SEARCH";
            functionFullName = "SEARCH(text,text,number)";
            functionDescription = "SEARCH returns the number of the character at which a specific character or text string is first found, beginning with start_num(optional).";
            numberOfArguments = java.lang.Integer.valueOf(3);
            argumentName = new string[3] { "Text", "Text", "Number" };
            argumentDescription = new string[3]
            {
                "is the text string you want to find",
                "is the text in which you want to search for find first text.",
                "is number index to start searching from (optional)."
            };
            argumentType = new string[3] { "text", "text", "number" };
            category = "Text";
        }

        /// <summary>
        /// Long, Double and BigDecimal literal tokens yield their stored stringVal without
        /// evaluation. Every other token is evaluated with a newly constructed ReportProperties
        /// rather than the caller's. A null result stays null so the caller can answer "#N/A".
        /// </summary>
        [LineNumberTable(new byte[] { 34, 104, 108, 104, 108, 104, 108 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.obteren.env.EquationException" })]
        public static string getStringToken(net.obteren.util.macro.tokens.Token tok, net.obteren.datasource.DataSourceNode topNode, net.obteren.datasource.DataSourceNode[] nodeStack, java.util.Locale locale)
        {
            if (tok is net.obteren.util.macro.tokens.LongToken)
                return ((net.obteren.util.macro.tokens.LongToken) tok).stringVal;
            if (tok is net.obteren.util.macro.tokens.DoubleToken)
                return ((net.obteren.util.macro.tokens.DoubleToken) tok).stringVal;
            if (tok is net.obteren.util.macro.tokens.BigDecimalToken)
                return ((net.obteren.util.macro.tokens.BigDecimalToken) tok).stringVal;
            object val = tok.evalScalar(topNode, nodeStack, locale, new net.obteren.xmlreport.ReportProperties());
            return val == null ? null : java.lang.Object.instancehelper_toString(val);
        }

        public override bool isUnary()
        {
            return false;
        }

        [LineNumberTable(new byte[] { 159, 175, 110, 145, 166, 104, 135, 106, 99, 134, 135, 104, 135, 106, 99, 134, 135, 99, 113, 105, 104, 110, 105, 102, 105, 121, 102, 113, 134, 104, 156, 137, 146 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.obteren.env.EquationException" })]
        internal override object evalIn(net.obteren.datasource.DataSourceNode topNode, net.obteren.datasource.DataSourceNode[] nodeStack, java.util.Locale locale, net.obteren.xmlreport.ReportProperties reportProperties)
        {
            // Only a lower bound is checked: fewer than two arguments throws, so the start
            // argument is optional.
            if (tokens.size() < 2)
            {
                throw new net.obteren.env.EquationException("Missing parameter for SEARCH()", net.obteren.env.EquationException.WRONG_NUMBER_OF_PARAMETERS);
            }
            net.obteren.util.macro.tokens.Token token = getToken(0);
            // The flag is set on each token before getStringToken reads it, here and for the
            // second argument.
            token.setUseStringVal(true);
            string findText = getStringToken(token, topNode, nodeStack, locale);
            if (findText == null)
                return "#N/A";
            // Both texts are lower-cased with the default locale's rules, which makes the search
            // case-insensitive, so "B" is found in "abc".
            string findLower = java.lang.String.instancehelper_toLowerCase(findText);
            token = getToken(1);
            token.setUseStringVal(true);
            string withinText;
            if ((withinText = getStringToken(token, topNode, nodeStack, locale)) == null)
                return "#N/A";
            string withinLower = java.lang.String.instancehelper_toLowerCase(withinText);
            // Without a start argument, this offset of 1 turns the 0-based match index into a
            // 1-based position.
            int offset = 1;
            if (tokens.size() > 2)
            {
                net.obteren.util.macro.tokens.Token startToken = getToken(2);
                // evalScalar must give a Number here, so a text start such as "2" yields "#N/A".
                startToken.setUseStringVal(true);
                object startArg;
                if (!((startArg = startToken.evalScalar(topNode, nodeStack, locale, reportProperties)) is java.lang.Number))
                    return "#N/A";
                java.lang.Number start = (java.lang.Number) startArg;
                // The start must lie between 1 and the text length, otherwise #N/A is
                // returned.
                if (start.intValue() <= 0 || start.intValue() > withinLower.Length)
                    return "#N/A";
                // This skips `start`-1 characters. After the increment the offset is start, so a
                // match at index k of the remainder reports k+start. With start 2 and a match at
                // 0, the result is 2.
                withinLower = withinLower.Substring(offset = start.intValue() - 1);
                ++offset;
            }
            // The lower-cased search text is compiled as a literal pattern, so its characters match as written.
            java.util.regex.Matcher matcher = java.util.regex.Pattern.compile(findLower, java.util.regex.Pattern.LITERAL).matcher(java.lang.CharSequence.Cast(withinLower));
            // find() reports only the first match. An empty search text matches at index 0, so the
            // result is the offset itself: 1, or the start when one is given. For example, "b" in
            // "abc" matches at index 1 and returns 2.
            return !matcher.find() ? "#N/A" : java.lang.Integer.valueOf(matcher.start() + offset);
        }
    }
}
