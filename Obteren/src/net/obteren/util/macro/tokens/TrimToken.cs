/*
 * Implements TRIM. It evaluates its first child to a scalar and returns that value's text with
 * leading and trailing whitespace removed by Java's String.trim.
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
	public class TrimToken : FuncToken
	{
		public static void __clinit()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 157, 105, 107, 107, 107, 108, 116, 116, 116,
			107
		})]
		public TrimToken() : base(1)
		{
			functionName = "TRIM";
			functionFullName = "TRIM(text)";
			functionDescription = "Returns the text with the whitespace removed from the beginning and the end.";
			numberOfArguments = Integer.valueOf(1);
			argumentName = new string[] { "Text" };
			argumentDescription = new string[] { "is the text string from which you want to remove starting and ending whitespace." };
			argumentType = new string[] { "text" };
			category = "Text";
		}

		public override bool isUnary()
		{
			return false;
		}

		[Throws(new string[] { "net.obteren.env.EquationException" })]
		[LineNumberTable(new byte[]
		{
			159, 173, 109, 145, 114, 99, 134
		})]
		internal override object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
		{
			// Only the no-argument case is rejected; any children after the first are never
			// evaluated.
			if (tokens.size() == 0)
			{
				string message = "Missing parameter for TRIM()";
				int subType = 1;
				Throwable.__n350b49d78442d68bfb57f494();
				throw new EquationException(message, subType);
			}
			object parameter = getToken(0).evalScalar(topNode, nodeStack, locale, properties);
			if (parameter == null)
			{
				// A null argument yields "#N/A" rather than an empty string.
				return "#N/A";
			}
			// Non-string values are trimmed through their ToString. Java's trim strips characters
			// at or below U+0020, so "  ab\t" becomes "ab".
			return java.lang.String.instancehelper_trim(parameter.ToString());
		}

		[HideFromJava]
		static TrimToken()
		{
			FuncToken.__clinit();
		}
	}
}
