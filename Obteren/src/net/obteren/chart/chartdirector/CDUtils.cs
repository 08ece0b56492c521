/*
 * Converts chart settings from Office Open XML units and formats into the values this chart layer
 * uses, and supplies default colors, fonts and date axis steps. The palette arrays are filled once
 * in the static constructor from fixed base lists, so OFFICE_PALETTE_DICT can give a ready color
 * list for up to 30 series. A date axis gets its step from getAxisDateStep: on first use it picks
 * a time unit with getBestUnit and stores it on the axis, and getDuration builds the step from
 * that unit. The unit, angle and date format conversions are standalone static helpers.
 */
using System;
using net.obteren.chart.chartml;
using net.obteren.util.datetime;

namespace net.obteren.chart.chartdirector
{
    /// <summary>
    /// Various utilities.
    /// </summary>
    public class CDUtils : java.lang.Object
    {
        /// <summary>
        /// The kind of a data set's categories, with the values of the ChartColumnMetaData data types
        /// (DATA_TYPE_NUMBER, DATA_TYPE_STRING, DATA_TYPE_DATE) that getCategoryType gives.
        /// </summary>
        public enum TemporalSubtype
        {
            NUMERIC = 1,
            TEXTUAL = 2,
            DATETIME = 3
        }

        public static net.obteren.env.Logger log = net.obteren.env.Logger.getLogger(ikvm.@internal.ClassLiteral<CDUtils>.Value);

        /// <summary>
        /// Returned by getDefaultFontName for a null locale and for any language tag it does not
        /// list.
        /// </summary>
        public const string DEFAULT_FONT_NAME = "Calibri";
        public const double DEFAULT_FONT_SZ_PT = 10d;
        internal const double CHART_TITLE_MAR_TOP_IN = 0.0625;
        internal const double LEGEND_MAR_OUTER_IN = 0.07291666666666667;
        internal const double DEFAULT_LEGEND_KEY_VERT_SPC_IN = 0.09375;
        internal const int DEFAULT_PA_BKGD_CLR = 16777215;
        internal const double DEFAULT_PA_MAR_IN = 0.14583333333333334;
        internal const double DEFAULT_PA_MAR_BOT_SPC_NOTITLE_IN = 0.08333333333333333;
        public const double DEFAULT_PA_MAR_BOT_SPC_TITLE_IN = 0.14583333333333334;
        internal const int DEFAULT_AXIS_COLOR = 8816262;
        internal const string MODE_ZERO_BASED = "zero-based";
        internal const string MODE_NON_ZERO_BASED = "non-zero-based";
        internal const string MODE_POS_NEG = "pos-neg";
        internal const double PIE_LBL_MAR_IN = 0.20833333333333334;
        public const string OVERRIDDEN = "OVERRIDDEN";

        internal static readonly int[] OFFICE_6_PAL_A = new int[] { 5210557, 12603469, 10206041, 8414370, 4959430, 16225862 };
        internal static readonly int[] OFFICE_6_PAL_B = new int[] { 4551335, 11159107, 9020750, 7428239, 4298927, 14386237 };
        internal static readonly int[] OFFICE_6_PAL_C = new int[] { 9677263, 13734802, 12176790, 11115453, 9552853, 16364944 };
        internal static readonly int[] OFFICE_6_PAL_D = new int[] { 4221340, 10371390, 8362568, 6902149, 3968419, 13400888 };
        internal static readonly int[] OFFICE_6_PAL_E = new int[] { 11188951, 14265001, 13031084, 12234953, 11128540 };
        internal static readonly int[] OFFICE_6_PAL_F = new int[] { 3957908, 9846075, 7967300, 6507902, 3770011, 12743989 };
        internal static readonly int[] OFFICE_6_PAL_G = new int[] { 4815025, 11749959, 9547603, 7822743, 4628921, 15174721 };
        internal static readonly int[] OFFICE_6_PAL_H = new int[] { 8297416, 13270653, 11454083, 10193331, 8174543, 16296569 };
        internal static readonly int[] OFFICE_6_PAL_I = new int[] { 11977692, 14530229, 13491128, 12827344, 11916512 };
        internal static readonly int[] OFFICE_6_PAL_J = new int[] { 3760270, 9452088, 7638081, 6244729, 3572117, 12218418 };
        internal static readonly int[] OFFICE_6_PAL_K = new int[] { 12372191, 14728380, 13754046, 13156564, 12310499 };
        internal static readonly int[] OFFICE_6_PAL_L = new int[] { 3693962, 9189430, 7440703, 6047606, 3505553, 11955505 };
        internal static readonly int[] OFFICE_6_PAL_M = new int[] { 4353441, 10765120, 8691531, 7099530, 4166313, 13860666 };
        internal static readonly int[] OFFICE_6_PAL_N = new int[] { 4946868, 12012617, 9744981, 8019866, 4695229, 15503170 };
        internal static readonly int[] OFFICE_6_PAL_O = new int[] { 7574725, 13136754, 11125625, 9732270, 7387085, 16295278 };
        internal static readonly int[] OFFICE_6_PAL_P = new int[] { 10597588, 14066080, 12636836, 11774148, 10537689, 16367262 };

