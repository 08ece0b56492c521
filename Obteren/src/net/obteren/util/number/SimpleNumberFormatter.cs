/*
 * Turns an Excel number format into a java.text DecimalFormat pattern plus a few extra rules, and
 * renders a number with it for a given locale. The public formatNumber removes trailing commas,
 * dividing the value by 1000 for each one. It then reuses cached FormattingRules for that format
 * or builds them by scanning the format one character at a time, with addLiteral quoting text the
 * Java pattern must not read as syntax. The private formatNumber applies the pattern, puts
 * formatFraction's output in place of a '?' placeholder, re-formats the mantissa of exponential
 * output, and adjusts the exponent letter and sign. The static cache is shared by every call.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using java.text;
using java.util;
using net.obteren.util;
using net.obteren.env;
using net.obteren.document;

namespace net.obteren.util.number
{
    /// <summary>
    /// Formats a number based on an Excel Format string.
    /// </summary>
    public class SimpleNumberFormatter : object
    {
        /// <summary>
        /// Cache from an Excel format (after trailing commas are removed) to its parsed
        /// FormattingRules, filled on the first use of each format.
        /// </summary>
        private static java.util.Map mapExcelToJavaPattern = new HashMap();

        private static java.text.DecimalFormat dfLiteral = new DecimalFormat("0.####################");

        /// <summary>
        /// Characters with the same meaning in Excel and Java patterns; the parse loop copies them
        /// unchanged.
        /// </summary>
        private static string sameMeaningInBoth = "0#.-,%¤";

        /// <summary>
        /// Characters DecimalFormat reads as pattern syntax; addLiteral quotes them when they must
        /// appear as plain text.
        /// </summary>
        private static string specialCharsInJava = "0#.-,E;%‰¤'";

        private static string literalCharsInExcel = "+():!^&'~{}<>= ";

        /// <summary>
        /// Matched exactly and case-sensitively against bracket contents; the index into this array
        /// picks the RgbColor at the same index in colorValues.
        /// </summary>
        private static string[] colorNames = new string[] { "Black", "Blue", "Cyan", "Green", "Magenta", "Red", "White", "Yellow" };

        private static RgbColor[] colorValues = new RgbColor[] { RgbColor.BLACK
			, RgbColor.BLUE, RgbColor.CYAN, RgbColor.GREEN, RgbColor.MAGENTA, RgbColor.RED, RgbColor.WHITE, RgbColor.YELLOW };

        /// <summary>Format a number using a specific format.</summary>
        /// <remarks>Format a number using a specific format. This format is an Excel one.</remarks>
        public static DataFormatter.Display formatNumber(string format, java.lang.Number num, java.util.Locale locale, bool useBigDecimal)
        {
            // Each trailing comma scales by a thousand: "0.0,," divides by 1000 twice, so 2500000
            // becomes 2.5 and the format becomes "0.0".
            while (format.EndsWith(",", StringComparison.Ordinal))
            {
                num = NumberUtils.divide(num, java.lang.Integer.valueOf(1000), useBigDecimal);
                format = format.Substring(0, format.Length - 1);
            }
            // The lookup uses the stripped format, so "0," and "0" share one cache entry while the
            // division above still differs.
            FormattingRules rules = (FormattingRules)mapExcelToJavaPattern.get(format);
            if (rules != null)
            {
                return formatNumber(num, locale, rules);
            }
            StringBuilder sb = new StringBuilder();
            RgbColor color = null;
            bool isExponent = false;
            bool exponentLowerCase = false;
            bool exponentPositive = false;
            string fractionFormat = null;
            for (int i = 0; i < format.Length; i++)
            {
                int c = format[i];
                // Zero means there is no next character, which the '*' branch checks.
                int nextChar = (i < (format.Length - 1)) ? format[i + 1] : 0;
                if (c == '"')
                {
                    // string literal
                    int endLit = format.IndexOf('"', i + 1);
                    // The text between the quotes goes through addLiteral so Java-special
                    // characters inside it are quoted; i then jumps to the closing quote.
                    addLiteral(sb, format.Substring(i + 1, endLit - i - 1));
                    i = endLit;
                    continue;
                }
                if (c == '[')
                {
                    // A bracketed section is consumed whole; only an exact color name sets the
                    // color, and any other content is dropped.
                    int endSquare = format.IndexOf(']', i);
                    if (endSquare != -1)
                    {
                        // get color if specified
                        string inSq = format.Substring(i + 1, endSquare - i - 1);
                        int colorNum = 0;
                        while (colorNum < SimpleNumberFormatter.colorNames.Length)
                        {
                            if (inSq == SimpleNumberFormatter.colorNames[colorNum])
                            {
                                color = SimpleNumberFormatter.colorValues[colorNum];
                                break;
                            }
                            colorNum++;
                        }
                        i = endSquare;
                        continue;
                    }
                    // run it as a literal
                    TRAP.trap();
                }
                // fraction ?
                if (c == '?')
                {
                    // Matches one or more '?', optional whitespace, '/', then digits or more '?',
                    // as in "?/8" or "??/??". The search runs over the whole format, not from i.
                    java.util.regex.Pattern p = java.util.regex.Pattern.compile("\\?+\\s*/(\\d+|\\?+)");
                    java.util.regex.Matcher m = p.matcher(format);
                    if (m.find())
                    {
                        // The whole fraction becomes a single '?' in the pattern, and i skips the
                        // rest of the matched text.
                        fractionFormat = m.group(0).Trim();
                        sb.Append('?');
                        i += fractionFormat.Length - 1;
                        continue;
                    }
                    TRAP.trap();
                    continue;
                }
                if (sameMeaningInBoth.IndexOf((char)c) != -1)
                {
                    // same = just copy to Java
                    sb.Append((char)c);
                    continue;
                }
                if (c == 'E' || c == 'e')
                {
                    // 'E' or 'e' followed by '-', '+' or '0' starts a scientific exponent; any
                    // other letter after it is kept as literal text.
                    switch (nextChar)
                    {
                        case '-':
                        case '+':
                        case '0':
                        {
                            // exponential
                            isExponent = true;
                            // Java always prints 'E', so the case is recorded here and lowercase
                            // is restored after formatting.
                            exponentLowerCase = c == 'e';
                            sb.Append('E');
                            // is there a leading sign
                            if (nextChar == '-' || nextChar == '+')
                            {
                                // "E-" leaves this false, so only "E+" later forces a plus sign on
                                // positive exponents.
                                exponentPositive = nextChar == '+';
                                i++;
                            }
                            // force the zeros to be displayed
                            while (((i + 1) < format.Length) && format[i + 1] == '0')
                            {
                                sb.Append('0');
                                i++;
                            }
                            continue;
                        }

                        default:
                        {
                            // treat letters as literals
                            addLiteral(sb, format.Substring(i, 1));
                            continue;
                        }
                    }
                }
                // Excel's '_' reserves the width of the next character; here one space is added
                // and that character is skipped.
                if (c == '_')
                {
                    // space as wide as two characters .. going for one space
                    sb.Append(' ');
                    i++;
                    continue;
                }
                if (c == '\\' && (i + 1) < format.Length)
                {
                    // literal next character
                    addLiteral(sb, format.Substring(i + 1, 1));
                    i++;
                    continue;
                }
                // The Java currency sign, which DecimalFormat replaces with the locale's currency
                // symbol.
                if (c == '$')
                {
                    // dollar sign Java style
                    sb.Append('¤');
                    continue;
                }
                // From '@' on, every remaining character is emitted inside its own quotes and
                // parsing stops.
                if (c == '@')
                {
                    TRAP.trap();
                    // quote the rest
                    i++;
                    for (; i < format.Length; i++)
                    {
                        sb.Append(java.lang.String.format("'%c'", java.lang.Character.valueOf(format[i])));
                    }
                    break;
                }
                if (c == '*')
                {
                    // repeat
                    if (nextChar != 0)
                    {
                        // The fill character is written as a literal followed by a tab, and the
                        // fill character itself is skipped.
                        addLiteral(sb, java.lang.String.format("%c\t", java.lang.Character.valueOf((char)nextChar)));
                        // add tab = short fill
                        i++;
                    }
                    else
                    {
                        TRAP.trap();
                        // I don't think this is right as it's infinite fill
                        sb.Append("'*'");
                    }
                    continue;
                }
                // Characters Java treats as ordinary are copied as they are; Java-special ones
                // such as ';', 'E' and '‰' are quoted, so ';' does not separate sections in the
                // Java pattern.
                if (specialCharsInJava.IndexOf((char)c) == -1)
                {
                    // normal Java way
                    sb.Append((char)c);
                }
                else
                {
                    addLiteral(sb, format.Substring(i, 1));
                }
            }
            string trim = sb.ToString();
            rules = new FormattingRules(trim, color, fractionFormat, isExponent, exponentLowerCase
				, exponentPositive);
            // Stored under the stripped format, matching the lookup key used above.
            mapExcelToJavaPattern.put(format, rules);
            return formatNumber(num, locale, rules);
        }

        private static DataFormatter.Display formatNumber(java.lang.Number num, Locale locale, FormattingRules rules)
		{
			// Fraction mode needs both a fraction and the '?' placeholder. The number is then
			// formatted as its truncated long value and the placeholder replaced: with "# ?/8",
			// 2.375 gives "2 ?" and then "2 3/8".
			int fraction = (!StringUtils.isNullOrEmpty(rules.fractionFormat) && (rules.format.IndexOf('?') != -1)) ? 1 : 0;
			// getNumberInstance(locale) supplies the locale's separators, which are kept when
			// applyPattern replaces the pattern.
			DecimalFormat df = (DecimalFormat)DecimalFormat.getNumberInstance(locale);

			df.applyPattern(rules.format);
			string ms = df.format(fraction == 0 ? num : java.lang.Long.valueOf(num.longValue()));
			if (fraction != 0)
			{
				int qpos = ms.IndexOf('?');
				if (qpos != -1)
				{
					ms = ms.Substring(0, qpos) + formatFraction(num, rules.fractionFormat) + ms.Substring(qpos + 1);
				}
				else
				{
					TRAP.trap();
				}
			}

			// If the output has no '.', startMantissa becomes negative, Substring throws
			// ArgumentOutOfRangeException, and ms keeps the first result.
			try
			{
				if (rules.isExponent)
				{
					// Java format floors the value unless there are a ton of digits,
					//	so we have to "double" format exponentials.
					// java format: 0.00#E0				456789.45678 format: 4.57690E5  what we want: 4.5768945678E5
					int mantissa = ms.IndexOf('.') + 1;
					// For "4.57690E5": mantissa = 2, eChar = 7, startMantissa = 0, so mant =
					// "4.57690".
					int eChar = ms.IndexOf('E', mantissa);
					int startMantissa = mantissa - 2;
					// Walks back over the integer digits before the '.', stopping at the start of
					// the string or at a non-digit such as a minus sign.
					while (startMantissa > 0 && java.lang.Character.isDigit(ms[startMantissa - 1]))
						startMantissa--;

					DecimalFormat fColonS = (DecimalFormat)DecimalFormat.getNumberInstance(locale);
					// Reuses only the part of the pattern before 'E', so the mantissa is formatted
					// again without an exponent.
					fColonS.applyPattern(rules.format.Substring(0, rules.format.IndexOf('E')));
					string mant = ms.Substring(startMantissa, eChar - startMantissa);
					string newMant = fColonS.format(java.lang.Double.valueOf(mant));
					// The new mantissa is used only if its '.' sits at the same offset, meaning
					// the count of integer digits did not change through rounding.
					if (newMant.IndexOf('.') == (mantissa - startMantissa - 1))
					{
						ms = ms.Substring(0, startMantissa) + newMant + ms.Substring(eChar);
					}
					else
					{
						TRAP.trap();
					}
				}
			}
			catch (java.lang.NumberFormatException)
			{
				TRAP.trap();
			}
			catch (ArgumentOutOfRangeException)
			{
				TRAP.trap();
			}
			if (rules.exponentLowerCase)
			{
				TRAP.trap();
				// Only the first 'E' directly followed by a digit is changed, so a negative
				// exponent such as "E-3" is not matched.
				ms = new Regex("E(\\d)").Replace(ms, "e$1", 1);
			}
			// The plus sign goes only before an exponent that begins with a digit: "E5" becomes
			// "E+5", while "E-5" is left as it is.
			if (rules.exponentPositive)
			{
				if (rules.exponentLowerCase)
				{
					ms = new Regex("e(\\d)").Replace(ms, "e+$1", 1);
				}
				else
				{
					ms = new Regex("E(\\d)").Replace(ms, "E+$1", 1);
				}
			}

			return new DataFormatter.Display(ms, rules.color);
		}

        /// <summary>
        /// Copies text into the pattern. Ordinary characters are appended, a quote is doubled, and
        /// any other Java-special character is wrapped in quotes. If the builder already ends with
        /// a quote, the character goes just before it, extending that quoted run: 'E' followed by
        /// ';' becomes 'E;'.
        /// </summary>
        private static void addLiteral(StringBuilder sb, string lit)
        {
            for (int i = 0; i < lit.Length; i++)
            {
                int c = lit[i];
                if (specialCharsInJava.IndexOf((char)c) == -1)
                {
                    sb.Append((char)c);
                }
                else if (c == '\'')
                {
                    TRAP.trap();
                    sb.Append("''");
                }
                else if (sb.ToString().EndsWith("'"))
                {
                    sb.Insert(sb.Length - 1, (char)c);
                }
                else
                {
                    sb.Append(java.lang.String.format("'%c'", java.lang.Character.valueOf((char)c)));
                }
            }
        }

        private static string formatFraction(java.lang.Number num, string fractionFormat)
        {
            // Only the absolute fractional part is used; for 2.375 or -2.375 this is 0.375.
            double fraction = java.lang.Math.abs(num.doubleValue() - System.Math.Truncate(num.doubleValue()));
            if (fraction == 0)
            {
                // If all decimal digits are 0, the result is 0/0.
                return "0/0";
            }
            // If the format string includes a whole number, that is the denominator
            // and the numerator is scaled. E.g. for the sequence [2/40, 3/40, 4/40, 5/40 ...],
            // the format string is "# ?/40" and the numerator is scaled up (multiplied
            // by 40), and the fractional part (2.29 e.g.) is always 1/40.
            int idxSlash = fractionFormat.IndexOf('/');
            string denom = fractionFormat.Substring(idxSlash + 1);
            // The regex ensures at least one character follows the slash. A digit there means a
            // fixed denominator: with "?/8", 0.375 × 8 = 3 gives "3/8"; with "?/16", 0.3 × 16 =
            // 4.8 rounds to "5/16".
            if (java.lang.Character.isDigit(denom[0]))
            {
                // Use this instead of toUnsignedString(), as that's Java 8-only. Since these are
                // all non-negative numbers, the result is the same.
                int den = java.lang.Integer.parseInt(denom);
                int numScaled = (int)java.lang.Math.round(fraction * den);

                return java.lang.Integer.toString(numScaled) + '/' + java.lang.Integer.toString(den);
            }
            // Compute maximum possible denominator based on number of characters in format.
            int maxDenom = fractionFormat.Length - fractionFormat.IndexOf('?', idxSlash);
            Fraction frac = Fraction.getFraction(fraction, maxDenom);

            return java.lang.Integer.toString(frac.getNumerator()) + '/' + java.lang.Integer.toString(frac.getDenominator());
        }

        /// <summary>Contains the formatting rules.</summary>
        /// <remarks>
        /// Contains the formatting rules. This is so we can cache all of the information we need
        /// after parsing the Excel format.
        /// </remarks>
        public class FormattingRules : object
        {
            /// <summary>
            /// Immutable once built; the public formatNumber creates one per distinct stripped
            /// format and stores it in the cache.
            /// </summary>
            public FormattingRules(string format, RgbColor color, string fractionFormat, bool isExponent
				, bool exponentLowerCase, bool exponentPositive)
            {
                this.format = format;
                this.color = color;
                this.fractionFormat = fractionFormat;
                this.isExponent = isExponent;
                this.exponentLowerCase = exponentLowerCase;
                this.exponentPositive = exponentPositive;
            }

            /// <summary>
            /// The translated DecimalFormat pattern, where a fraction is reduced to one '?' and any
            /// exponent letter is 'E'.
            /// </summary>
            internal string format;

            internal RgbColor color;

            /// <summary>
            /// The trimmed matched fraction text, such as "?/8", or null when the format has no
            /// fraction.
            /// </summary>
            internal string fractionFormat;

            /// <summary>
            /// Set when 'E' or 'e' is followed by '-', '+' or '0'; turns on the second pass over
            /// the mantissa.
            /// </summary>
            internal bool isExponent;

            internal bool exponentLowerCase;

            internal bool exponentPositive;
        }
    }
}
