/*
 * Implements STANDARDIZE, which turns a value into its z-score for a given mean and standard
 * deviation. evalIn needs all three arguments and evaluates each as a scalar. Error values from
 * isErrorParams pass straight through. It answers "#VALUE!" for non-numbers and "#DIV/0!" for a
 * zero deviation, and otherwise computes the quotient as a Double.
 */
using System;
using net.obteren.datasource;
using net.obteren.env;
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace net.obteren.util.macro.tokens
{
    public class StandardizeToken : FuncToken
    {
        [LineNumberTable(new byte[] { 159, 157, 105, 107, 107, 107, 108, 127, 5, 127, 5, 127, 5, 107 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StandardizeToken()
            : base(1)
        {
            functionName = "STANDARDIZE";
            functionFullName = "STANDARDIZE(number,mean,standard_dev)";
            functionDescription = "Returns a normalized value from a distribution characterized by mean and standard_dev.";
            numberOfArguments = java.lang.Integer.valueOf(3);
            argumentName = new string[3] { "Number", "Mean", "Standard_dev" };
            argumentDescription = new string[3]
            {
                "is the number to be normalized, any real number.",
                "is the arithmetic mean of the distribution.",
                "is the standard deviation of the distribution."
            };
            argumentType = new string[3] { "number", "number", "number" };
            category = "Math & Trig";
        }

        public override bool isUnary()
        {
            return true;
        }

        [LineNumberTable(new byte[] { 159, 173, 110, 113, 114, 114, 146, 105, 99, 98, 104, 99, 130, 120, 114, 102, 159, 12 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.obteren.env.EquationException" })]
        internal override object evalIn(net.obteren.datasource.DataSourceNode topNode, net.obteren.datasource.DataSourceNode[] nodeStack, java.util.Locale locale, net.obteren.xmlreport.ReportProperties reportProperties)
        {
            string errors;
            // With fewer than three arguments a formula error is thrown rather than an error value
            // returned.
            if (tokens.size() < 3)
            {
                throw new net.obteren.env.EquationException("Missing parameter for STANDARDIZE()", net.obteren.env.EquationException.WRONG_NUMBER_OF_PARAMETERS);
            }
            object x = getToken(0).evalScalar(topNode, nodeStack, locale, reportProperties);
            object mean = getToken(1).evalScalar(topNode, nodeStack, locale, reportProperties);
            object standardDev = getToken(2).evalScalar(topNode, nodeStack, locale, reportProperties);
            // The number and the mean are checked together and the deviation separately, and the
            // first non-null error text found becomes the result.
            if ((errors = isErrorParams(x, mean)) != null)
                return errors;
            string devErrors;
            if ((devErrors = isErrorParams(standardDev)) != null)
                return devErrors;
            // Any non-Number argument, such as a text value, gives "#VALUE!".
            if (!(x is java.lang.Number) || !(mean is java.lang.Number) || !(standardDev is java.lang.Number))
                return "#VALUE!";
            // A deviation of exactly 0.0 would divide by zero, so it gives "#DIV/0!". Otherwise
            // the result is (x - mean) / standard_dev, so 10, 4 and 2 give 3.0.
            return ((java.lang.Number) standardDev).doubleValue() == 0.0 ? "#DIV/0!" : java.lang.Double.valueOf((((java.lang.Number) x).doubleValue() - ((java.lang.Number) mean).doubleValue()) / ((java.lang.Number) standardDev).doubleValue());
        }
    }
}
