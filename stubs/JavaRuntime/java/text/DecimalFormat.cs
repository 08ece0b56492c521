// Replacement for the Java runtime (JDK): java.text.DecimalFormat, Java's decimal patterns (prefix/suffix, grouping, fraction digits,
// exponent, percent, per mille, currency, negative subpattern) with Java 8's half-even rounding and parsing.

using System.Globalization;
using System.Text;

namespace java.text
{
	[global::System.Serializable]
	public class DecimalFormat : NumberFormat
	{
		private const char PATTERN_ZERO_DIGIT = '0';
		private const char PATTERN_GROUPING_SEPARATOR = ',';
		private const char PATTERN_DECIMAL_SEPARATOR = '.';
		private const char PATTERN_PER_MILLE = '\u2030';
		private const char PATTERN_PERCENT = '%';
		private const char PATTERN_DIGIT = '#';
		private const char PATTERN_SEPARATOR = ';';
		private const string PATTERN_EXPONENT = "E";
		private const char PATTERN_MINUS = '-';
		private const char CURRENCY_SIGN = '\u00A4';
		private const char QUOTE = '\'';
		private const int DOUBLE_INTEGER_DIGITS = 309;
		private const int DOUBLE_FRACTION_DIGITS = 340;
		private const int MAXIMUM_INTEGER_DIGITS = int.MaxValue;
		private const int MAXIMUM_FRACTION_DIGITS = int.MaxValue;

		[global::System.NonSerialized]
		private DigitList digitList = new DigitList();

		private DecimalFormatSymbols symbols;
		private string positivePrefix = "";
		private string positiveSuffix = "";
		private string negativePrefix = "-";
		private string negativeSuffix = "";
		// Affix patterns: "'" before a special character (minus, percent, per mille, currency) stands for its symbol; null when an affix was set as text.
		private string posPrefixPattern;
		private string posSuffixPattern;
		private string negPrefixPattern;
		private string negSuffixPattern;
		private int multiplier = 1;
		private int groupingSize = 3;
		private bool decimalSeparatorAlwaysShown;
		private bool parseBigDecimal;
		private bool isCurrencyFormat;
		private bool useExponentialNotation;
		private int minExponentDigits;
		private int maximumIntegerDigits;
		private int minimumIntegerDigits;
		private int maximumFractionDigits;
		private int minimumFractionDigits;

		public DecimalFormat()
			: this("#,##0.###", new DecimalFormatSymbols(java.util.Locale.getDefault()))
		{
		}

		public DecimalFormat(string pattern)
			: this(pattern, new DecimalFormatSymbols(java.util.Locale.getDefault()))
		{
		}

		public DecimalFormat(string pattern, DecimalFormatSymbols symbols)
		{
			this.symbols = symbols.copy();
			maximumIntegerDigits = base.getMaximumIntegerDigits();
			minimumIntegerDigits = base.getMinimumIntegerDigits();
			maximumFractionDigits = base.getMaximumFractionDigits();
			minimumFractionDigits = base.getMinimumFractionDigits();
			applyPattern(pattern);
		}

		public DecimalFormatSymbols getDecimalFormatSymbols()
		{
			return symbols.copy();
		}

		public void setDecimalFormatSymbols(DecimalFormatSymbols newSymbols)
		{
			symbols = newSymbols.copy();
			expandAffixes();
		}

		public void setMultiplier(int newValue)
		{
			multiplier = newValue;
		}

		public void setNegativePrefix(string newValue)
		{
			negativePrefix = newValue;
			negPrefixPattern = null;
		}

		public void setParseBigDecimal(bool newValue)
		{
			parseBigDecimal = newValue;
		}

		/// <summary>
		/// This stub declares the method internal, whereas Java's setDecimalSeparatorAlwaysShown is
		/// public.
		/// </summary>
		internal void setDecimalSeparatorAlwaysShown(bool newValue)
		{
			decimalSeparatorAlwaysShown = newValue;
		}

		/// <summary>
		/// This stub declares the method internal, whereas Java's setMaximumIntegerDigits is
		/// public.
		/// </summary>
		internal override void setMaximumIntegerDigits(int newValue)
		{
			maximumIntegerDigits = global::System.Math.Min(global::System.Math.Max(0, newValue), MAXIMUM_INTEGER_DIGITS);
			base.setMaximumIntegerDigits(global::System.Math.Min(maximumIntegerDigits, DOUBLE_INTEGER_DIGITS));
			if (minimumIntegerDigits > maximumIntegerDigits)
			{
				minimumIntegerDigits = maximumIntegerDigits;
				base.setMinimumIntegerDigits(global::System.Math.Min(minimumIntegerDigits, DOUBLE_INTEGER_DIGITS));
			}
		}

