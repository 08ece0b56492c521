// Replacement for the Java runtime (JDK): java.math.BigDecimal, an unscaled System.Numerics.BigInteger and a scale, with Java's scale and rounding rules.

using System.Globalization;
using Big = System.Numerics.BigInteger;

namespace java.math
{
	[global::System.Serializable]
	public class BigDecimal : java.lang.Number, java.lang.Comparable
	{
		private readonly Big intVal;
		private readonly int scaleValue;

		internal BigDecimal(Big unscaled, int scale)
		{
			this.intVal = unscaled;
			this.scaleValue = scale;
		}

		// Java's decimal syntax: sign, digits with an optional point, an optional exponent.
		public BigDecimal(string val)
		{
			if (val == null)
			{
				throw new java.lang.NullPointerException();
			}
			int i = 0;
			bool negative = false;
			if (i < val.Length && (val[i] == '-' || val[i] == '+'))
			{
				negative = val[i] == '-';
				i++;
			}
			var digits = new global::System.Text.StringBuilder();
			int fraction = 0;
			bool point = false;
			for (; i < val.Length; i++)
			{
				char c = val[i];
				// Only the ASCII characters 0 to 9 count as digits here, where Java also accepts
				// other Unicode decimal digits.
				if (c >= '0' && c <= '9')
				{
					digits.Append(c);
					if (point)
					{
						fraction++;
					}
				}
				else if (c == '.' && !point)
				{
					point = true;
				}
				else
				{
					break;
				}
			}
			long exponent = 0;
			if (i < val.Length && (val[i] == 'e' || val[i] == 'E'))
			{
				i++;
				int start = i;
				if (i < val.Length && (val[i] == '-' || val[i] == '+'))
				{
					i++;
				}
				if (i == val.Length || !long.TryParse(val.Substring(start), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out exponent))
				{
					throw new java.lang.NumberFormatException("Character array is missing \"exponent\" mark 'e' or 'E'.");
				}
				i = val.Length;
			}
			if (i != val.Length || digits.Length == 0)
			{
				throw new java.lang.NumberFormatException("Character " + (i < val.Length ? val[i].ToString() : "array") + " is neither a decimal digit number, decimal point, nor \"e\" notation exponential mark.");
			}
			long scale = fraction - exponent;
			if (scale > int.MaxValue || scale < int.MinValue)
			{
				throw new java.lang.NumberFormatException("Scale out of range.");
			}
			Big unscaled = Big.Parse(digits.ToString(), NumberStyles.None, CultureInfo.InvariantCulture);
			this.intVal = negative ? -unscaled : unscaled;
			this.scaleValue = (int)scale;
		}

		// The exact value of the double: its binary fraction written out in decimal.
		public BigDecimal(double val)
		{
			if (double.IsNaN(val) || double.IsInfinity(val))
			{
				throw new java.lang.NumberFormatException("Infinite or NaN");
			}
			long bits = global::System.BitConverter.DoubleToInt64Bits(val);
			int exponent = (int)((bits >> 52) & 0x7ffL);
			long significand = exponent == 0 ? (bits & ((1L << 52) - 1)) << 1 : (bits & ((1L << 52) - 1)) | (1L << 52);
			exponent -= 1075;
			if (significand == 0)
			{
				this.intVal = Big.Zero;
				this.scaleValue = 0;
				return;
			}
			while ((significand & 1) == 0)
			{
				significand >>= 1;
				exponent++;
			}
			Big unscaled = significand;
			int scale = 0;
			if (exponent >= 0)
			{
				unscaled <<= exponent;
			}
			else
			{
				unscaled *= Big.Pow(5, -exponent);
				scale = -exponent;
			}
			this.intVal = bits < 0 ? -unscaled : unscaled;
			this.scaleValue = scale;
		}

		public BigDecimal(int val)
			: this(new Big(val), 0)
		{
		}

		public BigDecimal(long val)
			: this(new Big(val), 0)
		{
		}

		public BigDecimal(BigInteger val)
			: this(val.toBig(), 0)
		{
		}

		public BigDecimal(BigInteger unscaledVal, int scale)
			: this(unscaledVal.toBig(), scale)
		{
		}

		public static BigDecimal valueOf(long val)
		{
			return new BigDecimal(new Big(val), 0);
		}

