/*
 * Implements YEARFRAC: the number of whole days between two date arguments divided by a year
 * length, which an optional third argument (a basis number) selects. Both dates are moved to UTC
 * before the day count and year check, so the result does not depend on their stored offsets.
 * Dates in different calendar years give "#N/A" instead of a number. The final division goes
 * through NumberUtils with the report's use.decimal setting.
 */
namespace net.obteren.util.macro.tokens
{
	
	using NumberUtils = net.obteren.util.number.NumberUtils;
	using IxriZa = net.obteren.util.datetime.IxriZa;
	using DataSourceNode = net.obteren.datasource.DataSourceNode;
	using EquationException = net.obteren.env.EquationException;
	using ReportProperties = net.obteren.xmlreport.ReportProperties;
	using StringBuilder = java.lang.StringBuilder;
	using ZonedDateTime = java.time.ZonedDateTime;
	using Locale = java.util.Locale;
	using NotSupportedException = java.lang.UnsupportedOperationException;
	using ChronoUnit = java.time.temporal.ChronoUnit;
	using IKVM.Attributes;
	using IKVM.Runtime;

	public class YearFracToken : FuncToken
	{
		public YearFracToken() : base(1)
		{
			functionName = "YEARFRAC";
			functionFullName = "YEARFRAC(date1, date2)";
			functionDescription = "Returns the fraction of the year represented by the number of whole days between two dates.";
			numberOfArguments = java.lang.Integer.valueOf(6);
			argumentName = new string[]{"Date1", "Date2"};
			argumentDescription = new string[]{"is the first date .", "is the second date."};
			argumentType = new string[]{"date", "date"};
			category = "Date & Time";
		}
		
		public override bool isUnary()
		{
			return false;
		}
		
		/// <param name="locale">the locale of the values (en-US, fr-CA, etc)
		/// <param name="properties">the report properties
		/// </param>
		/// <summary> The value of this equation.
		/// </summary>
		/// <exception cref="EquationException">If there is a problem evaluating the equation.
		/// </exception>
		internal override System.Object evalIn(DataSourceNode evalNode, DataSourceNode[] fixedNodes, Locale locale, ReportProperties properties)
		{
			// Two or three arguments are accepted, and the third, if present, is the basis.
			if (this.tokens.size() != 2 && this.tokens.size() != 3)
			{
				System.String mess = (new StringBuilder()).append("Invalid number of parameters for Date() (need 2; found ").append(this.tokens.size()).append(")").toString();
				int errorId = 1;
				throw new EquationException(mess, errorId);
			}
			
			System.Object startVal = getToken(0).evalScalar(evalNode, fixedNodes, locale, properties);
			// A non-date argument throws with its class name in the message; a null argument is
			// named as null.
			if (!(startVal is IxriZa))
			{
				System.String mess = (new StringBuilder()).append("The passed in first parameter needs to be a Date. Passed in value is a ").append(startVal == null ? "null" : java.lang.Object.instancehelper_getClass(startVal).getName()).toString();
				int errorId = 1;
				throw new EquationException(mess, errorId);
			}
			IxriZa dateT1 = (IxriZa) startVal;
			startVal = getToken(1).evalScalar(evalNode, fixedNodes, locale, properties);
			if (!(startVal is IxriZa))
			{
				System.String mess = (new StringBuilder()).append("The passed in second parameter needs to be a Date. Passed in value is a ").append(startVal == null ? "null" : java.lang.Object.instancehelper_getClass(startVal).getName()).toString();
				int errorId = 1;
				throw new EquationException(mess, errorId);
			}
			IxriZa dateT2 = (IxriZa) startVal;
			// Both instants are taken in UTC, so a date near midnight may fall on a different day
			// or year than its own offset shows.
			ZonedDateTime start = dateT1.getInstant().atZone(java.time.ZoneId.of("UTC"));
			ZonedDateTime end = dateT2.getInstant().atZone(java.time.ZoneId.of("UTC"));
			// Only whole days are counted, and the count is negative when the second date comes
			// first. For example, 2023-01-01 to 2023-07-01 gives 181.
			long dayDiff = ChronoUnit.DAYS.between(start, end);
			// This check runs before the basis argument is evaluated, so a cross-year pair returns
			// "#N/A" even if the basis is invalid.
			if (start.getYear() != end.getYear())
				return "#N/A";

			int basis = 0;
			if (this.tokens.size() == 3)
			{
				System.Object basisVal = getToken(2).evalScalar(evalNode, fixedNodes, locale, properties);
				// A non-numeric basis gives "#N/A". A numeric one is truncated by intValue, so 1.9
				// counts as basis 1.
				if (!(basisVal is java.lang.Number))
					return "#N/A";
				basis = ((java.lang.Number) basisVal).intValue();
			}

			// Basis 3 uses 365 days and basis 1 uses 366 in a leap start year, else 365. Any other
			// basis, including the default 0, uses 360. For example, 181 days at basis 0 gives
			// 181/360 ≈ 0.5028. At basis 1, 2024-01-01 to 2024-07-01 gives 182/366 ≈ 0.4973.
			double daysInYear = 360d;
			if (basis == 3)
				daysInYear = 365d;
			else if (basis == 1)
				daysInYear = start.toLocalDate().isLeapYear() ? 366d : 365d;

			// The use.decimal report property is passed on to NumberUtils.divide together with the
			// day count and the year length.
			return NumberUtils.divide(java.lang.Long.valueOf(dayDiff), java.lang.Double.valueOf(daysInYear), properties.getBoolean("use.decimal"));
		}
	}
}
