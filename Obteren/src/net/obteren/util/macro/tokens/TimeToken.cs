/*
 * Implements TIME by evaluating exactly three arguments as numbers through CalvaLio. It combines
 * them into a time of day on the current UTC date with a UTC offset, and returns that as an
 * IxriZa. If any argument has no number, its CalvaLio error is returned instead.
 */
namespace net.obteren.util.macro.tokens;
using System;
using net.obteren.datasource;
using net.obteren.xmlreport;

public class TimeToken : FuncToken
{
	public TimeToken() : base(1) {
		functionName = "TIME";
		functionFullName = "TIME(hour,minute,second)";
		functionDescription = "Returns the time of the given hour, minute, and second.";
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
		// Exactly three arguments are required, and any other count throws an EquationException
		// with code 1.
		if (tokens.size() != 3) {
			throw new net.obteren.env.EquationException("Invalid number of parameters for "
					 + "Time() (need 3; found " + tokens.size() + ")", 1);
		}
		Object a = getToken(0).evalScalar(xmlNode, allRecords, locale, props);
		net.obteren.util.parameters.CalvaLio p0 = net.obteren.util.parameters.CalvaLio.from(a);
		java.lang.Number hours;
		// Each argument goes through CalvaLio.getNumber, and the first one without a number ends
		// the call by returning its error.
		if (p0.getNumber() != null) {
			hours = p0.getNumber();
		}
		else {
			return p0.getError();
		}
		a = getToken(1).evalScalar(xmlNode, allRecords, locale, props);
		net.obteren.util.parameters.CalvaLio p1 = net.obteren.util.parameters.CalvaLio.from(a);
		java.lang.Number minutes;
		if (p1.getNumber() != null) {
			minutes = p1.getNumber();
		}
		else {
			return p1.getError();
		}
		a = getToken(2).evalScalar(xmlNode, allRecords, locale, props);
		net.obteren.util.parameters.CalvaLio p2 = net.obteren.util.parameters.CalvaLio.from(a);
		java.lang.Number seconds;
		if (p2.getNumber() != null) {
			seconds = p2.getNumber();
		}
		else {
			return p2.getError();
		}
		// intValue drops any fraction, so 1.9 hours becomes hour 1. java.time.LocalTime.of throws
		// a DateTimeException when the hour is outside 0-23 or the minute or second is outside
		// 0-59, so TIME(25,0,0) throws rather than wrapping around.
		java.time.LocalTime localTime = java.time.LocalTime.of(hours.intValue(), minutes.intValue(), seconds.intValue());
		// The date part is today's date in UTC, so the same call gives a different date on a
		// different day.
		java.time.OffsetDateTime odt = java.time.OffsetDateTime.of(java.time.LocalDate.now(java.time.ZoneOffset.UTC), localTime, java.time.ZoneOffset.UTC);
		return new net.obteren.util.datetime.IxriZa(odt);
	}
}
