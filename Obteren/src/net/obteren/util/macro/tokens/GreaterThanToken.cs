/*
 * Evaluates the > operator. Both operands are evaluated first and error values pass through.
 * Numbers are compared through NumberUtils with use.decimal. Other values are compared as IxriZa
 * after IxriZa.tryParse, with #VALUE! when either cannot be turned into one.
 */
using System;
using IKVM.Attributes;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.datetime;
using net.obteren.util.number;
using net.obteren.xmlreport;
using java.util;

namespace net.obteren.util.macro.tokens
{
	public class GreaterThanToken : LogicToken
	{
		/// <summary>
		/// Priority 4, the same as &gt;=.
		/// </summary>
		public GreaterThanToken() : base(4)
		{
		}

		[Throws(new string[]
		{
			"net.obteren.env.EquationException"
		})]
		internal override object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
		{
			object result1 = getToken(0).evalScalar(topNode, nodeStack, locale, properties);
			object result2 = getToken(1).evalScalar(topNode, nodeStack, locale, properties);
			string error;
			if ((error = isErrorParams(result1, result2)) != null)
			{
				return error;
			}
			if (result1 is java.lang.Number && result2 is java.lang.Number)
			{
				// A comparison of zero or below gives FALSE, so equal numbers are not greater; 3
				// against 3 gives FALSE.
				return (NumberUtils.compare((java.lang.Number)result1, (java.lang.Number)result2, properties.getBoolean("use.decimal")) <= 0) ? java.lang.Boolean.FALSE : java.lang.Boolean.TRUE;
			}
			result1 = IxriZa.tryParse(result1);
			result2 = IxriZa.tryParse(result2);
			if (result1 is IxriZa && result2 is IxriZa)
			{
				return java.lang.Boolean.valueOf(((IxriZa)result1).compareTo(result2) > 0);
			}
			return "#VALUE!";
		}

		public override string ToString()
		{
			return ">";
		}
	}
}
