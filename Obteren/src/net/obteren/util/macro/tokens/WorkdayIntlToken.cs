/*
 * Implements WORKD.INTL, which moves a start date forward by a number of working days, skipping
 * the weekend days chosen by an optional code. evalIn reads year, month, day and day count through
 * CalvaLio, returning the error value of the first one that is not a number. It then builds the
 * weekend set from the shared weekEndIndex table, or defaults to Saturday and Sunday. It steps one
 * calendar day at a time with java.time.LocalDate and returns the final date converted by
 * DaysToken.daysFrom1900 as a Long.
 */
namespace net.obteren.util.macro.tokens
{
	using System;
	using System.Runtime.CompilerServices;
	using global::net.obteren.datasource;
	using global::net.obteren.util.datetime;
	using global::net.obteren.util.parameters;
	using global::net.obteren.xmlreport;
	using IKVM.Attributes;
	using java = global::java;
	using java.text;
	using java.util;

	public class WorkdayIntlToken : FuncToken
	{
		/// <summary>
		/// Indexed by weekend code. Each entry lists ISO day-of-week values, as returned by
		/// DayOfWeek.getValue (1 = Monday to 7 = Sunday), that count as weekend. Empty entries, at
		/// codes 0 and 8 to 10, are rejected with #NUM!.
		/// </summary>
		public static int[][] weekEndIndex;

