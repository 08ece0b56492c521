/*
 * Stands for "(" in a token stream and prints as "(". Evaluating it always throws
 * EquationException with code 1, so any open parenthesis still present at evaluation time is
 * treated as an error.
 */
using IKVM.Runtime;
using java.lang;
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.number;
using net.obteren.util.macro;
using net.obteren.xmlreport;
#pragma warning disable 1591

namespace net.obteren.util.macro.tokens
{
	public class OpenParenToken : Token
	{
		public OpenParenToken() : base(0)
		{
		}

		internal override object evalIn(DataSourceNode node, DataSourceNode[] aux, Locale local, ReportProperties rprops)
		{
			throw new EquationException("ObterenMacroEvaluatoruator:OpenParenToken - Illegal paranthesis usage", 1);
		}

		public override string toString()
		{
			return "(";
		}
	}
}
