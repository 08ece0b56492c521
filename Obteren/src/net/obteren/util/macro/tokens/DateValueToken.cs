/*
 * Implements DATEVALUE by evaluating year, month and day tokens, which must be numbers. It then
 * returns a Long day serial computed by DaysToken.daysFrom1900. A non-numeric argument returns a
 * one-element array holding "#N/A". A year below 1900 or a month or day of zero or less returns
 * the plain string "#NUM!".
 */
using net.obteren.env;
using net.obteren.datasource;
using net.obteren.util.datetime;
using net.obteren.util.parameters;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
   /// <summary>
   /// Returns the Serial number of the given date defined by the given year, month and day, using
   /// the 1900 date system.
   /// </summary>
   public class DateValueToken:net.obteren.util.macro.tokens.FuncToken
   {

		/// <summary>
		/// Creates new Date<para>
		/// </para>
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 158, 105, 107, 107, 107, 108, 127, 5, 127, 5, 127, 5, 107 })]
		public DateValueToken():base(1)
		{
			this.functionName = "DATEVALUE";
			this.functionFullName = "DATEVALUE(year,month,day)";
			this.functionDescription = "Returns the Serial number of the given date defined by the given year, month and day, using the 1900 date system.";
			// The count is fixed at 3 and must match the three entries of argumentName below.
			this.numberOfArguments = java.lang.Integer.valueOf(3);
			this.argumentName = new System.String[]{"Year", "Month", "Day"};
			this.argumentDescription = new System.String[]{"is the number for the year.", "is the number for the month.", "is the number for the day."};
			this.argumentType = new System.String[]{"number", "number", "number"};
			this.category = "Date & Time";
		}


		public override bool  isUnary()
		{
			return false;
		}


		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new System.String[]{"net.windward.env.EquationException"})]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 175, 110, 127, 27, 114, 104, 111, 135, 114, 104, 111, 135, 115, 105, 111, 105, 127, 4, 134, 139 })]
		internal override System.Object evalIn(net.obteren.datasource.DataSourceNode contextXml, net.obteren.datasource.DataSourceNode[] groupData, java.util.Locale locale, net.obteren.xmlreport.ReportProperties reportProperties)
		{
			// Arity is checked first, so a wrong call throws rather than returning an error value.
			if (tokens.size() != 3)
				throw new net.obteren.env.EquationException("Invalid number of parameters for DateValue() (need 3; found " + tokens.size() + ")", net.obteren.env.EquationException.WRONG_NUMBER_OF_PARAMETERS);
			System.Object uu = getToken(0).evalScalar(contextXml, groupData, locale, reportProperties);
			// The arguments are evaluated in order, and the first non-number stops evaluation of
			// the rest.
			if (!(uu is java.lang.Number))
				return new System.Object[]{"#N/A"};
			java.lang.Number year = (java.lang.Number) uu;
			
			System.Object uuMonth = getToken(1).evalScalar(contextXml, groupData, locale, reportProperties);
			if (!(uuMonth is java.lang.Number))
				return new System.Object[]{"#N/A"};
			java.lang.Number month = (java.lang.Number) uuMonth;
			
			System.Object uuDay = getToken(2).evalScalar(contextXml, groupData, locale, reportProperties);
			if (!(uuDay is java.lang.Number))
				return new System.Object[]{"#N/A"};
			java.lang.Number day = (java.lang.Number) uuDay;
			
			// Only lower bounds are tested here, and on longValue. A month above 12 or an
			// oversized day reaches daysFrom1900 unchanged.
			if (year.longValue() < 1900 || month.longValue() <= 0 || day.longValue() <= 0)
				return "#NUM!";
			// daysFrom1900 uses intValue, so 3.9 counts as 3. Trace for 1900-01-01: ret starts at
			// 1, drops to 0 for year 1900, and adds day 1, giving 1. For 1901-01-01: ret starts at
			// 1, the loop adds 365 for 1900 (divisible by 100 but not 400), and the day adds 1,
			// giving 367.
			System.Int64 ret = net.obteren.util.macro.tokens.DaysToken.daysFrom1900(year, month, day);
			return java.lang.Long.valueOf(ret);
		}
	}
}
