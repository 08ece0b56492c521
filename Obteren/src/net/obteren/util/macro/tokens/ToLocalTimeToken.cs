/*
 * Implements the one-argument TOLOCALTIME macro function. It evaluates its single child token and
 * reads the value as a datetime through IxriZa.tryParse. It then returns a new IxriZa holding the
 * same instant in the JVM's default time zone. A null argument yields the text "#N/A" instead of a
 * datetime. A wrong child count raises an EquationException with subtype 1, and Java exceptions
 * during evaluation or conversion are wrapped in one with subtype 0.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using java.lang;
using java.time;
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.datetime;
using net.obteren.xmlreport;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.util.macro.tokens
{
	public class ToLocalTimeToken : FuncToken
	{
		public static void __clinit()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 170, 105, 107, 107, 107, 116, 116, 116, 114,
			107
		})]
		public ToLocalTimeToken() : base(1)
		{
			functionName = "TOLOCALTIME";
			functionFullName = "ToLocalTime(date)";
			functionDescription = "Converts a UTC DateTimeToken to the DateTimeToken in the local timezone.";
			argumentName = new string[] { "date" };
			argumentDescription = new string[] { "A datetime that is in the UTC timezone." };
			argumentType = new string[] { "date" };
			// numberOfArguments is derived from argumentName, so the two stay in step if arguments
			// are added.
			numberOfArguments = Integer.valueOf(argumentName.Length);
			category = "Date & Time";
		}

		public override bool isUnary()
		{
			return false;
		}

		[Throws(new string[] { "net.obteren.env.EquationException" })]
		[LineNumberTable(new byte[]
		{
			159, 187, 110, 191, 27, 114, 99, 168,
			113, 108, 159, 9, 98
		})]
		internal override object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
		{
			// Exactly one child is required; zero or two children both fail here before anything
			// is evaluated.
			if (tokens.size() != 1)
			{
				string message = new StringBuilder().append("Invalid number of parameters for ToLocalTime() (need 1; found ").append(tokens.size()).append(")")
					.toString();
				int subType = 1;
				Throwable.__n350b49d78442d68bfb57f494();
				throw new EquationException(message, subType);
			}
			try
			{
				object parameter = getToken(0).evalScalar(topNode, nodeStack, locale, properties);
				if (parameter == null)
				{
					return "#N/A";
				}
				// The cast assumes tryParse yields an IxriZa; anything else raises a cast
				// exception that the catch below turns into an EquationException.
				OffsetDateTime offsetDateTime = ((IxriZa)IxriZa.tryParse(parameter)).getOffsetDateTime();
				// Keeps the instant and changes only the zone: 12:00Z becomes 14:00+02:00 when the
				// default zone is two hours ahead of UTC.
				ZonedDateTime zonedDateTime = offsetDateTime.atZoneSameInstant(ZoneId.systemDefault());
				IxriZa ixriZa = new IxriZa(zonedDateTime);
				return ixriZa;
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception javaException = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				// A null mapping means the exception is not a java.lang.Exception, so it
				// propagates unchanged instead of being wrapped.
				if (javaException == null)
				{
					throw;
				}
				string message = new StringBuilder().append("Problem evaluating ToLocalTime function for expression: ")
					.append(tokens.get(0))
					.toString();
				global::java.lang.Exception cause = javaException;
				int subType = 0;
				Throwable.__n350b49d78442d68bfb57f494();
				throw new EquationException(message, cause, subType);
			}
		}

		[HideFromJava]
		static ToLocalTimeToken()
		{
			FuncToken.__clinit();
		}
	}
}