		// The value of the double's Java text (Double.toString), not its exact binary value.
		public static BigDecimal valueOf(double val)
		{
			return new BigDecimal(java.lang.Double.toString(val));
		}

		internal Big unscaled()
		{
			return intVal;
		}

		public int scale()
		{
			return scaleValue;
		}

		public int signum()
		{
			return intVal.Sign;
		}

		public BigInteger unscaledValue()
		{
			return new BigInteger(intVal);
		}

		internal static Big tenPow(long n)
		{
			if (n > int.MaxValue)
			{
				throw new java.lang.ArithmeticException("Overflow");
			}
			return Big.Pow(10, (int)n);
		}

		// The unscaled value at a larger scale.
		private static Big upscale(Big value, int from, int to)
		{
			return to == from ? value : value * tenPow((long)to - from);
		}

		public BigDecimal add(BigDecimal augend)
		{
			int scale = global::System.Math.Max(scaleValue, augend.scaleValue);
			return new BigDecimal(upscale(intVal, scaleValue, scale) + upscale(augend.intVal, augend.scaleValue, scale), scale);
		}

		public BigDecimal subtract(BigDecimal subtrahend)
		{
			return add(subtrahend.negate());
		}

		public BigDecimal multiply(BigDecimal multiplicand)
		{
			return new BigDecimal(intVal * multiplicand.intVal, checkScale((long)scaleValue + multiplicand.scaleValue));
		}

		private static int checkScale(long scale)
		{
			if (scale > int.MaxValue)
			{
				throw new java.lang.ArithmeticException("Underflow");
			}
			if (scale < int.MinValue)
			{
				throw new java.lang.ArithmeticException("Overflow");
			}
			return (int)scale;
		}

		// The exact quotient at the preferred scale (this.scale - divisor.scale), or the smallest larger scale that holds it;
		// ArithmeticException when the decimal expansion does not end.
		public BigDecimal divide(BigDecimal divisor)
		{
			if (divisor.intVal.IsZero)
			{
				throw new java.lang.ArithmeticException(intVal.IsZero ? "Division undefined" : "Division by zero");
			}
			int preferredScale = checkScale((long)scaleValue - divisor.scaleValue);
			if (intVal.IsZero)
			{
				return new BigDecimal(Big.Zero, preferredScale);
			}
			// this / divisor = (p / q) * 10^-preferredScale with p/q in lowest terms
			Big p = intVal;
			Big q = divisor.intVal;
			if (q.Sign < 0)
			{
				p = -p;
				q = -q;
			}
			Big g = Big.GreatestCommonDivisor(p, q);
			p /= g;
			q /= g;
			int twos = 0;
			int fives = 0;
			while (q.IsEven)
			{
				q /= 2;
				twos++;
			}
			while ((q % 5).IsZero)
			{
				q /= 5;
				fives++;
			}
			if (!q.IsOne)
			{
				throw new java.lang.ArithmeticException("Non-terminating decimal expansion; no exact representable decimal result.");
			}
			int extra = global::System.Math.Max(twos, fives);
			Big quotient = p * Big.Pow(2, extra - twos) * Big.Pow(5, extra - fives);
			BigDecimal result = new BigDecimal(quotient, checkScale((long)preferredScale + extra));
			return result.stripZerosTo(preferredScale);
		}

		// Java's divide(divisor, mc): the exact quotient where it has no more digits than the context's precision, else
		// the quotient rounded to that many significant digits.
		public BigDecimal divide(BigDecimal divisor, MathContext mc)
		{
			if (divisor.intVal.IsZero || intVal.IsZero)
			{
				return divide(divisor);
			}
			// enough digits to see where the quotient's first significant digit lies
			int trial = checkScale((long)mc.getPrecision() + 3 + divisor.precision() - divisor.scaleValue - (precision() - scaleValue));
			BigDecimal estimate = divide(divisor, trial, RoundingMode.DOWN);
			int scale = checkScale((long)trial - (estimate.precision() - mc.getPrecision()));
			// With precision 0, round leaves the result unchanged, so a quotient that does not
			// terminate comes back rounded at a small scale instead of throwing
			// ArithmeticException as in Java. For example, 1/3 with HALF_UP gives trial 3,
			// estimate 0.333, scale 0 and result 0.
			BigDecimal result = divide(divisor, scale, mc.getRoundingMode()).round(mc);
			if (result.multiply(divisor).compareTo(this) == 0)
			{
				return divide(divisor);
			}
			return result;
		}

