/*
 * Logical OR with short-circuiting. The left operand is evaluated first: error values pass
 * through, the value is normalised by LogicToken.convert, and a non-Boolean gives "#VALUE!". A
 * true left operand returns TRUE without evaluating the right one, so errors in the right operand
 * are not reported in that case.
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
	public class OrToken : LogicToken
	{
		public OrToken() : base(5)
		{
		}

		internal override object evalIn(DataSourceNode node, DataSourceNode[] aux, Locale local, ReportProperties rprops)
		{
			object left = this.getToken(0).evalScalar(node, aux, local, rprops);
			string errors;
			if ((errors = isErrorParams(left)) != null)
			{
				return errors;
			}
			left = LogicToken.convert(left);
			if (!(left is Boolean))
			{
				return "#VALUE!";
			}
			if (((Boolean)left).booleanValue())
			{
				return Boolean.TRUE;
			}
			// Reached only when the left operand is FALSE, so the result is simply the right
			// operand's Boolean value.
			object right = this.getToken(1).evalScalar(node, aux, local, rprops);
			if ((errors = isErrorParams(right)) != null)
			{
				return errors;
			}
			right = LogicToken.convert(right);
			if (!(right is Boolean))
			{
				return "#VALUE!";
			}
			if (!((Boolean)right).booleanValue())
			{
				return Boolean.FALSE;
			}
			return Boolean.TRUE;
		}

		public override string toString()
		{
			return "||";
		}
	}
}
