/*
 * Extends the same class with subtraction, remainder, power, square root, BigDecimal conversion
 * and an integer-value check, along with static setup and the private convertToMatch helper the
 * arithmetic methods call. The static constructor builds the per-locale symbol cache and the
 * number pattern once, when the class is first used. convertToMatch picks each operand's working
 * type: BigDecimal when either side is big, or when useBigDecimal and useNaNAndInfinity are both
 * set; Double when a whole number meets a floating one; otherwise the number as given.
 */
#pragma warning disable 1591

namespace net.obteren.util.number
{
	public partial class NumberUtils
	{
		static NumberUtils()
		{
			// Locale-to-symbols cache in access order; LocaleSymbolsCache evicts the least recently used entry
			// once it holds more than 100, so a capacity of 101 at load factor 0.75 may still
			// resize before that bound is reached.
			mapDecimalFormatSymbols = new LocaleSymbolsCache(101, 0.75f, true);
			// Optional sign, digits, optional '.', at least one digit, then an optional exponent:
			// "-.5" and "1e5" match, while "5." fails because a digit must follow the point.
			patternIsNumber = global::java.util.regex.Pattern.compile("[-+]?[0-9]*\\.?[0-9]+([eE][-+]?[0-9]+)?");
		}
		#pragma warning restore 1591

		/// <summary>
		/// Returns the difference between two numbers.
		/// </summary>
		/// <param name="num1"></param>
		/// <param name="num2"></param>
		/// <param name="useBigDecimal"></param>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::java.lang.Number subtract(global::java.lang.Number num1, global::java.lang.Number num2, bool useBigDecimal)
		{
			num1 = convertToMatch(num1, num2, true, useBigDecimal);
			num2 = convertToMatch(num2, num1, true, useBigDecimal);
			if (isWhole(num1))
				return global::java.lang.Long.valueOf(num1.longValue() - num2.longValue());
			if (isFloat(num1))
				return global::java.lang.Double.valueOf(num1.doubleValue() - num2.doubleValue());
			return ((global::java.math.BigDecimal)num1).subtract((global::java.math.BigDecimal)num2);
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] {
		159, 84, 98, 107, 171, 104, 127, 1, 104, 117
		})]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::java.lang.Number modulus(global::java.lang.Number numerator, global::java.lang.Number denominator, bool useBigDecimal)
		{
			numerator = convertToMatch(numerator, denominator, true, useBigDecimal);
			denominator = convertToMatch(denominator, numerator, true, useBigDecimal);
			if (isWhole(numerator))
			{
				long dividend = numerator.longValue();
				long divisor = denominator.longValue();
				long remainder;
				// Any number modulo -1 is 0; setting it directly keeps long.MinValue % -1 from
				// throwing OverflowException in .NET. Other remainders take the dividend's sign,
				// e.g. -7 % 3 gives -1.
				if (divisor == -1L)
					remainder = 0L;
				else
					remainder = dividend % divisor;
				return global::java.lang.Long.valueOf(remainder);
			}
			if (isFloat(numerator))
				return global::java.lang.Double.valueOf(numerator.doubleValue() % denominator.doubleValue());
			return ((global::java.math.BigDecimal)numerator).remainder((global::java.math.BigDecimal)denominator);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::java.math.BigDecimal ensureBigDecimal(global::java.lang.Number number)
		{
			if (number is global::java.math.BigDecimal)
				return (global::java.math.BigDecimal)number;
			if (number is global::java.math.BigInteger)
				return new global::java.math.BigDecimal((global::java.math.BigInteger)number);
			// Going through toString keeps the printed value: Double 0.1 becomes exactly 0.1, not
			// the binary expansion that new BigDecimal(double) gives. "NaN" or "Infinity" text
			// throws NumberFormatException.
			return new global::java.math.BigDecimal(global::java.lang.Object.instancehelper_toString(number));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::java.lang.Number power(global::java.lang.Number number, global::java.lang.Number power, bool useBigDecimal)
		{
			number = convertToMatch(number, power, true, useBigDecimal);
			if (!isWhole(number) && !isFloat(number))
				return ((global::java.math.BigDecimal)number).pow(power.intValue());
			return global::java.lang.Double.valueOf(global::java.lang.Math.pow(number.doubleValue(), power.doubleValue()));
		}

		/// <summary>
		/// Returns true if the value is an integer (no decimals).
		/// </summary>
		/// <param name="bd"></param>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool isIntegerValue(global::java.math.BigDecimal bd)
		{
			// Zero and any value with non-positive scale count as integers; otherwise trailing
			// zeros decide, so 3.00 is true and 2.500 is false.
			if (bd.signum() != 0 && bd.scale() > 0)
				return bd.stripTrailingZeros().scale() <= 0;
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::java.lang.Number sqrt(global::java.lang.Number number, bool useBigDecimal)
		{
			number = convertToMatch(number, number, true, useBigDecimal);
			if (!isWhole(number) && !isFloat(number))
				return new global::java.math.BigDecimal(global::java.lang.Math.sqrt(number.doubleValue()));
			return global::java.lang.Double.valueOf(global::java.lang.Math.sqrt(number.doubleValue()));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static global::java.lang.Number convertToMatch(global::java.lang.Number number, global::java.lang.Number match, bool useNaNAndInfinity, bool useBigDecimal)
		{
			if (useNaNAndInfinity && useBigDecimal || (isBig(number) || isBig(match)))
			{
				if (number is global::java.math.BigDecimal)
					return number;
				if (isWhole(number))
					return new global::java.math.BigDecimal(number.longValue());
				if (isFloat(number))
					return new global::java.math.BigDecimal(number.doubleValue());
				if (number is global::java.math.BigInteger)
					return new global::java.math.BigDecimal((global::java.math.BigInteger)number);
				// Reached only for Number types outside the whole, floating and big families,
				// which fall back to their truncated longValue.
				global::net.obteren.env.TRAP.trap();
				return new global::java.math.BigDecimal(number.longValue());
			}
			// Widening whole to Double here is what lets the callers' floating branch read both
			// operands as doubles.
			if (isWhole(number) && isFloat(match))
				return global::java.lang.Double.valueOf(number.longValue());
			return number;
		}

		/// <summary>
		/// Returns true if the Number is a BigDecimal or a BigInteger.
		/// </summary>
		/// <param name="number"></param>
		/// <returns></returns>
		public static bool isBig(global::java.lang.Number number)
		{
			if (!(number is global::java.math.BigDecimal))
				return number is global::java.math.BigInteger;
			return true;
		}
	}
}

#pragma warning restore 1591