		// Java's divide(divisor, roundingMode): the quotient rounded at this number's scale.
		public BigDecimal divide(BigDecimal divisor, int roundingMode)
		{
			return divide(divisor, scaleValue, RoundingMode.of(roundingMode));
		}

		internal BigDecimal divide(BigDecimal divisor, int scale, RoundingMode roundingMode)
		{
			if (divisor.intVal.IsZero)
			{
				throw new java.lang.ArithmeticException(intVal.IsZero ? "Division undefined" : "Division by zero");
			}
			// this / divisor at scale s = (intVal * 10^(s - scale + divisor.scale)) / divisor.intVal
			long shift = (long)scale - scaleValue + divisor.scaleValue;
			Big num = intVal;
			Big den = divisor.intVal;
			if (shift >= 0)
			{
				num *= tenPow(shift);
			}
			else
			{
				den *= tenPow(-shift);
			}
			return new BigDecimal(roundDivide(num, den, roundingMode), scale);
		}

		// num / den rounded to an integer by a rounding mode.
		internal static Big roundDivide(Big num, Big den, RoundingMode mode)
		{
			Big remainder;
			Big quotient = Big.DivRem(num, den, out remainder);
			if (remainder.IsZero)
			{
				return quotient;
			}
			int sign = num.Sign * den.Sign;
			int half = (Big.Abs(remainder) * 2).CompareTo(Big.Abs(den));
			bool up;
			if (mode == RoundingMode.UP)
			{
				up = true;
			}
			else if (mode == RoundingMode.DOWN)
			{
				up = false;
			}
			else if (mode == RoundingMode.CEILING)
			{
				up = sign > 0;
			}
			else if (mode == RoundingMode.FLOOR)
			{
				up = sign < 0;
			}
			else if (mode == RoundingMode.HALF_UP)
			{
				up = half >= 0;
			}
			else if (mode == RoundingMode.HALF_DOWN)
			{
				up = half > 0;
			}
			else if (mode == RoundingMode.HALF_EVEN)
			{
				up = half > 0 || (half == 0 && !quotient.IsEven);
			}
			else
			{
				throw new java.lang.ArithmeticException("Rounding necessary");
			}
			return up ? quotient + sign : quotient;
		}

		public BigDecimal remainder(BigDecimal divisor)
		{
			if (divisor.intVal.IsZero)
			{
				throw new java.lang.ArithmeticException("Division by zero");
			}
			int scale = global::System.Math.Max(scaleValue, divisor.scaleValue);
			Big a = upscale(intVal, scaleValue, scale);
			Big b = upscale(divisor.intVal, divisor.scaleValue, scale);
			return new BigDecimal(Big.Remainder(a, b), scale);
		}

		public BigDecimal pow(int n)
		{
			if (n < 0 || n > 999999999)
			{
				throw new java.lang.ArithmeticException("Invalid operation");
			}
			return new BigDecimal(Big.Pow(intVal, n), checkScale((long)scaleValue * n));
		}

		public BigDecimal abs()
		{
			return intVal.Sign < 0 ? negate() : this;
		}

		public BigDecimal negate()
		{
			return new BigDecimal(-intVal, scaleValue);
		}

		/// <summary>
		/// precision() is internal here, where Java's BigDecimal makes it public.
		/// </summary>
		internal int precision()
		{
			if (intVal.IsZero)
			{
				return 1;
			}
			return Big.Abs(intVal).ToString(CultureInfo.InvariantCulture).Length;
		}

		// Rounded to the context's number of significant digits (0: unchanged).
		public BigDecimal round(MathContext mc)
		{
			int digits = mc.getPrecision();
			BigDecimal result = this;
			while (digits > 0 && result.precision() > digits)
			{
				int drop = result.precision() - digits;
				Big rounded = roundDivide(result.intVal, tenPow(drop), mc.getRoundingMode());
				result = new BigDecimal(rounded, checkScale((long)result.scaleValue - drop));
			}
			return result;
		}

		public BigDecimal setScale(int newScale, RoundingMode roundingMode)
		{
			if (newScale >= scaleValue)
			{
				return new BigDecimal(upscale(intVal, scaleValue, newScale), newScale);
			}
			return new BigDecimal(roundDivide(intVal, tenPow((long)scaleValue - newScale), roundingMode), newScale);
		}

