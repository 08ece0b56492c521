/*
 * Implements the + operator after ArithToken.getParameters has checked both sides. The first value
 * on each side picks the case: two numbers are added, two strings are concatenated, and otherwise
 * a date on the left is moved by a number of days or a DateTimeSpan on the right. The result is as
 * long as the longer side and comes back unwrapped when it has one element.
 */
using System;

using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.datetime;
using net.obteren.util.number;
using net.obteren.xmlreport;


namespace net.obteren.util.macro.tokens
{
	public class AddToken: ArithToken
	{
		public AddToken() : base(3)
		{
		}

		override internal object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, java.util.Locale locale, ReportProperties reportProperties)
		{
			Parameters par = getParameters(topNode, nodeStack, locale, 
				NUMBER_OK | STRING_OK | DATE_OK, reportProperties);
			if (par.errors != null)
			{
				return par.errors;
			}

			object left = par.@params[0].get(0);
			object right = par.@params[1].get(0);
			int leftCount = par.@params[0].size();
			int rightCount = par.@params[1].size();

			// if both are NUMBER, then do math.
			if (left is java.lang.Number && right is java.lang.Number)
			{
				// Math.Min(i, count - 1) pins a one-value side to its only element, so left
				// [1,2,3] plus right [10] gives [11,12,13]. Unequal multi-value sides never get
				// here, because getParameters does not return them.
				java.lang.Number[] vec = new java.lang.Number[Math.Max(leftCount, rightCount)];
				for (int i = 0; i < vec.Length; i++)
                    vec[i] = NumberUtils.add((java.lang.Number) par.@params[0].get(Math.Min(i, leftCount - 1)), (java.lang.Number) par.@params[1].get(Math.Min(i, rightCount - 1)), reportProperties.getBoolean("use.decimal"));
				return vec.Length == 1 ? vec[0] : vec;
			}
			// if both are STRING, concatenate.
			else if (left is string && right is string)
			{
				// If either first value is a string, getParameters has already turned both first
				// values into text, so 1 + "a" lands here as "1" + "a".
				string[] vec = new string[Math.Max(leftCount, rightCount)];
				for (int i = 0; i < vec.Length; i++)
					vec[i] = (string) par.@params[0].get(Math.Min(i, leftCount - 1)) + (string) par.@params[1].get(Math.Min(i, rightCount - 1));
				return vec.Length == 1 ? vec[0] : vec;
			}
			// else we are a date
			else
			{
				IxriZa[] vec = new IxriZa[Math.Max(leftCount, rightCount)];
				for (int i = 0; i < vec.Length; i++)
				{
					IxriZa dt = (IxriZa) IxriZa.tryParse(par.@params[0].get(Math.Min(i, leftCount - 1)));
					object value = par.@params[1].get(Math.Min(i, rightCount - 1));
					if (value is java.lang.Number)
					{
						// The number counts days and is turned into whole seconds as days*24*60*60
						// in float arithmetic, then truncated. For example, 1.5 gives 129600
						// seconds, and parts of a second are dropped.
						int seconds = (int)((float)((float)(((java.lang.Number) value).floatValue()*24f)*60f)*60f);
						java.time.Duration duration = java.time.Duration.ofSeconds(seconds);
						if (!duration.isZero())
							dt = dt.plus(duration);
					}
					else
					{
						// The span's years, months and days are added as a calendar period first,
						// then its hours, minutes and seconds as a fixed duration. Zero parts are
						// skipped.
						DateTimeSpan dts = (DateTimeSpan) value;
						java.time.Period period = java.time.Period.of(dts.years.intValue(), dts.months.intValue(), dts.days.intValue());
						java.time.Duration duration = java.time.Duration.ofHours(dts.hours.intValue()).plus(java.time.Duration.ofMinutes(dts.minutes.intValue())).plus(java.time.Duration.ofSeconds(dts.seconds.intValue()));
						if (!period.isZero())
							dt = dt.plus(period);
						if (!duration.isZero())
							dt = dt.plus(duration);
					}
					vec[i] = dt;
				}
				return vec.Length == 1 ? vec[0] : vec;
			}
		}

		public override string ToString()
		{
			return "+";
		}
	}
}
