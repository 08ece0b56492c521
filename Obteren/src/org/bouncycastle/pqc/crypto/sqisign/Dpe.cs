/*
 * Represents numbers far outside double range as a double mantissa times a power of two, with
 * arithmetic on them. Each operation works in plain doubles, then renormalizes: getExponent reads
 * the result's binary exponent and scalb rescales the mantissa back into [0.5, 1). Results go into
 * a caller-supplied target, and inputs are read before it is written, so the target may be an
 * input. setZ and getZ convert to and from Ibz.
 */
using ByteCodeHelper = IKVM.Runtime.ByteCodeHelper;
using java.lang;
using java.math;
using System.Runtime.CompilerServices;

namespace org.bouncycastle.pqc.crypto.sqisign{

	/// <summary>
	/// Double-plus-exponent number.
	/// <para>
	/// Each dpe value is {@code mantissa * 2^exponent} where {@code mantissa} is a {@code double} with absolute value in
	/// {@code [0.5, 1)} (or {@code 0} with {@code exponent} {@code 0}) and {@code exponent} a signed 32-bit integer.
	/// </para>
	/// </summary>
	internal sealed class Dpe : Object {
		/// <summary>
		/// cmp relies on nonzero mantissas lying in [0.5, 1), so that a larger exponent means a
		/// larger magnitude.
		/// </summary>
		public double mantissa;
		public int exponent;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Dpe() {
			mantissa = 0;
			exponent = 0;
		}

		/// <summary>
		/// Extract the unbiased exponent of a finite {@code double}.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int getExponent(double x) {
			// Takes bits 52 to 62 of the IEEE 754 encoding and removes the bias 1023, so 6.0 gives
			// 2. Zero gives -1023, which is why callers test for zero first.
			return (int)((java.lang.Double.doubleToLongBits(x) >> 52) & 0x7ffL) - 1023;
		}

		/// <summary>
		/// Multiply {@code a} by <c>2^b</c> in steps, so that no intermediate power of two overflows.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static double scalb(double a, int b) {
			// We need to split up big values of b to avoid overflows.
			while (b > 0) {
				// Once the value is zero or infinite, further scaling cannot change it.
				if (a == 0 || Double.isInfinite(a)) {
					return a;
				}

				// Each step multiplies by an exact power of two built from its exponent bits.
				// Capping at 512 keeps that factor a normal double; b = 1100 runs as 512, 512,
				// then 76.
				int b2 = (b <= 512) ? b : 512;
				a *= Double.longBitsToDouble(((long)(b2 + 1023)) << 52);
				b -= b2;
			}

			while (b < 0) {
				if (a == 0 || Double.isInfinite(a)) {
					return a;
				}

				int b2 = (b >= -512) ? b : (-512);
				a *= Double.longBitsToDouble(((long)(b2 + 1023)) << 52);
				b -= b2;
			}

			return a;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Dpe(Dpe d) {
			mantissa = d.mantissa;
			exponent = d.exponent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void setD(Dpe a, double d) {
			if (d == 0) {
				a.mantissa = 0;
				a.exponent = 0;
				return;
			}

			// Example: d = 6 gives e = 2 and ee = -3, so the mantissa is 6/8 = 0.75 and the
			// exponent is 3.
			int e = getExponent(d);
			int ee = -(e + 1);
			a.mantissa = scalb(d, ee);
			a.exponent = -ee;
		}

		/// <summary>
		/// Compare two dpe values.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int cmp(Dpe a, Dpe b) {
			int c1 = java.lang.Double.compare(a.mantissa, 0);
			int c2 = java.lang.Double.compare(b.mantissa, 0);

			// When one side is zero, the result is the sign of the other, negated when a is the
			// zero.
			if (c1 == 0 && c2 == 0) {
				return 0;
			}

			if (c1 == 0) {
				return -c2;
			}

			if (c2 == 0) {
				return c1;
			}

			if ((a.mantissa > 0) != (b.mantissa > 0)) {
				return (a.mantissa > 0) ? 1 : -1;
			}

			// pos is 1 when both values are negative, which reverses the exponent comparison.
			int pos = (a.mantissa < 0) ? 1 : 0;

			if (a.exponent != b.exponent) {
				int exp = (a.exponent >= b.exponent) ? 1 : -1;
				return (pos == 0) ? exp : -exp;
			}

			return java.lang.Double.compare(a.mantissa, b.mantissa);
		}