		public BigDecimal setScale(int newScale, int roundingMode)
		{
			return setScale(newScale, RoundingMode.of(roundingMode));
		}

		public BigDecimal stripTrailingZeros()
		{
			if (intVal.IsZero)
			{
				return new BigDecimal(Big.Zero, 0);
			}
			return stripZerosTo(int.MinValue);
		}

		// Trailing zeros of the unscaled value taken off while the scale stays at least the one given.
		private BigDecimal stripZerosTo(int preferredScale)
		{
			Big value = intVal;
			int scale = scaleValue;
			while (scale > preferredScale && !value.IsZero)
			{
				Big remainder;
				Big quotient = Big.DivRem(value, 10, out remainder);
				if (!remainder.IsZero)
				{
					break;
				}
				value = quotient;
				scale--;
			}
			return new BigDecimal(value, scale);
		}

		public int compareTo(BigDecimal val)
		{
			int scale = global::System.Math.Max(scaleValue, val.scaleValue);
			return upscale(intVal, scaleValue, scale).CompareTo(upscale(val.intVal, val.scaleValue, scale));
		}

		public int compareTo(object o)
		{
			return compareTo((BigDecimal)o);
		}

		int global::System.IComparable.CompareTo(object o)
		{
			return compareTo(o);
		}

		// Equal in value and scale (2.0 is not 2.00), as in Java.
		public override bool equals(object obj)
		{
			return obj is BigDecimal other && other.scaleValue == scaleValue && other.intVal == intVal;
		}

		public override int hashCode()
		{
			// The hash builds on .NET's BigInteger hash rather than Java's formula, so its values
			// need not match the ones Java gives for the same number.
			return 31 * intVal.GetHashCode() + scaleValue;
		}

		// The integer part, toward zero.
		internal Big toBigTruncated()
		{
			if (scaleValue <= 0)
			{
				return intVal * tenPow(-(long)scaleValue);
			}
			return Big.Divide(intVal, tenPow(scaleValue));
		}

		public override long longValue()
		{
			return unchecked((long)(ulong)(toBigTruncated() & ulong.MaxValue));
		}

		public long longValueExact()
		{
			Big remainder = scaleValue <= 0 ? Big.Zero : Big.Remainder(intVal, tenPow(scaleValue));
			Big whole = toBigTruncated();
			if (!remainder.IsZero)
			{
				throw new java.lang.ArithmeticException("Rounding necessary");
			}
			if (whole > long.MaxValue || whole < long.MinValue)
			{
				throw new java.lang.ArithmeticException("Overflow");
			}
			return (long)whole;
		}

		public override int intValue()
		{
			return unchecked((int)longValue());
		}

		public override float floatValue()
		{
			// Rounding first to double and then to float can end one step away from the float Java
			// gives, because Java rounds the decimal value to float in a single step.
			return (float)doubleValue();
		}

		public override double doubleValue()
		{
			string digits = intVal.ToString(CultureInfo.InvariantCulture);
			return double.Parse(digits + "E" + (-(long)scaleValue).ToString(CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		// Java's text: plain when the scale is not negative and the exponent is at least -6, else scientific (1.23E+5).
		public override string toString()
		{
			string digits = Big.Abs(intVal).ToString(CultureInfo.InvariantCulture);
			string sign = intVal.Sign < 0 ? "-" : "";
			if (scaleValue == 0)
			{
				return sign + digits;
			}
			long adjusted = -(long)scaleValue + (digits.Length - 1);
			if (scaleValue > 0 && adjusted >= -6)
			{
				return sign + plain(digits, scaleValue);
			}
			string mantissa = digits.Length > 1 ? digits.Substring(0, 1) + "." + digits.Substring(1) : digits;
			return sign + mantissa + "E" + (adjusted >= 0 ? "+" : "") + adjusted.ToString(CultureInfo.InvariantCulture);
		}

		private static string plain(string digits, int scale)
		{
			if (digits.Length > scale)
			{
				return digits.Substring(0, digits.Length - scale) + "." + digits.Substring(digits.Length - scale);
			}
			return "0." + new string('0', scale - digits.Length) + digits;
		}
	}
}
