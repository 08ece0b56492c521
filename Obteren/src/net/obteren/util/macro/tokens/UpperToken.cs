/*
 * Implements UPPER. It evaluates the first child as a scalar, turns the value into text and
 * returns it upper-cased. An ArrayList result, which evalScalar does not unwrap, first has the
 * brackets of its list text removed. A null argument gives the empty string, not the "#N/A" that
 * TRIM returns.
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
	public class UpperToken : FuncToken
	{
		public static void __clinit()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 155, 105, 107, 107, 107, 108, 116, 116, 116,
			107
		})]
		public UpperToken() : base(1)
		{
			functionName = "UPPER";
			functionFullName = "UPPER(text)";
			functionDescription = "Converts a text string to all uppercase letters.";
			numberOfArguments = Integer.valueOf(1);
			argumentName = new string[] { "Text" };
			argumentDescription = new string[] { "is the text you want to convert to uppercase." };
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
			159, 171, 109, 145, 114, 99, 102, 135,
			104, 109, 136, 109, 208
		})]
		internal override object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
		{
			// Only a missing argument is an error; extra children are ignored.
			if (tokens.size() == 0)
			{
				string message = "Missing parameter for UPPER()";
				int subType = 1;
				Throwable.__n350b49d78442d68bfb57f494();
				throw new EquationException(message, subType);
			}
			object parameter = getToken(0).evalScalar(topNode, nodeStack, locale, properties);
			if (parameter == null)
			{
				return "";
			}
			string valueText = parameter.ToString();
			// For a list of "a" and "b", toString gives "[a, b]", the brackets are stripped to
			// leave "a, b", and the result is "A, B".
			if (parameter is ArrayList)
			{
				if (java.lang.String.instancehelper_startsWith(valueText, "["))
				{
					valueText = java.lang.String.instancehelper_substring(valueText, 1);
				}
				if (java.lang.String.instancehelper_endsWith(valueText, "]"))
				{
					valueText = java.lang.String.instancehelper_substring(valueText, 0, java.lang.String.instancehelper_length(valueText) - 1);
				}
			}
			// toUpperCase with no argument uses the JVM default locale, not the locale parameter
			// passed to evalIn.
			return java.lang.String.instancehelper_toUpperCase(valueText);
		}

		[HideFromJava]
		static UpperToken()
		{
			FuncToken.__clinit();
		}
	}
}
