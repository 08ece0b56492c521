using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.number;
using ReportProperties = net.obteren.xmlreport.ReportProperties;
namespace net.obteren.util.macro.tokens
{
	/// <summary>
	/// The Median Token is replaced in the evaluation with the median value of the numeric values of the child tokens.
	/// </summary>
	/// <seealso cref= Token#finish() </seealso>
	public class MedianToken : FuncToken
	{

	  /// <summary>
	  /// Number of numbers added to result. </summary>
		private int numTerms = 0;

		public MedianToken() : base(1)
		{
            functionName = "MEDIAN";
			functionFullName = "MEDIAN(number1,number2,...)";
			functionDescription = "Returns the median of the given numbers. The median is the number in the middle of a set of numbers.";
			numberOfArguments = java.lang.Integer.valueOf(-255);
			argumentName = new string[] {"Number"};
			argumentDescription = new string[] {"number1,number2,... are 1 to 255 numeric arguments for which you want the median."};
			argumentType = new string[] {"number"};
			category = "Statistical";
		}

		public override bool isUnary()
		{
			return true;
		}


        /// <summary>
		/// Returns the value of this expression on the given data set.
		/// </summary>
        /// <param name="rootContext">Root context we're in.</param>
        /// <param name="docNode">Node (eg, field in top level that this script is associated with) we're on.</param>
		/// <returns> the target node value as calculated.</returns>
		/// <exception cref="EquationException"> an equation error occurred. </exception>
        internal override object evalIn(DataSourceNode rootContext, DataSourceNode[] docNode, java.util.Locale locale, ReportProperties props)
        {
			// numTerms is a field, so it is reset on every evaluation. Without the reset, counts
			// from earlier calls would carry over. This also means concurrent evaluations of the
			// same instance interfere with each other.
			numTerms = 0;
            java.util.ArrayList vars = new java.util.ArrayList();
            for (int i = 0; i < tokens.size(); i++)
            {
              Token tok = (Token) tokens.get(i);
				if (tok is NullToken)
				{ //we ignore empty slots
					continue;
				}
				object[] objs = tok.evalArray(rootContext, docNode, locale, props);
				for (int j = 0; j < objs.Length; j++)
				{ //Microsoft's MEDIAN ignores strings - Excel does not.
                    object value = objs[j];
					string err = isErrorParams(value);
					if (err != null)
					{
						return err;
					}
				  if (!(value is java.lang.Number))
				  {
				      continue;
				  }
				  vars.add(value);
				  numTerms++;
				}
			}
            // When there are no numeric inputs the result is 0, whereas MAX and MIN return null in
            // that case.
            if (numTerms == 0)
            {
                return java.lang.Integer.valueOf(0);
            }
			//sort, then find middle #
			java.util.Collections.sort(vars, new NumberUtils.NumberList(props.getBoolean("use.decimal")));
			// For an odd count, pos is the middle index. For example, with 5 terms pos is 2. For
			// an even count, pos is the upper of the two middle values. For example, with 4 values
			// sorted as 1, 3, 5, 9, pos is 2, and the result is (5+3)/2 = 4.
			int pos = numTerms / 2;
			if (numTerms % 2 != 0)
			{ //pos is the median
				java.lang.Number median = (java.lang.Number) vars.get(pos);
				return net.obteren.util.number.NumberUtils.valueOf(median, props.getBoolean("use.decimal"));
			}
			else
			{ //we need (pos-1&pos)/2
				java.lang.Number upperMiddle = (java.lang.Number) vars.get(pos);
				java.lang.Number lowerMiddle = (java.lang.Number) vars.get((numTerms / 2 - 1));
				// The sum is divided under the "use.decimal" setting, so an integer-mode median of
				// 3 and 4 depends on how NumberUtils.divide rounds.
				return NumberUtils.divide(NumberUtils.add(upperMiddle, lowerMiddle, props.getBoolean("use.decimal")), java.lang.Integer.valueOf(2), props.getBoolean("use.decimal"));
			}
        }
    }
}
