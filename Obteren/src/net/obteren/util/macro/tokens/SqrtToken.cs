/*
 * Evaluates the SQRT formula function on one argument. evalIn checks the argument in order: first
 * for an error value, then for a Number, then for a negative value. It returns the matching error
 * string at the first check that fails. Only after all three checks pass does it hand the number
 * to NumberUtils.sqrt together with the "use.decimal" setting. A missing argument throws an
 * EquationException instead of returning an error string.
 */
using System;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.number;
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace net.obteren.util.macro.tokens
{
    /// <summary>
    /// SQRT(number) formula function. Returns the non-negative square root, or an error string.
    /// </summary>
    public class SqrtToken : FuncToken
    {
        [LineNumberTable(new byte[] { 159, 158, 105, 107, 107, 107, 108, 116, 116, 116, 107 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SqrtToken()
            : base(1)
        {
            functionName = "SQRT";
            functionFullName = "SQRT(number)";
            functionDescription = "Returns a positive square root.";
            numberOfArguments = java.lang.Integer.valueOf(1);
            argumentName = new string[1] { "Number" };
            argumentDescription = new string[1]
            {
                "is the number, any real number."
            };
            argumentType = new string[1] { "number" };
            category = "Math & Trig";
        }

        public override bool isUnary()
        {
            return true;
        }

        [LineNumberTable(new byte[] { 159, 174, 110, 113, 146, 104, 99, 130, 104, 114, 102, 186 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.obteren.env.EquationException" })]
        internal override object evalIn(net.obteren.datasource.DataSourceNode topNode, net.obteren.datasource.DataSourceNode[] nodeStack, java.util.Locale locale, net.obteren.xmlreport.ReportProperties reportProperties)
        {
            // Only the first argument is read, so any extra arguments are ignored.
            if (tokens.size() < 1)
            {
                throw new net.obteren.env.EquationException("Missing parameter for SQRT()", net.obteren.env.EquationException.WRONG_NUMBER_OF_PARAMETERS);
            }
            object value;
            string errs;
            // Error values from the argument are passed through unchanged.
            if ((errs = isErrorParams(value = getToken(0).evalScalar(topNode, nodeStack, locale, reportProperties))) != null)
                return errs;
            // This check runs after the error check, so an error string from the argument keeps
            // its own code instead of becoming #VALUE!. The negative test that follows compares
            // doubleValue with 0.0, so -4 gives #NUM! while -0.0 passes, since -0.0 < 0.0 is
            // false.
            if (!(value is java.lang.Number))
                return "#VALUE!";
            // Negative input gives #NUM! before any computation.
            if (((java.lang.Number) value).doubleValue() < 0.0)
                return "#NUM!";
            // The "use.decimal" property decides the numeric type of the result.
            return net.obteren.util.number.NumberUtils.sqrt((java.lang.Number) value, reportProperties.getBoolean("use.decimal"));
        }
    }
}
