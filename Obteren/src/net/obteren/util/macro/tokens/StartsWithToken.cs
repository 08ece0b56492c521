/*
 * Evaluates the StartsWith formula function, which tells whether the text of the first argument
 * begins with the text of the second. evalIn evaluates the arguments in order and returns #N/A as
 * soon as either one is null. It turns both into strings with toString and compares them with a
 * case-sensitive prefix test. Apart from #N/A, the result is the Boolean TRUE or FALSE constant,
 * and a missing argument throws an EquationException.
 */
using System;
using net.obteren.datasource;
using net.obteren.env;
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace net.obteren.util.macro.tokens
{
    /// <summary>
    /// StartsWith(text, prefix) formula function. Returns Boolean TRUE or FALSE.
    /// </summary>
    public class StartsWithToken : FuncToken
    {
        [LineNumberTable(new byte[] { 159, 165, 105, 107, 107, 107, 108, 124, 124, 124, 107 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StartsWithToken()
            : base(1)
        {
            functionName = "StartsWith";
            functionFullName = "StartsWith(within_text,initial_text)";
            functionDescription = "Returns whether one text string starts with another text string.";
            numberOfArguments = java.lang.Integer.valueOf(2);
            argumentName = new string[2] { "Within_text", "Initial_text" };
            argumentDescription = new string[2]
            {
                "is the full text that is checked.",
                "is the text you verify is at the start."
            };
            argumentType = new string[2] { "text", "text" };
            category = "Text";
        }

        public override bool isUnary()
        {
            return false;
        }

        [LineNumberTable(new byte[] { 159, 181, 109, 145, 114, 99, 102, 135, 114, 99, 102, 135 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.obteren.env.EquationException" })]
        internal override object evalIn(net.obteren.datasource.DataSourceNode topNode, net.obteren.datasource.DataSourceNode[] nodeStack, java.util.Locale locale, net.obteren.xmlreport.ReportProperties reportProperties)
        {
            // Only the first two arguments are used, and any further ones are ignored.
            if (tokens.size() < 2)
            {
                throw new net.obteren.env.EquationException("Missing parameter for StartsWith()", net.obteren.env.EquationException.WRONG_NUMBER_OF_PARAMETERS);
            }
            object withinValue = getToken(0).evalScalar(topNode, nodeStack, locale, reportProperties);
            // A null argument gives #N/A.
            if (withinValue == null)
                return "#N/A";
            // Both values are compared as their text forms, so numbers are matched as strings.
            string withinText = java.lang.Object.instancehelper_toString(withinValue);
            // The second argument is evaluated only after the first has proved non-null, so a null
            // first argument returns #N/A without evaluating it.
            object startValue = getToken(1).evalScalar(topNode, nodeStack, locale, reportProperties);
            if (startValue == null)
                return "#N/A";
            // Error strings from either argument are not checked for separately. They are compared
            // as ordinary text, so a first argument of "#N/A" with the prefix "#N" gives TRUE.
            string startText = java.lang.Object.instancehelper_toString(startValue);
            // The comparison is case-sensitive, unlike SEARCH. An empty prefix always gives TRUE.
            return !java.lang.String.instancehelper_startsWith(withinText, startText) ? java.lang.Boolean.FALSE : java.lang.Boolean.TRUE;
        }
    }
}
