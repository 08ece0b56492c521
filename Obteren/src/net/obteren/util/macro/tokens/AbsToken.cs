/*
 * Evaluates the one-argument ABS function. The first child token is evaluated to a scalar, and any
 * error marker it yields is returned unchanged. A number becomes its absolute value; any other
 * value becomes "#VALUE!".
 */
using System;

using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.number;
using net.obteren.xmlreport;


namespace net.obteren.util.macro.tokens
{
	public class AbsToken: FuncToken
	{
		public AbsToken() : base(1)
		{
			this.functionName = "ABS";
			this.functionFullName = "ABS(number)";
			this.functionDescription = "Returns the absolute value of a number, a number without a sign.";
			numberOfArguments = (java.lang.Integer.valueOf(1));
			argumentName = new string[] { "Number" };
			argumentDescription = new string[] { "is the real number for which you want the absolute value" };
			argumentType = new string[] { "number" };
			this.category = "Math & Trig";
		}

		public override bool isUnary()
		{
			return true;
		}

		override internal object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, java.util.Locale locale, ReportProperties reportProperties)
		{
			// Only an empty argument list throws; if there are extra child tokens, only the first
			// is read.
			if (this.tokens.size() == 0)
			{
				throw new EquationException("Missing parameter for ABS()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
			}
			object value = getToken(0).evalScalar(topNode, nodeStack, locale, reportProperties);
			string err = isErrorParams(value);
			if (err != null)
			{
				return err;
			}
			// The "use.decimal" report property goes to NumberUtils.abs. A non-number result is a
			// one-element array holding "#VALUE!", not the bare string.
			if (value is java.lang.Number)
				value = NumberUtils.abs((java.lang.Number)value, reportProperties.getBoolean("use.decimal"));
			else
				value = new object[] { "#VALUE!" };

			return value;
		}
	}
}
