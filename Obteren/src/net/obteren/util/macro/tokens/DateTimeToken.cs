/*
 * Evaluates a six-argument formula call into a single UTC date-time. evalIn first requires exactly
 * six child tokens, then evaluates them left to right. Each result goes through CalvaLio, and the
 * method returns that CalvaLio's error object as soon as one yields no number. The six numbers are
 * narrowed to int and passed to OffsetDateTime.of with zero nanoseconds and a UTC offset, and the
 * result is wrapped in an IxriZa. The constructor only sets the descriptive metadata inherited
 * from FuncToken.
 */
using net.obteren.env;
using net.obteren.datasource;
using net.obteren.util.datetime;
using net.obteren.util.parameters;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{

   /// <summary>
   /// Formula function DATETIME(year,month,day,hour,minute,second), returning a UTC date-time.
   /// </summary>
   public class DateTimeToken:net.obteren.util.macro.tokens.FuncToken
   {

		/// <summary>
		/// Only metadata is set here. evalIn reads none of these fields, so its own count check
		/// decides what a call accepts.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 168, 105, 107, 107, 107, 108, 127, 5, 159, 29, 127, 29, 107 })]
		public DateTimeToken():base(1)
		{
			this.functionName = "DATETIME";
			this.functionFullName = "DATETIME(year,month,day,hour,minute,second)";
			this.functionDescription = "Returns the requested date and time.";
			this.numberOfArguments = java.lang.Integer.valueOf(3);
			this.argumentName = new System.String[]{"Year", "Month", "Day, Hour, Minute, Second"};
			this.argumentDescription = new System.String[]{"is the number for the year.", "is the number for the month.", "is the number for the day.", "is the number for the hour (0..23).", "is the number for the minute.", "is the number for the second."};
			this.argumentType = new System.String[]{"number", "number", "number", "number", "number", "number"};
			this.category = "Date & Time";
		}


		public override bool  isUnary()
		{
			return false;
		}


		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new System.String[]{"net.windward.env.EquationException"})]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 185, 110, 255, 27, 73, 114, 103, 104, 137, 169, 114, 104, 105, 139, 170, 115, 105, 105, 139, 170, 115, 105, 105, 139, 170, 115, 105, 105, 139, 170, 115, 105, 105, 139, 170, 127, 23 })]
		internal override System.Object evalIn(net.obteren.datasource.DataSourceNode contextXml, net.obteren.datasource.DataSourceNode[] groupData, java.util.Locale locale, net.obteren.xmlreport.ReportProperties reportProperties)
		{
			// Six arguments are required here even though numberOfArguments says 3.
			if (tokens.size() != 6)
				throw new net.obteren.env.EquationException("Invalid number of parameters for Date() (need 6; found " + tokens.size() + ")", net.obteren.env.EquationException.WRONG_NUMBER_OF_PARAMETERS);
			// Arguments are evaluated in order, and the first one that is not a number returns its
			// error, so the remaining ones are skipped.
			System.Object v = getToken(0).evalScalar(contextXml, groupData, locale, reportProperties);
			net.obteren.util.parameters.CalvaLio num = net.obteren.util.parameters.CalvaLio.from(v);
			java.lang.Number year;
			if (num.getNumber() != null)
				year = num.getNumber();
			else
				return num.getError();

			java.lang.Number month;
			v = getToken(1).evalScalar(contextXml, groupData, locale, reportProperties);
			net.obteren.util.parameters.CalvaLio numMonth = net.obteren.util.parameters.CalvaLio.from(v);
			if (numMonth.getNumber() != null)
				month = numMonth.getNumber();
			else
				return numMonth.getError();

			java.lang.Number day;
			v = getToken(2).evalScalar(contextXml, groupData, locale, reportProperties);
			net.obteren.util.parameters.CalvaLio numDay = net.obteren.util.parameters.CalvaLio.from(v);
			if (numDay.getNumber() != null)
				day = numDay.getNumber();
			else
				return numDay.getError();

			// Hour, minute and second follow the same steps as the date parts. If CalvaLio yields
			// no number for the hour, its error is returned and minute and second are never
			// evaluated.
			java.lang.Number hour;
			v = getToken(3).evalScalar(contextXml, groupData, locale, reportProperties);
			net.obteren.util.parameters.CalvaLio numHour = net.obteren.util.parameters.CalvaLio.from(v);
			if (numHour.getNumber() != null)
				hour = numHour.getNumber();
			else
				return numHour.getError();

			java.lang.Number minute;
			v = getToken(4).evalScalar(contextXml, groupData, locale, reportProperties);
			net.obteren.util.parameters.CalvaLio numMinute = net.obteren.util.parameters.CalvaLio.from(v);
			if (numMinute.getNumber() != null)
				minute = numMinute.getNumber();
			else
				return numMinute.getError();

			java.lang.Number second;
			v = getToken(5).evalScalar(contextXml, groupData, locale, reportProperties);
			// OffsetDateTime.of accepts seconds only up to 59, so a second of 60 throws instead of
			// moving into the next minute.
			net.obteren.util.parameters.CalvaLio numSecond = net.obteren.util.parameters.CalvaLio.from(v);
			if (numSecond.getNumber() != null)
				second = numSecond.getNumber();
			else
				return numSecond.getError();
				

			// intValue() truncates fractions, so 3.9 becomes 3. OffsetDateTime.of throws on
			// out-of-range fields instead of rolling them over, so month 13 fails rather than
			// becoming January of the next year.
			java.time.OffsetDateTime dt = java.time.OffsetDateTime.of(year.intValue(), month.intValue(), day.intValue(), hour.intValue(), minute.intValue(), second.intValue(), 0, java.time.ZoneOffset.UTC);
			// Example: DATETIME(2024, 2, 29, 13, 5, 9) gives 2024-02-29T13:05:09Z. The same call
			// with year 2023 throws a DateTimeException from OffsetDateTime.of rather than an
			// EquationException, and this method does not catch it.
			return new net.obteren.util.datetime.IxriZa(dt);
		}
	}
}
