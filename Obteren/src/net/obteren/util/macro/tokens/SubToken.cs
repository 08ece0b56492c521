/*
 * Evaluates the binary minus operator: when both sides hold numbers they are subtracted element by
 * element, otherwise each left value goes through IxriZa.tryParse and is moved back by the right
 * value, which is read as a day count or a DateTimeSpan. When one side has more values than the
 * other, the shorter side's last value is reused.
 */
using System;

using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.macro;
using net.obteren.util.datetime;
using net.obteren.util.number;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
	/// <summary>
	/// Subtraction operator.
	/// </summary>
	public class SubToken : ArithToken
	{
		public SubToken() : base(3)
		{
		}

		/// <exception cref="net.windward.env.EquationException"></exception>
		internal override System.Object evalIn(DataSourceNode curNode, DataSourceNode[] varCurNodes, java.util.Locale locale, ReportProperties rp)
		{
			ArithToken.Parameters parm = getParameters(curNode, varCurNodes, locale, NUMBER_OK | DATE_OK, rp);
			if (parm.errors != null)
				return parm.errors;

			int leftCount = parm.@params[0].size();
			int rightCount = parm.@params[1].size();
			//if both sides are Numbers, subtract them as Numbers
			System.Object val1 = parm.@params[0].get(0);
			System.Object val2 = parm.@params[1].get(0);
			// Only the first value of each side decides the branch; 3 left values minus 1 right
			// value gives 3 differences, and a single result is returned unwrapped rather than as
			// an array.
			if(val1 is java.lang.Number && val2 is java.lang.Number) {
				java.lang.Number[] ret = new java.lang.Number[System.Math.Max(leftCount, rightCount)];
				for (int i = 0; i < ret.Length; i++)
					ret[i] = NumberUtils.subtract((java.lang.Number) parm.@params[0].get(System.Math.Min(i, leftCount - 1)), (java.lang.Number) parm.@params[1].get(System.Math.Min(i, rightCount - 1)), rp.getBoolean("use.decimal"));
				return (ret.Length == 1 ? ret[0] : ret);
			}
			///match up the number of operands on each side (use the one that is extended)
			IxriZa[] dates = new IxriZa[System.Math.Max(leftCount, rightCount)];
			for (int i = 0; i < dates.Length; i++) {
				IxriZa tmp = (IxriZa) IxriZa.tryParse(parm.@params[0].get(System.Math.Min(i, leftCount - 1)));
				System.Object period = parm.@params[1].get(System.Math.Min(i, rightCount - 1));
				java.time.Period aPeriod;
				java.time.Duration aDuration;
				if (period is java.lang.Number) {
					// A number on the right counts as days and is negated, so 1.5 becomes -129600
					// seconds, with the product truncated to a whole int.
					int seconds = -(int)(((java.lang.Number)period).floatValue() * 24 * 60 * 60);
					aDuration = java.time.Duration.ofSeconds(seconds);
					aPeriod = java.time.Period.ZERO;
				}
				else
				{
					DateTimeSpan time = (DateTimeSpan)period;
					// Every field of the span is negated so that adding it moves the value
					// backwards.
					aPeriod = java.time.Period.of(-time.years.intValue(), -time.months.intValue(), -time.days.intValue());
					aDuration = java.time.Duration.ofHours(-time.hours.intValue()).plus(java.time.Duration.ofMinutes(-time.minutes.intValue())).plus(java.time.Duration.ofSeconds(-time.seconds.intValue()));
				}
				// The calendar part is added before the time part, and a part that is zero is not
				// added at all.
				if(!aPeriod.isZero())
					tmp = tmp.plus(aPeriod);
				if(!aDuration.isZero())
					tmp = tmp.plus(aDuration);
				dates[i] = tmp;
			}
			return (dates.Length == 1 ? dates[0] : dates);
		}

		public override System.String ToString()
		{
			return "-";
		}
	}
}
