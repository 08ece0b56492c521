/*
 * Implements the ISEVEN macro function: an error value from the argument is returned unchanged, a
 * java.lang.Number is tested for evenness, and any other value gives "#VALUE!".
 */
using System;
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
	/// <summary>
	/// Returns TRUE if the number is even.
	/// </summary>
	public class IsEvenToken : FuncToken
	{
		public IsEvenToken() 
			: base(1)
		{
			functionName = "ISEVEN";

			functionFullName = "ISEVEN(number)";

			functionDescription = "Returns TRUE if number is even, or FALSE if number is odd.";

			numberOfArguments = java.lang.Integer.valueOf(1);

			argumentName = (new string[]{"Number"});

			argumentDescription = (new string[]{"is the number, any real number."});

			argumentType = (new string[]{"number"});

			category = "Math & Trig";
		}
		
		public override bool isUnary()
		{
			return true;
		}

		internal override object evalIn(DataSourceNode n, DataSourceNode[] parms, Locale l, ReportProperties rep) // throws EquationException
		{
			if (tokens.size() < 1)
				throw new EquationException("Missing parameter for ISEVEN()", EquationException.WRONG_NUMBER_OF_PARAMETERS);

			object o = getToken(0).evalScalar(n, parms, l, rep);
			string p = isErrorParams(o);
			if (p != null)
				return p;
			// longValue drops the fraction before the test, so 2.7 is checked as 2 and returns
			// TRUE; text is not converted to a number here.
			if (o is java.lang.Number)
				return java.lang.Boolean.valueOf(((java.lang.Number)o).longValue() % 2 == 0);

			return "#VALUE!";
		}
	}
}