        /// <summary>
        /// Each array's length equals the highest series count it serves, as its name shows. The
        /// arrays are allocated empty here and filled by the static constructor.
        /// </summary>
        internal static int[] OFFICE_PAL_PAT_1_5 = new int[5];
        internal static int[] OFFICE_PAL_PAT_6 = new int[6];
        internal static int[] OFFICE_PAL_PAT_7_11 = new int[11];
        internal static int[] OFFICE_PAL_PAT_12 = new int[12];
        internal static int[] OFFICE_PAL_PAT_13_17 = new int[17];
        internal static int[] OFFICE_PAL_PAT_18 = new int[18];
        internal static int[] OFFICE_PAL_PAT_19_23 = new int[23];
        internal static int[] OFFICE_PAL_PAT_24 = new int[24];
        internal static int[] OFFICE_PAL_PAT_25_29 = new int[29];
        internal static int[] OFFICE_PAL_PAT_30 = new int[30];

        /// <summary>
        /// Indexed by series count minus one. Entry k always holds an array of at least k + 1
        /// colors; for example, index 8 (nine series) maps to the 11 color array. This initializer
        /// must stay below the OFFICE_PAL_PAT fields, because C# runs static initializers in text
        /// order, and an earlier position would store nulls. The static constructor fills these
        /// same array objects in place, so its colors show up here.
        /// </summary>
        public static object[] OFFICE_PALETTE_DICT = new object[]
        {
            OFFICE_PAL_PAT_1_5, OFFICE_PAL_PAT_1_5, OFFICE_PAL_PAT_1_5, OFFICE_PAL_PAT_1_5, OFFICE_PAL_PAT_1_5,
            OFFICE_PAL_PAT_6,
            OFFICE_PAL_PAT_7_11, OFFICE_PAL_PAT_7_11, OFFICE_PAL_PAT_7_11, OFFICE_PAL_PAT_7_11, OFFICE_PAL_PAT_7_11,
            OFFICE_PAL_PAT_12,
            OFFICE_PAL_PAT_13_17, OFFICE_PAL_PAT_13_17, OFFICE_PAL_PAT_13_17, OFFICE_PAL_PAT_13_17, OFFICE_PAL_PAT_13_17,
            OFFICE_PAL_PAT_18,
            OFFICE_PAL_PAT_19_23, OFFICE_PAL_PAT_19_23, OFFICE_PAL_PAT_19_23, OFFICE_PAL_PAT_19_23, OFFICE_PAL_PAT_19_23,
            OFFICE_PAL_PAT_24,
            OFFICE_PAL_PAT_25_29, OFFICE_PAL_PAT_25_29, OFFICE_PAL_PAT_25_29, OFFICE_PAL_PAT_25_29, OFFICE_PAL_PAT_25_29,
            OFFICE_PAL_PAT_30
        };

        /// <summary>
        /// Seconds per unit, in the same order as UNITS. getBestUnit depends on the values rising,
        /// with a month counted as 30 days and a year as 360.
        /// </summary>
        public static long[] MULTIPLIER = new long[] { 1L, 60L, 3600L, 86400L, 2592000L, 31104000L };
        public static string[] UNITS = new string[] { "seconds", "minutes", "hours", "days", "months", "years" };

