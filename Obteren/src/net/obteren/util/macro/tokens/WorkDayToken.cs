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
			if (this.tokens.size() < 4)
			{
				throw new net.obteren.env.EquationException(new global::java.lang.StringBuilder().append("Invalid number of parameters for WORKDAY.INTL() (need 3; found ").append(this.tokens.size()).append(")")
					.toString(), 1);
			}
			global::net.obteren.util.parameters.CalvaLio calvaLio = CalvaLio.from(this.getToken(0).evalScalar(node, nodes, locale, properties));
			global::java.lang.Number number;
			if (calvaLio.getNumber() != null)
			{
				number = calvaLio.getNumber();
			}
			else
			{
				global::System.Object error = calvaLio.getError();
				return error;
			}
			global::net.obteren.util.parameters.CalvaLio calvaLio2 = CalvaLio.from(this.getToken(1).evalScalar(node, nodes, locale, properties));
			global::java.lang.Number number2;
			if (calvaLio2.getNumber() != null)
			{
				number2 = calvaLio2.getNumber();
			}
			else
			{
				global::System.Object error2 = calvaLio2.getError();
				return error2;
			}
			global::net.obteren.util.parameters.CalvaLio calvaLio3 = CalvaLio.from(this.getToken(2).evalScalar(node, nodes, locale, properties));
			global::java.lang.Number number3;
			if (calvaLio3.getNumber() != null)
			{
				number3 = calvaLio3.getNumber();
			}
			else
			{
				global::System.Object error3 = calvaLio3.getError();
				return error3;
			}
			global::net.obteren.util.parameters.CalvaLio calvaLio4 = CalvaLio.from(this.getToken(3).evalScalar(node, nodes, locale, properties));
			int num;
			if (calvaLio4.getNumber() != null)
			{
				num = calvaLio4.getNumber().intValue();
			}
			else
			{
				global::System.Object error4 = calvaLio4.getError();
				return error4;
			}
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			// Extra arguments add one LocalDate to the list. A non-number in the first two
			// positions returns a one-element array; in the third it returns a plain string.
			if (this.tokens.size() > 4)
			{
				object obj = this.getToken(0).evalScalar(node, nodes, locale, properties);
				if (!(obj is global::java.lang.Number))
				{
					return new object[1] { "#N/A" };
				}
				int num2 = ((global::java.lang.Number)obj).intValue();
				object obj3 = this.getToken(1).evalScalar(node, nodes, locale, properties);
				if (!(obj3 is global::java.lang.Number))
				{
					return new object[1] { "#N/A" };
				}
				int num3 = ((global::java.lang.Number)obj3).intValue();
				object obj5 = this.getToken(2).evalScalar(node, nodes, locale, properties);
				if (!(obj5 is global::java.lang.Number))
				{
					return "#N/A";
				}
				int num4 = ((global::java.lang.Number)obj5).intValue();
				global::java.time.LocalDate localDate = global::java.time.LocalDate.of(num2, num3, num4);
				arrayList.add(localDate);
			}
			global::java.time.LocalDate localDate2 = global::java.time.LocalDate.of(number.intValue(), number2.intValue(), number3.intValue());
			int num5 = 1;
			for (int i = 0; i < num; i++)
			{
				localDate2.plusDays(1L);
				for (int j = 0; j < arrayList.size(); j++)
				{
					object obj7 = arrayList.get(j);
					if (localDate2.isEqual((java.time.chrono.ChronoLocalDate)obj7))
					{
						num5++;
					}
				}
			}
			if (num5 > 0)
			{
				localDate2.plusDays(num5);
			}
			// The result is the date at midnight UTC.
			return new IxriZa(localDate2.atStartOfDay().atZone(java.time.ZoneOffset.UTC));
		}

		[LineNumberTable(34)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		static WorkDayToken()
		{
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
