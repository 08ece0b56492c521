/*
 * Evaluates an exclusive-or of two operands. Any error string found by isErrorParams is returned
 * first, and after LogicToken.convert the result is TRUE only when exactly one operand is true.
 */
namespace net.obteren.util.macro.tokens
{
	using System;
	using System.Runtime.CompilerServices;
	using global::net.obteren.datasource;
	using global::net.obteren.xmlreport;
	using IKVM.Attributes;
	using java = global::java;
	using java.text;
	using java.util;

	public class XorToken : LogicToken
	{
		[LineNumberTable(new byte[]
		{
			159,
			157,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public XorToken()
			: base(5)
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			162,
			114,
			146,
			105,
			99,
			130,
			103,
			135,
			112,
			127,
			7
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.windward.env.EquationException" })]
		internal override object evalIn(global::net.obteren.datasource.DataSourceNode node, global::net.obteren.datasource.DataSourceNode[] nodes, global::java.util.Locale locale, global::net.obteren.xmlreport.ReportProperties properties)
		{
			// Both operands are evaluated before the error check, so an error from either side is
			// caught.
			object left = this.getToken(0).evalScalar(node, nodes, locale, properties);
			object right = this.getToken(1).evalScalar(node, nodes, locale, properties);
			global::System.String errors = base.isErrorParams(left, right);
			if (errors != null)
			{
				return errors;
			}
			left = LogicToken.convert(left);
			right = LogicToken.convert(right);
			if (left is global::java.lang.Boolean && right is global::java.lang.Boolean)
			{
				// Returns the shared Boolean constants: equal values give FALSE and differing
				// values give TRUE.
				return (!(((global::java.lang.Boolean)left).booleanValue() ^ ((global::java.lang.Boolean)right).booleanValue())) ? global::java.lang.Boolean.FALSE : global::java.lang.Boolean.TRUE;
			}
			// If either converted operand is not a Boolean, the result is #VALUE!.
			return "#VALUE!";
		}

		public override global::System.String toString()
		{
			return "^";
		}
	}
}
