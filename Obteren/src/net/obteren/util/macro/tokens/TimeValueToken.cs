/*
 * Implements TIMEVALUE by reading exactly three numeric arguments for hours, minutes and seconds.
 * It converts them to a total count of seconds and returns that count as a fraction of a day, in a
 * Double. A non-numeric argument yields "#N/A".
 */
namespace net.obteren.util.macro.tokens;
using System;
using net.obteren.datasource;
using net.obteren.xmlreport;
public class TimeValueToken : FuncToken
{
	public TimeValueToken() : base(1) {
		functionName = "TIMEVALUE";
		functionFullName = "TIMEVALUE(hour,minute,second)";
		functionDescription = "Returns the decimal number of the time.";
		numberOfArguments = new java.lang.Integer(3);
		argumentName = new String[]{"Hour", "Minute", "Second"};
		argumentDescription = new String[]{"is the number for the hour.", "is the number for the minute.", "is the number for the second."};
		argumentType = new String[]{"number", "number", "number"};
		category = "Date & Time";
	}
	public override bool isUnary() {
		return false;
	}
	internal override Object evalIn(DataSourceNode xmlNode, DataSourceNode[] allRecords, java.util.Locale locale, ReportProperties props) {
		if (tokens.size() != 3) {
			throw new net.obteren.env.EquationException("Invalid number of parameters for "
					 + "TimeValue() (need 3; found " + tokens.size() + ")", 1);
		}
		Object pa0 = getToken(0).evalScalar(xmlNode, allRecords, locale, props);
		// Only values that are already Number objects are accepted, and strings are not parsed.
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
		// longValue drops fractions before the arithmetic. For example, 6, 30, 0 gives 6*3600 +
		// 30*60 + 0 = 23400 seconds. No range check is done, so 30 hours gives a result above 1.
		double numSecs = ((((hours.longValue()) * 60) * 60) + ((minutes.longValue()) * 60) + seconds.longValue()) * (1.0);
		// A day has 86400 seconds, so 23400 / 86400 is about 0.2708.
		double secsInDay = 24 * 60 * 60;
		return new java.lang.Double((double) (numSecs / secsInDay));
	}
}