		public override void setMinimumIntegerDigits(int newValue)
		{
			minimumIntegerDigits = global::System.Math.Min(global::System.Math.Max(0, newValue), MAXIMUM_INTEGER_DIGITS);
			base.setMinimumIntegerDigits(global::System.Math.Min(minimumIntegerDigits, DOUBLE_INTEGER_DIGITS));
			if (minimumIntegerDigits > maximumIntegerDigits)
			{
				maximumIntegerDigits = minimumIntegerDigits;
				base.setMaximumIntegerDigits(global::System.Math.Min(maximumIntegerDigits, DOUBLE_INTEGER_DIGITS));
			}
		}

		public override void setMaximumFractionDigits(int newValue)
		{
			maximumFractionDigits = global::System.Math.Min(global::System.Math.Max(0, newValue), MAXIMUM_FRACTION_DIGITS);
			base.setMaximumFractionDigits(global::System.Math.Min(maximumFractionDigits, DOUBLE_FRACTION_DIGITS));
			if (minimumFractionDigits > maximumFractionDigits)
			{
				minimumFractionDigits = maximumFractionDigits;
				base.setMinimumFractionDigits(global::System.Math.Min(minimumFractionDigits, DOUBLE_FRACTION_DIGITS));
			}
		}

		public override void setMinimumFractionDigits(int newValue)
		{
			minimumFractionDigits = global::System.Math.Min(global::System.Math.Max(0, newValue), MAXIMUM_FRACTION_DIGITS);
			base.setMinimumFractionDigits(global::System.Math.Min(minimumFractionDigits, DOUBLE_FRACTION_DIGITS));
			if (minimumFractionDigits > maximumFractionDigits)
			{
				maximumFractionDigits = minimumFractionDigits;
				base.setMaximumFractionDigits(global::System.Math.Min(maximumFractionDigits, DOUBLE_FRACTION_DIGITS));
			}
		}

		// ---- formatting ----

		internal override void formatDouble(double number, StringBuilder result)
		{
			if (double.IsNaN(number))
			{
				result.Append(symbols.NaN);
				return;
			}
			bool isNegative = (number < 0.0 || (number == 0.0 && 1 / number < 0.0)) ^ (multiplier < 0);
			if (multiplier != 1)
			{
				number *= multiplier;
			}
			if (double.IsInfinity(number))
			{
				result.Append(isNegative ? negativePrefix : positivePrefix).Append(symbols.infinity).Append(isNegative ? negativeSuffix : positiveSuffix);
				return;
			}
			if (isNegative)
			{
				number = -number;
			}
			int maxIntDigits = base.getMaximumIntegerDigits();
			int minIntDigits = base.getMinimumIntegerDigits();
			int maxFraDigits = base.getMaximumFractionDigits();
			int minFraDigits = base.getMinimumFractionDigits();
			digitList.set(number, useExponentialNotation ? maxIntDigits + maxFraDigits : maxFraDigits, !useExponentialNotation);
			subformat(result, isNegative, false, maxIntDigits, minIntDigits, maxFraDigits, minFraDigits);
		}

		internal override void formatLong(long number, StringBuilder result)
		{
			// Here Long.MIN_VALUE, and any value whose product with the multiplier would overflow
			// a long, goes through formatBigDecimal with isInteger false and the uncapped digit
			// fields. Java 8 formats these values as a BigInteger instead, with the integer flag
			// set and the capped NumberFormat digit limits.
			if (number == long.MinValue || (multiplier != 1 && multiplier != 0 && global::System.Math.Abs(number) > long.MaxValue / global::System.Math.Abs((long)multiplier)))
			{
				formatBigDecimal(new java.math.BigDecimal(number), result);
				return;
			}
			bool isNegative = number < 0;
			if (isNegative)
			{
				number = -number;
			}
			number *= multiplier;
			if (number == 0)
			{
				isNegative = false;
			}
			else if (multiplier < 0)
			{
				number = -number;
				isNegative = !isNegative;
			}
			int maxIntDigits = base.getMaximumIntegerDigits();
			int minIntDigits = base.getMinimumIntegerDigits();
			int maxFraDigits = base.getMaximumFractionDigits();
			int minFraDigits = base.getMinimumFractionDigits();
			digitList.set(number, useExponentialNotation ? maxIntDigits + maxFraDigits : 0);
			subformat(result, isNegative, true, maxIntDigits, minIntDigits, maxFraDigits, minFraDigits);
		}

		internal override void formatBigDecimal(java.math.BigDecimal number, StringBuilder result)
		{
			if (multiplier != 1)
			{
				number = number.multiply(new java.math.BigDecimal(multiplier));
			}
			bool isNegative = number.signum() == -1;
			if (isNegative)
			{
				number = number.negate();
			}
			int maxIntDigits = maximumIntegerDigits;
			int minIntDigits = minimumIntegerDigits;
			int maxFraDigits = maximumFractionDigits;
			int minFraDigits = minimumFractionDigits;
			int maximumDigits = maxIntDigits + maxFraDigits;
			digitList.set(number, useExponentialNotation ? (maximumDigits < 0 ? int.MaxValue : maximumDigits) : maxFraDigits, !useExponentialNotation);
			subformat(result, isNegative, false, maxIntDigits, minIntDigits, maxFraDigits, minFraDigits);
		}