        /// <summary>
        /// Matches month/[day/]year, an optional space, comma or newline, then an optional h:m:s
        /// time of one or two digits per field.
        /// </summary>
        private const string strSimpleDateRegex = "(\\d+)\\/((\\d+)\\/)?(\\d+)([ ,\\n])?((\\d{1,2}):(\\d{1,2}):(\\d{1,2}))?";

        private static readonly bool assertionsDisabled = !ikvm.@internal.ClassLiteral<CDUtils>.Value.desiredAssertionStatus();

        /// <summary>
        /// Group numbers of strSimpleDateRegex, used as indexes into the matched groups in
        /// cdDateToSimpleDateFormat.
        /// </summary>
        private enum SimpleDateRegex
        {
            FULL_STRING = 0,
            MONTHS = 1,
            DAYS_OPTIONAL = 2,
            DAYS = 3,
            YEARS = 4,
            SEPARATOR = 5,
            FULL_TIME = 6,
            HOURS = 7,
            MINUTES = 8,
            SECONDS = 9
        }

        /// <summary>
        /// This body runs after all static field initializers, so the target arrays already exist
        /// and OFFICE_PALETTE_DICT already refers to them. Each block fills every slot of one
        /// pattern array; for example, PAT_7_11 receives all six of B followed by five of C, making
        /// 11.
        /// </summary>
        static CDUtils()
        {
            // Only the first five of A's six colors are copied, matching the array's length.
            java.lang.System.arraycopy(OFFICE_6_PAL_A, 0, OFFICE_PAL_PAT_1_5, 0, 5);

            java.lang.System.arraycopy(OFFICE_6_PAL_B, 0, OFFICE_PAL_PAT_6, 0, 6);

            java.lang.System.arraycopy(OFFICE_6_PAL_B, 0, OFFICE_PAL_PAT_7_11, 0, 6);
            java.lang.System.arraycopy(OFFICE_6_PAL_C, 0, OFFICE_PAL_PAT_7_11, 6, 5);

            java.lang.System.arraycopy(OFFICE_6_PAL_D, 0, OFFICE_PAL_PAT_12, 0, 6);
            java.lang.System.arraycopy(OFFICE_6_PAL_A, 0, OFFICE_PAL_PAT_12, 6, 6);

            java.lang.System.arraycopy(OFFICE_6_PAL_D, 0, OFFICE_PAL_PAT_13_17, 0, 6);
            java.lang.System.arraycopy(OFFICE_6_PAL_A, 0, OFFICE_PAL_PAT_13_17, 6, 6);
            java.lang.System.arraycopy(OFFICE_6_PAL_E, 0, OFFICE_PAL_PAT_13_17, 12, 5);

            java.lang.System.arraycopy(OFFICE_6_PAL_F, 0, OFFICE_PAL_PAT_18, 0, 6);
            java.lang.System.arraycopy(OFFICE_6_PAL_G, 0, OFFICE_PAL_PAT_18, 6, 6);
            java.lang.System.arraycopy(OFFICE_6_PAL_H, 0, OFFICE_PAL_PAT_18, 12, 6);

            java.lang.System.arraycopy(OFFICE_6_PAL_F, 0, OFFICE_PAL_PAT_19_23, 0, 6);
            java.lang.System.arraycopy(OFFICE_6_PAL_G, 0, OFFICE_PAL_PAT_19_23, 6, 6);
            java.lang.System.arraycopy(OFFICE_6_PAL_H, 0, OFFICE_PAL_PAT_19_23, 12, 6);
            java.lang.System.arraycopy(OFFICE_6_PAL_I, 0, OFFICE_PAL_PAT_19_23, 18, 5);

            java.lang.System.arraycopy(OFFICE_6_PAL_J, 0, OFFICE_PAL_PAT_24, 0, 6);
            java.lang.System.arraycopy(OFFICE_6_PAL_B, 0, OFFICE_PAL_PAT_24, 6, 6);
            java.lang.System.arraycopy(OFFICE_6_PAL_A, 0, OFFICE_PAL_PAT_24, 12, 6);
            java.lang.System.arraycopy(OFFICE_6_PAL_C, 0, OFFICE_PAL_PAT_24, 18, 6);

            java.lang.System.arraycopy(OFFICE_6_PAL_J, 0, OFFICE_PAL_PAT_25_29, 0, 6);
            java.lang.System.arraycopy(OFFICE_6_PAL_B, 0, OFFICE_PAL_PAT_25_29, 6, 6);
            java.lang.System.arraycopy(OFFICE_6_PAL_A, 0, OFFICE_PAL_PAT_25_29, 12, 6);
            java.lang.System.arraycopy(OFFICE_6_PAL_C, 0, OFFICE_PAL_PAT_25_29, 18, 6);
            java.lang.System.arraycopy(OFFICE_6_PAL_K, 0, OFFICE_PAL_PAT_25_29, 24, 5);

            java.lang.System.arraycopy(OFFICE_6_PAL_L, 0, OFFICE_PAL_PAT_30, 0, 6);
            java.lang.System.arraycopy(OFFICE_6_PAL_M, 0, OFFICE_PAL_PAT_30, 6, 6);
            java.lang.System.arraycopy(OFFICE_6_PAL_N, 0, OFFICE_PAL_PAT_30, 12, 6);
            java.lang.System.arraycopy(OFFICE_6_PAL_O, 0, OFFICE_PAL_PAT_30, 18, 6);
            java.lang.System.arraycopy(OFFICE_6_PAL_P, 0, OFFICE_PAL_PAT_30, 24, 6);
        }

