/*
 * Implements the ISNUMBER macro function, returning TRUE only when the evaluated argument is a
 * java.lang.Number.
 */
using System;
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
	/// <summary>
	/// Returns TRUE if the value is a number.
	/// </summary>
	public class IsNumberToken : FuncToken
	{
		public IsNumberToken() 
			: base(1)
		{
			functionName = "ISNUMBER";

			functionFullName = "ISNUMBER(ANY)";

			functionDescription = "Returns the logical value TRUE if value is a number; otherwise, it returns FALSE.";

			numberOfArguments = java.lang.Integer.valueOf(1);

			argumentName = (new string[]{"Number"});

			argumentDescription = (new string[]{"is a value number or string."});

			argumentType = (new string[]{"number"});

			category = "Logical";
		}
		
		public override bool isUnary()
		{
			return true;
		}

		internal override object evalIn(DataSourceNode n, DataSourceNode[] parms, Locale l, ReportProperties rep) // throws EquationException
		{
			if (tokens.size() < 1)
				throw new EquationException("Missing parameter for ISNUMBER()", EquationException.WRONG_NUMBER_OF_PARAMETERS);

			object o = getToken(0).evalScalar(n, parms, l, rep);
			// Unlike ISEVEN, this passes no error values through: an error, null or text such as
			// "12" all give FALSE, unless evalScalar itself already produced a Number.
			if (o is java.lang.Number)
				return java.lang.Boolean.TRUE;

			return java.lang.Boolean.FALSE;
		}
	}
}