		private void subformat(StringBuilder result, bool isNegative, bool isInteger, int maxIntDigits, int minIntDigits, int maxFraDigits, int minFraDigits)
		{
			char zero = symbols.zeroDigit;
			int zeroDelta = zero - '0';
			char grouping = symbols.groupingSeparator;
			char dec = isCurrencyFormat ? symbols.monetarySeparator : symbols.decimalSeparator;
			if (digitList.isZero())
			{
				digitList.decimalAt = 0;
			}
			result.Append(isNegative ? negativePrefix : positivePrefix);
			if (useExponentialNotation)
			{
				int exponent = digitList.decimalAt;
				int repeat = maxIntDigits;
				int minimumIntegerDigits = minIntDigits;
				if (repeat > 1 && repeat > minIntDigits)
				{
					// engineering notation: the exponent a multiple of the maximum integer digits
					if (exponent >= 1)
					{
						exponent = ((exponent - 1) / repeat) * repeat;
					}
					else
					{
						exponent = ((exponent - repeat) / repeat) * repeat;
					}
					minimumIntegerDigits = 1;
				}
				else
				{
					exponent -= minimumIntegerDigits;
				}
				int minimumDigits = minIntDigits + minFraDigits;
				if (minimumDigits < 0)
				{
					minimumDigits = int.MaxValue;
				}
				int integerDigits = digitList.isZero() ? minimumIntegerDigits : digitList.decimalAt - exponent;
				if (minimumDigits < integerDigits)
				{
					minimumDigits = integerDigits;
				}
				int totalDigits = digitList.count;
				if (minimumDigits > totalDigits)
				{
					totalDigits = minimumDigits;
				}
				for (int i = 0; i < totalDigits; ++i)
				{
					if (i == integerDigits)
					{
						result.Append(dec);
					}
					result.Append(i < digitList.count ? (char)(digitList.digits[i] + zeroDelta) : zero);
				}
				if (decimalSeparatorAlwaysShown && totalDigits == integerDigits)
				{
					result.Append(dec);
				}
				result.Append(symbols.exponentSeparator);
				if (digitList.isZero())
				{
					exponent = 0;
				}
				bool negativeExponent = exponent < 0;
				if (negativeExponent)
				{
					exponent = -exponent;
					result.Append(symbols.minusSign);
				}
				string expDigits = exponent.ToString(CultureInfo.InvariantCulture);
				for (int i = expDigits.Length; i < minExponentDigits; ++i)
				{
					result.Append(zero);
				}
				foreach (char c in expDigits)
				{
					result.Append((char)(c + zeroDelta));
				}
			}
			else
			{
				int count = minIntDigits;
				int digitIndex = 0;
				if (digitList.decimalAt > 0 && count < digitList.decimalAt)
				{
					count = digitList.decimalAt;
				}
				if (count > maxIntDigits)
				{
					count = maxIntDigits;
					digitIndex = digitList.decimalAt - count;
				}
				int sizeBeforeIntegerPart = result.Length;
				for (int i = count - 1; i >= 0; --i)
				{
					if (i < digitList.decimalAt && digitIndex < digitList.count)
					{
						result.Append((char)(digitList.digits[digitIndex++] + zeroDelta));
					}
					else
					{
						result.Append(zero);
					}
					if (isGroupingUsed() && i > 0 && groupingSize != 0 && i % groupingSize == 0)
					{
						result.Append(grouping);
					}
				}
				bool fractionPresent = minFraDigits > 0 || (!isInteger && digitIndex < digitList.count);
				if (!fractionPresent && result.Length == sizeBeforeIntegerPart)
				{
					result.Append(zero);
				}
				if (decimalSeparatorAlwaysShown || fractionPresent)
				{
					result.Append(dec);
				}
				for (int i = 0; i < maxFraDigits; ++i)
				{
					if (i >= minFraDigits && (isInteger || digitIndex >= digitList.count))
					{
						break;
					}
					if (-1 - i > digitList.decimalAt - 1)
					{
						result.Append(zero);
						continue;
					}
					if (!isInteger && digitIndex < digitList.count)
					{
						result.Append((char)(digitList.digits[digitIndex++] + zeroDelta));
					}
					else
					{
						result.Append(zero);
					}
				}
			}
			result.Append(isNegative ? negativeSuffix : positiveSuffix);
		}

		// ---- parsing ----

