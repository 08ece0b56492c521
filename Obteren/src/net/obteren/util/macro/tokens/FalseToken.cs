/*
 * Supplies the FALSE() formula function. Evaluation ignores every argument and the context and
 * returns the boxed java.lang.Boolean.FALSE. The constructor only fills in descriptive metadata,
 * declaring zero arguments and the Logical category.
 */
using System;
using IKVM.Attributes;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.number;
using net.obteren.xmlreport;
using java.util;

namespace net.obteren.util.macro.tokens
{
	public class FalseToken : FuncToken
	{
		public override bool isUnary()
		{
			return true;
		}

		public FalseToken() : base(1)
		{
			functionName = "FALSE";
			functionFullName = "FALSE()";
			functionDescription = "Returns the logical value FALSE.";
			numberOfArguments = java.lang.Integer.valueOf(0);
			argumentName = new string[0];
			argumentDescription = new string[0];
			argumentType = new string[0];
			category = "Logical";
		}

		[Throws(new string[]
		{
			"net.obteren.env.EquationException"
		})]
		internal override object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
		{
			// The shared constant is returned directly, so no argument tokens are ever evaluated.
			return java.lang.Boolean.FALSE;
		}
	}
}
