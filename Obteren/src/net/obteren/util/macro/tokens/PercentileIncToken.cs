/*
 * Implements PERCENTILE.INC with the same argument handling as PERCENTILE.EXC. All arguments but
 * the last are flattened with evalArray into sorted doubles, skipping non-numbers and returning
 * the first error value. The last argument is k, which here may be anywhere in 0..1 inclusive.
 * excelPercentile interpolates linearly at zero-based rank k·(n−1), so k = 0 gives the minimum and
 * k = 1 the maximum.
 */
using IKVM.Runtime;
using java.lang;
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.datetime;
using net.obteren.util.number;
using net.obteren.util.macro;
using net.obteren.xmlreport;
#pragma warning disable 1591

namespace net.obteren.util.macro.tokens
{
    public class PercentileIncToken : FuncToken
    {
        private int numTerms;

        public PercentileIncToken() : base(1)
        {
            this.numTerms = 0;
            this.functionName = "PERCENTILE.INC";
            this.functionFullName = "PERCENTILE.INC(number1,number2,...,k)";
            this.functionDescription = "Returns the k-th percentile of values in a range, where k is in the range 0..1, inclusive.";
            this.numberOfArguments = Integer.valueOf(-255);
            this.argumentName = new string[]
        {
            "Number",
            "Number"
        };
            this.argumentDescription = new string[]
        {
            "number1,number2,... are 1 to 255 numeric arguments.",
            "The percentile value in the range 0..1, inclusive."
        };
            this.argumentType = new string[]
        {
            "number",
            "number"
        };
            this.category = "Statistical";
        }

        public override bool isUnary()
        {
            return true;
        }

        internal override object evalIn(DataSourceNode node, DataSourceNode[] aux, Locale local, ReportProperties rprops)
        {
            if (this.tokens.size() < 2)
            {
                throw new EquationException("Missing parameter for PERCENTILE.INC()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
            }
            ArrayList arrayList = new ArrayList();
            // The final token is k and is excluded from the data; NullToken arguments are skipped.
            for (int i = 0; i < this.tokens.size() - 1; i++)
            {
                Token token = (Token)this.tokens.get(i);
                if (!(token is NullToken))
                {
                    object[] array = token.evalArray(node, aux, local, rprops);
                    for (int j = 0; j < array.Length; j++)
                    {
                        object value = array[j];
                        string text;
                        if ((text = isErrorParams(value)) != null)
                        {
                            return text;
                        }
                        if (value is Number)
                        {
                            arrayList.add(Double.valueOf(((Number)value).doubleValue()));
                        }
                    }
                }
            }
            Collections.sort(arrayList);
            // k is checked only after the data, so an error value among the numbers wins over an
            // out-of-range k.
            object kValue = ((Token)this.tokens.get(this.tokens.size() - 1)).evalScalar(node, aux, local, rprops);
            if (!(kValue is Number))
            {
                return "#VALUE!";
            }
            double k = (double)((Number)kValue).doubleValue();
            // Both 0 and 1 are allowed; only values outside that closed range give "#NUM!".
            if (k < 0.0 || k > 1.0)
            {
                return "#NUM!";
            }
            // An argument list with no numeric values gives "#NUM!".
            if (arrayList.size() == 0)
            {
                return "#NUM!";
            }
            double percentile = this.excelPercentile(arrayList.toArray(), k);
            return Double.valueOf(percentile);
        }

        internal virtual double excelPercentile(object[] array, double x)
        {
            Arrays.sort(array);
            // Rank k·(n−1). With [1,2,3,4] and k = 0.5 the rank is 1.5, giving 2 + 0.5·(3−2) =
            // 2.5. k = 0 gives rank 0 and the value 1.
            double rank = (double)(x * (array.Length - 1));
            int lowerIndex = ByteCodeHelper.d2i(Math.floor(rank));
            // Since k ≥ 0 here, the rank is never negative and this branch does not change the
            // result.
            if (lowerIndex < 0)
            {
                return ((Double)array[0]).doubleValue();
            }
            // k = 1 gives rank n−1, which lands here and returns the largest value; a single value
            // always returns itself.
            if (lowerIndex >= array.Length - 1)
            {
                return ((Double)array[array.Length - 1]).doubleValue();
            }
            double fraction = (double)(rank - lowerIndex);
            double result = (double)(((Double)array[lowerIndex]).doubleValue() + fraction * (((Double)array[lowerIndex + 1]).doubleValue() - ((Double)array[lowerIndex]).doubleValue()));
            return result;
        }
    }
}
