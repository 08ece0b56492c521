using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.number;
using ReportProperties = net.obteren.xmlreport.ReportProperties;
namespace net.obteren.util.macro.tokens
{
	public class MinToken : FuncToken
	{
		public MinToken() : base(1)
		{
            functionName = "MIN";
			functionFullName = "MIN(number1,number2,...)";
			functionDescription = "Returns the smallest value in a set of values. Ignores logical values and text.";
			numberOfArguments = java.lang.Integer.valueOf(-255);
			argumentName = new string[] {"Number"};
			argumentDescription = new string[] {"number1,number2,... are the numbers for which you want the minimum."};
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
		/// <returns> the target node value as a Long.</returns>
		/// <exception cref="EquationException"> an equation error occurred. </exception>
		internal override object evalIn(DataSourceNode rootContext, DataSourceNode[] docNode, java.util.Locale locale, ReportProperties props)
        {
			// As in MAX, nulls and non-numbers are skipped, the first error value is returned at
			// once, and ties keep the first value seen. With no numbers the result is null.
			java.lang.Number minVal = null;
			for (int i = 0; i < tokens.size(); i++)
			{
				Token tok = (Token) tokens.get(i);
				if (isNull(tok))
				{
					continue;
				}
				object[] objs = tok.evalArray(rootContext, docNode, locale, props);
                for (int j = 0; j < objs.Length; j++)
                { //Microsoft's behavior is to ignore strings - Excel's is not.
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
					java.lang.Number objNum = (java.lang.Number) value;
					if (minVal == null)
					{
					  minVal = objNum;
					}
					else if (NumberUtils.compare(objNum, minVal, props.getBoolean("use.decimal")) < 0)
					{
						minVal = objNum;
					}
				}
			}
			return minVal;
        }
    }
}
