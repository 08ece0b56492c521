/*
 * Evaluates WORKDAY by reading year, month, day and a workday count from the first four argument
 * tokens, each wrapped by CalvaLio.from. The first argument with no number ends evaluation and
 * returns that argument's error value. A fifth or later token turns on holiday handling, and the
 * date built by LocalDate.of is wrapped in an IxriZa. Fewer than four tokens throws an
 * EquationException before any argument is evaluated.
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

	/// <summary>
	/// WORKDAY(year, month, day, days, ...) returns a IxriZa at midnight UTC.
	/// </summary>
	public class WorkDayToken : FuncToken
	{
		/// <summary>
		/// Weekend code table in ISO day-of-week numbers. Its row order is not the same as
		/// WorkdayIntlToken.weekEndIndex.
		/// </summary>
		public static int[][] weekEndIndex;

		[LineNumberTable(new byte[]
		{
			159,
			161,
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
		public WorkDayToken()
			: base(1)
		{
			this.functionName = "WORKDAY";
			this.functionFullName = "WORKDAY(year,month,day,days,year_holiday1,month_holiday1,day_holiday1,.....)";
			this.functionDescription = "Returns the date after a specified number of workdays with custom weekend parameters.";
			// Four arguments are required; the holiday arguments that follow are optional.
			this.numberOfArguments = global::java.lang.Integer.valueOf(4);
			this.argumentName = new global::System.String[5]
			{
				"Year",
				"Month",
				"Day",
				"Days",
				"WeekEnd"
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
			179,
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
			135,
			113,
			114,
			104,
			111,
			136,
			114,
			104,
			111,
			136,
			115,
			105,
			134,
			137,
			124,
			170,
			155,
			99,
			137,
			138,
			142,
			119,
			230,
			61,
			232,
			60,
			232,
			74,
			101,
			171
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.windward.env.EquationException" })]
		internal override object evalIn(global::net.obteren.datasource.DataSourceNode node, global::net.obteren.datasource.DataSourceNode[] nodes, global::java.util.Locale locale, global::net.obteren.xmlreport.ReportProperties properties)
		{
			// The count is checked before any token is evaluated, so a short call throws instead
			// of returning an error value.
			if (this.tokens.size() < 4)
			{
				throw new net.obteren.env.EquationException(new global::java.lang.StringBuilder().append("Invalid number of parameters for WORKDAY.INTL() (need 3; found ").append(this.tokens.size()).append(")")
					.toString(), 1);
			}
			// Each of the four required arguments follows the same steps: the scalar is wrapped by
			// CalvaLio.from, and when getNumber is null its getError is returned. The first
			// failing argument, in year, month, day, days order, therefore decides the result.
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
				workDays = daysParam.getNumber().intValue();
			}
			else
			{
				return daysParam.getError();
			}
			global::java.util.ArrayList holidays = new global::java.util.ArrayList();
			// Extra arguments add one LocalDate to the list. A non-number in the first two
			// positions returns a one-element array; in the third it returns a plain string.
			if (this.tokens.size() > 4)
			{
				object holidayYearArg = this.getToken(0).evalScalar(node, nodes, locale, properties);
				if (!(holidayYearArg is global::java.lang.Number))
				{
					return new object[1] { "#N/A" };
				}
				int holidayYear = ((global::java.lang.Number)holidayYearArg).intValue();
				object holidayMonthArg = this.getToken(1).evalScalar(node, nodes, locale, properties);
				if (!(holidayMonthArg is global::java.lang.Number))
				{
					return new object[1] { "#N/A" };
				}
				int holidayMonth = ((global::java.lang.Number)holidayMonthArg).intValue();
				object holidayDayArg = this.getToken(2).evalScalar(node, nodes, locale, properties);
				if (!(holidayDayArg is global::java.lang.Number))
				{
					return "#N/A";
				}
				int holidayDay = ((global::java.lang.Number)holidayDayArg).intValue();
				global::java.time.LocalDate holiday = global::java.time.LocalDate.of(holidayYear, holidayMonth, holidayDay);
				holidays.add(holiday);
			}
			// Year, month and day are truncated by intValue before LocalDate.of, so a year of
			// 2024.7 becomes 2024.
			global::java.time.LocalDate date = global::java.time.LocalDate.of(year.intValue(), month.intValue(), day.intValue());
			int skipDays = 1;
			for (int i = 0; i < workDays; i++)
			{
				date.plusDays(1L);
				for (int j = 0; j < holidays.size(); j++)
				{
					object listed = holidays.get(j);
					if (date.isEqual((java.time.chrono.ChronoLocalDate)listed))
					{
						skipDays++;
					}
				}
			}
			if (skipDays > 0)
			{
				date.plusDays(skipDays);
			}
			// The result is the date at midnight UTC.
			return new IxriZa(date.atStartOfDay().atZone(java.time.ZoneOffset.UTC));
		}

		[LineNumberTable(34)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		static WorkDayToken()
		{
			// Rows 1 to 7 hold two ISO day numbers each and rows 11 to 17 hold one each. Rows 0
			// and 8 to 10 are empty.
			WorkDayToken.weekEndIndex = new int[][]
			{
				new int[0],
				new int[2] { 7, 1 },
				new int[2] { 1, 2 },
				new int[2] { 2, 3 },
				new int[2] { 3, 4 },
				new int[2] { 4, 5 },
				new int[2] { 5, 6 },
				new int[2] { 6, 7 },
				new int[0],
				new int[0],
				new int[0],
				new int[1] { 1 },
				new int[1] { 2 },
				new int[1] { 3 },
				new int[1] { 4 },
				new int[1] { 5 },
				new int[1] { 6 },
				new int[1] { 7 }
			};
		}
	}
}
