/*
 * Evaluates the SEC formula function. The constructor fills in the name, description and argument
 * metadata. evalIn evaluates the single argument, returns #VALUE! for anything that is not a
 * Number, and otherwise returns the reciprocal of its cosine, with the angle in radians. The
 * result goes through NumberUtils.valueOf together with the "use.decimal" setting, so the returned
 * numeric type follows that property.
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
    /// SEC(number) formula function. Returns the secant, 1/cos, of an angle given in radians.
    /// </summary>
    public class SecToken : FuncToken
    {
        [LineNumberTable(new byte[] { 159, 158, 105, 107, 107, 107, 108, 116, 116, 116, 107 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SecToken()
            : base(1)
        {
            // These fields only describe the function. evalIn does not read them and checks the
            // argument count from tokens instead.
            functionName = "SEC";
            functionFullName = "SEC(number)";
            functionDescription = "Returns the secant of an angle.";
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

        [LineNumberTable(new byte[] { 159, 174, 110, 113, 114, 104, 113, 191, 11 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.obteren.env.EquationException" })]
        internal override object evalIn(net.obteren.datasource.DataSourceNode topNode, net.obteren.datasource.DataSourceNode[] nodeStack, java.util.Locale locale, net.obteren.xmlreport.ReportProperties reportProperties)
        {
            // Only the first argument is evaluated, so extra arguments are ignored rather than
            // rejected.
            if (tokens.size() < 1)
            {
                throw new net.obteren.env.EquationException("Missing parameter for SEC()", net.obteren.env.EquationException.WRONG_NUMBER_OF_PARAMETERS);
            }
            // Error values are not passed through here, unlike SQRT, so an error string coming
            // from the argument also ends as #VALUE!.
            object value;
            // Any argument that is not a Number gives #VALUE!.
            if (!((value = getToken(0).evalScalar(topNode, nodeStack, locale, reportProperties)) is java.lang.Number))
                return "#VALUE!";
            // The value is converted to a double first, so the cosine is always computed in double
            // precision, even when "use.decimal" is on and the argument is a BigDecimal.
            java.lang.Double @double = java.lang.Double.valueOf(((java.lang.Number) value).doubleValue());
            // For example, cos(0)=1 gives 1, and cos(π/3)=0.5 gives 2. The "use.decimal" property
            // decides the numeric type returned.
            return net.obteren.util.number.NumberUtils.valueOf(java.lang.Double.valueOf(1.0 / java.lang.Math.cos(@double.doubleValue())), reportProperties.getBoolean("use.decimal"));
        }
    }
}
