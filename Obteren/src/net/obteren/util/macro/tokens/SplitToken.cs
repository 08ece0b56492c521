/*
 * Implements SPLIT, which returns a string array (returnsArray is set) built from its first
 * argument. evalIn reads the optional trim flag first and then the text. An ArrayList argument is
 * checked to hold only strings and is returned as an array unchanged. A string is split on any
 * single character of the second argument through a regex alternation, and with trim on the pieces
 * are trimmed and the empty ones dropped. Wrong argument counts or types throw EquationException
 * instead of returning error strings.
 */
using System;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace net.obteren.util.macro.tokens
{
    public class SplitToken : net.obteren.util.macro.tokens.FuncToken
    {
        [LineNumberTable(new byte[] { 159, 160, 105, 107, 107, 107, 108, 127, 5, 191, 5, 127, 5, 107, 103 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SplitToken()
            : base(1)
        {
            functionName = "SPLIT";
            functionFullName = "SPLIT(StringToSplit, SplitCharacters, [trim])";
            functionDescription = "Returns an array of strings that has been split up from the passed in string splitting on any character in the split characters.";
            numberOfArguments = java.lang.Integer.valueOf(3);
            argumentName = new string[3] { "StringToSplit", "SplitCharacters", "[trim]" };
            argumentDescription = new string[3]
            {
                "The string to split up.",
                "Any character in this string is a split character.",
                "A string of \"true\" or a boolean of true, the returned strings will be trimmed."
            };
            argumentType = new string[3] { "String", "String", "Object" };
            category = "Text";
            returnsArray = true;
        }

        public override bool isUnary()
        {
            return true;
        }

        [LineNumberTable(new byte[] { 159, 180, 124, 145, 98, 113, 114, 104, 113, 109, 103, 109, 113, 104, 142, 191, 27, 114, 136, 103, 122, 105, 113, 162, 143, 104, 127, 27, 136, 115, 105, 127, 28, 105, 105, 149, 103, 110, 61, 136, 113, 113, 99, 163, 103, 121, 105, 105, 234, 61, 232, 70 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.obteren.env.EquationException" })]
        internal override object evalIn(net.obteren.datasource.DataSourceNode topNode, net.obteren.datasource.DataSourceNode[] nodeStack, java.util.Locale locale, net.obteren.xmlreport.ReportProperties reportProperties)
        {
            // Two or three arguments are accepted, and any other count throws.
            if (tokens.size() < 2 || 3 < tokens.size())
            {
                throw new net.obteren.env.EquationException("Missing parameter for Split()", net.obteren.env.EquationException.WRONG_NUMBER_OF_PARAMETERS);
            }
            // flags is 1 when trimming is requested and 0 otherwise.
            int flags = 0;
            object trimArg;
            if (tokens.size() > 2)
            {
                // The trim argument is evaluated before the text and the split characters, so its
                // type error is the first one reported.
                trimArg = getToken(2).evalScalar(topNode, nodeStack, locale, reportProperties);
                if (trimArg is string)
                {
                    // Case and surrounding spaces are ignored, so " TRUE " turns trimming on and
                    // "False" leaves it off; any other string throws.
                    switch (java.lang.String.instancehelper_trim(java.lang.String.instancehelper_toLowerCase((string) trimArg)))
                    {
                        case "true":
                            flags = 1;
                            break;
                        case "false":
                            break;
                        default:
                            throw new net.obteren.env.EquationException("the trim parameter must be \"true\" or \"false\".", 2);
                    }
                }
                else if (trimArg is java.lang.Boolean)
                {
                    flags = ((java.lang.Boolean) trimArg).booleanValue() ? 1 : 0;
                }
                else
                {
                    throw new net.obteren.env.EquationException("the trim parameter (type: " + java.lang.Object.instancehelper_getClass(trimArg).getName() + ") must be a boolean or the string \"true\" or \"false\".", net.obteren.env.EquationException.INVALID_PARAMETER_TYPE);
                }
            }
            object toSplit;
            if ((toSplit = getToken(0).evalScalar(topNode, nodeStack, locale, reportProperties)) is java.util.ArrayList)
            {
                // An array input is not split again. Its elements must all be strings, and they
                // come back as a string array without the trim flag being applied.
                java.util.ArrayList arrayList = (java.util.ArrayList) toSplit;
                java.util.Iterator iterator = arrayList.iterator();
                while (iterator.hasNext())
                {
                    object current = iterator.next();
                    if (!(current is string))
                    {
                        throw new net.obteren.env.EquationException("the StringToSplit parameter must be an array of strings.", net.obteren.env.EquationException.INVALID_PARAMETER_TYPE);
                    }
                }
                return arrayList.toArray(new string[0]);
            }
            object splitCharsArg;
            string textToSplit;
            if (!(toSplit is string))
            {
                throw new net.obteren.env.EquationException("the StringToSplit parameter (type: " + java.lang.Object.instancehelper_getClass(toSplit).getName() + ") must be of type string.", net.obteren.env.EquationException.INVALID_PARAMETER_TYPE);
            }
            textToSplit = (string) toSplit;
            if (!((splitCharsArg = getToken(1).evalScalar(topNode, nodeStack, locale, reportProperties)) is string))
            {
                throw new net.obteren.env.EquationException("the SplitCharacters parameter (type: " + java.lang.Object.instancehelper_getClass(splitCharsArg).getName() + ") must be of type string.", net.obteren.env.EquationException.INVALID_PARAMETER_TYPE);
            }
            string splitChars = (string) splitCharsArg;
            // An empty set of split characters returns the whole text as the single element,
            // untrimmed.
            if (java.lang.String.instancehelper_length(splitChars) == 0)
                return new string[1] { textToSplit };
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
            // Each split character goes through StringUtils.escapeRegEx and is followed by '|', so
            // ",;" becomes an alternation with one branch per character.
            for (int index = 0; index < java.lang.String.instancehelper_length(splitChars); ++index)
            {
                stringBuilder.append(StringUtils.escapeRegEx(java.lang.String.instancehelper_charAt(splitChars, index))).append('|');
            }
            // Removes the '|' left after the last character, which exists because splitChars is
            // known to be non-empty here.
            stringBuilder.deleteCharAt(stringBuilder.length() - 1);
            // A limit of -1 keeps trailing empty strings, so "a,b;;c," split on ",;" gives "a",
            // "b", "", "c", "".
            string[] pieces = java.lang.String.instancehelper_split(textToSplit, stringBuilder.toString(), -1);
            if (flags == 0)
                return pieces;
            java.util.ArrayList trimmedPieces = new java.util.ArrayList();
            int length = pieces.Length;
            // Each piece is trimmed and dropped if nothing is left, so the example above becomes
            // "a", "b", "c".
            for (int index = 0; index < length; ++index)
            {
                string piece = java.lang.String.instancehelper_trim(pieces[index]);
                if (java.lang.String.instancehelper_length(piece) != 0)
                    ((java.util.List) trimmedPieces).add(piece);
            }
            // An empty text splits into one empty piece, which trimming removes, so the result is
            // then an empty array.
            return ((java.util.List) trimmedPieces).toArray(new string[0]);
        }
    }
}
