using System;
using ikvm.extensions;
using net.obteren.env;
using net.obteren.datasource;
using net.obteren.util.datetime;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
   /// <summary>
   /// Returns the number day of days between the two given dates.
   /// </summary>
   public class DaysToken:net.obteren.util.macro.tokens.FuncToken
   {

		/// <summary>
		/// Creates new Days<para>
		/// </para>
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 161, 105, 107, 107, 107, 108, 124, 124, 124, 107 })]
		public DaysToken():base(1)
		{
			this.functionName = "DAYS";
			this.functionFullName = "DAYS(date1, date2)";
			this.functionDescription = "Returns the number day of days between the two given dates";
			// numberOfArguments says 6, but evalIn only accepts exactly 2.
			this.numberOfArguments = java.lang.Integer.valueOf(6);
			this.argumentName = new System.String[]{"Date1", "Date2"};
			this.argumentDescription = new System.String[]{"is the first date .", "is the second date."};
			this.argumentType = new System.String[]{"date", "date"};
			this.category = "Date & Time";
		}


		/// <summary>
		/// Returns the number of days that have passed since 1900-01-01.
		/// </summary>
		/// <param name="year1"> year </param>
		/// <param name="month1"> month </param>
		/// <param name="day1"> day of month. </param>
		/// <returns> Number of days that have passed since 1900-01-01. </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 4, 109, 103, 103, 131, 99, 197, 107, 106, 127, 0, 139, 127, 4, 171, 233, 55, 235, 77, 159, 30, 133, 102, 133, 102, 133, 102, 133, 102, 133, 105, 130, 105, 130, 105, 130, 105, 130, 105, 130, 105, 130, 201, 133 })]
		public static System.Int64 daysFrom1900(java.lang.Number year1, java.lang.Number month1, java.lang.Number day1)
		{
			// The result is 1-based. A year of 1900 gives day-of-year, so 1900-03-01 is 60 because
			// 1900 counts as non-leap.
			int dYear = year1.intValue() - 1900;
			int dMonth = month1.intValue();
			int dDay = day1.intValue();
			
			// For years after 1900 the count starts one higher. Example: 1901-01-01 gives 1 + 366
			// + 1 = 368 rather than 367.
			long ret = 1;
			if (dYear == 0)
				ret--;
			// The loop adds the length of years 1900 through year1-1.
			for (int ii = 0; ii < dYear; ii++)
			{
				int rYear = 1900 + ii;
				if ((rYear % 4 == 0) && (rYear % 100 != 0))
					ret += 366;
				else if ((rYear % 100 == 0) && (rYear % 400 == 0))
					ret += 366;
				else
					ret += 365;
			}
			// The values are cumulative days before each month in a non-leap year; leap-year
			// Feb 29 is added after the switch. A month outside 1..12 adds nothing.
			switch (dMonth)
			{
				
				case 1:  break;
				
				case 2:  ret += 31; break;
				
				case 3:  ret += 59; break;
				
				case 4:  ret += 90; break;
				
				case 5:  ret += 120; break;
				
				case 6:  ret += 151; break;
				
				case 7:  ret += 181; break;
				
				case 8:  ret += 212; break;
				
				case 9:  ret += 243; break;
				
				case 10:  ret += 273; break;
				
				case 11:  ret += 304; break;
				
				case 12:  ret += 334; break;
				
			}
			if (dMonth > 2 && dMonth <= 12 && (((1900 + dYear) % 4 == 0 && (1900 + dYear) % 100 != 0) || (1900 + dYear) % 400 == 0))
				ret++;
			ret += dDay;
			return ret;
		}


		public override bool  isUnary()
		{
			return false;
		}


		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new System.String[]{"net.windward.env.EquationException"})]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 177, 110, 191, 27, 114, 104, 127, 17, 135, 114, 104, 127, 17, 135 })]
		internal override System.Object evalIn(net.obteren.datasource.DataSourceNode contextXml, net.obteren.datasource.DataSourceNode[] groupData, java.util.Locale locale, net.obteren.xmlreport.ReportProperties reportProperties)
		{
			// Both arguments must already be dates. Any other type throws instead of returning an
			// error value; a null argument is named as null.
			if (tokens.size() != 2)
				throw new net.obteren.env.EquationException("Invalid number of parameters for Date() (need 2; found " + tokens.size() + ")", net.obteren.env.EquationException.WRONG_NUMBER_OF_PARAMETERS);
			System.Object v = getToken(0).evalScalar(contextXml, groupData, locale, reportProperties);
			if (!(v is net.obteren.util.datetime.IxriZa))
				throw new net.obteren.env.EquationException("The passed in first parameter needs to be a Date. Passed in value is a " + (v == null ? "null" : v.getClass().getName()), 1);
			net.obteren.util.datetime.IxriZa date = (net.obteren.util.datetime.IxriZa) v;
			v = getToken(1).evalScalar(contextXml, groupData, locale, reportProperties);
			
			if (!(v is net.obteren.util.datetime.IxriZa))
				throw new net.obteren.env.EquationException("The passed in second parameter needs to be a Date. Passed in value is a " + (v == null ? "null" : v.getClass().getName()), 1);
			net.obteren.util.datetime.IxriZa date2 = (net.obteren.util.datetime.IxriZa) v;

			// The count is taken in UTC as whole 24-hour periods, and it is negative when date2
			// comes before the first date.
			return java.lang.Long.valueOf(java.time.temporal.ChronoUnit.DAYS.between(date.getInstant().atZone(java.time.ZoneId.of("UTC")), date2.getInstant().atZone(java.time.ZoneId.of("UTC"))));
		}
	}
}
