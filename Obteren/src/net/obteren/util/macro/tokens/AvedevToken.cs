/*
 * Computes the mean absolute deviation of every Long or Double value produced by the argument
 * tokens. Each argument is expanded to an array, error values end evaluation at once, and values
 * of any other type are skipped. The numeric values are collected and summed to get the mean, then
 * the absolute deviations from that mean are averaged. Integer arithmetic is kept while every
 * value is a Long and each division comes out exact; otherwise the result is a Double.
 */
using System;
using System.Collections.Generic;
using System.Text;
using net.obteren.datasource;
using net.obteren.util.number;
using net.obteren.xmlreport;

using StringBuilder = System.Text.StringBuilder;
using Number = java.lang.Number;

namespace net.obteren.util.macro.tokens
{
    /**
     * avedev token
     */
    public class AvedevToken : FuncToken
    {
        /// <summary>
        /// Instance state reset at the start of each evalIn, so one instance must not evaluate two
        /// formulas at once.
        /// </summary>
        private int numTerms = 0;

        /**
         * Create new token.
         */
        public AvedevToken()
            : base(1)
        {
            functionName = "AVEDEV";
            functionFullName = "AVEDEV(number1,number2,...)";
            functionDescription = "Returns the average of the absolute deviations of data points from their mean.";
            numberOfArguments = java.lang.Integer.valueOf(-255);
            argumentName = new String[] { "Number" };
            argumentDescription = new String[] { "number1,number2,... are 1 to 255 numeric arguments for which you want the average." };
            argumentType = new String[] { "number" };
            category = "Statistical";
        }

        /**
         * True if unary operator.  Not applicable to most functions.
         * (+,-)
         *
         * @return true/false
         */
        public override bool isUnary()
        {
            return true;
        }

        /**
         * Evaluate in the context of the node passed.  Works with DOM document support.
         *
         * @param n        node to get value from.
         * @param attrs  array of node attributes.
         * @param locale  locale for resourceura
         * @param prop  report properties, used in many eval()s
         * @return evaluated object
         * @throws EquationException thrown if any errors occur during evaluation.
         */
        internal override Object evalIn(DataSourceNode n, DataSourceNode[] attrs, java.util.Locale locale, ReportProperties prop)
        {
            numTerms = 0;

            long tot = 0;
            double dtot = 0;

            bool isLong = true;
            List<Number> allNum = new List<Number>();
            // NullToken arguments are skipped, so they neither count toward numTerms nor raise an
            // error.
            for (int i = 0; i < tokens.size(); i++)
            {
                Token token = (Token)tokens.get(i);
                if (token is NullToken)
                    continue;       // empty parameters() will return an Object[0].

                // One argument may expand to several values, and each is checked and counted on
                // its own.
                Object[] values = token.evalArray(n, attrs, locale, prop);
                for (int j = 0; j < values.Length; j++)
                {
                    Object val = values[j];
                    // The first error value found is returned as the whole result, and later
                    // arguments are not evaluated.
                    string ret = isErrorParams(val);
                    if (ret != null)
                        return ret;
                    // On the first Double, the running Long total moves into dtot, and from then
                    // on Longs are summed as doubles by the else branch.
                    if (isLong && val is java.lang.Double)
                    {
                        isLong = false;
                        dtot = tot;
                    }
                    if (isLong && val is java.lang.Long)
                    {
                        tot += ((java.lang.Long)val).longValue();
                        allNum.Add((Number)val);
                        numTerms++;
                        continue;
                    }
                    else if (val is java.lang.Long || val is java.lang.Double)
                    {
                        dtot += ((Number)val).doubleValue();
                        allNum.Add((Number)val);
                        numTerms++;
                        continue;
                    }
                }
            }

            // With no numeric values there is nothing to divide by, so the spreadsheet-style error
            // string is returned.
            if (numTerms == 0)
                return "#DIV/0!";

            Number mean = java.lang.Double.valueOf(0.0);
            if (isLong)
            {
                // The mean stays a Long only when the division is exact, for example 2 and 4 give
                // 3, while 1, 2 and 4 give 7/3 as a Double.
                if ((tot % numTerms) == 0)
                    mean = java.lang.Long.valueOf(tot / numTerms);
                else
                    mean = java.lang.Double.valueOf(((Double)tot) / numTerms);
            }   // if (isLong)
            else
            {
                mean = java.lang.Double.valueOf(dtot / numTerms);
            }   // !if (isLong)

            Int64 totad = 0;
            double totdd = 0;
            for (int i = 0; i < allNum.Count; i++)
            {
                // The branch depends on the type of the mean, not of each value; a Long mean means
                // all inputs were Longs. isLong is reset here to match that type for the final
                // division.
                if (mean is java.lang.Long)
                {
                    totad += Math.Abs(allNum[i].longValue() - mean.longValue());
                    isLong = true;
                }
                else if (mean is java.lang.Double)
                {
                    totdd += Math.Abs(allNum[i].doubleValue() - mean.doubleValue());
                    isLong = false;
                }
            }

            if (isLong)
            {
                // For example, 2 and 4 have mean 3 and deviations 1 + 1 = 2, and 2 % 2 == 0, so
                // Long 1 is returned.
                if ((totad % numTerms) == 0)
                    return java.lang.Long.valueOf(totad / numTerms);
                else
                    return java.lang.Double.valueOf(((Double)totad) / numTerms);
            }   // if (isLong)
            else
            {
                return java.lang.Double.valueOf(totdd / numTerms);
            }   // !if (isLong)
        }   //  evalIn()
    }   // class
}   // namespace net.obteren.util.macro.tokens
