/*
 * Implements the zero-argument TRUE function, which returns java.lang.Boolean.TRUE whatever the
 * data source, node stack, locale or report properties.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using java.lang;
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.util.macro.tokens
{
	public class TrueToken : FuncToken
	{
		public static void __clinit()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 154, 105, 107, 107, 107, 108, 108, 108, 108,
			107
		})]
		public TrueToken() : base(1)
		{
			functionName = "TRUE";
			functionFullName = "TRUE()";
			functionDescription = "Returns the logical value TRUE.";
			numberOfArguments = Integer.valueOf(0);
			argumentName = new string[0];
			argumentDescription = new string[0];
			argumentType = new string[0];
			category = "Logical";
		}

		public override bool isUnary()
		{
			// Unlike TRIM, UPPER and the two time conversions here, TRUE reports itself as unary.
			return true;
		}

		[Throws(new string[] { "net.obteren.env.EquationException" })]
		[LineNumberTable(28)]
		internal override object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
		{
			// Children are never read, so any arguments attached to this token are ignored.
			return java.lang.Boolean.TRUE;
		}

		[HideFromJava]
		static TrueToken()
		{
			FuncToken.__clinit();
		}
	}
}
