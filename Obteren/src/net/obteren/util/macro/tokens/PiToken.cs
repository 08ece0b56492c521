/*
 * Evaluates the PI function. evalIn rejects any argument and returns the constant, while the
 * constructor fills in the function name, the description and empty argument metadata.
 */
using System;

using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.number;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
	public class PiToken : FuncToken
	{

		public override bool isUnary()
		{
			return true;
		}

		internal override object evalIn(DataSourceNode ctx, DataSourceNode[] locs, Locale locale, ReportProperties props)
		{
			// PI takes no arguments; any argument raises an error.
			if (tokens.size() != 0)
			{
				throw new EquationException("Missing parameter for POWER()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
			}
			// Returned through NumberUtils so the type follows the use.decimal report property.
			return NumberUtils.valueOf(new java.lang.Double(java.lang.Math.PI), props.getBoolean("use.decimal"));
		}

		public PiToken() : base(1)
		{
			functionName = "PI";
			functionFullName = "PI";
			functionDescription = "Returns the number 3.141592653589793, the mathematical constant pi, accurate to 15 digits.";
			// The declared count of zero matches the size check in evalIn, and the three empty
			// arrays below keep the argument metadata in line with it.
			numberOfArguments = new java.lang.Integer(0);
			argumentName = new string[0];
			argumentDescription = new string[0];
			argumentType = new string[0];
			category = "Math & Trig";
		}
	}
}
