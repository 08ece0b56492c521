/*
 * Implements TIMEZONE, which takes exactly one date argument and returns the ID of that date's
 * time zone as a string. Any argument that getDateParam does not resolve to an IxriZa is returned
 * unchanged.
 */
namespace net.obteren.util.macro.tokens;
using System;
using net.obteren.datasource;
using net.obteren.xmlreport;
public class TimeZoneToken : FuncToken
{
	public TimeZoneToken() : base(1) {
		functionName = "TIMEZONE";
		functionFullName = "TimeZone(datetime)";
		functionDescription = "Returns the time zone of a datetime.";
		argumentName = new String[]{"date"};
		argumentDescription = new String[]{"A datetime"};
		argumentType = new String[]{"date"};
		numberOfArguments = new java.lang.Integer(argumentName.Length);
		category = "Date & Time";
	}
	public override bool isUnary() {
		return false;
	}
	internal override Object evalIn(DataSourceNode xmlNode, DataSourceNode[] allRecords, java.util.Locale locale, ReportProperties props) {
		if (tokens.size() != 1) {
			throw new net.obteren.env.EquationException("Invalid number of parameters for "
					 + "TimeZone() (need 1; found " + tokens.size() + ")", 1);
		}
		// getDateParam either gives an IxriZa or some other value, and that other value is passed
		// through as the result so it reaches the caller as is.
		Object date = getDateParam(xmlNode, allRecords, locale, 0, props);
		if (!(date is net.obteren.util.datetime.IxriZa)) {
			return date;
		}
		java.time.ZonedDateTime zdt = ((net.obteren.util.datetime.IxriZa) date).getZonedDateTime();
		// getId gives a region ID such as "UTC" for region zones, or an offset such as "+02:00"
		// for fixed-offset zones.
		return zdt.getZone().getId();
	}
}
