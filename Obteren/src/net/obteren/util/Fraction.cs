/*
 * Represents a fraction as an int pair with a positive denominator, and converts doubles into such
 * fractions. getFraction expands the value as a continued fraction and keeps the closest
 * convergent. It reduces that convergent with getReducedFraction and greatestCommonDivisor, then
 * rounds both parts together until the denominator fits a digit limit.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
namespace net.obteren.util
{
	public class Fraction : java.lang.Object
	{
		private int numerator;
		private int denominator;

		/// <summary>
		/// Uses Euclid's algorithm: for 6 and 4 the remainder 2 follows, then 0, so 2 is returned.
		/// The b == -1 guard gives remainder 0 instead of computing a % -1.
		/// </summary>
		[LineNumberTable(new byte[] { 42, 109, 99, 99, 99, 143 })]
		private static int greatestCommonDivisor(int a, int b)
		{
			int remainder = ((b != -1) ? (a % b) : 0);
			while (remainder != 0)
			{
				a = b;
				b = remainder;
				remainder = ((b != -1) ? (a % b) : 0);
			}
			return b;
		}

		/// <summary>
		/// Rejects a zero denominator and moves its sign to the numerator, so 3/-4 is stored as
		/// -3/4; nothing is reduced here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 150, 104, 99, 144, 100, 100, 132, 103, 103 })]
		private Fraction(int a, int b)
		{
			if (b == 0)
			{
				string t = "The denominator must not be zero";
				throw new java.lang.ArithmeticException(t);
			}
			if (b < 0)
			{
				a = -a;
				b = -b;
			}
			numerator = a;
			denominator = b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 171, 99, 144, 100, 100, 132, 109 })]
		private static Fraction getReducedFraction(int a, int b)
		{
			if (b == 0)
			{
				string t = "The denominator must not be zero";
				throw new java.lang.ArithmeticException(t);
			}
			if (b < 0)
			{
				a = -a;
				b = -b;
			}
			// The denominator is positive by this point, so the divisor is too; for example 6/4
			// becomes 3/2 and 0/7 becomes 0/1.
			int gcd = greatestCommonDivisor(java.lang.Math.abs(a), b);
			int reducedNumerator = ((gcd != -1) ? (a / gcd) : (-a));
			int reducedDenominator = ((gcd != -1) ? (b / gcd) : (-b));
			return new Fraction(reducedNumerator, reducedDenominator);
		}

		public virtual int getDenominator()
		{
			return denominator;
		}

		public virtual int getNumerator()
		{
			return numerator;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 184, 105, 110, 106, 141, 98, 98, 98, 163,
			137, 135, 137, 139, 131, 100, 108, 100, 108, 104,
			105, 106, 109, 100, 100, 100, 98, 99, 99, 100,
			102, 157, 102, 130, 107, 116, 159, 2
		})]
		public static Fraction getFraction(double value, int maxLen)
		{
			maxLen = java.lang.Math.max(maxLen, 1);
			int sign = ((value < 0.0) ? (-1) : 1);
			value = java.lang.Math.abs(value);
			// The whole number is the first term of the continued fraction, so 2.75 becomes 11/4.
			int numerator0 = 0;
			int denominator0 = 1;
			int numerator1 = 1;
			int denominator1 = 0;
			int wholePart = (int)value;
			double dividend = 1.0;
			double divisor = value - wholePart;
			double delta = double.MaxValue;
			int iteration = 1;
			double prevDelta;
			int nextWhole;
			double nextDividend;
			double nextDivisor;
			int numerator2;
			int denominator2;
			double approx;
			do
			{
				// Each pass builds the next convergent from the current whole term and the
				// previous two convergents, then shifts all of them along.
				prevDelta = delta;
				nextWhole = (int)(dividend / divisor);
				nextDividend = divisor;
				nextDivisor = dividend - (double)(nextWhole * divisor);
				numerator2 = wholePart * numerator1 + numerator0;
				denominator2 = wholePart * denominator1 + denominator0;
				approx = numerator2 / (double)denominator2;
				delta = java.lang.Math.abs(value - approx);
				wholePart = nextWhole;
				dividend = nextDividend;
				divisor = nextDivisor;
				numerator0 = numerator1;
				denominator0 = denominator1;
				numerator1 = numerator2;
				denominator1 = denominator2;
				iteration++;
			}
			while (prevDelta > delta && denominator2 <= 10000 && denominator2 > 0 && iteration < 25);
			if (iteration == 25)
			{
				return null;
			}
			Fraction result = getReducedFraction(numerator0 * sign, denominator0);
			// Rounds both parts to a tenth until the denominator has at most maxLen digits; for
			// example 355/113 with maxLen 2 becomes 36/11, and the result is not reduced again.
			while (Integer.toString(result.getDenominator()).Length > maxLen)
			{
				result = new Fraction((result.numerator + 5) / 10, (result.denominator + 5) / 10);
			}
			return result;
		}
	}
}
