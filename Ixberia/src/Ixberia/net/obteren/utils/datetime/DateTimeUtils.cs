/*
 * Static date helpers: a weekend test keyed on the culture's language tag, and Min/Max pairs for
 * DateTime, DateTimeOffset and TimeSpan built on each type's own comparison operators.
 */
using System;
using System.Globalization;

namespace Ixberia.net.obteren.utils.datetime;

public class DateTimeUtils
{
    public static bool IsWeekend(CultureInfo culture, DayOfWeek dow)
    {
        // This is a prefix test, so tags such as "ar-SA" or "he-IL" take a Friday/Saturday
        // weekend, while every other tag, for example "en-US", falls through to Saturday/Sunday.
        if (culture.IetfLanguageTag.StartsWith("ar") || culture.IetfLanguageTag.StartsWith("he"))
            return dow == DayOfWeek.Friday || dow == DayOfWeek.Saturday;
        return dow == DayOfWeek.Saturday || dow == DayOfWeek.Sunday;
    }
    
    public static DateTime Min(DateTime date1, DateTime date2)
    {
        // On a tie the first argument is returned.
        return date1 <= date2 ? date1 : date2;
    }

    public static DateTime Max(DateTime date1, DateTime date2)
    {
        return date1 >= date2 ? date1 : date2;
    }

    /// <summary>
    /// DateTimeOffset compares instants, so 10:00+02:00 and 08:00+00:00 tie and date1 is returned
    /// with its own offset.
    /// </summary>
    public static DateTimeOffset Min(DateTimeOffset date1, DateTimeOffset date2)
    {
        return date1 <= date2 ? date1 : date2;
    }

    public static DateTimeOffset Max(DateTimeOffset date1, DateTimeOffset date2)
    {
        return date1 >= date2 ? date1 : date2;
    }

    public static TimeSpan Min(TimeSpan timespan1, TimeSpan timespan2)
    {
        return timespan1 <= timespan2 ? timespan1 : timespan2;
    }

    public static TimeSpan Max(TimeSpan timespan1, TimeSpan timespan2)
    {
        return timespan1 >= timespan2 ? timespan1 : timespan2;
    }
}
