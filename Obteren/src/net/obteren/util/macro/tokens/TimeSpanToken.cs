/*
 * Implements TIMESPAN, which builds a DateTimeSpan from hours, minutes and seconds so it can be
 * added to a time. The call must have exactly three arguments. Each argument is evaluated as a
 * scalar and must already be a Number.
 */
namespace net.obteren.util.macro.tokens;
using System;
using net.obteren.datasource;
using net.obteren.xmlreport;

public class TimeSpanToken : FuncToken
{
	public TimeSpanToken() : base(1) {
		functionName = "TIMESPAN";
		functionFullName = "TIMESPAN(hours,minutes,seconds)";
		functionDescription = "Can be added to a time to offset it.";
		numberOfArguments = new java.lang.Integer(3);
		argumentName = new String[]{"Hours", "Minutes", "Seconds"};
		argumentDescription = new String[]{"is the number of hours to offset.", "is the number of minutes to offset.", "is the number of seconds to offset."};
		argumentType = new String[]{"number", "number", "number"};
		category = "Date & Time";
	}
	public override bool isUnary() {
		return false;
	}
	internal override Object evalIn(DataSourceNode xmlNode, DataSourceNode[] allRecords, java.util.Locale locale, ReportProperties props) {
		// A count other than three throws an EquationException with code 1 instead of returning an
		// error value.
		if (tokens.size() != 3) {
			throw new net.obteren.env.EquationException("Invalid number of parameters for "
					 + "TIMESPAN() (need 3; found " + tokens.size() + ")", 1);
		}
		Object pa0 = getToken(0).evalScalar(xmlNode, allRecords, locale, props);
		// The argument is not converted, so a numeric string such as "5" also yields "#N/A".
		if (!(pa0 is java.lang.Number)) {
			return "#N/A";
		}
		java.lang.Number hours = (java.lang.Number) pa0;
		Object pa1 = getToken(1).evalScalar(xmlNode, allRecords, locale, props);
		if (!(pa1 is java.lang.Number)) {
			return "#N/A";
		}
		java.lang.Number minutes = (java.lang.Number) pa1;
		Object pa2 = getToken(2).evalScalar(xmlNode, allRecords, locale, props);
		if (!(pa2 is java.lang.Number)) {
			return "#N/A";
		}
		java.lang.Number seconds = (java.lang.Number) pa2;
		// The first three span components are always 0. Hours, minutes and seconds are passed
		// unchanged, so 90 minutes is not folded into hours here.
		return new DateTimeSpan(java.lang.Integer.valueOf(0), java.lang.Integer.valueOf(0), java.lang.Integer.valueOf(0), hours, minutes, seconds);
	}
}