		/// <summary>
		/// Copy a dpe value.
		/// </summary>
		public static void set(Dpe a, Dpe b) {
			a.mantissa = b.mantissa;
			a.exponent = b.exponent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void add(Dpe a, Dpe b, Dpe c) {
			if (b.mantissa == 0) {
				set(a, c);
				return;
			}

			if (c.mantissa == 0) {
				set(a, b);
				return;
			}

			int diff = b.exponent - c.exponent;
			double mantissa;
			int e;
			if (diff >= 0) {
				// A gap above 53 puts the smaller operand below the larger one's precision, so the
				// larger is returned unchanged.
				if (diff > 53) {
					set(a, b);
					return;
				}

				// For 6 (0.75·2^3) plus 1 (0.5·2^1), diff is 2 and the sum 0.875 needs no shift,
				// giving 0.875·2^3 = 7.
				mantissa = b.mantissa + scalb(c.mantissa, -diff);
				e = b.exponent;
			} else {
				int ndiff = -diff;
				if (ndiff > 53) {
					set(a, c);
					return;
				}

				mantissa = c.mantissa + scalb(b.mantissa, -ndiff);
				e = c.exponent;
			}

			// Cancellation can give exact zero, which must be stored in canonical form rather than
			// passed to getExponent.
			if (mantissa == 0) {
				a.mantissa = 0;
				a.exponent = 0;
				return;
			}

			int mExp = getExponent(mantissa);
			int ee = -(mExp + 1);
			a.mantissa = scalb(mantissa, ee);
			a.exponent = e - ee;
		}

		/// <summary>
		/// Set a dpe from an {@link Ibz}.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void setZ(Dpe a, Ibz b) {
			BigInteger bv = b.v;
			int s = bv.signum();
			if (s == 0) {
				a.mantissa = 0;
				a.exponent = 0;
				return;
			}

			BigInteger av = bv.abs();
			int bits = av.bitLength();
			int k;
			BigInteger mb;
			// Only the top 53 bits are kept, so doubleValue is exact, and the lower bits are
			// truncated. A 60-bit value gives k = 7, and the 53-bit mb adds 53, so the exponent is
			// 60.
			if (bits > 53) {
				k = bits - 53;
				mb = av.shiftRight(k);
			} else {
				k = 0;
				mb = av;
			}

			double mantissa = mb.doubleValue();
			int mExp = getExponent(mantissa);
			int ee = -(mExp + 1);
			a.mantissa = scalb(mantissa, ee);
			a.exponent = k - ee;
			if (s < 0) {
				a.mantissa = -a.mantissa;
			}
		}

		/// <summary>
		/// Convert a dpe value to an {@link Ibz} by rounding to nearest.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void getZ(Ibz b, Dpe a) {
			if (a.mantissa == 0) {
				b.v = BigInteger.ZERO;
				return;
			}

			// A negative exponent means a magnitude below 0.5, which rounds to zero.
			if (a.exponent < 0) {
				b.v = BigInteger.ZERO;
				return;
			}

			// Below 53 the value fits exactly in a double and is rounded half away from zero, so
			// 2.5 gives 3 and -2.5 gives -3.
			if (a.exponent < 53) {
				double t = scalb(a.mantissa, a.exponent);
				double fraction;
				double mb;
				if (t >= 0) {
					mb = Math.floor(t);
					fraction = t - mb;
					mb = (fraction >= 0.5) ? (mb + 1) : mb;
				} else {
					mb = Math.ceil(t);
					fraction = mb - t;
					mb = (fraction >= 0.5) ? (mb - 1) : mb;
				}
				b.v = BigInteger.valueOf(ByteCodeHelper.d2l(mb));
				return;
			}

			// The mantissa times 2^53 is an integer holding all its bits, so the remaining shift
			// is exact.
			double scaled = scalb(a.mantissa, 53);
			long mb2 = ByteCodeHelper.d2l(scaled);
			b.v = BigInteger.valueOf(mb2).shiftLeft(a.exponent - 53);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void mul(Dpe a, Dpe b, Dpe c) {
			if (b.mantissa == 0 || c.mantissa == 0) {
				a.mantissa = 0;
				a.exponent = 0;
				return;
			}

			// The product of two mantissas lies in [0.25, 1), so renormalizing shifts by at most
			// one.
			double mantissa = b.mantissa * c.mantissa;
			int e = b.exponent + c.exponent;
			int mExp = getExponent(mantissa);
			int ee = -(mExp + 1);
			a.mantissa = scalb(mantissa, ee);
			a.exponent = e - ee;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void sub(Dpe a, Dpe b, Dpe c) {
			// Negating a copy leaves the caller's c unchanged.
			Dpe nc = new Dpe(c);
			nc.mantissa = -nc.mantissa;
			add(a, b, nc);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void div(Dpe a, Dpe b, Dpe c) {
			if (c.mantissa == 0) {
				throw new java.lang.ArithmeticException("dpe div by zero");
			}

			if (b.mantissa == 0) {
				a.mantissa = 0;
				a.exponent = 0;
				return;
			}

			// The quotient of two normalized mantissas lies in (0.5, 2).
			double mantissa = b.mantissa / c.mantissa;
			int e = b.exponent - c.exponent;
			int mExp = getExponent(mantissa);
			int ee = -(mExp + 1);
			a.mantissa = scalb(mantissa, ee);
			a.exponent = e - ee;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void abs(Dpe a, Dpe b) {
			a.mantissa = Math.abs(b.mantissa);
			a.exponent = b.exponent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void round(Dpe a, Dpe b) {
			if (b.mantissa == 0) {
				a.mantissa = 0;
				a.exponent = 0;
				return;
			}

			double t = scalb(b.mantissa, b.exponent);
			// Above 52 the value is already an integer.
			if (b.exponent > 52) {
				set(a, b);
				return;
			}

			double mantissa;
			double fraction;
			if (t >= 0) {
				mantissa = Math.floor(t);
				fraction = t - mantissa;
				mantissa = (fraction >= 0.5) ? (mantissa + 1) : mantissa;
			} else {
				mantissa = Math.ceil(t);
				fraction = mantissa - t;
				mantissa = (fraction >= 0.5) ? (mantissa - 1) : mantissa;
			}

			setD(a, mantissa);
		}

		/// <summary>
		/// Compare a dpe to a plain {@code double}.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int cmpD(Dpe a, double b) {
			Dpe d = new Dpe();
			setD(d, b);
			return cmp(a, d);
		}
	}
}
