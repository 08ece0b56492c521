/*
 * Turns date values and spreadsheet-style format codes into text, and parses text back into IxriZa
 * values. formatDate does three things in turn: clearCmds strips bracketed sections,
 * convertExcelToJava rewrites the codes into a java.time pattern, and the resulting
 * DateTimeFormatter is cached under the format and locale. The numeric overload first converts a
 * serial number and then takes the same path. tryParse tries the given pattern, then a plain
 * number, then IxriZa's own parsing, and returns null when all of them fail. parse turns that null
 * into a DataSourceException.
 */
using System;
using System.Text.RegularExpressions;
using java.lang;
using java.time.format;
using java.util;
using net.obteren.env;
using net.obteren.util.number;

namespace net.obteren.util.datetime
{
	public class DateFormatter : java.lang.Object
	{
		/// <summary>
		/// Maps "format|locale" keys to built formatters. It grows by one entry for each new pair,
		/// and nothing in this class removes entries.
		/// </summary>
		private static HashMap cacheFormatDate;
		private static Logger log;

		public static string formatDate(string format, IxriZa date, Locale locale)
		{
			string key = new StringBuilder().append(format).append('|').append(locale.toString()).toString();
			DateTimeFormatter dateTimeFormatter = (DateTimeFormatter)cacheFormatDate.get(key);
			if (dateTimeFormatter == null)
			{
				format = net.obteren.util.datetime.DateFormatter.clearCmds(format);
				string pattern = net.obteren.util.datetime.DateFormatter.convertExcelToJava(format);
				dateTimeFormatter = DateTimeFormatter.ofPattern(pattern, locale);
				cacheFormatDate.put(key, dateTimeFormatter);
			}
			// After formatting, backslashes are removed. Each underscore, together with the one
			// character after it, becomes a single space, so "_)" prints as " ".
			string result = dateTimeFormatter.format(date.getZonedDateTime());
			result = result.Replace("\\", string.Empty);
			result = Regex.Replace(result, "_.{1}", " ");
			// With a lowercase am/pm code, the marker is lowercased after formatting. Only the
			// first "AM", or failing that the first "PM", is changed, so "3:05 PM" becomes "3:05
			// pm".
			if (format.Contains("am/pm"))
			{
				int index = result.IndexOf("AM", StringComparison.Ordinal);
				if (index != -1)
				{
					result = result.Substring(0, index) + "am" + result.Substring(index + 2);
				}
				else
				{
					index = result.IndexOf("PM", StringComparison.Ordinal);
					if (index != -1)
					{
						result = result.Substring(0, index) + "pm" + result.Substring(index + 2);
					}
				}
			}
			return result;
		}

		public static string formatDate(string format, Number num, Locale locale)
		{
			// Values above 3650000 return the text "#NUM!" instead of a date. longValue truncates,
			// so 3650000.9 still passes, and negative values are not checked here.
			if (num.longValue() > 3650000L)
			{
				return "#NUM!";
			}
			IxriZa date = IxriZa.fromExcelDatetime(num.doubleValue(), true);
			return net.obteren.util.datetime.DateFormatter.formatDate(format, date, locale);
		}

		public static IxriZa tryParse(string strDate, string pattern, Locale locale)
		{
			// The pattern is tried first unless it is null, empty or "General". A null result
			// falls through to the next attempts, and so does an exception, which is logged as a
			// warning.
			try
			{
				if (!StringUtils.isNullOrEmpty(pattern) && !"General".Equals(pattern))
				{
					IxriZa ixriZa = IxriZa.tryParse(strDate, pattern, null);
					if (ixriZa != null)
					{
						return ixriZa;
					}
				}
			}
			catch (System.Exception)
			{
				net.obteren.util.datetime.DateFormatter.log.warn(new StringBuilder().append("Failed to parse date ").append(strDate).append(" using pattern ").append(pattern).toString());
			}
			// Text that looks numeric is read with the locale and taken by java.util.Date as
			// milliseconds since the epoch. Any fraction is dropped by longValue.
			if (NumberUtils.isProbablyANumber(strDate))
			{
				TRAP.trap();
				Number number = NumberUtils.tryParse(strDate, locale);
				if (number != null)
				{
					TRAP.trap();
					return new IxriZa(new Date(number.longValue()));
				}
			}
			// The last attempt is IxriZa's own parsing, given neither the pattern nor the locale.
			IxriZa parsed = IxriZa.tryParse(strDate);
			if (parsed != null)
			{
				return parsed;
			}
			return null;
		}

