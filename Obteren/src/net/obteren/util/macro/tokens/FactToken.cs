/*
 * Computes the factorial for the Fact() formula function. Error values from the argument pass
 * through unchanged, non-numbers give #VALUE!, and negatives give #NUM!. Otherwise the product
 * 1*2*...*n is built with NumberUtils, which uses decimal or plain arithmetic as the use.decimal
 * property selects.
 */
using System;
using IKVM.Attributes;
using net.obteren;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.macro;
using net.obteren.util.number;
using net.obteren.xmlreport;
using java.util;

namespace net.obteren.util.macro.tokens
{
	public class FactToken : FuncToken
	{
		public override bool isUnary()
		{
			return true;
		}

		public FactToken() : base(1)
		{
			functionName = "Fact";
			functionFullName = "Fact(number)";
			functionDescription = "Returns the factorial of a number. The factorial of a number is equal to 1*2*3*...* number.";
			numberOfArguments = java.lang.Integer.valueOf(1);
			argumentName = new string[]
			{
				"Number"
			};
			argumentDescription = new string[]
			{
				"is the number, any real number."
			};
			argumentType = new string[]
			{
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
				throw new EquationException("Missing parameter for Fact()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
			}
			object parameter = getToken(0).evalScalar(topNode, nodeStack, locale, properties);
			string error;
			if ((error = isErrorParams(parameter)) != null)
			{
				return error;
			}
			if (!(parameter is java.lang.Number))
			{
				return "#VALUE!";
			}
			// longValue drops any fraction, so 4.9 is taken as 4, and -0.5 is taken as 0, which
			// then returns 1.
			long n = ((java.lang.Number)parameter).longValue();
			if (n < 0L)
			{
				return "#NUM!";
			}
			// Inputs of 0 and 1 return a plain Long 1 without consulting use.decimal, while larger
			// inputs return whatever number type NumberUtils produces.
			if (n <= 1L)
			{
				return java.lang.Long.valueOf(1L);
			}
			java.lang.Number tot = NumberUtils.valueOf(java.lang.Long.valueOf(1L), properties.getBoolean("use.decimal"));
			// For n = 4, tot goes 1, 1, 2, 6, 24.
			for (int i = 1; i <= n; i++)
			{
				tot = NumberUtils.multiply(tot, java.lang.Integer.valueOf(i), properties.getBoolean("use.decimal"));
			}
			return tot;
		}
	}
}
