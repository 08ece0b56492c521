/*
 * Implements RANDBETWEEN, which returns a random integer from Bottom to Top inclusive. Every
 * instance shares one java.util.Random, created when the class is first initialised.
 */
using System;

using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.number;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
	public class RandBetweenToken : FuncToken
	{
		private static readonly java.util.Random rnd;

		public override bool isUnary()
		{
			return true;
		}

		internal override object evalIn(DataSourceNode ctx, DataSourceNode[] locs, Locale locale, ReportProperties props)
		{
			if (tokens.size() < 2)
			{
				throw new EquationException("Missing parameter for RandBetween()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
			}
			object botto = getToken(0).evalScalar(ctx, locs, locale, props);
			object topp = getToken(1).evalScalar(ctx, locs, locale, props);
			string err = isErrorParams(botto, topp);
			if (err != null)
			{
				return err;
			}
			if (botto is java.lang.Number && topp is java.lang.Number)
			{
				// Both bounds are truncated to int before use.
				int top = ((java.lang.Number)topp).intValue();
				int bottom = ((java.lang.Number)botto).intValue();
				// nextInt(diff) yields 0..diff-1, so adding bottom covers both ends: bottom 1 and
				// top 6 give diff 6 and results from 1 to 6. Top must not be below bottom, because
				// nextInt rejects a non-positive bound.
				int diff = top - bottom + 1;
				// The numeric type of the result follows the use.decimal report property.
				return NumberUtils.valueOf(new java.lang.Integer(RandBetweenToken.rnd.nextInt(diff) + bottom), props.getBoolean("use.decimal"));
			}
			// Reached when either bound is not a number.
			return "#VALUE!";
		}

		static RandBetweenToken()
		{
			RandBetweenToken.rnd = new java.util.Random();
		}

		public RandBetweenToken() : base(1)
		{
			functionName = "RANDBETWEEN";
			functionFullName = "RANDBETWEEN(Bottom,Top)";
			functionDescription = "Returns a random integer number between the numbers you specify.";
			numberOfArguments = new java.lang.Integer(2);
			argumentName = new string[]
			{
				"Bottom",
				"Top"
			};
			argumentDescription = new string[]
			{
				"is the smallest integer RANDBETWEEN will return.",
				"is the largest integer RANDBETWEEN will return."
			};
			argumentType = new string[]
			{
				"number",
				"number"
			};
			category = "Math & Trig";
		}
	}
}
