/*
 * Parses strings into java.lang.Number values and does comparison and arithmetic across mixed
 * numeric types. compare, add, multiply and divide first pass both operands through
 * convertToMatch: the first is converted against the second, then the second against the already
 * converted first. For the standard boxed types and BigDecimal/BigInteger, this leaves both in one
 * family: whole (Long, Integer, Short, Byte), floating (Double, Float) or BigDecimal. Each method
 * then branches on the first operand's family and returns a Long, Double or BigDecimal. tryParse
 * shares a static per-locale DecimalFormatSymbols cache and the static pattern that
 * isProbablyANumber matches, and NumberList exposes compare as a Comparator.
 */
using global::net.obteren.env;

namespace net.obteren.util.number
{
	public partial class NumberUtils : object
	{
		/// <summary>
		/// Per-locale symbols cache filled lazily by tryParse; the static constructor makes it a
		/// LocaleSymbolsCache, so it keeps at most 100 locales.
		/// </summary>
		[global::IKVM.Attributes.Signature("Ljava/util/Map<Ljava/util/Locale;Ljava/text/DecimalFormatSymbols;>;")]
		private static global::java.util.Map mapDecimalFormatSymbols;

		/// <summary>
		/// matches() below requires the whole string to fit this pattern, so surrounding spaces or
		/// grouping separators make isProbablyANumber return false.
		/// </summary>
		private static global::java.util.regex.Pattern patternIsNumber;

