/*
 * Implements the DATEDIF report function by reading two dates and a unit code, then returning
 * their signed difference as an Integer. For YD, YM and MD the end date is first moved into the
 * start year. The two dates are then put in ascending order, and a 0/1 flag records whether the
 * result must be negated. A date argument that getDateParam does not return as an IxriZa is handed
 * back inside a one-element array. A non-string unit yields "#N/A", and an unknown unit throws.
 */
namespace net.obteren.util.macro.tokens
{

   public class DateDifToken:net.obteren.util.macro.tokens.FuncToken
   {

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 163, 105, 107, 107, 107, 127, 5, 191, 5, 127, 5, 114, 107 })]
		public DateDifToken():base(1)
		{
			this.functionName = "DATEDIF";
			this.functionFullName = "DATEDIF(start_date,end_date,unit)";
			this.functionDescription = "Calculates the number of days, months, or years between two dates.";
			this.argumentName = new System.String[]{"StartDate", "EndDate", "Units"};
			this.argumentDescription = new System.String[]{"A date that represents the first, or starting, date of the period.", "A date that represents the last, or ending, date of the period.", "D, M, MD, Y, YD, or YM"};
			this.argumentType = new System.String[]{"date", "date", "text"};
			// The count is derived from argumentName, so it stays at 3 only while the name array
			// has three entries.
			this.numberOfArguments = java.lang.Integer.valueOf(this.argumentName.Length);
			this.category = "Date & Time";
		}


		public override bool  isUnary()
		{
			return false;
		}


		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new System.String[]{"net.windward.env.EquationException"})]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 182, 110, 159, 27, 109, 104, 139, 140, 109, 104, 139, 140, 114, 104, 134, 168, 99, 127, 11, 124, 131, 216, 106, 99, 98, 99, 202, 110, 116, 110, 116, 145, 120, 152, 112, 147, 112, 179, 155, 101, 110, 116, 110, 113, 110, 145, 159, 8, 100, 101 })]
		internal override System.Object evalIn(net.obteren.datasource.DataSourceNode contextXml, net.obteren.datasource.DataSourceNode[] groupData, java.util.Locale locale, net.obteren.xmlreport.ReportProperties reportProperties)
		{
			// The token count is checked before any argument is evaluated, so no argument
			// expression runs on a wrong call.
			if (tokens.size() != 3)
				throw new net.obteren.env.EquationException("Invalid number of parameters for DATEDIF() (need 3; found " + tokens.size() + ")", net.obteren.env.EquationException.WRONG_NUMBER_OF_PARAMETERS);
			
			System.Object sdate = getDateParam(contextXml, groupData, locale, 0, reportProperties);
			// Whatever getDateParam produced is passed back as-is inside an array rather than
			// converted to an error string.
			if (!(sdate is net.obteren.util.datetime.IxriZa))
				return new System.Object[]{sdate};
			java.time.LocalDate startDt = ((net.obteren.util.datetime.IxriZa) sdate).getLocalDate();
			sdate = getDateParam(contextXml, groupData, locale, 1, reportProperties);
			if (!(sdate is net.obteren.util.datetime.IxriZa))
				return new System.Object[]{sdate};
            java.time.LocalDate endDt = ((net.obteren.util.datetime.IxriZa) sdate).getLocalDate();
			
			System.Object uu = getToken(2).evalScalar(contextXml, groupData, locale, reportProperties);
			// The unit is matched with case-sensitive Equals, so "d" or "ym" falls through to the
			// exception at the end.
			if (!(uu is System.String))
				return "#N/A";
			System.String units = (System.String) uu;
			
			int negAnswer = 0;
			if (units.Equals("YD") || units.Equals("YM") || units.Equals("MD"))
			{
				// The year order must be tested here, because withYear on the next line overwrites
				// the end year. Example with YM: start 2021-03-01 and end 2020-05-01 set the flag.
				// The end then becomes 2021-05-01, no swap happens, the months come to 2, and -2
				// is returned.
				if ((units.Equals("YM")) && (startDt.getYear() > endDt.getYear()))
					negAnswer = 1;
				// withYear moves the end day to the last valid day if it does not exist in the start
				// year, as with Feb 29 moved to a non-leap year.
				endDt = endDt.withYear(startDt.getYear());
			}
			java.time.LocalDate temp;
			// Swapping toggles rather than sets the flag, so a YM case already flagged and then
			// swapped ends positive. Example with D: start 2020-01-10 and end 2020-01-01 swap to
			// give 9 days, and the result is -9.
			if (startDt.compareTo(endDt) > 0)
			{
				temp = endDt;
				endDt = startDt;
				startDt = temp;
				negAnswer = ((negAnswer != 0)?0:1);
			}
			
			int ret;
			// ChronoUnit counts only whole units, so with M, Jan 31 to Feb 28 of the same year
			// gives 0.
			if (units.Equals("D"))
				ret = ( int ) java.time.temporal.ChronoUnit.DAYS.between(startDt, endDt);
			else if (units.Equals("M"))
				ret = ( int ) java.time.temporal.ChronoUnit.MONTHS.between(startDt, endDt);
			else if (units.Equals("MD"))
			{
				// Both dates are pinned to the same year, so MD compares only month
				// and day.
				java.time.LocalDate start = java.time.LocalDate.of(startDt.getYear(), startDt.getMonth(), startDt.getDayOfMonth());
				// The end date takes the start year, so its day must exist in that year.
				java.time.LocalDate end = java.time.LocalDate.of(startDt.getYear(), endDt.getMonth(), endDt.getDayOfMonth());
				// Across months, the result is the days from the start day in the latest month not
				// past the end date. Example: Jan 5 to Mar 20 gives 15.
				if (start.getMonth() == end.getMonth())
					ret = ( int ) java.time.temporal.ChronoUnit.DAYS.between(start, end);
				else
					ret = ( int ) java.time.temporal.ChronoUnit.DAYS.between(start.plusMonths(java.time.temporal.ChronoUnit.MONTHS.between(start, end)), end);
			}
			else if (units.Equals("Y"))
				ret = ( int ) java.time.temporal.ChronoUnit.YEARS.between(startDt, endDt);
			else if (units.Equals("YD"))
				ret = ( int ) java.time.temporal.ChronoUnit.DAYS.between(startDt, endDt);
			else if (units.Equals("YM"))
				ret = ( int ) java.time.temporal.ChronoUnit.MONTHS.between(startDt, endDt);
			else
				throw new net.obteren.env.EquationException("DATEDIF units parameter unrecognized: " + units, 2);
			
			if (negAnswer != 0)
				ret = - ret;
			// The long from ChronoUnit was cast to int above, so very large spans are truncated
			// before boxing.
			return java.lang.Integer.valueOf(ret);
		}
	}
}
