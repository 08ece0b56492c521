/*
 * Implements the ROUND report-formula function. The constructor fills in the name, help text and
 * argument metadata that FuncToken exposes. evalIn evaluates both argument tokens as scalars and
 * rounds the first to the number of decimal places given by the second. It returns a BigDecimal,
 * or a boxed Long or Double, depending on the use.decimal report property. Bad argument types
 * become the "#VALUE!" error string rather than an exception.
 */
using System;
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace net.obteren.util.macro.tokens
{
    public class RoundToken : net.obteren.util.macro.tokens.FuncToken
    {
        [LineNumberTable(new byte[] { 159, 160, 105, 107, 107, 107, 108, 124, 124, 124, 107 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RoundToken()
            : base(1)
        {
            functionName = "ROUND";
            functionFullName = "ROUND(number,number)";
            functionDescription = "Returns a number rounded to a specified number of digits. ";
            numberOfArguments = java.lang.Integer.valueOf(2);
            argumentName = new string[2] { "Number", "Number" };
            argumentDescription = new string[2]
            {
                "is the number, any real number.",
                "is the number of digits."
            };
            argumentType = new string[2] { "number", "number" };
            category = "Math & Trig";
        }

        public override bool isUnary()
        {
            return true;
        }

        [LineNumberTable(new byte[] { 159, 176, 110, 113, 114, 146, 105, 99, 130, 117, 166, 177, 115, 110, 101, 130, 104, 110 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.obteren.env.EquationException" })]
        internal override object evalIn(net.obteren.datasource.DataSourceNode topNode, net.obteren.datasource.DataSourceNode[] nodeStack, java.util.Locale locale, net.obteren.xmlreport.ReportProperties reportProperties)
        {
            string errors;
            // Fewer than two argument tokens is a formula error thrown to the caller, while an
            // error value found by isErrorParams is returned as the result instead.
            if (tokens.size() < 2)
            {
                throw new net.obteren.env.EquationException("Missing parameter for ROUND()", net.obteren.env.EquationException.WRONG_NUMBER_OF_PARAMETERS);
            }
            object value = getToken(0).evalScalar(topNode, nodeStack, locale, reportProperties);
            object digits = getToken(1).evalScalar(topNode, nodeStack, locale, reportProperties);
            if ((errors = isErrorParams(value, digits)) != null)
                return errors;
            // Digits must be a whole number, so 2.5 as the digit count gives "#VALUE!".
            if (!(value is java.lang.Number) || !(digits is java.lang.Number) || !net.obteren.util.number.NumberUtils.isWhole((java.lang.Number) digits))
                return "#VALUE!";
            // Building from the value's string form keeps a Double such as 0.1 as the decimal 0.1
            // rather than its binary expansion, so halves round as they are written.
            java.math.BigDecimal bigDecimal = new java.math.BigDecimal(java.lang.Object.instancehelper_toString(value));
            // Mode 4 is BigDecimal's ROUND_HALF_UP: 2.345 with 2 digits becomes 2.35, and negative
            // digits round left of the point, so 125 with -1 becomes 1.3E+2, that is 130.
            bigDecimal = bigDecimal.setScale(((java.lang.Number) digits).intValue(), 4);
            if (reportProperties.getBoolean("use.decimal"))
            {
                net.obteren.env.TRAP.trap();
                return bigDecimal;
            }
            // Without use.decimal the result is narrowed: a Long when NumberUtils.isIntegerValue
            // accepts the rounded value, otherwise a Double.
            return net.obteren.util.number.NumberUtils.isIntegerValue(bigDecimal) ? java.lang.Long.valueOf(bigDecimal.longValue()) : java.lang.Double.valueOf(bigDecimal.doubleValue());
        }
    }
}
