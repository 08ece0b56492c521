// Replacement for the Java runtime (JDK): java.time.format.Parsed, the fields a DateTimeFormatter parsed and the date, time and zone resolved from them.

using System.Collections.Generic;
using java.time.temporal;

namespace java.time.format
{
	internal sealed class Parsed : java.lang.Object, TemporalAccessor
	{
		internal readonly Dictionary<TemporalField, long> fieldValues = new Dictionary<TemporalField, long>();
		internal ZoneId zone;
		internal LocalDate date;
		internal LocalTime time;

		internal Parsed copy()
		{
			Parsed copy = new Parsed();
			foreach (KeyValuePair<TemporalField, long> entry in fieldValues)
			{
				copy.fieldValues[entry.Key] = entry.Value;
			}
			copy.zone = zone;
			return copy;
		}

		// Sets a parsed field; false when the field already has another value.
		internal bool setField(TemporalField field, long value)
		{
			long old;
			if (fieldValues.TryGetValue(field, out old) && old != value)
			{
				return false;
			}
			fieldValues[field] = value;
			return true;
		}

		internal ZoneOffset offset()
		{
			long seconds;
			if (fieldValues.TryGetValue(ChronoField.OFFSET_SECONDS, out seconds))
			{
				return ZoneOffset.ofTotalSeconds((int)seconds);
			}
			return zone as ZoneOffset;
		}

		private bool take(ChronoField field, out long value)
		{
			if (fieldValues.TryGetValue(field, out value))
			{
				fieldValues.Remove(field);
				return true;
			}
			return false;
		}

		private void merge(ChronoField field, long value)
		{
			long old;
			if (fieldValues.TryGetValue(field, out old) && old != value)
			{
				throw new DateTimeException("Conflict found: " + field + " " + old + " differs from " + field + " " + value);
			}
			fieldValues[field] = value;
		}

		// The SMART (or STRICT) resolution of java.time: fields merged into a date and a time of day.
		internal void resolve(bool strict)
		{
			long value;
			if (take(ChronoField.YEAR_OF_ERA, out value))
			{
				long era;
				if (fieldValues.TryGetValue(ChronoField.ERA, out era))
				{
					merge(ChronoField.YEAR, era == 1 ? value : 1 - value);
				}
				else if (!strict)
				{
					merge(ChronoField.YEAR, value);
				}
				else
				{
					fieldValues[ChronoField.YEAR_OF_ERA] = value;
				}
			}
			if (take(ChronoField.CLOCK_HOUR_OF_DAY, out value))
			{
				// Outside lenient mode Java range-checks a clock hour before converting it; this
				// stub converts any value, so 25 only fails later in resolveTime.
				merge(ChronoField.HOUR_OF_DAY, value == 24 ? 0 : value);
			}
			if (take(ChronoField.CLOCK_HOUR_OF_AMPM, out value))
			{
				merge(ChronoField.HOUR_OF_AMPM, value == 12 ? 0 : value);
			}
			long ampm;
			if (fieldValues.TryGetValue(ChronoField.AMPM_OF_DAY, out ampm) && take(ChronoField.HOUR_OF_AMPM, out value))
			{
				fieldValues.Remove(ChronoField.AMPM_OF_DAY);
				merge(ChronoField.HOUR_OF_DAY, ampm * 12 + value);
			}
			if (take(ChronoField.MILLI_OF_SECOND, out value))
			{
				merge(ChronoField.NANO_OF_SECOND, value * 1000000L);
			}
			resolveDate(strict);
			resolveTime();
			long dow;
			// Java cross-checks every remaining date field against the resolved date and removes
			// merged fields; this stub checks only DAY_OF_WEEK and leaves the fields in
			// fieldValues.
			if (date != null && fieldValues.TryGetValue(ChronoField.DAY_OF_WEEK, out dow))
			{
				if (dow != date.getDayOfWeek().getValue())
				{
					throw new DateTimeException("Conflict found: Field DayOfWeek " + date.getDayOfWeek().getValue() + " differs from DayOfWeek " + dow + " derived from " + date);
				}
			}
		}