		public override java.lang.Number parse(string text, ParsePosition pos)
		{
			if (string.CompareOrdinal(text, pos.getIndex(), symbols.NaN, 0, symbols.NaN.Length) == 0 && pos.getIndex() + symbols.NaN.Length <= text.Length)
			{
				pos.setIndex(pos.getIndex() + symbols.NaN.Length);
				return new java.lang.Double(double.NaN);
			}
			bool[] status = new bool[2];
			if (!subparse(text, pos, positivePrefix, negativePrefix, digitList, false, status))
			{
				return null;
			}
			if (status[0])
			{
				// The sign of an infinite result depends here only on the prefix and suffix that
				// matched. Java also flips it when the multiplier is negative, so "-∞" with a
				// percent multiplier of -100 gives positive infinity there but negative infinity
				// in this stub.
				return new java.lang.Double(status[1] ? double.PositiveInfinity : double.NegativeInfinity);
			}
			if (multiplier == 0)
			{
				if (digitList.isZero())
				{
					return new java.lang.Double(double.NaN);
				}
				return new java.lang.Double(status[1] ? double.PositiveInfinity : double.NegativeInfinity);
			}
			if (parseBigDecimal)
			{
				java.math.BigDecimal bigDecimalResult = digitList.getBigDecimal();
				if (multiplier != 1)
				{
					try
					{
						bigDecimalResult = bigDecimalResult.divide(new java.math.BigDecimal(multiplier));
					}
					catch (java.lang.ArithmeticException)
					{
						// When the exact quotient does not terminate, this stub always rounds
						// half-even at the dividend's scale. Java rounds with the format's
						// rounding mode instead, which is half-even only by default.
						bigDecimalResult = bigDecimalResult.divide(new java.math.BigDecimal(multiplier), bigDecimalResult.scale(), java.math.RoundingMode.HALF_EVEN);
					}
				}
				if (!status[1])
				{
					bigDecimalResult = bigDecimalResult.negate();
				}
				return bigDecimalResult;
			}
			bool gotDouble = true;
			bool gotLongMinimum = false;
			double doubleResult = 0.0;
			long longResult = 0;
			if (digitList.fitsIntoLong(status[1], isParseIntegerOnly()))
			{
				gotDouble = false;
				longResult = digitList.getLong();
				if (longResult < 0)
				{
					gotLongMinimum = true;
				}
			}
			else
			{
				doubleResult = digitList.getDouble();
			}
			if (multiplier != 1)
			{
				if (gotDouble)
				{
					doubleResult /= multiplier;
				}
				else if (longResult % multiplier == 0)
				{
					longResult /= multiplier;
				}
				else
				{
					doubleResult = (double)longResult / multiplier;
					gotDouble = true;
				}
			}
			if (!status[1] && !gotLongMinimum)
			{
				doubleResult = -doubleResult;
				longResult = -longResult;
			}
			if (multiplier != 1 && gotDouble)
			{
				longResult = (long)doubleResult;
				gotDouble = (doubleResult != longResult || (doubleResult == 0.0 && 1 / doubleResult < 0.0)) && !isParseIntegerOnly();
			}
			return gotDouble ? (java.lang.Number)new java.lang.Double(doubleResult) : java.lang.Long.valueOf(longResult);
		}

		private static bool regionMatches(string text, int position, string expected)
		{
			return position + expected.Length <= text.Length && string.CompareOrdinal(text, position, expected, 0, expected.Length) == 0;
		}

		private static int digitOf(char ch, char zero)
		{
			int digit = ch - zero;
			if (digit >= 0 && digit <= 9)
			{
				return digit;
			}
			if (char.IsDigit(ch))
			{
				return (int)char.GetNumericValue(ch);
			}
			return -1;
		}

