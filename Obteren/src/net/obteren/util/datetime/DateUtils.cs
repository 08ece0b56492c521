/*
 * Holds a UTC timestamp formatter, a parser for month/day/year text that includes a time, and an
 * array conversion for IxriZa values.
 */
using System;
using System.Linq;
using java.text;
using java.time;
using java.time.format;
using java.util;
using java.util.regex;

namespace net.obteren.util.datetime
{
	public class DateUtils : java.lang.Object
	{
		private const string JSON_DATE_FORMAT_A = "M/d/yyyy hh:mm:ss a";
		private const string JSON_DATE_FORMAT = "M/d/yyyy hh:mm:ss";
		private static DateFormat[] dateFormatsJson;
		private static Pattern patternFormatJson;
		private static DateTimeFormatter formatter;

		public static string toString(Instant instant)
		{
			// Formats in UTC as "yyyy-MM-dd HH:mm:ss". A null instant prints the current time.
			return net.obteren.util.datetime.DateUtils.formatter.format(instant != null ? instant : new Date().toInstant());
		}

		public static IxriZa tryParseJsonDate(string date)
		{
			// Only text shaped as digits/digits/two-to-four digits, a space, then hour:minute: and
			// anything after it reaches the formats. Anything else returns null.
			if (!net.obteren.util.datetime.DateUtils.patternFormatJson.matcher(date).matches())
			{
				return null;
			}
			// The am/pm format comes first because DateFormat.parse(String) may stop before the
			// end of the text, so the plain format would accept "... PM" and ignore the marker.
			// Each SimpleDateFormat keeps state while parsing, so it is locked while in use.
			for (int i = 0; i < net.obteren.util.datetime.DateUtils.dateFormatsJson.Length; i++)
			{
				DateFormat dateFormat = net.obteren.util.datetime.DateUtils.dateFormatsJson[i];
				try
				{
					lock (dateFormat)
					{
						return new IxriZa(dateFormat.parse(date));
					}
				}
				catch (ParseException)
				{
				}
			}
			return null;
		}

		public DateUtils()
		{
		}

		public static Date[] convertToDateArray(IxriZa[] arrWdt)
		{
			return arrWdt.Select(wdt => wdt.getDateIgnoreOffset()).ToArray();
		}

		static DateUtils()
		{
			net.obteren.util.datetime.DateUtils.dateFormatsJson = new DateFormat[]
			{
				new SimpleDateFormat("M/d/yyyy hh:mm:ss a"),
				new SimpleDateFormat("M/d/yyyy hh:mm:ss")
			};
			net.obteren.util.datetime.DateUtils.patternFormatJson = Pattern.compile("^\\d\\d?/\\d\\d?/\\d\\d\\d?\\d? \\d\\d?:\\d\\d?:.*");
			net.obteren.util.datetime.DateUtils.formatter = DateTimeFormatter.ofPattern("yyyy-MM-dd HH:mm:ss").withZone(ZoneOffset.UTC);
		}
	}
}
