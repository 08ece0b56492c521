/*
 * Implements the && operator with short-circuiting: the left operand is evaluated and converted
 * first, and the right one is evaluated only when the left is true. An error marker from either
 * side is returned unchanged. A value that does not convert to a Boolean gives "#VALUE!", and TRUE
 * needs both sides true.
 */
using System;

using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;


namespace net.obteren.util.macro.tokens
{
	public class AndToken:LogicToken
	{
		public AndToken() : base(5)
		{
		}

		override internal object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, java.util.Locale locale, ReportProperties reportProperties)
		{
			object left = getToken(0).evalScalar(topNode, nodeStack, locale, reportProperties);
			string err = isErrorParams(left);
			if (err != null)
			{
				return err;
			}
			left = convert(left);
			if (!(left is java.lang.Boolean))
				return "#VALUE!";
			else if (!((java.lang.Boolean) left).booleanValue())
				return java.lang.Boolean.FALSE;

			object right = getToken(1).evalScalar(topNode, nodeStack, locale, reportProperties);
			err = isErrorParams(right);
			if (err != null)
			{
				return err;
			}
			right = convert(right);
			if (!(right is java.lang.Boolean))
				return "#VALUE!";
			else if (!((java.lang.Boolean) right).booleanValue())
				return java.lang.Boolean.FALSE;
			return java.lang.Boolean.TRUE;
		}

		public override string ToString()
		{
			return "&&";
		}
	}
}
