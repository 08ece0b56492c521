/*
 * Evaluates POWER. evalIn evaluates the first two argument tokens as scalars and passes any error
 * value straight back. Otherwise it hands both numbers to NumberUtils.power. The constructor sets
 * up the metadata for the two arguments.
 */
using System;

using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.number;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
	public class PowerToken : FuncToken
	{

		public override bool isUnary()
		{
			return true;
		}

		internal override object evalIn(DataSourceNode ctx, DataSourceNode[] locs, Locale locale, ReportProperties props)
		{
			// Only fewer than two arguments is an error. Tokens after the second are accepted but
			// never evaluated.
			if (tokens.size() < 2)
			{
				throw new EquationException("Missing parameter for POWER()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
			}
			// Both operands are evaluated before error checking, so an error value in either one
			// is returned as is.
			object numb = getToken(0).evalScalar(ctx, locs, locale, props);
			object pow = getToken(1).evalScalar(ctx, locs, locale, props);
			string err = isErrorParams(numb, pow);
			if (err != null)
			{
				return err;
			}
			// Non-numeric operands give #VALUE! instead of throwing. The result type follows
			// use.decimal.
			if (numb is java.lang.Number && pow is java.lang.Number)
			{
				return NumberUtils.power((java.lang.Number)numb, (java.lang.Number)pow, props.getBoolean("use.decimal"));
			}
			return "#VALUE!";
		}

		public PowerToken() : base(1)
		{
			functionName = "POWER";
			functionFullName = "POWER(number,power)";
			functionDescription = "Returns the result of a number raised to a power.";
			// The declared count of two matches the arrays below, which each hold one entry per
			// argument, base first and then exponent.
			numberOfArguments = new java.lang.Integer(2);
			argumentName = new string[]
			{
				"Number",
				"Power"
			};
			argumentDescription = new string[]
			{
				"is the base number, any real number.",
				"is the exponent, to which the base number is raised."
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
