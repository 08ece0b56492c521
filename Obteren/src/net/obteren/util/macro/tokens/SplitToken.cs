using System;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace net.obteren.util.macro.tokens
{
    /// <summary>
    /// SPLIT(text, chars, [trim]) formula function. Splits on any single character in `chars` and
    /// returns a string array.
    /// </summary>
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
            // Fewer than two or more than three arguments throw.
            if (tokens.size() < 2 || 3 < tokens.size())
            {
                string obj = "Missing parameter for Split()";
                int num = 1;
                throw new net.obteren.env.EquationException(obj, num);
            }
            // Set to 1 when the trim option is on, and left at 0 otherwise.
            int flags = 0;
            object obj1;
            if (tokens.size() > 2)
            {
                obj1 = getToken(2).evalScalar(topNode, nodeStack, locale, reportProperties);
                if (obj1 is string)
                {
                    // The text option ignores case and surrounding spaces, so " TRUE " enables
                    // trimming. Any value other than true or false throws.
                    switch (java.lang.String.instancehelper_trim(java.lang.String.instancehelper_toLowerCase((string) obj1)))
                    {
                        case "true":
                            flags = 1;
                            break;
                        case "false":
                            break;
                        default:
                            string obj2 = "the trim parameter must be \"true\" or \"false\".";
                            int num = 2;
                            throw new net.obteren.env.EquationException(obj2, num);
                    }
                }
                else if (obj1 is java.lang.Boolean)
                {
                    flags = ((java.lang.Boolean) obj1).booleanValue() ? 1 : 0;
                }
                else
                {
                    string obj3 = "the trim parameter (type: " + java.lang.Object.instancehelper_getClass(obj1).getName() + ") must be a boolean or the string \"true\" or \"false\".";
                    int num = 2;
                    throw new net.obteren.env.EquationException(obj3, num);
                }
            }
            object obj4;
            // An array input is returned as a string array without splitting or trimming, but only
            // when every element is a string.
            if ((obj4 = getToken(0).evalScalar(topNode, nodeStack, locale, reportProperties)) is java.util.ArrayList)
            {
                java.util.ArrayList arrayList = (java.util.ArrayList) obj4;
                java.util.Iterator iterator = arrayList.iterator();
                while (iterator.hasNext())
                {
                    object current = iterator.next();
                    if (!(current is string))
                    {
                        string obj5 = "the StringToSplit parameter must be an array of strings.";
                        int num = 2;
                        throw new net.obteren.env.EquationException(obj5, num);
                    }
                }
                return arrayList.toArray(new string[0]);
            }
            object obj6;
            string str1;
            if (!(obj4 is string))
            {
                string obj5 = "the StringToSplit parameter (type: " + java.lang.Object.instancehelper_getClass(obj4).getName() + ") must be of type string.";
                int num = 2;
                throw new net.obteren.env.EquationException(obj5, num);
            }
            str1 = (string) obj4;
            if (!((obj6 = getToken(1).evalScalar(topNode, nodeStack, locale, reportProperties)) is string))
            {
                string obj5 = "the SplitCharacters parameter (type: " + java.lang.Object.instancehelper_getClass(obj6).getName() + ") must be of type string.";
                int num = 2;
                throw new net.obteren.env.EquationException(obj5, num);
            }
            string str2 = (string) obj6;
            // Empty split characters return the whole input as a one-element array.
            if (java.lang.String.instancehelper_length(str2) == 0)
                return new string[1] { str1 };
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
            for (int index = 0; index < java.lang.String.instancehelper_length(str2); ++index)
            {
                // Each character is escaped and joined with '|', so ",;" becomes an alternation
                // matching either character.
                stringBuilder.append(StringUtils.escapeRegEx(java.lang.String.instancehelper_charAt(str2, index))).append('|');
            }
            // Removes the trailing '|' so the pattern has no empty alternative.
            stringBuilder.deleteCharAt(stringBuilder.length() - 1);
            // A limit of -1 keeps trailing empty pieces: "a,b," split on "," gives ["a","b",""].
            string[] strArray = java.lang.String.instancehelper_split(str1, stringBuilder.toString(), -1);
            if (flags == 0)
                return strArray;
            java.util.ArrayList arrayList1 = new java.util.ArrayList();
            string[] strArray1 = strArray;
            int length = strArray1.Length;
            for (int index = 0; index < length; ++index)
            {
                // When trimming is on, each piece is trimmed and empty pieces are dropped. For
                // example, "a, ,b" gives ["a","b"].
                string str3 = java.lang.String.instancehelper_trim(strArray1[index]);
                if (java.lang.String.instancehelper_length(str3) != 0)
                    ((java.util.List) arrayList1).add(str3);
            }
            return ((java.util.List) arrayList1).toArray(new string[0]);
        }
    }
}
