/*
 * Implements STDEVA as the sample standard deviation of the values collected by getStdDevArray.
 * evalIn computes the mean in a first pass over the list and the squared deviations from it in a
 * second. It divides their sum by n - 1 before taking the square root.
 */
using System;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.number;
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace net.obteren.util.macro.tokens
{
    public class StdevaToken : net.obteren.util.macro.tokens.FuncToken
    {
        [LineNumberTable(new byte[] { 159, 158, 105, 107, 107, 107, 112, 116, 116, 116, 107 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StdevaToken()
            : base(1)
        {
            functionName = "STDEVA";
            functionFullName = "STDEVA(number,...)";
            functionDescription = "Returns the standard deviation of group of numbers.";
            numberOfArguments = java.lang.Integer.valueOf(-255);
            argumentName = new string[1] { "Number" };
            argumentDescription = new string[1]
            {
                "is number, any real number."
            };
            argumentType = new string[1] { "number" };
            category = "Math & Trig";
        }

        public override bool isUnary()
        {
            return true;
        }

        [LineNumberTable(new byte[] { 159, 175, 108, 104, 98, 135, 102, 107, 53, 134, 107, 103, 109, 63, 9, 136, 111 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.obteren.env.EquationException" })]
        internal override object evalIn(net.obteren.datasource.DataSourceNode topNode, net.obteren.datasource.DataSourceNode[] nodeStack, java.util.Locale locale, net.obteren.xmlreport.ReportProperties reportProperties)
        {
            object values;
            // Anything other than a List from getStdDevArray, such as an error value, is returned
            // unchanged as the result.
            if (!((values = getStdDevArray(topNode, nodeStack, locale, reportProperties)) is java.util.List))
                return values;
            java.util.List list = (java.util.List) values;
            double sum = 0.0;
            for (int index = 0; index < list.size(); ++index)
            {
                // Every list element is cast to Number, so the list must hold only numbers.
                sum += ((java.lang.Number) list.get(index)).doubleValue();
            }
            double mean = sum / list.size();
            double sumSquares = 0.0;
            for (int index = 0; index < list.size(); ++index)
            {
                sumSquares += java.lang.Math.pow(((java.lang.Number) list.get(index)).doubleValue() - mean, 2.0);
            }
            // Dividing by n - 1 gives the sample variance. For 1, 2 and 3 the mean is 2, the
            // squared deviations sum to 2, the variance is 1 and the result is 1.0. A single value
            // divides 0.0 by 0 and yields NaN.
            double variance = sumSquares / (list.size() - 1);
            return java.lang.Double.valueOf(java.lang.Math.sqrt(variance));
        }
    }
}
