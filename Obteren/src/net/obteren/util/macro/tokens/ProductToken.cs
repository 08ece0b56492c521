/*
 * Multiplies together every number found in the arguments of PRODUCT, expanding ranges and arrays
 * and using a NumberExtender to hold the running product.
 */
using java.util;
using net.obteren.datasource;
using net.obteren.util.number;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
	public class ProductToken : FuncToken
	{
		private int numTerms;

		public override bool isUnary()
		{
			return true;
		}

		internal override object evalIn(DataSourceNode ctx, DataSourceNode[] locs, Locale locale, ReportProperties props)
		{
			// The accumulator is built fresh on each call and receives the report properties, so
			// no product carries over between evaluations.
			NumberExtender e = new NumberExtender(NumberExtender.OP_PRODUCT, props);
			int numTerms = 0;
			for (int i = 0; i < tokens.size(); i++)
			{
				Token token = (Token)tokens.get(i);
				// *** Not in formal listing but works and lets you specify empty cells to skip.
				if (token is NullToken)
				{
					continue;
				}
				object[] tmpVs = token.evalArray(ctx, locs, locale, props);
				for (int j = 0; j < tmpVs.Length; j++)
				{
					object o = tmpVs[j];
					string err = isErrorParams(o);
					if (err != null)
					{
						// An error value in any argument is returned as the result at once, before
						// the product is finished.
						return err;
					}
					if (o is java.lang.Number)
					{
						e.multiply((java.lang.Number)o);
						// numTerms is local to this evaluation, so each call counts its own terms.
						numTerms++;
					}
				}
			}
			// With no numbers at all, as with only text or only skipped empty cells, the result is
			// 0 rather than a product of nothing.
			if (numTerms == 0)
			{
				return new java.lang.Long(0L);
			}
			return e.product();
		}

		public ProductToken() : base(1)
		{
			numTerms = 0;
			functionName = "PRODUCT";
			functionFullName = "PRODUCT(number1,number2,...)";
			functionDescription = "Returns the multiplication of all number given as arguments, which can be numbers of names, arrays, or references that contain numbers.";
			numberOfArguments = new java.lang.Integer(-255);
			argumentName = new string[]
			{
				"Number"
			};
			argumentDescription = new string[]
			{
				"number1,number2,... are 1 to 255 numeric arguments for which you want the average."
			};
			argumentType = new string[]
			{
				"number"
			};
			category = "Statistical";
		}
	}
}
