/*
 * Implements TODAY, which takes no arguments and returns an IxriZa for midnight of the current
 * date.
 */
namespace net.obteren.util.macro.tokens;
using System;
using net.obteren.datasource;
using net.obteren.xmlreport;
public class TodayToken : FuncToken
{
	public TodayToken() : base(1) {
		functionName = "TODAY";
		functionFullName = "TODAY()";
		functionDescription = "Returns the current date in the UTC timezone.";
		numberOfArguments = new java.lang.Integer(0);
		argumentName = new String[0];
		argumentDescription = new String[0];
		argumentType = new String[0];
		category = "Date & Time";
	}
	public override bool isUnary() {
		return false;
	}
	internal override Object evalIn(DataSourceNode xmlNode, DataSourceNode[] allRecords, java.util.Locale locale, ReportProperties props) {
		// LocalDate.now() reads the date in the JVM's default time zone, and that date's start of
		// day is then placed in the UTC zone.
		return new net.obteren.util.datetime.IxriZa(java.time.LocalDate.now().atStartOfDay().atZone(java.time.ZoneId.of("UTC")));
	}
}