		// status[0]: infinite; status[1]: positive.
		private bool subparse(string text, ParsePosition parsePosition, string positivePrefix, string negativePrefix, DigitList digits, bool isExponent, bool[] status)
		{
			int position = parsePosition.getIndex();
			int oldStart = position;
			bool gotPositive = regionMatches(text, position, positivePrefix);
			bool gotNegative = regionMatches(text, position, negativePrefix);
			if (gotPositive && gotNegative)
			{
				if (positivePrefix.Length > negativePrefix.Length)
				{
					gotNegative = false;
				}
				else if (positivePrefix.Length < negativePrefix.Length)
				{
					gotPositive = false;
				}
			}
			if (gotPositive)
			{
				position += positivePrefix.Length;
			}
			else if (gotNegative)
			{
				position += negativePrefix.Length;
			}
			else
			{
				parsePosition.setErrorIndex(position);
				return false;
			}
			status[0] = false;
			if (!isExponent && regionMatches(text, position, symbols.infinity))
			{
				position += symbols.infinity.Length;
				status[0] = true;
			}
			else
			{
				digits.decimalAt = digits.count = 0;
				char zero = symbols.zeroDigit;
				char dec = isCurrencyFormat ? symbols.monetarySeparator : symbols.decimalSeparator;
				char grouping = symbols.groupingSeparator;
				string exponentString = symbols.exponentSeparator;
				bool sawDecimal = false;
				bool sawExponent = false;
				bool sawDigit = false;
				int exponent = 0;
				int digitCount = 0;
				int backup = -1;
				for (; position < text.Length; ++position)
				{
					char ch = text[position];
					int digit = digitOf(ch, zero);
					if (digit == 0)
					{
						backup = -1;
						sawDigit = true;
						if (digits.count == 0)
						{
							if (!sawDecimal)
							{
								continue;
							}
							--digits.decimalAt;
						}
						else
						{
							++digitCount;
							digits.append('0');
						}
					}
					else if (digit > 0 && digit <= 9)
					{
						sawDigit = true;
						++digitCount;
						digits.append((char)(digit + '0'));
						backup = -1;
					}
					else if (!isExponent && ch == dec)
					{
						if (isParseIntegerOnly() || sawDecimal)
						{
							break;
						}
						digits.decimalAt = digitCount;
						sawDecimal = true;
					}
					else if (!isExponent && ch == grouping && isGroupingUsed())
					{
						if (sawDecimal)
						{
							break;
						}
						backup = position;
					}
					else if (!isExponent && regionMatches(text, position, exponentString) && !sawExponent)
					{
						ParsePosition pos = new ParsePosition(position + exponentString.Length);
						bool[] stat = new bool[2];
						DigitList exponentDigits = new DigitList();
						if (subparse(text, pos, "", symbols.minusSign.ToString(), exponentDigits, true, stat) && exponentDigits.fitsIntoLong(stat[1], true))
						{
							position = pos.getIndex();
							exponent = (int)exponentDigits.getLong();
							if (!stat[1])
							{
								exponent = -exponent;
							}
							sawExponent = true;
						}
						break;
					}
					else
					{
						break;
					}
				}
				if (backup != -1)
				{
					position = backup;
				}
				if (!sawDecimal)
				{
					digits.decimalAt = digitCount;
				}
				digits.decimalAt += exponent;
				if (!sawDigit && digitCount == 0)
				{
					parsePosition.setIndex(oldStart);
					parsePosition.setErrorIndex(oldStart);
					return false;
				}
			}
			if (!isExponent)
			{
				if (gotPositive)
				{
					gotPositive = regionMatches(text, position, positiveSuffix);
				}
				if (gotNegative)
				{
					gotNegative = regionMatches(text, position, negativeSuffix);
				}
				if (gotPositive && gotNegative)
				{
					if (positiveSuffix.Length > negativeSuffix.Length)
					{
						gotNegative = false;
					}
					else if (positiveSuffix.Length < negativeSuffix.Length)
					{
						gotPositive = false;
					}
				}
				if (gotPositive == gotNegative)
				{
					parsePosition.setErrorIndex(position);
					return false;
				}
				parsePosition.setIndex(position + (gotPositive ? positiveSuffix.Length : negativeSuffix.Length));
			}
			else
			{
				parsePosition.setIndex(position);
			}
			status[1] = gotPositive;
			if (parsePosition.getIndex() == oldStart)
			{
				parsePosition.setErrorIndex(position);
				return false;
			}
			return true;
		}

		// ---- patterns ----

		private void expandAffixes()
		{
			if (posPrefixPattern != null)
			{
				positivePrefix = expandAffix(posPrefixPattern);
			}
			if (posSuffixPattern != null)
			{
				positiveSuffix = expandAffix(posSuffixPattern);
			}
			if (negPrefixPattern != null)
			{
				negativePrefix = expandAffix(negPrefixPattern);
			}
			if (negSuffixPattern != null)
			{
				negativeSuffix = expandAffix(negSuffixPattern);
			}
		}

		private string expandAffix(string pattern)
		{
			var buffer = new StringBuilder();
			for (int i = 0; i < pattern.Length;)
			{
				char c = pattern[i++];
				if (c == QUOTE)
				{
					c = pattern[i++];
					switch (c)
					{
						case CURRENCY_SIGN:
							if (i < pattern.Length && pattern[i] == CURRENCY_SIGN)
							{
								++i;
								buffer.Append(symbols.intlCurrencySymbol);
							}
							else
							{
								buffer.Append(symbols.currencySymbol);
							}
							continue;
						case PATTERN_PERCENT:
							c = symbols.percent;
							break;
						case PATTERN_PER_MILLE:
							c = symbols.perMill;
							break;
						case PATTERN_MINUS:
							c = symbols.minusSign;
							break;
					}
				}
				buffer.Append(c);
			}
			return buffer.ToString();
		}