        /// <summary>
        /// When the axis has no stored unit, the unit is derived from the first and last entries of
        /// wdtarr, which must therefore be sorted and non-empty. The unit is saved on the axis so
        /// that later calls reuse it. The returned amount is i of that unit.
        /// </summary>
        public static java.time.temporal.TemporalAmount getAxisDateStep(Axis a, int i, IxriZa[] wdtarr)
        {
            if (!a.hasBaseTimeUnit())
            {
               string s = getBestUnit(wdtarr[0], wdtarr[wdtarr.Length - 1], wdtarr.Length);
               a.setBaseTimeUnit(s);
               return getDuration(s, i);
            }

            return getDuration(a.getBaseTimeUnit(), i);
        }

        /// <summary>
        /// This averages the span by the number of gaps between the i points and returns the
        /// largest unit not larger than that average. A span of 8 days over 5 points averages 172800 s,
        /// which is at least a day and under 30 days, so the result is "days". A month counts as
        /// 30 days and a year as 360. A single point counts as one gap.
        /// </summary>
        public static string getBestUnit(IxriZa wdt1, IxriZa wdt2, int i)
        {
            // Milliseconds between the two points. If they are in reverse order, the value is
            // negative, every comparison below succeeds, and the result is "seconds".
            long l1 = wdt2.getDateIgnoreOffset().getTime() - wdt1.getDateIgnoreOffset().getTime();
            // TimeUnit.convert truncates toward zero, so a leftover 999 ms adds nothing.
            long l2 = java.util.concurrent.TimeUnit.SECONDS.convert(l1, java.util.concurrent.TimeUnit.MILLISECONDS);
            long l3 = l2 / (i > 1 ? i - 1 : 1);
            for (int j = 1; j < MULTIPLIER.Length; j++)
            {
               if (l3 < MULTIPLIER[j])
                  return UNITS[j - 1];
            }
            // Reached only when the average gap is at least MULTIPLIER's last value, 360 days.
            return "years";
        }

        public static string getDefaultFontName(java.util.Locale l)
        {
            if (l == null)
                return DEFAULT_FONT_NAME;

            // The match is against the whole lowercased BCP 47 tag, so only exact language-region
            // pairs hit. "ko" alone, or "zh-Hant-TW" (which becomes "zh-hant-tw"), falls through
            // to the default.
            string s = l.toLanguageTag().ToLowerInvariant();
            switch (s)
            {
                case "ko-kr":
                    return "Malgun Gothic";
                case "ja-jp":
                    return "Yu Gothic";
                case "zh-cn":
                    return "Microsoft YaHei";
                case "zh-tw":
                    return "Microsoft JhengHei";
                case "zh-hk":
                    return "Microsoft JhengHei";
                case "ar-sa":
                    return "Segoe UI Arabic";
                case "he-il":
                    return "Segoe UI Hebrew";
                case "hi-in":
                    return "Nirmala UI";
                case "th-th":
                    return "Leelawadee UI";
                default:
                    return DEFAULT_FONT_NAME;
            }
        }

