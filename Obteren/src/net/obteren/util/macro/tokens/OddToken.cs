/*
 * Implements the ODD macro function on one argument. Error values from the argument are passed
 * through, and a non-number gives "#VALUE!". Otherwise the value is rounded away from zero to an
 * integer, and an even result is moved one further from zero. All arithmetic goes through
 * NumberUtils with the report's "use.decimal" flag.
 */
using IKVM.Runtime;
using java.lang;
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.datetime;
using net.obteren.util.number;
using net.obteren.util.macro;
using net.obteren.xmlreport;
#pragma warning disable 1591

namespace net.obteren.util.macro.tokens
{
	public class OddToken : FuncToken
	{
		public OddToken() : base(1)
		{
			this.functionName = "ODD";
			this.functionFullName = "ODD(number)";
			this.functionDescription = "Returns number rounded up to the nearest odd integer.";
			this.numberOfArguments = Integer.valueOf(1);
			this.argumentName = new string[]
			{
				"Number"
			};
			this.argumentDescription = new string[]
			{
				"is the number, any real number."
			};
			this.argumentType = new string[]
			{
				"number"
			};
			this.category = "Math & Trig";
		}

		public override bool isUnary()
		{
			return true;
		}

		internal override object evalIn(DataSourceNode node, DataSourceNode[] aux, Locale local, ReportProperties rprops)
		{
			if (this.tokens.size() < 1)
			{
				throw new EquationException("Missing parameter for ODD()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
			}
			object parameter = this.getToken(0).evalScalar(node, aux, local, rprops);
			string text;
			if ((text = isErrorParams(parameter)) != null)
			{
				return text;
			}
			if (!(parameter is Number))
			{
				return "#VALUE!";
			}
			Double x = Double.valueOf(((Number)parameter).doubleValue());
			Number number;
			// Rounding away from zero uses ceiling for non-negative values and floor for negative
			// ones: 2.1 becomes 3 and -2.1 becomes -3.
			if (x.doubleValue() >= 0.0)
			{
				number = NumberUtils.ceiling(x, rprops.getBoolean("use.decimal"));
			}
			else
			{
				number = NumberUtils.floor(x, rprops.getBoolean("use.decimal"));
			}
			// Even results step one further from zero. For example 1.5 → 2 → 3, -3.5 → -4 → -5,
			// and 0 stays 0 after ceiling, then becomes 1.
			if (number.longValue() % 2L == 0L)
			{
				if (number.longValue() >= 0L)
				{
					number = NumberUtils.add(number, Integer.valueOf(1), rprops.getBoolean("use.decimal"));
				}
				else
				{
					number = NumberUtils.subtract(number, Integer.valueOf(1), rprops.getBoolean("use.decimal"));
				}
			}
			return number;
		}
	}
}