		public void applyPattern(string pattern)
		{
			bool gotNegative = false;
			decimalSeparatorAlwaysShown = false;
			isCurrencyFormat = false;
			useExponentialNotation = false;
			int start = 0;
			for (int j = 1; j >= 0 && start < pattern.Length; --j)
			{
				bool inQuote = false;
				var prefix = new StringBuilder();
				var suffix = new StringBuilder();
				int decimalPos = -1;
				int multiplier = 1;
				int digitLeftCount = 0;
				int zeroDigitCount = 0;
				int digitRightCount = 0;
				int groupingCount = -1;
				// phase 0: prefix, 1: number, 2: suffix
				int phase = 0;
				StringBuilder affix = prefix;
				for (int pos = start; pos < pattern.Length; ++pos)
				{
					char ch = pattern[pos];
					switch (phase)
					{
						case 0:
						case 2:
							if (inQuote)
							{
								if (ch == QUOTE)
								{
									if (pos + 1 < pattern.Length && pattern[pos + 1] == QUOTE)
									{
										++pos;
										affix.Append("''");
									}
									else
									{
										inQuote = false;
									}
									continue;
								}
							}
							else
							{
								if (ch == PATTERN_DIGIT || ch == PATTERN_ZERO_DIGIT || ch == PATTERN_GROUPING_SEPARATOR || ch == PATTERN_DECIMAL_SEPARATOR)
								{
									if (phase == 2)
									{
										throw new java.lang.IllegalArgumentException("Unquoted special character '" + ch + "' in pattern \"" + pattern + '"');
									}
									phase = 1;
									--pos;
									continue;
								}
								else if (ch == CURRENCY_SIGN)
								{
									bool doubled = pos + 1 < pattern.Length && pattern[pos + 1] == CURRENCY_SIGN;
									if (doubled)
									{
										++pos;
									}
									isCurrencyFormat = true;
									affix.Append(doubled ? "'\u00A4\u00A4" : "'\u00A4");
									continue;
								}
								else if (ch == QUOTE)
								{
									if (pos + 1 < pattern.Length && pattern[pos + 1] == QUOTE)
									{
										++pos;
										affix.Append("''");
									}
									else
									{
										inQuote = true;
									}
									continue;
								}
								else if (ch == PATTERN_SEPARATOR)
								{
									if (phase == 0 || j == 0)
									{
										throw new java.lang.IllegalArgumentException("Unquoted special character '" + ch + "' in pattern \"" + pattern + '"');
									}
									start = pos + 1;
									pos = pattern.Length;
									continue;
								}
								else if (ch == PATTERN_PERCENT)
								{
									if (multiplier != 1)
									{
										throw new java.lang.IllegalArgumentException("Too many percent/per mille characters in pattern \"" + pattern + '"');
									}
									multiplier = 100;
									affix.Append("'%");
									continue;
								}
								else if (ch == PATTERN_PER_MILLE)
								{
									if (multiplier != 1)
									{
										throw new java.lang.IllegalArgumentException("Too many percent/per mille characters in pattern \"" + pattern + '"');
									}
									multiplier = 1000;
									affix.Append("'\u2030");
									continue;
								}
								else if (ch == PATTERN_MINUS)
								{
									affix.Append("'-");
									continue;
								}
							}
							affix.Append(ch);
							break;
						case 1:
							// For the negative subpattern this stub skips digit, grouping, decimal
							// and exponent characters of any length. Java 8 instead skips exactly
							// as many characters as the positive subpattern's number part held, so
							// a pattern such as "#,##0.00;(#)" ends up with a different negative
							// suffix in the two.
							if (j == 0)
							{
								// the number part of the negative subpattern is read over, up to its suffix
								while (pos < pattern.Length)
								{
									char c = pattern[pos];
									if (c == PATTERN_DIGIT || c == PATTERN_ZERO_DIGIT || c == PATTERN_GROUPING_SEPARATOR || c == PATTERN_DECIMAL_SEPARATOR)
									{
										++pos;
									}
									else if (string.CompareOrdinal(pattern, pos, PATTERN_EXPONENT, 0, PATTERN_EXPONENT.Length) == 0)
									{
										pos += PATTERN_EXPONENT.Length;
										while (pos < pattern.Length && pattern[pos] == PATTERN_ZERO_DIGIT)
										{
											++pos;
										}
									}
									else
									{
										break;
									}
								}
								phase = 2;
								affix = suffix;
								--pos;
								continue;
							}
							if (ch == PATTERN_DIGIT)
							{
								if (zeroDigitCount > 0)
								{
									++digitRightCount;
								}
								else
								{
									++digitLeftCount;
								}
								if (groupingCount >= 0 && decimalPos < 0)
								{
									++groupingCount;
								}
							}
							else if (ch == PATTERN_ZERO_DIGIT)
							{
								if (digitRightCount > 0)
								{
									throw new java.lang.IllegalArgumentException("Unexpected '0' in pattern \"" + pattern + '"');
								}
								++zeroDigitCount;
								if (groupingCount >= 0 && decimalPos < 0)
								{
									++groupingCount;
								}
							}
							else if (ch == PATTERN_GROUPING_SEPARATOR)
							{
								groupingCount = 0;
							}
							else if (ch == PATTERN_DECIMAL_SEPARATOR)
							{
								if (decimalPos >= 0)
								{
									throw new java.lang.IllegalArgumentException("Multiple decimal separators in pattern \"" + pattern + '"');
								}
								decimalPos = digitLeftCount + zeroDigitCount + digitRightCount;
							}
							else if (string.CompareOrdinal(pattern, pos, PATTERN_EXPONENT, 0, PATTERN_EXPONENT.Length) == 0)
							{
								if (useExponentialNotation)
								{
									throw new java.lang.IllegalArgumentException("Multiple exponential symbols in pattern \"" + pattern + '"');
								}
								useExponentialNotation = true;
								minExponentDigits = 0;
								pos += PATTERN_EXPONENT.Length;
								while (pos < pattern.Length && pattern[pos] == PATTERN_ZERO_DIGIT)
								{
									++minExponentDigits;
									++pos;
								}
								if (digitLeftCount + zeroDigitCount < 1 || minExponentDigits < 1)
								{
									throw new java.lang.IllegalArgumentException("Malformed exponential pattern \"" + pattern + '"');
								}
								phase = 2;
								affix = suffix;
								--pos;
								continue;
							}
							else
							{
								phase = 2;
								affix = suffix;
								--pos;
								continue;
							}
							break;
					}
				}
				if (zeroDigitCount == 0 && digitLeftCount > 0 && decimalPos >= 0)
				{
					// "###.###", "###." and ".###"
					int n = decimalPos;
					if (n == 0)
					{
						++n;
					}
					digitRightCount = digitLeftCount - n;
					digitLeftCount = n - 1;
					zeroDigitCount = 1;
				}
				if (j == 1 && ((decimalPos < 0 && digitRightCount > 0) || (decimalPos >= 0 && (decimalPos < digitLeftCount || decimalPos > digitLeftCount + zeroDigitCount))
					|| groupingCount == 0 || inQuote))
				{
					throw new java.lang.IllegalArgumentException("Malformed pattern \"" + pattern + '"');
				}
				if (j == 1)
				{
					posPrefixPattern = prefix.ToString();
					posSuffixPattern = suffix.ToString();
					negPrefixPattern = posPrefixPattern;
					negSuffixPattern = posSuffixPattern;
					int digitTotalCount = digitLeftCount + zeroDigitCount + digitRightCount;
					int effectiveDecimalPos = decimalPos >= 0 ? decimalPos : digitTotalCount;
					setMinimumIntegerDigits(effectiveDecimalPos - digitLeftCount);
					setMaximumIntegerDigits(useExponentialNotation ? digitLeftCount + minimumIntegerDigits : MAXIMUM_INTEGER_DIGITS);
					setMaximumFractionDigits(decimalPos >= 0 ? digitTotalCount - decimalPos : 0);
					setMinimumFractionDigits(decimalPos >= 0 ? digitLeftCount + zeroDigitCount - decimalPos : 0);
					setGroupingUsed(groupingCount > 0);
					groupingSize = groupingCount > 0 ? groupingCount : 0;
					this.multiplier = multiplier;
					setDecimalSeparatorAlwaysShown(decimalPos == 0 || decimalPos == digitTotalCount);
				}
				else
				{
					negPrefixPattern = prefix.ToString();
					negSuffixPattern = suffix.ToString();
					gotNegative = true;
				}
			}
			if (pattern.Length == 0)
			{
				posPrefixPattern = posSuffixPattern = "";
				setMinimumIntegerDigits(0);
				setMaximumIntegerDigits(MAXIMUM_INTEGER_DIGITS);
				setMinimumFractionDigits(0);
				setMaximumFractionDigits(MAXIMUM_FRACTION_DIGITS);
			}
			if (!gotNegative || (negPrefixPattern == posPrefixPattern && negSuffixPattern == posSuffixPattern))
			{
				negSuffixPattern = posSuffixPattern;
				negPrefixPattern = "'-" + posPrefixPattern;
			}
			expandAffixes();
		}

