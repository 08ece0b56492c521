/*
 * Formats numbers with spreadsheet-style format strings and parses number text back, both built on
 * java.text.DecimalFormat under a given locale. formatNumber first checks a shared access-ordered
 * cache keyed by format and locale: a stored pattern is applied directly, a stored null sends the
 * format to the manual scan, and an unseen format made only of simple pattern characters is tried
 * directly and recorded. Otherwise it scans the format and either lays the digits of a plain
 * decimal rendering into a format with two number sections, or splits it into literal text,
 * currency symbols, a bracketed color and number runs that formatNum renders. Direct DecimalFormat
 * results pass through correctRoundingIfNeeded, and parse tries a locale- or pattern-driven
 * DecimalFormat before falling back to NumberUtils.tryParse.
 */
using System;
using System.Text;

namespace net.obteren.util.number
{
	public partial class NumberFormatter : global::java.lang.Object
	{
		/// <summary>
		/// Maps "format^locale" keys to the DecimalFormat pattern to apply, or to null when the
		/// format must go through the manual scan; shared by every call and capped by PatternCache.
		/// </summary>
		[global::IKVM.Attributes.Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
		private static global::java.util.Map mapPatternConversion;
		
		/// <summary>
		/// Renders doubles without grouping and with up to 20 fraction digits; used only as the
		/// digit source when a format holds two number sections.
		/// </summary>
		private static global::java.text.DecimalFormat dfLiteral;
		
		/// <summary>
		/// Matched exactly and case-sensitively against bracketed text; a match at index i picks
		/// colorValues[i], so both arrays must keep the same order and length.
		/// </summary>
		private static string[] colorNames;

		private static global::net.obteren.document.RgbColor[] colorValues;
		
		private static global::net.obteren.env.Logger log;

		static NumberFormatter() {
			// Access order true makes reads move an entry to the end, so removeEldestEntry evicts
			// the least recently used key.
			NumberFormatter.mapPatternConversion = new NumberFormatter.PatternCache(101, 0.75f, true);
			NumberFormatter.dfLiteral = new global::java.text.DecimalFormat("0.####################");
			NumberFormatter.colorNames = new string[8] {
                            "Black", 
                            "Blue", 
                            "Cyan", 
                            "Green",
                            "Magenta", 
                            "Red", 
                            "White", 
                            "Yellow"
							};
			NumberFormatter.colorValues = new global::net.obteren.document.RgbColor[8] {
								global::net.obteren.document.RgbColor.BLACK, 
								global::net.obteren.document.RgbColor.BLUE, 
								global::net.obteren.document.RgbColor.CYAN, 
								global::net.obteren.document.RgbColor.GREEN,
                                global::net.obteren.document.RgbColor.MAGENTA, 
								global::net.obteren.document.RgbColor.RED, 
								global::net.obteren.document.RgbColor.WHITE, 
								global::net.obteren.document.RgbColor.YELLOW
								};
			NumberFormatter.log = global::net.obteren.env.Logger.getLogger(global::ikvm.@internal.ClassLiteral<NumberFormatter>.Value);
		}

		public NumberFormatter() {
		}

		public static DataFormatter.Display formatNumber(string fmt, global::java.lang.Number num, global::java.util.Locale locale) {
			// For example "#,##0.00^en_US"; locale must be non-null because toString is called on
			// it.
			string key = fmt + "^" + locale.toString();
			bool tryDirect = true;
			// containsKey is needed to tell a stored null, which means skip the direct attempt,
			// from a key never seen.
			if (mapPatternConversion.containsKey(key)) {
				string pattern = (string)mapPatternConversion.get(key);
				if (pattern != null) {
					global::java.text.DecimalFormat cached = (global::java.text.DecimalFormat)global::java.text.NumberFormat.getNumberInstance(locale);
					cached.applyPattern(pattern);
					string cachedText = cached.format(num);
					cachedText = correctRoundingIfNeeded(cachedText, num);
					return new DataFormatter.Display(cachedText, null);
				}
				tryDirect = false;
			}

			if (tryDirect && isMaybeSimpleFormat(fmt)) {
				try {
					// The pattern is stored before it is tried; if applyPattern or format throws,
					// control falls through and the put below overwrites it with null, so later
					// calls skip the direct attempt.
					mapPatternConversion.put(key, fmt);
					global::java.text.DecimalFormat direct = (global::java.text.DecimalFormat)global::java.text.NumberFormat.getNumberInstance(locale);
					direct.applyPattern(fmt);
					string directText = direct.format(num);
					directText = correctRoundingIfNeeded(directText, num);
					return new DataFormatter.Display(directText, null);
				} catch (Exception) {
					global::net.obteren.env.TRAP.trap();
				}
			}

			mapPatternConversion.put(key, null);

			// 0 = before a number, 1 = in a number, 2 = in text after a number, 3 = a second number follows
			int state = 0;
			bool inBracket = false;
			bool inQuote = false;
			// Bracketed sections and quoted text are skipped while counting runs of 0 # . , E +.
			// For "00 00" the two zeros give state 1, the space state 2, and the next '0' state 3,
			// which ends the scan.
			for (int k = 0; k < fmt.Length; k++) {
				char ch = fmt[k];
				bool isNumChar = ch == '0' || ch == '#' || ch == '.' || ch == ',' || ch == 'E' || ch == '+';
				if (!inQuote) {
					if (ch == '[')
						inBracket = true;
					if (inBracket && ch == ']') {
						inBracket = false;
						continue;
					}
					if (inBracket)
						continue;
				}
				if (inQuote && ch == '"') {
					inQuote = false;
				} else if (ch == '"') {
					inQuote = true;
				} else {
					if (inQuote)
						continue;
					if (state == 0 && !isNumChar)
						continue;
					if (state == 0 && isNumChar) {
						state = 1;
					} else {
						if (state == 1 && isNumChar)
							continue;
						if (state == 1 && !isNumChar) {
							state = 2;
						} else {
							if (state == 2 && !isNumChar)
								continue;
							state = 3;
							break;
						}
					}
				}
			}

			StringBuilder result;
			// The format is split at its first '.': fraction slots are filled left to right from
			// the literal's digits after its '.', where '#' emits a digit only if one exists, '0'
			// pads with '0', and other characters are copied.
			if (state == 3) {
				string literal = dfLiteral.format(num.doubleValue());
				result = new StringBuilder();
				int numDot = literal.IndexOf('.');
				int fmtDot = fmt.IndexOf('.');
				if (fmtDot != -1) {
					int numPos = numDot + 1;
					for (int q = fmtDot + 1; q < fmt.Length; q++) {
						char ch = fmt[q];
						if (ch == '#') {
							if (numDot >= 0 && numPos < literal.Length)
								result.Append(literal[numPos]);
							numPos++;
						} else if (ch == '0') {
							result.Append(numDot < 0 || numPos >= literal.Length ? '0' : literal[numPos]);
							numPos++;
						} else {
							result.Append(ch);
						}
					}
					// The separator comes from the locale's symbols, while the split itself relies
					// on the '.' in the literal.
					if (result.Length > 0)
						result.Insert(0, ((global::java.text.DecimalFormat)global::java.text.NumberFormat.getInstance(locale)).getDecimalFormatSymbols().getDecimalSeparator());
				}

				if (numDot != -1)
					literal = literal.Substring(0, numDot);
				if (fmtDot != -1)
					fmt = fmt.Substring(0, fmtDot);
				// Integer slots are filled right to left. For "00 00" and 1234 the literal "1234"
				// yields 4, 3, space, 2, 1, giving "12 34"; with 12345 the extra leading digit has
				// no slot, giving "23 45".
				int numIdx = literal.Length - 1;
				for (int q = fmt.Length - 1; q >= 0; q--) {
					char ch = fmt[q];
					if (ch == '#') {
						if (numIdx >= 0)
							result.Insert(0, literal[numIdx]);
						numIdx--;
					} else if (ch == '0') {
						result.Insert(0, numIdx < 0 ? '0' : literal[numIdx]);
						numIdx--;
					} else {
						result.Insert(0, ch);
					}
				}
				return new DataFormatter.Display(result.ToString(), null);
			}

			// Consecutive pattern characters collect in numPattern; when a non-pattern character
			// arrives, the pending run is formatted and appended before that character is handled.
			global::net.obteren.document.RgbColor color = null;
			result = new StringBuilder();
			StringBuilder numPattern = new StringBuilder();
			bool isFraction = fmt.IndexOf('/') != -1;
			bool afterSlash = false;
			inQuote = false;
			for (int w = 0; w < fmt.Length; w++) {
				char ch = fmt[w];
				char next = w < fmt.Length - 1 ? fmt[w + 1] : '\0';

				if (inQuote) {
					if (ch == '"')
						inQuote = false;
					else
						result.Append(ch);
					continue;
				}

				// 'E' or 'e' counts as an exponent only before '+' or '-'; both characters join
				// the run and the sign is skipped.
				bool isExponent = (ch == 'E' || ch == 'e') && (next == '-' || next == '+');
				// ',', '.', '%', '/' and an exponent only continue a run already started, so a
				// leading comma stays literal; digits after '/' join the run, so "?/16" keeps its
				// denominator.
				bool isPatternChar = ch == '0' || ch == '#' || ch == '?'
					|| (afterSlash && char.IsDigit(ch))
					|| (numPattern.Length > 0 && (ch == ',' || ch == '.' || ch == '%' || ch == '/' || isExponent));
				if (isPatternChar) {
					numPattern.Append(ch);
					if (ch == '/')
						afterSlash = true;
					if (isExponent) {
						numPattern.Append(next);
						w++;
					}
					continue;
				}

				afterSlash = false;
				if (numPattern.Length > 0) {
					global::java.lang.Number value;
					// In a format with '/', a run flushed before the end gets only the whole part
					// (floor for non-negative, ceiling for negative, so -2.5 gives -2.0), leaving
					// the trailing run to render the fraction; Long values pass unchanged.
					if (!isFraction || num is global::java.lang.Long)
						value = num;
					else if (num.doubleValue() >= 0)
						value = new global::java.lang.Double(Math.Floor(num.doubleValue()));
					else
						value = new global::java.lang.Double(Math.Ceiling(num.doubleValue()));
					result.Append(formatNum(numPattern.ToString(), value, locale));
					numPattern.Length = 0;
				}

				if (ch == '"') {
					inQuote = true;
				} else if (ch == '@') {
					// Appends the number's own text, and w++ also skips the character after '@'.
					result.Append(num.toString());
					w++;
				} else if (ch == '\\') {
					// The escaped character is appended; a trailing backslash appends '\0'.
					result.Append(next);
					w++;
				} else if (ch == '*') {
					// '*' appends the next character followed by a tab; a trailing '*' is kept
					// literally.
					if (next != '\0') {
						result.Append(next);
						result.Append('\t');
						w++;
					} else {
						result.Append(ch);
					}
				} else if (ch == '_') {
					// '_' emits one space and skips the following character.
					result.Append(' ');
					w++;
				} else if (ch == '$' || ch == '\u00a4') {
					result.Append(global::net.obteren.env.StringEscapeUtils.getCurrencySymbol(locale));
				} else {
					// In "[$X...]" the character after '$' is appended as the symbol unless it is
					// '-' or a digit, in which case the locale's currency symbol is used;
					// everything up to ']' is then skipped.
					if (ch == '[' && (next == '$' || next == '\u00a4')) {
						int close = fmt.IndexOf(']', w);
						if (close != -1) {
							char symbol = fmt[w + 2];
							bool isLiteralSymbol = symbol != '-' && !char.IsDigit(symbol);
							result.Append(isLiteralSymbol ? symbol.ToString() : global::net.obteren.env.StringEscapeUtils.getCurrencySymbol(locale));
							w = close;
							continue;
						}
						global::net.obteren.env.TRAP.trap();
					}
					if (ch == '[' && (next != '$' || next == '\u00a4')) {
						int close = fmt.IndexOf(']', w);
						if (close != -1) {
							// Any other bracketed text is compared with colorNames; a match sets
							// color, and unmatched text is dropped.
							string name = fmt.Substring(w + 1, close - w - 1);
							for (int idx = 0; idx < colorNames.Length; idx++) {
								if (name == colorNames[idx]) {
									color = colorValues[idx];
									break;
								}
							}
							w = close;
							continue;
						}
						global::net.obteren.env.TRAP.trap();
					}
					result.Append(ch);
				}
			}

			// The trailing run gets the original num, so in a fraction format its fractional part
			// is what formatNum renders.
			if (numPattern.Length > 0)
				result.Append(formatNum(numPattern.ToString(), num, locale));
			return new DataFormatter.Display(result.ToString(), color);
		}

		/// <summary>
		/// Takes the digit count after the first '.' in the formatted text, rounds num's decimal
		/// string half-up to that scale, splices that fraction onto the formatted integer part, and
		/// keeps the splice only if both parse and differ by at most 10^-decimals. For "0.12" from
		/// 0.125, the rounded "0.13" differs by 0.01 and is returned; text with grouping commas
		/// fails parseDouble and is returned unchanged.
		/// </summary>
		private static string correctRoundingIfNeeded(string formatted, global::java.lang.Number num) {
			int dot = formatted.IndexOf('.');
			int decimals = dot != -1 ? formatted.Length - dot - 1 : 0;
			if (decimals == 0)
				return formatted;

			global::java.math.BigDecimal rounded = new global::java.math.BigDecimal(num.toString());
			rounded = rounded.setScale(decimals, global::java.math.RoundingMode.HALF_UP);
			string roundedText = rounded.toString();
			int roundedDot = roundedText.IndexOf('.');
			string corrected = formatted.Substring(0, dot) + roundedText.Substring(roundedDot);

			try {
				double original = global::java.lang.Double.parseDouble(formatted);
				double correctedValue = global::java.lang.Double.parseDouble(corrected);
				double tolerance = Math.Pow(10d, -decimals);
				double diff = new global::java.math.BigDecimal(original).subtract(new global::java.math.BigDecimal(correctedValue)).abs().setScale(decimals, global::java.math.RoundingMode.DOWN).doubleValue();
				if (diff > tolerance)
					return formatted;
				return corrected;
			} catch (global::java.lang.NumberFormatException) {
				return formatted;
			}
		}

		/// <summary>
		/// True only when every character is one of # 0 . , % apart from a leading sign; "#,##0.00"
		/// passes, "0.00E+0" does not, and an empty string returns true.
		/// </summary>
		private static bool isMaybeSimpleFormat(string fmt) {
			for (int i = 0; i < fmt.Length; i++) {
				char ch = fmt[i];
				if (i == 0 && (ch == '-' || ch == '+'))
					continue;
				if ("#0.,%".IndexOf(ch) == -1)
					return false;
			}
			return true;
		}

		private static string formatNum(string pattern, global::java.lang.Number num, global::java.util.Locale locale) {
			try {
				// Each trailing ',' divides num by 1000 through NumberUtils.divide and is removed,
				// so "0.0,," scales by a million.
				while (pattern.EndsWith(",", StringComparison.Ordinal)) {
					num = NumberUtils.divide(num, global::java.lang.Integer.valueOf(1000), false);
					pattern = pattern.Substring(0, pattern.Length - 1);
				}

				int minDecimals = 0;
				int maxDecimals = 0;
				int divisor = 1;
				int multiplier = 1;
				bool isFraction = false;
				bool inInteger = true;
				bool isScientific = false;
				// After '.' or '/', '0' raises both minDecimals and maxDecimals, while '#' and '?'
				// raise only maxDecimals; zeros after 'E' are not counted. A ',' after the point
				// multiplies divisor by 1000 and each '%' multiplies multiplier by 100; both are
				// applied only on the fraction path.
				for (int k = 0; k < pattern.Length; k++) {
					switch (pattern[k]) {
						case '#':
						case '?':
							if (!inInteger)
								maxDecimals++;
							break;
						case '0':
							if (!isScientific && !inInteger) {
								minDecimals++;
								maxDecimals++;
							}
							break;
						case '.':
							inInteger = false;
							break;
						case '/':
							inInteger = false;
							isFraction = true;
							break;
						case ',':
							if (!inInteger)
								divisor *= 1000;
							break;
						case '%':
							multiplier *= 100;
							break;
						case 'E':
						case 'e':
							isScientific = true;
							break;
					}
				}

				if (!isScientific && !isFraction) {
					global::java.text.DecimalFormat df = (global::java.text.DecimalFormat)global::java.text.NumberFormat.getNumberInstance(locale);
					df.applyPattern(pattern);
					string text = df.format(num);
					if (num.doubleValue() == 0) {
						int dot = pattern.IndexOf('.');
						global::net.obteren.env.TRAP.trap(dot == 0);
						// When '#' stands just before the point, or ends a pattern without one, a
						// leading "0" is removed for zero, so "#,###" on 0 gives an empty string.
						bool dropZero = dot != 0 && (dot == -1 ? pattern[pattern.Length - 1] == '#' : pattern[dot - 1] == '#');
						if (dropZero && text.StartsWith("0", StringComparison.Ordinal))
							text = text.Substring(1);
					}
					return text;
				}

				if (isScientific) {
					global::java.text.DecimalFormat df = (global::java.text.DecimalFormat)global::java.text.NumberFormat.getNumberInstance(locale);
					// The '+' after E is removed before applyPattern ("0.00E+00" becomes
					// "0.00E00") and restored below for non-negative exponents.
					StringBuilder javaPattern = new StringBuilder(pattern);
					int pos = javaPattern.ToString().IndexOf("E+", StringComparison.Ordinal);
					if (pos != -1)
						javaPattern.Remove(pos + 1, 1);
					pos = javaPattern.ToString().IndexOf("e+", StringComparison.Ordinal);
					if (pos != -1)
						javaPattern.Remove(pos + 1, 1);
					df.applyPattern(javaPattern.ToString());
					StringBuilder text = new StringBuilder(df.format(num));

					int expPos = text.ToString().IndexOf('E');
					int dotPos = text.ToString().IndexOf('.');
					// When the mantissa's fraction digits fall outside minDecimals..maxDecimals,
					// it is reformatted with all-zero digits (the same integer count, maxDecimals
					// fraction zeros, "E0"), and only the text before 'E' replaces the old
					// mantissa, keeping the original exponent.
					if (expPos != -1 && dotPos != -1 && dotPos < expPos) {
						int digits = expPos - dotPos - 1;
						if (digits > maxDecimals || digits < minDecimals) {
							javaPattern.Length = 0;
							for (int z = 0; z < dotPos; z++)
								javaPattern.Append('0');
							javaPattern.Append('.');
							for (int z = 0; z < maxDecimals; z++)
								javaPattern.Append('0');
							javaPattern.Append("E0");
							df.applyPattern(javaPattern.ToString());
							StringBuilder fixedText = new StringBuilder(df.format(num));
							global::net.obteren.env.TRAP.trap(fixedText.ToString().IndexOf('.') != text.ToString().IndexOf('.'));
							fixedText.Remove(fixedText.ToString().IndexOf('.'), 1);
							fixedText.Insert(text.ToString().IndexOf('.'), '.');
							text.Remove(0, text.ToString().IndexOf('E'));
							text.Insert(0, fixedText.ToString().Substring(0, fixedText.ToString().IndexOf('E')));
						}
					}

					expPos = text.ToString().IndexOf('E');
					// '+' is inserted only when a digit follows 'E', so negative exponents keep
					// their '-'.
					if (expPos != -1 && expPos < text.Length - 1 && char.IsDigit(text[expPos + 1]))
						text.Insert(expPos + 1, '+');
					return text.ToString();
				}

				// On the fraction path the scaling is applied here; Long division truncates.
				if (multiplier != 1) {
					if (num is global::java.lang.Long)
						num = global::java.lang.Long.valueOf(num.longValue() * multiplier);
					else
						num = global::java.lang.Double.valueOf(num.doubleValue() * multiplier);
				}
				if (divisor != 1) {
					if (num is global::java.lang.Long)
						num = global::java.lang.Long.valueOf(num.longValue() / divisor);
					else
						num = global::java.lang.Double.valueOf(num.doubleValue() / divisor);
				}

				// Only the absolute fractional part is rendered; a whole number returns "0/0".
				double fraction = Math.Abs(num.doubleValue() - Math.Truncate(num.doubleValue()));
				if (fraction == 0)
					return "0/0";

				string denominatorText = pattern.Substring(pattern.IndexOf('/') + 1);
				// A digit after '/' fixes the denominator: "?/16" on 0.3 rounds 4.8 to 5, giving
				// "5/16".
				if (char.IsDigit(denominatorText[0])) {
					int denominator = global::java.lang.Integer.parseInt(denominatorText);
					int numerator = (int)global::java.lang.Math.round(fraction * denominator);
					return global::java.lang.Integer.toString(numerator) + "/" + global::java.lang.Integer.toString(denominator);
				}

				// maxDecimals here counts the '#' and '?' after the slash, e.g. 2 for "??/??".
				Fraction frac = Fraction.getFraction(fraction, maxDecimals);
				return global::java.lang.Integer.toString(frac.getNumerator()) + "/" + global::java.lang.Integer.toString(frac.getDenominator());
			} catch (Exception ex) {
				// Any failure is logged and the number's plain text is returned instead.
				log.warn("Could not format with pattern: " + pattern + ", number: " + num + ", locale: " + locale, ex);
				return num.toString();
			}
		}

		/// <summary>
		/// A "locale" sub-property inside the pattern overrides the locale argument; with neither
		/// pattern nor locale, NumberUtils.tryParse is tried first.
		/// </summary>
		public static global::java.lang.Number parse(string strNumber, string pattern, global::java.util.Locale locale) {
			if (!StringUtils.isNullOrEmpty(pattern)) {
				string localeName = global::net.obteren.tags.BaseTag.getFormatSubProp(pattern, "locale");
				if (!StringUtils.isNullOrEmpty(localeName))
					locale = CharsetTranslate.getLocale(localeName);
			}

			global::java.lang.Number result;
			if (StringUtils.isNullOrEmpty(pattern) && locale == null) {
				result = NumberUtils.tryParse(strNumber, null);
				if (result != null)
					return result;
			}

			if (locale == null)
				locale = global::java.util.Locale.getDefault();

			try {
				global::java.text.DecimalFormat df;
				if (!StringUtils.isNullOrEmpty(pattern)) {
					df = new global::java.text.DecimalFormat(pattern, global::java.text.DecimalFormatSymbols.getInstance(locale));
				} else {
					global::java.text.DecimalFormatSymbols symbols = global::java.text.DecimalFormatSymbols.getInstance(locale);
					df = new global::java.text.DecimalFormat(pattern, symbols);
				}
				global::net.obteren.env.MyParsePosition position = new global::net.obteren.env.MyParsePosition(0);
				global::java.lang.Number value = df.parse(strNumber, position);
				// The parsed value is accepted only if the position reports no error for the whole
				// string; otherwise, or on an exception, tryParse with the locale is the last
				// attempt before NumberFormatException.
				if (!position.isError(strNumber))
					return value;
			} catch (Exception) {
			}

			result = NumberUtils.tryParse(strNumber, locale);
			if (result != null)
				return result;
			throw new global::java.lang.NumberFormatException("Could not parse: " + strNumber);
		}
		
		[global::IKVM.Attributes.Signature("Ljava/util/LinkedHashMap<Ljava/lang/String;Ljava/lang/String;>;")]
		[global::IKVM.Attributes.EnclosingMethod(null, null, null)]
		[global::System.Serializable]
		internal sealed partial class PatternCache : global::java.util.LinkedHashMap
		{
			internal PatternCache(int initialCapacity, float loadFactor, bool accessOrder) : base(initialCapacity, loadFactor, accessOrder)
			{
			}

			/// <summary>
			/// Returns true once the map holds more than 64 entries, so each insert beyond that
			/// evicts the least recently accessed key.
			/// </summary>
			public override bool removeEldestEntry(global::java.util.Map.Entry eldest) {
				return size() > 64;
			}

			[global::IKVM.Attributes.HideFromJava]
			protected PatternCache(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
	: base(info, context)
			{
			}
		}

	}
}
