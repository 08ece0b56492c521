using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.number;
using ReportProperties = net.obteren.xmlreport.ReportProperties;
namespace net.obteren.util.macro.tokens
{
	public class MaxToken : FuncToken
	{
		public MaxToken() : base(1)
		{
            functionName = "MAX";
			functionFullName = "MAX(number1,number2,...)";
			functionDescription = "Returns the largest value in a set of values. Ignores logical values and text.";
			numberOfArguments = java.lang.Integer.valueOf(-255);
			argumentName = new string[] {"Number"};
			argumentDescription = new string[] {"number1,number2,... are 1 to 255 numbers for which you want the maximum."};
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
			java.lang.Number maxVal = null;
			// Null argument slots are skipped. If no numeric value is found anywhere, the result
			// is null rather than zero.
			for (int i = 0; i < tokens.size(); i++)
			{
				Token tok = (Token) tokens.get(i);
				if (isNull(tok))
				{
					continue;
				}
				object[] objs = tok.evalArray(rootContext, docNode, locale, props);
				for (int j = 0; j < objs.Length; j++)
				{ //Microsoft's MAX ignores strings - Excel does not.
                    object value = objs[j];
					// The first error value met in any argument ends the scan and is returned.
					// This happens even if a later argument holds a larger number.
					string err = isErrorParams(value);
					if (err != null)
					{
						return err;
					}
					// Text, booleans and other non-numbers are skipped without error.
					if (!(value is java.lang.Number))
					{
					  continue;
					}
					java.lang.Number objNum = (java.lang.Number) value;
					if (maxVal == null)
					{
					  maxVal = objNum;
					}
					else if (NumberUtils.compare(objNum, maxVal, props.getBoolean("use.decimal")) > 0)
					{
						maxVal = objNum;
					}
				}
			}
			return maxVal;
        }
    }
}
