/*
 * Implements VALUE(text), which turns its argument into a number. evalIn evaluates the first child
 * token as a scalar and passes numbers through. Other values are converted from their string form
 * by DataFormatter.convertToNumber. Failures come back as the error strings "#N/A" or "#VALUE!",
 * returned as the result rather than thrown.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;


namespace net.obteren.util.macro.tokens
{
    public class ValueFuncToken : FuncToken
    {
        [LineNumberTable(new byte[] { 159, 155, 105, 107, 107, 107, 108, 116, 116, 116, 107 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValueFuncToken()
            : base(1)
        {
            functionName = "VALUE";
            functionFullName = "VALUE(text)";
            functionDescription = "Converts a text string to a number.";
            numberOfArguments = Integer.valueOf(1);
            argumentName = new string[1] { "Text" };
            argumentDescription = new string[1] { "is the text you want to convert to a number." };
            argumentType = new string[1] { "text" };
            category = "Text";
        }

        public override bool isUnary()
        {
            return false;
        }

        [Throws(new string[] { "net.obteren.env.EquationException" })]
        [LineNumberTable(new byte[]
        {
            159, 171, 109, 145, 114, 99, 134, 104, 130, 103,
            99, 166, 103, 122, 97
        })]
        internal override object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
        {
            // Only an empty argument list is rejected here, and only child token 0 is evaluated
            // below.
            if (tokens.size() == 0)
                throw new EquationException("Missing parameter for VALUE()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
            object parameter = getToken(0).evalScalar(topNode, nodeStack, locale, properties);
            // A missing value yields the text "#N/A" instead of an exception, so callers receive
            // it as an ordinary result.
            if (parameter == null)
                return "#N/A";
            // Any java.lang.Number, for example an Integer 5 or a BigDecimal, is returned
            // unchanged without going through the formatter.
            if (parameter is Number)
                return parameter;
            var str = parameter.ToString();
            if (str == null)
                return "#VALUE!";
            try
            {
                return DataFormatter.convertToNumber(str);
            }
            catch (System.Exception ex)
            {
                // A failure that maps to java.lang.Exception becomes the "#VALUE!" string, and any
                // other throwable is rethrown unchanged.
                if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
                {
                    throw;
                }
                return "#VALUE!";
            }
        }
    }
}