		// The pattern of the current settings, as Java writes it back (e.g. "#0.##" for "0.##").
		public string toPattern()
		{
			var result = new StringBuilder();
			for (int j = 1; j >= 0; --j)
			{
				if (j == 1)
				{
					appendAffix(result, posPrefixPattern, positivePrefix);
				}
				else
				{
					appendAffix(result, negPrefixPattern, negativePrefix);
				}
				int digitCount = useExponentialNotation ? maximumIntegerDigits : global::System.Math.Max(groupingSize, minimumIntegerDigits) + 1;
				for (int i = digitCount; i > 0; --i)
				{
					if (i != digitCount && isGroupingUsed() && groupingSize != 0 && i % groupingSize == 0)
					{
						result.Append(PATTERN_GROUPING_SEPARATOR);
					}
					result.Append(i <= minimumIntegerDigits ? PATTERN_ZERO_DIGIT : PATTERN_DIGIT);
				}
				if (maximumFractionDigits > 0 || decimalSeparatorAlwaysShown)
				{
					result.Append(PATTERN_DECIMAL_SEPARATOR);
				}
				for (int i = 0; i < maximumFractionDigits; ++i)
				{
					result.Append(i < minimumFractionDigits ? PATTERN_ZERO_DIGIT : PATTERN_DIGIT);
				}
				if (useExponentialNotation)
				{
					result.Append(PATTERN_EXPONENT);
					for (int i = 0; i < minExponentDigits; ++i)
					{
						result.Append(PATTERN_ZERO_DIGIT);
					}
				}
				if (j == 1)
				{
					appendAffix(result, posSuffixPattern, positiveSuffix);
					if ((negSuffixPattern == posSuffixPattern && negativeSuffix == positiveSuffix)
						|| (negSuffixPattern != null && negSuffixPattern == posSuffixPattern))
					{
						if ((negPrefixPattern != null && posPrefixPattern != null && negPrefixPattern == "'-" + posPrefixPattern)
							|| (negPrefixPattern == posPrefixPattern && negativePrefix == symbols.minusSign + positivePrefix))
						{
							break;
						}
					}
					result.Append(PATTERN_SEPARATOR);
				}
				else
				{
					appendAffix(result, negSuffixPattern, negativeSuffix);
				}
			}
			return result.ToString();
		}

