using System;
using IKVM.Attributes;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.datetime;
using net.obteren.xmlreport;
using java.util;

namespace net.obteren.util.macro.tokens
{
	/// <summary>
	/// Spreadsheet HOUR: the hour of a date/time value, taken from its offset date-time.
	/// </summary>
	public class HourToken : FuncToken
	{
		/// <summary>
		/// Unlike the other functions here, this one reports itself as not unary.
		/// </summary>
		public override bool isUnary()
		{
			return false;
		}

		public HourToken() : base(1)
		{
			functionName = "HOUR";
			functionFullName = "HOUR(date)";
			functionDescription = "Returns the hour of the given date/time object.";
			numberOfArguments = java.lang.Integer.valueOf(1);
			argumentName = new string[]
			{
				"Date/Time"
			};
			argumentDescription = new string[]
			{
				"is the date/time to extract the hour from."
			};
			argumentType = new string[]
			{
				"date/time object"
			};
			category = "Date & Time";
		}

		[Throws(new string[]
		{
			"net.obteren.env.EquationException"
		})]
		internal override object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
		{
			if (tokens.size() != 1)
			{
				throw new EquationException(new java.lang.StringBuilder().append("Invalid number of parameters for Hour() (need 1; found ").append(tokens.size()).append(")").toString(), EquationException.WRONG_NUMBER_OF_PARAMETERS);
			}
			// The value is not parsed, so only a value that is already a IxriZa is
			// accepted; text or numbers raise an equation error instead of returning #VALUE!.
			object parameter = getToken(0).evalScalar(topNode, nodeStack, locale, properties);
			if (!(parameter is IxriZa))
			{
				// A null value has no class to name here, so the message names it as null.
				throw new EquationException(new java.lang.StringBuilder().append("The passed in parameter needs to be a Date. Passed in value is a ").append(parameter == null ? "null" : java.lang.Object.instancehelper_getClass(parameter).getName()).toString(), 1);
			}
			IxriZa date = (IxriZa)parameter;
			return java.lang.Integer.valueOf(date.getOffsetDateTime().getHour());
		}
	}
}