		private void resolveDate(bool strict)
		{
			long year;
			if (!fieldValues.TryGetValue(ChronoField.YEAR, out year))
			{
				return;
			}
			long month;
			long day;
			if (fieldValues.TryGetValue(ChronoField.MONTH_OF_YEAR, out month) && fieldValues.TryGetValue(ChronoField.DAY_OF_MONTH, out day))
			{
				int y = ChronoField.YEAR.checkValidIntValue(year);
				int m = ChronoField.MONTH_OF_YEAR.checkValidIntValue(month);
				int d = ChronoField.DAY_OF_MONTH.checkValidIntValue(day);
				if (!strict)
				{
					d = global::System.Math.Min(d, Month.of(m).length(LocalDate.isLeap(y)));
				}
				date = LocalDate.of(y, m, d);
				return;
			}
			long dayOfYear;
			if (fieldValues.TryGetValue(ChronoField.DAY_OF_YEAR, out dayOfYear))
			{
				date = LocalDate.ofYearDay(ChronoField.YEAR.checkValidIntValue(year), ChronoField.DAY_OF_YEAR.checkValidIntValue(dayOfYear));
			}
		}

		/// <summary>
		/// Java also resolves NANO_OF_DAY, SECOND_OF_DAY and MINUTE_OF_DAY, and in SMART mode turns
		/// 24:00 into midnight of the next day; this stub does neither, so HOUR_OF_DAY 24 throws.
		/// </summary>
		private void resolveTime()
		{
			long hour;
			if (!fieldValues.TryGetValue(ChronoField.HOUR_OF_DAY, out hour))
			{
				return;
			}
			long minute;
			long second;
			long nano;
			bool hasMinute = fieldValues.TryGetValue(ChronoField.MINUTE_OF_HOUR, out minute);
			bool hasSecond = fieldValues.TryGetValue(ChronoField.SECOND_OF_MINUTE, out second);
			bool hasNano = fieldValues.TryGetValue(ChronoField.NANO_OF_SECOND, out nano);
			if ((!hasMinute && (hasSecond || hasNano)) || (hasMinute && !hasSecond && hasNano))
			{
				return;
			}
			time = LocalTime.of(ChronoField.HOUR_OF_DAY.checkValidIntValue(hour), ChronoField.MINUTE_OF_HOUR.checkValidIntValue(minute),
				ChronoField.SECOND_OF_MINUTE.checkValidIntValue(second), ChronoField.NANO_OF_SECOND.checkValidIntValue(nano));
		}

		private bool hasInstant()
		{
			return date != null && time != null && (offset() != null || zone != null);
		}

		public bool isSupported(TemporalField field)
		{
			if (fieldValues.ContainsKey(field))
			{
				return true;
			}
			if (field == ChronoField.INSTANT_SECONDS)
			{
				return hasInstant();
			}
			return (date != null && date.isSupported(field)) || (time != null && time.isSupported(field));
		}

		public long getLong(TemporalField field)
		{
			long value;
			if (fieldValues.TryGetValue(field, out value))
			{
				return value;
			}
			if (field == ChronoField.INSTANT_SECONDS && hasInstant())
			{
				ZoneOffset offset = this.offset();
				LocalDateTime ldt = LocalDateTime.of(date, time);
				return offset != null ? ldt.toEpochSecond(offset) : ldt.atZone(zone).toInstant().getEpochSecond();
			}
			if (date != null && date.isSupported(field))
			{
				return date.getLong(field);
			}
			if (time != null && time.isSupported(field))
			{
				return time.getLong(field);
			}
			// Java asks a field that is not a ChronoField to compute itself through getFrom; this
			// stub throws for it instead.
			throw ChronoField.unsupported(field);
		}

		public override string toString()
		{
			var buf = new global::System.Text.StringBuilder("{");
			foreach (KeyValuePair<TemporalField, long> entry in fieldValues)
			{
				buf.Append(buf.Length > 1 ? "," : "").Append(entry.Key).Append('=').Append(entry.Value);
			}
			buf.Append('}').Append(',').Append("ISO");
			if (zone != null)
			{
				buf.Append(',').Append(zone);
			}
			if (date != null || time != null)
			{
				buf.Append(" resolved to ");
				if (date != null)
				{
					buf.Append(date);
					if (time != null)
					{
						buf.Append('T').Append(time);
					}
				}
				else
				{
					buf.Append(time);
				}
			}
			return buf.ToString();
		}
	}
}