		/// <summary>
		/// Returns true if the passed String looks like a number. This is done by x-checking the String characters,
		/// so may not catch all non-numbers.
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			161, 8, 104, 130
		})]
		public static bool isProbablyANumber(global::System.String str)
		{
			if (global::net.obteren.util.StringUtils.isNullOrEmpty(str))
				return false;
			// A syntax check only: "1e5", "-.5" and a twenty-digit string all match even though
			// the last overflows a long, while "5." and "1,000" do not.
			return global::net.obteren.util.number.NumberUtils.patternIsNumber.matcher((global::java.lang.CharSequence)str).matches();
		}

		/// <summary>
		/// Compares two Number values. If useBigDecimal is true the comparison will be done as if all the numbers were BigDecmials.
		/// That is needed t get accurate values as you can get some odd comparisons, such as "5.9-5.5=0.39999999999999954", but only
		/// if you do the math and comparison within floating point. if you first create the BigDecimals (which doing the job in a
		/// database will do for you), the answers become more human in their accuracy.
		/// </summary>
		/// <param name="num1"></param>
		/// <param name="num2"></param>
		/// <param name="useBigDecimal"></param>
		/// <returns>0 if the two are equal, a negative number if num1 is less then num2 or a positive number if num1 is greater
		///  then num2.</returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 118, 162, 107, 171, 104, 127, 5, 104, 127,
			5
		})]
		public static int compare(global::java.lang.Number num1, global::java.lang.Number num2, bool useBigDecimal)
		{
			// Passing false for useNaNAndInfinity means conversion to BigDecimal happens only when
			// either operand is already a BigDecimal or BigInteger; useBigDecimal alone does not
			// force it here, so Double 5.9 and Double 5.5 still compare as doubles.
			num1 = net.obteren.util.number.NumberUtils.convertToMatch(num1, num2, false, useBigDecimal);
			// num2 is matched against the converted num1: for Long 5 and Double 5.5, num1 has
			// become Double 5.0 and num2 stays Double, so both take the floating branch.
			num2 = net.obteren.util.number.NumberUtils.convertToMatch(num2, num1, false, useBigDecimal);
			if (net.obteren.util.number.NumberUtils.isWhole(num1))
			{
				// longValue widens Integer, Short and Byte, so mixed whole types compare exactly,
				// e.g. Integer 3 against Long 4 gives -1.
				long value1 = num1.longValue();
				long value2 = num2.longValue();
				int result;
				if (value1 < value2)
					result = -1;
				else if (value1 == value2)
					result = 0;
				else
					result = 1;
				return result;
			}
			if (net.obteren.util.number.NumberUtils.isFloat(num1))
			{
				double value1 = num1.doubleValue();
				double value2 = num2.doubleValue();
				int result;
				// If either value is NaN, neither < nor == holds, so the result is 1 whichever
				// side the NaN is on.
				if (value1 < value2)
					result = -1;
				else if (value1 == value2)
					result = 0;
				else
					result = 1;
				return result;
			}
			// Reached when an operand was big, since convertToMatch then made both BigDecimal;
			// compareTo ignores scale, so 2.0 and 2.00 compare as 0.
			return ((global::java.math.BigDecimal)num1).compareTo((global::java.math.BigDecimal)num2);
		}

		/// <summary>
		/// Returns true if the number is infinite. It will always return false for a whole number, and if useBigDecimal
		/// is false, for BigDecimals/s..
		/// </summary>
		/// <param name="number"></param>
		/// <returns></returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			160, 66, 104, 98, 104, 110
		})]
		public static bool isInfinite(global::java.lang.Number number)
		{
			// Whole types cannot hold infinity, BigDecimal and BigInteger also report false, and
			// any other Number type is judged by its doubleValue.
			if (net.obteren.util.number.NumberUtils.isWhole(number))
				return false;
			if (!net.obteren.util.number.NumberUtils.isBig(number))
				return global::java.lang.Double.isInfinite(number.doubleValue());
			return false;
		}

		/// <summary>
		/// Returns true if the number is not a number. It will always return false for a whole number, and if useBigDecimal
		/// is false, for BigDecimals.
		/// </summary>
		/// <param name="number"></param>
		/// <returns></returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			160, 80, 104, 98, 104, 110
		})]
		public static bool isNaN(global::java.lang.Number number)
		{
			if (net.obteren.util.number.NumberUtils.isWhole(number))
				return false;
			// Float NaN widens to Double NaN, so Float inputs are caught by the same check.
			if (!net.obteren.util.number.NumberUtils.isBig(number))
				return global::java.lang.Double.isNaN(number.doubleValue());
			return false;
		}

		/// <summary>
		/// Returns the sum of two numbers.
		/// </summary>
		/// <param name="num1"></param>
		/// <param name="num2"></param>
		/// <param name="useBigDecimal"></param>
		/// <returns></returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 126, 98, 107, 171, 104, 117, 104, 117
		})]
		public static global::java.lang.Number add(global::java.lang.Number num1, global::java.lang.Number num2, bool useBigDecimal)
		{
			// Passing true lets useBigDecimal force both operands to BigDecimal; new
			// BigDecimal(double) throws NumberFormatException for a NaN or infinite double, so
			// such values cannot take that path.
			num1 = net.obteren.util.number.NumberUtils.convertToMatch(num1, num2, true, useBigDecimal);
			num2 = net.obteren.util.number.NumberUtils.convertToMatch(num2, num1, true, useBigDecimal);
			// Whole sums use long arithmetic: Integer 2 plus Short 3 returns Long 5, and a sum
			// beyond the long range wraps instead of promoting.
			if (net.obteren.util.number.NumberUtils.isWhole(num1))
				return global::java.lang.Long.valueOf(num1.longValue() + num2.longValue());
			// Float operands are widened, so Float values are summed in double precision and
			// returned as a Double.
			if (net.obteren.util.number.NumberUtils.isFloat(num1))
				return global::java.lang.Double.valueOf(num1.doubleValue() + num2.doubleValue());
			return ((global::java.math.BigDecimal)num1).add((global::java.math.BigDecimal)num2);
		}

		/// <summary>
		/// Parses num for the given locale, or the default locale when null, and returns null
		/// instead of throwing when nothing is accepted. The attempts run in order: plain
		/// Long/Double parsing when the locale is the JVM default, then the locale's integer format
		/// when its decimal separator is absent, then its general number format, then plain
		/// Long/Double again with '.' as the point. Exceptions from each attempt are swallowed so
		/// the next one runs.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			161, 51, 104, 130, 99, 135, 113, 99, 103, 141,
			103, 171, 103, 144, 99, 106, 123, 225, 70, 134,
			104, 104, 108, 106, 191, 3, 2, 193, 104, 104,
			108, 106, 191, 3, 2, 193, 99, 162, 147, 99,
			106, 123, 97, 99, 130, 120, 97
		})]
		public static global::java.lang.Number tryParse(global::System.String num, global::java.util.Locale locale)
		{
			if (global::net.obteren.util.StringUtils.isNullOrEmpty(num))
				return null;
			if (locale == null)
				locale = global::net.obteren.util.LocaleUtils.DEFAULT_LOCALE;
			// Look up first, then create and store on a miss; because the cache is access-ordered,
			// each hit also makes the locale the most recently used one.
			global::java.text.DecimalFormatSymbols decimalFormatSymbols =
				(global::java.text.DecimalFormatSymbols)net.obteren.util.number.NumberUtils.mapDecimalFormatSymbols
					.get(locale);
			if (decimalFormatSymbols == null)
			{
				decimalFormatSymbols = new global::java.text.DecimalFormatSymbols(locale);
				net.obteren.util.number.NumberUtils.mapDecimalFormatSymbols.put(locale,
					decimalFormatSymbols);
			}

			char decimalSeparator = decimalFormatSymbols.getDecimalSeparator();
			// noDecimal is judged by the locale's separator, not '.', so "1.5" counts as having no
			// decimal under a locale whose separator is ','.
			bool noDecimal = global::java.lang.String.instancehelper_indexOf(num, decimalSeparator) == -1;
			bool probablyNumber = net.obteren.util.number.NumberUtils.isProbablyANumber(num);
			// The fast path applies only to the JVM default locale and pattern-matching input; a
			// NumberFormatException, such as a digit string too long for a long, is swallowed so
			// the locale parsers get a turn.
			if (locale.equals(global::java.util.Locale.getDefault()) && probablyNumber)
				try
				{
					if (noDecimal)
						return global::java.lang.Long.valueOf(num);
					return global::java.lang.Double.valueOf(num);
				}
				catch (global::java.lang.NumberFormatException)
				{
				}

			if (noDecimal)
				try
				{
					global::java.text.NumberFormat integerInstance = global::java.text.NumberFormat.getIntegerInstance(locale);
					// Parsing starts at index 0, and the integer result is returned only when
					// MyParsePosition.isError(num) rejects nothing.
					global::net.obteren.env.MyParsePosition myParsePosition = new global::net.obteren.env.MyParsePosition(0);
					global::java.lang.Number number = integerInstance.parse(num, myParsePosition);
					if (!myParsePosition.isError(num))
						return number;
				}
				catch (global::java.lang.Exception)
				{
				}

			try
			{
				// Reached when the integer parse was rejected or the separator is present; the
				// number instance also accepts a fractional part.
				global::java.text.NumberFormat numberInstance = global::java.text.NumberFormat.getNumberInstance(locale);
				global::net.obteren.env.MyParsePosition numberPosition = new global::net.obteren.env.MyParsePosition(0);
				global::java.lang.Number parsedNumber = numberInstance.parse(num, numberPosition);
				if (!numberPosition.isError(num))
					return parsedNumber;
			}
			catch (global::java.lang.Exception)
			{
			}

			// Input that failed the locale parsers and does not match the pattern is given up on
			// here.
			if (!probablyNumber)
				return null;
			// From here on, '.' also counts as a decimal point: noDecimal stays true only if
			// neither the locale separator nor '.' appears.
			noDecimal = noDecimal && global::java.lang.String.instancehelper_indexOf(num, '.') == -1;
			try
			{
				if (noDecimal)
					return global::java.lang.Long.valueOf(num);
				return global::java.lang.Double.valueOf(num);
			}
			catch (global::java.lang.NumberFormatException)
			{
			}

			// Only a separator-free string gets this last try. If the earlier parses were
			// rejected, "1e5" matches the pattern and fails Long.valueOf, then becomes Double
			// 100000.0 below; digit strings beyond the long range follow the same route.
			if (!noDecimal)
				return null;
			try
			{
				return global::java.lang.Double.valueOf(num);
			}
			catch (global::java.lang.NumberFormatException)
			{
			}
			// null is the failure signal, so callers must test for it rather than catch an
			// exception.
			return null;
		}

		/// <summary>
		/// Returns true if the string is definitely a number, that is it parses to a number and converts back to the same
		/// string (so "0010" would parse to a number, but not be translateable back to the same value unless you used
		/// this method).
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			161, 24, 104, 162, 107, 103, 143, 104, 127, 8,
			97, 133
		})]
		public static bool isDefinitelyANumber(global::System.String str)
		{
			if (!net.obteren.util.number.NumberUtils.isProbablyANumber(str))
				return false;
			try
			{
				// Whole strings must round-trip through Long: "10" is true, but "0010" and "+5"
				// parse to 10 and 5, whose text differs, so both are false.
				if (global::java.lang.String.instancehelper_indexOf(str, '.') == -1)
				{
					long parsedLong = global::java.lang.Long.parseLong(str);
					return global::System.String.Equals(global::java.lang.Long.toString(parsedLong), str);
				}

				// Decimals must round-trip through Double.toString: "1.5" is true, but "1.50" is
				// false because it prints as "1.5".
				double parsedDouble = global::java.lang.Double.parseDouble(str);
				return global::System.String.Equals(global::java.lang.Double.toString(parsedDouble), str);
			}
			catch (global::java.lang.Exception)
			{
			}

			// Reached when parsing throws. For example, "1e5" has no '.', so it goes to
			// Long.parseLong, which rejects the exponent; TRAP.trap is called before returning
			// false.
			TRAP.trap();
			return false;
		}

		[global::IKVM.Attributes.LineNumberTable(207)]
		public static bool isWhole(global::java.lang.Number number)
		{
			// BigInteger is not whole here; isBig claims it, and convertToMatch routes it to
			// BigDecimal.
			if (!(number is global::java.lang.Long) && !(number is global::java.lang.Integer) &&
			    !(number is global::java.lang.Short))
				return number is global::java.lang.Byte;
			return true;
		}

		[global::IKVM.Attributes.LineNumberTable(163)]
		public static bool isFloat(global::java.lang.Number number)
		{
			if (!(number is global::java.lang.Double))
				return number is global::java.lang.Float;
			return true;
		}

		/// <summary>
		/// Returns the absolute value of the number.
		/// </summary>
		/// <param name="number"></param>
		/// <param name="useBigDecimal"></param>
		/// <returns></returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 130, 98, 107, 104, 110, 104, 115
		})]
		public static global::java.lang.Number abs(global::java.lang.Number number, bool useBigDecimal)
		{
			// Matching a number against itself changes its type only when useBigDecimal is set or
			// the value is already big; otherwise a Long stays a Long and a Float stays a Float.
			number = net.obteren.util.number.NumberUtils.convertToMatch(number, number, true, useBigDecimal);
			if (number is global::java.math.BigDecimal)
				return ((global::java.math.BigDecimal)number).abs();
			if (net.obteren.util.number.NumberUtils.isWhole(number))
				return global::java.lang.Long.valueOf(global::java.lang.Math.abs(number.longValue()));
			return global::java.lang.Double.valueOf(global::java.lang.Math.abs(number.doubleValue()));
		}

		/// <summary>
		/// Parses the string to a number: a BigDecimal or BigInteger if useBigDecimal is true, otherwise a Double or Long.
		/// </summary>
		/// <param name="strNumber"></param>
		/// <param name="useBigDecimal"></param>
		/// <returns></returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 59, 130, 124, 99, 99, 105, 137, 99, 105
		})]
		public static global::java.lang.Number valueOf(global::System.String strNumber, bool useBigDecimal)
		{
			// Only '.' marks a decimal here, whatever the locale; "1e5" has none, so it goes to
			// the integer parsers, which reject the exponent with NumberFormatException.
			bool hasDecimal = global::java.lang.String.instancehelper_contains(strNumber, (global::java.lang.CharSequence)".");
			if (useBigDecimal)
			{
				if (hasDecimal)
					return new global::java.math.BigDecimal(strNumber);
				// A BigInteger result counts as big, so the arithmetic methods turn it into a
				// BigDecimal.
				return new global::java.math.BigInteger(strNumber);
			}

			if (hasDecimal)
				return new global::java.lang.Double(strNumber);
			return global::java.lang.Long.valueOf(strNumber);
		}

		/// <summary>
		/// Takes the passed Number and converts them to the best format to insure longs and BigDecimals aren't lost or have
		/// extra loss of accuracy.
		/// </summary>
		/// <param name="number"></param>
		/// <param name="useBigDecimal"></param>
		/// <returns></returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(322)]
		public static global::java.lang.Number valueOf(global::java.lang.Number number, bool useBigDecimal)
		{
			// Same self-match as abs: the result is a BigDecimal when useBigDecimal is set or the
			// value is big, otherwise the number unchanged.
			return net.obteren.util.number.NumberUtils.convertToMatch(number, number, true, useBigDecimal);
		}

		/// <summary>
		/// Returns the quotient of two numbers.
		/// </summary>
		/// <param name="numerator"></param>
		/// <param name="denominator"></param>
		/// <param name="useBigDecimal"></param>
		/// <returns></returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 113, 130, 107, 171, 136, 124, 126, 149, 104,
			117
		})]
		public static global::java.lang.Number divide(
			global::java.lang.Number numerator,
			global::java.lang.Number denominator,
			bool useBigDecimal)
		{
			numerator = net.obteren.util.number.NumberUtils.convertToMatch(numerator, denominator, true, useBigDecimal);
			denominator = net.obteren.util.number.NumberUtils.convertToMatch(denominator, numerator, true, useBigDecimal);
			if (net.obteren.util.number.NumberUtils.isWhole(numerator))
			{
				long dividend = numerator.longValue();
				long divisor = denominator.longValue();
				long remainder;
				// In .NET, long.MinValue % -1 throws OverflowException; any number divided by -1
				// leaves remainder 0, so that result is set directly.
				if (divisor == -1L)
					remainder = 0L;
				else
					remainder = dividend % divisor;

				// Exact whole division stays a Long (6 / 3 gives Long 2); 7 / 2 leaves remainder 1
				// and falls to double division, returning Double 3.5. A zero divisor reaches the %
				// operator above, which throws for long operands.
				if (remainder == 0L)
				{
					long wholeNumerator = numerator.longValue();
					long wholeDenominator = denominator.longValue();
					long quotient;
					// Negation replaces division by -1 for the same overflow reason; negating
					// long.MinValue wraps back to long.MinValue.
					if (wholeDenominator == -1L)
						quotient = -wholeNumerator;
					else
						quotient = wholeNumerator / wholeDenominator;

					return global::java.lang.Long.valueOf(quotient);
				}

				return global::java.lang.Double.valueOf(numerator.doubleValue() / denominator.doubleValue());
			}

			// Double division follows IEEE rules, so dividing by zero yields infinity or NaN
			// instead of throwing.
			if (net.obteren.util.number.NumberUtils.isFloat(numerator))
				return global::java.lang.Double.valueOf(numerator.doubleValue() / denominator.doubleValue());
			// Reached only when an operand was big or useBigDecimal was set, because
			// convertToMatch then made both operands BigDecimal.
			return ((global::java.math.BigDecimal)numerator).divide((global::java.math.BigDecimal)denominator, 6);
		}

		/// <summary>
		/// Returns the ceiling of the number.
		/// </summary>
		/// <param name="number"></param>
		/// <param name="useBigDecimal"></param>
		/// <returns></returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 122, 162, 107, 104, 116, 104, 116
		})]
		public static global::java.lang.Number ceiling(global::java.lang.Number number, bool useBigDecimal)
		{
			number = net.obteren.util.number.NumberUtils.convertToMatch(number, number, true, useBigDecimal);
			// BigDecimal values round toward positive infinity at scale 0: 2.1 becomes 3 and -2.1
			// becomes -2.
			if (number is global::java.math.BigDecimal)
				return ((global::java.math.BigDecimal)number).setScale(0, global::java.math.RoundingMode.CEILING);
			if (net.obteren.util.number.NumberUtils.isWhole(number))
				return global::java.lang.Double.valueOf(global::java.lang.Math.ceil(number.longValue()));
			// Floating values are ceiled in double precision and narrowed to a long, so Double 2.1
			// gives Long 3 and -2.1 gives Long -2.
			return global::java.lang.Long.valueOf(
				global::IKVM.Runtime.ByteCodeHelper.d2l(global::java.lang.Math.ceil(number.doubleValue())));
		}

		/// <summary>
		/// Returns the product of two numbers.
		/// </summary>
		/// <param name="num1"></param>
		/// <param name="num2"></param>
		/// <param name="useBigDecimal"></param>
		/// <returns></returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 79, 66, 107, 171, 104, 117, 104, 117
		})]
		public static global::java.lang.Number multiply(global::java.lang.Number num1, global::java.lang.Number num2, bool useBigDecimal)
		{
			num1 = net.obteren.util.number.NumberUtils.convertToMatch(num1, num2, true, useBigDecimal);
			num2 = net.obteren.util.number.NumberUtils.convertToMatch(num2, num1, true, useBigDecimal);
			// Whole products use long arithmetic and wrap beyond the long range; with
			// useBigDecimal set, both operands become BigDecimal and the product is exact.
			if (net.obteren.util.number.NumberUtils.isWhole(num1))
				return global::java.lang.Long.valueOf(num1.longValue() * num2.longValue());
			if (net.obteren.util.number.NumberUtils.isFloat(num1))
				return global::java.lang.Double.valueOf(num1.doubleValue() * num2.doubleValue());
			return ((global::java.math.BigDecimal)num1).multiply((global::java.math.BigDecimal)num2);
		}

		/// <summary>
		/// Returns the floor of the number.
		/// </summary>
		/// <param name="number"></param>
		/// <param name="useBigDecimal"></param>
		/// <returns></returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 107, 66, 107, 104, 116, 104, 116
		})]
		public static global::java.lang.Number floor(global::java.lang.Number number, bool useBigDecimal)
		{
			number = net.obteren.util.number.NumberUtils.convertToMatch(number, number, true, useBigDecimal);
			// BigDecimal values round toward negative infinity at scale 0: 2.9 becomes 2 and -2.1
			// becomes -3.
			if (number is global::java.math.BigDecimal)
				return ((global::java.math.BigDecimal)number).setScale(0, global::java.math.RoundingMode.FLOOR);
			if (net.obteren.util.number.NumberUtils.isWhole(number))
				return global::java.lang.Double.valueOf(global::java.lang.Math.floor(number.longValue()));
			// Double -2.5 gives Long -3 once floored and narrowed.
			return global::java.lang.Long.valueOf(
				global::IKVM.Runtime.ByteCodeHelper.d2l(global::java.lang.Math.floor(number.doubleValue())));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(34)]
		public NumberUtils()
		{
		}

		/// <summary>
		/// With accessOrder true, each get moves an entry to the end, so the eldest entry is the
		/// least recently used locale.
		/// </summary>
		[global::System.Serializable]
		[global::IKVM.Attributes.Signature("Ljava/util/LinkedHashMap<Ljava/util/Locale;Ljava/text/DecimalFormatSymbols;>;")]
		[global::IKVM.Attributes.EnclosingMethod(null, null, null)]
		[global::System.Runtime.CompilerServices.SpecialName]
		internal sealed class LocaleSymbolsCache :
			global::java.util.LinkedHashMap
		{
			internal LocaleSymbolsCache(int initialCapacity, float loadFactor, bool accessOrder) : base(initialCapacity, loadFactor, accessOrder)
			{
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(39)]
			public override global::System.Boolean removeEldestEntry(global::java.util.Map.Entry entry)
			{
				// LinkedHashMap calls this after each insertion; once size exceeds 100, the eldest
				// entry is dropped, so the 101st distinct locale evicts the least recently used
				// one.
				return base.size() > 100;
			}

			[global::IKVM.Attributes.HideFromJava]
			protected LocaleSymbolsCache(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
			{
			}
		}

		/// <summary>
		/// Converts any numbers to the best format for the comparison, then compares them.
		///
		/// Usage:
		/// <pre>
		///     List&lt;Double&gt; listLocations = new ArrayList&lt;Double&gt;();
		///     listLocations.add(new Double(5.7));
		///     listLocations.add(new Double(5.9));
		///     listLocations.add(new Double(5.8));
		///
		///     Collections.sort(listLocations, new NumberUtils.NumberList(true));
		/// </pre>
		///
		/// </summary>
		[global::IKVM.Attributes.Signature("Ljava/lang/Object;Ljava/util/Comparator<Ljava/lang/Number;>;")]
		public class NumberList :
			object,
			global::java.util.Comparator
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 18, 162, 104, 103
			})]
			public NumberList(bool useBigDecimal)
			{
				// The flag goes to every compare call, but NumberUtils.compare passes false for
				// useNaNAndInfinity, so the flag alone does not turn operands into BigDecimal.
				this.useBigDecimal = useBigDecimal;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(510)]
			public virtual int compare(global::java.lang.Number o1, global::java.lang.Number o2)
			{
				return net.obteren.util.number.NumberUtils.compare(o1, o2, this.useBigDecimal);
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)
			]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::IKVM.Attributes.LineNumberTable(491)]
			public virtual int compare(
				object o1,
				object o2)
			{
				// Bridge for the untyped Comparator interface; an element that is not a
				// java.lang.Number fails the cast.
				return this.compare((global::java.lang.Number)o1, (global::java.lang.Number)o2);
			}

			[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
			public virtual global::java.util.Comparator thenComparing(
				global::java.util.Comparator other)
			{
				// This and the other thenComparing and reversed overloads delegate to Comparator's
				// default implementations, with this comparator as the primary one.
				return global::java.util.Comparator.__DefaultMethods.thenComparing(this, other);
			}

			[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
			public virtual global::java.util.Comparator reversed()
			{
				return global::java.util.Comparator.__DefaultMethods.reversed(this);
			}

			[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
			public virtual global::java.util.Comparator thenComparing(
				global::java.util.function.Function keyExtractor,
				global::java.util.Comparator keyComparator)
			{
				return global::java.util.Comparator.__DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
			}

			[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
			public virtual global::java.util.Comparator thenComparing(
				global::java.util.function.Function keyExtractor)
			{
				return global::java.util.Comparator.__DefaultMethods.thenComparing(this, keyExtractor);
			}

			[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
			public virtual global::java.util.Comparator thenComparingInt(
				global::java.util.function.ToIntFunction keyExtractor)
			{
				return global::java.util.Comparator.__DefaultMethods.thenComparingInt(this, keyExtractor);
			}

			[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
			public virtual global::java.util.Comparator thenComparingLong(
				global::java.util.function.ToLongFunction keyExtractor)
			{
				return global::java.util.Comparator.__DefaultMethods.thenComparingLong(this, keyExtractor);
			}

			[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
			public virtual global::java.util.Comparator thenComparingDouble(
				global::java.util.function.ToDoubleFunction keyExtractor)
			{
				return global::java.util.Comparator.__DefaultMethods.thenComparingDouble(this, keyExtractor);
			}

			global::System.Boolean global::java.util.Comparator.equals(
				global::System.Object obj)
			{
				// Object identity equality, so two NumberList instances holding the same flag are
				// not equal.
				return global::java.lang.Object.instancehelper_equals(this, obj);
			}

			private bool useBigDecimal;
		}
	}
}