        public static double parseOpenXmlFontSz(string str)
        {
            // Open XML sizes are in hundredths of a point, so "1100" becomes 11.0. A non-numeric
            // string throws NumberFormatException.
            return java.lang.Double.parseDouble(str) / 100.0;
        }

        public static bool nullsToZero(java.lang.Double[] darr)
        {
            // Changes the array in place and returns true if any element was null.
            return nullsToValue(0.0, darr);
        }

        /// <summary>
        /// Expects no null elements, because each one is unboxed. nullsToZero or nullsToValue can
        /// clear them beforehand.
        /// </summary>
        public static double[] toPrimitive(java.lang.Double[] darr)
        {
            double[] darr2 = new double[darr.Length];

            for (int i = 0; i < darr.Length; i++)
                darr2[i] = darr[i].doubleValue();
            return darr2;
        }

        public static java.time.temporal.TemporalAmount getAxisDateStep(Axis a, java.util.ArrayList al)
        {
            // Sorts a copy, leaving the list untouched, so that the first and last elements are
            // the earliest and latest. Arrays.sort uses the elements' natural order. If the axis
            // has no stored unit, an empty list fails in the call below.
            IxriZa[] wdtarr = (IxriZa[])al.toArray(new IxriZa[al.size()]);
            java.util.Arrays.sort(wdtarr);
            // Asks for a single step of the chosen unit.
            return getAxisDateStep(a, 1, wdtarr);
        }

        public static double twipsToPx(int i1, int i2)
        {
            // A twip is 1/1440 inch and i2 is pixels per inch. Casting i2 to double keeps the
            // product from overflowing int. For example, 720 twips at 96 gives 48.0.
            return i1 * (double)i2 / 1440.0;
        }

        public static bool nullsToValue(double d, java.lang.Double[] darr)
        {
            // Records whether any element was replaced. The array is modified in place.
            bool b = false;
            for (int i = 0; i < darr.Length; i++)
            {
                if (darr[i] == null)
                {
                    darr[i] = java.lang.Double.valueOf(d);
                    b = true;
                }
            }

            return b;
        }

        public static double inToPx(double d, int i)
        {
            // d inches times i pixels per inch; 0.5 at 96 gives 48.0.
            return (double)d * i;
        }

        public static int ptToPx(double d, int i)
        {
            // A point is 1/72 inch and the result is truncated toward zero: 10 pt at 96 is 13.33,
            // which becomes 13.
            return (int)((double)(d / 72.0 * i));
        }

        /// <summary>
        /// The input is in 60000ths of a degree. The whole degrees have their sign flipped, and
        /// when b is true a further 90 is subtracted. For example, "2700000" gives 45, then -45, or
        /// -135 when b is true.
        /// </summary>
        public static int openXmlToCdAngle(string str, bool b)
        {
            int i = (b ? 1 : 0);

            int i3 = getCheckedAngleValue(str);
            // Integer division drops any fraction of a degree.
            int i2 = i3 / 60000;
            int i1 = -1*i2;
            if (i != 0)
                i1 += -90;
            return i1;
        }

        private static int getCheckedAngleValue(string str)
        {
            // Throws NumberFormatException for a non-integer string.
            int i = java.lang.Integer.valueOf(str).intValue();
            // The limits are ±90 degrees in 60000ths; any value outside them is treated as 0.
            if (i < -5400000 || i > 5400000)
                i = 0;
            return i;
        }