		[LineNumberTable(new byte[]
		{
			159,
			160,
			105,
			107,
			107,
			107,
			108,
			127,
			21,
			127,
			21,
			127,
			21,
			107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public WorkdayIntlToken()
			: base(1)
		{
			this.functionName = "WORKD.INTL";
			this.functionFullName = "WORKD.INTL(year,month,day,days,weekend)";
			this.functionDescription = "Returns the date after a specified number of workdays with custom weekend parameters.";
			this.numberOfArguments = global::java.lang.Integer.valueOf(5);
			this.argumentName = new global::System.String[5]
			{
				"Year",
				"Month",
				"Day",
				"Days",
				"WeekEnd (optional)"
			};
			this.argumentDescription = new global::System.String[5]
			{
				"is the number for the year.",
				"is the number for the month.",
				"is the number for the day.",
				"The number of workdays  after the start_date.",
				"Optional. Indicates the days of the week that are weekend days and are not considered working days."
			};
			this.argumentType = new global::System.String[5]
			{
				"number",
				"number",
				"number",
				"number",
				"number"
			};
			this.category = "Date & Time";
		}

		public override bool isUnary()
		{
			return false;
		}

		[LineNumberTable(new byte[]
		{
			159,
			178,
			110,
			255,
			27,
			71,
			114,
			103,
			104,
			137,
			169,
			114,
			104,
			105,
			139,
			170,
			115,
			105,
			105,
			139,
			170,
			115,
			105,
			105,
			144,
			170,
			103,
			113,
			115,
			105,
			102,
			110,
			122,
			102,
			106,
			106,
			50,
			136,
			98,
			110,
			174,
			155,
			105,
			139,
			122,
			200
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.windward.env.EquationException" })]
		internal override object evalIn(global::net.obteren.datasource.DataSourceNode node, global::net.obteren.datasource.DataSourceNode[] nodes, global::java.util.Locale locale, global::net.obteren.xmlreport.ReportProperties properties)
		{
			// Fewer than four arguments throws; the fifth argument is optional.
			if (this.tokens.size() < 4)
			{
				throw new net.obteren.env.EquationException(new global::java.lang.StringBuilder().append("Invalid number of parameters for WORKDAY.INTL() (need 4; found ").append(this.tokens.size()).append(")")
					.toString(), 1);
			}
			global::net.obteren.util.parameters.CalvaLio yearParam = CalvaLio.from(this.getToken(0).evalScalar(node, nodes, locale, properties));
			global::java.lang.Number year;
			if (yearParam.getNumber() != null)
			{
				year = yearParam.getNumber();
			}
			else
			{
				return yearParam.getError();
			}
			global::net.obteren.util.parameters.CalvaLio monthParam = CalvaLio.from(this.getToken(1).evalScalar(node, nodes, locale, properties));
			global::java.lang.Number month;
			if (monthParam.getNumber() != null)
			{
				month = monthParam.getNumber();
			}
			else
			{
				return monthParam.getError();
			}
			global::net.obteren.util.parameters.CalvaLio dayParam = CalvaLio.from(this.getToken(2).evalScalar(node, nodes, locale, properties));
			global::java.lang.Number day;
			if (dayParam.getNumber() != null)
			{
				day = dayParam.getNumber();
			}
			else
			{
				return dayParam.getError();
			}
			global::net.obteren.util.parameters.CalvaLio daysParam = CalvaLio.from(this.getToken(3).evalScalar(node, nodes, locale, properties));
			int workDays;
			if (daysParam.getNumber() != null)
			{
				// intValue truncates any fraction, so 2.9 workdays counts as 2.
				workDays = daysParam.getNumber().intValue();
			}
			else
			{
				return daysParam.getError();
			}
			// Holds ISO day-of-week numbers, and each candidate date is checked for membership.
			global::java.util.HashSet weekend = new global::java.util.HashSet();
			if (this.tokens.size() > 4)
			{
				object weekendArg = this.getToken(4).evalScalar(node, nodes, locale, properties);
				// Only a value that is already a Number is accepted; a text code gives #N/A and is
				// not converted.
				if (!(weekendArg is global::java.lang.Number))
				{
					return "#N/A";
				}
				int weekendCode = ((global::java.lang.Number)weekendArg).intValue();
				// Codes out of range, and codes mapped to an empty entry, give #NUM!. For example,
				// code 11 selects {7}, Sunday only.
				if (weekendCode < 0 || weekendCode >= WorkdayIntlToken.weekEndIndex.Length || WorkdayIntlToken.weekEndIndex[weekendCode].Length == 0)
				{
					return "#NUM!";
				}
				int[] codeDays = WorkdayIntlToken.weekEndIndex[weekendCode];
				for (int i = 0; i < codeDays.Length; i++)
				{
					weekend.add(global::java.lang.Integer.valueOf(codeDays[i]));
				}
			}
			else
			{
				// The default weekend is 6 and 7, Saturday and Sunday.
				weekend.add(global::java.lang.Integer.valueOf(6));
				weekend.add(global::java.lang.Integer.valueOf(7));
			}
			// LocalDate.of throws DateTimeException for an impossible date such as month 13, and
			// nothing here catches it.
			global::java.time.LocalDate date = global::java.time.LocalDate.of(year.intValue(), month.intValue(), day.intValue());
			// Each workday advances at least one day, then skips weekend days. For example, from a
			// Friday with one workday and the default weekend, Saturday and Sunday are skipped and
			// Monday is the result. Zero or negative counts leave the start date unchanged, even
			// when it falls on a weekend. No entry holds more than two days, so the inner loop
			// always ends.
			for (int j = 0; j < workDays; j++)
			{
				date = date.plusDays(1L);
				while (weekend.contains(global::java.lang.Integer.valueOf(date.getDayOfWeek().getValue())))
				{
					date = date.plusDays(1L);
				}
			}
			return global::java.lang.Long.valueOf(DaysToken.daysFrom1900(global::java.lang.Integer.valueOf(date.getYear()), global::java.lang.Integer.valueOf(date.getMonth().getValue()), global::java.lang.Integer.valueOf(date.getDayOfMonth())));
		}

		[LineNumberTable(33)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		static WorkdayIntlToken()
		{
			// Code 1 is Saturday and Sunday, and codes 2 to 7 move that pair forward one day at a
			// time, ending at Friday and Saturday. Codes 11 to 17 each name a single day, from
			// Sunday through Saturday.
			WorkdayIntlToken.weekEndIndex = new int[][]
			{
				new int[0],
				new int[2] { 6, 7 },
				new int[2] { 7, 1 },
				new int[2] { 1, 2 },
				new int[2] { 2, 3 },
				new int[2] { 3, 4 },
				new int[2] { 4, 5 },
				new int[2] { 5, 6 },
				new int[0],
				new int[0],
				new int[0],
				new int[1] { 7 },
				new int[1] { 1 },
				new int[1] { 2 },
				new int[1] { 3 },
				new int[1] { 4 },
				new int[1] { 5 },
				new int[1] { 6 }
			};
		}
	}
}
