/*
 * Evaluates the >= operator. Both operands are evaluated before any error check, and an error
 * value from either is returned. Two numbers are compared through NumberUtils using use.decimal.
 * Otherwise both go through IxriZa.tryParse and are compared with compareTo when both come back as
 * IxriZa; any other pair yields #VALUE!.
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
	public class GreaterThanEqualsToken : LogicToken
	{
		public GreaterThanEqualsToken() : base(4)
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
				// The result is TRUE unless the comparison is negative, so equal numbers give
				// TRUE.
				return (NumberUtils.compare((java.lang.Number)result1, (java.lang.Number)result2, properties.getBoolean("use.decimal")) < 0) ? java.lang.Boolean.FALSE : java.lang.Boolean.TRUE;
			}
			result1 = IxriZa.tryParse(result1);
			result2 = IxriZa.tryParse(result2);
			if (result1 is IxriZa && result2 is IxriZa)
			{
				return java.lang.Boolean.valueOf(((IxriZa)result1).compareTo(result2) >= 0);
			}
			return "#VALUE!";
		}

		public override string ToString()
		{
			return ">=";
		}
	}
}