        /// <summary>
        /// The four fixed-length units give a Duration, and years gives a Period. Every other
        /// string, including "months" and a null string (which a C# string switch sends to
        /// default), gives months.
        /// </summary>
        public static java.time.temporal.TemporalAmount getDuration(string str, int i)
        {
            switch (str)
            {
                case "seconds":
                    return java.time.Duration.ofSeconds(i);
                case "minutes":
                    return java.time.Duration.ofMinutes(i);
                case "hours":
                    return java.time.Duration.ofHours(i);
                case "days":
                    return java.time.Duration.ofDays(i);
                case "years":
                    return java.time.Period.ofYears(i);
                default:
                    return java.time.Period.ofMonths(i);
            }
        }

        public static int pxToTwips(int i1, int i2)
        {
            // Inverse of twipsToPx, but truncated to int: 48 px at 96 gives 720.
            return (int)(i1 / (double)i2 * 1440.0);
        }

        /// <summary>
        /// Rewrites a sample date as a pattern of the same field widths. "12/31/2020 13:05:09"
        /// becomes "MM/dd/yyyy HH:mm:ss", and "3/2021" becomes "M/yyyy". If nothing matches, the
        /// result is an empty string.
        /// </summary>
        public static string cdDateToSimpleDateFormat(string str)
        {
            java.util.regex.Pattern pattern = java.util.regex.Pattern.compile(strSimpleDateRegex);
            java.util.regex.Matcher matcher = pattern.matcher(java.lang.CharSequence.Cast(str));
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
            java.util.List matchvector = new java.util.ArrayList();

            // Collects groups 0 to 9 of every match in order, so for a single match each list
            // index equals its group number. Unmatched optional groups are stored as null.
            while (matcher.find())
            {
                for (int i = 0; i <= matcher.groupCount(); i++)
                    matchvector.add(matcher.group(i));
            }

            if (matchvector.isEmpty())
                return stringBuilder.toString();

            // This check runs only when Java assertions are enabled for this class.
            if (!assertionsDisabled && matchvector.size() != 10 && matchvector.size() != 4)
                throw new java.lang.AssertionError();

            // Pattern letter for group number i at index i - 1. The blank entries belong to groups
            // 2, 5 and 6, which are never filled from this array.
            char[] ararr = new char[]
            {
                'M',
                ' ',
                'd',
                'y',
                ' ',
                ' ',
                'H',
                'm',
                's'
            };
           for (int i = 1; i < matchvector.size(); i++)
           {
               if (i != (int) SimpleDateRegex.FULL_TIME)
               {
                   string matched = (string)matchvector.get(i);
                   if (i == (int) SimpleDateRegex.SEPARATOR)
                   {
                       // Without a separator the loop stops, so no time fields are written even if
                       // digits follow.
                       if (matched == null)
                           break;
                       stringBuilder.append(matched);
                   }
                   else
                   {
                       // Group 2 is skipped because group 3 holds the same day digits without the
                       // slash.
                       if (matched == null || i == (int) SimpleDateRegex.DAYS_OPTIONAL)
                           continue;
                       // Repeats the letter once per matched digit, so "2020" gives "yyyy" and "3"
                       // gives "M".
                       char[] carr = new char[java.lang.String.instancehelper_length(matched)];
                       java.util.Arrays.fill(carr, ararr[i - 1]);
                       stringBuilder.append(carr);
                       if (i == (int) SimpleDateRegex.MONTHS || i == (int) SimpleDateRegex.DAYS)
                           stringBuilder.append("/");
                       else if (i == (int) SimpleDateRegex.HOURS || i == (int) SimpleDateRegex.MINUTES)
                           stringBuilder.append(":");
                   }
                }
            }
            return stringBuilder.toString();
        }

        public static string officeToCDDateFormat(string str)
        {
            // Drops a leading bracketed prefix such as "[$-409]", so "[$-409]m/d/yyyy" becomes
            // "m/d/yyyy". If no "]" is found, IndexOf gives -1, Substring(0) returns the whole
            // string, and it stays unchanged.
            if (str.StartsWith("["))
            {
                int i = str.IndexOf("]");
                str = str.Substring(i + 1);
            }
            // Removes every "@" and ";" anywhere in the string, not only at its ends.
            if (str.Contains("@"))
                str = str.Replace("@", "");
            if (str.Contains(";"))
                str = str.Replace(";", "");
            return str;
        }
    }
}
