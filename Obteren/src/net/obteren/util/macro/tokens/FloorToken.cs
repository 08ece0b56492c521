/*
 * Evaluates FLOOR(number[, significance]). With one argument it rounds down to an integer. With
 * two it rounds the number down to a multiple of the significance by dividing, flooring the
 * quotient and multiplying back. Error values from the first argument pass through, mixed signs
 * give #NUM!, and anything else that is not numeric gives #VALUE!. All arithmetic goes through
 * NumberUtils with the use.decimal property.
 */
using System;
using IKVM.Attributes;
using net.obteren;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.number;
using net.obteren.xmlreport;
using java.util;

namespace net.obteren.util.macro.tokens
{
	public class FloorToken : FuncToken
	{
		public override bool isUnary()
		{
			return true;
		}

		public FloorToken() : base(1)
		{
			functionName = "FLOOR";
			functionFullName = "FLOOR(number,number)";
			functionDescription = "Returns a number rounded down to the nearest integer or to the nearest multiple of significance.";
			numberOfArguments = java.lang.Integer.valueOf(2);
			argumentName = new string[]
			{
				"Number",
				"Number"
			};
			argumentDescription = new string[]
			{
				"is the number, any real number.",
				"is the number of significance."
			};
			argumentType = new string[]
			{
				"number",
				"number"
			};
			category = "Math & Trig";
		}

		[Throws(new string[]
		{
			"net.obteren.env.EquationException"
		})]
		internal override object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
		{
			if (tokens.size() < 1)
			{
				throw new EquationException("Missing parameter for FLOOR()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
			}
			object parameter = getToken(0).evalScalar(topNode, nodeStack, locale, properties);
			string error;
			if ((error = isErrorParams(parameter)) != null)
			{
				return error;
			}
			if (tokens.size() > 1)
			{
				object significance = getToken(1).evalScalar(topNode, nodeStack, locale, properties);
				// Counts the negative operands, so exactly one means the signs differ. This test
				// runs before both values are known to be numbers, so a negative number with a
				// text significance gives #NUM! rather than #VALUE!.
				int negCnt = 0;
				if (parameter is java.lang.Number && ((java.lang.Number)parameter).doubleValue() < 0f)
				{
					negCnt++;
				}
				if (significance is java.lang.Number && ((java.lang.Number)significance).doubleValue() < 0f)
				{
					negCnt++;
				}
				if (negCnt == 1)
				{
					return "#NUM!";
				}
				if (parameter is java.lang.Number && significance is java.lang.Number)
				{
					// FLOOR(7.5, 2) gives 7.5/2 = 3.75, floored to 3, times 2 = 6. FLOOR(-7.5, -2)
					// gives 3.75, floored to 3, times -2 = -6.
					java.lang.Number val = NumberUtils.floor(NumberUtils.divide((java.lang.Number)parameter, (java.lang.Number)significance, properties.getBoolean("use.decimal")), properties.getBoolean("use.decimal"));
					return NumberUtils.multiply(val, (java.lang.Number)significance, properties.getBoolean("use.decimal"));
				}
			}
			else if (parameter is java.lang.Number)
			{
				return NumberUtils.floor((java.lang.Number)parameter, properties.getBoolean("use.decimal"));
			}
			return "#VALUE!";
		}
	}
}
