/*
 * Evaluates QUOTIENT by dividing the first argument by the second through NumberUtils.divide and
 * truncating the result to a whole number whose type follows use.decimal. Error values in the
 * operands are returned as they are. Non-numeric operands throw EquationException instead of
 * returning #VALUE!, and an ArithmeticException from the division becomes #DIV/0!.
 */
using System;

using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.number;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
	public class QuotientToken : FuncToken
	{

		public override bool isUnary()
		{
			return true;
		}

		internal override object evalIn(DataSourceNode ctx, DataSourceNode[] locs, Locale locale, ReportProperties props)
		{
			
			// Tokens after the second are never evaluated, so only fewer than two arguments is an
			// error.
			if (tokens.size() < 2)
			{
				throw new EquationException("Missing parameter for QUOTIENT()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
			}
			object numb = getToken(0).evalScalar(ctx, locs, locale, props);
			object denom = getToken(1).evalScalar(ctx, locs, locale, props);
			// Errors are checked before types, so an error value in either operand wins over a
			// non-numeric one.
			string err = isErrorParams(numb, denom);
			if (err != null)
			{
				return err;
			}
			else if (numb is java.lang.Number == false || denom is java.lang.Number == false)
			{
				throw new EquationException("ObterenMacroEvaluatoruator:DivToken - Can only perform arithmetic on numbers", EquationException.INVALID_PARAMETER_TYPE);
			}
			try
			{
				// The quotient can be fractional before truncation: 7.5 and 2 give 3.75, which
				// becomes 3.
				java.lang.Number sum = NumberUtils.divide((java.lang.Number)numb, (java.lang.Number)denom, props.getBoolean("use.decimal"));
				// longValue truncates toward zero: 7/2 gives 3 and -7/2 gives -3.
				java.lang.Number result = NumberUtils.valueOf(new java.lang.Long(sum.longValue()), props.getBoolean("use.decimal"));
				return result;
			}
			catch (java.lang.ArithmeticException)
			{
				return "#DIV/0!";
			}
		}

		public QuotientToken() : base(1)
		{
			functionName = "QUOTIENT";
			functionFullName = "QUOTIENT(number,number)";
			functionDescription = "Returns the integer portion of a division.";
			numberOfArguments = new java.lang.Integer(2);
			argumentName = new string[]
			{
				"numerator",
				"denominator"
			};
			argumentDescription = new string[]
			{
				"is the numerator number, any real number.",
				"is the denominator, any real number."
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