		private void appendAffix(StringBuilder buffer, string affixPattern, string expAffix)
		{
			if (affixPattern == null)
			{
				appendAffix(buffer, expAffix);
				return;
			}
			int i;
			for (int pos = 0; pos < affixPattern.Length; pos = i)
			{
				i = affixPattern.IndexOf(QUOTE, pos);
				if (i < 0)
				{
					appendAffix(buffer, affixPattern.Substring(pos));
					break;
				}
				if (i > pos)
				{
					appendAffix(buffer, affixPattern.Substring(pos, i - pos));
				}
				char c = affixPattern[++i];
				++i;
				if (c == QUOTE)
				{
					buffer.Append(c);
				}
				else if (c == CURRENCY_SIGN && i < affixPattern.Length && affixPattern[i] == CURRENCY_SIGN)
				{
					++i;
					buffer.Append(c);
				}
				buffer.Append(c);
			}
		}

		private static void appendAffix(StringBuilder buffer, string affix)
		{
			bool needQuote = affix.IndexOf(PATTERN_ZERO_DIGIT) >= 0 || affix.IndexOf(PATTERN_GROUPING_SEPARATOR) >= 0
				|| affix.IndexOf(PATTERN_DECIMAL_SEPARATOR) >= 0 || affix.IndexOf(PATTERN_PERCENT) >= 0 || affix.IndexOf(PATTERN_PER_MILLE) >= 0
				|| affix.IndexOf(PATTERN_DIGIT) >= 0 || affix.IndexOf(PATTERN_SEPARATOR) >= 0 || affix.IndexOf(PATTERN_MINUS) >= 0
				|| affix.IndexOf(CURRENCY_SIGN) >= 0;
			if (needQuote)
			{
				buffer.Append('\'');
			}
			buffer.Append(affix.Replace("'", "''"));
			if (needQuote)
			{
				buffer.Append('\'');
			}
		}

		protected override object clone()
		{
			DecimalFormat other = (DecimalFormat)base.clone();
			other.symbols = symbols.copy();
			other.digitList = new DigitList();
			return other;
		}

		public override bool equals(object obj)
		{
			// Equality here rests on toPattern, the symbols and the expanded affixes. Two formats
			// that differ only in a multiplier set through setMultiplier, in parseBigDecimal, or
			// in parseIntegerOnly compare equal in this stub. Java 8 compares those fields as
			// well.
			return obj is DecimalFormat other && other.toPattern() == toPattern() && other.symbols.equals(symbols)
				&& other.positivePrefix == positivePrefix && other.negativePrefix == negativePrefix
				&& other.positiveSuffix == positiveSuffix && other.negativeSuffix == negativeSuffix;
		}

		public override int hashCode()
		{
			// This stub mixes in the .NET hash of the pattern string, which can change from one
			// process to the next. The values therefore differ from Java's, whose hash is
			// NumberFormat's hash times 37 plus the positive prefix's hash.
			return java.lang.String.instancehelper_hashCode(positivePrefix) * 37 + toPattern().GetHashCode();
		}
	}
}