		/// <summary>
		/// Removes every [...] section, recursing until no complete pair is left; "[h]:mm" becomes
		/// ":mm". The first '[' is paired with the first ']' after it.
		/// </summary>
		private static string clearCmds(string format)
		{
			int start = format.IndexOf('[');
			int end = start == -1 ? -1 : format.IndexOf(']', start);
			if (start == -1 || end == -1)
			{
				return format;
			}
			// Each branch drops the characters from start through end. The branches differ only in
			// whether the text before or after the pair is empty.
			if (start == 0)
			{
				return net.obteren.util.datetime.DateFormatter.clearCmds(format.Substring(end + 1));
			}
			if (end < format.Length - 1)
			{
				return net.obteren.util.datetime.DateFormatter.clearCmds(format.Substring(0, start) + format.Substring(end + 1));
			}
			return net.obteren.util.datetime.DateFormatter.clearCmds(format.Substring(0, start));
		}

		/// <summary>
		/// Rewrites format codes into a DateTimeFormatter pattern in three passes: day names and
		/// am/pm markers by replacement, then a scan that decides whether each run of 'm' means
		/// minutes or month, then hour letters. For example, "m/d/yyyy h:mm AM/PM" becomes
		/// "M/d/yyyy h:mm a".
		/// </summary>
		public static string convertExcelToJava(string format)
		{
			TRAP.trap(format.Contains("nn"));
			TRAP.trap(format.Contains("tt"));
			// "dddd" must be replaced before "ddd", or the shorter match would turn "dddd" into
			// "EEEd".
			format = format.Replace("dddd", "EEEE").Replace("ddd", "EEE");
			if (format.Contains("AM/PM") || format.Contains("am/pm") || format.Contains("A/P") || format.Contains("a/p"))
			{
				// All four marker spellings end up as the single pattern letter 'a'.
				format = format.Replace("AM/PM", "^&%").Replace("am/pm", "^&%").Replace("A/P", "^&%").Replace("a/p", "^&%");
				format = format.Replace("^&%", "a");
			}
			// The counters cover the h, m and s letters seen since the last reset, and minuteStart
			// marks the first 'm' of that stretch.
			int hourCount = 0;
			int minuteCount = 0;
			int secondCount = 0;
			int minuteStart = -1;
			StringBuffer stringBuffer = new StringBuffer(format);
			int index = 0;
			while (index < stringBuffer.length())
			{
				char ch = stringBuffer.charAt(index);
				switch (ch)
				{
				case 'H':
				case 'h':
					hourCount++;
					break;
				case 'm':
					minuteCount++;
					if (minuteStart == -1)
					{
						minuteStart = index;
					}
					break;
				case 's':
					secondCount++;
					break;
				default:
					if (minuteCount == 0)
					{
						break;
					}
					// A non-h/m/s character after an 'm' settles what the m's are. If an hour or
					// second was seen in the same stretch, they stay minutes, as in "h:mm". If a
					// letter such as 'd' or 'y' comes first, they become 'M', as in "mm/yy" to
					// "MM/yy". Separators such as '/' or ':' leave the decision open.
					if (hourCount > 0 || secondCount > 0)
					{
						secondCount = (minuteCount = (hourCount = 0));
						minuteStart = -1;
					}
					else if (char.IsLetter(ch))
					{
						for (int i = minuteStart; i < minuteStart + minuteCount; i++)
						{
							stringBuffer.setCharAt(i, 'M');
						}
						secondCount = (minuteCount = (hourCount = 0));
						minuteStart = -1;
					}
					break;
				}
				index++;
			}
			// An "m" run at the very end with no hour or second near it is also a month: "d/m" becomes
			// "d/M".
			if (minuteCount > 0 && hourCount == 0 && secondCount == 0)
			{
				for (int j = minuteStart; j < minuteStart + minuteCount; j++)
				{
					stringBuffer.setCharAt(j, 'M');
				}
			}
			string text = stringBuffer.toString();
			// Without an am/pm marker, 'h' (1-12) becomes 'H' (0-23) so that afternoon hours are
			// not printed as 1-12.
			if (text.IndexOf('a') == -1)
			{
				text = text.Replace('h', 'H');
			}
			return text;
		}

		/// <summary>
		/// Uses the same fallbacks as tryParse, but a failure throws DataSourceException. Its
		/// message names the text, the pattern and, when one is given, the locale.
		/// </summary>
		public static IxriZa parse(string strDate, string pattern, Locale locale)
		{
			IxriZa ixriZa = net.obteren.util.datetime.DateFormatter.tryParse(strDate, pattern, locale);
			if (ixriZa != null)
			{
				return ixriZa;
			}
			throw new DataSourceException(new StringBuilder().append("Could not convert the data '").append(strDate).append("' to a date using the pattern ").append(pattern).append(".").append(locale != null ? new StringBuilder().append(" Locale: ").append(locale).toString() : "").toString(), 1);
		}

		static DateFormatter()
		{
			net.obteren.util.datetime.DateFormatter.cacheFormatDate = new HashMap();
			net.obteren.util.datetime.DateFormatter.log = Logger.getLogger(ikvm.@internal.ClassLiteral<net.obteren.util.datetime.DateFormatter>.Value);
		}

		public DateFormatter()
		{
		}
	}
}
